/*
 * Decides whether the trade button is enabled from five bound values: the trade product, a
 * visibility flag, a bool that selects the with-position mode, the chosen stay type and the stay
 * time list. When an input is missing, the code falls through to enabled. Otherwise each mode
 * checks its own cash sign source and the visibility flag, and the no-position mode also rejects a
 * stay time list whose first entry is a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using CustomerTradingSystem.AcctMetal.Models;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctMetal.Views.Converters
{
    public class TradeButtonEnableMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //委托方式
            //0.有库位
            //1.无库位
            if (values.Length == 5)
            {
                // If any of the first four values is unset or null, as while bindings are still
                // resolving, all checks are skipped and the button stays enabled; values[4] is
                // optional.
                if (values[0] != DependencyProperty.UnsetValue && values[0] != null && values[1] != DependencyProperty.UnsetValue && values[1] != null && values[2] != DependencyProperty.UnsetValue && values[2] != null && values[3] != DependencyProperty.UnsetValue && values[3] != null)
                {
                    AcctMetalTradeProduct tradeProduct = (AcctMetalTradeProduct)values[0];
                    Visibility douhaoshow = (Visibility)values[1];
                    bool traderbool = (bool)values[2];
                    List<AcctMetalStayTime> lstStayTime = null;
                    if (values[4] != null && values[4] != DependencyProperty.UnsetValue)
                    {
                        lstStayTime = (List<AcctMetalStayTime>)values[4];
                    }
                    string sign = tradeProduct.cashSigns;
                    string entrustTime = tradeProduct.entrustTime;
                    //有库位
                    if (traderbool)
                    {
                        // With a position, the product's cashSigns must be non-empty and the flag
                        // must not be Visible; for example, cashSigns "" gives false even when the
                        // flag is Collapsed.
                        if (sign == null || sign == "" || douhaoshow == Visibility.Visible)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    //无库位
                    else
                    {
                        AcctMetalStayType tradeModeParam = null;
                        if (values[3] != null && values[3] != DependencyProperty.UnsetValue)
                        {
                            tradeModeParam = (AcctMetalStayType)values[3];
                        }
                        if (douhaoshow == Visibility.Visible)
                        {
                            return false;
                        }
                        // Stay type "6" takes its sign from the global AcctMetalValues.cashSign_S
                        // instead of the product, so an empty global sign disables the button even
                        // when the product's cashSigns is set.
                        if (tradeModeParam != null && tradeModeParam.StayTypeID == "6" && String.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                        {
                            return false;
                        }
                        if (tradeModeParam != null && tradeModeParam.StayTypeID != "6" && String.IsNullOrEmpty(sign))
                        {
                            return false;
                        }
                        // A first stay time entry with ID "-1" disables the button; an empty or
                        // missing list passes this check.
                        if (lstStayTime != null && lstStayTime.Count > 0 && lstStayTime[0].StayTimeID == "-1")
                        {
                            return false;
                        }
                        return true;
                    }
                }
            }
            // Also reached when the array does not hold exactly five values.
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
