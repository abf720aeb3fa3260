/*
 * Maps a quota view name to a WPF Visibility. It shows an element only for MySelfStockView, MyBKJ,
 * MyIndexView and MyRankView, and collapses it for a null value or any other view.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CustomerTradingSystem.Common.Models;


namespace CustomerTradingSystem.QuotaShell.Views.Converters
{
    public class QuotaViewsMyOptionalVisiblityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value must be a boxed QuotaViewNames, because any other type makes
                // this unboxing cast throw.
                QuotaViewNames viewName = (QuotaViewNames)value;
                if (viewName == QuotaViewNames.MySelfStockView || viewName == QuotaViewNames.MyBKJ || viewName == QuotaViewNames.MyIndexView || viewName == QuotaViewNames.MyRankView)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Collapsed;
        }
    }
}
