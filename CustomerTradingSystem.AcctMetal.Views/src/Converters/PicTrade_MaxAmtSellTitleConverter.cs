/*
 * Maps the current Products value to the heading text shown over the maximum tradable amount.
 * AcctMetalSendBuy gets the sell label (可卖) and AcctMetalBuySend gets the buy label (可买). Null or
 * any other product gets the sell label, and ConvertBack also returns the sell label.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Windows.Data;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    public class PicTrade_MaxAmtSellTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The bound value must be a boxed Products, because this is a direct cast.
                Products p = (Products)value;
                if (p == Products.AcctMetalSendBuy)
                {
                    return "可卖";
                }
                else if (p == Products.AcctMetalBuySend)
                {
                    return "可买";
                }
            }
            return "可卖";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "可卖";
        }
    }
}
