/*
 * Turns a row picked in the list quote grid into the trade area's selected currency. It looks up
 * the row's trade currency code through the view model cached on Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.ForeignTwo.Models;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 列表行情：选中一行即把该货币对的交易币种带入交易区
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        private ForeignTwoViewModel ViewModel;

        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        private void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForeignTwoViewModel;
        }

        private void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        private void dgQuote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled stops this bubbling SelectionChanged from reaching
            // selector ancestors.
            e.Handled = true;
            Quote quote = dgQuote.SelectedItem as Quote;
            // A cleared selection, a non-Quote item or an unknown currency code leaves
            // Trade_SelectedCurr unchanged.
            if (ViewModel != null && quote != null)
            {
                ForeignTwoCurrType currType = ViewModel.GetTradeCurrTypeByCode(quote.tradeCurrType);
                if (currType != null)
                {
                    ViewModel.Trade_SelectedCurr = currType;
                }
            }
        }
    }
}
