/*
 * Turns a bound value into the digits after its decimal point, as text cut to at most two digits
 * for a WPF binding; a null value, a value that does not parse as a double or a value with no '.'
 * gives an empty string. Conversion back is not supported.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    /// <summary>
    /// 转换器：返回double类型数值的小数部分，小数点后操作两位只返回两位
    /// </summary>
    public class AfterDecimalNumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double temp;
            if (value != null && double.TryParse(value.ToString(), out temp))
            {
                string str = value.ToString();

                if (str.IndexOf('.') > -1)
                {
                    string[] strArr = str.Split(new char[]{'.'});
                    string strAfter = strArr[1];
                    // For 12.345 the text after the point is "345" and the result is "34"; for
                    // 12.5 it is "5", which is returned as it stands.
                    if (strAfter.Length == 1)
                    {
                        return strAfter;
                    }
                    else
                    {
                        return strAfter.Substring(0, 2);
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
            throw new NotSupportedException();
        }
    }
}
