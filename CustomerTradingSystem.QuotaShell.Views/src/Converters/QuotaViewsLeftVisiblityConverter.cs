/*
 * Reverses the pattern of the other view converters. Visible is the default, and only the six
 * listed views collapse the bound element. A null value therefore yields Visible, and ConvertBack
 * returns Visible whatever it receives.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.QuotaShell.Views.Converters
{
    public class QuotaViewsLeftVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                QuotaViewNames currentView = (QuotaViewNames)value;
                // Any view name not in this list, including one added later, leaves the element
                // visible.
                if (currentView == QuotaViewNames.Home || currentView == QuotaViewNames.Report || currentView == QuotaViewNames.TradeWeek || currentView == QuotaViewNames.UnShow || currentView == QuotaViewNames.LiveNews || currentView == QuotaViewNames.CommonTools)
                {
                    return Visibility.Collapsed;
                }
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }
}
