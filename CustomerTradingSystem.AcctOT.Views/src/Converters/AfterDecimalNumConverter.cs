/*
 * Formats a numeric value for a WPF binding by returning the first one or two characters after its
 * first '.', or an empty string when the value does not parse as a double under the current
 * culture or has no '.'; ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctOT.Views.Converters
{
    public class AfterDecimalNumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double d;
            if (double.TryParse(value.ToString(), out d))
            {
                string s = value.ToString();
                if (s.IndexOf('.') > -1)
                {
                    string[] parts = s.Split(new char[] { '.' });
                    string decimals = parts[1];
                    // Digits are cut, not rounded: "3.5" gives "5" and "3.456" gives "45", while
                    // "3." gives an empty string.
                    if (decimals.Length <= 1)
                    {
                        return decimals;
                    }
                    return decimals.Substring(0, 2);
                }
                return string.Empty;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
