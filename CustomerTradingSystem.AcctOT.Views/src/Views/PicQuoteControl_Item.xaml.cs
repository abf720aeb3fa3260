/*
 * Shows one quote as a trading tile, or in its small-window form with two product combo boxes, and
 * sends buy, sell, max-amount, pending-order and quota-query actions to the AcctOT view model
 * picked by the quote's product. Loaded attaches handlers to the view model's PropertyChanged, the
 * tile click and, in the small form, the combo boxes, and it fetches the shell module service;
 * Unloaded removes them and clears the DataContext. The view model answers through
 * PropertyChanged, and the handler copies amounts and cash sign into the quote, moves focus,
 * resets after a successful trade or closes the pending-order dialog. Trade and btnStayTrade_Click
 * set m_IsRealTimeTrading or m_IsStayTrading before calling the view model, so only the tile that
 * started an action reacts to its notifications. When OpenAcctFlag is "1", several trading buttons
 * bring the shell window forward and open a browser page instead of trading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.AcctOT.Views.Services;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 行情报价界面
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// Used when the quote arrives later as DataContext; m_IsSmallCall stays false, so Loaded
        /// reads the quote from DataContext and treats the control as a large tile.
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();
            // Each subscription that Loaded makes is removed again in Unloaded, so unloading and
            // reloading the control does not stack duplicate handlers on the shared view model.
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Item_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Item_Unloaded);
        }

        /// <summary>
        /// Removing handlers with newly created delegates works because delegate equality compares
        /// the target object and the method. The view model is resolved from the current m_Quote,
        /// as it was when the handler was added.
        /// </summary>
        void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(AcctOTViewModel_PropertyChanged);
            }

            if (m_transShellModuleService != null)
            {
                // Loaded fetches the service again from ModuleManager, and the button handlers
                // depend on it being set.
                m_transShellModuleService = null;
            }

            gdFull.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(gdFull_Click);
            cbTradeProduct.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
            cbTradeProductUnTradeTime.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);

            // Clearing the DataContext detaches all of the tile's bindings from the quote.
            this.DataContext = null;
        }

        /// <summary>
        /// Small-window form. The quote is given directly and bound at once, and m_IsSmallCall
        /// makes Loaded fill the two product combo boxes instead of reading the quote from
        /// DataContext.
        /// </summary>
        public PicQuoteControl_Item(Quote quote)
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Item_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Item_Unloaded);
            m_Quote = quote;
            this.DataContext = quote;
            m_IsSmallCall = true;
        }

        /// <summary>
        /// The combo boxes get their items and initial selection before their SelectionChanged
        /// handlers are attached. That initial assignment therefore does not run those handlers,
        /// which would call Reset and replace m_Quote.
        /// </summary>
        void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            if (!m_IsSmallCall)
            {
                m_Quote = this.DataContext as Quote;
                tbProductName.ToolTip = "点击可拖动改变图块顺序";
            }
            else
            {
                //小窗体，绑定下拉框
                if (this.ViewModel != null)
                {
                    cbTradeProduct.ItemsSource = this.ViewModel.TradeProducts;
                    cbTradeProduct.SelectedItem = this.ViewModel.Trade_SelectedProduct;
                    // The tooltip shows the selected product's name. The second combo's tooltip
                    // also reads cbTradeProduct's selection, which is the same item just assigned
                    // to both combo boxes.
                    cbTradeProduct.ToolTip = ((AcctOTTradeProduct)cbTradeProduct.SelectedItem).productName;

                    cbTradeProductUnTradeTime.ItemsSource = this.ViewModel.TradeProducts;
                    cbTradeProductUnTradeTime.SelectedItem = this.ViewModel.Trade_SelectedProduct;
                    cbTradeProductUnTradeTime.ToolTip = ((AcctOTTradeProduct)cbTradeProduct.SelectedItem).productName;
                }
                cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
                cbTradeProductUnTradeTime.SelectionChanged += new SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);
            }

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AcctOTViewModel_PropertyChanged);
            }

            // The shell module service is looked up by the module name string. The account-opening
            // and gas branches use it to show the shell window and open browser pages.
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            // A click anywhere on the tile selects this tile's product in the view model through
            // gdFull_Click.
            gdFull.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(gdFull_Click);
            // ViewModel is dereferenced without a check, so the quote's CurrentProduct must be
            // AcctOTBuySend or AcctOTSendBuy by the time the tile loads.
            m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);

            //查额度控制添加默认值
            if (AcctOTValues.QueryLimitSwitch == "001")
            {
                // Large tiles always enable the quota button on load. A small tile keeps it
                // disabled when its quote's QueryLimitEnable is false. btnQueryLimit_Click sets
                // that flag only from a large tile, so a small window showing the same quote
                // object starts disabled after a large-tile query.
                if (m_IsSmallCall && !m_Quote.QueryLimitEnable)
                {
                    this.btnQueryLimit.IsEnabled = false;
                }
                else
                {
                    this.btnQueryLimit.IsEnabled = true;
                }
            }

            // This runs after the button state is set because queryLimitToolTipControl picks its
            // tooltip from btnQueryLimit.IsEnabled.
            queryLimitVisibilityControl();
        }

        /// <summary>
        /// Maps the tile's productID to the view model's product object. An unknown ID leaves the
        /// current selection unchanged.
        /// </summary>
        private void gdFull_Click(object sender, RoutedEventArgs e)
        {
            AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
            if (product != null)
            {
                ViewModel.Trade_SelectedProduct = product;
            }
        }

        /// <summary>
        /// Every tile bound to the same view model receives these notifications. Each tile decides
        /// whether it is the target by comparing Trade_SelectedProduct.productID with its own
        /// quote, or by its m_IsPC, m_IsRealTimeTrading and m_IsStayTrading flags. Apart from
        /// Trade_Reset, nothing is handled unless PriceMode is "1".
        /// </summary>
        private void AcctOTViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                //切换模式
                if (e.PropertyName == "Trade_Reset")
                {
                    // Only an exact empty string clears the box here. A null Trade_TransAmt leaves
                    // the tile's amount as it is.
                    if (ViewModel.Trade_TransAmt == "")
                    {
                        m_Quote.TransAmt = "";
                        this.txtTransAmt.Text = "";
                        this.txtTransAmt.ShowWatermark();
                    }
                }

                if (ViewModel.PriceMode == "1") //照片
                {
                    if (e.PropertyName == "Account_Pro_IsPC"
                        && !ViewModel.Account_Pro_IsPC)
                    {
                        // m_IsPC marks the one tile that receives cash-sign and amount pushes
                        // while Account_Pro_IsPC is on. Turning that mode off clears the mark.
                        m_IsPC = false;
                    }

                    if (e.PropertyName == "Trade_SelectedProduct")
                    {
                        // Example with PC mode on and tiles A, B and C: selecting B's product
                        // makes B take focus and set m_IsPC to true, while A and C, whose IDs
                        // differ, set it to false. With PC mode off, m_IsPC is left unchanged.
                        if (ViewModel.Account_Pro_IsPC
                            && ViewModel.Trade_SelectedProduct.productID == m_Quote.productID)
                        {
                            this.Focus();
                            m_IsPC = true;
                        }
                        else if (ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                        //快速交易
                        if (ViewModel.IsQuickTrade
                            && ViewModel.Trade_SelectedProduct.productID == m_Quote.productID)
                        {
                            this.Focus();
                        }

                    }

                    if (e.PropertyName == "Trade_CashSign"
                       && ViewModel.Account_Pro_IsPC
                       && m_IsPC)
                    {
                        // Only the marked tile copies the view model's cash sign into its quote.
                        // Unmarked tiles keep their own sign.
                        m_Quote.CashSign = ViewModel.Trade_CashSign;
                    }

                    if (e.PropertyName == "Trade_TransAmt"
                       && ViewModel.Account_Pro_IsPC
                        && m_IsPC)
                    {
                        // The marked tile writes the amount to both the quote and the text box,
                        // then focuses the box.
                        m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                        this.txtTransAmt.Text = ViewModel.Trade_TransAmt;
                        this.txtTransAmt.Focus();
                    }

                    // m_IsRealTimeTrading is true only while Trade runs the synchronous
                    // ViewModel.OnTrade call, so these branches handle only notifications raised
                    // during that call and only in the tile that made it. Because of the else-if,
                    // stay-trade notifications are ignored while it is set.
                    if (m_IsRealTimeTrading)
                    {
                        if (e.PropertyName == "Trade_TransAmt"
                            && string.IsNullOrEmpty(ViewModel.Trade_TransAmt))
                        {
                            // Unlike Trade_Reset, null and empty amounts both clear the box here.
                            this.txtTransAmt.Text = "";
                        }

                        //设置交易金额文本框焦点
                        if (e.PropertyName == "Trade_TransAmtFocus"
                            && ViewModel.Trade_TransAmtFocus)
                        {
                            this.txtTransAmt.Focus();
                        }

                        if (e.PropertyName == "Trade_IsSuccess"
                            && ViewModel.Trade_IsSuccess)
                        {
                            //交易成功之后 重置界面
                            Reset();
                        }
                    }
                    else if (m_IsStayTrading)
                    {
                        // m_IsStayTrading is set by btnStayTrade_Click while its dialog is open.
                        // The confirm notification clears the flag, detaches the dialog's content
                        // and view model, and closes it. That ends the ShowDialog call in
                        // btnStayTrade_Click.
                        if (e.PropertyName == "StayTrade_IsConfirmClick")
                        {
                            if (m_TradeWindow != null)
                            {
                                m_IsStayTrading = false;
                                m_TradeWindow.ContentPresenter.Content = null;
                                m_TradeWindow.DataContext = null;
                                m_TradeWindow.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolved on every access from m_Quote.CurrentProduct. It is null when there is no quote
        /// or the product is neither AcctOTBuySend nor AcctOTSendBuy. It can change when a combo replaces m_Quote.
        /// </summary>
        AcctOTViewModel ViewModel
        {
            // Every access does a dictionary lookup and a cast. If the module registered under
            // ACCTOT is not an AcctOTModuleService, the cast throws InvalidCastException.
            get
            {
                if (m_Quote != null)
                {
                    if (m_Quote.CurrentProduct == Products.AcctOTBuySend)
                    {
                        return ((AcctOTModuleService)ModuleManager.ModuleDic[ModuleName.ACCTOT.ToString()]).AcctOTBuySendViewModel;
                    }
                    else if (m_Quote.CurrentProduct == Products.AcctOTSendBuy)
                    {
                        return ((AcctOTModuleService)ModuleManager.ModuleDic[ModuleName.ACCTOT.ToString()]).AcctOTSendBuyViewModel;
                    }
                    else
                    {
                        return null;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// The quote this tile shows and trades. The small-window combo handlers replace it with
        /// the view model's quote for the newly selected product.
        /// </summary>
        Quote m_Quote;
        /// <summary>
        /// 是否开启挂单交易
        /// </summary>
        bool m_IsStayTrading = false;
        /// <summary>
        /// 是否开启实时交易
        /// </summary>
        bool m_IsRealTimeTrading = false;
        /// <summary>
        /// 放大窗体来交易
        /// </summary>
        CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// True only through the Quote constructor. It selects small-window behaviour: combo-box
        /// binding, honouring QueryLimitEnable on load, and leaving QueryLimitEnable untouched when
        /// the quota is queried.
        /// </summary>
        bool m_IsSmallCall;
        /// <summary>
        /// Set in Loaded and set to null in Unloaded, so handlers that use it depend on the control
        /// being loaded.
        /// </summary>
        IModuleService m_transShellModuleService;
        /// <summary>
        /// True while this tile is the PC-mode target chosen in the PropertyChanged handler.
        /// </summary>
        bool m_IsPC;

        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the lock box shows grdOverlay.
            this.grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            // Collapsed removes the overlay from layout entirely instead of only hiding it.
            this.grdOverlay.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Clears the tile's input on the current m_Quote. The cash sign defaults to true when
        /// SettleCurrType is "001" and to false for any other value, including null. The amount is
        /// emptied, the watermark is shown again and the lock is released.
        /// </summary>
        private void Reset()
        {
            if (m_Quote.SettleCurrType == "001")
            {
                m_Quote.CashSign = true;
            }
            else
            {
                m_Quote.CashSign = false;
            }

            m_Quote.TransAmt = string.Empty;
            this.txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }

        /// <summary>
        /// 生声
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // The account-opening prompt applies to buying only on AcctOTBuySend quotes, and to
            // selling only on AcctOTSendBuy quotes. On OK, small windows are closed, the shell is
            // made visible, its native handle is passed to HandleRunningInstance and the
            // configured page is opened. Both answers return without trading.
            if (ViewModel.CurrentProduct == Products.AcctOTBuySend && AcctOTValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show(string.Empty, AcctOTValues.OpenAcctFlagTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    Window shellWindow = m_transShellModuleService.GetMainWindow();
                    m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(shellWindow).Handle);
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.OpenAcctFlagPath);
                }

                return;
            }

            // true means buy; btnSell_Click passes false.
            Trade(true);
        }
        /// <summary>
        /// 生沽
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurrentProduct == Products.AcctOTSendBuy && AcctOTValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show(string.Empty, AcctOTValues.OpenAcctFlagTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    Window shellWindow = m_transShellModuleService.GetMainWindow();
                    m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(shellWindow).Handle);
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.OpenAcctFlagPath);
                }

                return;
            }

            Trade(false);
        }

        /// <summary>
        /// Prepares the view model for a real-time trade (TradeType true, whereas pending orders
        /// use false) from this tile's inputs, then runs OnTrade with m_IsRealTimeTrading set so
        /// the PropertyChanged handler treats the resulting notifications as this tile's.
        /// </summary>
        private void Trade(bool isBuy)
        {
            if (ViewModel != null)
            {
                // When the watermark is showing, the box text is the placeholder, so it is cleared
                // to send an empty amount instead.
                if (this.txtTransAmt.IsWatermarked)
                {
                    this.txtTransAmt.Text = "";
                }

                // An unknown productID shows Trade_Error1 and stops before any view model state is
                // changed.
                AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
                if (product == null)
                {
                    CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                    return;
                }
                ViewModel.TradeType = true;
                ViewModel.Trade_SelectedProduct = product;
                ViewModel.Trade_TransAmt = this.txtTransAmt.Text.Trim();
                ViewModel.Trade_Orientation = isBuy;
                // IsChecked is a nullable bool, so an indeterminate checkbox counts as false.
                if (this.cbCashSign.IsChecked == true)
                {
                    ViewModel.Trade_CashSign = true;
                }
                else
                {
                    ViewModel.Trade_CashSign = false;
                }

                // OnTrade runs synchronously between these two assignments, so the flag covers
                // exactly the notifications it raises, such as Trade_IsSuccess leading to Reset.
                this.m_IsRealTimeTrading = true;
                //交易
                ViewModel.OnTrade();
                this.m_IsRealTimeTrading = false;
            }
        }

        /// <summary>
        /// 挂单交易
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            //挂单交易
            if (AcctOTValues.OpenAcctFlag == "1")
            {
                // Unlike the buy and sell buttons, this prompt applies to every product whenever
                // OpenAcctFlag is "1".
                CTSMessageBoxResult result = CTSMessageBox.Show(string.Empty, AcctOTValues.OpenAcctFlagTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    Window shellWindow = m_transShellModuleService.GetMainWindow();
                    m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(shellWindow).Handle);
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.OpenAcctFlagPath);
                }

                return;
            }

            // The gas check reads the view model's current Trade_SelectedProduct, because this
            // tile's product is assigned only further down. It is skipped in small-window mode and
            // when GasOpenTips is "0".
            if (!ViewModel.isSmallWindowMode && ViewModel.Trade_SelectedProduct.ISGas == "1" && AcctOTValues.GasOpenTips != "0")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show(string.Empty, AcctOTValues.GasOpenTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    // This tile's m_IsStayTrading is still false here, so its own handler does not
                    // act on this confirm notification.
                    ViewModel.StayTrade_IsConfirmClick = true;
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.GasOpenPath);
                }

                return;
            }

            // Set before the dialog opens so that a StayTrade_IsConfirmClick raised while
            // ShowDialog is blocking reaches the close branch of the PropertyChanged handler.
            m_IsStayTrading = true;

            AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
            if (product == null)
            {
                CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                return;
            }
            ViewModel.TradeType = false;
            ViewModel.Trade_SelectedProduct = product;

            double transAamt;
            // Only text that parses as a double is passed on. For example, "12.5" is sent as
            // "12.5", while "abc" or watermark text becomes an empty amount.
            if (!double.TryParse(this.txtTransAmt.Text.Trim(),
                out transAamt))
            {
                ViewModel.Trade_TransAmt = string.Empty;
            }
            else
            {
                ViewModel.Trade_TransAmt = this.txtTransAmt.Text.Trim();
            }

            // The pending-order type and time default to the first entry of each list. A null or
            // empty list leaves the previous selection unchanged.
            if (ViewModel.StayTrade_StayType != null
                && ViewModel.StayTrade_StayType.Count > 0)
            {
                ViewModel.StayTrade_SelectedStayType = ViewModel.StayTrade_StayType[0];
            }

            if (ViewModel.StayTrade_StayTime != null
                && ViewModel.StayTrade_StayTime.Count > 0)
            {
                ViewModel.StayTrade_SelectedStayTime = ViewModel.StayTrade_StayTime[0];
            }

            // A new dialog is created for every click and uses the view model itself as its
            // DataContext. Its CloseEvent handler detaches the content and the view model when the
            // user closes it.
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "挂单交易";
            m_TradeWindow.DataContext = ViewModel;
            m_TradeWindow.IsShowCloseButton = System.Windows.Visibility.Visible;

            m_TradeWindow.CloseEvent += new CTSEjectWindow.CloseHandler(delegate()
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                });

            TradeControl_StayTradeControl stayWindow = new TradeControl_StayTradeControl(true);
            m_TradeWindow.ContentPresenter.Content = stayWindow;
            // ShowDialog blocks until the dialog closes, either through its close button or
            // through the confirm branch of the PropertyChanged handler.
            m_TradeWindow.ShowDialog();
        }
        /// <summary>
        /// 生声最大交易
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            // The account-opening prompt is shown for every product here. The sell-side max
            // handler has no such prompt.
            if (AcctOTValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show(string.Empty, AcctOTValues.OpenAcctFlagTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    Window shellWindow = m_transShellModuleService.GetMainWindow();
                    m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(shellWindow).Handle);
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.OpenAcctFlagPath);
                }

                return;
            }

            if (ViewModel != null)
            {
                AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
                ViewModel.Trade_SelectedProduct = product;
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                // Buy direction is true for AcctOTBuySend quotes and false for any other product.
                if (ViewModel.CurrentProduct == Products.AcctOTBuySend)
                {
                    ViewModel.Trade_Orientation = true;
                }
                else
                {
                    ViewModel.Trade_Orientation = false;
                }
                ViewModel.TradeType = true;
                // Focus moves to the amount box before the calculation. The result is written into
                // the box afterwards, and the quote's TransAmt is not set directly here.
                this.txtTransAmt.Focus();

                //最大交易
                ViewModel.OnTradeMaxAmt();

                // Only for AcctOTSendBuy is the cash sign copied back from the view model after the
                // max-amount call. The sell-side handler does not copy it.
                if (ViewModel.CurrentProduct == Products.AcctOTSendBuy)
                {
                    m_Quote.CashSign = ViewModel.Trade_CashSign;//更新item
                }

                this.txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
            }
        }
        /// <summary>
        /// 生沽最大交易
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            // Same flow as the buy-max handler, without the account-opening prompt and without
            // copying the cash sign back.
            if (ViewModel != null)
            {
                AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
                ViewModel.Trade_SelectedProduct = product;
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                // Orientation is the mirror of the buy-max handler: true for AcctOTSendBuy, false
                // otherwise.
                if (ViewModel.CurrentProduct == Products.AcctOTSendBuy)
                {
                    ViewModel.Trade_Orientation = true;
                }
                else
                {
                    ViewModel.Trade_Orientation = false;
                }
                ViewModel.TradeType = true;
                this.txtTransAmt.Focus();

                //最大交易
                ViewModel.OnTradeMaxAmt();

                this.txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
            }
        }
        /// <summary>
        /// 交易金额
        /// 添加或移除亮灯产品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the view model's PicInputField list holding the productIDs of tiles that have
            // an entered amount. An ID is removed when the box is empty, the quote's TransAmt is
            // empty or the watermark shows, and added otherwise. The Contains checks keep each ID
            // in the list at most once. For example, typing "5" adds the ID, and clearing the box
            // removes it.
            if (m_Quote != null)
            {
                string productID = m_Quote.productID;

                if (ViewModel != null)
                {
                    if (string.IsNullOrEmpty(this.txtTransAmt.Text) || string.IsNullOrEmpty(m_Quote.TransAmt) || this.txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(productID))
                        {
                            ViewModel.PicInputField.Remove(productID);
                        }
                    }
                    else
                    {
                        if (!ViewModel.PicInputField.Contains(productID))
                        {
                            ViewModel.PicInputField.Add(productID);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 鼠标点击事件，判断哪个产品被点击，选中该产品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Whenever the control gains focus, its product becomes the view model's selection, as
            // with a tile click. An unknown ID leaves the selection unchanged.
            AcctOTTradeProduct product = ViewModel.GetAcctOTProductFromID(m_Quote.productID);
            if (product != null)
            {
                ViewModel.Trade_SelectedProduct = product;
            }
        }
        /// <summary>
        /// 切换选中产品 -- 报价产品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset runs first, so the previous quote's amount, cash sign and lock are cleared
            // before m_Quote is replaced by the view model's quote for the new product. The
            // trade-time flag is then recomputed, the new quote is bound, and the quota button is
            // re-enabled and its visibility refreshed.
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctOTTradeProduct)cbTradeProduct.SelectedItem;
                m_Quote = ViewModel.GetAcctOTQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                //小窗口交易时间控制
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
                //查额度控制
                this.btnQueryLimit.IsEnabled = true;
                queryLimitVisibilityControl();
            }

            cbTradeProduct.ToolTip = ((AcctOTTradeProduct)cbTradeProduct.SelectedItem).productName;
            // Mirrors the choice into the other combo. If that combo held a different item, its
            // handler runs once. Its write back to this combo selects the already-selected item,
            // which raises no SelectionChanged, so the exchange stops there.
            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;
        }
        /// <summary>
        /// 切换选中产品 -- 交易时间下拉列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbTradeProductUnTradeTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirror of cbTradeProduct_SelectionChanged, but it neither re-enables the quota
            // button nor refreshes quota visibility, and it handles the view model's GasOpen flag
            // afterwards.
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctOTTradeProduct)cbTradeProductUnTradeTime.SelectedItem;
                m_Quote = ViewModel.GetAcctOTQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                //小窗口交易时间控制
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
            }

            cbTradeProductUnTradeTime.ToolTip = ((AcctOTTradeProduct)cbTradeProductUnTradeTime.SelectedItem).productName;
            // When this handler was triggered by the other combo, this assignment selects the item
            // that is already selected and raises no further event.
            cbTradeProduct.SelectedItem = cbTradeProductUnTradeTime.SelectedItem;

            // GasOpen is cleared before the shell is shown, so the page opens once per flag.
            if (ViewModel.GasOpen)
            {
                ViewModel.GasOpen = false;
                CommonViewModel.TransCloseSmallWindowBroadcast();
                Window shellWindow = m_transShellModuleService.GetMainWindow();
                m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(shellWindow).Handle);
                m_transShellModuleService.OpenWebBrowser(AcctOTValues.GasOpenPath);
            }
        }

        /// <summary>
        /// 查额度显示和隐藏控制
        /// </summary>
        private void queryLimitVisibilityControl()
        {
            // When the switch is not "001", the tile gets a fixed height of 170 and Row1 sizes to
            // its content. Otherwise the quota grid is visible only when the settle type is "001"
            // or the name contains the currency substring, and the name also contains one of the
            // four listed product substrings. For example, settle type "002" with no currency
            // substring stays hidden even for a listed product. Hidden still reserves the grid's
            // layout space.
            if (AcctOTValues.QueryLimitSwitch != "001")
            {
                this.gdFull.Height = 170;
                this.Row1.Height = GridLength.Auto;
            }
            else
            {
                if (m_Quote.SettleCurrType == "001" || m_Quote.productName.Contains("人民币"))
                {                    
                    if (m_Quote.productName.Contains("原油"))
                    {
                        this.gridQueryLimit.Visibility = Visibility.Visible;
                    }
                    else if (m_Quote.productName.Contains("天然气"))
                    {
                        this.gridQueryLimit.Visibility = Visibility.Visible;
                    }
                    else if (m_Quote.productName.Contains("大豆"))
                    {
                        this.gridQueryLimit.Visibility = Visibility.Visible;
                    }
                    else if (m_Quote.productName.Contains("铜"))
                    {
                        this.gridQueryLimit.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.gridQueryLimit.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    this.gridQueryLimit.Visibility = Visibility.Hidden;
                }

                queryLimitToolTipControl();
            }
        }
        
        /// <summary>
        /// 查额度提示控制
        /// </summary>
        private void queryLimitToolTipControl()
        {
            // With the button enabled, the first matching product substring, checked in this
            // order, picks a fixed explanation. A name with none of them keeps whatever tooltip
            // was set before. With the button disabled, the tooltip shows the last query result
            // stored on the quote.
            if (this.btnQueryLimit.IsEnabled)
            {
                if (m_Quote.productName.Contains("原油"))
                {
                    this.gridQueryLimit.ToolTip = "我行对所有客户人民币买卖账户原油的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                }
                else if (m_Quote.productName.Contains("天然气"))
                {
                    this.gridQueryLimit.ToolTip = "我行对所有客户人民币买卖账户天然气的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                }
                else if (m_Quote.productName.Contains("大豆"))
                {
                    this.gridQueryLimit.ToolTip = "我行对所有客户人民币买卖账户大豆的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                }
                else if (m_Quote.productName.Contains("铜"))
                {
                    this.gridQueryLimit.ToolTip = "我行对所有客户人民币买卖账户铜的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
                }
            }
            else
            {
                //显示上次查询的额度
                this.gridQueryLimit.ToolTip = m_Quote.QueryLimitHistory;
            }
        }


        //查额度
        private void btnQueryLimit_Click(object sender, RoutedEventArgs e)
        {
            // The button is disabled at once. A large tile also records the disabled state on the
            // quote, where a small window showing the same quote honours it on load.
            this.btnQueryLimit.IsEnabled = false;

            if (!m_IsSmallCall)
            {
                m_Quote.QueryLimitEnable = false;
            }
                             
            decimal queryLimit;
            // The result is bucketed by thresholds checked from the top. For example, 1,200,000
            // gives the first message, 950,000 the second, 850,000 the third and 500,000 the last.
            // A result that does not parse, null included, changes neither the history nor the
            // tooltip, and the button stays disabled.
            if (decimal.TryParse(ViewModel.OnQueryLimit(), out queryLimit))
            {
                if (queryLimit >= 1000000)
                {
                    m_Quote.QueryLimitHistory = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                }
                else if (queryLimit >= 900000)
                {
                    m_Quote.QueryLimitHistory = "目前可用额度紧张，您的交易申请可能无法受理。";
                }
                else if (queryLimit >= 800000)
                {
                    m_Quote.QueryLimitHistory = "目前可用额度有限，请您注意。";
                }
                else
                {
                    m_Quote.QueryLimitHistory = "可用额度充足";
                }

                // The message is stored in QueryLimitHistory as well, so queryLimitToolTipControl
                // can show it again while the button stays disabled.
                this.gridQueryLimit.ToolTip = m_Quote.QueryLimitHistory;
            }
        }
    }
}
