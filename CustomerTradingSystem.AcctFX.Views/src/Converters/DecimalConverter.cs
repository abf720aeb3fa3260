/*
 * Turns a bound value into "." when its string form parses as a double and contains a decimal
 * point, and into an empty string otherwise; converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    public class DecimalConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d;
            if (double.TryParse(value.ToString(), out d))
            {
                // For example 12.5 gives ".", while 100 gives an empty string, and so does the
                // text abc because TryParse fails on it.
                string temp = value.ToString();
                //如果是小数
                if (temp.IndexOf('.') > -1)
                {
                    return ".";
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
