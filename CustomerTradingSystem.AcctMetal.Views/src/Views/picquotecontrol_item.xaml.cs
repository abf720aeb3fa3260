/*
 * Drives one quote tile: the user picks a cash sign, types an amount, and starts a real-time
 * trade, a stay order, or a maximum-amount query for the tile's product. The tile resolves one of
 * two shared view models from its quote's product direction, copies its own quote fields into that
 * view model, and calls OnTrade or OnTradeMaxAmt. The view model's PropertyChanged notifications
 * come back into the tile, which then resets, takes focus or mirrors the amount. Loaded attaches
 * the handlers and fetches shellModuleService, and Unloaded detaches them. The Quote constructor
 * marks the small-quote form, whose two product combo boxes can rebind the tile to another quote.
 */
#region using

using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.AcctMetal.Views.Services;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

#endregion

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 报价控件
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// Quote this tile shows and trades. It is taken from DataContext at Loaded or passed to
        /// the small-quote constructor, and it is replaced whenever a product combo box changes.
        /// </summary>
        Quote m_Quote;
        /// <summary>
        /// True from a stay-trade click until the view model reports StayTrade_IsConfirmClick while
        /// the dialog exists. It gates the handler branch that closes m_TradeWindow.
        /// </summary>
        private bool m_IsStayTrading = false;
        /// <summary>
        /// True only while ViewModel.OnTrade runs inside Trade, so only notifications raised
        /// synchronously during that call reach the real-time branch of the PropertyChanged
        /// handler.
        /// </summary>
        private bool m_IsRealTimeTrading = false;
        /// <summary>
        /// Set only by the Quote constructor. It sends Loaded down the small-quote path, which
        /// fills and wires the product combo boxes instead of reading DataContext.
        /// </summary>
        private bool m_IsSmallCall = false;
        /// <summary>
        /// Whether this tile matches Trade_SelectedProduct while Account_Pro_IsPC is on. Only then
        /// does the tile copy the view model's cash sign and amount into itself.
        /// </summary>
        private bool m_IsPC = false;
        /// <summary>
        /// Modal stay-trade dialog created by btnStayTrade_Click and closed from the
        /// PropertyChanged handler on confirm.
        /// </summary>
        CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// Shell module looked up at Loaded and cleared at Unloaded. The signing prompts use it to
        /// show the main window and open the agreement page.
        /// </summary>
        private IModuleService shellModuleService;

        #region 构造函数

        /// <summary>
        /// Used when a host sets DataContext to a Quote. m_Quote is read from DataContext at
        /// Loaded, not here.
        /// </summary>
        public PicQuoteControl_Item()
        {
            this.InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
        }
        /// <summary>
        /// Undoes every subscription that Loaded adds. Loaded subscribes again on each load, so
        /// without this, repeated load cycles would stack duplicate handlers.
        /// </summary>
        private void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= AcctMetalViewModel_PropertyChanged;
            }
            tbCashSign.MouseLeftButtonUp -= tbCashSign_Click;
            gdFull.MouseLeftButtonUp -= gdFull_Click;
            cbTradeProduct.SelectionChanged -= cbTradeProduct_SelectionChanged;
            cbTradeProductUnTradeTime.SelectionChanged -= cbTradeProductUnTradeTime_SelectionChanged;
            if (shellModuleService != null)
            {
                shellModuleService = null;
            }
            // Drops the binding so the unloaded tile no longer points at its quote.
            this.DataContext = null;
        }
        /// <summary>
        /// 小报价处使用
        /// </summary>
        /// <param name="quote"></param>
        public PicQuoteControl_Item(Quote quote)
        {
            this.InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            // The quote is stored both as m_Quote and as DataContext before Loaded, because Loaded
            // skips reading DataContext when m_IsSmallCall is true.
            this.m_Quote = quote;
            this.DataContext = quote;
            this.m_IsSmallCall = true;
        }

        /// <summary>
        /// Runs on every load. It fixes m_Quote, fills the small-quote combo boxes, subscribes to
        /// the view model and input events, fetches the shell module, and flags the quote as
        /// outside trading time when CheckTradeTime returns false.
        /// </summary>
        private void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {

            if (!m_IsSmallCall)
            {
                // The host must have set DataContext to a Quote by now. Any other value leaves
                // m_Quote null, and ViewModel then returns null.
                this.m_Quote = this.DataContext as Quote;
                //文本拖动
                tbProductName.ToolTip = "点击可拖动改变图块顺序";
            }
            else
            {
                //合约代码列表
                if (ViewModel != null)
                {
                    // Both combo boxes share the view model's product list and start on its
                    // current selection. Both tooltips take the product name of cbTradeProduct's
                    // selected item.
                    cbTradeProduct.ItemsSource = ViewModel.TradeProducts;
                    cbTradeProduct.SelectedItem = ViewModel.Trade_SelectedProduct;
                    cbTradeProduct.ToolTip = ((AcctMetalTradeProduct)cbTradeProduct.SelectedItem).productName;
                    cbTradeProductUnTradeTime.ItemsSource = ViewModel.TradeProducts;
                    cbTradeProductUnTradeTime.SelectedItem = ViewModel.Trade_SelectedProduct;
                    cbTradeProductUnTradeTime.ToolTip = ((AcctMetalTradeProduct)cbTradeProduct.SelectedItem).productName;
                }
                // The selection handlers are attached only after the initial SelectedItem
                // assignments above, so filling the boxes does not run Reset or rebind the quote.
                cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
                cbTradeProductUnTradeTime.SelectionChanged += cbTradeProductUnTradeTime_SelectionChanged;
            }

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += AcctMetalViewModel_PropertyChanged;
            }
            tbCashSign.MouseLeftButtonUp += tbCashSign_Click;
            // The buy, sell, stay and maximum-amount handlers read this when the signing prompt is
            // confirmed, so it must be set before any of those clicks.
            shellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            gdFull.MouseLeftButtonUp += gdFull_Click;
            // IsUnTradeTime is the negation of CheckTradeTime for the quote's TradeTime, so a
            // false check marks the tile as outside trading time.
            m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime, "1");
        }

        //切换币种
        void tbCashSign_Click(object sender, RoutedEventArgs e)
        {
            // Cycles CashSign to the next entry of the '|'-separated CashSigns list, wrapping at
            // the end. With CashSigns "A|B|C", "A" becomes "B" and "C" becomes "A". A current sign
            // that is not in the list, or an empty list, leaves CashSign unchanged.
            string strCashSigns = this.m_Quote.CashSigns;
            if (!string.IsNullOrEmpty(strCashSigns))
            {
                //转换成数据
                var arrCash = strCashSigns.Split('|');
                var arrCount = arrCash.Length;
                for (int i = 0; i < arrCash.Length; i++)
                {
                    //如果等于当前币种，就退出,并获取下一个索引;
                    if ((this.m_Quote.CashSign == arrCash[i]))
                    {
                        if (i != (arrCount - 1))
                        {
                            this.m_Quote.CashSign = arrCash[i + 1];
                        }
                        else
                        {
                            this.m_Quote.CashSign = arrCash[0];
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the tile body makes its product the view model's selected product. An ID the
        /// view model cannot resolve leaves the selection as it was.
        /// </summary>
        void gdFull_Click(object sender, RoutedEventArgs e)
        {
            AcctMetalTradeProduct tmpProduct = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
            if (tmpProduct != null)
            {
                ViewModel.Trade_SelectedProduct = tmpProduct;
            }
        }

        /// <summary>
        /// Reacts to the view model's notifications by property name. Trade_Reset is handled under
        /// any PriceMode, and every other case applies only when PriceMode is "1".
        /// </summary>
        void AcctMetalViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (e.PropertyName == "Trade_Reset")
                {
                    // Only an empty string clears the tile, so a null Trade_TransAmt leaves the
                    // amount in place.
                    if (ViewModel.Trade_TransAmt == "")
                    {
                        this.m_Quote.TransAmt = "";
                        txtTransAmt.Text = "";
                        txtTransAmt.ShowWatermark();
                    }
                }

                if (ViewModel.PriceMode == "1")
                {
                    if (e.PropertyName == "Account_Pro_IsPC")
                    {
                        if (ViewModel.Account_Pro_IsPC == false)
                        {
                            m_IsPC = false;
                        }
                    }
                    // With Account_Pro_IsPC on, the tile whose productID matches the new selection
                    // takes focus and sets m_IsPC, and every non-matching tile clears it. With
                    // IsQuickTrade, the matching tile only takes focus.
                    if (e.PropertyName == "Trade_SelectedProduct")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            if (ViewModel.Trade_SelectedProduct.productID == m_Quote.productID)
                            {
                                this.Focus();
                                m_IsPC = true;
                            }
                            else
                            {
                                m_IsPC = false;
                            }
                        }
                        if (ViewModel.IsQuickTrade)
                        {
                            if (ViewModel.Trade_SelectedProduct.productID == m_Quote.productID)
                            {
                                this.Focus();
                            }
                        }
                    }
                    // Cash sign and amount changes are mirrored into this tile only while it holds
                    // m_IsPC, so other tiles keep their own values.
                    if (e.PropertyName == "Trade_CashSign")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            if (m_IsPC)
                            {
                                m_Quote.CashSign = ViewModel.Trade_CashSign;
                            }
                        }
                    }
                    if (e.PropertyName == "Trade_TransAmt")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            if (m_IsPC)
                            {
                                m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                                txtTransAmt.Text = ViewModel.Trade_TransAmt;
                                txtTransAmt.Focus();
                            }
                        }
                    }

                    // These checks apply only during the OnTrade call in Trade, since that call is
                    // the only place m_IsRealTimeTrading is set true.
                    if (m_IsRealTimeTrading)
                    {
                        if (e.PropertyName == "Trade_TransAmt")
                        {
                            if (string.IsNullOrEmpty(ViewModel.Trade_TransAmt))
                            {
                                txtTransAmt.Text = "";
                            }
                        }
                        if (e.PropertyName == "Trade_TransAmtFocus")
                        {
                            if (ViewModel.Trade_TransAmtFocus)
                            {
                                    txtTransAmt.Focus();
                            }
                        }
                        // A successful trade clears the tile's cash sign, amount and lock through
                        // Reset.
                        if (e.PropertyName == "Trade_IsSuccess")
                        {
                            if (ViewModel.Trade_IsSuccess)
                            {
                                #region 重置
                                Reset();
                                #endregion

                            }
                        }
                    }
                    else if (m_IsStayTrading)
                    {
                        // Confirming the stay order closes the dialog. m_IsStayTrading is cleared
                        // first so later notifications skip this branch, and content and
                        // DataContext are detached before Close, as the CloseEvent handler also
                        // does.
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
        /// Picks one of two module-level view models by the quote's product direction; null when
        /// there is no quote or the direction is neither AcctMetalBuySend nor AcctMetalSendBuy, so callers that skip the
        /// check can throw.
        /// </summary>
        private AcctMetalViewModel ViewModel
        {
            get
            {
                if (m_Quote != null)
                {
                    if (m_Quote.CurrentProduct == Products.AcctMetalBuySend)
                    {
                        return ((AcctMetalModuleService)ModuleManager.ModuleDic[ModuleName.ACCTMETAL.ToString()]).AcctMetalBuySendViewModel;
                    }
                    else if (m_Quote.CurrentProduct == Products.AcctMetalSendBuy)
                    {
                        return ((AcctMetalModuleService)ModuleManager.ModuleDic[ModuleName.ACCTMETAL.ToString()]).AcctMetalSendBuyViewModel;
                    }
                }
                return null;
            }
        }
        #endregion

        #region 锁定解锁


        /// <summary>
        /// Checking the lock box shows grdOverlay over the tile, and unchecking it hides the
        /// overlay again.
        /// </summary>
        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            this.grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            this.grdOverlay.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region 清除
        /// <summary>
        /// Returns the tile to its idle state. CashSign comes from SettleCurrType ("001" gives "0",
        /// anything else gives "1"), the amount is emptied with the watermark shown, and the lock
        /// is released. It runs after a successful trade and before a combo box rebinds the quote,
        /// so it acts on the quote being left.
        /// </summary>
        private void Reset()
        {
            if (m_Quote.SettleCurrType == "001")
                m_Quote.CashSign = "0";
            else
                m_Quote.CashSign = "1";
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }
        #endregion

        #region 买入BuyMe

        /// <summary>
        /// The risk and signing checks apply only when the view model's product is
        /// AcctMetalBuySend; for AcctMetalSendBuy the buy goes straight to Trade. A true
        /// showRiskTips result stops the click, and so does investAcctStat "2" whichever button is
        /// pressed. Confirming that prompt closes small windows, shows and activates the shell's
        /// main window, and opens the agreement page.
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            //点击“买入”按钮，只有当交易产品合约是买入合约时，才判定风险提示；当交易产品合约是卖出合约时不判定风险提示
            if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
            {
                if (!GlobalValues.RiskStatus.Equals("0"))
                {
                    //是否已经响应: 0:已响应; 1:未响应。
                    if (ViewModel.showRiskTips("1"))
                    {
                        return;
                    }
                }
                //电子签名尚未签署
                if (AcctMetalValues.investAcctStat == "2")
                {
                    CTSMessageBoxResult result = CTSMessageBox.Show("", AcctMetalValues.SignAgreementTips, "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
                    {
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        //获取窗体
                        var uiWindow = shellModuleService.GetMainWindow();
                        shellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(uiWindow).Handle);
                        shellModuleService.OpenWebBrowser(AcctMetalValues.SignAgreementPage);
                    }
                    return;
                }
            }
            Trade(true);
        }

        /// <summary>
        /// 卖出SendBuy
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            //点击“卖出”按钮，只有当交易产品合约是卖出合约时，才判定风险提示；当交易产品合约是买入合约时不判定风险提示
            if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
            {
                if (!GlobalValues.RiskStatus.Equals("0"))
                {
                    //是否已经响应: 0:已响应; 1:未响应。
                    if (ViewModel.showRiskTips("1"))
                    {
                        return;
                    }
                }
                //电子签名尚未签署
                if (AcctMetalValues.investAcctStat == "2")
                {
                    CTSMessageBoxResult result = CTSMessageBox.Show("", AcctMetalValues.SignAgreementTips, "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
                    {
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        //获取窗体
                        var uiWindow = shellModuleService.GetMainWindow();
                        shellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(uiWindow).Handle);
                        shellModuleService.OpenWebBrowser(AcctMetalValues.SignAgreementPage);
                    }
                    return;
                }
            }
            // Mirrors btnBuy_Click with the directions swapped: the checks apply only for
            // AcctMetalSendBuy, and the trade is placed with isBuy false.
            Trade(false);
        }

        /// <summary>
        /// Copies the tile's product, amount, direction and cash sign into the view model, then
        /// runs OnTrade. A missing product, or one with no cashSigns, shows an error and nothing is
        /// sent.
        /// </summary>
        private void Trade(bool isBuy)
        {
            #region ...

            if (ViewModel != null)
            {
                // A watermarked box holds placeholder text, so it is blanked first and
                // Trade_TransAmt receives an empty string.
                if (this.txtTransAmt.IsWatermarked)
                {
                    txtTransAmt.Text = "";
                }

                AcctMetalTradeProduct tmpProduct = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
                if (tmpProduct == null)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                }
                else if (string.IsNullOrEmpty(tmpProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                {
                    // TradeType is true on this path and in the maximum-amount handlers, and false
                    // for stay orders.
                    ViewModel.TradeType = true;
                    ViewModel.Trade_SelectedProduct = tmpProduct;
                    ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                    ViewModel.Trade_Orientation = isBuy;
                    ViewModel.Trade_CashSign = this.m_Quote.CashSign;
                    // The flag brackets OnTrade so that the PropertyChanged handler treats
                    // Trade_TransAmt, Trade_TransAmtFocus and Trade_IsSuccess notifications raised
                    // during the call as this tile's trade.
                    m_IsRealTimeTrading = true;
                    ViewModel.OnTrade();
                    m_IsRealTimeTrading = false;

                    // A collapsed Trade_IsTradeShow after the trade marks the quote as outside
                    // trading time.
                    if (ViewModel != null)
                    {
                        if (ViewModel.Trade_IsTradeShow == Visibility.Collapsed)
                        {
                            this.m_Quote.IsUnTradeTime = true;
                        }
                    }
                }
            }

            #endregion
        }

        #endregion

        #region 挂单交易

        /// <summary>
        /// Unlike buy and sell, the risk and signing checks run for either product direction. If
        /// neither stops it, the tile's product, amount and cash sign go into the view model with
        /// TradeType false, the first stay type and time are preselected, and a modal
        /// CTSEjectWindow hosting TradeControl_StayTradeControl is shown.
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalValues.RiskStatus.Equals("0"))
            {
                //是否已经响应: 0:已响应; 1:未响应。
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }
            //电子签名尚未签署
            if (AcctMetalValues.investAcctStat == "2")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctMetalValues.SignAgreementTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    //获取窗体
                    var uiWindow = shellModuleService.GetMainWindow();
                    shellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(uiWindow).Handle);
                    shellModuleService.OpenWebBrowser(AcctMetalValues.SignAgreementPage);
                }
            }
            else
            {
                // Set before the product lookup, so the handler's confirm branch is armed for this
                // tile while the dialog is open.
                m_IsStayTrading = true;
                AcctMetalTradeProduct tmpProduct = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
                if (tmpProduct == null)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                }
                else
                {
                    ViewModel.TradeType = false;
                    ViewModel.Trade_SelectedProduct = tmpProduct;
                    double dec;
                    // Only an amount that parses as a double is passed on, trimmed. For example, "
                    // 12.5 " becomes "12.5", while "abc" or an empty box gives an empty
                    // Trade_TransAmt.
                    if (!double.TryParse((txtTransAmt.Text).Trim(), out dec))
                        ViewModel.Trade_TransAmt = string.Empty;
                    else

                        ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                    ViewModel.Trade_CashSign = this.m_Quote.CashSign;

                    //默认选择第一个,库存状态等
                    if (ViewModel.StayTrade_StayType != null)
                    {
                        // A null or empty list leaves whatever stay type or stay time was selected
                        // before.
                        if (ViewModel.StayTrade_StayType.Count > 0)
                        {
                            ViewModel.StayTrade_SelectedStayType = ViewModel.StayTrade_StayType[0];
                        }
                    }
                    if (ViewModel.StayTrade_StayTime != null)
                    {
                        if (ViewModel.StayTrade_StayTime.Count > 0)
                        {
                            ViewModel.StayTrade_SelectedStayTime = ViewModel.StayTrade_StayTime[0];
                        }
                    }

                    m_TradeWindow = new CTSEjectWindow()
                    {
                        Title = "挂单交易",
                        DataContext = ViewModel,
                        IsShowCloseButton = Visibility.Visible,
                    };
                    // On close, the dialog drops its content and DataContext, so the closed window
                    // no longer refers to the stay control or the view model.
                    m_TradeWindow.CloseEvent += () =>
                    {
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                    };
                    TradeControl_StayTradeControl tc = new TradeControl_StayTradeControl(true);
                    m_TradeWindow.ContentPresenter.Content = tc;
                    // ShowDialog blocks until the dialog closes, either through its close button
                    // or from the StayTrade_IsConfirmClick branch of the PropertyChanged handler.
                    m_TradeWindow.ShowDialog();
                }
            }
        }
        #endregion

        #region 右键最大金额
        /// <summary>
        /// Direction comes from the tile's product: AcctMetalBuySend asks for the buy maximum, otherwise the
        /// sell maximum. A null product from the lookup shows an error message.
        /// </summary>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            // Here the risk and signing checks run for both directions, and either check stopping
            // the click leaves the amount box untouched.
            if (!GlobalValues.RiskStatus.Equals("0"))
            {
                //是否已经响应: 0:已响应; 1:未响应。
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }
            //电子签名尚未签署
            if (AcctMetalValues.investAcctStat == "2")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctMetalValues.SignAgreementTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    //获取窗体
                    var uiWindow = shellModuleService.GetMainWindow();
                    shellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(uiWindow).Handle);
                    shellModuleService.OpenWebBrowser(AcctMetalValues.SignAgreementPage);
                }
            }
            else
            {
                if (ViewModel != null)
                {
                    AcctMetalTradeProduct tmpProduct = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
                    if (tmpProduct == null)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                    }
                    else if (string.IsNullOrEmpty(tmpProduct.cashSigns))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                    }
                    else
                    {
                        // The product and cash sign are set before OnTradeMaxAmt so the query runs
                        // for this tile. The box is focused first and then filled with
                        // Trade_MaxTradeAmt.
                        ViewModel.Trade_SelectedProduct = tmpProduct;
                        ViewModel.Trade_CashSign = this.m_Quote.CashSign;

                        if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
                        {
                            ViewModel.Trade_Orientation = true;
                        }
                        else
                        {
                            ViewModel.Trade_Orientation = false;
                        }
                        ViewModel.TradeType = true;
                        txtTransAmt.Focus();
                        ViewModel.OnTradeMaxAmt("");

                        // For AcctMetalSendBuy the tile adopts whatever cash sign the view model
                        // holds after the query; for AcctMetalBuySend it keeps its own.
                        if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
                        {
                            this.m_Quote.CashSign = ViewModel.Trade_CashSign;
                        }
                        txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
                    }
                }
            }

        }
        /// <summary>
        /// Runs the same lookup and query as tbTradeMaxBuyAmt_Click, but without the risk and
        /// signing checks and with the direction inverted: AcctMetalSendBuy sets Trade_Orientation
        /// true, and anything else sets it false. The cash sign is not copied back afterwards.
        /// </summary>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                AcctMetalTradeProduct tmpProduct = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
                if (tmpProduct == null)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                }
                else if (string.IsNullOrEmpty(tmpProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                {
                    ViewModel.Trade_SelectedProduct = tmpProduct;
                    ViewModel.Trade_CashSign = this.m_Quote.CashSign;

                    if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
                    {
                        ViewModel.Trade_Orientation = true;
                    }
                    else
                    {
                        ViewModel.Trade_Orientation = false;
                    }
                    ViewModel.TradeType = true;
                    txtTransAmt.Focus();
                    ViewModel.OnTradeMaxAmt("");
                    txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
                }
            }
        }
        #endregion

        #region 下一合约
        /// <summary>
        /// Keeps ViewModel.PicInputField holding the productIDs of tiles with a real amount
        /// entered. The ID is removed when the box is empty, the quote's TransAmt is empty or the
        /// watermark shows, and it is added otherwise. The Contains checks mean this handler never
        /// adds an ID twice.
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.m_Quote != null)
            {
                string strProductID = m_Quote.productID;
                if (ViewModel != null)
                {
                    if (string.IsNullOrEmpty(txtTransAmt.Text) ||
                        string.IsNullOrEmpty(m_Quote.TransAmt)
                        || this.txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(strProductID))
                        {
                            ViewModel.PicInputField.Remove(strProductID);
                        }
                    }
                    else
                    {

                        if (!ViewModel.PicInputField.Contains(strProductID))
                        {
                            ViewModel.PicInputField.Add(strProductID);
                        }
                    }
                }
            }
        }
        #endregion

        #region 报价图块加焦点关联合约代码列表和购买款类型
        /// <summary>
        /// Focusing anywhere in the tile makes its product the view model's Trade_SelectedProduct.
        /// An unresolved ID changes nothing.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            AcctMetalTradeProduct product = ViewModel.GetAcctMetalProductFromID(this.m_Quote.productID);
            if (product != null)
            {
                //触发图块关联
                ViewModel.Trade_SelectedProduct = product;
            }
        }
        #endregion

        #region 合约代码
        /// <summary>
        /// Reset runs first, so the cash sign, amount and lock are cleared on the quote being left.
        /// Then the view model's selection changes, m_Quote and DataContext switch to the chosen
        /// product's quote, and its trading-time flag is recomputed.
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctMetalTradeProduct)cbTradeProduct.SelectedItem;
                m_Quote = ViewModel.GetAcctMetalQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime, "1");
                this.DataContext = this.m_Quote;
            }
            cbTradeProduct.ToolTip = ((AcctMetalTradeProduct)cbTradeProduct.SelectedItem).productName;
            // Keeps the other combo box on the same product. Its handler then runs once and sets
            // this box to the item it already holds; WPF does not report that as a selection
            // change, so the exchange stops there.
            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;
        }

        /// <summary>
        /// Mirror of cbTradeProduct_SelectionChanged, driven from the other combo box, ending by
        /// syncing cbTradeProduct to the same item.
        /// </summary>
        private void cbTradeProductUnTradeTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctMetalTradeProduct)cbTradeProductUnTradeTime.SelectedItem;
                m_Quote = ViewModel.GetAcctMetalQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime, "1");
                this.DataContext = this.m_Quote;
            }
            cbTradeProductUnTradeTime.ToolTip = ((AcctMetalTradeProduct)cbTradeProductUnTradeTime.SelectedItem).productName;
            cbTradeProduct.SelectedItem = cbTradeProductUnTradeTime.SelectedItem;
        }
        #endregion
    }
}
