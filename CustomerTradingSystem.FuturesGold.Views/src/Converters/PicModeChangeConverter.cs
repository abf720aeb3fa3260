/*
 * Maps a mode string to a bool for WPF bindings: "1" becomes true, while "0", null, empty or any
 * other text becomes false; converting back gives "1" for true and "0" for false.
 */
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.FuturesGold.Views.Converters
{
    public class PicModeChangeConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var modeValue = value == null ? null : value.ToString();
            if (!string.IsNullOrEmpty(modeValue))
            {
                if (modeValue == "0")
                    return false;
                else if (modeValue == "1")
                    return true;
                else
                    return false;
            }
            return false;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the bound value is null or is not a bool.
            var blValue = (bool)value;
            return blValue ? "1" : "0";
        }
    }

}
