/*
 * Turns a boolean binding value into a comparison symbol for display: true gives ">" and false
 * gives "<". The reverse direction always yields an empty string, so the flag cannot be restored
 * from the symbol.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    /// <summary>
    /// 该颜色是做涨还是做返，转为大于号或小于号
    /// </summary>
    public class GreaterLessSymbolZSConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed bool, because any other type fails this cast.
            bool isZZ = (bool)value;
            if (isZZ)
            {
                return ">";
            }
            else
            {
                return "<";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
}
