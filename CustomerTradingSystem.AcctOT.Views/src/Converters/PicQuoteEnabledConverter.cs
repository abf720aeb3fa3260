/*
 * Decides whether the quote-inquiry button is enabled from two bound flags: the real-time flag and
 * the MUST flag. It returns false, which greys the button out, when either flag reads as true, and
 * true in every other case. Each value is read through its ToString text, so a bound bool and the
 * text "True" count the same.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using CustomerTradingSystem.AcctOT.Models;

using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Converters
{
    /// <summary>
    /// 询报价按钮灰显转换器
    /// </summary>
    public class PicQuoteEnabledConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员
        /// <summary>
        /// 询报价按钮灰显转换
        /// </summary>
        /// <param name="values">绑定值(询报价－实时标志标志，MUST标志)</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool enableFlag;
            // A value whose text is not a boolean, such as "Yes", leaves the button enabled rather
            // than failing the binding.
            if (!bool.TryParse(values[0].ToString(), out enableFlag))
            {
                return true;
            }
            bool mustFlag;
            if (!bool.TryParse(values[1].ToString(), out mustFlag))
            {
                return true;
            }
            // Example: the values "False" and "True" give false, and "False" and "False" give
            // true.
            if (enableFlag || mustFlag)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 询报价按钮灰显转换
        /// </summary>
        /// <param name="value">需转换类型</param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding is one-way; an enabled state cannot be turned back into the two flags.
            throw new NotSupportedException();
        }

        #endregion
    }
}
