/*
 * WPF value converters that turn view-model values into display values: a column string and a
 * title chosen by product, a Visibility chosen by stay type, a quote-direction icon, and list or
 * picture mode icons. Each converter stands alone and shares no state. The two mode-icon
 * converters ignore their input and read the global GlobalValues.IsSimulationInterface flag
 * instead, so their image changes only when WPF runs the binding again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using System.Windows.Data;
using CustomerTradingSystem.AcctOT.Models;

namespace CustomerTradingSystem.AcctOT.Views.Converters
{
    /// <summary>
    /// Maps a product to a column string: AcctOTBuySend gives "1", AcctOTSendBuy gives "0", and any other or null
    /// value gives "1". ConvertBack always returns "1".
    /// </summary>
    public class PicTrade_OrientationSendColumnConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The cast expects the binding to supply a Products. A value of another type
                // throws InvalidCastException instead of falling back to "1".
                Products product = (Products)value;
                if (product == Products.AcctOTBuySend)
                {
                    return "1";
                }
                else if (product == Products.AcctOTSendBuy)
                {
                    return "0";
                }
            }
            return "1";
        }

        /// <summary>
        /// Whatever the view sends back, the source is always set to "1", so a two-way binding
        /// cannot carry a "0" back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "1";
        }
    }

    public class StayTypeZSConverter : System.Windows.Data.IValueConverter
    {
        //当为转让提货、转托管时可见
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The cast expects an AcctOTStayType, and only StayTypeID is read.
                AcctOTStayType stayType = (AcctOTStayType)value;
                // The ID is compared as a string, so "2" matches but " 2" or "02" does not. Any
                // other ID, including null, collapses the element.
                if (stayType.StayTypeID == "2" || stayType.StayTypeID == "3")
                {
                    return System.Windows.Visibility.Visible;
                }
                else
                {
                    return System.Windows.Visibility.Collapsed;
                }
            }
            // A null stay type leaves the element visible, the same as IDs "2" and "3".
            return System.Windows.Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Visible;
        }
    }

    public class ImageUpDownConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value is compared through its ToString(). For example, an int 1 becomes "1" and
            // picks the up icon.
            string strValue = value != null ? value.ToString() : null;
            if (!string.IsNullOrEmpty(strValue))
            {
                if (strValue == "0")
                {
                    return (ImageSource)System.Windows.Application.Current.Resources["Common_QuoteMid"];
                }
                else if (strValue == "1")
                {
                    return (ImageSource)System.Windows.Application.Current.Resources["Common_QuoteUp"];
                }
                else if (strValue == "2")
                {
                    return (ImageSource)System.Windows.Application.Current.Resources["Common_QuoteDown"];
                }

                // A non-empty code other than "0", "1" or "2" returns null, so no image is shown.
                // This differs from null or empty input, which falls through to the mid icon.
                return null;
            }

            return (ImageSource)System.Windows.Application.Current.Resources["Common_QuoteMid"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This converter can only be used in one-way bindings, because any write-back throws.
            throw new NotImplementedException();
        }

        #endregion        
    }

    public class ImageModePicConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is never read. The blue icon is chosen only by the global
            // simulation-interface flag.
            if (GlobalValues.IsSimulationInterface)
            {
                return (ImageSource)System.Windows.Application.Current.Resources["Common_PicModeBlue"];
            }
            else
            {
                return (ImageSource)System.Windows.Application.Current.Resources["Common_PicMode"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion        
    }

    public class ImageModeListConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Same rule as ImageModePicConverter, but it picks the list-mode resources.
            if (GlobalValues.IsSimulationInterface)
            {
                return (ImageSource)System.Windows.Application.Current.Resources["Common_ListModeBlue"];
            }
            else
            {
                return (ImageSource)System.Windows.Application.Current.Resources["Common_ListMode"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion        
    }

    /// <summary>
    /// AcctOTBuySend and unknown or null products get "买入开仓"; AcctOTSendBuy gets "买入平仓".
    /// </summary>
    public class TradeOrientationBuyTitleConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The same cast rule as PicTrade_OrientationSendColumnConverter applies: a
                // non-Products value throws.
                Products product = (Products)value;
                if (product == Products.AcctOTBuySend)
                {
                    return "买入开仓";
                }
                else if (product == Products.AcctOTSendBuy)
                {
                    return "买入平仓";
                }
            }
            return "买入开仓";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack ignores its input and always returns the default title text.
            return "买入开仓";
        }
    }
}
