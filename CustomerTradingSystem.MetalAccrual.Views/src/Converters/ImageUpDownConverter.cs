/*
 * Picks a quote trend icon from a code given as text. "0" gives the Common_QuoteMid image, "1"
 * Common_QuoteUp and "2" Common_QuoteDown, and an empty string also falls back to Common_QuoteMid.
 * Any other text yields null, so no image is shown. The images are read from application-wide
 * resources at the moment of conversion, and the converter works one way only.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;

namespace CustomerTradingSystem.MetalAccrual.Views.Converters
{
    public class ImageUpDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            
            if (!string.IsNullOrEmpty(str))
            { 
                if (str == "0")
                {
                    return (ImageSource)Application.Current.Resources["Common_QuoteMid"];
                }
                else if (str == "1")
                {
                    return (ImageSource)Application.Current.Resources["Common_QuoteUp"];
                }
                else if (str == "2")
                {
                    return (ImageSource)Application.Current.Resources["Common_QuoteDown"];
                }
                else
                    return null;
            }
            else
            {
                return (ImageSource)Application.Current.Resources["Common_QuoteMid"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
