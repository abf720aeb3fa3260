/*
 * Connects a trading form to an AcctMetalViewModel taken from DataContext when the control loads,
 * and keeps its radio buttons, link colors and labels in step with the view model in both
 * directions. Radio-button Checked handlers write orientation and cash-sign values into the view
 * model, and ViewModel_PropertyChanged pushes changes back onto the controls, resets the form or
 * moves focus. Reset is the shared initializer: Loaded, the reset button and the Trade_Reset and
 * Trade_ResetWithoutTradeStay notifications call it to reload price, cash sign and orientation and
 * to empty the amounts. The view-model reference is held only between Loaded and Unloaded, and
 * Unloaded detaches the PropertyChanged handler before dropping it.
 */
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 现货实时交易
    /// </summary>
    public partial class TradeControl_RealtimeTradeControl : UserControl
    {


         /// <summary>
         /// Set on Loaded and cleared on Unloaded; the Checked handlers and Reset dereference it
         /// without checking for null first, so they depend on Loaded having run.
         /// </summary>
         AcctMetalViewModel ViewModel = null;

        public TradeControl_RealtimeTradeControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Unloaded);
        }

        void TradeControl_RealtimeTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Detaching the handler before dropping the reference stops the view model from
                // calling ViewModel_PropertyChanged on this control after it has been unloaded.
                ViewModel.PropertyChanged -= (ViewModel_PropertyChanged);
                ViewModel = null;
            }

            this.DataContext = null;
        }

        void TradeControl_RealtimeTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already hold an AcctMetalViewModel here; with any other value the
            // as cast yields null and the subscription on the next line throws
            // NullReferenceException.
            ViewModel = DataContext as AcctMetalViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);


            // In the simulation interface the trade button takes the blue style and the
            // set-default text is hidden; otherwise the button takes the red style.
            if (GlobalValues.IsSimulationInterface)
            {
                this.btTrade.Style = Application.Current.Resources["NormalBlueButton"] as Style;
                this.tbTradeSetDefault.Visibility = Visibility.Hidden;
            }
            else
            {
                this.btTrade.Style = Application.Current.Resources["NormalRedButton"] as Style;

            }

            // Attached after ViewModel is assigned, because each of these handlers reads ViewModel
            // directly.
            this.rbCashSign0.Checked += new RoutedEventHandler(rbCashSign0_Checked);
            this.rbCashSign1.Checked += new RoutedEventHandler(rbCashSign1_Checked);
            this.rbCashSign2.Checked += new RoutedEventHandler(rbCashSign2_Checked);

            this.rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            this.rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);

            // The link starts gray and turns blue only when a Trade_TransAmt change passes
            // Trade_CheckAmount.
            this.tb_FavourableTradePrice_Link.Foreground = Brushes.Gray;

            // Small-window mode passes false for orientation, so the current Trade_Orientation is
            // kept; otherwise Reset sets it from investAcctStat and the product.
            if (ViewModel.isSmallWindowMode == true)
            {
                Reset(false, false);
            }
            else
            {
                Reset(false, true);
            }
        }

        /// <summary>
        /// rbOrientation1 stands for Trade_Orientation true and rbOrientation2 for false; each
        /// writes only when the value differs, so a Checked event caused by
        /// ViewModel_PropertyChanged setting IsChecked does not assign the same value back.
        /// </summary>
        void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation == false)
            {
                ViewModel.Trade_Orientation = true;
            }
        }

        void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation == true)
            {
                ViewModel.Trade_Orientation = false;
            }
        }

        /// <summary>
        /// rbCashSign0, 1 and 2 map to the strings "0", "1" and "2"; the inequality guard works as
        /// in the orientation handlers.
        /// </summary>
        void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "0")
            {
                ViewModel.Trade_CashSign = "0";
            }
        }

        void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "1")
            {
                ViewModel.Trade_CashSign = "1";
            }
        }

        void rbCashSign2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "2")
            {
                ViewModel.Trade_CashSign = "2";
            }
        }

        /// <summary>
        /// Each region compares PropertyName with a different literal, so at most one region acts
        /// per notification and other property names pass through without effect.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Double OutVal;                                      //额度

            #region rbOrientation
            if (e.PropertyName == "Trade_Orientation")
            {
                // IsChecked is a nullable bool compared with a plain bool; for example,
                // Trade_Orientation false sets rbOrientation1 to false if it was checked and
                // rbOrientation2 to true if it was not.
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                {
                    this.rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                }
                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    this.rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }

                if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)   // 金条
                {
                    if (ViewModel.Trade_Orientation == false)// 卖出
                    {
                        this.tbTradeMaxAmt.ToolTip = null;
                    }
                    else//买入
                    {
                        this.tbTradeMaxAmt.ToolTip = null;
                    }
                }
                


            }
            #endregion

            #region rbCashSign

            if (e.PropertyName == "Trade_CashSign")
            {
                // All three buttons are set explicitly; a cash sign other than "0", "1" or "2"
                // leaves them as they were.
                if (ViewModel.Trade_CashSign == "0")
                {
                    this.rbCashSign0.IsChecked = true;
                    this.rbCashSign1.IsChecked = false;
                    this.rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "1")
                {
                    this.rbCashSign1.IsChecked = true;
                    this.rbCashSign0.IsChecked = false;
                    this.rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "2")
                {
                    this.rbCashSign2.IsChecked = true;
                    this.rbCashSign0.IsChecked = false;
                    this.rbCashSign1.IsChecked = false;
                }
            }

            #endregion

            #region Trade_TransAmtFocus

            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                // Only a true value moves focus to the amount box; a change to false does nothing.
                if (ViewModel.Trade_TransAmtFocus == true)
                {
                    this.txtAmt.Focus();
                }
            }
            #endregion

            #region Trade_Reset
            if (e.PropertyName == "Trade_Reset")
            {
                // The new value chooses the reset kind: true also allows the product to be
                // restored, false keeps it, and both recompute orientation and clear the amounts,
                // so any change of this property resets the form.
                if (ViewModel.Trade_Reset == true)
                {
                    Reset(true, true);
                }
                else
                {
                    Reset(false, true);
                }
            }
            #endregion

            #region Trade_ResetWithoutTradeStay
            if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                // Same mapping as Trade_Reset, so the two notifications reset the form
                // identically.
                if (ViewModel.Trade_ResetWithoutTradeStay == true)
                {
                    Reset(true, true);
                }
                else
                {
                    Reset(false, true);
                }
            }
            #endregion


            #region IsDefaultProduct
            if (e.PropertyName == "IsDefaultProduct")
            {
                // defaultFlag "1" shows the set-default text gray with an arrow cursor and any
                // other value shows it blue with a hand cursor; Reset applies the same rule.
                if (ViewModel.Trade_SelectedProduct.defaultFlag == "1")
                {
                    this.tbTradeSetDefault.Foreground = Brushes.Gray;
                    this.tbTradeSetDefault.Cursor = Cursors.Arrow;
                }
                else
                {
                    this.tbTradeSetDefault.Foreground = Brushes.Blue;
                    this.tbTradeSetDefault.Cursor = Cursors.Hand;
                }
            }
            #endregion


            #region Trade_SelectedProduct

            if (e.PropertyName == "Trade_SelectedProduct")
            {
                // Currency "001" selects cash sign "0" and any other currency "1"; "2" is never
                // chosen here and only comes from rbCashSign2. Reset uses the same mapping.
                if (ViewModel.Trade_SelectedProduct.tradeCurr == "001")
                    ViewModel.Trade_CashSign = "0";
                else
                    ViewModel.Trade_CashSign = "1";

            }
            #endregion

            #region Trade_TransAmt
            if (e.PropertyName == "Trade_TransAmt")
            {
                OutVal = 0;

                // Only the pass or fail result matters here: it turns the link blue or gray, and
                // the link's click handler makes the same check before acting.
                if (ViewModel.Trade_CheckAmount(out OutVal, false))
                {
                    this.tb_FavourableTradePrice_Link.Foreground = Brushes.Blue;
                }
                else
                {
                    this.tb_FavourableTradePrice_Link.Foreground = Brushes.Gray;
                }
            }
            #endregion

        }



        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="isResetProduct"></param>
        /// <param name="isResetTradeOrientation"></param>
        public void Reset(Boolean isResetProduct, Boolean isResetTradeOrientation)
        {

            // Without a selected product Reset does nothing at all, so price, cash sign,
            // orientation and amounts keep their previous values.
            if (ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }

            if (GlobalValues.IsSimulationInterface && ViewModel != null && ViewModel.isSmallWindowMode == true)
            {
                AcctMetalViewModel.SimDrawWatermark(this);
            }

            if (isResetProduct == true)
            {

                //小窗口模式，再点重置按钮时，还原为目标理财产品
                if (ViewModel.isSmallModeResetProduct == true)
                {
                    // The product at DefaultProductPosition is restored only when the flag is set
                    // and the list is non-empty; ElementAt throws ArgumentOutOfRangeException if
                    // that position lies beyond the list.
                    if (ViewModel.TradeProducts.Count > 0)
                    {
                        ViewModel.Trade_SelectedProduct = ViewModel.TradeProducts.ElementAt(ViewModel.DefaultProductPosition);
                    }
                }
            }
            else
            {
                // Trade time is checked only when the product is kept; a reset that may restore
                // the product skips this call.
                ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProduct.tradeTime, "1");
            }

            //判断是能否设置为默认产品
            if (ViewModel.Trade_SelectedProduct.defaultFlag == "1")
            {
                this.tbTradeSetDefault.Foreground = Brushes.Gray;
                this.tbTradeSetDefault.Cursor = Cursors.Arrow;
            }
            else
            {
                this.tbTradeSetDefault.Foreground = Brushes.Blue;
                this.tbTradeSetDefault.Cursor = Cursors.Hand;
            }


            //交易单价
            ViewModel.RealTimeTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice(ViewModel.Trade_SelectedProduct);
            

            if (ViewModel.Trade_SelectedProduct.tradeCurr == "001")
                ViewModel.Trade_CashSign = "0";
            else
                ViewModel.Trade_CashSign = "1";



            //交易方向
            if (isResetTradeOrientation == true)
            {
                // For AcctMetalBuySend, investAcctStat "2" defaults to sell and any other state defaults
                // to buy. All other products use the reverse.
                if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
                {
                    if (AcctMetalValues.investAcctStat == "2")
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
                    if (AcctMetalValues.investAcctStat == "2")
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

            // Clearing the amount and total and showing the max-amount line leave the form ready
            // for a new entry.
            ViewModel.Trade_TransAmt = "";
            ViewModel.Trade_TotalPrice = "";
            ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            // Set back to true on every Reset that gets past the product check, so the next
            // Reset(true, ...) can restore the default product.
            ViewModel.isSmallModeResetProduct = true;


            // The average-price label reads "开仓均价" only for AcctMetalSendBuy and "买入均价" for every other
            // product.
            if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)   // 金条
            {
                this.TradeAvgPriceShow.Text = "开仓均价：";
            }
            else
            {
                this.TradeAvgPriceShow.Text = "买入均价：";
            }
        }

        /// <summary>
        /// Tags each message with the control name so its lines can be told apart in the runtime
        /// log.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_RealtimeTradeControl] " + msg);
        }


        
        /// <summary>
        /// 交易界面，显示重置按钮
        /// </summary>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // Full reset: the product may be restored to the default position and the orientation
            // is recomputed from investAcctStat.
            Reset(true, true);
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Hidden rather than Collapsed keeps the tip panel's layout space, so showing it on
            // focus does not move other controls; the view model is also told whether the amount
            // box has focus.
            spTradeTip.Visibility = Visibility.Visible;

            if (ViewModel != null)
            {
                ViewModel.Trade_TransAmt_ControlIsFocus = true;
            }
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Hidden;

            if (ViewModel != null)
            {
                ViewModel.Trade_TransAmt_ControlIsFocus = false;
            }
        }

        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Needs a selected product with non-empty cashSigns; otherwise an error message
                // box is shown instead of calling OnTradeMaxAmt.
                if (ViewModel.Trade_SelectedProduct == null || string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("");
            }
        }

        private void tbTradeSetDefault_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeDefaultPruduct();
            }
        }

        private void tbTradeAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Same precondition as the max-amount click, checked before OnTradeAvgPrice.
                if (ViewModel.Trade_SelectedProduct == null || string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("");
            }
        }

        private void tb_FavourableTradePrice_Link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Double OutVal;          //额度

       

            //判断金额
            if (ViewModel != null)
            {
                OutVal = 0;

                // Uses the same amount check that turns this link blue, so clicking while the
                // amount fails it does nothing.
                if (ViewModel.Trade_CheckAmount(out OutVal,false))
                {
                    ViewModel.OnFavourableTradePrice("");
                }
            }
        }
    }
}
