/*
 * Chooses the label for the sell amount field from the bound pending-order type. Type ID "4" gets
 * the first-order sell amount label, and every other type, including a null value, gets the plain
 * sell amount label.
 */
using System;
using System.Windows.Data;
using CustomerTradingSystem.Forex.Models;

namespace CustomerTradingSystem.Forex.Views.Converters
{
    /// <summary>
    /// 挂单卖出金额
    /// </summary>
    public class StayTradeSellAmountTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The cast throws if the bound value is neither null nor a ForexStayType.
                ForexStayType stayType = (ForexStayType)value;
                if (stayType.StayTypeID == "4")//金额止盈挂单
                {
                    return "首笔挂单卖出金额：";
                }
                else
                {
                    return "卖出金额：";
                }
                
            }
            else
                return "卖出金额：";

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting back ignores the input and always returns the plain label text.
            return "卖出金额：";
        }
    }
}
