/*
 * Turns a Products value into the Chinese caption shown for the send side of a trade:
 * AcctOTBuySend and AcctOTSendBuy each get their own caption.
 */
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctOT.Views.Converters
{
    public class PicTrade_OrientationSendTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The cast expects a boxed Products; a value of another type throws
                // InvalidCastException.
                Products products = (Products)value;

                if (products == Products.AcctOTBuySend)
                {
                    return "客户卖平";
                }
                if (products == Products.AcctOTSendBuy)
                {
                    return "客户卖开";
                }
            }
            // Null and any Products value other than AcctOTBuySend or AcctOTSendBuy fall back to the same
            // title as AcctOTBuySend.
            return "客户卖平";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack ignores its input and returns the fixed caption text, not a Products
            // value.
            return "客户卖平";
        }

    }
}
