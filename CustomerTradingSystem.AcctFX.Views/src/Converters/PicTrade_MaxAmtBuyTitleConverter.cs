using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using CustomerTradingSystem.AcctFX.ViewModels;
using CustomerTradingSystem.Common.Models;
namespace CustomerTradingSystem.AcctFX.Views.Converters
{
    public class PicTrade_MaxAmtBuyTitleConverter : IValueConverter
    {

        /// <summary>
        /// AcctFXBuySend gives "可买", AcctFXDouble gives "可卖", and null or other products give "可买". A non-Products
        /// value throws on the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                Products p = (Products)value;
                if (p == Products.AcctFXBuySend)
                {
                    return "可买";
                }
                else if (p == Products.AcctFXDouble)
                {
                    return "可卖";
                }
            }
            return "可买";
        }

        /// <summary>
        /// Always returns "可买", whatever the input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "可买";
        }
    }
}
