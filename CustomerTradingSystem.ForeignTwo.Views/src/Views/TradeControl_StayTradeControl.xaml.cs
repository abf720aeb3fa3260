/*
 * Stay-order entry panel ("定盘价模式委托") bound to the ForeignTwoViewModel taken from DataContext when
 * it loads. Radio buttons for cash sign, direction and SMS confirmation write into the view model,
 * and ViewModel_PropertyChanged pushes those values back onto the buttons. The same handler moves
 * focus when a *Focus flag turns true, and calls Reset when Trade_Reset or
 * Trade_ResetWithoutTradeStay changes. On lost focus, the price and amount boxes recompute totals
 * through StayTrade_CalculateTotalAmount, picking prices by StayTypeID. The m_IsPicTrade flag
 * changes which fields Loaded and the reset button clear.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    //定盘价模式委托
    public partial class TradeControl_StayTradeControl
    {
        #region 交易界面函数
        #region 数据定义

        ForeignTwoViewModel ViewModel;
        /// <summary>
        /// Set only by the bool constructor and false otherwise. When true, Loaded keeps the amount
        /// and cash sign, and the reset button keeps the product selection.
        /// </summary>
        bool m_IsPicTrade = false;

        #endregion

        #region 其他函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TradeControl_StayTradeControl()
        {
            this.InitializeComponent();
            Loaded += TradeControl_StayTradeControl_Loaded;
            Unloaded += TradeControl_StayTradeControl_Unloaded;
        }

        public TradeControl_StayTradeControl(bool isPicTrade)
        {
            // Assigned before InitializeComponent and read only in Loaded and btRest_Click, both
            // of which run after construction.
            m_IsPicTrade = isPicTrade;
            this.InitializeComponent();
            Loaded += TradeControl_StayTradeControl_Loaded;
            Unloaded += TradeControl_StayTradeControl_Unloaded;
        }

        private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Undoes the subscription added in Loaded, so the view model no longer calls into
                // an unloaded panel.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as ForeignTwoViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Only these six buttons get Checked handlers here; rbCashSign2 is set only from the
            // view model side, in ViewModel_PropertyChanged.
            this.rbCashSign0.Checked += rbCashSign0_Checked;
            this.rbCashSign1.Checked += rbCashSign1_Checked;
            this.rbOrientation1.Checked += rbOrientation1_Checked;
            this.rbOrientation2.Checked += rbOrientation2_Checked;
            this.rbSMSConfirm0.Checked += rbSMSConfirm0_Checked;
            this.rbSMSConfirm1.Checked += rbSMSConfirm1_Checked;
            // Picture trade calls Reset(false, true, false): it resets the stay type and the
            // shared fields but keeps the product, amount and cash sign. The normal path also
            // clears the amount and sets the cash sign to "1".
            if (m_IsPicTrade)
            {
                this.Reset(false, true, false);
            }
            else
            {
                this.Reset(false, true, true);
            }
            // Reset does not touch the direction, so the direction buttons are set from the view model here.
            this.ViewModel_PropertyChanged(this, new PropertyChangedEventArgs("Trade_Orientation"));
        }
        private void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            // The guard skips the write when the value already matches. Both cash-sign handlers
            // make the average-price and max-amount fields visible.
            if (ViewModel.Trade_CashSign != "0")
            {
                ViewModel.Trade_CashSign = "0";
                ViewModel.Trade_TradeAvgPriceVisibility = Visibility.Visible;
                ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            }
        }

        private void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "1")
            {
                ViewModel.Trade_CashSign = "1";
                ViewModel.Trade_TradeAvgPriceVisibility = Visibility.Visible;
                ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            }
        }

        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            // Each direction and SMS handler writes its flag only when it differs from the button
            // just checked.
            if (ViewModel.Trade_Orientation == false)
            {
                ViewModel.Trade_Orientation = true;
            }
        }

        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation == true)
            {
                ViewModel.Trade_Orientation = false;
            }
        }
        private void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm == false)
            {
                ViewModel.StayTrade_SMSConfirm = true;
            }
        }

        private void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm == true)
            {
                ViewModel.StayTrade_SMSConfirm = false;
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_Orientation")
            {
                // Same two-button mirroring as TradeType in TradeControl. For example,
                // Trade_Orientation false unchecks rbOrientation1 and checks rbOrientation2.
                if (rbOrientation1.IsChecked == null || rbOrientation1.IsChecked.Value != ViewModel.Trade_Orientation)
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;

                if (rbOrientation2.IsChecked != null && rbOrientation2.IsChecked.Value == ViewModel.Trade_Orientation)
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
            }
            if (e.PropertyName == "Trade_CashSign")
            {
                // Exactly one of the three cash-sign buttons ends up checked. A value other than
                // "0", "1" or "2" leaves all three as they are.
                if (ViewModel.Trade_CashSign == "0")
                {
                    rbCashSign0.IsChecked = true;
                    rbCashSign1.IsChecked = false;
                    rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "1")
                {
                    rbCashSign1.IsChecked = true;
                    rbCashSign0.IsChecked = false;
                    rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "2")
                {
                    rbCashSign2.IsChecked = true;
                    rbCashSign0.IsChecked = false;
                    rbCashSign1.IsChecked = false;
                }
            }

            if (e.PropertyName == "StayTrade_SMSConfirm")
            {
                if (rbSMSConfirm1.IsChecked == null || rbSMSConfirm1.IsChecked.Value != ViewModel.StayTrade_SMSConfirm)
                    rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;

                if (rbSMSConfirm0.IsChecked != null && rbSMSConfirm0.IsChecked.Value == ViewModel.StayTrade_SMSConfirm)
                    rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
            }

            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                // Focus is only moved when a flag becomes true; a false value leaves focus where
                // it is.
                if (ViewModel.Trade_TransAmtFocus == true)
                {
                    this.txtAmt.Focus();
                }
            }
             if (e.PropertyName == "StayTrade_StayTransPriceHLFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceHLFocus == true)
                {
                    this.txtStayTransPrice_HL.Focus();
                }
            }
            if (e.PropertyName == "StayTrade_StayTransPriceZSFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceZSFocus == true)
                {
                    this.txtStayTransPriceZS.Focus();
                }
            }
            if (e.PropertyName == "StayTrade_MobileNoFocus")
            {
                if (ViewModel.StayTrade_MobileNoFocus == true)
                {
                    this.txtMobileNo.Focus();
                }
            }


            if (e.PropertyName == "Trade_Reset")
            {
                // Trade_Reset true also resets the product selection; false keeps it. Both cases
                // reset the stay type, amount and cash sign.
                if (ViewModel.Trade_Reset)
                {
                    this.Reset(true, true, true);
                }
                else
                {
                    this.Reset(false, true, true);
                }
            }
            if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                // Like Trade_Reset, but the stay type selection is kept.
                if (ViewModel.Trade_ResetWithoutTradeStay)
                {
                    this.Reset(true, false, true);
                }
                else
                {
                    this.Reset(false, false, true);
                }
            }
        }
        /// <summary>
        /// Every call resets the stay time, clears the HL/ZS prices and totals, shows max amount,
        /// turns SMS confirmation on and reloads the mobile number. The three flags control only
        /// the product, stay type and amount/cash-sign parts.
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeStay, bool isResetTradeAmtAndCashSign)
        {
            if (isResetProduct)
                this.cbTradeProduct.SelectedIndex = 0;
            if (isResetTradeStay)
                this.cbStayType.SelectedIndex = 0;
            if (isResetTradeAmtAndCashSign)
            {
                this.ViewModel.Trade_TransAmt = "";
                // The cash sign defaults to "1"; otherwise the current value is written back to
                // the same property.
                this.ViewModel.Trade_CashSign = "1";
            }
            else
            {
                this.ViewModel.Trade_CashSign = this.ViewModel.Trade_CashSign;
            }

            this.cbStayTime.SelectedIndex = 0;
            this.ViewModel.Trade_StayTransPrice_HL = "";
            this.ViewModel.Trade_StayTransPrice_ZS = "";
            this.ViewModel.Trade_TotalAmount = "";
            // Only for REALGOLD is the direction forced to false; other products keep the chosen
            // direction.
            if (this.ViewModel.CurrentProduct == Products.REALGOLD)
            {
                this.ViewModel.Trade_Orientation = false;
            }
            this.ViewModel.StayTrade_TotalPriceHL = "";
            this.ViewModel.StayTrade_TotalPriceZS = "";
            this.ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            this.ViewModel.StayTrade_SMSConfirm = true;
            this.ViewModel.StayTrade_MobileNo = ForeignTwoValues.ForeignTwoMobilePhone;

        }

        private void WriteRuntimeLog(string msg)
        {
            // Prefixes each message with the class name so that log lines can be traced to this
            // panel.
            LogHelper.WriteRuntimeLog("[TradeControl_StayTradeControl] " + msg);
        }

        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // Picture trade keeps the product selection; otherwise the button resets the product
            // as well.
            if (m_IsPicTrade)
            {
                this.Reset(false, true, true);
            }
            else
            {
                this.Reset(true, true, true);
            }
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Visible;
            // StayTypeID picks the price source. "1" uses the HL price and "2" the ZS price, each
            // writing Trade_TotalAmount. "3" fills the separate HL and ZS totals, and any other ID
            // computes nothing.
            if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "1")
                ViewModel.Trade_TotalAmount = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_HL);
            else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "2")
                ViewModel.Trade_TotalAmount = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_ZS);
            else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
            {
                ViewModel.StayTrade_TotalPriceHL = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_HL);
                ViewModel.StayTrade_TotalPriceZS = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_ZS);
            }
        }

        private void txtStayTransPrice_HL_GotFocus(object sender, RoutedEventArgs e)
        {
            // Refreshes the current trade price for the selected product. The tip is shown only
            // when that price parses as a double, so an empty or non-numeric price leaves the tip
            // hidden.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((ForeignTwoCurrType)this.cbTradeProduct.SelectedItem);
            double d;
            if (string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) == false && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out d) == true)
            {
                this.spPriceTipHL.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPrice_HL_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipHL.Visibility = Visibility.Collapsed;
            // Stay type "3" keeps a separate HL total; any other type writes the HL result into
            // Trade_TotalAmount.
            if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                this.ViewModel.StayTrade_TotalPriceHL = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_HL);
            else
                this.ViewModel.Trade_TotalAmount = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_HL);
        }

        private void txtStayTransPriceZS_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((ForeignTwoCurrType)this.cbTradeProduct.SelectedItem);
            double d;
            if (string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) == false && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out d) == true)
            {
                this.spPriceTipZS.Visibility = Visibility.Visible;

            }
        }

        private void txtStayTransPriceZS_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipZS.Visibility = Visibility.Collapsed;
            // The ZS counterpart of the HL handler: type "3" fills StayTrade_TotalPriceZS, and any
            // other type overwrites Trade_TotalAmount.
            if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                this.ViewModel.StayTrade_TotalPriceZS = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_ZS);
            else
                this.ViewModel.Trade_TotalAmount = this.ViewModel.StayTrade_CalculateTotalAmount(this.ViewModel.Trade_StayTransPrice_ZS);
        }
        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }
        private void tbTradeAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The average price needs at least one cash sign in CashSigns; with none, an error
                // is shown and OnTradeAvgPrice is not called.
                if (string.IsNullOrEmpty(ViewModel.CashSigns))
                {
                    CTSMessageBox.Show(ForeignTwoTipMessages.CashSign_Error1);
                    return;
                }
                ViewModel.OnTradeAvgPrice();
            }
        }
        #endregion

        private void imgEntrustHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The help that is shown depends on the selected stay type's ID.
                CommonHelper.ShowEntrustTradeHelp(ViewModel.StayTrade_SelectedStayType.StayTypeID);
            }
        }
        #endregion
    }
}
