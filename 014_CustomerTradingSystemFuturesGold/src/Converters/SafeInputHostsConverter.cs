using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    /// <summary>
    /// 确认按钮的命令参数：把密码控件宿主和验证码控件宿主按顺序放进List
    /// （视图模型的OnTradeConfirm_OK/OnRepealConfirm_OK取[0]为密码、[1]为验证码）
    /// </summary>
    public class SafeInputHostsConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new List<object>(values);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
