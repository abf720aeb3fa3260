/*
 * One quote tile with an amount box and buy and sell buttons. A docked tile takes its Quote from
 * DataContext on Loaded. A small-window tile gets it from the constructor, shows a product combo
 * instead of the name, and replaces both Quote and DataContext when the combo selection changes.
 * Tiles share the module's RealGoldViewModel and listen to its PropertyChanged while loaded: to
 * clear the amount after a successful trade on the same product, to take an amount carried over
 * from a position in tile mode, and to close the order window once the order is confirmed. Trade
 * copies product, amount, direction and price into the view model and opens the order window
 * modally.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;
using CustomerTradingSystem.RealGold.Views.Services;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 单个产品的行情图块：输入数量后点买入/卖出，以买一/卖一价弹出委托下单窗口
    /// </summary>
    public partial class PicQuoteControl_Item : UserControl
    {
        /// <summary>
        /// 图块显示的行情：常驻图块取自DataContext，小窗图块取自构造参数并随下拉选择替换
        /// </summary>
        private Quote m_Quote;

        /// <summary>
        /// 是否小窗图块(可选择产品)
        /// </summary>
        private bool m_IsSmallCall;

        /// <summary>
        /// 本图块弹出的委托窗口显示期间为true，只在此期间响应下单确认
        /// </summary>
        private bool m_IsStayTrading;
        /// <summary>
        /// Opened by Trade; both its close handler and the StayTrade_IsConfirmClick branch detach
        /// its content and DataContext.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;

        /// <summary>
        /// 从持仓卖出时(Account_Pro_IsPC)本图块是否为所选持仓的产品，是则接收带入的数量
        /// </summary>
        private bool m_IsPC;

        /// <summary>
        /// 常驻图块
        /// </summary>
        public PicQuoteControl_Item()
        {
            InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            this.GotFocus += PicQuoteControl_Item_GotFocus;
        }

        /// <summary>
        /// 小窗图块
        /// </summary>
        public PicQuoteControl_Item(Quote quote)
        {
            InitializeComponent();
            this.Loaded += PicQuoteControl_Item_Loaded;
            this.Unloaded += PicQuoteControl_Item_Unloaded;
            this.GotFocus += PicQuoteControl_Item_GotFocus;
            m_Quote = quote;
            this.DataContext = quote;
            m_IsSmallCall = true;
        }

        /// <summary>
        /// 模块视图模型(所有图块共用)
        /// </summary>
        private RealGoldViewModel ViewModel
        {
            get
            {
                // Looked up again on every use, so after RealGoldModuleService.CloseView it
                // returns null and the handlers below do nothing.
                return ((RealGoldModuleService)ModuleManager.ModuleDic[ModuleName.REALGOLD.ToString()]).RealGoldViewModel;
            }
        }

        private void PicQuoteControl_Item_Loaded(object sender, RoutedEventArgs e)
        {
            if (!m_IsSmallCall)
            {
                m_Quote = this.DataContext as Quote;
            }
            else
            {
                // A small-window tile shows the product combo in place of the fixed product name.
                tbProductName.Visibility = Visibility.Collapsed;
                cbTradeProduct.Visibility = Visibility.Visible;
                if (ViewModel != null)
                {
                    cbTradeProduct.ItemsSource = ViewModel.TradeProducts;
                    cbTradeProduct.SelectedItem = ViewModel.Trade_SelectedProduct;
                }
                //设置初始选择之后再挂事件
                cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
            }
            if (ViewModel != null)
            {
                // Paired with the removal in Unloaded.
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
        }

        private void PicQuoteControl_Item_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
            // Docked tiles never add this handler, and removing an absent handler from a .NET
            // event has no effect.
            cbTradeProduct.SelectionChanged -= cbTradeProduct_SelectionChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each branch below reads the tile's quote, so nothing is done before one is known.
            if (ViewModel == null || m_Quote == null)
            {
                return;
            }
            //下单成功后清空本产品图块的数量
            if (e.PropertyName == "Trade_IsSuccess" && ViewModel.Trade_IsSuccess &&
                ViewModel.Trade_SelectedProduct != null && ViewModel.Trade_SelectedProduct.prodcode == m_Quote.prodcode)
            {
                // Only the tile showing the selected product is cleared, so tiles for other
                // products keep their amounts.
                Reset();
            }
            //图块模式下从持仓卖出：数量带入该产品的图块
            if (ViewModel.PriceMode == "1")
            {
                // Leaving the sell-from-position state clears this tile's claim on a carried
                // amount.
                if (e.PropertyName == "Account_Pro_IsPC" && !ViewModel.Account_Pro_IsPC)
                {
                    m_IsPC = false;
                }
                // When the selected product changes during a sell from position, tiles showing
                // that product set m_IsPC and all other tiles clear it, so only the matching tiles
                // take the amount.
                if (e.PropertyName == "Trade_SelectedProduct" && ViewModel.Account_Pro_IsPC &&
                    ViewModel.Trade_SelectedProduct != null && ViewModel.Trade_SelectedProduct.prodcode == m_Quote.prodcode)
                {
                    m_IsPC = true;
                }
                else if (e.PropertyName == "Trade_SelectedProduct" && ViewModel.Account_Pro_IsPC)
                {
                    m_IsPC = false;
                }
                if (e.PropertyName == "Trade_TransAmt" && ViewModel.Account_Pro_IsPC && m_IsPC)
                {
                    // The carried amount goes into both the quote and the text box, and focus
                    // moves to the box for editing.
                    m_Quote.TransAmt = ViewModel.Trade_TransAmt;
                    txtTransAmt.Text = ViewModel.Trade_TransAmt;
                    txtTransAmt.Focus();
                }
            }
            //已提交委托并打开确认界面，关闭本图块弹出的委托窗口
            if (m_IsStayTrading && e.PropertyName == "StayTrade_IsConfirmClick" && m_TradeWindow != null)
            {
                // The flag is cleared first, so later confirm notifications are ignored by this
                // tile.
                m_IsStayTrading = false;
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }

        private void PicQuoteControl_Item_GotFocus(object sender, RoutedEventArgs e)
        {
            //五档买卖盘跟随当前图块
            if (ViewModel != null && m_Quote != null)
            {
                // A failed product lookup leaves the current selection unchanged.
                RealGoldTradeProduct product = ViewModel.GetRealGoldProductFromID(m_Quote.prodcode);
                if (product != null)
                {
                    ViewModel.Trade_SelectedProduct = product;
                }
            }
        }

        private void cbLock_Checked(object sender, RoutedEventArgs e)
        {
            // While the tile is locked, the overlay grid is shown over it.
            grdOverlay.Visibility = Visibility.Visible;
        }

        private void cbLock_Unchecked(object sender, RoutedEventArgs e)
        {
            grdOverlay.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 清空图块的数量
        /// </summary>
        private void Reset()
        {
            // Clears only the quote's amount and shows the watermark again; both callers check
            // that m_Quote is not null.
            m_Quote.TransAmt = string.Empty;
            txtTransAmt.ShowWatermark();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            Trade(true);
        }

        private void btnSell_Click(object sender, RoutedEventArgs e)
        {
            Trade(false);
        }

        /// <summary>
        /// 以本图块的产品、数量和价格(买入取卖一价，卖出取买一价)打开委托下单窗口
        /// </summary>
        private void Trade(bool orientation)
        {
            if (ViewModel == null || m_Quote == null)
            {
                return;
            }
            // A watermarked box holds placeholder text, so it is emptied before the amount is
            // read.
            if (txtTransAmt.IsWatermarked)
            {
                txtTransAmt.Text = "";
            }
            RealGoldTradeProduct product = ViewModel.GetRealGoldProductFromID(m_Quote.prodcode);
            if (product == null)
            {
                // When no product matches the tile's code, an error is shown and no order window
                // opens.
                CTSMessageBox.Show(RealGoldTipMessages.Trade_Error1);
                return;
            }
            // The order window gets this view model as its DataContext, so it works from these
            // four values.
            ViewModel.Trade_SelectedProduct = product;
            ViewModel.Trade_TransAmt = txtTransAmt.Text.Trim();
            ViewModel.Trade_Orientation = orientation;
            // A buy uses ask1 and a sell uses bid1; with ask 400.5 and bid 400.2, a buy is priced
            // at 400.5 and a sell at 400.2.
            ViewModel.Trade_StayTransPrice = orientation ? m_Quote.ask1 : m_Quote.bid1;

            // Set before the dialog opens, so a confirm notification raised while it is open is
            // handled by this tile.
            m_IsStayTrading = true;
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "委托";
            m_TradeWindow.DataContext = ViewModel;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;
            // On close, content and DataContext are released, an empty amount box gets its
            // watermark back, and this tile stops acting on confirm notifications.
            m_TradeWindow.CloseEvent += () =>
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                if (txtTransAmt.Text.Trim().Equals(string.Empty))
                {
                    txtTransAmt.ShowWatermark();
                }
                m_IsStayTrading = false;
            };
            m_TradeWindow.ContentPresenter.Content = new TradeControl_StayTradeControl(true);
            // ShowDialog blocks until the window closes.
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 图块中输入了数量的产品记入PicInputField(切换小窗等时提示输入将丢失)
        /// </summary>
        private void txtTransAmt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_Quote == null || ViewModel == null)
            {
                return;
            }
            string code = m_Quote.prodcode;
            // The code counts as input only when both the box and the quote's amount are non-empty
            // and the box is not showing its watermark. Otherwise the code is removed, so clearing
            // the box removes it, and typing 10 adds it once because of the Contains check.
            if (string.IsNullOrEmpty(txtTransAmt.Text) || string.IsNullOrEmpty(m_Quote.TransAmt) || txtTransAmt.IsWatermarked)
            {
                ViewModel.PicInputField.Remove(code);
            }
            else if (!ViewModel.PicInputField.Contains(code))
            {
                ViewModel.PicInputField.Add(code);
            }
        }

        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marked handled so that the selection change does not bubble to outer selectors.
            e.Handled = true;
            RealGoldTradeProduct product = cbTradeProduct.SelectedItem as RealGoldTradeProduct;
            if (ViewModel == null || product == null)
            {
                return;
            }
            if (m_Quote != null)
            {
                // The old product's amount is cleared before the tile switches products.
                Reset();
            }
            ViewModel.Trade_SelectedProduct = product;
            m_Quote = ViewModel.GetRealGoldQuoteByID(product.prodcode);
            // Replacing DataContext rebinds the tile to the new product's quote.
            this.DataContext = m_Quote;
        }
    }
}
