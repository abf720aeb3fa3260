/*
 * Shows five-level bid and ask depth for the product selected in RealGoldViewModel by binding
 * gridBidAsk to that product's Quote. The view model and quote are captured on Loaded and when the
 * product combo changes, and dropped on Unloaded. In list mode (PriceMode "0"), clicking a price
 * TextBlock sends product, direction and the clicked text to QuickTradeInfo.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 五档买卖盘：显示下单产品的买一至买五、卖一至卖五及其数量；
    /// 列表模式下点击某档价格，把产品、方向(点卖价为买入，点买价为卖出)和价格带入下单面板
    /// </summary>
    public partial class BidAskControl : UserControl
    {
        private RealGoldViewModel ViewModel;
        /// <summary>
        /// Quote currently bound to the grid; clicks use its product code.
        /// </summary>
        private Quote m_Quote;

        public BidAskControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(BidAskControl_Loaded);
            this.Unloaded += new RoutedEventHandler(BidAskControl_Unloaded);
        }

        private void BidAskControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            ShowSelectedQuote();
        }

        private void BidAskControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            m_Quote = null;
            gridBidAsk.DataContext = null;
        }

        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marked handled so that the selection change does not bubble to outer selectors.
            e.Handled = true;
            ShowSelectedQuote();
        }

        /// <summary>
        /// 买卖盘区域绑定到当前下单产品的行情
        /// </summary>
        private void ShowSelectedQuote()
        {
            // Without a view model or a selected product nothing changes, and the grid keeps its
            // previous quote.
            if (ViewModel != null && ViewModel.Trade_SelectedProduct != null)
            {
                m_Quote = ViewModel.GetRealGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                gridBidAsk.DataContext = m_Quote;
            }
        }

        private void BidAsk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks are ignored in any price mode other than "0", and also before a quote is
            // bound.
            if (ViewModel == null || m_Quote == null || ViewModel.PriceMode != "0")
            {
                return;
            }
            TextBlock t = sender as TextBlock;
            // Direction comes from the TextBlock's name: a name starting with "ask" gives true, a
            // buy at the ask price, and any other name gives false, a sell at the bid price.
            bool orientation = t.Name.StartsWith("ask");
            ViewModel.QuickTradeInfo(m_Quote.prodcode, orientation, t.Text);
        }
    }
}
