using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.Common.Views.Converters
{
    /// <summary>
    /// 把密码和验证码安全控件的宿主组成命令参数List&lt;object&gt;（视图模型按[0]密码、[1]验证码读取）
    /// </summary>
    public class SafeInputHostsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return new List<object>(values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
