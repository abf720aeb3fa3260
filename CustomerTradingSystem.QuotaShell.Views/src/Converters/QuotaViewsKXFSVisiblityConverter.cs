/*
 * Maps a QuotaViewNames value to a Visibility so that the bound element shows only for the
 * CloudSince and KLine views. Null or any other view gives Collapsed, and ConvertBack ignores its
 * input and returns Collapsed.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.QuotaShell.Views.Converters
{
    public class QuotaViewsKXFSVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The value is unboxed by a direct cast, so it has to arrive as a boxed
                // QuotaViewNames.
                QuotaViewNames currentView = (QuotaViewNames)value;
                if (currentView == QuotaViewNames.CloudSince || currentView == QuotaViewNames.KLine)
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
