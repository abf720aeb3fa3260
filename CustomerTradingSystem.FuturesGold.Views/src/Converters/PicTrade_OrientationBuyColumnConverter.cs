using System;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    /// <summary>
    /// 罚站Item买入方向绑定转换
    /// </summary>
    public class PicTrade_OrientationBuyColumnConverter : IValueConverter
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
            // Ignores all its inputs and always returns the string "0". Every binding that uses it
            // sees "0".
            return "0";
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
            // Also returns "0" whatever is passed in.
            return "0";
        }
    }
}
