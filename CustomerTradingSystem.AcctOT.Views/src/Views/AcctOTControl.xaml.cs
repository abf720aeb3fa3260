/*
 * Switches the main page between list and tile quote layouts, driven by the view model's
 * PriceMode. A value of "1" means tile mode and any other value means list mode. On load the
 * control takes its view model from DataContext, listens for PriceMode changes, sets the mode
 * radio button and applies the layout. On unload it stops listening.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 账户原油主界面：上部行情(列表/图块)，下部查询区和交易区(列表模式下单)
    /// </summary>
    public partial class AcctOTControl : UserControl
    {
        private AcctOTViewModel ViewModel;

        public AcctOTControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(AcctOTControl_Loaded);
            this.Unloaded += new RoutedEventHandler(AcctOTControl_Unloaded);
        }

        private void AcctOTControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be an AcctOTViewModel here; otherwise ViewModel is null and
            // the next line throws.
            ViewModel = this.DataContext as AcctOTViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // The list radio button is checked for every PriceMode except "1", including null or
            // empty.
            rbListModeChange.IsChecked = ViewModel.PriceMode != "1";
            ChangePicMode();
        }

        private void AcctOTControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PriceMode")
            {
                ChangePicMode();
            }
        }

        /// <summary>
        /// 列表模式：列表行情 + 交易区；图块模式：图块行情(各自下单)，不建交易区
        /// </summary>
        private void ChangePicMode()
        {
            if (ViewModel.PriceMode == "1")
            {
                listQuoteControl.Visibility = Visibility.Collapsed;
                picQuoteControl.Visibility = Visibility.Visible;
                scrollviewrTrade.Visibility = Visibility.Collapsed;
                // Clearing the content drops the trade control, so list mode later builds a fresh
                // TradeControl.
                scrollviewrTrade.Content = null;
            }
            else
            {
                listQuoteControl.Visibility = Visibility.Visible;
                picQuoteControl.Visibility = Visibility.Collapsed;
                scrollviewrTrade.Visibility = Visibility.Visible;
                // The trade control is created only once per stay in list mode; repeated PriceMode
                // notifications keep the existing one.
                if (scrollviewrTrade.Content == null)
                {
                    scrollviewrTrade.Content = new TradeControl();
                }
            }
        }
    }
}
