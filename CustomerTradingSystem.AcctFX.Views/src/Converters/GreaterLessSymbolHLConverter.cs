/*
 * Maps a bool to a comparison sign: true becomes "<" and false becomes ">".
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    /// <summary>
    /// 将波动状态（大小写）转化为">""<"
    /// </summary>
    public class GreaterLessSymbolHLConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast means only a bool value can be converted; ConvertBack ignores its
            // input and always returns an empty string.
            bool b = (bool)value;
            if (b)
            {
                return "<";
            }
            else
            {
                return ">";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
