/*
 * Quote list grid whose row selection becomes the trade panel's selected product in the
 * RealGoldViewModel taken from DataContext while the grid is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 列表行情：选中一行即把该产品带入下单面板
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        /// <summary>
        /// Set on Loaded and cleared on Unloaded; selections made while it is null are ignored.
        /// </summary>
        private RealGoldViewModel ViewModel;

        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        private void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
        }

        private void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        private void dgQuote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //不再向上传递，避免外层选择控件误处理
            e.Handled = true;
            // The item is null when the selection is cleared.
            Quote quote = dgQuote.SelectedItem as Quote;
            if (ViewModel != null && quote != null)
            {
                // A row whose code has no tradeable product leaves the current product unchanged.
                RealGoldTradeProduct product = ViewModel.GetRealGoldProductFromID(quote.prodcode);
                if (product != null)
                {
                    ViewModel.Trade_SelectedProduct = product;
                }
            }
        }
    }
}
