/*
 * Drives a quote tile for one currency pair. The tile shows a Quote and lets the user cycle its
 * cash sign, switch which side of the pair the amount is in, fill the amount box from GetProAmt,
 * and start an immediate or a pending trade through the shared ForexViewModel. The view model is
 * looked up from ModuleManager on every access. Between Loaded and Unloaded the tile listens to
 * the view model's PropertyChanged, so it can mirror the trade area's pair, cash sign and amount
 * into itself. Built with a Quote, the tile runs in small-window mode, where two combo boxes
 * listing every base and cross quote change which Quote it acts on. A trade writes the tile's
 * pair, amount and cash sign into the view model before calling OnTrade, and two flags decide
 * which notifications the tile acts on while that trade is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;

using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Forex.Views.Services;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Forex.Views.Views
{
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// The quote every handler reads and writes. In list mode it comes from DataContext at
        /// Loaded. In small-window mode the combo boxes replace it.
        /// </summary>
        private Quote m_Quote;
        /// <summary>
        /// Set when the pending-trade button is clicked and cleared only when
        /// StayTrade_IsConfirmClick closes the pending-trade window; while set, that notification
        /// is handled.
        /// </summary>
        private bool m_IsStayTrading = false;//是否是挂单交易状态
        /// <summary>
        /// True only for the length of the ViewModel.OnTrade call in Trade, so only notifications
        /// raised during that call reach the real-time branch of the PropertyChanged handler.
        /// </summary>
        private bool m_IsRealTimeTrading = false;//判断是否是即时交易状态

        /// <summary>
        /// Only the Quote constructor sets this; it makes Loaded fill and wire the product combo
        /// boxes.
        /// </summary>
        private bool m_IsSmallCall = false;//是否小窗口调用

        /// <summary>
        /// Marks this tile as the one matching the trade area's selected pair while
        /// Account_Pro_IsPC is on; it gates copying Trade_CashSign and Trade_TransAmt into the
        /// tile.
        /// </summary>
        private bool m_IsPC = false;

        /// <summary>
        /// The modal pending-trade window. It is kept so the confirm notification can close it.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;

        /// <summary>
        /// Fetched from ModuleManager on Loaded and released on Unloaded.
        /// </summary>
        private IModuleService shellModuleService;

        /// <summary>
        /// List-mode constructor; the container assigns DataContext, and Loaded reads the quote
        /// from it.
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(PicQuoteControl_Item_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Item_Unloaded);
        }

        /// <summary>
        /// Undoes what Loaded attached, so the long-lived view model stops calling into a tile that
        /// is no longer shown. Removing a combo-box handler that was never attached (list mode) is
        /// a no-op in C#.
        /// </summary>
        void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ForexViewModel_PropertyChanged);
            }
            tbCashSign.MouseLeftButtonUp -= new MouseButtonEventHandler(tbCashSign_Click);
            gdFull.MouseLeftButtonUp -= new MouseButtonEventHandler(gdFull_Click);
            cbTradeProduct.SelectionChanged -= new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
            cbTradeProductUnTradeTime.SelectionChanged -= new SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);
            if (shellModuleService != null)
            {
                shellModuleService = null;
            }
            this.DataContext = null;
        }

        /// <summary>
        /// Small-window constructor; the quote is known up front and m_IsSmallCall makes Loaded
        /// populate the combo boxes.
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
        /// Wires the tile to the view model and works out whether the quote is outside trading
        /// time. In small-window mode it first fills both combo boxes and preselects the view
        /// model's current Trade_SelectedProduct.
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
                if (this.ViewModel != null)
                {
                    // One combined list of base quotes then cross quotes feeds both combo boxes,
                    // so the same Quote object can be selected in each.
                    List<Quote> quotes = new List<Quote>();
                    Quote quote;
                    foreach (Quote item in ViewModel.BaseQuotes)
                    {
                        quote = item;
                        quotes.Add(quote);
                    }
                    foreach (Quote item in ViewModel.CrossQuotes)
                    {
                        quote = item;
                        quotes.Add(quote);
                    }
                    cbTradeProduct.ItemsSource = quotes;
                    cbTradeProductUnTradeTime.ItemsSource = quotes;

                    if (ViewModel.Trade_SelectedProduct != null)
                    {
                        // currs holds a sell code and a buy code separated by '|', e.g. "A|B"
                        // gives sell A and buy B; any other shape leaves both combo boxes
                        // unselected.
                        string currs = ViewModel.Trade_SelectedProduct.currs;
                        string[] splitCurr = currs.Split('|');
                        if (splitCurr.Length == 2)
                        {
                            ForexCurrType sellCurrType = ViewModel.GetTradeCurrTypeByCode(splitCurr[0]);
                            ForexCurrType buyCurrType = ViewModel.GetTradeCurrTypeByCode(splitCurr[1]);
                            cbTradeProduct.SelectedItem = ViewModel.GetForexQuoteByID(sellCurrType, buyCurrType);
                            cbTradeProduct.ToolTip = ((Quote)cbTradeProduct.SelectedItem).CurrPairENName;
                            cbTradeProductUnTradeTime.SelectedItem = ViewModel.GetForexQuoteByID(sellCurrType, buyCurrType);
                            cbTradeProductUnTradeTime.ToolTip = ((Quote)cbTradeProduct.SelectedItem).CurrPairENName;
                        }
                    }
                }
                // Attached only after the preselection above, so setting SelectedItem during load
                // does not run Reset or change Trade_SelectedProduct.
                cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
                cbTradeProductUnTradeTime.SelectionChanged += new SelectionChangedEventHandler(cbTradeProductUnTradeTime_SelectionChanged);
            }

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ForexViewModel_PropertyChanged);
            }
            tbCashSign.MouseLeftButtonUp += new MouseButtonEventHandler(tbCashSign_Click);

            // Looked up by module name; the key must already be present in ModuleDic.
            shellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            gdFull.MouseLeftButtonUp += new MouseButtonEventHandler(gdFull_Click);
            // CheckTradeTime returning false marks the tile as outside its trading hours.
            m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
        }

        #region 轮询显示货币符号

        /// <summary>
        /// Advances CashSign to the next entry of the '|'-separated CashSigns and wraps at the end:
        /// with "1|2|3", "2" becomes "3" and "3" becomes "1". If the current sign is not in the
        /// list nothing changes; with duplicates the first match wins.
        /// </summary>
        private void tbCashSign_Click(object sender, RoutedEventArgs e)
        {
            string cashSigns = m_Quote.CashSigns;
            string[] splitSigns = cashSigns.Split('|');
            int signCount = splitSigns.Length;
            for (int i = 0; i < splitSigns.Length; i++)
            {
                if (m_Quote.CashSign == splitSigns[i])
                {
                    if (i != signCount - 1)
                    {
                        m_Quote.CashSign = splitSigns[i + 1];
                        break;
                    }
                    else
                    {
                        m_Quote.CashSign = splitSigns[0];
                        break;
                    }
                }
            }
        }
        #endregion

        #region 主界面-选择货币块值（点击报价将货币对显示到交易界面的单选框）

        /// <summary>
        /// Clicking the tile selects its pair in the trade area. Sell is assigned before buy, so
        /// when the Trade_SelectedBuyCurr notification fires, both sides already hold this pair and
        /// the matching tile can recognise itself.
        /// </summary>
        private void gdFull_Click(object sender, RoutedEventArgs e)
        {
            ForexCurrType sellCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
            ForexCurrType buyCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
            if (sellCurrType != null && buyCurrType != null)
            {
                ViewModel.Trade_SelectedSellCurr = sellCurrType;
                ViewModel.Trade_SelectedBuyCurr = buyCurrType;
            }
        }
        #endregion

        #region 图块操作

        /// <summary>
        /// Keeps the tile in step with the trade area. A reset with an empty amount clears the
        /// tile. In PriceMode "1" the tile tracks whether it matches the selected pair and copies
        /// cash sign and amount when it does. It also reacts to trade results only while its own
        /// trade or pending order is in progress.
        /// </summary>
        private void ForexViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.ViewModel != null)
            {
                if (e.PropertyName == "Trade_Reset")
                {
                    // Only an exact empty string counts here; a null Trade_TransAmt leaves the
                    // tile's amount as it is.
                    if (ViewModel.Trade_TransAmt == "")
                    {
                        m_Quote.TransAmt = string.Empty;
                        txtTransAmt.Text = string.Empty;
                        txtTransAmt.ShowWatermark();
                    }
                }
                //当为明盘时：把交易区的交易值赋值到对应的图块
                if (ViewModel.PriceMode == "1")
                {
                    // Turning Account_Pro_IsPC off clears the match flag; turning it on sets
                    // nothing until the next Trade_SelectedBuyCurr change.
                    if(e.PropertyName == "Account_Pro_IsPC")
                    {
                        if(!ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                    }
                    // Both sides are compared, so a tile for the reversed pair (B/A against A/B)
                    // does not match.
                    if (e.PropertyName == "Trade_SelectedBuyCurr")
                    {
                        if (ViewModel.Account_Pro_IsPC)
                        {
                            if (ViewModel.Trade_SelectedBuyCurr.currType == m_Quote.BUYCURR && ViewModel.Trade_SelectedSellCurr.currType == m_Quote.SELLCURR)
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
                            if (ViewModel.Trade_SelectedBuyCurr.currType == m_Quote.BUYCURR && ViewModel.Trade_SelectedSellCurr.currType == m_Quote.SELLCURR)
                            {
                                this.Focus();
                            }
                        }
                    }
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
                    // The amount is written both to the quote and to the text box, then focus
                    // moves into the box of the matching tile.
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

                    // Both branches sit inside the PriceMode "1" check, so in other price modes a
                    // successful trade does not reset the tile and confirming a pending order does
                    // not close its window.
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
                            if (ViewModel.Trade_IsSuccess)
                            {
                                // A successful immediate trade clears this tile's amount, cash
                                // sign and lock.
                                Reset();
                            }
                        }
                    }

                    else if (m_IsStayTrading)
                    {
                        if (e.PropertyName == "StayTrade_IsConfirmClick")
                        {
                            // The content and DataContext are cleared before Close, the same as in
                            // the window's CloseEvent handler, so the view model is no longer
                            // bound to the closed window.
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

        #region ViewModel
        /// <summary>
        /// Resolved again on every access rather than cached. It is null when there is no quote or
        /// the quote's product is not Forex, and most handlers check for that before use.
        /// </summary>
        private ForexViewModel ViewModel
        {
            get
            {
                if (m_Quote != null)
                {
                    if (m_Quote.CurrentProduct == Products.Forex)
                    {
                        ForexModuleService service = ModuleManager.ModuleDic[ModuleName.FOREX.ToString()] as ForexModuleService;
                        return service.ForexViewModel;
                    }
                }
                return null;
            }
        }
        #endregion

        #region 自选报价锁定
        //锁定
        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the overlay that covers the tile while it is locked.
            grdOverlay.Visibility = Visibility.Visible;
        }
        //取消锁定
        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hides the overlay again.
            grdOverlay.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region 重置
        /// <summary>
        /// Restores the tile's default cash sign, clears the amount, shows the watermark and
        /// unlocks. Used after a successful trade and when the product combo boxes switch quotes.
        /// </summary>
        private void Reset()
        {
            m_Quote.CashSign = "1";
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }
        #endregion

        #region 交易
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            Trade(true);
        }
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            Trade(false);
        }

        /// <summary>
        /// Fills the trade area from the tile and runs an immediate trade. A buy keeps the quote's
        /// sell/buy order and a sell swaps it. When the amount is in the other currency of the
        /// pair, it is converted with the quote's rate and formatted to Trade_ProPre decimals. If
        /// either number fails to parse or the rate is 0, the amount is sent as typed.
        /// </summary>
        private void Trade(bool isBuy)
        {
            if (ViewModel != null)
            {
                // While the watermark shows, the box holds watermark text, so it is emptied before
                // being read as the amount.
                if (txtTransAmt.IsWatermarked)
                {
                    txtTransAmt.Text = "";
                }
                ForexCurrType sellCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
                ForexCurrType buyCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
                if (sellCurrType == null || buyCurrType == null)
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_Error1);
                    return;
                }
                // Trade_TransAmt is set before the pair switches below, so the conversion reads
                // the typed value.
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                if (isBuy)
                {
                    ViewModel.Trade_SelectedSellCurr = sellCurrType;
                    ViewModel.Trade_SelectedBuyCurr = buyCurrType;
                    if (m_Quote.TradeOrientation)
                    {
                        double rate;
                        double currentValue;
                        // Example: amount "100", CSELLRATE "6.5", Trade_ProPre 2: 100 × 6.5 = 650
                        // and the format "{0:F2}" gives "650.00".
                        if (double.TryParse(m_Quote.CSELLRATE, out rate) && double.TryParse(ViewModel.Trade_TransAmt, out currentValue))
                        {
                            if (rate != 0)
                            {
                                currentValue = currentValue * rate;
                                ViewModel.Trade_TransAmt = string.Format("{0:F" + ViewModel.Trade_ProPre + "}", currentValue);
                            }
                        }
                    }
                }
                else
                {
                    ViewModel.Trade_SelectedSellCurr = buyCurrType;
                    ViewModel.Trade_SelectedBuyCurr = sellCurrType;
                    if (!m_Quote.TradeOrientation)
                    {
                        double rate;
                        double currentValue;
                        // Example: amount "650", CBUYRATE "6.5", Trade_ProPre 2: 650 / 6.5 = 100,
                        // giving "100.00".
                        if (double.TryParse(m_Quote.CBUYRATE, out rate) && double.TryParse(ViewModel.Trade_TransAmt, out currentValue))
                        {
                            if (rate != 0)
                            {
                                currentValue = currentValue / rate;
                                ViewModel.Trade_TransAmt = string.Format("{0:F" + ViewModel.Trade_ProPre + "}", currentValue);
                            }
                        }
                    }
                }
                // true marks an immediate trade; the pending-trade path sets false.
                ViewModel.TradeType = true;
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                // The flag covers only the OnTrade call, so notifications like Trade_IsSuccess
                // raised during it reset this tile and not the others.
                m_IsRealTimeTrading = true;
                ViewModel.OnTrade();
                m_IsRealTimeTrading = false;
                if (ViewModel != null)
                {
                    // A collapsed trade panel after the trade is taken to mean trading is closed,
                    // so the tile is switched to its out-of-trading-time state.
                    if (ViewModel.Trade_IsTradeShow == Visibility.Collapsed)
                    {
                        m_Quote.IsUnTradeTime = true;
                    }
                }
            }
        }
        #endregion

        #region 挂单交易
        /// <summary>
        /// Opens a modal pending-order window filled from this tile. The direction comes from
        /// TradeOrientation rather than a buy/sell button. A non-numeric amount is sent as empty,
        /// and the first stay type and stay time are preselected. ShowDialog blocks until the
        /// window is closed, either by its close button or by the confirm notification.
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            // Set before the pair check, so the flag stays set if the check fails and returns
            // early.
            m_IsStayTrading = true;
            ForexCurrType buyCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
            ForexCurrType sellCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
            if (buyCurrType == null || sellCurrType == null)
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_Error1);
                return;
            }
            ViewModel.TradeType = false;
            if (m_Quote.TradeOrientation)
            {
                ViewModel.Trade_SelectedBuyCurr = buyCurrType;
                ViewModel.Trade_SelectedSellCurr = sellCurrType;
            }
            else
            {
                ViewModel.Trade_SelectedBuyCurr = sellCurrType;
                ViewModel.Trade_SelectedSellCurr = buyCurrType;
            }
            double val;
            if (!double.TryParse(txtTransAmt.Text.Trim(), out val))
            {
                ViewModel.Trade_TransAmt = string.Empty;
            }
            else
            {
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
            }
            ViewModel.Trade_CashSign = m_Quote.CashSign;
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

            m_TradeWindow = new CTSEjectWindow() { Title = "挂单交易", DataContext = ViewModel, IsShowCloseButton = Visibility.Visible };
            // Clearing the content and DataContext on close releases the view model from the
            // closed window's bindings.
            m_TradeWindow.CloseEvent += delegate()
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
            };


            // A new pending-trade control is built for each window and takes its DataContext from
            // the window.
            TradeControl_StayTradeControl tradeControl_StayTradeControl = new TradeControl_StayTradeControl(true);
            m_TradeWindow.ContentPresenter.Content = tradeControl_StayTradeControl;
            m_TradeWindow.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Puts a maximum buy amount, taken from GetProAmt, into the amount box, converted into the
        /// tile's amount currency. With orientation true it divides by CSELLRATE: 650 / 6.5 gives
        /// "100.00" at 2 decimals. With orientation false it multiplies by CBUYRATE. An unparsable
        /// or zero rate leaves 0.
        /// </summary>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ForexCurrType tradeCurrType = null;
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                double currentValue = 0;
                double maxAmt;
                double rate;
                if (m_Quote.TradeOrientation)
                {
                    tradeCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
                    maxAmt = ViewModel.GetProAmt(true, tradeCurrType, 0);
                    if (double.TryParse(m_Quote.CSELLRATE, out rate))
                    {
                        if (rate != 0) currentValue = maxAmt / rate;
                    }
                }
                else
                {
                    tradeCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
                    maxAmt = ViewModel.GetProAmt(true, tradeCurrType, 0);
                    if (double.TryParse(m_Quote.CBUYRATE, out rate))
                    {
                        if (rate != 0) currentValue = maxAmt * rate;
                    }
                }
                txtTransAmt.Focus();
                // Uses the quote's own Trade_ProPre, which tbCurrType_Click switches between
                // Sell_ProPre and Buy_ProPre.
                txtTransAmt.Text = string.Format("{0:F" + m_Quote.Trade_ProPre + "}", currentValue);
            }
        }
        /// <summary>
        /// Puts the GetProAmt value of the currency given up on a sell (BUYCURR when
        /// TradeOrientation is true, else SELLCURR) into the amount box, with no rate conversion.
        /// </summary>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ForexCurrType tradeCurrType = null;

                if (m_Quote.TradeOrientation)
                {
                    tradeCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
                }
                else
                {
                    tradeCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
                }
                ViewModel.Trade_CashSign = m_Quote.CashSign;
                double currentValue = ViewModel.GetProAmt(true, tradeCurrType, 0);
                txtTransAmt.Focus();
                txtTransAmt.Text = string.Format("{0:F" + m_Quote.Trade_ProPre + "}", currentValue);
            }
        }
        /// <summary>
        /// Keeps ViewModel.PicInputField listing each CurrPairId whose tile holds a real amount.
        /// The id is removed when the box is empty, the quote's TransAmt is empty or the watermark
        /// shows, and added once otherwise; the Contains checks prevent duplicates.
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_Quote != null)
            {
                string currId = m_Quote.CurrPairId;
                if(ViewModel!=null)
                {
                    if(string.IsNullOrEmpty(txtTransAmt.Text) || string.IsNullOrEmpty(m_Quote.TransAmt) || txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(currId))
                        {
                            ViewModel.PicInputField.Remove(currId);
                        }
                    }else
                    {
                        if (!ViewModel.PicInputField.Contains(currId))
                        {
                            ViewModel.PicInputField.Add(currId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Focus anywhere in the tile selects its pair in the trade area, sell before buy as in
        /// gdFull_Click. Pairs that do not resolve are ignored.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            ForexCurrType sellCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.SELLCURR);
            ForexCurrType buyCurrType = ViewModel.GetTradeCurrTypeByCode(m_Quote.BUYCURR);
            if (sellCurrType != null && buyCurrType != null)
            {
                ViewModel.Trade_SelectedSellCurr = sellCurrType;
                ViewModel.Trade_SelectedBuyCurr = buyCurrType;
            }
        }

        /// <summary>
        /// Switches the amount currency between the two halves of CurrPairENName split on '/'. With
        /// "A/B", "A" becomes "B" with orientation false and Sell_ProPre, and "B" becomes "A" with
        /// orientation true and Buy_ProPre. A name without exactly two parts, or a current value
        /// matching neither half, changes nothing. The amount is cleared in every case, since a
        /// typed value referred to the previous currency.
        /// </summary>
        private void tbCurrType_Click(object sender, RoutedEventArgs e)
        {
            string currPairENName = m_Quote.CurrPairENName;
            string[] splitCurr = currPairENName.Split('/');
            if (splitCurr.Length == 2)
            {
                if (m_Quote.tradeCurrType == splitCurr[0])
                {
                    m_Quote.tradeCurrType = splitCurr[1];
                    m_Quote.TradeOrientation = false;
                    m_Quote.Trade_ProPre = m_Quote.Sell_ProPre;
                }
                else if (m_Quote.tradeCurrType == splitCurr[1])
                {
                    m_Quote.tradeCurrType = splitCurr[0];
                    m_Quote.TradeOrientation = true;
                    m_Quote.Trade_ProPre = m_Quote.Buy_ProPre;
                }
            }
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
        }
        #region 缩小后选择下拉切换交易品种

        /// <summary>
        /// Reset runs first, while m_Quote is still the old quote, so the quote being left loses
        /// its input and lock. The tile then adopts the selected quote, sets the view model's
        /// product from its buy and sell codes, and rebinds.
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Reset();
            if (ViewModel != null)
            {
                m_Quote = (Quote)cbTradeProduct.SelectedItem;
                ViewModel.Trade_SelectedProduct = ViewModel.GetTradeProductByCode(m_Quote.BUYCURR, m_Quote.SELLCURR);
                //判断是否是在交易时间段内
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);
                this.DataContext = m_Quote;
            }
            //点击下拉框：为了让鼠标第二次点击所选货币对时，能够更新用户控件的遮罩层
            cbTradeProduct.ToolTip = ((Quote)cbTradeProduct.SelectedItem).CurrPairENName;
            // Setting the other combo box fires its handler once, which also resets the newly
            // chosen quote and sets this box to the item it already holds, so no further
            // SelectionChanged follows.
            cbTradeProductUnTradeTime.SelectedItem = cbTradeProduct.SelectedItem;

        }
        /// <summary>
        /// Mirror of cbTradeProduct_SelectionChanged for the combo box used outside trading time;
        /// the two keep each other's selection in step.
        /// </summary>
        private void cbTradeProductUnTradeTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Reset();
            if (ViewModel != null)
            {
                m_Quote = (Quote)cbTradeProductUnTradeTime.SelectedItem;
                ViewModel.Trade_SelectedProduct = ViewModel.GetTradeProductByCode(m_Quote.BUYCURR, m_Quote.SELLCURR);
                //判断是否是在交易时间段内
                m_Quote.IsUnTradeTime = !ViewModel.CheckTradeTime(m_Quote.TradeTime);

                this.DataContext = m_Quote;
            }
            //点击下拉框：为了让鼠标第二次点击所选货币对时，能够更新用户控件的遮罩层
            cbTradeProductUnTradeTime.ToolTip = ((Quote)cbTradeProductUnTradeTime.SelectedItem).CurrPairENName;
            // Ends the back-and-forth the same way: the other box already holds this item, so it
            // raises no further event.
            cbTradeProduct.SelectedItem = cbTradeProductUnTradeTime.SelectedItem;
        }
        #endregion
        #endregion
    }
}
