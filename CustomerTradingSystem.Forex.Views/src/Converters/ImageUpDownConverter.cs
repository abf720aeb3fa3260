/*
 * Maps a quote's movement code to one of three image resources. The value is turned into a string,
 * and "0", "1" and "2" pick the mid, up and down images from the application's resources. Only
 * one-way conversion is supported.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomerTradingSystem.Forex.Views.Converters
{
    /// <summary>
    /// 涨跌
    /// </summary>
    public class ImageUpDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = System.Convert.ToString(value);
            // A null or empty value falls back to the mid image, the same as "0", since
            // System.Convert.ToString of null gives an empty string.
            if (!string.IsNullOrEmpty(result))
            {
                if (result == "0")
                {
                    return (System.Windows.Media.ImageSource)Application.Current.Resources["Common_QuoteMid"];
                }
                else if (result == "1")
                {
                    return (System.Windows.Media.ImageSource)Application.Current.Resources["Common_QuoteUp"];
                }
                else if (result == "2")
                {
                    return (System.Windows.Media.ImageSource)Application.Current.Resources["Common_QuoteDown"];
                }
                // Any other non-empty text, such as "3" or "-1", yields null, so no image is
                // shown.
                return null;
            }
            else
            {
                return (System.Windows.Media.ImageSource)Application.Current.Resources["Common_QuoteMid"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
