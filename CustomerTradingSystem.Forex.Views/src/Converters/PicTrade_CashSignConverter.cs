/*
 * Maps a value's text between codes and the characters shown in bindings: "0" becomes 钞, "1"
 * becomes 汇, and anything else becomes 假. ConvertBack reverses the first two; any other text, 假
 * included, gives "2". Both methods call ToString on the value, so a null value throws
 * NullReferenceException.
 */
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.Forex.Views.Converters
{
    public class PicTrade_CashSignConverter : IValueConverter
    {
        #region 将值绑定源值类型的类转换为绑定目标值类型的类
        //将值绑定源值类型的类转换为绑定目标值类型的类
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            if (str == "0")
            {
                return "钞";
            }
            else if (str == "1")
            {
                return "汇";
            }
            else
            {
                return "假";
            }
        }
        #endregion

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value.ToString();
            if (str == "钞")
            {
                return "0";
            }

            else if (str == "汇")
            {
                return "1";
            }
            else
            {
                return "2";
            }
        }
    }
}
