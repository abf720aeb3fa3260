/*
 * Chooses an image for a WPF binding from the text of the bound value, taking it by key from the
 * application's resources: "0", null or empty text give Common_QuoteMid, "1" gives Common_QuoteUp
 * and "2" gives Common_QuoteDown. Any other text gives no image, and ConvertBack throws
 * NotSupportedException, so the converter only serves one-way bindings.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    public class ImageUpDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and empty text both fall to the final else branch, so a missing value shows the
            // same mid image as "0".
            string src = value == null ? null : value.ToString();
            if (!string.IsNullOrEmpty(src))
            {
                if (src == "0")
                {
                    return System.Windows.Application.Current.Resources["Common_QuoteMid"] as System.Windows.Media.ImageSource;
                }
                else if (src == "1")
                {
                    return System.Windows.Application.Current.Resources["Common_QuoteUp"] as System.Windows.Media.ImageSource;
                }
                else if (src == "2")
                {
                    return System.Windows.Application.Current.Resources["Common_QuoteDown"] as System.Windows.Media.ImageSource;
                }
                else
                {
                    // Matching is exact, so text such as "3", " 1" or "01" gets no image.
                    return null;
                }
            }
            else
            {
                return System.Windows.Application.Current.Resources["Common_QuoteMid"] as System.Windows.Media.ImageSource;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
