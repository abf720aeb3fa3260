/*
 * A one-way WPF converter that turns a bool into ">" when true and "<" when false; ConvertBack
 * returns an empty string.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.RealGold.Views.Converters
{
    /// <summary>
    /// 闲置
    /// </summary>
    public class GreaterLessSymbolZSConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-bool value throws InvalidCastException on this unbox.
            bool isUp = (bool)value;
            if (isUp)
                return ">";
            else
                return "<";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }

}
