/*
 * Shows the last digit of a number's integer part, the one just before the decimal point. Input
 * such as "123.45" gives "3" and "7.5" gives "7". A value with no '.' gives an empty string, and
 * so does one that does not parse as a double. Conversion runs one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace CustomerTradingSystem.MetalAccrual.Views.Converters
{
    public class FrontDecimalNumConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double outNum;
            if (double.TryParse(value.ToString(), out outNum))
            {
                string text = value.ToString();
                if (text.IndexOf('.') > -1)
                {
                    string[] pairs = text.Split(new char[] { '.' });
                    string front = pairs[0];
                    // A one-character integer part is returned as it is. A longer one such as
                    // "123" gives only its last character, "3".
                    if (front.Length == 1)
                    {
                        return front;
                    }
                    else
                    {
                        return front.Substring(front.Length - 1, 1);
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

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
