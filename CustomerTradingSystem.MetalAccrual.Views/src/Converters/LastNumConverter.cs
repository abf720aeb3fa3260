/*
 * Returns the fractional digits of a number from the third one onward, so "12.3456" gives "56".
 * Text that does not parse as a double, has no '.', or has one or two fractional digits yields an
 * empty string. With exactly two digits, Substring(2) returns an empty string rather than failing.
 * It converts one way only.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.MetalAccrual.Views.Converters
{
    public class LastNumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d = 0;
            if (double.TryParse(value.ToString(), out d))
            {
                string s = value.ToString();
                if (s.IndexOf('.') > -1)
                {
                    string[] str = s.Split('.');
                    string strget = str[1];
                    if (strget.Length == 1)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return  strget.Substring(2);
                    }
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
