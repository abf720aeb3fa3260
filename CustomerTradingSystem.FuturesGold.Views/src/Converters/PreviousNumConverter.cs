/*
 * Turns a bound value into the text of its integer part for display, cutting at the decimal point
 * instead of rounding, and gives an empty string for values that don't parse as a number; only the
 * one-way conversion works.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    /// <summary>
    /// 昨收盘转换器
    /// </summary>
    public class PreviousNumConverter : IValueConverter
    {
        /// <summary>
        /// 设置绑定转换值
        /// </summary>
        /// <param name="value">原值</param>
        /// <param name="targetType">转换后的类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域设置</param>
        /// <returns>转换后的值</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double num;
            // The value must be non-null because ToString is called on it; parsing uses the
            // current culture, not the culture argument.
            if (double.TryParse(value.ToString(),out num))
            {
                string str = value.ToString();
                //只显示小数点前几位
                if (str.IndexOf('.') > -1)
                {
                    // Truncates rather than rounds: "3456.78" splits into "3456" and "78" and
                    // returns "3456", and "-0.5" gives "-0".
                    string[] strs = str.Split('.');
                    string s1 = strs[0];
                    return s1;
                }
                else
                {
                    return str;
                }
            }
            // Non-numeric input such as "--" shows as a blank cell.
            return string.Empty;
        }

        /// <summary>
        /// 设置绑定转换值
        /// </summary>
        /// <param name="value">原值</param>
        /// <param name="targetType">转换后的类型</param>
        /// <param name="parameter">参数</param>
        /// <param name="culture">区域设置</param>
        /// <returns>转换后的值</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverse conversion throws, so bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }
}
