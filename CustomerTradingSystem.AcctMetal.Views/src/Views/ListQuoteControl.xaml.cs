/*
 * Code-behind for the list-style quote grid. It caches the AcctMetalViewModel from DataContext on
 * Loaded and drops it on Unloaded. A row double-click, or a buy/sell click inside a row, pushes
 * that row's Quote into ViewModel.Quote_SelectedProduct, and the buy/sell clicks also set
 * Trade_Orientation. Hovering a row swaps the style of the buttons in its third and fourth cells
 * between ListModeButton_Visible and ListModeButton. The click handlers dereference the cached
 * view model, so they rely on Loaded having run with an AcctMetalViewModel as DataContext.
 */
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// ListQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        /// <summary>
        /// Set only in the Loaded handler and cleared in Unloaded; it is null if DataContext is not
        /// an AcctMetalViewModel.
        /// </summary>
        private AcctMetalViewModel ViewModel = null;
        public ListQuoteControl()
        {
            this.InitializeComponent();
            // In the simulation interface the control is drawn semi-transparent over a transparent
            // background.
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
            }
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            // Detaches the view model from the control's bindings as well as from the cached
            // field.
            this.DataContext = null;
        }

        void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctMetalViewModel;
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                System.Windows.Controls.DataGridRow dataGridRow = sender as System.Windows.Controls.DataGridRow;
                // The row's Item is its bound Quote; an item that is not a Quote yields null,
                // which is then assigned as the selected product.
                CustomerTradingSystem.AcctMetal.Models.Quote quoteP = dataGridRow.Item as CustomerTradingSystem.AcctMetal.Models.Quote;
                ViewModel.Quote_SelectedProduct = quoteP;
            }
        }

        private void row_MouseEnter(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.DataGridRow row = sender as System.Windows.Controls.DataGridRow;
            DependencyObject obj = null;
            DependencyObject obj1 = null;
            DependencyObject obj2 = null;
            try
            {
            // Walks the first-child chain from the row down to its DataGridCellsPanel and takes
            // the children at indexes 2 and 3, the third and fourth cells. It then walks each
            // cell's first-child chain down to the first Button.
            obj = VisualTreeHelper.GetChild(row, 0);
            while (!(obj == null || obj.GetType() == typeof(System.Windows.Controls.DataGridCellsPanel)))
            {
                obj = VisualTreeHelper.GetChild(obj, 0);
            }
            DependencyObject cell1 = VisualTreeHelper.GetChild(obj, 2);
            DependencyObject cell2 = VisualTreeHelper.GetChild(obj, 3);
            obj1 = VisualTreeHelper.GetChild(cell1, 0);
            obj2 = VisualTreeHelper.GetChild(cell2, 0);
            while (!(obj1 == null || obj1.GetType() == typeof(Button)))
            {
                obj1 = VisualTreeHelper.GetChild(obj1, 0);
            }

            while (!(obj2 == null || obj2.GetType() == typeof(Button)))
            {
                obj2 = VisualTreeHelper.GetChild(obj2, 0);
            }
            // The style swap happens only if the row is still under the mouse when the handler
            // runs.
            if (row.IsMouseOver)
            {
                if (obj1.GetType() != typeof(Button) || obj2.GetType() != typeof(Button))
                {
                    return;
                }
                Button btn1 = obj1 as Button;
                Button btn2 = obj2 as Button;
                Style style = Application.Current.FindResource("ListModeButton_Visible") as Style;
                btn1.Style = style;
                btn2.Style = style;
            }
            }
            catch (Exception er)
            {
                // Any exception from the tree walk, such as a template without the expected depth
                // or cell count, is logged with the handler name instead of propagating.
                WriteRuntimeLog("调用方法[row_MouseEnter]异常。" + er.Message);
            }
        }

        /// <summary>
        /// Mirror of row_MouseEnter: the same walk reaches the third and fourth cells' buttons, and
        /// ListModeButton is restored once the mouse has left the row.
        /// </summary>
        private void row_MouseLeave(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.DataGridRow row = sender as System.Windows.Controls.DataGridRow;
            DependencyObject obj = null;
            DependencyObject obj1 = null;
            DependencyObject obj2 = null;
            try
            {
            obj = VisualTreeHelper.GetChild(row, 0);
            while (!(obj == null || obj.GetType() == typeof(System.Windows.Controls.DataGridCellsPanel)))
            {
                obj = VisualTreeHelper.GetChild(obj, 0);
            }
            DependencyObject cell1 = VisualTreeHelper.GetChild(obj, 2);
            DependencyObject cell2 = VisualTreeHelper.GetChild(obj, 3);
            obj1 = VisualTreeHelper.GetChild(cell1, 0);
            obj2 = VisualTreeHelper.GetChild(cell2, 0);
            while (!(obj1 == null || obj1.GetType() == typeof(Button)))
            {
                obj1 = VisualTreeHelper.GetChild(obj1, 0);
            }

            while (!(obj2 == null || obj2.GetType() == typeof(Button)))
            {
                obj2 = VisualTreeHelper.GetChild(obj2, 0);
            }
            if (!row.IsMouseOver)
            {
                if (obj1.GetType() != typeof(Button) || obj2.GetType() != typeof(Button))
                {
                    return;
                }
                Button btn1 = obj1 as Button;
                Button btn2 = obj2 as Button;
                Style style = Application.Current.FindResource("ListModeButton") as Style;
                btn1.Style = style;
                btn2.Style = style;
            }
            }
            catch (Exception er)
            {
                WriteRuntimeLog("调用方法[row_MouseLeave]异常。" + er.Message);
            }
        }

        private void dgQuote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void SellBuyClickHandle(object sender)
        {
            Button button = sender as Button;
            // The clicked Button is expected to sit in a DataGridCell's template; the walk climbs
            // visual parents from that cell until it reaches the owning DataGridRow.
            System.Windows.Controls.DataGridCell cell = button.TemplatedParent as System.Windows.Controls.DataGridCell;
            DependencyObject obj = VisualTreeHelper.GetParent(cell);
            while (!(obj == null || obj.GetType() == typeof(System.Windows.Controls.DataGridRow)))
            {
                obj = VisualTreeHelper.GetParent(obj);
            }
            // If no row is found, the user is told to enter the price in the trade area by hand,
            // and the selected product is left as it was.
            if (obj.GetType() != typeof(System.Windows.Controls.DataGridRow))
            {
                CTSMessageBox.Show("暂时不支持带入交易价格，请在交易区手动输入。");
                WriteRuntimeLog("点击买入价格出错，未找到所在行DataGridRow。");
                return;
            }
            System.Windows.Controls.DataGridRow dataGridRow = obj as System.Windows.Controls.DataGridRow;
            CustomerTradingSystem.AcctMetal.Models.Quote quoteP = dataGridRow.Item as CustomerTradingSystem.AcctMetal.Models.Quote;
            ViewModel.Quote_SelectedProduct = quoteP;
        }

        private void WriteRuntimeLog(string msg)
        {
            // Every message from this control is tagged with the control name in the runtime log.
            LogHelper.WriteRuntimeLog("[ListQuoteControl] " + msg);
        }

        private void hlBuy_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            this.SellBuyClickHandle(sender);
            // The direction is set even when SellBuyClickHandle returned early without finding a
            // row; false means buy and true means sell.
            ViewModel.Trade_Orientation = false;//买
        }

        private void hlSell_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            this.SellBuyClickHandle(sender);
            ViewModel.Trade_Orientation = true;//卖
        }
    }
}
