/*
 * Turns a Products value into buy-side title text for WPF bindings, where AcctMetalSendBuy gets
 * the closing label and any other value, null included, gets the opening label.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    public class PicTrade_OrientationBuyTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value that is not a boxed Products throws at this cast.
                Products selltype = (Products)value;
                if (selltype == Products.AcctMetalBuySend)
                {
                    return "客户买开";
                }
                else if (selltype == Products.AcctMetalSendBuy)
                {
                    return "客户买平";
                }
            }
            // Null and every product other than AcctMetalSendBuy get the opening label.
            return "客户买开";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Whatever is passed in, the opening label is returned.
            return "客户买开";
        }
    }
}
