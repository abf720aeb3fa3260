/*
 * A WPF control for real-time trade entry that drives an AcctFXViewModel taken from its
 * DataContext. Loaded stores the view model, subscribes to its PropertyChanged, styles the control
 * for simulation or live use, and calls Reset. After that, view-model notifications update the
 * radio buttons, focus and link colours, while clicks and focus changes call back into the view
 * model. Every handler relies on the ViewModel field that Loaded sets and Unloaded clears. The
 * quota link is shown only when QueryLimitSwitch is "001", and then only for certain product and
 * side pairs.
 */
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using CustomerTradingSystem.Common.Views.Views;
using System.Windows.Media.Animation;
using AxINPUTCONTROLLib;
using System.Windows.Threading;
using System.Windows.Forms.Integration;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// TradeControl_RealtimeTradeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeControl_RealtimeTradeControl : UserControl
    {
        /// <summary>
        /// Set in Loaded from the DataContext and cleared in Unloaded; some handlers check it for
        /// null first and others use it directly.
        /// </summary>
        private AcctFXViewModel ViewModel;

        /// <summary>
        /// The view model is read in Loaded, not here, because a DataContext inherited from the
        /// parent is only in place once the control has joined the visual tree.
        /// </summary>
        public TradeControl_RealtimeTradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Unloaded);
        }

        /// <summary>
        /// Unsubscribes so the view model no longer holds a reference to this control, then drops
        /// both references.
        /// </summary>
        void TradeControl_RealtimeTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        void TradeControl_RealtimeTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Expects the DataContext to be an AcctFXViewModel by the time the control loads.
            ViewModel = this.DataContext as AcctFXViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // In the simulation interface the trade button is blue and the set-default link is
            // hidden; in the live interface the button is red.
            if (GlobalValues.IsSimulationInterface)
            {
                btTrade.Style = (Style)Application.Current.Resources["NormalBlueButton"];
                tbTradeSetDefault.Visibility = Visibility.Collapsed;
            }
            else
            {
                btTrade.Style = (Style)Application.Current.Resources["NormalRedButton"];
            }

            rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);

            // The favourable-price link starts grey and turns blue only once Trade_TransAmt passes
            // Trade_CheckAmount, in ViewModel_PropertyChanged.
            tb_FavourableTradePrice_Link.Foreground = Brushes.Gray;


            // In small-window mode neither the product nor the side is reset on load; otherwise
            // only the side goes back to its default.
            if (ViewModel.isSmallWindowMode == true)
            {
                Reset(false, false);
            }
            else
            {
                Reset(false, true);
            }

            // Only AcctFXDouble swaps the average-price label text; other products keep the text
            // set in XAML.
            if (ViewModel.CurrentProduct == Products.AcctFXDouble)
            {
                avgPrice.Text = "开仓均价：";
            }

            // The quota link only shows when the switch is "001", and then only for AcctFXBuySend with
            // Trade_Orientation true or AcctFXDouble with it false.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if ((ViewModel.CurrentProduct == Products.AcctFXBuySend) && (ViewModel.Trade_Orientation == true))
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
                else if ((ViewModel.CurrentProduct == Products.AcctFXDouble) && (ViewModel.Trade_Orientation == false))
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Collapsed;
            }
        }

        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            // Trade_Orientation is written only when it differs, so the PropertyChanged echo of
            // this write, which sets IsChecked to the value it already has, does not loop back
            // here.
            if (ViewModel.Trade_Orientation == false)
            {
                ViewModel.Trade_Orientation = true;
            }
            // When the switch is on, this side shows the quota link for AcctFXBuySend only.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if(ViewModel.CurrentProduct==Products.AcctFXBuySend)
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Collapsed;
                }
                
            }
            else
            {
                queryLimit.Visibility = Visibility.Collapsed;
            }
        }

        void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation == true)
            {
                ViewModel.Trade_Orientation = false;
            }
            // This is the mirror of the other side: the quota link is hidden for AcctFXBuySend and shown for
            // every other product.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
                {
                    queryLimit.Visibility = Visibility.Collapsed;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Keeps the controls in step with the view model; each property name is checked
        /// separately, and names not listed here are ignored.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_Orientation")
            {
                // Radio 1 mirrors Trade_Orientation and radio 2 holds its inverse. Each is written
                // only when it disagrees, so a change made from the view model checks one radio,
                // whose Checked handler then finds the flag already matching.
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                {
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                }
                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                // Focus moves only when the flag is true; setting it to false does not take focus
                // away from txtAmt.
                if (ViewModel.Trade_TransAmtFocus)
                {
                    txtAmt.Focus();
                }
            }

            if (e.PropertyName == "Trade_Reset")
            {
                // True resets both the product and the side, and false resets only the side;
                // Trade_ResetWithoutTradeStay below is handled the same way.
                if (ViewModel.Trade_Reset == true)
                {
                    Reset(true, true);
                }
                else
                {
                    Reset(false, true);
                }
            }
            if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                if (ViewModel.Trade_ResetWithoutTradeStay == true)
                {
                    Reset(true, true);
                }
                else
                {
                    Reset(false, true);
                }
            }
            if (e.PropertyName == "IsDefaultProduct")
            {
                // Same styling rule as in Reset: defaultFlag "1" shows the set-default link grey
                // with an arrow cursor, and any other value shows it blue with a hand cursor.
                if (ViewModel.Trade_SelectedProduct.defaultFlag == "1")
                {
                    tbTradeSetDefault.Foreground = Brushes.Gray;
                    tbTradeSetDefault.Cursor = Cursors.Arrow;
                }
                else
                {
                    tbTradeSetDefault.Foreground = Brushes.Blue;
                    tbTradeSetDefault.Cursor = Cursors.Hand;
                }
            }

            if (e.PropertyName == "Trade_TransAmt")
            {
                double amount = 0;
                // The parsed amount is discarded; only whether the check passes sets the link
                // colour.
                if (ViewModel.Trade_CheckAmount(out amount, false))
                {
                    tb_FavourableTradePrice_Link.Foreground = Brushes.Blue;
                }
                else
                {
                    tb_FavourableTradePrice_Link.Foreground = Brushes.Gray;
                }
            }
        }

        /// <summary>
        /// Restores the entry fields. isResetProduct reselects the default product, and
        /// isResetTradeOrientation puts the side back to its default for the product.
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeOrientation)
        {
            if (GlobalValues.IsSimulationInterface && (ViewModel != null) && (ViewModel.isSmallWindowMode == true))
            {
                AcctFXViewModel.SimDrawWatermark(this);
            }

            // Reselection also needs isSmallModeResetProduct; when that is false, or
            // isResetProduct is false, the current product stays selected and only its trade time
            // is checked.
            if ((isResetProduct == true) && (ViewModel.isSmallModeResetProduct == true))//如果是小界面交易模式，还要看一下小界面模式是否是切换清空数据，若不是则不切换产品
            {
                if (ViewModel.TradeProducts.Count > 0)
                {
                    // Uses DefaultProductPosition as an index into TradeProducts; when the list is
                    // empty, the selection is left unchanged.
                    ViewModel.Trade_SelectedProduct = ViewModel.TradeProducts.ElementAt(ViewModel.DefaultProductPosition);
                }
            }
            else
            {
                ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProduct.TradeTime);
            }

            if (ViewModel.Trade_SelectedProduct.defaultFlag == "1")
            {
                tbTradeSetDefault.Foreground = Brushes.Gray;
                tbTradeSetDefault.Cursor = Cursors.Arrow;
            }
            else
            {
                tbTradeSetDefault.Foreground = Brushes.Blue;
                tbTradeSetDefault.Cursor = Cursors.Hand;
            }

            // Runs after any product change so the price is taken from the product now selected.
            ViewModel.RealTimeTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice(ViewModel.Trade_SelectedProduct);

            if (isResetTradeOrientation == true)
            {
                // The default side depends on both the product and OpenAcctFlag. With the flag
                // "1", AcctFXBuySend starts on false and other products on true. Without the flag, the sides
                // are reversed.
                if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
                {
                    // Example: for AcctFXDouble with OpenAcctFlag "0", the side becomes false. In
                    // btRest_Click, with the switch at "001", that pair makes the quota link
                    // visible.
                    if ("1".Equals(AcctFXValues.OpenAcctFlag))
                    {
                        ViewModel.Trade_Orientation = false;
                    }
                    else
                    {
                        ViewModel.Trade_Orientation = true;
                    }
                }
                else
                {
                    if ("1".Equals(AcctFXValues.OpenAcctFlag))
                    {
                        ViewModel.Trade_Orientation = true;
                    }
                    else
                    {
                        ViewModel.Trade_Orientation = false;
                    }
                }
            }
            else
            {
                ViewModel.Trade_Orientation = ViewModel.Trade_Orientation;
            }

            // Clears the entered amount and total, and shows the max-amount and cost-price links
            // again.
            ViewModel.Trade_TransAmt = "";
            ViewModel.Trade_TotalPrice = "";
            ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            ViewModel.Trade_CostPriceVisibility = Visibility.Visible;

            // Setting this back to true limits a skip of product reselection to the one Reset that
            // follows a false value.
            ViewModel.isSmallModeResetProduct = true;//小界面模式重置为切换清空数据
        }

        /// <summary>
        /// Prefixes each message with the class name so runtime log entries can be traced to this
        /// control.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_RealtimeTradeControl] " + msg);
        }

        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // Reset runs first because the quota link's visibility depends on the side it has just
            // chosen.
            Reset(true, true);

            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if ((ViewModel.CurrentProduct == Products.AcctFXBuySend) && (ViewModel.Trade_Orientation == true))
                {
                    queryLimit.Visibility = Visibility.Visible;
                    // The query is re-enabled only when the link becomes visible; otherwise
                    // QueryLimitEnable keeps its current value.
                    ViewModel.QueryLimitEnable = true;
                }
                else if ((ViewModel.CurrentProduct == Products.AcctFXDouble) && (ViewModel.Trade_Orientation == false))
                {
                    queryLimit.Visibility = Visibility.Visible;
                    ViewModel.QueryLimitEnable = true;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Collapsed;
            }
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Both tip panels appear only while the amount box has focus, and the view model is
            // told about the focus state.
            spTradeTip.Visibility = Visibility.Visible;
            spTradeTip1.Visibility = Visibility.Visible;
            if (ViewModel != null)
            {
                ViewModel.Trade_TransAmt_ControlIsFocus = true;
            }
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Collapsed;
            spTradeTip1.Visibility = Visibility.Collapsed;
            if (ViewModel != null)
            {
                ViewModel.Trade_TransAmt_ControlIsFocus = false;
            }
        }

        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }

        private void tbTradeSetDefault_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SetDefaultProduct();
            }
        }

        private void tbTradeCostPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeCostPrice();
            }
        }

        private void tb_FavourableTradePrice_Link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Uses the same check that colours the link, so clicking the link while it is grey
                // does nothing.
                double amount = 0;
                if (ViewModel.Trade_CheckAmount(out amount, false))
                {
                    ViewModel.OnFavourableTradePrice("");
                }
            }
        }

        private void tbQueryLimit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The query is disabled before it runs; btRest_Click enables it again when the link is
            // shown.
            ViewModel.QueryLimitEnable = false;
            decimal maxAmount = 0;
            // If the result does not parse as a decimal, the tooltips keep their previous text.
            if (decimal.TryParse(ViewModel.OnQueryLimit(), out maxAmount))
            {
                // Higher values give stronger warnings, from the top tier down. Example: 950000
                // fails the 1000000 test and passes 900000, so it gets the second, "tight"
                // message. Anything below 800000 is reported as sufficient, and both tooltips are
                // set together.
                if (maxAmount >= 1000000)
                {
                    ViewModel.QueryLimitToolTip = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                    ViewModel.QueryLimitToolTip2 = "对不起，目前无可用额度，您的挂单申请无法受理，请您稍后再试。";
                }
                else if (maxAmount >= 900000)
                {
                    ViewModel.QueryLimitToolTip = "目前可用额度紧张，您的交易申请可能无法受理。";
                    ViewModel.QueryLimitToolTip2 = "目前可用额度紧张，您的交易申请可能无法受理。";
                }
                else if (maxAmount >= 800000)
                {
                    ViewModel.QueryLimitToolTip = "目前可用额度有限，请您注意。";
                    ViewModel.QueryLimitToolTip2 = "目前可用额度有限，请您注意。";
                }
                else
                {
                    ViewModel.QueryLimitToolTip = "可用额度充足";
                    ViewModel.QueryLimitToolTip2 = "可用额度充足";
                }
            }
        }
    }
}
