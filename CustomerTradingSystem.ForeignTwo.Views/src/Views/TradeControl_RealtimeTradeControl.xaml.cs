/*
 * Keeps the realtime trade form's cash/remittance and buy/sell radio buttons in two-way step with
 * ForeignTwoViewModel by hand, and moves focus to the amount box when the view model asks.
 * Handlers are attached on Loaded and removed on Unloaded, so the view model holds no reference to
 * a page that is no longer shown. ShowCashSign and ShowOrientation push view model values into the
 * buttons, and the Checked handlers push user choices back. Clicking the max-amount text fills the
 * amount through OnTradeMaxAmt.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 实时交易：币种、钞汇、方向、金额，下单后确认锁定价格
    /// </summary>
    public partial class TradeControl_RealtimeTradeControl : UserControl
    {
        private ForeignTwoViewModel ViewModel;

        public TradeControl_RealtimeTradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Unloaded);
        }

        private void TradeControl_RealtimeTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForeignTwoViewModel;
            if (ViewModel == null)
            {
                return;
            }
            // The radio-button handlers are attached only after a view model is found, because
            // they read and write it without a null check.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            rbCashSign0.Checked += rbCashSign_Checked;
            rbCashSign1.Checked += rbCashSign_Checked;
            rbOrientation1.Checked += rbOrientation_Checked;
            rbOrientation2.Checked += rbOrientation_Checked;
            // Current values are pushed in after subscribing. This may raise Checked, but the
            // equality checks in the handlers stop the same value from being written back.
            ShowCashSign();
            ShowOrientation();
        }

        private void TradeControl_RealtimeTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            rbCashSign0.Checked -= rbCashSign_Checked;
            rbCashSign1.Checked -= rbCashSign_Checked;
            rbOrientation1.Checked -= rbOrientation_Checked;
            rbOrientation2.Checked -= rbOrientation_Checked;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_CashSign")
            {
                ShowCashSign();
            }
            else if (e.PropertyName == "Trade_Orientation")
            {
                ShowOrientation();
            }
            else if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
            {
                txtAmt.Focus();
            }
        }

        private void ShowCashSign()
        {
            // A value other than "0" or "1" leaves both buttons unchecked.
            rbCashSign0.IsChecked = ViewModel.Trade_CashSign == "0";
            rbCashSign1.IsChecked = ViewModel.Trade_CashSign == "1";
        }

        private void ShowOrientation()
        {
            rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
            rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
        }

        private void rbCashSign_Checked(object sender, RoutedEventArgs e)
        {
            // Only Checked is handled. The other button in the group unchecks itself, and that
            // needs no action.
            string cashSign = sender == rbCashSign0 ? "0" : "1";
            // A view-model-driven change calls ShowCashSign, which raises Checked. Without this
            // test that change would be written back and would reveal the max-amount link again.
            if (ViewModel.Trade_CashSign != cashSign)
            {
                ViewModel.Trade_CashSign = cashSign;
                // A cash-sign change the user makes shows the max tradable amount link, since the
                // holding it refers to has changed.
                ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            }
        }

        private void rbOrientation_Checked(object sender, RoutedEventArgs e)
        {
            // rbOrientation1 stands for true and rbOrientation2 for false. ShowOrientation keeps
            // exactly one of the two checked.
            bool orientation = sender == rbOrientation1;
            if (ViewModel.Trade_Orientation != orientation)
            {
                ViewModel.Trade_Orientation = orientation;
            }
        }

        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }
    }
}
