/*
 * Code-behind for the realtime trade panel, kept in step with a ForexViewModel taken from
 * DataContext on Loaded. Three radio buttons write "0", "1" or "2" to Trade_CashSign, and a change
 * to that property checks the matching button, so view and view model agree whichever side
 * changes. The view model can also move focus to the amount box through Trade_TransAmtFocus and
 * toggle the non-trading-time tip through Trade_IsTradeShow. Two click handlers forward to
 * view-model queries. Unloaded unsubscribes and clears DataContext.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// 实时交易区
    /// </summary>
    public partial class TradeControl_RealtimeTradeControl : UserControl
    {
        private ForexViewModel ViewModel;

        public TradeControl_RealtimeTradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Unloaded);
        }

        private void TradeControl_RealtimeTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        private void TradeControl_RealtimeTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a ForexViewModel nothing is wired up, so the radio buttons and the tip keep
            // their XAML state.
            ViewModel = this.DataContext as ForexViewModel;
            if (ViewModel == null)
            {
                return;
            }
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            rbCashSign0.Checked += (s, args) => { ViewModel.Trade_CashSign = "0"; };
            rbCashSign1.Checked += (s, args) => { ViewModel.Trade_CashSign = "1"; };
            rbCashSign2.Checked += (s, args) => { ViewModel.Trade_CashSign = "2"; };
            // Initial sync: checks the button for the current Trade_CashSign and sets the tip's
            // visibility before any change event arrives.
            ShowCashSign();
            ShowTradeTime();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_CashSign")
            {
                ShowCashSign();
            }
            else if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
            {
                // Focus moves only when the flag turns true; a change to false does nothing here.
                txtAmt.Focus();
            }
            else if (e.PropertyName == "Trade_IsTradeShow")
            {
                ShowTradeTime();
            }
        }

        private void ShowCashSign()
        {
            // Any value other than "0" or "2", including null, selects rbCashSign1.
            RadioButton rb = ViewModel.Trade_CashSign == "0" ? rbCashSign0 : ViewModel.Trade_CashSign == "2" ? rbCashSign2 : rbCashSign1;
            // Checking a button runs its Checked handler, which writes the same value back to
            // Trade_CashSign. The guard skips the assignment when the button already matches.
            if (rb.IsChecked != true)
            {
                rb.IsChecked = true;
            }
        }

        private void ShowTradeTime()
        {
            // The tip is the inverse of Trade_IsTradeShow: a Collapsed trade area shows the tip,
            // and Visible or Hidden hides it.
            tbUnTradeTimeTip.Visibility = ViewModel.Trade_IsTradeShow == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        //最多可卖
        private void tbTradeMaxSell_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // ViewModel is null before Loaded and after Unloaded, so clicks at those times do
            // nothing.
            if (ViewModel != null)
            {
                ViewModel.QueryTradeMaxPrice(true);
            }
        }

        //试算可买入金额
        private void btSearchPrice_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // The clicked element is passed on to the view model as sender.
                ViewModel.OnPreBuyPrice(sender);
            }
        }
    }
}
