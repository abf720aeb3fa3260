/*
 * Formats a numeric value for one-way display by returning only the digit just before its decimal
 * point, as a string. Anything without a '.', or that does not parse as a double, comes back as an
 * empty string.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Converters
{
    /// <summary>
    /// 取小数点前一位的金额转换器
    /// </summary>
    public class FrontDecimalNumConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double buyPrice ;
            // The parsed double only decides whether to go on; the result is cut from the value's
            // text, so "123.45" is split into "123" and "45".
            if (double.TryParse(value.ToString(), out buyPrice))
            {
                string str = value.ToString();
                if (str.IndexOf('.') > -1)
                {
                    string[] arr = str.Split(new char[]{'.'});
                    string minusLast = arr[0];
                    // The last character of the integer part is returned: "123.45" gives "3", and
                    // "5.2" gives "5".
                    if (minusLast.Length == 1)
                    {
                        return minusLast;
                    }
                    else
                    {
                        return minusLast.Substring(minusLast.Length - 1, 1);
                    }
                }
                else
                {
                    // A whole number written without '.', such as "123", shows nothing.
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion  
    }
}
