/*
 * Drives one quote tile, either in a normal form that takes its Quote from DataContext when
 * loaded, or in a mini form that is handed the Quote and lets the user switch products through two
 * linked combo boxes. The tile holds no trading logic of its own: clicks write the tile's product,
 * amount and direction into the view model resolved for the quote's product, then call that view
 * model's methods such as OnTrade, OnTradeMaxAmt and OnQueryLimit. Results come back through the
 * view model's PropertyChanged events, which the tile subscribes to on Loaded and drops on
 * Unloaded. The tile filters those events by product ID and by flags that are set only while its
 * own trade or pending-trade dialog is active. Most trade actions are first gated by a risk-tip
 * check and, when the open-account flag is set, by a prompt that can send the user to the
 * account-opening page instead.
 */
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.AcctFX.Views.Services;
using CustomerTradingSystem.AcctFX.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// PicQuoteControl_Item.xaml 的交互逻辑
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// The quote this tile shows and trades. Its proID is the key for every product lookup, and
        /// its CurrentProduct decides which view model ViewModel returns. A combo box selection in
        /// the mini form replaces it with another quote.
        /// </summary>
        private Quote m_Quote;
        /// <summary>
        /// 是否是连续交易标志
        /// </summary>
        private bool m_IsStayTrading = false;
        /// <summary>
        /// 是否是及时交易标志
        /// </summary>
        private bool m_IsRealTimeTrading = false;
        /// <summary>
        /// 挂单交易输入框
        /// </summary>
        private CTSEjectWindow m_TradeWindow = null;
        /// <summary>
        /// 是否为迷你版本
        /// </summary>
        private bool m_IsSmallCall = false;
        /// <summary>
        /// 模块服务
        /// </summary>
        private IModuleService m_transShellModuleService;
        /// <summary>
        /// 是否为产品：个人外汇买卖
        /// </summary>
        private bool m_IsPC = false;
        /// <summary>
        /// Resolved again on every access from the current quote's product. It is null while
        /// m_Quote is null, or when the product is neither AcctFXBuySend nor AcctFXDouble, so the same
        /// tile can talk to different view models after a product switch.
        /// </summary>
        private ViewModels.ViewModels.AcctFXViewModel ViewModel
        {
            get
            {
                if (m_Quote != null)
                {
                    if (m_Quote.CurrentProduct == Products.AcctFXBuySend)
                    {
                        // Both products are served by the same module service found under the
                        // ACCTFX name; only the view model property read from it differs.
                        return ((AcctFXModuleService)ModuleManager.ModuleDic[ModuleName.ACCTFX.ToString()]).AcctFXBuySendViewModel;
                    }
                    else if (m_Quote.CurrentProduct == Products.AcctFXDouble)
                    {
                        return ((AcctFXModuleService)ModuleManager.ModuleDic[ModuleName.ACCTFX.ToString()]).AcctFXDoubleViewModel;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Constructor for the normal tile: m_Quote stays null and m_IsSmallCall stays false until
        /// Loaded reads the quote from DataContext.
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(PicQuoteControl_Item_Loaded);
            Unloaded += new RoutedEventHandler(PicQuoteControl_Item_Unloaded);
        }

        /// <summary>
        /// Undoes the wiring done in Loaded. ViewModel is resolved again here from the quote's
        /// current product, and a newly built delegate detaches the earlier one because delegates
        /// with the same target and method compare equal.
        /// </summary>
        void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged -= new PropertyChangedEventHandler(AcctFXViewModel_PropertyChanged);
            }
            if (m_transShellModuleService != null)
            {
                m_transShellModuleService = null;
            }
            gdFull.MouseLeftButtonUp -= new MouseButtonEventHandler(gdFull_Click);
            cbTradeProduct.SelectionChanged -= new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
            cbTradeProductUnTradeTime.SelectionChanged -= new SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);
            // Clearing DataContext detaches the tile's bindings from the quote.
            this.DataContext = null;
        }

        /// <summary>
        /// 迷你mini版本的构造函数
        /// </summary>
        public PicQuoteControl_Item(Quote quote)
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(PicQuoteControl_Item_Loaded);
            Unloaded += new RoutedEventHandler(PicQuoteControl_Item_Unloaded);
            // The mini tile receives its quote and sets DataContext itself; m_IsSmallCall then
            // makes Loaded fill the product combo boxes instead of reading DataContext.
            m_Quote = quote;
            this.DataContext = quote;
            m_IsSmallCall = true;
        }

        private void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            // Normal tiles must take m_Quote from DataContext first, because ViewModel resolves to
            // null while m_Quote is null, and every step below depends on it.
            if (!m_IsSmallCall)
            {
                m_Quote = this.DataContext as Quote;
                tbProductName.ToolTip = "点击可拖动改变图块顺序";
            }
            else
            {
                if (this.ViewModel != null)
                {
                    // Both combo boxes share the view model's product list and start on its
                    // selected product; each tooltip shows the name of the item selected in
                    // cbTradeProduct.
                    cbTradeProduct.ItemsSource = this.ViewModel.TradeProducts;
                    cbTradeProduct.SelectedItem = this.ViewModel.Trade_SelectedProduct;
                    cbTradeProduct.ToolTip = ((AcctFXTradeProduct)cbTradeProduct.SelectedItem).productName;

                    cbTradeProductUnTradeTime.ItemsSource = this.ViewModel.TradeProducts;
                    cbTradeProductUnTradeTime.SelectedItem = this.ViewModel.Trade_SelectedProduct;
                    cbTradeProductUnTradeTime.ToolTip = ((AcctFXTradeProduct)cbTradeProduct.SelectedItem).productName;
                }
                // The selection handlers are attached only after the initial SelectedItem
                // assignments, so filling the lists does not trigger Reset and the product switch.
                cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);

                cbTradeProductUnTradeTime.SelectionChanged += new SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);
            }

            //监听ViewModel属性的变化
            if (this.ViewModel != null)
            {
                // Each loaded tile subscribes to the view model of its quote's product, so all
                // tiles of that product hear the same notifications and must filter them in
                // AcctFXViewModel_PropertyChanged.
                this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(AcctFXViewModel_PropertyChanged);
            }

            //加载模块服务
            m_transShellModuleService = (IModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            //控制是否是休市中
            gdFull.MouseLeftButtonUp += new MouseButtonEventHandler(gdFull_Click);
            // The quote is marked closed when the view model's trade-time check fails for its
            // TradeTime.
            m_Quote.IsUnTradeTime = !this.ViewModel.CheckTradeTime(m_Quote.TradeTime);
            //如果客户端判断为休市，再到上线表判断一次，因为当上线表的休市时间为全时段，客户端并不能判断
            if (m_Quote.IsUnTradeTime)
            {
                AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
                int spc_time_falg = 0;
                // A spc_time_flag that parses to 1 overrides the closed state; a missing or
                // non-numeric flag leaves spc_time_falg at 0, so the quote stays closed.
                int.TryParse(product.spc_time_flag, out spc_time_falg);
                if (spc_time_falg == 1)
                {
                    m_Quote.IsUnTradeTime = false;
                }
            }

            // With the limit switch at "001", a mini tile whose quote has QueryLimitEnable false
            // starts with the refresh button disabled, and every other tile starts enabled; any
            // other switch value leaves IsEnabled untouched here.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                if (m_IsSmallCall && !m_Quote.QueryLimitEnable)
                {
                    btnQueryLimit.IsEnabled = false;
                }
                else
                {
                    btnQueryLimit.IsEnabled = true;
                }
            }

            // Runs after the button state is settled, because it picks the tooltip from
            // btnQueryLimit.IsEnabled.
            queryLimitToolTipControl();

        }

        /// <summary>
        /// 信息显示框点击鼠标左键响应事件
        /// </summary>
        private void gdFull_Click(object sender, RoutedEventArgs e)
        {
            //将点击的产品设为当前交易产品
            AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
            // A proID with no matching product leaves the view model's selection unchanged.
            if (product != null)
            {
                this.ViewModel.Trade_SelectedProduct = product;
            }
        }

        /// <summary>
        /// 监听操作动作，若成功下单则清空界面数据字段，页面布局重置为初始化状态并将产品交易品种设置为默认
        /// 若为使用后台键盘为交易金额赋值则做相应处理
        /// </summary>
        void AcctFXViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Narrows the shared view model's notifications to the ones meant for this tile. It
            // checks the product ID, the m_IsPC mark, or m_IsRealTimeTrading and m_IsStayTrading,
            // which are set only while this tile's own trade or pending-trade dialog is active.
            if (this.ViewModel != null)
            {
                // A reset clears this tile's amount only when the view model's Trade_TransAmt is
                // the empty string; this check runs whatever the PriceMode.
                if (e.PropertyName == "Trade_Reset")
                {
                    if (this.ViewModel.Trade_TransAmt == "")
                    {
                        m_Quote.TransAmt = "";
                        txtTransAmt.Text = "";
                        txtTransAmt.ShowWatermark();
                    }
                }

                // Everything below runs only while PriceMode is "1".
                if (ViewModel.PriceMode == "1")
                {
                    if (e.PropertyName == "Account_Pro_IsPC")
                    {
                        // When Account_Pro_IsPC turns false, the mark is dropped so no later
                        // amount is copied into this tile.
                        if (!ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                    }
                    if (e.PropertyName == "Trade_SelectedProduct")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            // m_IsPC marks the tile whose product was last selected. Later
                            // Trade_TransAmt changes are copied only into a tile carrying that
                            // mark.
                            if (ViewModel.Trade_SelectedProduct.productID == m_Quote.proID)
                            {
                                this.Focus();
                                m_IsPC = true;
                            }
                            else
                            {
                                m_IsPC = false;
                            }
                        }
                        // In quick trade the tile of the selected product takes focus, without
                        // setting the m_IsPC mark.
                        if (ViewModel.IsQuickTrade)
                        {
                            if (ViewModel.Trade_SelectedProduct.productID == m_Quote.proID)
                            {
                                this.Focus();
                            }
                        }
                    }
                    if (e.PropertyName == "Trade_TransAmt")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            if (m_IsPC)
                            {
                                // The amount goes into both the quote and the box, and the box on
                                // the marked tile takes focus.
                                m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                                txtTransAmt.Text = ViewModel.Trade_TransAmt;
                                txtTransAmt.Focus();
                            }
                        }
                    }

                    // m_IsRealTimeTrading is true only while Trade waits on ViewModel.OnTrade.
                    // These three reactions therefore apply only to notifications raised during
                    // that call, and other tiles sharing the view model ignore them.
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
                        if (e.PropertyName == "Trade_IsSuccess")
                        {
                            // A successful order clears the amount and unlocks the quote through
                            // Reset.
                            if (ViewModel.Trade_IsSuccess)
                            {
                                this.Reset();
                            }
                        }
                    }
                    //处理连续交易界面的反馈信息
                    else if (m_IsStayTrading)
                    {
                        // The confirm click in the pending-trade dialog closes it. Clearing
                        // m_IsStayTrading first stops later confirm notifications from reaching
                        // this tile, and the content and DataContext are cleared before Close, the
                        // same clean-up as the CloseEvent handler set in btnStayTrade_Click.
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

        #region 双开屏幕联动设置
        /// <summary>
        /// 双开锁定 选中
        /// </summary>
        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // While the lock box is checked the overlay is shown over the tile; unchecking
            // collapses it again.
            grdOverlay.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 双开锁定 取消
        /// </summary>
        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            grdOverlay.Visibility = Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// 重置页面布局为初始状态
        /// </summary>
        private void Reset()
        {
            // Runs after a successful order and before either combo box switches product. During a
            // switch it acts on the old quote, so the previous product's amount and lock do not
            // carry over.
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }

        /// <summary>
        /// 买入按钮点击响应事件
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // Unless the risk status is "0", showRiskTips("1") runs first and a true result
            // cancels the click; the pending-trade and max-buy handlers use the same gate.
            if (!GlobalValues.AcctFXRiskStatus.Equals("0"))
            {
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }

            // The account-opening prompt blocks only the buy side of AcctFXBuySend (and the sell side
            // of AcctFXDouble below). Either answer abandons the trade; OK first closes small
            // windows, shows and raises the main window, then opens the account-opening page.
            if (ViewModel.CurrentProduct == Products.AcctFXBuySend && AcctFXValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctFXValues.OpenAcctFlagTips, "确定", "取消");
                switch (result)
                {
                    case CTSMessageBoxResult.OK:
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        Window shell = m_transShellModuleService.GetMainWindow();
                        m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(shell).Handle);
                        m_transShellModuleService.OpenWebBrowser(AcctFXValues.OpenAcctFlagPath);
                        break;
                }
                return;
            }
            // Reached only when the account prompt does not apply; true marks a buy.
            Trade(true);
        }

        /// <summary>
        /// 卖出按钮点击响应事件
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalValues.AcctFXRiskStatus.Equals("0"))
            {
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }

            if (ViewModel.CurrentProduct == Products.AcctFXDouble && AcctFXValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctFXValues.OpenAcctFlagTips, "确定", "取消");
                switch (result)
                {
                    case CTSMessageBoxResult.OK:
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        Window shell = m_transShellModuleService.GetMainWindow();
                        m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(shell).Handle);
                        m_transShellModuleService.OpenWebBrowser(AcctFXValues.OpenAcctFlagPath);
                        break;
                }
                return;
            }
            // false marks a sell.
            Trade(false);
        }

        /// <summary>
        /// 交易
        /// </summary>
        /// <param name="isBuy">true：买入；false：卖出</param>
        private void Trade(bool isBuy)
        {
            // Copies this tile's product, amount and direction into the view model shared with
            // other tiles of the product, then calls OnTrade. A proID with no product shows an
            // error and stops before anything is written.
            if (this.ViewModel != null)
            {
                // The text of a watermarked box is cleared so the watermark is not taken as the
                // amount.
                if (txtTransAmt.IsWatermarked)
                {
                    txtTransAmt.Text = "";
                }
                AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
                if (product == null)
                {
                    CTSMessageBox.Show(AcctFXTipMessages.Trade_Error1);
                    return;
                }

                // TradeType is true here and in the max-amount handlers, and false in the
                // pending-trade handler.
                ViewModel.TradeType = true;
                ViewModel.Trade_SelectedProduct = product;
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                ViewModel.Trade_Orientation = isBuy;
                // The flag brackets OnTrade so that AcctFXViewModel_PropertyChanged treats
                // Trade_TransAmt, Trade_TransAmtFocus and Trade_IsSuccess notifications raised
                // during the call as belonging to this tile.
                m_IsRealTimeTrading = true;
                ViewModel.OnTrade();
                m_IsRealTimeTrading = false;
            }
        }

        /// <summary>
        /// 连续交易 界面显示
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalValues.AcctFXRiskStatus.Equals("0"))
            {
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }

            #region 开户状态
            // Unlike buy and sell, the account prompt here applies whichever product the tile
            // shows.
            if (AcctFXValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctFXValues.OpenAcctFlagTips, "确定", "取消");
                switch (result)
                {
                    case CTSMessageBoxResult.OK:
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        Window shell = m_transShellModuleService.GetMainWindow();
                        m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(shell).Handle);
                        m_transShellModuleService.OpenWebBrowser(AcctFXValues.OpenAcctFlagPath);
                        break;
                }
                return;
            }
            #endregion

            // Set before the dialog opens so the StayTrade_IsConfirmClick notification can find
            // and close it.
            m_IsStayTrading = true;

            AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
            if (product == null)
            {
                CTSMessageBox.Show(AcctFXTipMessages.Trade_Error1);
                return;
            }

            ViewModel.TradeType = false;
            ViewModel.Trade_SelectedProduct = product;

            double result1 = 0;
            // Only an amount that parses as a double is carried into the dialog; for example 1000
            // passes, while abc leaves Trade_TransAmt empty.
            if (!double.TryParse(txtTransAmt.Text.Trim(), out result1))
            {
                ViewModel.Trade_TransAmt = string.Empty;
            }
            else
            {
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
            }
            // Both dialog choices reset to their first entries each time the dialog opens; a null
            // or empty list leaves the earlier selection.
            if (ViewModel.StayTrade_StayType != null && ViewModel.StayTrade_StayType.Count > 0)
            {
                ViewModel.StayTrade_SelectedStayType = ViewModel.StayTrade_StayType[0];
            }
            if (ViewModel.StayTrade_StayTime != null && ViewModel.StayTrade_StayTime.Count > 0)
            {
                ViewModel.StayTrade_SelectedStayTime = ViewModel.StayTrade_StayTime[0];
            }

            //初始化交易窗口设置相应属性
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "挂单交易";
            m_TradeWindow.DataContext = ViewModel;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;
            // Closing by the close button clears the content and DataContext, the same clean-up
            // the confirm notification performs before closing.
            m_TradeWindow.CloseEvent += () =>
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
            };
            TradeControl_StayTradeControl stayTradeControl = new TradeControl_StayTradeControl(true);
            m_TradeWindow.ContentPresenter.Content = stayTradeControl;
            // ShowDialog blocks this handler until the dialog closes.
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 最大可买入交易数量 点击响应事件
        /// </summary>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalValues.AcctFXRiskStatus.Equals("0"))
            {
                if (ViewModel.showRiskTips("1"))
                {
                    return;
                }
            }
            
            #region 开户状态
            if (AcctFXValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctFXValues.OpenAcctFlagTips, "确定", "取消");
                switch (result)
                {
                    case CTSMessageBoxResult.OK:
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        Window shell = m_transShellModuleService.GetMainWindow();
                        m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(shell).Handle);
                        m_transShellModuleService.OpenWebBrowser(AcctFXValues.OpenAcctFlagPath);
                        break;
                }
                return;
            }
            #endregion
            if (this.ViewModel != null)
            {
                AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
                this.ViewModel.Trade_SelectedProduct = product;
                //买入方向
                if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
                {
                    ViewModel.Trade_Orientation = true;
                }
                else
                {
                    ViewModel.Trade_Orientation = false;
                }
                ViewModel.TradeType = true;
                // The box is focused before the query, and afterwards takes whatever
                // Trade_MaxTradeAmt holds once OnTradeMaxAmt returns.
                txtTransAmt.Focus();
                ViewModel.OnTradeMaxAmt();
                txtTransAmt.Text = this.ViewModel.Trade_MaxTradeAmt;
            }
        }

        /// <summary>
        /// 最大可卖出交易数量点击响应事件
        /// </summary>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the max-buy handler with orientation reversed: false for AcctFXBuySend, true
            // for AcctFXDouble.
            if (this.ViewModel != null)
            {
                AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
                this.ViewModel.Trade_SelectedProduct = product;
                //卖出方向
                if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
                {
                    ViewModel.Trade_Orientation = false;
                }
                else
                {
                    ViewModel.Trade_Orientation = true;
                }
                ViewModel.TradeType = true;
                txtTransAmt.Focus();
                ViewModel.OnTradeMaxAmt();
                txtTransAmt.Text = this.ViewModel.Trade_MaxTradeAmt;
            }
        }

        /// <summary>
        /// 交易金额改变事件处理
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Nothing is recorded until the quote and its view model are known.
            if (m_Quote != null)
            {
                string proId = m_Quote.proID;
                if (this.ViewModel != null)
                {
                    #region 产品输入统计
                    // Keeps PicInputField listing the proID of each tile with real input. The ID
                    // is removed when the box text or the quote's TransAmt is empty, or the box is
                    // watermarked, and added otherwise; Contains keeps each ID in the list at most
                    // once.
                    if (string.IsNullOrEmpty(txtTransAmt.Text) || string.IsNullOrEmpty(m_Quote.TransAmt) || txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(proId))
                        {
                            ViewModel.PicInputField.Remove(proId);
                        }
                    }
                    else
                    {
                        if (!ViewModel.PicInputField.Contains(proId))
                        {
                            ViewModel.PicInputField.Add(proId);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 获取焦点响应客户交互
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus anywhere in the tile makes its product the selected product, provided the
            // proID is found.
            AcctFXTradeProduct product = this.ViewModel.GetAcctFXProductFromID(m_Quote.proID);
            if (product != null)
            {
                this.ViewModel.Trade_SelectedProduct = product;
            }
        }

        /// <summary>
        /// ComboBox选择项发生改变时响应客户交互
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset runs on the old quote before m_Quote is replaced. The new quote is fetched by
            // the selected product ID, its closed state is recomputed from the trade-time check
            // alone, and DataContext is swapped so the tile rebinds to it. Setting the other box
            // last keeps the pair in step; when that box's handler sets this box back, the item is
            // already selected, so no further selection event follows.
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctFXTradeProduct)cbTradeProduct.SelectedItem;
                m_Quote = ViewModel.GetAcctFXQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
                btnQueryLimit.IsEnabled = true;
                queryLimitToolTipControl();
            }
            cbTradeProduct.ToolTip = ((AcctFXTradeProduct)cbTradeProduct.SelectedItem).productName;
            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;
        }

        /// <summary>
        /// ComboBox选择项发生改变时响应客户交互
        /// </summary>
        private void cbTradeProductUnTradeTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Twin of cbTradeProduct_SelectionChanged for the other combo box; it does not
            // re-enable the limit button or refresh the limit tooltip.
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (AcctFXTradeProduct)cbTradeProductUnTradeTime.SelectedItem;
                m_Quote = ViewModel.GetAcctFXQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
            }
            cbTradeProductUnTradeTime.ToolTip = ((AcctFXTradeProduct)cbTradeProductUnTradeTime.SelectedItem).productName;
            cbTradeProduct.SelectedItem = cbTradeProductUnTradeTime.SelectedItem;
        }
        /// <summary>
        /// 初始化 是否显示 限额span
        /// </summary>
        private void queryLimitToolTipControl() {
            // A switch other than "001" collapses the limit row: gdFull drops to height 170, Row1
            // sizes to its content, and no tooltip is set.
            if (AcctFXValues.QueryLimitSwitch == "001")
            {
                gridQueryLimit.Visibility = Visibility.Visible;
            }
            else
            {
                gdFull.Height = 170;
                Row1.Height = new GridLength(0, GridUnitType.Auto);
                return;
            }
            // An enabled refresh button gets the general limit explanation; a disabled one shows
            // the last query result kept on the quote.
            if (btnQueryLimit.IsEnabled)
            {
                gridQueryLimit.ToolTip = "我行对所有客户买卖账户外汇的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
            }
            else
            {
                gridQueryLimit.ToolTip = m_Quote.QueryLimitHistory;
            }
        }
        /// <summary>
        /// 点击刷新限额 
        /// </summary>
        private void btnQueryLimit_Click(object sender, RoutedEventArgs e)
        {
            // The button disables itself for this tile. A normal tile also clears QueryLimitEnable
            // on the quote, so a mini tile built on a quote carrying that cleared flag starts with
            // its button disabled in Loaded.
            btnQueryLimit.IsEnabled = false;
            if (!m_IsSmallCall)
            {
                m_Quote.QueryLimitEnable = false;
            }
            decimal v_result;
            // A parsable result selects one of four messages by threshold: 1000000 or more, 900000
            // or more, 800000 or more, or anything lower; for example 850000 picks the third. An
            // unparsable result leaves the message and tooltip unchanged.
            if (decimal.TryParse(ViewModel.OnQueryLimit(), out v_result))
            {
                if (v_result >= 1000000)
                {
                    m_Quote.QueryLimitHistory = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                }
                else if (v_result >= 900000)
                {
                    m_Quote.QueryLimitHistory = "目前可用额度紧张，您的交易申请可能无法受理。";
                }
                else if (v_result >= 800000)
                {
                    m_Quote.QueryLimitHistory = "目前可用额度有限，请您注意。";
                }
                else
                {
                    m_Quote.QueryLimitHistory = "可用额度充足";
                }
                gridQueryLimit.ToolTip = m_Quote.QueryLimitHistory;
            }
        }

    }
}
