/*
 * Maps a string flag to a bool for a WPF binding and back: "1" becomes true, while "0", empty or
 * any other text becomes false; ConvertBack turns true into "1" and false into "0".
 */
using CustomerTradingSystem.Common.Views;
using System;
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctOT.Views.Converters
{
    public class PicModeChangeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = value.ToString();
            if (!string.IsNullOrEmpty(s))
            {
                if (s == "0")
                {
                    return false;
                }
                else if (s == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast requires a bool, and a round trip normalises any text other than "1" to
            // "0".
            bool b = (bool)value;
            if (b == true)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }
    }
}
