/*
 * Shows only the integer part of a number as text, for one-way display. A value whose string
 * parses as a double and contains '.' gives the text before the point, a number without '.' comes
 * back unchanged, anything unparseable gives an empty string, and ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    public class PreviousNumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double data;
            if (double.TryParse(value.ToString(), out data))
            {
                var dataStr = value.ToString();
                // For example "1234.56" splits into "1234" and "56" and returns "1234", while
                // "1e5" parses but has no '.', so it is returned as "1e5".
                if (dataStr.IndexOf('.') > -1)
                {
                    var orderPriceArray = dataStr.Split('.');
                    var priceTemp = orderPriceArray[0];

                    var outputStr = priceTemp;
                    return outputStr;
                }
                return dataStr;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
