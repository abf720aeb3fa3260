/*
 * Code-behind for a WPF order form that reads a ForexViewModel from DataContext on Loaded and lets
 * it go on Unloaded. Radio-button Checked handlers push cash sign, orientation and SMS choices
 * into the view model. ViewModel_PropertyChanged pushes those values back into both radio groups,
 * moves keyboard focus when the view model raises a focus flag, and runs Reset for the two reset
 * notifications. Reset clears prices, amounts and selectors; it is also called on load and by the
 * reset button. Focus and click handlers check typed prices and amounts, show or hide tip panels,
 * and build a preview amount for each of six numbered product rows (YDD1 to YDD6), which must be
 * filled in order and may not repeat a currency.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Common.Views.Views;
using System.ComponentModel;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// TradeControl_StayTradeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeControl_StayTradeControl : UserControl
    {
        /// <summary>
        /// Set from DataContext in the Loaded handler and set back to null in Unloaded. Handlers
        /// that test it for null do nothing while the control is not loaded; the others dereference
        /// it directly and assume a loaded control.
        /// </summary>
        private ForexViewModel ViewModel;
        /// <summary>
        /// True only when the one-argument constructor was used. It makes Loaded keep the amount
        /// and cash sign, and makes the reset button keep the currency pair.
        /// </summary>
        private bool m_IsPicTrade = false;
        /// <summary>
        /// Sell currency captured when the sell drop-down opens. It is restored if the user then
        /// picks the currency already on the buy side, and it is null when nothing was selected at
        /// that moment.
        /// </summary>
        private ForexCurrType PreSelectedSellCurr;
        /// <summary>
        /// Buy-side counterpart of PreSelectedSellCurr. It is captured on drop-down open and used
        /// to undo a buy choice equal to the sell currency.
        /// </summary>
        private ForexCurrType PreSelectedBuyCurr;

        /// <summary>
        /// The default constructor leaves m_IsPicTrade false. The view model is not read here,
        /// because DataContext is only reliable once the control has loaded.
        /// </summary>
        public TradeControl_StayTradeControl()
        {
            InitializeComponent();

            // Subscribing to Loaded and Unloaded ties the view-model subscription to the control's
            // presence in the visual tree, not to the lifetime of the object.
            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }

        /// <summary>
        /// Choosing this overload sets m_IsPicTrade to true before the XAML is built. The flag then
        /// selects the Reset arguments used in Loaded and in btRest_Click.
        /// </summary>
        public TradeControl_StayTradeControl(bool isPicTrade)
        {
            m_IsPicTrade = true;
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }

        /// <summary>
        /// Detaches from the view model so it no longer calls back into this control, then clears
        /// DataContext. The host has to assign a DataContext again before a later Loaded, because
        /// Loaded reads it and subscribes without a null check.
        /// </summary>
        private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                this.ViewModel = null;
            }

            this.DataContext = null;
        }

        

        /// <summary>
        /// Requires DataContext to be a ForexViewModel: the as cast gives null for anything else,
        /// and the subscription on the next line would then throw. Subscribing before the Reset at
        /// the end means the values Reset writes already reach the radio buttons through
        /// ViewModel_PropertyChanged.
        /// </summary>
        private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as ForexViewModel;
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Two cash-sign groups, the plain one and the YDD one, both write the same
            // Trade_CashSign, so a choice in either group changes the value for both. The handlers
            // are attached only here, after the view model exists, because each one dereferences
            // ViewModel.
            rbCashSign0.Checked += new RoutedEventHandler(rbCashSign0_Checked);
            rbCashSign1.Checked += new RoutedEventHandler(rbCashSign1_Checked);
            rbCashSign2.Checked += new RoutedEventHandler(rbCashSign2_Checked);
            rbCashSign0YDD.Checked += new RoutedEventHandler(rbCashSign0YDD_Checked);
            rbCashSign1YDD.Checked += new RoutedEventHandler(rbCashSign1YDD_Checked);
            rbCashSign2YDD.Checked += new RoutedEventHandler(rbCashSign2YDD_Checked);
            rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);
            rbSMSConfirm0.Checked += new RoutedEventHandler(rbSMSConfirm0_Checked);
            rbSMSConfirm1.Checked += new RoutedEventHandler(rbSMSConfirm1_Checked);

            // Picture-trade mode passes false as the third argument, which keeps the typed amount
            // and the current cash sign. The normal mode clears the amount and sets cash sign "1".
            // Neither call resets the currency pair, and both reset the stay type.
            if (m_IsPicTrade)
            {
                Reset(false, true, false);
            }
            else
            {
                Reset(false, true, true);
            }
        }

        /// <summary>
        /// The inequality guard ends the feedback loop. Setting the property raises Trade_CashSign;
        /// ViewModel_PropertyChanged then checks rbCashSign0YDD, which fires
        /// rbCashSign0YDD_Checked; that handler finds the value already "0" and stops.
        /// </summary>
        private void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "0")
                this.ViewModel.Trade_CashSign = "0";
        }

        /// <summary>
        /// Guarded write of "1", the value Reset assigns when it clears the amount. Without the
        /// guard, each echo from the other group would write again and raise a further
        /// notification.
        /// </summary>
        private void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "1")
                this.ViewModel.Trade_CashSign = "1";
        }

        /// <summary>
        /// Guarded write of "2". The echo that ViewModel_PropertyChanged sends into rbCashSign2YDD
        /// ends there, because the value already matches.
        /// </summary>
        private void rbCashSign2_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "2")
                this.ViewModel.Trade_CashSign = "2";
        }

        /// <summary>
        /// YDD-group twin of rbCashSign0_Checked. It writes the same shared property, so the plain
        /// group follows through the change notification.
        /// </summary>
        private void rbCashSign0YDD_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "0")
                this.ViewModel.Trade_CashSign = "0";
        }

        /// <summary>
        /// YDD-group handler for "1". It only writes when the stored value differs, so the echo
        /// from rbCashSign1 stops here.
        /// </summary>
        private void rbCashSign1YDD_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "1")
                this.ViewModel.Trade_CashSign = "1";
        }

        /// <summary>
        /// YDD-group handler for "2", mirroring rbCashSign2_Checked.
        /// </summary>
        private void rbCashSign2YDD_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_CashSign != "2")
                this.ViewModel.Trade_CashSign = "2";
        }

        /// <summary>
        /// rbOrientation1 stands for Trade_Orientation true. Across this control, orientation
        /// decides whether each YDD row has its own maximum amount and whether the preview
        /// conversion divides or multiplies.
        /// </summary>
        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_Orientation != true)
                this.ViewModel.Trade_Orientation = true;
        }

        /// <summary>
        /// rbOrientation2 stands for false. With false, all YDD rows share the single maximum held
        /// in Trade_MaxTradeAmtYDD.
        /// </summary>
        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.Trade_Orientation != false)
                this.ViewModel.Trade_Orientation = false;
        }

        /// <summary>
        /// rbSMSConfirm1 stands for StayTrade_SMSConfirm true, the value every Reset restores.
        /// </summary>
        private void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.StayTrade_SMSConfirm != true)
                this.ViewModel.StayTrade_SMSConfirm = true;
        }

        /// <summary>
        /// rbSMSConfirm0 stands for false. It is guarded like the others so the PropertyChanged
        /// echo does not write a second time.
        /// </summary>
        private void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.StayTrade_SMSConfirm != false)
                this.ViewModel.StayTrade_SMSConfirm = false;
        }

        // 绑定事件
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the two orientation buttons opposite: rbOrientation1 takes the value and
            // rbOrientation2 takes its negation. Each button is written only when it differs, so
            // Checked does not fire without need.
            if (e.PropertyName == "Trade_Orientation")
            {
                // IsChecked is a bool?, so a null (indeterminate) IsChecked also counts as
                // different and is overwritten with the value.
                if (this.rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                {
                    this.rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                }

                // Equality here means rbOrientation2 shows the same state as the value, which is
                // wrong for the paired button, so it gets the negation.
                if (this.rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    this.rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }
            }
            // Both cash-sign groups are set in full: the matching button is checked and the other
            // two are cleared, in each group. A Trade_CashSign other than "0", "1" or "2" leaves
            // both groups as they are.
            if (e.PropertyName == "Trade_CashSign")
            {
                // Checking a button fires its Checked handler. That handler sees the value already
                // stored and returns without writing, so this block does not loop.
                if (this.ViewModel.Trade_CashSign == "0")
                {
                    this.rbCashSign0YDD.IsChecked = true;
                    this.rbCashSign1YDD.IsChecked = false;
                    this.rbCashSign2YDD.IsChecked = false;

                    this.rbCashSign0.IsChecked = true;
                    this.rbCashSign1.IsChecked = false;
                    this.rbCashSign2.IsChecked = false;
                }
                else if (this.ViewModel.Trade_CashSign == "1")
                {
                    this.rbCashSign1YDD.IsChecked = true;
                    this.rbCashSign0YDD.IsChecked = false;
                    this.rbCashSign2YDD.IsChecked = false;

                    this.rbCashSign1.IsChecked = true;
                    this.rbCashSign0.IsChecked = false;
                    this.rbCashSign2.IsChecked = false;
                }
                else if (this.ViewModel.Trade_CashSign == "2")
                {
                    this.rbCashSign2YDD.IsChecked = true;
                    this.rbCashSign0YDD.IsChecked = false;
                    this.rbCashSign1YDD.IsChecked = false;

                    this.rbCashSign2.IsChecked = true;
                    this.rbCashSign0.IsChecked = false;
                    this.rbCashSign1.IsChecked = false;
                }
            }
            // Same pairing as orientation: rbSMSConfirm1 follows the value and rbSMSConfirm0 takes
            // the opposite, each written only when it differs.
            if (e.PropertyName == "StayTrade_SMSConfirm")
            {
                if (this.rbSMSConfirm1.IsChecked != ViewModel.StayTrade_SMSConfirm)
                {
                    this.rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
                }

                if (this.rbSMSConfirm0.IsChecked == ViewModel.StayTrade_SMSConfirm)
                {
                    this.rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
                }
            }

            // The focus flags below work as requests from the view model. Only a change to true
            // moves keyboard focus; a change to false is ignored and leaves focus where it is.
            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                if (this.ViewModel.Trade_TransAmtFocus == true)
                {
                    // No result is reported back here. If Focus() is refused, for example because
                    // the box is hidden or disabled, the view model is not told.
                    this.txtAmt.Focus();
                }
            }

            // Amount box for row 1. Rows 2 to 6 follow with the same pattern, each flag mapped to
            // its own numbered text box.
            if (e.PropertyName == "Trade_TransAmtFocusYDD1")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD1 == true)
                {
                    this.txtAmtYDD1.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD2")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD2 == true)
                {
                    this.txtAmtYDD2.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD3")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD3 == true)
                {
                    this.txtAmtYDD3.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD4")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD4 == true)
                {
                    this.txtAmtYDD4.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD5")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD5 == true)
                {
                    this.txtAmtYDD5.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD6")
            {
                if (this.ViewModel.Trade_TransAmtFocusYDD6 == true)
                {
                    this.txtAmtYDD6.Focus();
                }
            }

            // Stay-price focus requests. Each flag maps to one price box; the XHS and CFS flags
            // select the second box of their pair, txtStayTransPrice_XH2 and
            // txtStayTransPrice_CF2.
            if (e.PropertyName == "StayTrade_StayTransPriceHLFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceHLFocus == true)
                {
                    this.txtStayTransPrice_HL.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceZSFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceZSFocus == true)
                {
                    this.txtStayTransPriceZS.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceHLAddFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceHLAddFocus == true)
                {
                    this.txtStayTransPrice_HL_Add.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceZSAddFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceZSAddFocus == true)
                {
                    this.txtStayTransPrice_ZS_Add.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceXHFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceXHFocus == true)
                {
                    this.txtStayTransPrice_XH.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceXHSFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceXHSFocus == true)
                {
                    this.txtStayTransPrice_XH2.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceCFFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceCFFocus == true)
                {
                    this.txtStayTransPrice_CF.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceCFSFocus")
            {
                if (this.ViewModel.StayTrade_StayTransPriceCFSFocus == true)
                {
                    this.txtStayTransPrice_CF2.Focus();
                }
            }

            // Per-row price boxes for the YDD rows, numbered 1 to 6 to match the amount boxes.
            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus1")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus1 == true)
                {
                    this.txtStayTransPrice_YDD1.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus2")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus2 == true)
                {
                    this.txtStayTransPrice_YDD2.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus3")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus3 == true)
                {
                    this.txtStayTransPrice_YDD3.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus4")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus4 == true)
                {
                    this.txtStayTransPrice_YDD4.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus5")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus5 == true)
                {
                    this.txtStayTransPrice_YDD5.Focus();
                }
            }

            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus6")
            {
                if (this.ViewModel.StayTrade_StayTransPriceYDDFocus6 == true)
                {
                    this.txtStayTransPrice_YDD6.Focus();
                }
            }
            
            // Unlike the other focus requests, the outcome is written back: IsTrade_ButtonFocused
            // becomes true only if btTrade actually holds focus after the Focus() call.
            if (e.PropertyName == "Trade_ButtonFocus")
            {
                if (this.ViewModel.Trade_ButtonFocus == true)
                {
                    this.btTrade.Focus();

                    // Focus() can be refused, so IsFocused is read afterwards rather than assumed
                    // from the request.
                    if (!this.btTrade.IsFocused)
                    {
                        this.ViewModel.IsTrade_ButtonFocused = false;
                    }
                    else
                    {
                        this.ViewModel.IsTrade_ButtonFocused = true;
                    }
                }
            }
            // Focus request for the mobile number box. Reset reloads that number from
            // ForexValues.MobileNo.
            if (e.PropertyName == "StayTrade_MobileNoFocus")
            {
                if (this.ViewModel.StayTrade_MobileNoFocus == true)
                {
                    this.txtMobileNo.Focus();
                }
            }
            // Both values of Trade_Reset trigger a reset. True also resets the currency pair
            // through ResetTradeCurrPair; false only rechecks trading time for the current
            // product. Stay type, amount and cash sign are reset in both cases.
            if (e.PropertyName == "Trade_Reset")
            {
                if (this.ViewModel.Trade_Reset == true)
                {
                    Reset(true, true, true);
                }
                else
                {
                    Reset(false, true, true);
                }
            }
            // Variant that leaves cbStayType unchanged (second argument false). The first argument
            // again decides whether the currency pair is reset, and the amount and cash sign are
            // cleared either way.
            if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                if (this.ViewModel.Trade_ResetWithoutTradeStay == true)
                {
                    Reset(true, false, true);
                }
                else
                {
                    Reset(false, false, true);
                }
            }
        }

        #region 方法

        /// <summary>
        /// Clears the order form in the view model and in the selectors. isResetProduct chooses
        /// between resetting the currency pair and rechecking trade time; isResetTradeStay moves
        /// the stay type to its first entry; isResetTradeAmtAndCashSign clears the amount and sets
        /// cash sign "1". All other fields, all six YDD rows and the SMS settings are reset
        /// whatever the flags say.
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeStay, bool isResetTradeAmtAndCashSign)
        {
            // Nothing is reset, not even the price boxes, until both buy and sell currencies are
            // selected. A Reset call made before a pair is chosen therefore does nothing.
            if (this.ViewModel.Trade_SelectedBuyCurr == null || this.ViewModel.Trade_SelectedSellCurr == null)
                return;

            if (isResetProduct)
            {
                // The pair is reset inside the view model; this control only triggers it.
                this.ViewModel.ResetTradeCurrPair();
            }
            else
            {
                // Without a pair reset, the trade time of the selected product is checked again.
                // With no product selected, this step is skipped.
                if (this.ViewModel.Trade_SelectedProduct != null)
                    this.ViewModel.CheckTradeTime(this.ViewModel.Trade_SelectedProduct.tradeTime);
            }
            if (isResetTradeStay)
            {
                // Index 0 selects the first stay type in the list, whatever the list holds.
                cbStayType.SelectedIndex = 0;
            }
            if (isResetTradeAmtAndCashSign)
            {
                this.ViewModel.Trade_TransAmt = string.Empty;
                // "1" is the cash sign after a reset; ViewModel_PropertyChanged then checks
                // rbCashSign1 and rbCashSign1YDD.
                this.ViewModel.Trade_CashSign = "1";
            }
            else
            {
                // Assigning the value to itself keeps the cash sign. If the setter raises a
                // notification anyway, the radio groups are synchronised again with the kept
                // value.
                this.ViewModel.Trade_CashSign = this.ViewModel.Trade_CashSign;
            }
            // Both stay-time selectors return to their first entry on every reset.
            cbStayTime.SelectedIndex = 0;
            cbAddtionalStayTime.SelectedIndex = 0;
            // Clears every stay price field: the single-order pair, the add-on pair, the XH and CF
            // pairs and the six per-row prices. The boxes bound to them show empty text
            // afterwards.
            this.ViewModel.Trade_StayTransPrice_HL = string.Empty;
            this.ViewModel.Trade_StayTransPrice_ZS = string.Empty;
            this.ViewModel.Trade_StayTransPrice_HL_Add = string.Empty;
            this.ViewModel.Trade_StayTransPrice_ZS_Add = string.Empty;
            this.ViewModel.Trade_StayTransPrice_XH1 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_XH2 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_CF1 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_CF2 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD1 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD2 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD3 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD4 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD5 = string.Empty;
            this.ViewModel.Trade_StayTransPrice_YDD6 = string.Empty;
            // All six YDD row selectors go back to index 0. This does not run the DropDownClosed
            // handlers, so row visibilities and amounts are reset separately below.
            this.cbTradeFirstProduct.SelectedIndex = 0;
            this.cbTradeSecondProduct.SelectedIndex = 0;
            this.cbTradeThirdProduct.SelectedIndex = 0;
            this.cbTradeForthProduct.SelectedIndex = 0;
            this.cbTradeFiveProduct.SelectedIndex = 0;
            this.cbTradeSixProduct.SelectedIndex = 0;
            // When the selected stay type has StayTypeID "6", orientation is forced to false, and
            // ViewModel_PropertyChanged mirrors that onto rbOrientation2. The null check covers a
            // stay type that is not yet selected.
            if (this.ViewModel.StayTrade_SelectedStayType != null && this.ViewModel.StayTrade_SelectedStayType.StayTypeID == "6")
            {
                this.ViewModel.Trade_Orientation = false;
            }

            // Row amounts are emptied, so the amount focus handlers skip all checks until the user
            // types again.
            this.ViewModel.Trade_TransAmtYDD1 = string.Empty;
            this.ViewModel.Trade_TransAmtYDD2 = string.Empty;
            this.ViewModel.Trade_TransAmtYDD3 = string.Empty;
            this.ViewModel.Trade_TransAmtYDD4 = string.Empty;
            this.ViewModel.Trade_TransAmtYDD5 = string.Empty;
            this.ViewModel.Trade_TransAmtYDD6 = string.Empty;

            // The combined YDD total is cleared together with the rows it depends on.
            this.ViewModel.StayTrade_TotalPriceYDD = string.Empty;

            // Preview results are cleared here; the tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown
            // handlers refill each row's value on demand.
            this.ViewModel.Trade_PreBuyPrice = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD1 = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD2 = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD3 = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD4 = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD5 = string.Empty;
            this.ViewModel.Trade_PreBuyPriceYDD6 = string.Empty;

            // Preview labels for all six rows are made visible, even for rows now on their first
            // entry. Choosing a row's "-1" entry later collapses them again.
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD1 = Visibility.Visible;
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD2 = Visibility.Visible;
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD3 = Visibility.Visible;
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD4 = Visibility.Visible;
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD5 = Visibility.Visible;
            this.ViewModel.Trade_PreBuyPriceVisibility_YDD6 = Visibility.Visible;

            // Both the single-trade maximum and the shared YDD maximum displays are shown again.
            this.ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            this.ViewModel.Trade_MaxTradeAmtVisibility_YDD = Visibility.Visible;

            // SMS confirmation is switched on and the mobile number is reloaded from
            // ForexValues.MobileNo on every reset, so any edit to the number is discarded.
            this.ViewModel.StayTrade_SMSConfirm = true;
            this.ViewModel.StayTrade_MobileNo = ForexValues.MobileNo;
        }

        #endregion

        #region Event

        //重置
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // In picture-trade mode the reset button keeps the currency pair; otherwise it resets
            // it. Both paths clear the amount, the cash sign and the stay type.
            if (m_IsPicTrade)
            {
                Reset(false, true, true);
            }
            else
            { 
                Reset(true, true, true); 
            }
        }

        #region GotKeyboardFocus

        //实时交易——价格
        private void txtStayTransPrice_HL_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // The tip panel appears only when the view model returns a real-time price for the
            // selected buy and sell currencies that parses as a number. An empty or unparsable
            // price leaves the tip hidden.
            if (this.ViewModel != null)
            {
                // The fetched price is stored in RealTimeTrade_TradePrice before the tip decision,
                // so the view model holds the latest lookup even when the tip stays hidden.
                this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

                double dPrice;
                if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out dPrice))
                {
                    this.spPriceTipHL.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Hides the tip and rejects positive prices above 10^8 (100000000): the text is cleared,
        /// focus returns to the box and Trade_CheckError58 is shown. Math.Max turns negatives into
        /// 0, so negative text, and text that does not parse, pass this handler untouched.
        /// </summary>
        private void txtStayTransPrice_HL_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipHL.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPrice_HL.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_HL.Text = "";
                    // Focus is requested back on the emptied box so the user re-enters the value
                    // there; the return stops the handler after the message.
                    this.txtStayTransPrice_HL.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        /// <summary>
        /// Add-on price box with the same 10^8 ceiling as the HL box and no tip panel to hide. For
        /// example, 123456789 exceeds 100000000 and is cleared, while 99999999.5 is kept.
        /// </summary>
        private void txtStayTransPrice_HL_Add_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            double dValue;
            if (double.TryParse(txtStayTransPrice_HL_Add.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_HL_Add.Text = "";
                    this.txtStayTransPrice_HL_Add.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //实时交易——价格
        private void txtStayTransPriceZS_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Same price lookup as the HL box: the real-time price for the current buy and sell
            // currencies is fetched and stored before the tip decision.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

            double dPrice;
            // An empty price stops before parsing. A price such as "7.1234" parses and shows the
            // tip; text such as "--" does not.
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out dPrice))
            {
                this.spPriceTipZS.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Hides the ZS tip and applies the 100000000 ceiling. Zero and negative values are not
        /// rejected here.
        /// </summary>
        private void txtStayTransPriceZS_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipZS.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPriceZS.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPriceZS.Text = "";
                    this.txtStayTransPriceZS.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        /// <summary>
        /// ZS add-on box, checked against the same 100000000 ceiling. Text that does not parse
        /// stays in place.
        /// </summary>
        private void txtStayTransPrice_ZS_Add_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            double dValue;
            if (double.TryParse(txtStayTransPrice_ZS_Add.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_ZS_Add.Text = "";
                    this.txtStayTransPrice_ZS_Add.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //实时交易——价格
        private void txtStayTransPriceXH_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // First XH box, with the same lookup and tip rule as the HL box.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

            double dPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out dPrice))
            {
                this.spPriceTipXH.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Hides the XH tip and clears the first XH box when its text parses to more than
        /// 100000000. The box text is read directly, not the view-model property.
        /// </summary>
        private void txtStayTransPriceXH_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipXH.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPrice_XH.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_XH.Text = "";
                    this.txtStayTransPrice_XH.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //实时交易——价格
        private void txtStayTransPriceXHS_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // The second XH box depends on the first. The real-time price is still refreshed, but
            // the tip appears only when Trade_StayTransPrice_XH1 holds a number.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

            double dPrice;
            // A null XH1 passes the string.Empty comparison but then fails TryParse, so the tip
            // stays hidden for null as well as for empty text.
            if (this.ViewModel.Trade_StayTransPrice_XH1 != string.Empty && double.TryParse(this.ViewModel.Trade_StayTransPrice_XH1, out dPrice))
                this.spPriceTipXH2.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hides the second XH tip and clears txtStayTransPrice_XH2 when it parses above 100000000.
        /// </summary>
        private void txtStayTransPriceXHS_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipXH2.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPrice_XH2.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_XH2.Text = "";
                    this.txtStayTransPrice_XH2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //实时交易——价格
        private void txtStayTransPriceCF_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // First CF box, with the same lookup and tip rule as the HL and XH boxes.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

            double dPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out dPrice))
            {
                this.spPriceTipCF.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Hides the CF tip and clears txtStayTransPrice_CF above the 100000000 ceiling.
        /// </summary>
        private void txtStayTransPriceCF_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipCF.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPrice_CF.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_CF.Text = "";
                    this.txtStayTransPrice_CF.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //实时交易——价格
        private void txtStayTransPriceCFS_GotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Second CF box, shown only when the first CF price is numeric, like the XH pair.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedBuyCurr, this.ViewModel.Trade_SelectedSellCurr);

            double dPrice;
            // With CF1 empty or non-numeric the tip stays hidden even though a real-time price was
            // fetched just above.
            if (this.ViewModel.Trade_StayTransPrice_CF1 != string.Empty && double.TryParse(this.ViewModel.Trade_StayTransPrice_CF1, out dPrice))
                this.spPriceTipCF2.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hides the second CF tip. For example, "1e9" typed here parses to 1000000000 and is
        /// cleared; "0.5" is kept.
        /// </summary>
        private void txtStayTransPriceCFS_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipCF2.Visibility = Visibility.Collapsed;
            double dValue;
            if (double.TryParse(txtStayTransPrice_CF2.Text, out dValue))
            {
                if (System.Math.Max(dValue, 0) > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_CF2.Text = "";
                    this.txtStayTransPrice_CF2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }
            }
        }

        //可卖额
        private void tbTradeMaxSell_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Leaves the refresh of the maximum sellable amount for the main pair entirely to
            // QueryTradeMaxPrice(true); nothing is shown here.
            if (this.ViewModel != null)
            {
                this.ViewModel.QueryTradeMaxPrice(true);
            }
        }

        /// <summary>
        /// Queries the maximum for the shared YDD currency, Trade_SelectedCurrTypeYDD.
        /// </summary>
        private void tbTradeMaxSell_MouseLeftButtonDownYDD(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);

                // A result of exactly -1 is treated as a failed query and only shows
                // GetMaxAmtError. The link stays visible, so the amount checks keep querying on
                // their own.
                if (m_maxYDD == -1)
                {
                    CTSMessageBox.Show(ForexTipMessages.GetMaxAmtError);
                }
                else
                {
                    // Collapsing the link marks the shared maximum as loaded. The amount
                    // LostKeyboardFocus handlers test this visibility to choose between
                    // Trade_MaxTradeAmtYDD and a fresh GetProAmt query.
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link = Visibility.Collapsed;
                    // Any other negative result is shown as 0, which the amount checks then treat
                    // as nothing available.
                    if (m_maxYDD < 0) m_maxYDD = 0;
                    // Uses the F format with Trade_ProPre digits. With Trade_ProPre 2, a result of
                    // 1500.456 becomes "1500.46": fixed-point rounding with no group separators.
                    this.ViewModel.Trade_MaxTradeAmtYDD = string.Format("{0:F" + this.ViewModel.Trade_ProPre + "}", m_maxYDD);
                }
            }
        }
        /// <summary>
        /// Runs when the sell list closes. If sell and buy now hold the same currency, the error is
        /// shown and the sell side is set back: to the currency remembered on open, else to
        /// ForexValues.DefaultSell, else to the last TradeCurrType entry.
        /// </summary>
        private void cbTradeSellCurrType_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedSellCurrType = this.cbTradeSellCurr.SelectedItem as ForexCurrType;
            ForexCurrType selectedBuyCurrType = this.cbTradeBuyCurr.SelectedItem as ForexCurrType;

            if (selectedSellCurrType == selectedBuyCurrType)
            {
                CTSMessageBox.Show(ForexTipMessages.CurrTypeSameError);
                ForexCurrType showCurrType = new ForexCurrType();
                // PreSelectedSellCurr holds what was selected when the list opened; when it is
                // null the code falls back to the defaults below.
                if (PreSelectedSellCurr != null)
                {
                    showCurrType = PreSelectedSellCurr;
                }
                else
                {
                    if (!string.IsNullOrEmpty(ForexValues.DefaultSell))
                    {
                        // The default sell code is looked up in the view model; a code it does not
                        // know gives null and the next fallback.
                        showCurrType = this.ViewModel.GetTradeCurrTypeByCode(ForexValues.DefaultSell);
                        if (showCurrType == null)
                        {
                            // An unknown or missing default falls back to the last currency in
                            // TradeCurrType. An empty TradeCurrType would make this index -1 and
                            // throw.
                            showCurrType = this.ViewModel.TradeCurrType[this.ViewModel.TradeCurrType.Count - 1];
                        }
                    }
                    else
                    {
                        showCurrType = this.ViewModel.TradeCurrType[this.ViewModel.TradeCurrType.Count - 1];
                    }

                    // When no product is selected and quotes exist, the first quote's sell
                    // currency replaces the fallback chosen above. A remembered selection is never
                    // replaced this way.
                    if (this.ViewModel.Trade_SelectedProduct == null && this.ViewModel.BaseQuotes != null && this.ViewModel.BaseQuotes.Count > 0)
                    {
                        showCurrType = this.ViewModel.GetTradeCurrTypeByCode(this.ViewModel.BaseQuotes.ElementAt(0).SELLCURR);
                    }
                }
                // The replacement is assigned to the combo box, not directly to the view model.
                this.cbTradeSellCurr.SelectedItem = showCurrType;
            }
        }
        private void cbTradeSellCurrType_DropDownOpened(object sender, EventArgs e)
        {
            // Snapshot taken before the user changes the choice, so the close handler can undo a
            // choice that matches the buy side.
            this.PreSelectedSellCurr = this.cbTradeSellCurr.SelectedItem as ForexCurrType;
        }

        /// <summary>
        /// Buy-side mirror of the sell handler. Its fallbacks are ForexValues.DefaultBuy, then the
        /// first TradeCurrType entry, with the first quote's BUYCURR taking over when no product is
        /// selected.
        /// </summary>
        private void cbTradeBuyCurrType_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedSellCurrType = this.cbTradeSellCurr.SelectedItem as ForexCurrType;
            ForexCurrType selectedBuyCurrType = this.cbTradeBuyCurr.SelectedItem as ForexCurrType;

            if (selectedSellCurrType == selectedBuyCurrType)
            {
                CTSMessageBox.Show(ForexTipMessages.CurrTypeSameError);
                ForexCurrType showCurrType = new ForexCurrType();
                if (this.PreSelectedBuyCurr != null)
                {
                    showCurrType = this.PreSelectedBuyCurr;
                }
                else
                {
                    if (!string.IsNullOrEmpty(ForexValues.DefaultBuy))
                    {
                        showCurrType = this.ViewModel.GetTradeCurrTypeByCode(ForexValues.DefaultBuy);
                        if (showCurrType == null)
                        {
                            // An unknown default buy code falls back to index 0, while the sell
                            // side uses the last index. With two or more currencies listed, the
                            // two fallbacks therefore differ.
                            showCurrType = this.ViewModel.TradeCurrType[0];
                        }
                    }
                    else
                    {
                        showCurrType = this.ViewModel.TradeCurrType[0];
                    }

                    // Same override as on the sell side: with no product and at least one quote,
                    // the first quote's buy currency replaces the defaults.
                    if (this.ViewModel.Trade_SelectedProduct == null && this.ViewModel.BaseQuotes != null && this.ViewModel.BaseQuotes.Count > 0)
                    {
                        showCurrType = this.ViewModel.GetTradeCurrTypeByCode(this.ViewModel.BaseQuotes.ElementAt(0).BUYCURR);
                    }
                }
                // As on the sell side, the combo box receives the replacement.
                this.cbTradeBuyCurr.SelectedItem = showCurrType;
            }
        }
        private void cbTradeBuyCurrType_DropDownOpened(object sender, EventArgs e)
        {
            // Remembers the buy currency at open so a conflicting choice can be undone on close.
            this.PreSelectedBuyCurr = this.cbTradeBuyCurr.SelectedItem as ForexCurrType;
        }

        #endregion
        #region LostKeyboardFocus

        //实时交易——价格
        private void txtStayTransPrice_YDD1_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Checks the row 1 price after editing. Empty text passes. Text that fails to parse,
            // equals 0 or is negative shows Trade_CheckError41; more than 100000000 shows
            // Trade_CheckError58; a TradeHelper.CheckDecimal result above Trade_SettleCurrPre
            // shows Trade_CheckError59. Each failure clears the box and focuses it again.
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD1))
                    return;

                double price;

                // The view-model property is parsed, not the box text, so the check uses whatever
                // the binding last wrote into Trade_StayTransPrice_YDD1.
                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD1, out price))
                {
                    this.txtStayTransPrice_YDD1.Text = "";
                    this.txtStayTransPrice_YDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // Zero and negatives fall into separate branches that show the same message. For
                // example, "-3" parses to -3 and reaches the negative branch.
                if (price == 0)
                {
                    this.txtStayTransPrice_YDD1.Text = "";
                    this.txtStayTransPrice_YDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD1.Text = "";
                    this.txtStayTransPrice_YDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // The ceiling is strict: exactly 100000000 is accepted and 100000000.01 is
                // refused.
                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD1.Text = "";
                    this.txtStayTransPrice_YDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                // For rows 1 to 3, the limit compared with TradeHelper.CheckDecimal is the view
                // model's Trade_SettleCurrPre, read each time the box loses focus.
                int maxSetDot = this.ViewModel.Trade_SettleCurrPre;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD1.Text = "";
                    this.txtStayTransPrice_YDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }

            }
        }

        /// <summary>
        /// Row 2 price, checked in the same order as row 1, with the same Trade_SettleCurrPre
        /// limit.
        /// </summary>
        private void txtStayTransPrice_YDD2_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD2))
                    return;

                double price;

                // Text that does not parse is cleared and refocused before any range check runs.
                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD2, out price))
                {
                    this.txtStayTransPrice_YDD2.Text = "";
                    this.txtStayTransPrice_YDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // Zero is refused with the same message as unparsable text.
                if (price == 0)
                {
                    this.txtStayTransPrice_YDD2.Text = "";
                    this.txtStayTransPrice_YDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD2.Text = "";
                    this.txtStayTransPrice_YDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // The size check comes before the decimal check, so a value that is both too large
                // and too precise reports Trade_CheckError58.
                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD2.Text = "";
                    this.txtStayTransPrice_YDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                // Same settlement-precision limit as row 1.
                int maxSetDot = this.ViewModel.Trade_SettleCurrPre;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD2.Text = "";
                    this.txtStayTransPrice_YDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }
            }
        }

        /// <summary>
        /// Row 3 price, same order of checks: empty, parse, zero, negative, ceiling, decimals.
        /// </summary>
        private void txtStayTransPrice_YDD3_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD3))
                    return;

                double price;

                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD3, out price))
                {
                    this.txtStayTransPrice_YDD3.Text = "";
                    this.txtStayTransPrice_YDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price == 0)
                {
                    this.txtStayTransPrice_YDD3.Text = "";
                    this.txtStayTransPrice_YDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD3.Text = "";
                    this.txtStayTransPrice_YDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // Math.Pow(10, 8) is computed on each call; the comparison is against 100000000.0.
                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD3.Text = "";
                    this.txtStayTransPrice_YDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                int maxSetDot = this.ViewModel.Trade_SettleCurrPre;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD3.Text = "";
                    this.txtStayTransPrice_YDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }
            }
        }

        /// <summary>
        /// Row 4 price, with the same checks as rows 1 to 3 up to the decimal limit.
        /// </summary>
        private void txtStayTransPrice_YDD4_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD4))
                    return;

                double price;

                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD4, out price))
                {
                    this.txtStayTransPrice_YDD4.Text = "";
                    this.txtStayTransPrice_YDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price == 0)
                {
                    this.txtStayTransPrice_YDD4.Text = "";
                    this.txtStayTransPrice_YDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD4.Text = "";
                    this.txtStayTransPrice_YDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD4.Text = "";
                    this.txtStayTransPrice_YDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                // The limit compared with TradeHelper.CheckDecimal for this row is the constant 4.
                int maxSetDot = 4;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD4.Text = "";
                    this.txtStayTransPrice_YDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }
            }
        }

        /// <summary>
        /// Row 5 price, checked like row 4, with the constant limit 4.
        /// </summary>
        private void txtStayTransPrice_YDD5_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD5))
                    return;

                double price;

                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD5, out price))
                {
                    this.txtStayTransPrice_YDD5.Text = "";
                    this.txtStayTransPrice_YDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price == 0)
                {
                    this.txtStayTransPrice_YDD5.Text = "";
                    this.txtStayTransPrice_YDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD5.Text = "";
                    this.txtStayTransPrice_YDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD5.Text = "";
                    this.txtStayTransPrice_YDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                // Constant limit of 4, as for rows 4 and 6.
                int maxSetDot = 4;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD5.Text = "";
                    this.txtStayTransPrice_YDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }
            }
        }

        /// <summary>
        /// Row 6 price, the last of the six, with the same checks and constant limit as rows 4 and
        /// 5.
        /// </summary>
        private void txtStayTransPrice_YDD6_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD6))
                    return;

                double price;

                if (!double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD6, out price))
                {
                    this.txtStayTransPrice_YDD6.Text = "";
                    this.txtStayTransPrice_YDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price == 0)
                {
                    this.txtStayTransPrice_YDD6.Text = "";
                    this.txtStayTransPrice_YDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                if (price < 0)
                {
                    this.txtStayTransPrice_YDD6.Text = "";
                    this.txtStayTransPrice_YDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError41);
                    return;
                }

                // A value above 100000000 fails here before the decimal check, as in every row.
                if (price > System.Math.Pow(10, 8))
                {
                    this.txtStayTransPrice_YDD6.Text = "";
                    this.txtStayTransPrice_YDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError58);
                    return;
                }

                int maxSetDot = 4;
                if (TradeHelper.CheckDecimal(price) > maxSetDot)
                {
                    this.txtStayTransPrice_YDD6.Text = "";
                    this.txtStayTransPrice_YDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError59);
                    return;
                }
            }
        }

        #endregion

        //交易金额
        #region GotKeyboardFocus


        private void txtAmt_GotKeyboardFocus_YDD1(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Shows row 1's amount tip while the box has focus, unless the row selector is on the
            // "-1" entry. The selector must hold a ForexCurrType, because the cast result is
            // dereferenced.
            ForexCurrType sendCurrType = cbTradeFirstProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip1.Visibility = Visibility.Visible;
            }
        }

        private void txtAmt_GotKeyboardFocus_YDD2(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Row 2's tip follows the same rule, reading cbTradeSecondProduct.
            ForexCurrType sendCurrType = cbTradeSecondProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip2.Visibility = Visibility.Visible;
            }
        }

        private void txtAmt_GotKeyboardFocus_YDD3(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Row 3's tip follows the same rule, reading cbTradeThirdProduct.
            ForexCurrType sendCurrType = cbTradeThirdProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip3.Visibility = Visibility.Visible;
            }
        }

        private void txtAmt_GotKeyboardFocus_YDD4(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Row 4's tip follows the same rule, reading cbTradeForthProduct.
            ForexCurrType sendCurrType = cbTradeForthProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip4.Visibility = Visibility.Visible;
            }
        }

        private void txtAmt_GotKeyboardFocus_YDD5(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Row 5's tip follows the same rule, reading cbTradeFiveProduct.
            ForexCurrType sendCurrType = cbTradeFiveProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip5.Visibility = Visibility.Visible;
            }
        }

        private void txtAmt_GotKeyboardFocus_YDD6(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Row 6's tip follows the same rule, reading cbTradeSixProduct.
            ForexCurrType sendCurrType = cbTradeSixProduct.SelectedItem as ForexCurrType;

            if (sendCurrType.currType != "-1")
            {
                this.spTradeTip6.Visibility = Visibility.Visible;
            }
        }

        #endregion
        #region LostKeyboardFocus

        //实时交易—— 金额
        private void txtAmt_LostKeyboardFocus_YDD1(object sender, RoutedEventArgs e)
        {
            // Hides the tip, then checks row 1's amount. It first works out a maximum: with
            // orientation true, the row's own Trade_MaxTradeAmtYDD1; with false, the shared
            // Trade_MaxTradeAmtYDD if it is already loaded, or else a fresh GetProAmt query. The
            // amount must then parse, be at least the row minimum and sit on the step grid, unless
            // it equals the maximum exactly.
            this.spTradeTip1.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                // An empty amount skips all checks, so an unused row is never flagged.
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD1))
                    return;

                // -1 means no maximum was obtained and switches off the equals-maximum exemption
                // below. TryParse overwrites it with 0 when the maximum text is present but not
                // numeric, for example the GetMaxAmtError message.
                double maxTransAmt = -1;

                if (this.ViewModel.Trade_Orientation)
                {
                    // The row's own maximum counts only while its display is Visible.
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 == Visibility.Visible)
                    {
                        // Commas are stripped because row maximums are formatted with the n
                        // specifier; "12,345.60" is parsed as 12345.6.
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD1) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD1.Replace(",", string.Empty), out maxTransAmt))
                        {
                            // A maximum of 0 refuses any amount. The message puts the row
                            // currency's Chinese name between the two message parts.
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD1.Text = "";
                                this.txtAmtYDD1.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD1.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A collapsed link means tbTradeMaxSell_MouseLeftButtonDownYDD already loaded
                    // Trade_MaxTradeAmtYDD. Otherwise the maximum is queried here; a failed query
                    // returns -1, which keeps the exemption off.
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD1.Text = "";
                                this.txtAmtYDD1.Focus();
                                // With orientation false the message names the shared YDD
                                // currency, because the limit belongs to that side.
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // In this branch a maximum of 0 is not refused. It only feeds the
                        // equals-maximum exemption below.
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                // Unparsable amounts get Trade_CheckError60, a different message from the
                // Trade_CheckError1 used by the preview handler.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD1, out tradeAmt))
                {
                    this.txtAmtYDD1.Text = "";
                    this.txtAmtYDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD1 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD1, out minAmt))
                {
                    // When the amount equals the maximum exactly, both the minimum and the step
                    // checks are skipped, so the whole available balance can be entered. For
                    // example, with maximum 1234.56, minimum 1000 and step 100, 1234.56 passes
                    // while 1234.55 fails the step check.
                    bool checkStep = true;
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        // Below the minimum: with minimum 1000, an amount of 999.99 gets
                        // Trade_CheckError66.
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD1.Text = "";
                            this.txtAmtYDD1.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;
                        // A step that is missing, unparsable or 0 switches off the grid check;
                        // with 0 the decimal remainder would throw DivideByZeroException.
                        if (double.TryParse(this.ViewModel.Trade_StepYDD1, out dStep))
                        {
                            if (dStep != 0)
                            {
                                // The remainder is taken in decimal so that steps such as 0.1
                                // divide exactly. With minimum 100, step 0.1 and amount 100.3,
                                // (100.3 - 100) % 0.1 is 0 in decimal, where double arithmetic can
                                // leave a tiny non-zero remainder.
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD1.Text = "";
                                    this.txtAmtYDD1.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Row 2 amount check, the same flow as row 1 with the YDD2 maximum, minimum and step.
        /// </summary>
        private void txtAmt_LostKeyboardFocus_YDD2(object sender, RoutedEventArgs e)
        {
            this.spTradeTip2.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD2))
                    return;

                double maxTransAmt = -1;

                // With orientation true, row 2's own maximum is used only while
                // Trade_MaxTradeAmtVisibility_YDD2 is Visible. When it is collapsed, maxTransAmt
                // stays -1 and only the minimum and step apply.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD2 == Visibility.Visible)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD2) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD2.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD2.Text = "";
                                this.txtAmtYDD2.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD2.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // With orientation false all rows share the YDD currency's maximum, so every
                    // row compares its amount with the same figure.
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD2.Text = "";
                                this.txtAmtYDD2.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                // As in row 1, text that does not parse as a number is cleared and refocused.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD2, out tradeAmt))
                {
                    this.txtAmtYDD2.Text = "";
                    this.txtAmtYDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD2 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD2, out minAmt))
                {
                    // Exemption example: maximum 500 and minimum 1000. An amount of 500 skips the
                    // minimum check and is accepted; 600 is refused as below the minimum.
                    bool checkStep = true;
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD2.Text = "";
                            this.txtAmtYDD2.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;
                        if (double.TryParse(this.ViewModel.Trade_StepYDD2, out dStep))
                        {
                            if (dStep != 0)
                            {
                                // The step grid starts at the minimum, not at 0: minimum 1000 and
                                // step 300 accept 1300 and 1600 but refuse 1500, because (1500 -
                                // 1000) % 300 = 200.
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD2.Text = "";
                                    this.txtAmtYDD2.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Row 3 amount check with the YDD3 maximum, minimum and step.
        /// </summary>
        private void txtAmt_LostKeyboardFocus_YDD3(object sender, RoutedEventArgs e)
        {
            this.spTradeTip3.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD3))
                    return;

                double maxTransAmt = -1;

                if (this.ViewModel.Trade_Orientation)
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 == Visibility.Visible)
                    {
                        // The parsed row maximum also feeds the exemption. A typed 2000 against a
                        // row maximum of "2,000.00" parses to an equal value and skips the minimum
                        // and step checks.
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD3) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD3.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD3.Text = "";
                                this.txtAmtYDD3.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD3.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD3.Text = "";
                                this.txtAmtYDD3.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Every row passes the same arguments to GetProAmt, because in this
                        // orientation all rows draw on the shared YDD currency.
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD3, out tradeAmt))
                {
                    this.txtAmtYDD3.Text = "";
                    this.txtAmtYDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD3 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD3, out minAmt))
                {
                    bool checkStep = true;
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD3.Text = "";
                            this.txtAmtYDD3.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;
                        if (double.TryParse(this.ViewModel.Trade_StepYDD3, out dStep))
                        {
                            if (dStep != 0)
                            {
                                // decimal % keeps the sign of the dividend, but when this line
                                // runs the minimum check has already passed, so the dividend is 0
                                // or positive.
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD3.Text = "";
                                    this.txtAmtYDD3.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Row 4 amount check with the YDD4 fields; the flow matches rows 1 to 3.
        /// </summary>
        private void txtAmt_LostKeyboardFocus_YDD4(object sender, RoutedEventArgs e)
        {
            this.spTradeTip4.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD4))
                    return;

                double maxTransAmt = -1;

                if (this.ViewModel.Trade_Orientation)
                {
                    // If row 4's maximum display is collapsed, its maximum text is ignored and
                    // maxTransAmt stays -1.
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD4 == Visibility.Visible)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD4) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD4.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD4.Text = "";
                                this.txtAmtYDD4.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD4.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD4.Text = "";
                                this.txtAmtYDD4.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Fresh query when the shared maximum has not been loaded. A -1 from a
                        // failed query leaves the exemption off.
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD4, out tradeAmt))
                {
                    this.txtAmtYDD4.Text = "";
                    this.txtAmtYDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD4 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD4, out minAmt))
                {
                    bool checkStep = true;
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD4.Text = "";
                            this.txtAmtYDD4.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;

                        // Trade_StepYDD4 is parsed on each call, so a step changed in the view
                        // model applies to the next edit.
                        if (double.TryParse(this.ViewModel.Trade_StepYDD4, out dStep))
                        {
                            if (dStep != 0)
                            {
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD4.Text = "";
                                    this.txtAmtYDD4.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Row 5 amount check, with the same structure as row 4.
        /// </summary>
        private void txtAmt_LostKeyboardFocus_YDD5(object sender, RoutedEventArgs e)
        {
            this.spTradeTip5.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD5))
                    return;

                double maxTransAmt = -1;

                if (this.ViewModel.Trade_Orientation)
                {
                    // With row 5's maximum at "0.00", the parse gives 0 and any typed amount is
                    // refused, naming row 5's currency.
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD5 == Visibility.Visible)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD5) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD5.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD5.Text = "";
                                this.txtAmtYDD5.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD5.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD5.Text = "";
                                this.txtAmtYDD5.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD5, out tradeAmt))
                {
                    this.txtAmtYDD5.Text = "";
                    this.txtAmtYDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD5 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD5, out minAmt))
                {
                    bool checkStep = true;
                    // Equality is an exact double comparison. A typed 1000.004 against a maximum
                    // of "1,000.00" does not match and goes through the normal checks.
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD5.Text = "";
                            this.txtAmtYDD5.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;
                        if (double.TryParse(this.ViewModel.Trade_StepYDD5, out dStep))
                        {
                            if (dStep != 0)
                            {
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD5.Text = "";
                                    this.txtAmtYDD5.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Row 6 amount check, the last of the six identical flows.
        /// </summary>
        private void txtAmt_LostKeyboardFocus_YDD6(object sender, RoutedEventArgs e)
        {
            this.spTradeTip6.Visibility = Visibility.Collapsed;

            if (this.ViewModel != null)
            {
                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD6))
                    return;

                double maxTransAmt = -1;

                if (this.ViewModel.Trade_Orientation)
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD6 == Visibility.Visible)
                    {
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD6) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD6.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD6.Text = "";
                                this.txtAmtYDD6.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD6.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (this.ViewModel.Trade_MaxTradeAmtVisibility_YDD_Link == Visibility.Collapsed)
                    {
                        // A shared maximum of 0 refuses the amount and names the YDD currency, not
                        // row 6's currency.
                        if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out maxTransAmt))
                        {
                            if (maxTransAmt == 0)
                            {
                                this.txtAmtYDD6.Text = "";
                                this.txtAmtYDD6.Focus();
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                                return;
                            }
                        }
                    }
                    else
                    {
                        maxTransAmt = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    }

                }

                double tradeAmt;
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD6, out tradeAmt))
                {
                    this.txtAmtYDD6.Text = "";
                    this.txtAmtYDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError60);
                    return;
                }

                double minAmt;
                //检查金额是否整数倍

                if (this.ViewModel.Trade_MinAmtYDD6 != null && double.TryParse(this.ViewModel.Trade_MinAmtYDD6, out minAmt))
                {
                    bool checkStep = true;
                    if (maxTransAmt != -1)
                    {
                        if (tradeAmt == maxTransAmt)
                        {
                            checkStep = false;
                        }
                    }

                    if (checkStep)
                    {
                        if (tradeAmt < minAmt)
                        {
                            this.txtAmtYDD6.Text = "";
                            this.txtAmtYDD6.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                            return;
                        }
                    }

                    if (checkStep)
                    {
                        double dStep;
                        if (double.TryParse(this.ViewModel.Trade_StepYDD6, out dStep))
                        {
                            if (dStep != 0)
                            {
                                // Example: minimum 50, step 25. An amount of 125 gives (125 - 50)
                                // % 25 = 0 and is accepted; 130 gives 5 and shows
                                // Trade_CheckError67.
                                decimal dTemp = ((decimal)tradeAmt - (decimal)minAmt) % (decimal)dStep;
                                if (dTemp != 0)
                                {
                                    this.txtAmtYDD6.Text = "";
                                    this.txtAmtYDD6.Focus();
                                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                    return;
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Computes row 1's preview amount when its label is clicked. The result is cleared first,
        /// so any early return leaves it empty. After the row, amount, maximum and decimal checks,
        /// the code takes the row's stay price or else the real-time quote, converts the amount
        /// through the currency pair and truncates the result to the sswr decimal count.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown1(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_PreBuyPriceYDD1 = string.Empty;

                // A row still on the "-1" entry cannot be previewed; this message leaves the
                // amount box as it is.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD1))
                {
                    this.txtAmtYDD1.Text = "";
                    this.txtAmtYDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // Unparsable text and 0 share Trade_CheckError1, unlike the focus handler, which
                // uses Trade_CheckError60 for bad text.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD1, out amt))
                {
                    this.txtAmtYDD1.Text = "";
                    this.txtAmtYDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD1.Text = "";
                    this.txtAmtYDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }
                double dmaxrAmt = 0;
                // Maximum checks depend on orientation. True compares with the row's own maximum;
                // false compares with the shared maximum while Trade_MaxTradeAmtVisibility_YDD is
                // Collapsed; otherwise the shared maximum is queried and only a result of 0 is
                // refused. For example, 1500 against "1,200.00" is refused.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD1) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD1.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD1.Text = "";
                            this.txtAmtYDD1.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD1.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD1.Text = "";
                            this.txtAmtYDD1.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // In this fallback the amount itself is not compared. Only a zero balance
                    // blocks the preview; a failed query that returns -1 lets it continue.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD1.Text = "";
                        this.txtAmtYDD1.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                // A TradeHelper.CheckDecimal result above 2 for the amount is refused with
                // Trade_CheckError65.
                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD1.Text = "";
                    this.txtAmtYDD1.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                // A numeric stay price typed for the row takes priority over the live quote. If
                // the row price does not parse, TryParse has set temp to 0 and the quote is
                // fetched instead.
                bool checkPriceIsNull = true;
                double temp = 0;

                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD1))
                {
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD1, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    // The argument order flips with orientation. True puts the YDD currency first
                    // and the row currency second, the same (buy, sell) order the price tips pass;
                    // false swaps them.
                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD1);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD1, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    // A missing or unparsable quote is only logged. temp is then 0 and the preview
                    // comes out as zero.
                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }


                double inAmt = 0;
                // With a zero price no conversion happens and inAmt stays 0, so the divisions
                // below never divide by zero.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD1);
                        // The quote's English pair name is split on '/', for example "USD/CNY"
                        // into a base and a quote currency. The YDD currency's English name
                        // decides whether to divide or multiply.
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            // Orientation true: when the YDD currency is the base, the amount is
                            // divided by the price (700 / 7 = 100); when it is the quote currency,
                            // the amount is multiplied (100 * 7 = 700). A name that does not split
                            // into two parts, or matches neither side, leaves inAmt 0.
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD1);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            // Orientation false reverses the rule: a base YDD currency multiplies
                            // and a quote YDD currency divides.
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                // The decimal count comes from sswr: that of the YDD currency for orientation
                // true, that of the row currency for false. int.TryParse writes 0 when sswr does
                // not parse, so the initial 2 is always replaced, and an unparsable sswr gives a
                // whole-number result.
                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD1.sswr, out roundNumber);
                }

                // Truncates rather than rounds. With 2 digits, 1234.5678 becomes Floor(123456.78)
                // / 100 = 1234.56 and is formatted as "1234.56". Floor moves negative results
                // further from zero.
                this.ViewModel.Trade_PreBuyPriceYDD1 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }

        /// <summary>
        /// Row 2 preview, the same computation with the YDD2 amount, maximum, price and currency.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Cleared before validation, so a refused click leaves no stale preview in row 2.
                this.ViewModel.Trade_PreBuyPriceYDD2 = string.Empty;

                if (this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD2))
                {
                    this.txtAmtYDD2.Text = "";
                    this.txtAmtYDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // As in row 1, text that does not parse and 0 both show Trade_CheckError1 and
                // empty the box.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD2, out amt))
                {
                    this.txtAmtYDD2.Text = "";
                    this.txtAmtYDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD2.Text = "";
                    this.txtAmtYDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                double dmaxrAmt = 0;
                // With orientation true, a typed 250 against row 2's maximum "200.00" is refused
                // and the message names row 2's currency.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD2) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD2.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD2.Text = "";
                            this.txtAmtYDD2.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD2.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD2.Text = "";
                            this.txtAmtYDD2.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // Same fallback query as row 1: only a zero result refuses the preview.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD2.Text = "";
                        this.txtAmtYDD2.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                // For example, 250.125 is refused if TradeHelper.CheckDecimal reports more than 2
                // for it; 250.12 gives at most 2 and continues.
                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD2.Text = "";
                    this.txtAmtYDD2.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                bool checkPriceIsNull = true;
                double temp = 0;

                // Row 2's own stay price is preferred. If "1.25" is typed there, temp is 1.25 and
                // no quote is fetched.
                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD2))
                {
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD2, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    // Same order flip as row 1, with row 2's currency in the other position.
                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD2);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD2, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }

                double inAmt = 0;
                // Example with temp 1.25 and amount 250: orientation true and YDD as base gives
                // 250 / 1.25 = 200; YDD as quote gives 250 * 1.25 = 312.5.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD2);
                        string currPair = currTypeTemp.CurrPairENName;
                        // The pair is looked up with the YDD currency first in both orientations;
                        // only the arithmetic below differs.
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD2);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            // Orientation false with YDD as base gives 250 * 1.25 = 312.5 for the
                            // same inputs.
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                // Precision follows the currency of the resulting amount side: the YDD currency
                // when orientation is true, row 2's currency when false.
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD2.sswr, out roundNumber);
                }

                // Row 2's result is truncated the same way, for example 312.5 with 2 digits
                // becomes "312.50".
                this.ViewModel.Trade_PreBuyPriceYDD2 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }

        /// <summary>
        /// Row 3 preview, the same computation with the YDD3 fields.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown3(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_PreBuyPriceYDD3 = string.Empty;

                // The "-1" entry is refused before the amount is read.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD3))
                {
                    this.txtAmtYDD3.Text = "";
                    this.txtAmtYDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // A typed "abc" fails TryParse and is cleared with Trade_CheckError1.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD3, out amt))
                {
                    this.txtAmtYDD3.Text = "";
                    this.txtAmtYDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD3.Text = "";
                    this.txtAmtYDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                double dmaxrAmt = 0;
                // Row 3's own maximum bounds the amount with orientation true; the message names
                // row 3's currency.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD3) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD3.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD3.Text = "";
                            this.txtAmtYDD3.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD3.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD3.Text = "";
                            this.txtAmtYDD3.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // Queried on each click when the shared maximum display is not collapsed.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD3.Text = "";
                        this.txtAmtYDD3.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD3.Text = "";
                    this.txtAmtYDD3.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                bool checkPriceIsNull = true;
                double temp = 0;

                // A typed row 3 price wins over the quote; an empty one falls through to the quote
                // lookup.
                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD3))
                {
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD3, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD3);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD3, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    // A failed quote parse logs the text that was received, including an empty
                    // one.
                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }

                double inAmt = 0;
                // With temp 0 the preview is shown as zero with the chosen number of decimals.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD3);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD3);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                // If sswr is "0", the preview has no decimals: 312.9 is truncated to 312 and shown
                // as "312".
                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD3.sswr, out roundNumber);
                }

                // Row 3 result, truncated toward negative infinity before formatting.
                this.ViewModel.Trade_PreBuyPriceYDD3 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }

        /// <summary>
        /// Row 4 preview, the same computation with the YDD4 fields.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown4(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_PreBuyPriceYDD4 = string.Empty;

                // Row 4 must have a real currency before anything else is checked.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD4))
                {
                    this.txtAmtYDD4.Text = "";
                    this.txtAmtYDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // Bad text or 0 empties row 4's amount box and shows Trade_CheckError1.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD4, out amt))
                {
                    this.txtAmtYDD4.Text = "";
                    this.txtAmtYDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD4.Text = "";
                    this.txtAmtYDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                double dmaxrAmt = 0;
                // With orientation true, row 4's own maximum must not be exceeded.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD4) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD4.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD4.Text = "";
                            this.txtAmtYDD4.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD4.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD4.Text = "";
                            this.txtAmtYDD4.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // A zero shared balance blocks the preview for row 4.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD4.Text = "";
                        this.txtAmtYDD4.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                // The same two-decimal rule as the other rows.
                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD4.Text = "";
                    this.txtAmtYDD4.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                bool checkPriceIsNull = true;
                double temp = 0;

                // Row 4's typed stay price is used when it parses.
                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD4))
                {
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD4, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD4);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD4, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    // Only logged; the preview still runs and shows zero.
                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }

                double inAmt = 0;
                // Conversion runs only with a non-zero price.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD4);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD4);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                // With sswr "4", 0.123456 becomes Floor(1234.56) / 10000 = 0.1234.
                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD4.sswr, out roundNumber);
                }

                // Row 4 result, formatted with exactly roundNumber decimals.
                this.ViewModel.Trade_PreBuyPriceYDD4 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }

        /// <summary>
        /// Row 5 preview, the same computation with the YDD5 fields.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown5(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_PreBuyPriceYDD5 = string.Empty;

                // The "-1" entry stops row 5's preview with Trade_CheckError63.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD5))
                {
                    this.txtAmtYDD5.Text = "";
                    this.txtAmtYDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // Same parse and zero checks as the other rows.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD5, out amt))
                {
                    this.txtAmtYDD5.Text = "";
                    this.txtAmtYDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD5.Text = "";
                    this.txtAmtYDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                double dmaxrAmt = 0;
                // Orientation picks between row 5's own maximum and the shared one, as in row 1.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD5) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD5.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD5.Text = "";
                            this.txtAmtYDD5.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD5.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD5.Text = "";
                            this.txtAmtYDD5.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // Same zero-balance fallback as the other rows.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD5.Text = "";
                        this.txtAmtYDD5.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD5.Text = "";
                    this.txtAmtYDD5.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                bool checkPriceIsNull = true;
                double temp = 0;

                // Row 5's stay price takes priority when numeric.
                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD5))
                {
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD5, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD5);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD5, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }

                double inAmt = 0;
                // Zero price means no conversion and a zero preview.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD5);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD5);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                // Precision is taken from sswr as in row 1, with 0 when it does not parse.
                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD5.sswr, out roundNumber);
                }

                // Row 5 result, truncated to roundNumber decimals.
                this.ViewModel.Trade_PreBuyPriceYDD5 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }

        /// <summary>
        /// Row 6 preview, the last of the six identical computations.
        /// </summary>
        private void tbTradeMaxAmtYDD_PreviewMouseLeftButtonDown6(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Trade_PreBuyPriceYDD6 = string.Empty;

                // The "-1" entry is refused for row 6 as for the others.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError63);
                    return;
                }

                if (string.IsNullOrEmpty(this.ViewModel.Trade_TransAmtYDD6))
                {
                    this.txtAmtYDD6.Text = "";
                    this.txtAmtYDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError64);
                    return;
                }

                double amt;
                // Same parse and zero checks as the other rows.
                if (!double.TryParse(this.ViewModel.Trade_TransAmtYDD6, out amt))
                {
                    this.txtAmtYDD6.Text = "";
                    this.txtAmtYDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                if (amt == 0)
                {
                    this.txtAmtYDD6.Text = "";
                    this.txtAmtYDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }

                double dmaxrAmt = 0;
                // Row 6's own maximum applies with orientation true.
                if (this.ViewModel.Trade_Orientation)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD6) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD6.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD6.Text = "";
                            this.txtAmtYDD6.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD6.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else if (!this.ViewModel.Trade_Orientation && this.ViewModel.Trade_MaxTradeAmtVisibility_YDD == Visibility.Collapsed)
                {
                    if (!string.IsNullOrEmpty(this.ViewModel.Trade_MaxTradeAmtYDD) && double.TryParse(this.ViewModel.Trade_MaxTradeAmtYDD.Replace(",", string.Empty), out dmaxrAmt))
                    {
                        if (amt > dmaxrAmt)
                        {
                            this.txtAmtYDD6.Text = "";
                            this.txtAmtYDD6.Focus();
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                            return;
                        }
                    }
                }
                else
                {
                    // Zero shared balance refuses row 6's preview.
                    double m_maxYDD = this.ViewModel.GetProAmt(true, this.ViewModel.Trade_SelectedCurrTypeYDD, 0);
                    if (m_maxYDD == 0)
                    {
                        this.txtAmtYDD6.Text = "";
                        this.txtAmtYDD6.Focus();
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError61 + this.ViewModel.Trade_SelectedCurrTypeYDD.currCNName + ForexTipMessages.Trade_CheckError62);
                        return;
                    }
                }

                if (TradeHelper.CheckDecimal(amt) > 2)
                {
                    this.txtAmtYDD6.Text = "";
                    this.txtAmtYDD6.Focus();
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                    return;
                }

                bool checkPriceIsNull = true;
                double temp = 0;

                if (!string.IsNullOrEmpty(this.ViewModel.Trade_StayTransPrice_YDD6))
                {
                    // If row 6's price is "6.5" and the amount 130, orientation true with YDD as
                    // base gives 130 / 6.5 = 20.
                    if (double.TryParse(this.ViewModel.Trade_StayTransPrice_YDD6, out temp))
                    {
                        checkPriceIsNull = false;
                    }
                }

                if (checkPriceIsNull)
                {
                    string price = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD6);
                    }
                    else
                    {
                        price = this.ViewModel.RealtimeTrade_GetTradePrice(this.ViewModel.Trade_SelectedCurrTypeYDD6, this.ViewModel.Trade_SelectedCurrTypeYDD);
                    }

                    if (string.IsNullOrEmpty(price) || !double.TryParse(price.Replace(",", string.Empty), out temp))
                    {
                        WriteRuntimeLog("银行价格解析失败。价格为" + price);
                    }
                }

                double inAmt = 0;
                // Same zero-price guard as the other rows.
                if (temp != 0)
                {
                    if (this.ViewModel.Trade_Orientation)
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD6);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt / temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt * temp;
                            }
                        }
                    }
                    else
                    {
                        //计算应买应卖额
                        Quote currTypeTemp = this.ViewModel.GetForexQuoteByID(this.ViewModel.Trade_SelectedCurrTypeYDD, this.ViewModel.Trade_SelectedCurrTypeYDD6);
                        string currPair = currTypeTemp.CurrPairENName;
                        string[] currPairSplit = currPair.Split('/');

                        if (currPairSplit.Length == 2)
                        {
                            if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[0])
                            {
                                inAmt = amt * temp;
                            }
                            else if (this.ViewModel.Trade_SelectedCurrTypeYDD.currENName == currPairSplit[1])
                            {
                                inAmt = amt / temp;
                            }
                        }
                    }
                }

                // The same sswr rule decides row 6's decimals.
                int roundNumber = 2;   //小数位四舍五入  sswr服务器设置保留小数位数
                if (this.ViewModel.Trade_Orientation)
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD.sswr, out roundNumber);
                }
                else
                {
                    int.TryParse(this.ViewModel.Trade_SelectedCurrTypeYDD6.sswr, out roundNumber);
                }

                // Row 6 result, truncated and formatted like the other rows.
                this.ViewModel.Trade_PreBuyPriceYDD6 = string.Format("{0:F" + roundNumber + "}", (System.Math.Floor(inAmt * System.Math.Pow(10, roundNumber)) / System.Math.Pow(10, roundNumber)));

            }
        }
        #endregion
        #region SelectionChanged

        //币种
        private void cbTradeFirstProduct_DropDownClosed(object sender, EventArgs e)
        {
            // Row 1 has no earlier rows to depend on. If its currency repeats another row's,
            // Trade_CheckError50 is shown and the row goes back to index 0.
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;

            if (this.ViewModel != null)
            {
                // Only a real choice (not "-1") is checked for duplicates, so several rows may sit
                // on the "-1" entry together. The other rows' selections are dereferenced, so all
                // six view-model selections must be non-null.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD1 != null && this.ViewModel.Trade_SelectedCurrTypeYDD1.currType != "-1" &&
                    (this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == this.ViewModel.Trade_SelectedCurrTypeYDD2.currType ||
                     this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == this.ViewModel.Trade_SelectedCurrTypeYDD3.currType ||
                     this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == this.ViewModel.Trade_SelectedCurrTypeYDD4.currType ||
                     this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == this.ViewModel.Trade_SelectedCurrTypeYDD5.currType ||
                     this.ViewModel.Trade_SelectedCurrTypeYDD1.currType == this.ViewModel.Trade_SelectedCurrTypeYDD6.currType
                    ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeFirstProduct.SelectedIndex = 0;
                }

                // Choosing "-1" collapses the row's preview and maximum and empties its amount,
                // price and results.
                if (selectedFirstProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD1 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD1 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD1 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD1 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD1 = string.Empty;
                }
                else
                {
                    // Any real choice clears the previous preview and maximum before new values
                    // are shown.
                    this.ViewModel.Trade_PreBuyPriceYDD1 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD1 = string.Empty;

                    // With orientation true each row gets its own maximum, queried now for the
                    // chosen currency; row 1 also hides the shared maximum display. With false
                    // only the shared maximum is shown and the row maximum is hidden.
                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD1 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD = Visibility.Collapsed;

                        // A -1 from GetProAmt puts the GetMaxAmtError text in the maximum field;
                        // the amount check later finds that text unparsable.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedFirstProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD1 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            // The n format adds group separators: 12345.6 with Trade_ProPreYDD1 of
                            // 2 shows "12,345.60" in a culture with comma grouping, which is why
                            // readers strip commas before parsing.
                            this.ViewModel.Trade_MaxTradeAmtYDD1 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD1 + "}", m_maxYDD);
                        }

                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD1 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD = Visibility.Visible;
                    }
                }

            }
        }

        /// <summary>
        /// Rows fill in order: row 2 is refused with Trade_CheckError51 and reset to index 0 while
        /// row 1 is on the "-1" entry.
        /// </summary>
        private void cbTradeSecondProduct_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSecondProduct = this.cbTradeSecondProduct.SelectedItem as ForexCurrType;

            if (selectedFirstProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSecondProduct.SelectedIndex = 0;
            }
            else if (this.ViewModel != null)
            {
                // Duplicate check against the other five rows, as for row 1.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD2 != null && this.ViewModel.Trade_SelectedCurrTypeYDD2.currType != "-1" &&
                   (this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == this.ViewModel.Trade_SelectedCurrTypeYDD1.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == this.ViewModel.Trade_SelectedCurrTypeYDD3.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == this.ViewModel.Trade_SelectedCurrTypeYDD4.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == this.ViewModel.Trade_SelectedCurrTypeYDD5.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD2.currType == this.ViewModel.Trade_SelectedCurrTypeYDD6.currType
                   ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeSecondProduct.SelectedIndex = 0;
                }

                if (selectedSecondProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD2 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD2 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD2 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD2 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD2 = string.Empty;
                }
                else
                {
                    this.ViewModel.Trade_PreBuyPriceYDD2 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD2 = string.Empty;

                    // Rows 2 to 6 set only their own visibilities; the shared maximum display is
                    // left to row 1's handler.
                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD2 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Visible;

                        // Row 2's maximum is queried for the newly chosen currency and shown with
                        // Trade_ProPreYDD2 digits.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedSecondProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD2 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD2 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD2 + "}", m_maxYDD);
                        }
                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD2 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;

                    }
                }

            }
        }

        /// <summary>
        /// Row 3 needs rows 1 and 2 filled; the first empty one found triggers the message and the
        /// reset.
        /// </summary>
        private void cbTradeThirdProduct_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSecondProduct = this.cbTradeSecondProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedThirdProduct = this.cbTradeThirdProduct.SelectedItem as ForexCurrType;

            if (selectedFirstProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeThirdProduct.SelectedIndex = 0;
            }
            else if (selectedSecondProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeThirdProduct.SelectedIndex = 0;
            }
            else if (this.ViewModel != null)
            {
                // Row 3 must differ from rows 1, 2, 4, 5 and 6.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD3 != null && this.ViewModel.Trade_SelectedCurrTypeYDD3.currType != "-1" &&
                   (this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == this.ViewModel.Trade_SelectedCurrTypeYDD1.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == this.ViewModel.Trade_SelectedCurrTypeYDD2.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == this.ViewModel.Trade_SelectedCurrTypeYDD4.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == this.ViewModel.Trade_SelectedCurrTypeYDD5.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD3.currType == this.ViewModel.Trade_SelectedCurrTypeYDD6.currType
                   ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeThirdProduct.SelectedIndex = 0;
                }

                if (selectedThirdProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD3 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD3 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD3 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD3 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD3 = string.Empty;
                }
                else
                {
                    this.ViewModel.Trade_PreBuyPriceYDD3 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD3 = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD3 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Visible;

                        // Row 3's maximum comes from a fresh query with the chosen currency.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedThirdProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD3 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD3 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD3 + "}", m_maxYDD);
                        }

                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD3 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                    }
                }

            }
        }

        /// <summary>
        /// Row 4 checks rows 1 to 3 in order before its own duplicate check.
        /// </summary>
        private void cbTradeForthProduct_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSecondProduct = this.cbTradeSecondProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedThirdProduct = this.cbTradeThirdProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedForthProduct = this.cbTradeForthProduct.SelectedItem as ForexCurrType;

            if (selectedFirstProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeForthProduct.SelectedIndex = 0;
            }
            else if (selectedSecondProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeForthProduct.SelectedIndex = 0;
            }
            else if (selectedThirdProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeForthProduct.SelectedIndex = 0;
            }
            else if (this.ViewModel != null)
            {
                // Row 4 must differ from every other row's real choice.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD4 != null && this.ViewModel.Trade_SelectedCurrTypeYDD4.currType != "-1" &&
                   (this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == this.ViewModel.Trade_SelectedCurrTypeYDD1.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == this.ViewModel.Trade_SelectedCurrTypeYDD2.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == this.ViewModel.Trade_SelectedCurrTypeYDD3.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == this.ViewModel.Trade_SelectedCurrTypeYDD5.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD4.currType == this.ViewModel.Trade_SelectedCurrTypeYDD6.currType
                   ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeForthProduct.SelectedIndex = 0;
                }

                if (selectedForthProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD4 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD4 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD4 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD4 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD4 = string.Empty;
                }
                else
                {
                    this.ViewModel.Trade_PreBuyPriceYDD4 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD4 = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD4 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Visible;

                        // Row 4's maximum is shown with Trade_ProPreYDD4 digits, or as the error
                        // text after a failed query.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedForthProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD4 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD4 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD4 + "}", m_maxYDD);
                        }

                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD4 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                    }
                }

            }
        }

        /// <summary>
        /// Row 5 requires rows 1 to 4 to be filled.
        /// </summary>
        private void cbTradeFiveProduct_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSecondProduct = this.cbTradeSecondProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedThirdProduct = this.cbTradeThirdProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedForthProduct = this.cbTradeForthProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedFiveProduct = this.cbTradeFiveProduct.SelectedItem as ForexCurrType;

            if (selectedFirstProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeFiveProduct.SelectedIndex = 0;
            }
            else if (selectedSecondProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeFiveProduct.SelectedIndex = 0;
            }
            else if (selectedThirdProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeFiveProduct.SelectedIndex = 0;
            }
            else if (selectedForthProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeFiveProduct.SelectedIndex = 0;
            }
            else if (this.ViewModel != null)
            {
                // Row 5's duplicate check compares with rows 1 to 4 and 6.
                if (this.ViewModel.Trade_SelectedCurrTypeYDD5 != null && this.ViewModel.Trade_SelectedCurrTypeYDD5.currType != "-1" &&
                   (this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == this.ViewModel.Trade_SelectedCurrTypeYDD1.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == this.ViewModel.Trade_SelectedCurrTypeYDD2.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == this.ViewModel.Trade_SelectedCurrTypeYDD3.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == this.ViewModel.Trade_SelectedCurrTypeYDD4.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD5.currType == this.ViewModel.Trade_SelectedCurrTypeYDD6.currType
                   ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeFiveProduct.SelectedIndex = 0;
                }

                if (selectedFiveProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD5 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD5 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD5 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD5 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD5 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD5 = string.Empty;
                }
                else
                {
                    this.ViewModel.Trade_PreBuyPriceYDD5 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD5 = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD5 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD5 = Visibility.Visible;

                        // Row 5's maximum is queried with the chosen currency.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedFiveProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD5 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD5 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD5 + "}", m_maxYDD);
                        }

                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD5 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD5 = Visibility.Collapsed;
                    }
                }

            }
        }

        /// <summary>
        /// Row 6 requires all five rows above it; its duplicate check compares it with rows 1 to 5.
        /// </summary>
        private void cbTradeSixProduct_DropDownClosed(object sender, EventArgs e)
        {
            ForexCurrType selectedFirstProduct = this.cbTradeFirstProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSecondProduct = this.cbTradeSecondProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedThirdProduct = this.cbTradeThirdProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedForthProduct = this.cbTradeForthProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedFiveProduct = this.cbTradeFiveProduct.SelectedItem as ForexCurrType;
            ForexCurrType selectedSixProduct = this.cbTradeSixProduct.SelectedItem as ForexCurrType;

            if (selectedFirstProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSixProduct.SelectedIndex = 0;
            }
            else if (selectedSecondProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSixProduct.SelectedIndex = 0;
            }
            else if (selectedThirdProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSixProduct.SelectedIndex = 0;
            }
            else if (selectedForthProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSixProduct.SelectedIndex = 0;
            }
            else if (selectedFiveProduct.currType == "-1")
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                this.cbTradeSixProduct.SelectedIndex = 0;
            }
            else if (this.ViewModel != null)
            {
                if (this.ViewModel.Trade_SelectedCurrTypeYDD6 != null && this.ViewModel.Trade_SelectedCurrTypeYDD6.currType != "-1" &&
                   (this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == this.ViewModel.Trade_SelectedCurrTypeYDD1.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == this.ViewModel.Trade_SelectedCurrTypeYDD2.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == this.ViewModel.Trade_SelectedCurrTypeYDD3.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == this.ViewModel.Trade_SelectedCurrTypeYDD4.currType ||
                    this.ViewModel.Trade_SelectedCurrTypeYDD6.currType == this.ViewModel.Trade_SelectedCurrTypeYDD5.currType
                   ))
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError50);
                    this.cbTradeSixProduct.SelectedIndex = 0;
                }

                if (selectedSixProduct.currType == "-1")
                {
                    this.ViewModel.Trade_PreBuyPriceVisibility_YDD6 = Visibility.Collapsed;
                    this.ViewModel.Trade_MaxTradeAmtVisibility_YDD6 = Visibility.Collapsed;

                    this.ViewModel.Trade_PreBuyPriceYDD6 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD6 = string.Empty;
                    this.ViewModel.Trade_StayTransPrice_YDD6 = string.Empty;
                    this.ViewModel.Trade_TransAmtYDD6 = string.Empty;
                }
                else
                {
                    this.ViewModel.Trade_PreBuyPriceYDD6 = string.Empty;
                    this.ViewModel.Trade_MaxTradeAmtYDD6 = string.Empty;

                    if (this.ViewModel.Trade_Orientation)
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD6 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD6 = Visibility.Visible;

                        // Row 6's maximum is shown with Trade_ProPreYDD6 digits.
                        double m_maxYDD = this.ViewModel.GetProAmt(true, selectedSixProduct, 0);
                        if (m_maxYDD == -1)
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD6 = ForexTipMessages.GetMaxAmtError;
                        }
                        else
                        {
                            this.ViewModel.Trade_MaxTradeAmtYDD6 = string.Format("{0:n" + this.ViewModel.Trade_ProPreYDD6 + "}", m_maxYDD);
                        }

                    }
                    else
                    {
                        this.ViewModel.Trade_PreBuyPriceVisibility_YDD6 = Visibility.Visible;
                        this.ViewModel.Trade_MaxTradeAmtVisibility_YDD6 = Visibility.Collapsed;
                    }
                }

            }
        }

        #endregion


        //交易金额
        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Shows the single-trade amount tip when the box receives focus.
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        #endregion

        /// <summary>
        /// Adds the control name as a prefix so runtime log lines from here can be told apart.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_StayTradeControl] " + msg);
        }

        /// <summary>
        /// Leaves the preview calculation to the view model and passes the clicked element through
        /// to it.
        /// </summary>
        private void btSearchPrice_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.OnPreBuyPrice(sender);
            }
        }

        /// <summary>
        /// Opens help for the selected stay type's ID; StayTrade_SelectedStayType must be set.
        /// </summary>
        private void imgEntrustHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                CommonHelper.ShowEntrustTradeHelp(this.ViewModel.StayTrade_SelectedStayType.StayTypeID);
            }
        }

        /// <summary>
        /// The _Add help image always uses the fixed ID "100" and needs no view model.
        /// </summary>
        private void imgEntrustHelp_Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonHelper.ShowEntrustTradeHelp("100");
        }

        /// <summary>
        /// Swaps buy and sell by writing the current sell selection to the buy side and the buy
        /// selection to the sell side; nothing happens if either side is empty. The same-currency
        /// check in the DropDownClosed handlers does not run here.
        /// </summary>
        private void switchCurrTypeImage_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            ForexCurrType sellCurr = this.cbTradeSellCurr.SelectedItem as ForexCurrType;
            ForexCurrType buyCurr = this.cbTradeBuyCurr.SelectedItem as ForexCurrType;
            if (sellCurr!=null&&buyCurr!=null)
            {
                // Both values are read from the combo boxes before either write, so the second
                // write does not see the first.
                this.ViewModel.Trade_SelectedBuyCurr = sellCurr;
                this.ViewModel.Trade_SelectedSellCurr = buyCurr;
            }
        }
    }
}
