/*
 * Maps a QuotaViewNames value to a Visibility: CloudSince and PriceSetKLineTrend give Visible,
 * while null and every other view give Collapsed. ConvertBack ignores its input and returns
 * Collapsed.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.QuotaShell.Views.Converters
{
    public class QuotaViewsKXOptionalVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                QuotaViewNames currentView = (QuotaViewNames)value;
                // CloudSince is also one of the visible views in QuotaViewsKXFSVisiblityConverter,
                // so on that view both bound elements show at once.
                if (currentView == QuotaViewNames.CloudSince || currentView == QuotaViewNames.PriceSetKLineTrend)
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
