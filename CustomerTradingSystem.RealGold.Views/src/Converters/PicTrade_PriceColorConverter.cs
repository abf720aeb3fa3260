/*
 * A one-way WPF converter that picks a brush from a code's text form: "1" red, "2" green, and "0",
 * empty or any other value gray. ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace CustomerTradingSystem.RealGold.Views.Converters
{
    public class PicTrade_PriceColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string type = value.ToString();
            if (!string.IsNullOrEmpty(type))
            {
                // Brushes members are shared frozen instances, so every bound element receives the
                // same brush object.
                if (type == "0")
                    return Brushes.Gray;
                else if (type == "1")
                    return Brushes.Red;
                else if (type == "2")
                    return Brushes.Green;
                else
                    return Brushes.Gray;
            }
            else
                return Brushes.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
