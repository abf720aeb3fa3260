/*
 * Code-behind for a trade order form that keeps its controls and an AcctFXViewModel in step. On
 * Loaded it takes the DataContext as the view model, subscribes to its PropertyChanged, wires the
 * direction and SMS radio buttons, resets the form and sets the quota link's visibility; on
 * Unloaded it unsubscribes and drops both references. Radio handlers write Trade_Orientation and
 * StayTrade_SMSConfirm into the view model, and ViewModel_PropertyChanged writes them back to the
 * buttons, each side skipping writes of an equal value. The view model also drives focus, form
 * resets, row height and the default-product link through named property changes.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

#endregion

namespace CustomerTradingSystem.AcctFX.Views.Views
{
	/// <summary>
	/// TradeControl_StayTradeControl.xaml 的交互逻辑
	/// </summary>
	public partial class TradeControl_StayTradeControl
	{
		/// <summary>
		/// Set from DataContext on Loaded and cleared on Unloaded; handlers that use it without a
		/// null check rely on running only while the control is loaded.
		/// </summary>
		private AcctFXViewModel ViewModel;
		/// <summary>
		/// True only when the bool constructor is used; it makes Loaded keep the amount and makes
		/// the reset button keep the current product.
		/// </summary>
		private bool m_IsPicTrade = false;

		public TradeControl_StayTradeControl()
		{
			InitializeComponent();

			Loaded += TradeControl_StayTradeControl_Loaded;

			Unloaded += TradeControl_StayTradeControl_Unloaded;
		}

		/// <summary>
		/// Any call to this constructor sets m_IsPicTrade to true; everything else matches the
		/// parameterless constructor.
		/// </summary>
		public TradeControl_StayTradeControl(bool isPicTrade)
		{
			m_IsPicTrade = true;
			
			InitializeComponent();

			Loaded += TradeControl_StayTradeControl_Loaded;

			Unloaded += TradeControl_StayTradeControl_Unloaded;
		}


		/// <summary>
		/// Removing the handler before dropping the reference stops the view model's event from
		/// keeping this control reachable and from calling into it after it leaves the tree.
		/// </summary>
		private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
		{
			if (ViewModel != null)
			{
				ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

				ViewModel = null;
			}

			DataContext = null;
		}

		private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
		{
			ViewModel = DataContext as AcctFXViewModel;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            if (GlobalValues.IsSimulationInterface)
            {
                btTrade.Style = Application.Current.Resources["NormalBlueButton"] as Style;
                tbTradeSetDefault.Visibility = Visibility.Hidden;
            }
            else
            {
                btTrade.Style = Application.Current.Resources["NormalRedButton"] as Style;
            }

            // The radio handlers are attached only after ViewModel is set, because each of them
            // writes to it.
            rbOrientation1.Checked += rbOrientation1_Checked;

            rbOrientation2.Checked += rbOrientation2_Checked;

			rbSMSConfirm0.Checked += rbSMSConfirm0_Checked;

			rbSMSConfirm1.Checked += rbSMSConfirm1_Checked;

			// Neither branch resets the product, so Loaded only checks trading time for the
			// current one: Reset(false, true, false) selects the first order type but keeps any
			// amount, while Reset(false, true, true) also clears it.
			if (m_IsPicTrade)
			{
				Reset(false, true, false);
			}
			else
			{
				Reset(false, true, true);
			}


            if (ViewModel.CurrentProduct == Products.AcctFXDouble)
            {
                avgPrice.Text = "开仓均价：";
            }

            // The quota link is shown only when the switch is "001" and either the product is AcctFXBuySend
            // with Trade_Orientation true or AcctFXDouble with it false. The same rule appears in
            // rbOrientation1_Checked and btRest_Click, so keep all three in step.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if ((ViewModel.CurrentProduct == Products.AcctFXBuySend && ViewModel.Trade_Orientation) || (ViewModel.CurrentProduct == Products.AcctFXDouble && !ViewModel.Trade_Orientation))
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Hidden;
            }
		}

		/// <summary>
		/// Writing only when the value differs avoids a needless round trip through
		/// ViewModel_PropertyChanged, which sets the radio buttons back from the view model.
		/// </summary>
		private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
		{
            if (!ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = true;
            }

            // Trade_Orientation is true at this point, so the rule reduces to showing the link
            // only for AcctFXBuySend; AcctFXDouble, for example, hides it.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if ((ViewModel.CurrentProduct == Products.AcctFXBuySend && ViewModel.Trade_Orientation) || (ViewModel.CurrentProduct == Products.AcctFXDouble && !ViewModel.Trade_Orientation))
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Hidden;
            }
		}

		private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
		{
            if (ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = false;
            }

            // Trade_Orientation is false here, so AcctFXBuySend hides the quota link and every other
            // product shows it.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
                {
                    queryLimit.Visibility = Visibility.Hidden;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Visible;
                }
            }
            else
            {
                queryLimit.Visibility = Visibility.Hidden;
            }
		}

		/// <summary>
		/// rbSMSConfirm1 stands for confirmation on and rbSMSConfirm0 for off; like the direction
		/// handlers, each writes only a changed value.
		/// </summary>
		private void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
		{
			if (!ViewModel.StayTrade_SMSConfirm)
			{
				ViewModel.StayTrade_SMSConfirm = true;
			}
		}

		private void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
		{
			if (ViewModel.StayTrade_SMSConfirm)
			{
				ViewModel.StayTrade_SMSConfirm = false;
			}
		}

		/// <summary>
		/// Mirrors view-model changes onto the controls by property name. Each name matches at most
		/// one block, and the radio-pair blocks undo themselves, because setting IsChecked fires
		/// the Checked handlers, which then find the view model already equal and write nothing.
		/// </summary>
		private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Trade_Orientation")
			{
                // IsChecked is bool?, so a null state on rbOrientation1 compares unequal and is
                // replaced; rbOrientation2 is then set to the opposite value only when it
                // currently equals the view model.
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                {
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                }

                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }
			}
			if (e.PropertyName == "StayTrade_SMSConfirm")
			{
				if (rbSMSConfirm1.IsChecked != ViewModel.StayTrade_SMSConfirm)
				{
					rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
				}
				if (rbSMSConfirm0.IsChecked == ViewModel.StayTrade_SMSConfirm)
				{
					rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
				}
			}
            // Focus requests arrive as boolean flags: only a change to true moves the keyboard
            // focus, so a flag set back to false has no effect here.
            if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
            {
                txtAmt.Focus();
            }
            if (e.PropertyName == "StayTrade_StayTransPriceHLFocus" && ViewModel.StayTrade_StayTransPriceHLFocus)
            {
                txtStayTransPrice_HL.Focus();
            }
            if (e.PropertyName == "StayTrade_StayTransPriceZSFocus" && ViewModel.StayTrade_StayTransPriceZSFocus)
            {
                txtStayTransPriceZS.Focus();
            }
			if (e.PropertyName == "StayTrade_MobileNoFocus" && ViewModel.StayTrade_MobileNoFocus)
			{
				txtMobileNo.Focus();
			}
            // Either value of Trade_Reset resets the whole form, amount and order type included;
            // true also selects the default product, false only rechecks the current product's
            // trading time.
            if (e.PropertyName == "Trade_Reset")
            {
                if (ViewModel.Trade_Reset)
                {
					Reset(true, true, true);
                }
                else
                {
					Reset(false, true, true);
                }
            }
			// Same as the Trade_Reset case but passes false for isResetTradeStay, so the selected
			// order type is kept.
			if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                if (ViewModel.Trade_ResetWithoutTradeStay)
                {
                    Reset(true, false, true);
                }
                else
                {
                    Reset(false, false, true);
                }
            }
            // Order type "3" gets a first grid row of 390 device-independent units; every other
            // non-null type gets 330.
            if (e.PropertyName == "StayTrade_SelectedStayType" && ViewModel.StayTrade_SelectedStayType != null)
            {
                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                {
                    gridTrade.RowDefinitions[0].Height = new GridLength(390); 
                }
                else
                {
                    gridTrade.RowDefinitions[0].Height = new GridLength(330); 
                }
            }

            // Uses the same defaultFlag styling as Reset: "1" shows the link grey with an arrow
            // cursor, anything else blue with a hand cursor. Keep both places in step.
            if (e.PropertyName == "IsDefaultProduct")
            {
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
		}

		/// <summary>
		/// Does nothing when no product is selected. isResetProduct selects the default product;
		/// when it is false the current product's trading time is checked instead. isResetTradeStay
		/// selects the first order type, and isResetTradeAmtAndCashSign clears the amount. Every
		/// call also selects the first expiry, clears prices and totals, sets the direction to true
		/// for AcctFXBuySend and false otherwise, shows the hints, turns SMS confirmation on and reloads the
		/// mobile number.
		/// </summary>
		public void Reset(bool isResetProduct, bool isResetTradeStay,bool isResetTradeAmtAndCashSign)
		{
            if (ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }

            // In the simulation interface the watermark is redrawn on each reset, but only in
            // small-window mode.
            if (GlobalValues.IsSimulationInterface && ViewModel != null && ViewModel.isSmallWindowMode)
            {
                AcctFXViewModel.SimDrawWatermark(this);
            }

			if (isResetProduct)
			{
                cbTradeProduct.SelectedIndex = ViewModel.DefaultProductPosition;
				
			}
            else
            {
                ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProduct.TradeTime);
            }
			// Index 0 of cbStayType and, further down, of cbStayTime is the first entry, which
			// every reset falls back to.
			if (isResetTradeStay)
			{
                cbStayType.SelectedIndex = 0;
            }
            

            if (isResetTradeAmtAndCashSign)
            {
                ViewModel.Trade_TransAmt = "";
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

            cbStayTime.SelectedIndex = 0;
			ViewModel.Trade_StayTransPrice_HL = "";
			ViewModel.Trade_StayTransPrice_ZS = "";
			// AcctFXBuySend starts with direction true and every other product with false; when
			// the view model reports the change, ViewModel_PropertyChanged moves the radio buttons
			// to match.
			if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
			{
				ViewModel.Trade_Orientation = true;
			}
			else
			{
				ViewModel.Trade_Orientation = false;
			}
			ViewModel.StayTrade_TotalPriceHL = "";
			ViewModel.StayTrade_TotalPriceZS = "";
            ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            ViewModel.Trade_CostPriceVisibility = Visibility.Visible;
            // SMS confirmation defaults to on, and the mobile number is reloaded from
            // AcctFXValues.mobileNum, overwriting whatever the user typed.
            ViewModel.StayTrade_SMSConfirm = true;
            ViewModel.StayTrade_MobileNo = AcctFXValues.mobileNum;
		}

        /// <summary>
        /// Prefixes each message with a fixed tag before passing it to LogHelper.WriteRuntimeLog.
        /// </summary>
        void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_RealtimeTradeControl] "  + msg);
        }


		/// <summary>
		/// Unlike Loaded, the reset button always clears the amount; outside the bool-constructor
		/// mode it also selects the default product.
		/// </summary>
		private void btRest_Click(object sender, RoutedEventArgs e)
		{
			if (m_IsPicTrade)
			{
				Reset(false, true, true);
			}
			else
			{
				Reset(true, true, true);
			}

            // Applies the same quota-link rule as Loaded, but also sets QueryLimitEnable back to
            // true when the link is shown, undoing the disable from a previous query. When the
            // switch is not "001" the link is left as it was.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if ((ViewModel.CurrentProduct == Products.AcctFXBuySend && ViewModel.Trade_Orientation) || (ViewModel.CurrentProduct == Products.AcctFXDouble && !ViewModel.Trade_Orientation))
                {
                    queryLimit.Visibility = Visibility.Visible;
                    ViewModel.QueryLimitEnable = true;
                }
                else
                {
                    queryLimit.Visibility = Visibility.Hidden;
                }
            }
		}

        /// <summary>
        /// Focus entering and focus leaving the amount box both show the two tip panels; no handler
        /// in this class hides them again.
        /// </summary>
        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
            spTradeTip1.Visibility = Visibility.Visible;
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
            spTradeTip1.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Fetches the current trade price for the selected product each time the box gains focus,
        /// and shows the price tip only when that price parses as a number; LostFocus hides it
        /// again.
        /// </summary>
        private void txtStayTransPrice_HL_GotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.RealTimeTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice((AcctFXTradeProduct)cbTradeProduct.SelectedItem);
            double outValue;
            if (!string.IsNullOrEmpty(ViewModel.RealTimeTrade_TradePrice) && double.TryParse(ViewModel.RealTimeTrade_TradePrice, out outValue))
            {
                spPriceTipHL.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPrice_HL_LostFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipHL.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Mirrors the HL price box handlers for the ZS price box and its own tip panel.
        /// </summary>
        private void txtStayTransPriceZS_GotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.RealTimeTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice((AcctFXTradeProduct)cbTradeProduct.SelectedItem);
            double outValue;
            if (!string.IsNullOrEmpty(ViewModel.RealTimeTrade_TradePrice) && double.TryParse(ViewModel.RealTimeTrade_TradePrice, out outValue))
            {
                spPriceTipZS.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPriceZS_LostFocus(object sender, RoutedEventArgs e)
        {
            spPriceTipZS.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// This handler and the next two forward the click to the view model only while one is
        /// attached.
        /// </summary>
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

        private void imgEntrustHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Opens the entrust help for the selected order type's ID; this assumes an order
                // type is selected.
                CommonHelper.ShowEntrustTradeHelp(ViewModel.StayTrade_SelectedStayType.StayTypeID);
            }
        }

        /// <summary>
        /// Disables further quota queries until btRest_Click turns them back on. It then picks
        /// tooltip texts by threshold from the returned amount: 950000 is at least 900000 but below
        /// 1000000, so it gets the "limited" texts, while 799999 gets the "sufficient" ones. A
        /// result that does not parse leaves the previous tooltips.
        /// </summary>
        private void tbQueryLimit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.QueryLimitEnable = false;
            decimal outValue;
            if (decimal.TryParse(ViewModel.OnQueryLimit(), out outValue))
            {
                if (outValue >= 1000000)
                {
                    // At this tier QueryLimitToolTip names trade requests and QueryLimitToolTip2
                    // names order requests; at every lower tier the two texts are identical.
                    ViewModel.QueryLimitToolTip = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                    ViewModel.QueryLimitToolTip2 = "对不起，目前无可用额度，您的挂单申请无法受理，请您稍后再试。";
                }
                else if (outValue >= 900000)
                {
                    ViewModel.QueryLimitToolTip = "目前可用额度紧张，您的交易申请可能无法受理。";
                    ViewModel.QueryLimitToolTip2 = "目前可用额度紧张，您的交易申请可能无法受理。";
                }
                else if (outValue >= 800000)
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
