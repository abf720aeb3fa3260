/*
 * Maps a ForeignTwoStayType to a Visibility: visible when its StayTypeID is "1" or "3", collapsed
 * for any other ID, and visible when nothing is bound.
 */
using System;
using System.Windows.Data;
using System.Windows;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.Views.Converters
{
    /// <summary>
    /// 止损止盈转换器
    /// </summary>
    public class StayTypeHLConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // This is a direct cast, so any non-null value bound here must be a
                // ForeignTwoStayType.
                ForeignTwoStayType model = (ForeignTwoStayType)value;
                if (model.StayTypeID == "1" || model.StayTypeID == "3")
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            else
            {
                return Visibility.Visible;
            } 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back ignores the input and always yields Visible.
            return Visibility.Visible;
        }

        #endregion
    }
}
