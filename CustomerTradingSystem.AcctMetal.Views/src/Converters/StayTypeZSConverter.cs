/*
 * Turns the selected stay type into a Visibility for a dependent element. StayTypeID "2" or "3"
 * shows the element, any other ID collapses it, and a null value shows it. ConvertBack ignores its
 * input and always returns Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    /// <summary>
    /// 挂单方式转换转换器
    /// </summary>
    public class StayTypeZSConverter : IValueConverter
    {
        /// <summary>
        /// 由modelvalue转换为viewvalue
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value must be an AcctMetalStayType, because the cast throws for any
                // other type. The ID match is ordinal string equality, so "02" or " 2" collapse
                // the element.
                AcctMetalStayType tmpStayType = (AcctMetalStayType)value;
                //组合单(4),限制(5)隐藏
                if (tmpStayType.StayTypeID == "2" || tmpStayType.StayTypeID == "3")
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            // Null means no selection yet and yields Visible, the opposite of the unmatched-ID
            // case.
            return Visibility.Visible;
        }

        /// <summary>
        /// 由viewvalue转换为modelvalue
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }
}
