using System;
using System.Windows.Data;
using System.Windows;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    /// <summary>
    /// 显示现金标志 Visibility转换器
    /// </summary>
    public class TradeCashSignVisibilieyConverter : IValueConverter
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
            // value must be non-null, because ToString is called on it.
            string pmode = value.ToString();
            // Only the exact string "001" hides the cash sign. Anything else, including an empty
            // string, shows it.
            if (pmode == "001")
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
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
            // Ignores its input and always returns Visible.
            return Visibility.Visible;
        }
    }
}
