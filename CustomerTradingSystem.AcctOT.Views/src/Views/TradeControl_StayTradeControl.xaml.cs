/*
 * Code-behind for the pending-order (挂单) trade panel, which keeps its radio buttons, focus and
 * layout in step with an AcctOTViewModel taken from the DataContext on Loaded. Radio-button
 * Checked handlers push the user's choice into the view model, and ViewModel_PropertyChanged
 * pushes view model changes back onto the buttons; both sides compare before writing, so the
 * exchange settles after one pass. Reset restores the form's defaults and is called from Loaded,
 * from the reset button and when the Trade_Reset or Trade_ResetWithoutTradeStay properties change.
 * Several handlers also decide whether the quota-query bubble is shown, and its click handler
 * grades the queried figure into tooltip text. Loaded must run before the other handlers because
 * most of them use the ViewModel field it sets, and Unloaded detaches from the view model and
 * clears that field.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;

using System.ComponentModel;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 即刻交易>挂单
    /// </summary>
    public partial class TradeControl_StayTradeControl : UserControl
    {
        #region 初始化

        /// <summary>
        /// ViewModel
        /// </summary>
        AcctOTViewModel ViewModel;

        /// <summary>
        /// Set from the shared ModuleManager in both constructors and set to null on unload.
        /// </summary>
        private IModuleService m_transShellModuleService = null;

        /// <summary>
        /// This is the ordinary panel; m_IsPicTrade keeps its default of false.
        /// </summary>
        public TradeControl_StayTradeControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
            // The service is looked up by the TransShellModule enum name, so that module must
            // already be registered when this control is constructed.
            this.m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
        }

        /// <summary>
        /// This overload sets m_IsPicTrade to true, so Loaded leaves the amount and cash sign alone
        /// and the reset button keeps the selected product.
        /// </summary>
        public TradeControl_StayTradeControl(Boolean isPicTrade)
        {
            m_IsPicTrade = true;

            InitializeComponent();

            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
            this.m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
        }

        /// <summary>
        /// When true, Loaded and btRest_Click pass different arguments to Reset.
        /// </summary>
        bool m_IsPicTrade = false;

        #endregion

        #region Unloaded

        /// <summary>
        /// Unloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // 释放ViewModel
            if (ViewModel != null)
            {
                // A new delegate for the same method and target removes the earlier subscription,
                // because delegates compare by method and target; after this, the view model no
                // longer holds this control through the event.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }

            if (this.m_transShellModuleService != null)
            {
                this.m_transShellModuleService = null;
            }

            // On a later Loaded, ViewModel is read from DataContext again, so the DataContext must
            // have been set anew by then.
            this.DataContext = null;
        }

        #endregion

        #region Loaded

        /// <summary>
        /// Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            //设置DataContext
            ViewModel = this.DataContext as AcctOTViewModel;
            // Loaded expects the DataContext to be an AcctOTViewModel; this subscription drives
            // ViewModel_PropertyChanged until Unloaded removes it.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);


            // Simulation mode uses the blue trade-button style and live trading uses the red one,
            // both taken from application resources by key.
            if (GlobalValues.IsSimulationInterface == true)
            {
                btTrade.Style = Application.Current.Resources["NormalBlueButton"] as Style;
            }
            else
            {
                btTrade.Style = Application.Current.Resources["NormalRedButton"] as Style;
            }

            // These handlers dereference ViewModel, so they are attached only after it has been
            // read from the DataContext above.
            rbCashSign0.Checked += new RoutedEventHandler(rbCashSign0_Checked);
            rbCashSign1.Checked += new RoutedEventHandler(rbCashSign1_Checked);

            rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);

            rbSMSConfirm0.Checked += new RoutedEventHandler(rbSMSConfirm0_Checked);
            rbSMSConfirm1.Checked += new RoutedEventHandler(rbSMSConfirm1_Checked);


            // Both variants keep the current product and reset the stay type; only the ordinary
            // panel also clears the amount and cash sign on first load.
            if (m_IsPicTrade)
            {
                Reset(false, true, false);//初始化
            }
            else 
            {
                Reset(false, true, true);//初始化
            }

            // The quota bubble is shown only when three conditions hold. The switch must be "001".
            // The product must settle in "001" or have a name containing 人民币. The name must
            // contain 原油, 天然气, 大豆 or 铜. Otherwise the bubble is hidden. With no product
            // selected the bubble is hidden.
            if (AcctOTValues.QueryLimitSwitch == "001")
            {
                // 配置额度查询气泡
                if (ViewModel.Trade_SelectedProduct != null && (ViewModel.Trade_SelectedProduct.settleCurrType == "001" || ViewModel.Trade_SelectedProduct.productName.Contains("人民币") == true))
                {
                    if (ViewModel.Trade_SelectedProduct.productName.Contains("原油") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("天然气") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("大豆") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("铜") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                    }
                    else
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                    }
                }
                else
                {
                    this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                }
            }
            else
            {
                this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            // It writes only when the value differs, so a Checked event raised because
            // ViewModel_PropertyChanged set IsChecked finds the value already equal and writes
            // nothing back.
            if (!ViewModel.Trade_CashSign)
            {
                ViewModel.Trade_CashSign = true;
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign)
            {
                ViewModel.Trade_CashSign = false;
            }
        }


        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            // Picking this side also re-decides the quota bubble. For this side it can show only
            // when CurrentProduct is AcctOTBuySend; for any other product it
            // is hidden.
            if (!ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = true;
            }

            // The test is the same as in Loaded plus the CurrentProduct check, and only visibility
            // changes here; the tooltip text and QueryLimitEnable stay as they are. Example: with
            // the switch at "001", CurrentProduct AcctOTBuySend and a product named 人民币原油, the
            // bubble becomes visible.
            if (AcctOTValues.QueryLimitSwitch == "001")
            {
                // 配置额度查询气泡
                if (ViewModel.CurrentProduct == Products.AcctOTBuySend)
                {
                    if (ViewModel.Trade_SelectedProduct != null && (ViewModel.Trade_SelectedProduct.settleCurrType == "001" || ViewModel.Trade_SelectedProduct.productName.Contains("人民币") == true))
                    {
                        if (ViewModel.Trade_SelectedProduct.productName.Contains("原油") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else if (ViewModel.Trade_SelectedProduct.productName.Contains("天然气") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else if (ViewModel.Trade_SelectedProduct.productName.Contains("大豆") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("铜") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                    }
                        else
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                    }
                }
                else
                {
                    this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                }
            }
            else
            {
                this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            // This is the other side of the pair. Here the bubble can show only for AcctOTSendBuy,
            // the other product from rbOrientation1.
            if (ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = false;
            }

            // Apart from the product kind, the tests and outcomes match rbOrientation1_Checked,
            // including hiding the bubble when the switch is off or no product is selected.
            if (AcctOTValues.QueryLimitSwitch == "001")
            {
                // 配置额度查询气泡
                if (ViewModel.CurrentProduct == Products.AcctOTSendBuy)
                {
                    if (ViewModel.Trade_SelectedProduct != null && (ViewModel.Trade_SelectedProduct.settleCurrType == "001" || ViewModel.Trade_SelectedProduct.productName.Contains("人民币") == true))
                    {
                        if (ViewModel.Trade_SelectedProduct.productName.Contains("原油") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else if (ViewModel.Trade_SelectedProduct.productName.Contains("天然气") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else if (ViewModel.Trade_SelectedProduct.productName.Contains("大豆") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else if (ViewModel.Trade_SelectedProduct.productName.Contains("铜") == true)
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        }
                        else
                        {
                            this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                    }
                }
                else
                {
                    this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                }
            }
            else
            {
                this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
        {
            // rbSMSConfirm1 stands for SMS notice on and rbSMSConfirm0 for off; this numbering is
            // the reverse of the cash-sign pair, where button 0 means true.
            if (!ViewModel.StayTrade_SMSConfirm)
            {
                ViewModel.StayTrade_SMSConfirm = true;
            }
        }

        /// <summary>
        /// Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm)
            {
                ViewModel.StayTrade_SMSConfirm = false;
            }
        }

        #region PropertyChanged

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {


            // Each bool property is mirrored onto a pair of radio buttons: the first is set to the
            // value and the second to its negation, each only when it differs, so the Checked
            // handlers that fire find the view model already equal.
            if (e.PropertyName == "Trade_Orientation")
            {
                // IsChecked is a nullable bool, so a button in the indeterminate (null) state also
                // counts as different and is set.
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                {
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;

                }

                // Equality here means the second button does not yet hold the negation. Example:
                // with Trade_Orientation true and rbOrientation2 checked, rbOrientation2 is
                // unchecked.
                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }

                // Both branches clear the tooltip, so for AcctOTSendBuy the direction makes no
                // difference.
                if (this.ViewModel.CurrentProduct == Products.AcctOTSendBuy)
                {
                    if (ViewModel.Trade_Orientation == false)
                    {
                        this.tbTradeMaxAmt.ToolTip = null;
                    }
                    else
                    {
                        this.tbTradeMaxAmt.ToolTip = null;
                    }
                }
            }
            else if (e.PropertyName == "Trade_CashSign")
            {
                // Button 0 tracks Trade_CashSign directly and button 1 tracks its negation.
                if (rbCashSign0.IsChecked != ViewModel.Trade_CashSign)
                {
                    rbCashSign0.IsChecked = ViewModel.Trade_CashSign;
                }

                if (rbCashSign1.IsChecked == ViewModel.Trade_CashSign)
                {
                    rbCashSign1.IsChecked = !ViewModel.Trade_CashSign;
                }
            }
            else if (e.PropertyName == "StayTrade_SMSConfirm")
            {
                // Button 1 tracks StayTrade_SMSConfirm directly and button 0 tracks its negation.
                if (rbSMSConfirm1.IsChecked != ViewModel.StayTrade_SMSConfirm)
                {
                    rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
                }

                if (rbSMSConfirm0.IsChecked == ViewModel.StayTrade_SMSConfirm)
                {
                    rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
                }
            }
            else if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
            {
                // The focus flags act as requests: only a change to true moves focus, and a change
                // back to false is ignored.
                this.txtAmt.Focus();
            }
            else if (e.PropertyName == "StayTrade_StayTransPriceHLFocus" && ViewModel.StayTrade_StayTransPriceHLFocus)
            {
                this.txtStayTransPrice_HL.Focus();
            }
            else if (e.PropertyName == "StayTrade_StayTransPriceZSFocus" && ViewModel.StayTrade_StayTransPriceZSFocus)
            {
                this.txtStayTransPriceZS.Focus();
            }
            else if (e.PropertyName == "StayTrade_MobileNoFocus" && ViewModel.StayTrade_MobileNoFocus)
            {
                this.txtMobileNo.Focus();
            }
            else if (e.PropertyName == "Trade_Reset")
            {
                // True also returns the product list to its first item; false keeps the product
                // and rechecks its trade time. Both reset the stay type, amount and cash sign.
                if (ViewModel.Trade_Reset)
                {
                    Reset(true, true, true);
                }
                else
                {
                    Reset(false, true, true);
                }
            }
            else if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                if (ViewModel.Trade_ResetWithoutTradeStay)
                {
                    // This acts like Trade_Reset but leaves the stay-type selection as it is.
                    Reset(true, false, true);
                }
                else
                {
                    Reset(false, false, true);
                }
            }
            else if (e.PropertyName == "StayTrade_SelectedStayType")
            {
                if(ViewModel.StayTrade_SelectedStayType != null)
                {
                    // StayTypeID "3" (联动) gets a 390-unit first row and every other stay type gets
                    // 330; a null selection leaves the height unchanged.
                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                    {//联动
                        this.gridTrade.RowDefinitions[0].Height = new System.Windows.GridLength(390);
                    }
                    else
                    {
                        this.gridTrade.RowDefinitions[0].Height = new System.Windows.GridLength(330);
                    }
                }
            }
            else if (e.PropertyName == "Trade_SelectedProduct")
            {
                // A product settling in "001" turns the cash sign on and any other product turns
                // it off, replacing whatever the user chose.
                if (ViewModel.Trade_SelectedProduct.settleCurrType == "001")
                {
                    ViewModel.Trade_CashSign = true;
                }
                else
                {
                    ViewModel.Trade_CashSign = false;
                }
                // Continuous products force the 330 height; for other products the height set by
                // the stay type remains.
                if (ViewModel.Trade_SelectedProduct.ISCONTINUOUS == "1")
                {
                    //连续类产品
                    this.gridTrade.RowDefinitions[0].Height = new System.Windows.GridLength(330);
                }
            }
        }

        #endregion
        #endregion

        #region 成员方法

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset(Boolean isResetProduct, Boolean isResetTradeStay, Boolean isResetTradeAmtAndCashSign)
        {
            // With no product selected Reset changes nothing, so a first load before any product
            // is chosen leaves the form as the XAML built it.
            if (ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }
            // The watermark is drawn only in simulation mode and only in the small-window mode.
            if (GlobalValues.IsSimulationInterface == true && ViewModel != null && ViewModel.isSmallWindowMode == true)
            {
                AcctOTViewModel.SimDrawWatermark(this);
            }

            // Choosing the first product and checking the current product's trade time exclude
            // each other, so a product reset skips the trade-time check here.
            if (isResetProduct)
            {
                this.cbTradeProduct.SelectedIndex = 0;
            }
            else
            {
                this.ViewModel.CheckTradeTime(this.ViewModel.Trade_SelectedProduct.tradeTime);
            }

            if (isResetTradeStay)
            {
                this.cbStayType.SelectedIndex = 0;
            }

            if (isResetTradeAmtAndCashSign)
            {
                ViewModel.Trade_TransAmt = "";
                ViewModel.Trade_CashSign = false;
            }
            else
            {
                ViewModel.Trade_CashSign = ViewModel.Trade_CashSign;
            }

            // Whatever the branch above left, the cash sign ends up taken from the settlement
            // currency: "001" gives true and any other gives false.
            if (ViewModel.Trade_SelectedProduct.settleCurrType == "001")
            {
                ViewModel.Trade_CashSign = true;
            }
            else
            {
                ViewModel.Trade_CashSign = false;
            }

            // The stay time goes back to its first option and both trigger prices are emptied.
            this.cbStayTime.SelectedIndex = 0;

            this.ViewModel.Trade_StayTransPrice_HL = "";
            this.ViewModel.Trade_StayTransPrice_ZS = "";

            //默认买入
            if (this.ViewModel.CurrentProduct == Products.AcctOTBuySend)
            {
                // AcctOTBuySend starts on orientation true (rbOrientation1) and any other product
                // kind starts on false.
                this.ViewModel.Trade_Orientation = true;
            }
            else
            {
                this.ViewModel.Trade_Orientation = false;
            }

            if (ViewModel.Trade_SelectedProduct.ISCONTINUOUS == "1")
            {
                //连续类产品
                this.gridTrade.RowDefinitions[0].Height = new System.Windows.GridLength(330);
            }

            // Both totals are cleared and the max tradeable amount is shown again after each
            // reset.
            this.ViewModel.StayTrade_TotalPriceHL = "";
            this.ViewModel.StayTrade_TotalPriceZS = "";
            this.ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;

            //设置挂单短信通知
            ViewModel.StayTrade_SMSConfirm = true;
            // SMS notice is turned back on and the mobile number is refilled from the shared
            // AcctOTValues, which discards any number the user typed.
            ViewModel.StayTrade_MobileNo = AcctOTValues.mobileNo;
        }

        private void WriteRuntimeLog(string msg)
        {
            // The control-name prefix lets runtime log lines be traced to this panel.
            LogHelper.WriteRuntimeLog("[TradeControl_StayTradeControl] " + msg);
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // The picture-trade variant keeps the selected product; the ordinary panel returns to
            // the first product. Both reset the stay type, amount and cash sign.
            if (m_IsPicTrade)
            {
                Reset(false, true, true);
            }
            else
            {
                Reset(true, true, true);
            }

            // Unlike Loaded and the orientation handlers, this branch skips the CurrentProduct
            // check, sets the tooltip text for each matching commodity and re-enables the query
            // link that tbQueryLimit_MouseLeftButtonDown disables.
            if (AcctOTValues.QueryLimitSwitch == "001")
            {
                // 配置额度查询气泡
                if (ViewModel.Trade_SelectedProduct != null && (ViewModel.Trade_SelectedProduct.settleCurrType == "001" || ViewModel.Trade_SelectedProduct.productName.Contains("人民币") == true))
                {
                    if (ViewModel.Trade_SelectedProduct.productName.Contains("原油") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        this.ViewModel.QueryLimitToolTip = "我行对所有客户人民币买卖账户原油的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                        this.ViewModel.QueryLimitEnable = true;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("天然气") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        this.ViewModel.QueryLimitToolTip = "我行对所有客户人民币买卖账户天然气的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                        this.ViewModel.QueryLimitEnable = true;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("大豆") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        this.ViewModel.QueryLimitToolTip = "我行对所有客户人民币买卖账户大豆的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                        this.ViewModel.QueryLimitEnable = true;
                    }
                    else if (ViewModel.Trade_SelectedProduct.productName.Contains("铜") == true)
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Visible;
                        this.ViewModel.QueryLimitToolTip = "我行对所有客户人民币买卖账户铜的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                        this.ViewModel.QueryLimitEnable = true;
                    }
                    else
                    {
                        this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                    }
                    // The pending-order tooltip copies the trade tooltip; for a product that
                    // matches no commodity, both keep their earlier text while the bubble is
                    // hidden.
                    this.ViewModel.QueryLimitToolTip2 = this.ViewModel.QueryLimitToolTip;
                }
                else
                {
                    this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
                }
            }
            else
            {
                this.ViewModel.QueryLimitVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// GotFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            // The trade tip is shown while the amount box has focus.
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// LostFocus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 买入止盈止损价格,获取焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStayTransPrice_HL_GotFocus(object sender, RoutedEventArgs e)
        {
            // The current price for the chosen product is fetched first; the tip appears only when
            // that price is non-empty and parses as a double, so it stays hidden while no price is
            // available.
            this.ViewModel.RealTimeTrade_TradePrice =
                this.ViewModel.RealtimeTrade_GetTradePrice(this.cbTradeProduct.SelectedItem as AcctOTTradeProduct);

            double temp;

            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice)
                && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out temp))
            {
                this.spPriceTipHL.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 买入止盈止损价格,失去焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStayTransPrice_HL_LostFocus(object sender, RoutedEventArgs e)
        {
            // The tip is hidden whenever the box loses focus, whether or not it was shown.
            this.spPriceTipHL.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 卖出止损止盈价格,获取焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStayTransPriceZS_GotFocus(object sender, RoutedEventArgs e)
        {
            // This follows the buy-side price box, for the sell-side tip.
            this.ViewModel.RealTimeTrade_TradePrice =
                this.ViewModel.RealtimeTrade_GetTradePrice(this.cbTradeProduct.SelectedItem as AcctOTTradeProduct);

            double temp;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice)
                && double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out temp))
            {
                this.spPriceTipZS.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 卖出止损止盈价格,失去焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtStayTransPriceZS_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipZS.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 单击最大可委托量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // The max-amount work is left to the view model; before Loaded sets ViewModel, or
                // after Unloaded clears it, the click does nothing.
                this.ViewModel.OnTradeMaxAmt();
            }
        }

        /// <summary>
        /// 帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgEntrustHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel != null)
            {
                // Help is keyed by the selected stay type's ID, so a stay type must be selected
                // before this is clicked.
                CommonHelper.ShowEntrustTradeHelp(this.ViewModel.StayTrade_SelectedStayType.StayTypeID);
            }
        }

        /// <summary>
        /// 额度查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbQueryLimit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link is disabled before the query and stays disabled after it; only btRest_Click
            // sets QueryLimitEnable back to true, and only for a matching commodity.
            this.ViewModel.QueryLimitEnable = false;
            decimal limit = 0;
            // OnQueryLimit returns text; if it does not parse as a decimal, both tooltips keep
            // their previous text.
            if (Decimal.TryParse(this.ViewModel.OnQueryLimit(), out limit))
            {
                // The thresholds are tested from the top down, so each band covers the values up
                // to the next one. Example: 850000 fails the 1000000 and 900000 tests and gets the
                // "limited" text. QueryLimitToolTip is worded for trade requests (交易申请) and
                // QueryLimitToolTip2 for pending-order requests (挂单申请).
                if (limit >= 1000000)//100万
                {
                    this.ViewModel.QueryLimitToolTip = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                    this.ViewModel.QueryLimitToolTip2 = "对不起，目前无可用额度，您的挂单申请无法受理，请您稍后再试。";
                }
                else if (limit >= 900000)//100万的90%
                {
                    this.ViewModel.QueryLimitToolTip = "目前可用额度紧张，您的交易申请可能无法受理。";
                    this.ViewModel.QueryLimitToolTip2 = "目前可用额度紧张，您的挂单申请可能无法受理。";
                }
                else if (limit >= 800000)//100万的80%
                {
                    this.ViewModel.QueryLimitToolTip = "目前可用额度有限，请您注意。";
                    this.ViewModel.QueryLimitToolTip2 = "目前可用额度有限，请您注意。";
                }
                else
                {
                    this.ViewModel.QueryLimitToolTip = "可用额度充足";
                    this.ViewModel.QueryLimitToolTip2 = "可用额度充足";
                }
            }
        }

        #endregion
    }
}
