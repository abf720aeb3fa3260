/*
 * Backs one quote tile that shows a currency pair's price and lets the user trade from it. It
 * works in two modes: a large mode where the host supplies the Quote as DataContext, and a small
 * mode where the Quote comes through the constructor and two combo boxes let the user swap the
 * tile to another product. Each handler copies the tile's currency, cash sign, amount and
 * direction into the shared ForeignTwoViewModel, then calls OnTrade or OnTradeMaxAmt. The tile
 * also listens to the view model's PropertyChanged to keep pairing in step, reset after a
 * successful trade and close the pending-order dialog. Loaded attaches every handler and Unloaded
 * detaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using CustomerTradingSystem.ForeignTwo.Views.Services;
using System.Windows.Media.Animation;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// PicQuoteControl_Item.xaml 的交互逻辑 通过图来显示行情业务
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// Quote shown by the tile and read by every trade handler. It is taken from DataContext on
        /// Loaded in large mode, set by the constructor in small mode, and replaced when a product
        /// combo box changes.
        /// </summary>
        private Quote m_Quote;
        /// <summary>
        /// Set when the pending-order dialog is opened, and cleared when the view model raises
        /// StayTrade_IsConfirmClick and the dialog is closed.
        /// </summary>
        private bool m_IsStayTrading = false;
        /// <summary>
        /// True only while ViewModel.OnTrade runs from this tile, so notifications arriving during
        /// that call are routed to the real-time branch of the PropertyChanged handler.
        /// </summary>
        private bool m_IsRealTimeTrading = false;
        /// <summary>
        /// Pending-order dialog, kept so the PropertyChanged handler can close it after the user
        /// confirms.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// True only when the Quote constructor was used; it selects the Loaded branch that fills
        /// the product combo boxes.
        /// </summary>
        private bool m_IsSmallCall = false;
        /// <summary>
        /// Fetched on Loaded and dropped on Unloaded; used to open the web page and to reach the
        /// main window.
        /// </summary>
        private IModuleService shellModuleService = null;
        /// <summary>
        /// Marks this tile as the paired one: it is set when pairing is on and the selected
        /// currency matches this tile's, and it lets the tile mirror the view model's cash sign and
        /// amount.
        /// </summary>
        bool m_IsPC = false;
        #region 初始化
        /// <summary>
        /// 大交易的调用
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();

            // Subscriptions made here are paired with removals in the Unloaded handler, so a
            // control that loads again does not end up with doubled handlers.
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
        }

        private void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            // ViewModel depends on m_Quote and may be null, so detaching is guarded.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ForeignTwoViewModel_PropertyChanged;
            }
            tbCashSign.MouseLeftButtonUp -= tbCashSign_Click;
            gdFull.MouseLeftButtonUp -= gdFull_Click;
            cbTradeProduct.SelectionChanged -= cbTradeProduct_SelectionChanged;
            cbTradeProductUnTradeTime.SelectionChanged -= cbTradeProductUnTradeTime_SelectionChanged;
            if (shellModuleService != null)
            {
                shellModuleService = null;
            }
            // Dropping the DataContext releases the bindings to the quote; the m_Quote field
            // itself is left as is.
            this.DataContext = null;
        }

        public PicQuoteControl_Item(Quote quote)
        {
            InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            m_Quote = quote;
            this.DataContext = quote;
            // This flag sends Loaded into the small-mode branch that fills and wires the combo
            // boxes.
            m_IsSmallCall = true;
        }

        private void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            if (!m_IsSmallCall)//大交易的调用
            {
                // In large mode the host has set the DataContext, and the tile's quote is read
                // from it here.
                m_Quote = this.DataContext as Quote;
                tbProductName.ToolTip = "点击可拖动改变图块顺序";
            }
            else//小交易的调用
            {
                if (ViewModel != null)
                {
                    // The quotes are copied into a plain list, so the combo boxes get a snapshot.
                    // Later changes to QuotesForPic do not appear in them.
                    List<Quote> quotes = new List<Quote>();
                    foreach (Quote item in ViewModel.QuotesForPic)
                    {
                        quotes.Add(item);
                    }
                    /*下拉框中放置的是所有的产品*/
                    cbTradeProduct.ItemsSource = quotes;
                    // Both combo boxes share the same list, so a SelectedItem from one is a valid
                    // item for the other; the selection handlers rely on this.
                    cbTradeProductUnTradeTime.ItemsSource = quotes;
                    /*绑定图块上面的volist和下拉列表中的当前产品*/
                    if (ViewModel.Trade_SelectedProduct != null)
                    {
                        // currs is split on '|', and only a two-part value selects a product. For
                        // "014|B" the code B is used; for "A|B" the code A is used. Any other part
                        // count leaves both boxes unselected.
                        string tradeCurrType = ViewModel.Trade_SelectedProduct.currs;
                        string[] strArr = tradeCurrType.Split(new char[] { '|' });
                        if (strArr.Length == 2)
                        {
                            ForeignTwoCurrType currType = new ForeignTwoCurrType();
                            if (strArr[0] == "014")
                            {
                                currType = ViewModel.GetTradeCurrTypeByCode(strArr[1]);
                            }
                            else
                            {
                                currType = ViewModel.GetTradeCurrTypeByCode(strArr[0]);
                            }
                            cbTradeProduct.SelectedItem = ViewModel.GetForeignTwoQuoteByID(currType);
                            cbTradeProduct.ToolTip = ((Quote)cbTradeProduct.SelectedItem).CurrPairENName;
                            // The second box mirrors the first box's selection and tooltip, so
                            // whichever box is visible shows the same product.
                            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;
                            cbTradeProductUnTradeTime.ToolTip = cbTradeProduct.ToolTip;
                        }
                    }
                }
                // The selection handlers are attached only after the initial selection above, so
                // setting SelectedItem during load does not run Reset or change the product.
                cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
                cbTradeProductUnTradeTime.SelectionChanged += cbTradeProductUnTradeTime_SelectionChanged;
            }
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += ForeignTwoViewModel_PropertyChanged;
            }
            tbCashSign.MouseLeftButtonUp += tbCashSign_Click;
            // The shell module is looked up by name in the shared module dictionary.
            shellModuleService = (IModuleService)(ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]);
            //-单击事件 交易
            gdFull.MouseLeftButtonUp += gdFull_Click;
            // The quote is flagged as outside trading time when CheckTradeTime rejects its
            // TradeTime. The check runs again on each product change.
            m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
        }
        /// <summary>
        /// 标价卖出 标价买入切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbCashSign_Click(object sender, RoutedEventArgs e)
        {
            // Cycles CashSign through the '|'-separated CashSigns list. With "1|2", the value "1"
            // becomes "2" and "2" wraps to "1". If the current sign is not in the list, nothing
            // changes; with duplicates, the first match decides.
            string cashSigns = m_Quote.CashSigns;
            string[] arrCashSigns = cashSigns.Split(new char[] { '|' });
            int signCount = arrCashSigns.Length;
            for (int i = 0; i < arrCashSigns.Length; i++)
            {
                if (m_Quote.CashSign == arrCashSigns[i])
                {
                    if (i != signCount - 1)
                    {
                        m_Quote.CashSign = arrCashSigns[i + 1];
                    }
                    else
                    {
                        m_Quote.CashSign = arrCashSigns[0];
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// 交易页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gdFull_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the tile makes its currency the view model's selected currency. An unknown
            // code leaves the current selection untouched.
            ForeignTwoCurrType currType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
            if (currType != null)
            {
                ViewModel.Trade_SelectedCurr = currType;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 查询完成后绑定在Combox中的赋默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForeignTwoViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // This reset reaction applies in every price mode. The tile clears its amount only
                // when the view model's amount is empty too.
                if (e.PropertyName == "Trade_Reset" && ViewModel.Trade_TransAmt == "")
                {
                    m_Quote.TransAmt = "";
                    txtTransAmt.Text = "";
                    txtTransAmt.ShowWatermark();
                }
                // All the pairing, real-time and pending-order reactions below run only when
                // PriceMode is "1".
                if (ViewModel.PriceMode == "1")
                {
                    //关闭配对时置为false
                    if (e.PropertyName == "Account_Pro_IsPC" && !ViewModel.Account_Pro_IsPC)
                    {
                        m_IsPC = false;
                    }
                    //选择币种时做相应反应
                    if (e.PropertyName == "Trade_SelectedCurr")
                    {
                        //选择相同币种时聚焦，开启配对
                        if (ViewModel.Account_Pro_IsPC && ViewModel.Trade_SelectedCurr.currType == m_Quote.tradeCurrType)
                        {
                            this.Focus();
                            m_IsPC = true;
                        }
                        else if (ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                        //选择相同币种时做快捷卖出聚焦
                        if (ViewModel.IsQuickTrade && ViewModel.Trade_SelectedCurr.currType == m_Quote.tradeCurrType)
                        {
                            this.Focus();
                        }
                    }
                    //同步配对币种
                    if (e.PropertyName == "Trade_CashSign" && ViewModel.Account_Pro_IsPC && m_IsPC)
                    {
                        m_Quote.CashSign = ViewModel.Trade_CashSign;
                    }
                    //同步配对输入框数量
                    if (e.PropertyName == "Trade_TransAmt" && ViewModel.Account_Pro_IsPC && m_IsPC)
                    {
                        m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                        txtTransAmt.Text = ViewModel.Trade_TransAmt;
                        txtTransAmt.Focus();
                    }

                    // This branch runs only for notifications raised while this tile's Trade call
                    // is inside OnTrade. It clears the box when the amount is emptied, refocuses
                    // it when asked, and resets the tile after a successful trade.
                    if (m_IsRealTimeTrading)
                    {
                        if (e.PropertyName == "Trade_TransAmt" && string.IsNullOrEmpty(ViewModel.Trade_TransAmt))
                        {
                            txtTransAmt.Text = "";
                        }
                        if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
                        {
                            txtTransAmt.Focus();
                        }
                        if (e.PropertyName == "Trade_IsSuccess" && ViewModel.Trade_IsSuccess)
                        {
                            Reset();
                        }
                    }
                    else
                    {
                        // Confirming a pending order closes the dialog opened by
                        // btnStayTrade_Click. Its content and DataContext are released first, and
                        // the flag is cleared so a later confirm is ignored.
                        if (m_IsStayTrading && e.PropertyName == "StayTrade_IsConfirmClick")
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

        #region 属性
        /// <summary>
        /// 交易Viewmodel
        /// </summary>
        private ForeignTwoViewModel ViewModel
        {
            // The view model is resolved from ModuleManager on every access. It is null when there
            // is no quote or when the quote belongs to another product, which is why most handlers
            // check it first.
            get
            {
                if (m_Quote != null && m_Quote.CurrentProduct == Products.ForeignTwo)
                {
                    return ((ForeignTwoModuleService)ModuleManager.ModuleDic[ModuleName.ForeignTwo.ToString()]).ForeignTwoViewModel;
                }
                return null;
            }
        }
        #endregion

        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the lock shows an overlay on the tile; unchecking hides it again.
            grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            grdOverlay.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void Reset()
        {
            // Returns the tile to its defaults: cash sign "1", an empty amount with the watermark
            // shown, and unlocked. It runs after a successful real-time trade and on product
            // changes.
            m_Quote.CashSign = "1";
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }

        /// <summary>
        /// 交易
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            Trade(true);
        }
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            // When isLoadForeignTwoAcct is "7", a sell asks for confirmation and opens
            // ForeignOpenPath in the browser instead of trading.
            if (ForeignTwoValues.isLoadForeignTwoAcct == "7")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", ForeignTwoValues.ForeignTwoTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    shellModuleService.OpenWebBrowser(ForeignTwoValues.ForeignOpenPath);
                }
            }
            else
            {
                Trade(false);
            }
        }
        private void Trade(bool isBuy)
        {
            if (ViewModel != null)
            {
                // A watermarked box is emptied first, so it passes an empty amount to the view
                // model.
                if (txtTransAmt.IsWatermarked)
                {
                    txtTransAmt.Text = "";
                }
                ForeignTwoCurrType cType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
                if (cType == null)
                {
                    CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error1);
                    return;
                }
                // Every trade input is set on the view model before OnTrade, which reads them from
                // there.
                ViewModel.Trade_SelectedCurr = cType;
                /*两种交易方式，一种是小交易，一种是专业大交易*/
                ViewModel.TradeType = true;//实时交易
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                ViewModel.Trade_Orientation = isBuy;
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                // The flag spans only the OnTrade call. Notifications raised inside that call take
                // the real-time branch; later ones do not.
                m_IsRealTimeTrading = true;
                ViewModel.OnTrade();
                m_IsRealTimeTrading = false;
                // ViewModel is looked up again after OnTrade. If the trade panel ended up hidden,
                // the tile is flagged as outside trading time.
                if (ViewModel != null && ViewModel.Trade_IsTradeShow == Visibility.Collapsed)
                {
                    m_Quote.IsUnTradeTime = true;
                }
            }
        }

        /// <summary>
        /// 挂单
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            if (ForeignTwoValues.isLoadForeignTwoAcct == "7")
            {
                // For the "7" case, this path also closes the small windows through a broadcast
                // and brings the shell's main window forward before opening the page.
                CTSMessageBoxResult result = CTSMessageBox.Show("", ForeignTwoValues.ForeignTwoTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    Window win = shellModuleService.GetMainWindow();
                    shellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                    shellModuleService.OpenWebBrowser(ForeignTwoValues.ForeignOpenPath);
                }
            }
            else
            {
                // The flag is set before the dialog opens, so the confirm notification can find
                // and close it.
                m_IsStayTrading = true;
                ForeignTwoCurrType cType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
                if (cType == null)
                {
                    CTSMessageBox.Show(ForeignTwoTipMessages.Trade_Error1);
                    return;
                }
                // TradeType false marks a pending order, where true marks a real-time trade.
                ViewModel.TradeType = false;
                ViewModel.Trade_SelectedCurr = cType;
                double qty = 0.0;
                // Only text that parses as a double is passed on. For example "1000" is kept,
                // while "abc" or an empty box sends an empty amount.
                if (!double.TryParse(txtTransAmt.Text.Trim(), out qty))
                {
                    ViewModel.Trade_TransAmt = string.Empty;
                }
                else
                {
                    ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                }
                ViewModel.Trade_CashSign = m_Quote.CashSign;

                // The first stay type and the first stay time are chosen as defaults when those
                // lists are non-empty.
                if (ViewModel.StayTrade_StayType != null)
                {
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

                m_TradeWindow = new CTSEjectWindow();
                m_TradeWindow.Title = "挂单交易";
                m_TradeWindow.DataContext = ViewModel;
                m_TradeWindow.IsShowCloseButton = Visibility.Visible;//显示关闭按钮
                // Closing the dialog with its close button releases the content and DataContext,
                // the same way the confirm path does.
                m_TradeWindow.CloseEvent += delegate()
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                };
                TradeControl_StayTradeControl stayTradeControl = new TradeControl_StayTradeControl(true);
                m_TradeWindow.ContentPresenter.Content = stayTradeControl;
                // ShowDialog blocks until the dialog is closed, either by its close button or by
                // the StayTrade_IsConfirmClick handling.
                m_TradeWindow.ShowDialog();
            }
        }
        /// <summary>
        /// 最大可买 最大可卖 按钮
        /// </summary>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            // Prepares a buy query for this tile's currency and cash sign; OnTradeMaxAmt then
            // fills Trade_MaxTradeAmt, which is copied into the amount box.
            if (ViewModel != null)
            {
                ForeignTwoCurrType cType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
                if (cType != null)
                {
                    ViewModel.Trade_SelectedCurr = cType;
                }
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                ViewModel.Trade_Orientation = true;
                ViewModel.TradeType = true;
                txtTransAmt.Focus();
                ViewModel.OnTradeMaxAmt();
                // The cash sign is copied back from the view model so the tile shows whatever sign
                // the query left in Trade_CashSign.
                if (ViewModel.CurrentProduct == Products.ForeignTwo)
                {
                    m_Quote.CashSign = ViewModel.Trade_CashSign;
                }
                txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
            }
        }

        /// <summary>
        /// This is the same query with the direction set to sell. It is gated by the same "7" check
        /// as selling, and it does not copy the cash sign back.
        /// </summary>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ForeignTwoValues.isLoadForeignTwoAcct == "7")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", ForeignTwoValues.ForeignTwoTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    shellModuleService.OpenWebBrowser(ForeignTwoValues.ForeignOpenPath);
                }
            }
            else
            {
                if (ViewModel != null)
                {
                    ForeignTwoCurrType cType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
                    if (cType != null)
                    {
                        ViewModel.Trade_SelectedCurr = cType;
                    }
                    ViewModel.Trade_CashSign = m_Quote.CashSign;
                    ViewModel.Trade_Orientation = false;
                    ViewModel.TradeType = true;
                    txtTransAmt.Focus();
                    ViewModel.OnTradeMaxAmt();
                    txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
                }
            }
        }
        /// <summary>
        ///  改变图块中的列表值时所作的动作 （将图块的数量放在快速交易的列表中进行显示（主要是为了好看））
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps PicInputField as the set of product codes whose tiles hold a typed amount. A
            // code is added once, when the box text and the quote's amount are both non-empty and
            // the watermark is off; in every other case it is removed.
            if (m_Quote != null)
            {
                string pCode = m_Quote.Procode;
                if (ViewModel != null)
                {
                    if (string.IsNullOrEmpty(txtTransAmt.Text) || string.IsNullOrEmpty(m_Quote.TransAmt) || txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(pCode))
                        {
                            ViewModel.PicInputField.Remove(pCode);
                        }
                    }
                    else
                    {
                        if (!ViewModel.PicInputField.Contains(pCode))
                        {
                            ViewModel.PicInputField.Add(pCode);
                        }
                    }
                }
            }
        }

        #endregion

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing the tile, including through the Focus calls in the PropertyChanged handler,
            // makes its currency the selected one.
            ForeignTwoCurrType cType = ViewModel.GetTradeCurrTypeByCode(m_Quote.tradeCurrType);
            if (cType != null)
            {
                ViewModel.Trade_SelectedCurr = cType;
            }
        }

        /// <summary>
        /// 选中当前的产品 cb 被选定 则改变该 该Combox 中的币种信息 
        /// 同时自动重置输入框
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset runs on the quote being replaced, before the swap.
            Reset();
            if (ViewModel != null)
            {
                // The tile switches to the chosen quote. The view model's product is looked up by
                // its code, the trade time is checked again, and the DataContext is swapped so the
                // bindings follow.
                m_Quote = (Quote)cbTradeProduct.SelectedItem;
                ViewModel.Trade_SelectedProduct = ViewModel.GetTradeProductByCode(m_Quote.tradeCurrType);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
            }
            cbTradeProduct.ToolTip = ((Quote)cbTradeProduct.SelectedItem).CurrPairENName;
            // Setting the other box raises its handler once. That handler resets the newly chosen
            // quote as well, then assigns the same item back here, which raises no further change.
            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;
        }

        private void cbTradeProductUnTradeTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This mirrors cbTradeProduct_SelectionChanged for the box shown outside trading time,
            // and it keeps both boxes on the same product.
            Reset();
            if (ViewModel != null)
            {
                m_Quote = (Quote)cbTradeProductUnTradeTime.SelectedItem;
                ViewModel.Trade_SelectedProduct = ViewModel.GetTradeProductByCode(m_Quote.tradeCurrType);
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
            }
            cbTradeProductUnTradeTime.ToolTip = ((Quote)cbTradeProductUnTradeTime.SelectedItem).CurrPairENName;
            cbTradeProduct.SelectedItem = cbTradeProductUnTradeTime.SelectedItem;
        }
    }
}
