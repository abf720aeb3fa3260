/*
 * Converts a bound value into the string "110" or "150" for WPF bindings: text that parses to the
 * integer 2 gives "110", any other integer gives "150".
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    class StraightlyTradeTipsShowConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int iResult = 0;
            if (int.TryParse(value.ToString(), out iResult))
            {
                if (iResult == 2)
                {
                    return "110";
                }
                return "150";
            }
            else
            { 
                // Text that is not an integer, such as "abc", falls back to "110".
                return "110"; 
            }   
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Ignores its input, so any value converts back to "110".
            return "110";
        }
    }
}
