/*
 * A WPF converter that shows only the last digit before the decimal point of a numeric value. It
 * is one-way: ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.RealGold.Views.Converters
{
    /// <summary>
    /// 获取整数部分的最后一位数
    /// </summary>
    public class FrontDecimalNumConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double price;
            if (double.TryParse(value.ToString(), out price))
            {
                string priceStr = value.ToString();
                // A digit comes back only when the text contains a dot. "1234.56" gives "4" and
                // "7.5" gives "7", while "1234" and non-numeric input give an empty string.
                if (priceStr.IndexOf('.') > -1)
                {
                    string[] tempArray = priceStr.Split(new char[] { '.' });
                    string frontNum = tempArray[0];
                    if (frontNum.Length == 1)
                        return frontNum;
                    else
                        return frontNum.Substring(frontNum.Length - 1, 1);
                }
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
