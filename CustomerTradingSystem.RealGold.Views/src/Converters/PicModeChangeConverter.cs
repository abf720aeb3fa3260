/*
 * A two-way WPF converter between a picture-mode flag held as text and a bool. "1" maps to true
 * and every other value to false, and ConvertBack writes "1" or "0".
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.RealGold.Views.Converters
{
    /// <summary>
    /// 图片模式转化器
    /// </summary>
    public class PicModeChangeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string picModeStr = value.ToString();
            if (!string.IsNullOrEmpty(picModeStr))
            {
                // The match is exact, so text such as "2" or " 1" falls through to false.
                if (picModeStr == "0")
                    return false;
                else if (picModeStr == "1")
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unbox requires a bool; any other value throws InvalidCastException.
            bool isPicMode = (bool)value;
            if (isPicMode)
                return "1";
            else
                return "0";
        }
    }
}
