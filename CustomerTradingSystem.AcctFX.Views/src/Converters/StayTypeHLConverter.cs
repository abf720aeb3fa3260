/*
 * Maps an AcctFXStayType to a Visibility. StayTypeID "1" or "3" gives Visible, any other ID gives
 * Collapsed, and a null value gives Visible. ConvertBack always returns Visible and ignores its
 * input.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CustomerTradingSystem.AcctFX.Models;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    public class StayTypeHLConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value of any other type throws InvalidCastException at this cast.
                var staytype = (AcctFXStayType)value;
                if (staytype.StayTypeID == "1" || staytype.StayTypeID == "3")
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }
}
