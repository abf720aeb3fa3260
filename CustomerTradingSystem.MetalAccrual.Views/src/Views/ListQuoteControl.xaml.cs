/*
 * Code-behind for the metal accrual quote list. Loaded caches the DataContext as a
 * MetalAccrualViewModel and Unloaded forgets it. A left-button release on a row hands that row's
 * Quote to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 积存金行情列表：点击行情行，将该产品设为交易区域的产品
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        private MetalAccrualViewModel ViewModel;

        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as MetalAccrualViewModel;
        }

        void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        /// <summary>
        /// 选中行情行：Quote_SelectedProduct 的 setter 设置交易产品
        /// </summary>
        private void row_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;
            // A sender that is not a DataGridRow, or a row whose item is not a Quote, yields null
            // and the click is ignored, just as it is before Loaded or after Unloaded.
            Quote quote = row == null ? null : row.Item as Quote;
            if (ViewModel != null && quote != null)
            {
                ViewModel.Quote_SelectedProduct = quote;
            }
        }
    }
}
