/*
 * Inverts a Visibility for one-way bindings. Only Visibility.Visible becomes Collapsed. Hidden,
 * Collapsed, null or any non-Visibility value becomes Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    /// <summary>
    /// 查询结果的可见性：查询链接（最大可交易数量、均价、资金）可见时结果隐藏，链接隐藏时显示结果
    /// </summary>
    public class InverseVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value is Visibility && (Visibility)value == Visibility.Visible) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the forward direction is supported, so a two-way binding through this converter
            // throws.
            throw new NotSupportedException();
        }
    }
}
