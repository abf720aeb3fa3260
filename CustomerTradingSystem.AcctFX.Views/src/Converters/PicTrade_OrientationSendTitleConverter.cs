/*
 * Maps a Products value to the caption for the customer's sell side: AcctFXBuySend gives "客户卖平"
 * and AcctFXDouble gives "客户卖开". Null or any other product falls back to "客户卖平", and converting
 * back returns that same fixed caption.
 */
using System;
using System.Windows.Data;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    /// <summary>
    /// 默认订单方向为卖，产品为客户卖平，客户卖开转为字符格式
    /// </summary>
    public class PicTrade_OrientationSendTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value must be a Products enum value, or this cast fails.
                Products porduct = (Products)value;
                //客户卖平
                if (porduct == Products.AcctFXBuySend)
                {
                    return "客户卖平";
                }
                else if(porduct == Products.AcctFXDouble) //客户卖开
                {
                    return "客户卖开";
                }
            }

            return "客户卖平";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "客户卖平";
        }
    }
}
