/*
 * Picks the buy-side caption shown to the customer for a Products value. A null value, or any
 * product other than the two matched below, gets the open caption.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{

    /// <summary>
    /// Maps a Products value to the customer's buy-side caption: open for AcctFXBuySend, close for AcctFXDouble.
    /// </summary>
    public class PicTrade_OrientationBuyTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // An unboxing cast: a value that is neither a boxed Products nor its underlying
                // type throws InvalidCastException.
                Products pro = (Products)value;
                if (pro == Products.AcctFXBuySend)
                {
                    return "客户买开";
                }
                else if (pro == Products.AcctFXDouble)
                {
                    return "客户买平";
                }
            }
            return "客户买开";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Ignores its input and always returns the open caption.
            return "客户买开";
        }
    }
}
