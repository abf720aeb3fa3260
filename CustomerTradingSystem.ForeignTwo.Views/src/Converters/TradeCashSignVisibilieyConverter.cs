/*
 * Turns a bound value into a WPF Visibility: a value whose text is "001" gives Collapsed and
 * anything else gives Visible, while converting back gives Visible whatever the input.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.ForeignTwo.Views.Converters
{
    /// <summary>
    /// 交易币种选择列表隐藏转化器
    /// </summary>
    public class TradeCashSignVisibilieyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is compared by its text form, so any value type whose ToString yields the
            // same text is treated alike.
            string vl = value.ToString();
            if (vl == "001")
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }
}
