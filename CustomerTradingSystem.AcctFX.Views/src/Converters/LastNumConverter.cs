/*
 * Returns the decimal digits of a numeric value from the third place after the point onward. It
 * returns an empty string for whole numbers, for values with fewer than three decimals and for
 * text that does not parse as a double.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    public class LastNumConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d;
            if (double.TryParse(value.ToString(), out d))
            {
                string temp = value.ToString();
                //如果是小数
                if (temp.IndexOf('.') > -1)
                {
                    // Worked example: 1.23456 splits into "1" and "23456", and Substring(2) yields
                    // "456"; 1.23 yields an empty string because Substring at the very end of a
                    // string returns empty.
                    string[] tempArray = temp.Split(new char[] { '.' });
                    string d3 = tempArray[1].ToString();
                    if (d3.Length == 1)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return d3.Substring(2);
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
