/*
 * A tile that shows one product's quote with an order-amount box, buy and sell buttons and an
 * open/close toggle, and places orders through the shared FuturesGoldViewModel. It runs in two
 * modes: the parameterless constructor makes a tile whose Quote comes from its DataContext and
 * whose product name is shown, while the Quote constructor sets m_IsSmallCall and shows a combo
 * box for picking the product instead. To trade, it writes product, amount, orientation and price
 * into the ViewModel and then opens a CTSEjectWindow hosting a trade control. It listens to the
 * ViewModel's PropertyChanged to mirror amount and open/close mode, reset after a successful trade
 * and close its dialog on confirm. These subscriptions are made in Loaded and removed in Unloaded.
 */
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using CustomerTradingSystem.FuturesGold.Views.Services;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 罚站大的每个产品交易控件
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        #region 字段
        /// <summary>
        /// Quote this tile trades; set by the Quote constructor, read from DataContext in Loaded
        /// for tiles, or replaced when the combo selection changes.
        /// </summary>
        private Quote m_Quote;

        /// <summary>
        /// True while a dialog opened by this tile is showing; the PropertyChanged handler only
        /// clears the amount, moves focus or closes the dialog while it is set.
        /// </summary>
        private bool m_IsStayTrading;
        /// <summary>
        /// Last dialog opened by Trade or btnStayTrade_Click; each call replaces it with a new
        /// window.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;

        /// <summary>
        /// 是否是常用组件
        /// </summary>
        private bool m_IsSmallCall;

        /// <summary>
        /// Marks this tile as the one that follows the ViewModel's amount and orientation while
        /// Account_Pro_IsPC is on; it is set when this tile's product becomes the selected product
        /// and cleared for all others.
        /// </summary>
        private bool m_IsPC;
        #endregion

        #region 构造函数

        /// <summary>
        /// 无参数的构造函数 用于常驻产品
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();
            // ViewModel and grid-click handlers are attached in Loaded rather than here, so they
            // pair with the detach in Unloaded.
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
        }

        void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            // ViewModel is looked up through the module dictionary, so it may be absent when the
            // module is not registered.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= FuturesGoldViewModel_PropertyChanged;
            }
            gdFull.MouseLeftButtonUp -= new MouseButtonEventHandler(gdFull_Click);
            // Drops the Quote binding on unload; a tile built without arguments reads m_Quote from
            // DataContext again at its next Loaded.
            this.DataContext = null;
        }

        /// <summary>
        /// 单参数的构造函数 用于快速交易和常用产品
        /// </summary>
        /// <param name="quote"></param>
        public PicQuoteControl_Item(Quote quote)
        {
            InitializeComponent();
            Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            m_Quote = quote;
            // The quote is the binding source for the tile's prices and amount.
            this.DataContext = quote;

            // Tells Loaded to show the product combo box instead of reading the quote from
            // DataContext.
            m_IsSmallCall = true;
        }
        #endregion

        #region 事件处理

        void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            if (!m_IsSmallCall)
            {
                // The container supplies the quote through DataContext; anything that is not a
                // Quote leaves m_Quote null.
                m_Quote = this.DataContext as Quote;
                tbProductName.ToolTip = "点击可拖动改变图块顺序";
                tbProductName.Visibility = Visibility.Visible;
                cbTradeProduct.Visibility = Visibility.Collapsed;
            }
            else
            {
                tbProductName.Visibility = Visibility.Collapsed;
                cbTradeProduct.Visibility = Visibility.Visible;

                if (ViewModel != null)
                {
                    // The combo lists the ViewModel's products, keyed by prodcode and labelled by
                    // prodName.
                    cbTradeProduct.ItemsSource = ViewModel.TradeProducts;
                    cbTradeProduct.SelectedValuePath = "prodcode";
                    cbTradeProduct.DisplayMemberPath = "prodName";
                    // Initial selection mirrors the ViewModel's Trade_SelectedProduct, which must
                    // be non-null here because the next line reads its prodName.
                    cbTradeProduct.SelectedItem = ViewModel.Trade_SelectedProduct;
                    cbTradeProduct.ToolTip = ((FuturesGoldTradeProduct)cbTradeProduct.SelectedItem).prodName;
                }

                // Attached after the initial SelectedItem is set, so that first assignment does
                // not trigger Reset and a quote swap.
                cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
            }

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += FuturesGoldViewModel_PropertyChanged;
            }
            gdFull.MouseLeftButtonUp += new MouseButtonEventHandler(gdFull_Click);
        }
        /// <summary>
        /// 右侧交易界面加载这块显示的产品
        /// </summary>
        private void gdFull_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the tile makes its product the selected one; an unknown prodcode leaves the
            // selection as it was.
            FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
            if (product != null)
            {
                ViewModel.Trade_SelectedProduct = product;
            }
        }

        private void FuturesGoldViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // A reset with an empty amount clears this tile's box and restores its watermark;
                // unlike the cases below, this runs in any PriceMode.
                if ((e.PropertyName == "Trade_Reset"))//添加价格跳动监听
                {
                    if (ViewModel.Trade_TransAmt == "")
                    {
                        m_Quote.TransAmt = "";
                        txtTransAmt.Text = "";
                        txtTransAmt.ShowWatermark();
                    }
                }
                // All the following reactions happen only when PriceMode is "1".
                if (ViewModel.PriceMode == "1")
                {
                    if (e.PropertyName == "Account_Pro_IsPC")
                    {
                        if (!ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                    }
                    if (e.PropertyName == "Trade_SelectedProduct")
                    {
                        // When this tile's product becomes selected under Account_Pro_IsPC, the
                        // tile takes focus and becomes the one that follows amount and
                        // orientation; every other tile clears m_IsPC.
                        if (ViewModel.Account_Pro_IsPC && ViewModel.Trade_SelectedProduct.prodcode == m_Quote.prodcode)
                        {
                            this.Focus();
                            m_IsPC = true;
                        }
                        else if (ViewModel.Account_Pro_IsPC)
                        {
                            m_IsPC = false;
                        }
                        if (ViewModel.IsQuickTrade && ViewModel.Trade_SelectedProduct.prodcode == m_Quote.prodcode)
                        {
                            this.Focus();
                        }
                    }
                    if (e.PropertyName == "Trade_TransAmt")
                    {
                        if (ViewModel.Account_Pro_IsPC && m_IsPC)
                        {
                            // Only the following tile copies the new amount into its quote and
                            // text box.
                            m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                            txtTransAmt.Text = ViewModel.Trade_TransAmt;
                            txtTransAmt.Focus();
                        }
                    }
                    if (e.PropertyName == "Trade_Orientation")
                    {
                        if (ViewModel.Account_Pro_IsPC && m_IsPC)
                        {
                            // Closing orientations (11, 21) need the toggle to read "平仓", and
                            // opening ones (10, 20) need "开仓". tbKPC_Click only flips the label,
                            // so it is called only when the label differs: with "开仓" shown and
                            // orientation 21, one click makes it "平仓" and the buttons read
                            // "客户买平"/"客户卖平".
                            if ((ViewModel.Trade_Orientation == 11) || (ViewModel.Trade_Orientation == 21))
                            {
                                if (tbKPC.Content.ToString() != "平仓")
                                {//开仓
                                    tbKPC_Click(null, null);
                                }
                            }
                            else if ((ViewModel.Trade_Orientation == 10) || (ViewModel.Trade_Orientation == 20))
                            {
                                if (tbKPC.Content.ToString() != "开仓")
                                {
                                    tbKPC_Click(null, null);//平仓
                                }
                            }
                        }
                    }
                    if (e.PropertyName == "Trade_IsSuccess")
                    {
                        if (ViewModel.Trade_IsSuccess)
                        {
                            // After a successful trade, only the tile showing the traded product
                            // clears its amount and lock.
                            if (ViewModel.Trade_SelectedProduct.prodcode == m_Quote.prodcode)
                            {
                                Reset();
                            }
                        }
                    }
                    // These cases act only while this tile's dialog is open.
                    if (m_IsStayTrading)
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

                        if (e.PropertyName == "StayTrade_IsConfirmClick")
                        {
                            if (m_TradeWindow != null)
                            {
                                // Confirming in the dialog closes it after the same cleanup as
                                // CloseEvent: the flag is cleared and the content and DataContext
                                // are detached.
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
        #endregion

        #region 属性
        private FuturesGoldViewModel ViewModel
        {
            get
            {
                // Resolved afresh on each access from the module registered under the FUTURESGOLD
                // name; the tile keeps no reference of its own.
                return ((FuturesGoldModuleService)ModuleManager.ModuleDic[ModuleName.FUTURESGOLD.ToString()]).FuturesGoldViewModel;
            }
        }
        #endregion

        #region cbLock事件
        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the lock shows the overlay grid over the tile; unchecking hides it again.
            grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            grdOverlay.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region 方法

        /// <summary>
        /// 重置下单面板状态
        /// </summary>
        private void Reset()
        {
            // Clears the order amount in the quote and the box and releases the lock; it is used
            // after a successful trade and before switching product.
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
            m_Quote.IsLock = false;
        }
        #region 按钮点击事件
        /// <summary>
        /// 买入下单
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // The button label set by tbKPC_Click picks the orientation: "客户买开" sends 10 (buy
            // open), and anything else sends 11 (buy close).
            if (KhBuy.Text.Equals("客户买开"))
            {
                Trade(10);
            }
            else
            {
                Trade(11);
            }
        }

        /// <summary>
        /// 卖出下单
        /// </summary>
        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            // The same choice for selling: "客户卖开" sends 20, and anything else sends 21.
            if (KhSell.Text.Equals("客户卖开"))
            {
                Trade(20);
            }
            else
            {
                Trade(21);
            }
        }

        /// <summary>
        /// 开平仓模式
        /// </summary>
        private void tbKPC_Click(object sender, RoutedEventArgs e)
        {
            // The toggle label and both button labels always change together, so the buy/sell
            // handlers and the orientation sync read the same mode.
            if (tbKPC.Content.ToString() == "开仓")
            {
                KhBuy.Text = "客户买平";
                KhSell.Text = "客户卖平";
                tbKPC.Content = "平仓";
            }
            else
            {
                KhBuy.Text = "客户买开";
                KhSell.Text = "客户卖开";
                tbKPC.Content = "开仓";
            }
        }

        /// <summary>
        /// 交易
        /// </summary>
        /// <param name="Trade_Orientation">10：买开，11：买平，20：卖开，21：卖平</param>
        private void Trade(int Trade_Orientation)
        {
            if (ViewModel != null)
            {
                // Watermark text would otherwise be passed on as the order amount.
                if (txtTransAmt.IsWatermarked)
                {
                    txtTransAmt.Text = "";
                }
                FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
                if (product == null)
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                    return;
                }

                // Orders from the tile start as the first apply type, the one TradeControl links
                // to its first tab.
                ViewModel.CurApply_Type = ViewModel.AllApply_Type[0];
                // Each of these assignments may raise PropertyChanged, which this tile handles
                // too, for example copying Trade_TransAmt back when it is the following tile.
                ViewModel.Trade_SelectedProduct = product;
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
                ViewModel.Trade_Orientation = Trade_Orientation;

                // Buys are priced at the quote's ask1 and sells at bid1; for example, orientation
                // 10 with ask1 "350.20" sets the price to "350.20".
                if ((Trade_Orientation == 10) || (Trade_Orientation == 11))
                {
                    ViewModel.Trade_StayTransPrice = m_Quote.ask1;
                }
                else if((Trade_Orientation == 20) || (Trade_Orientation == 21))
                {
                    ViewModel.Trade_StayTransPrice = m_Quote.bid1;
                }

                // Set before the dialog opens, so the handler reacts to amount, focus and confirm
                // changes raised from inside it.
                m_IsStayTrading = true;

                m_TradeWindow = new CTSEjectWindow();
                m_TradeWindow.Title = "委托交易";
                m_TradeWindow.DataContext = ViewModel;
                m_TradeWindow.IsShowCloseButton = Visibility.Visible;


                // On close, the dialog lets go of its content and the ViewModel, the watermark
                // comes back if the amount is empty, and the tile leaves the trading state.
                m_TradeWindow.CloseEvent += () =>
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    if ((txtTransAmt.Text.Trim().Equals(string.Empty)))
                    {
                        txtTransAmt.ShowWatermark();
                    }
                    m_IsStayTrading = false;
                };

                // The true flag is the same one TradeControl passes when isPic is set.
                TradeControl_StayTradeControl stay = new TradeControl_StayTradeControl(true);
                m_TradeWindow.ContentPresenter.Content = stay;
                m_TradeWindow.ShowDialog();
            }
        }

        #endregion
        /// <summary>
        /// 止损挂单
        /// </summary>
        private void btnStayTrade_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before the product lookup.
            m_IsStayTrading = true;//弹出窗口 开始挂单

            FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
            if (product == null)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                return;
            }

            ViewModel.Trade_SelectedProduct = product;
            double temp;
            // Amounts that don't parse as a number become empty: "abc" is sent as "", while "12"
            // is kept.
            if (!double.TryParse(txtTransAmt.Text.Trim(), out temp))
            {
                ViewModel.Trade_TransAmt = string.Empty;
            }
            else
            {
                ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
            }
            // The dialog opens as buy-open with empty order and trigger prices, on the first apply
            // type.
            ViewModel.Trade_Orientation = 10;//默认买开
            ViewModel.Trade_StayTransPrice = "";
            ViewModel.Trade_TriggerPrice = "";
            ViewModel.CurApply_Type = ViewModel.AllApply_Type[0];
            //弹出窗口 调用止损挂单页面 把t1页面切换到止损挂单页面
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "委托交易";
            m_TradeWindow.DataContext = ViewModel;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;

            m_TradeWindow.CloseEvent += () =>
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                if ((txtTransAmt.Text.Trim().Equals(string.Empty)))
                {
                    txtTransAmt.ShowWatermark();
                }
                m_IsStayTrading = false;
            };

            // Hosts the full tabbed TradeControl with no parent and with isPic set, so it builds
            // the pic variant of the stay-trade control.
            TradeControl stay = new TradeControl(null,true);

            m_TradeWindow.ContentPresenter.Content = stay;
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 最大可买入金额
        /// </summary>
        private void tbTradeMaxBuyAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
                ViewModel.Trade_SelectedProduct = product;


                // Orientation follows the toggle (10 open, 11 close), and the price is ask1, where
                // "--" becomes "-".
                if (tbKPC.Content.ToString() == "开仓")
                {//开仓
                    ViewModel.Trade_Orientation = 10;
                }
                else
                {//平仓
                    ViewModel.Trade_Orientation = 11;
                }

                if (m_Quote.ask1 == "--")
                    ViewModel.Trade_StayTransPrice = "-";
                else
                    ViewModel.Trade_StayTransPrice = m_Quote.ask1;



                txtTransAmt.Focus();
                // OnTradeMaxAmt fills Trade_MaxTradeAmt from the product, orientation and price
                // set just above, and the result is written into the amount box.
                ViewModel.OnTradeMaxAmt();
                txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
            }
        }

        /// <summary>
        /// 最大可卖出金额
        /// </summary>
        private void tbTradeMaxSellAmt_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
                ViewModel.Trade_SelectedProduct = product;

                // Same as the buy case but with 20/21 and priced at bid1.
                if (tbKPC.Content.ToString() == "开仓")
                {//开仓
                    ViewModel.Trade_Orientation = 20;
                }
                else
                {//平仓
                    ViewModel.Trade_Orientation = 21;
                }


                if (m_Quote.bid1 == "--")
                    ViewModel.Trade_StayTransPrice = "-";
                else
                    ViewModel.Trade_StayTransPrice = m_Quote.bid1;

                txtTransAmt.Focus();
                ViewModel.OnTradeMaxAmt();
                txtTransAmt.Text = ViewModel.Trade_MaxTradeAmt;
            }
        }


        /// <summary>
        /// 如果罚站里头一样的同一个产品下单数量同时进行变化的话 ViewModel中最新下的数量也会变化
        /// 添加或移除某个产品的InputFiled
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            // PicInputField holds the prodcode of every tile whose amount is filled in: a code is
            // removed when the box is empty, watermarked or the quote's TransAmt is empty, and is
            // otherwise added once only.
            if (m_Quote != null)
            {
                string code = m_Quote.prodcode;
                if (ViewModel != null)
                {
                    if ((string.IsNullOrEmpty(txtTransAmt.Text)) || (string.IsNullOrEmpty(m_Quote.TransAmt)) || txtTransAmt.IsWatermarked)
                    {
                        if (ViewModel.PicInputField.Contains(code))
                        {
                            ViewModel.PicInputField.Remove(code);
                        }
                    }
                    else
                    {
                        if (!ViewModel.PicInputField.Contains(code))
                        {
                            ViewModel.PicInputField.Add(code);
                        }
                    }
                }
            }
        }

        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus anywhere inside the tile, including the amount box, makes its product the
            // selected one.
            FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(m_Quote.prodcode);
            if (product != null)
            {
                ViewModel.Trade_SelectedProduct = product;
            }

        }

        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reset runs first so the amount and lock are cleared on the outgoing quote; the
            // DataContext then switches to the new product's quote so bindings follow it.
            Reset();
            if (ViewModel != null)
            {
                ViewModel.Trade_SelectedProduct = (FuturesGoldTradeProduct)cbTradeProduct.SelectedItem;
                m_Quote = ViewModel.GetFuturesGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                this.DataContext = m_Quote;
            }
            // The combo must have a selected item, or this cast throws.
            cbTradeProduct.ToolTip = ((FuturesGoldTradeProduct)cbTradeProduct.SelectedItem).prodName;
        }
        #endregion
    }
}
