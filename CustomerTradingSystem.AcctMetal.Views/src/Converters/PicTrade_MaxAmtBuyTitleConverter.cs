/*
 * Maps a product value to the title over a quote tile's maximum-amount field. AcctMetalBuySend
 * yields 可买, AcctMetalSendBuy yields 可卖, and null or any other product falls back to 可买.
 * ConvertBack ignores its input and returns 可买.
 */
using System;
using System.Windows.Data;

using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    /// <summary>
    /// 买入图块最大交易金额标题
    /// </summary>
    public class PicTrade_MaxAmtBuyTitleConverter : IValueConverter
    {
        /// <summary>
        /// 由modelvalue转换为viewvalue
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null arrives while the binding source has no product yet, and it takes the default
            // below.
            if (value != null)
            {
                // A non-null value must be a boxed Products, because any other type makes this
                // cast throw InvalidCastException.
                var tmpProduct = (Products)value;
                if (tmpProduct == Products.AcctMetalBuySend)
                {
                    return "可买";
                }
                else if (tmpProduct == Products.AcctMetalSendBuy)
                {
                    return "可卖";
                }
            }
            return "可买";//默认为可买
        }

        /// <summary>
        /// 由viewvalue转换为modelvalue
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "可买";
        }
    }
}
