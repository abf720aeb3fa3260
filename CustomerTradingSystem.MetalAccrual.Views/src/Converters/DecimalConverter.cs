/*
 * Formats a number for display by reporting only whether its text has a decimal point. A value
 * such as 12.5 that parses as a double and contains '.' gives ".", while 12 or text that does not
 * parse gives an empty string. It converts one way only, because ConvertBack throws.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.MetalAccrual.Views.Converters
{
    public class DecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d = 0;
            if (double.TryParse(value.ToString(), out d))
            {
                string s = value.ToString();
                if (s.IndexOf('.') > -1)
                {
                    return ".";
                }
                else
                {
                    return string.Empty;
                }
            }
            else
                return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
