/*
 * Maps the current Products value to the string "1" for AcctMetalSendBuy and "0" for
 * AcctMetalBuySend. Null, any other product and ConvertBack all give "1", so the binding target
 * always receives a string rather than a number.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    public class PicTrade_OrientationSendColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The bound value must be a boxed Products, because this is a direct cast.
                Products p = (Products)value;
                if (p == Products.AcctMetalSendBuy)
                {
                    return "1";
                }
                else if (p == Products.AcctMetalBuySend)
                {
                    return "0";
                }
            }
            return "1";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "1";
        }
    }
}
