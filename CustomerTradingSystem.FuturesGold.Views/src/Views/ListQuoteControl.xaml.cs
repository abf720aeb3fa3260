/*
 * Lists futures gold quotes in a data grid; selecting a row makes the matching trade product the
 * view model's selected product. The view model is read from DataContext on load and dropped on
 * unload, so a row selected while no view model is held changes nothing.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// ListQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        FuturesGoldViewModel ViewModel;
        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            this.DataContext = null;
        }

        void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as FuturesGoldViewModel;
        }

        /// <summary>
        /// 选中一行即把该合约带入下单面板
        /// </summary>
        private void dgQuote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CustomerTradingSystem.FuturesGold.Models.Quote quote = dgQuote.SelectedItem as CustomerTradingSystem.FuturesGold.Models.Quote;
            if (ViewModel != null && quote != null)
            {
                // The product is looked up by the quote's prodcode; a code with no product leaves
                // the current selection unchanged.
                CustomerTradingSystem.FuturesGold.Models.FuturesGoldTradeProduct product = ViewModel.GetFuturesGoldProductFromID(quote.prodcode);
                if (product != null)
                {
                    ViewModel.Trade_SelectedProduct = product;
                }
            }
        }
    }
}
