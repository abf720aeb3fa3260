/*
 * Code-behind for the quote list. It reads the ForexViewModel from DataContext on Loaded and drops
 * it on Unloaded, and row and button events push the chosen quote or currency pair into that view
 * model. Mouse enter and leave on a row walk down the row's visual tree to the cells panel, take
 * its third and fourth cells, and switch the Button in each between a visible style and the normal
 * list style. processSelfDefine reads the first-column checkbox of every row and rebuilds the
 * "###"-joined string of self-defined pair IDs held by the view model. Handlers that use ViewModel
 * depend on Loaded having run first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Common.Views.Views;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridCell = System.Windows.Controls.DataGridCell;
using DataGridCellsPanel = System.Windows.Controls.DataGridCellsPanel;
using DataGridTemplateColumn = System.Windows.Controls.DataGridTemplateColumn;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// ListQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        /// <summary>
        /// Set only from DataContext on Loaded, so it is null before that, after Unloaded, or when
        /// DataContext is not a ForexViewModel.
        /// </summary>
        private ForexViewModel ViewModel;

        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        private void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing DataContext as well removes the inherited binding source from the control's
            // children; the view model is read again on the next Loaded.
            ViewModel = null;
            this.DataContext = null;
        }


        private void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForexViewModel;
        }

        /// <summary>
        /// Double-clicking a row with the left button makes its Quote the selected product on the
        /// view model; other buttons are ignored.
        /// </summary>
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow selectedRow = sender as DataGridRow;
                // selectedQuote is null when the row's item is not a Quote, and that null is
                // assigned as is.
                Quote selectedQuote = selectedRow.Item as Quote;

                ViewModel.Quote_SelectedProduct = selectedQuote;
            }
        }

        private void row_MouseEnter(object sender, RoutedEventArgs e)
        {
            DataGridRow selectedRow = sender as DataGridRow;
            try
            {
                // Descends through the first child at each level until a DataGridCellsPanel is
                // found; if a level has no child, GetChild throws and the catch below logs it.
                DependencyObject parentElement = VisualTreeHelper.GetChild(selectedRow, 0);
                while (parentElement != null)
                {
                    if (parentElement.GetType() == typeof(DataGridCellsPanel))
                    {
                        break;
                    }
                    else
                    {
                        parentElement = VisualTreeHelper.GetChild(parentElement, 0);
                    }
                }

                // Children 2 and 3 of the cells panel are taken as the buy and sell cells, so this
                // depends on the column order of dgQuote, and reordering the columns changes which
                // cells get restyled.
                DependencyObject buyCell = VisualTreeHelper.GetChild(parentElement, 2);
                DependencyObject sellCell = VisualTreeHelper.GetChild(parentElement, 3);

                DependencyObject buyObject = VisualTreeHelper.GetChild(buyCell, 0);
                DependencyObject sellObject = VisualTreeHelper.GetChild(sellCell, 0);
                // Each cell is searched the same way, following the first child until an element
                // whose exact type is Button is found; a subclass of Button does not match.
                while (buyObject != null)
                {
                    if (buyObject.GetType() == typeof(Button))
                    {
                        break;
                    }
                    else
                    {
                        buyObject = VisualTreeHelper.GetChild(buyObject, 0);
                    }
                }
                while (sellObject != null)
                {
                    if (sellObject.GetType() == typeof(Button))
                    {
                        break;
                    }
                    else
                    {
                        sellObject = VisualTreeHelper.GetChild(sellObject, 0);
                    }
                }

                // The style is swapped only while the pointer is still over the row, so an enter
                // event that arrives after the pointer has left leaves the buttons unchanged.
                if (selectedRow.IsMouseOver == true)
                {
                    // If either search stopped on something other than a Button, both styles are
                    // left as they are.
                    if (buyObject.GetType() != typeof(Button) || sellObject.GetType() != typeof(Button))
                    {
                        return;
                    }

                    Button buyBtn = (Button)buyObject as Button;
                    Button sellBtn = (Button)sellObject as Button;
                    // FindResource throws when the key is absent, and the catch turns that into a
                    // log line.
                    Style newStyle = Application.Current.FindResource("ListModeButton_Visible") as Style;
                    buyBtn.Style = newStyle;
                    sellBtn.Style = newStyle;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a hover problem never reaches the user.
                WriteRuntimeLog("调用方法[row_MouseEnter]异常。" + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors row_MouseEnter with the same tree walk, but restores the ListModeButton style,
        /// and only when the pointer is no longer over the row.
        /// </summary>
        private void row_MouseLeave(object sender, RoutedEventArgs e)
        {
            DataGridRow selectedRow = sender as DataGridRow;
            try
            {
                DependencyObject parentElement = VisualTreeHelper.GetChild(selectedRow, 0);
                while (parentElement != null)
                {
                    if (parentElement.GetType() == typeof(DataGridCellsPanel))
                    {
                        break;
                    }
                    else
                    {
                        parentElement = VisualTreeHelper.GetChild(parentElement, 0);
                    }
                }

                DependencyObject buyCell = VisualTreeHelper.GetChild(parentElement, 2);
                DependencyObject sellCell = VisualTreeHelper.GetChild(parentElement, 3);

                DependencyObject buyObject = VisualTreeHelper.GetChild(buyCell, 0);
                DependencyObject sellObject = VisualTreeHelper.GetChild(sellCell, 0);
                while (buyObject != null)
                {
                    if (buyObject.GetType() == typeof(Button))
                    {
                        break;
                    }
                    else
                    {
                        buyObject = VisualTreeHelper.GetChild(buyObject, 0);
                    }
                }
                while (sellObject != null)
                {
                    if (sellObject.GetType() == typeof(Button))
                    {
                        break;
                    }
                    else
                    {
                        sellObject = VisualTreeHelper.GetChild(sellObject, 0);
                    }
                }

                if (selectedRow.IsMouseOver == false)
                {
                    if (buyObject.GetType() != typeof(Button) || sellObject.GetType() != typeof(Button))
                    {
                        return;
                    }

                    Button buyBtn = (Button)buyObject as Button;
                    Button sellBtn = (Button)sellObject as Button;
                    Style newStyle = Application.Current.FindResource("ListModeButton") as Style;
                    buyBtn.Style = newStyle;
                    sellBtn.Style= newStyle;
                }
            }
            catch (Exception ex)
            {
                WriteRuntimeLog("调用方法[row_MouseLeave]异常。" + ex.Message);
            }
        }

        private void dgQuote_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Prefixes every message with the control name before passing it to the shared runtime
        /// log.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[ListQuoteControl] " + msg);
        }

        /// <summary>
        /// 点击 买入价格 
        /// </summary>
        private void hlBuy_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Climbs from the clicked button's templated DataGridCell through its visual parents
            // until the containing DataGridRow is reached.
            Button hl = sender as Button;
            DataGridCell cell = hl.TemplatedParent as DataGridCell;
            DependencyObject parentElement = VisualTreeHelper.GetParent(cell);
            while (parentElement != null)
            {
                if (parentElement.GetType() == typeof(DataGridRow))
                {
                    break;
                }
                else
                {
                    parentElement = VisualTreeHelper.GetParent(parentElement);
                }
            }
            if (parentElement.GetType() != typeof(DataGridRow))
            {
                CTSMessageBox.Show("暂时不支持带入交易价格，请在交易区手动输入。");
                WriteRuntimeLog("点击买入价格出错，未找到所在行DataGridRow。");
                return;
            }
            else
            {
                DataGridRow selectedRow = parentElement as DataGridRow;
                Quote selectedQuote = selectedRow.Item as Quote;
                if (ViewModel != null)
                {
                    // A buy-price click crosses the pair. For a quote with BUYCURR A and SELLCURR
                    // B, the trade buy currency becomes B and the trade sell currency becomes A.
                    // Nothing changes when ViewModel is null.
                    ViewModel.Trade_SelectedBuyCurr = ViewModel.GetTradeCurrTypeByCode(selectedQuote.SELLCURR);
                    ViewModel.Trade_SelectedSellCurr = ViewModel.GetTradeCurrTypeByCode(selectedQuote.BUYCURR);
                }
            }
        }

        /// <summary>
        /// 点击 卖出价格 
        /// </summary>
        private void hlSell_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Finds the row the same way as hlBuy_MouseLeftButtonDown.
            Button hl = sender as Button;
            DataGridCell cell = hl.TemplatedParent as DataGridCell;
            DependencyObject parentElement = VisualTreeHelper.GetParent(cell);
            while (parentElement != null)
            {
                if (parentElement.GetType() == typeof(DataGridRow))
                {
                    break;
                }
                else
                {
                    parentElement = VisualTreeHelper.GetParent(parentElement);
                }
            }
            if (parentElement.GetType() != typeof(DataGridRow))
            {
                CTSMessageBox.Show("暂时不支持带入交易价格，请在交易区手动输入。");
                WriteRuntimeLog("点击买入价格出错，未找到所在行DataGridRow。");
                return;
            }
            else
            {
                DataGridRow selectedRow = parentElement as DataGridRow;
                Quote selectedQuote = selectedRow.Item as Quote;

                if (ViewModel != null)
                {
                    // Unlike the buy click, the currencies are copied straight across: BUYCURR to
                    // the trade buy currency and SELLCURR to the trade sell currency.
                    ViewModel.Trade_SelectedBuyCurr = ViewModel.GetTradeCurrTypeByCode(selectedQuote.BUYCURR);
                    ViewModel.Trade_SelectedSellCurr = ViewModel.GetTradeCurrTypeByCode(selectedQuote.SELLCURR);
                }
            }
        }

        /// <summary>
        /// 处理自定义币种对
        /// </summary>
        public void processSelfDefine()
        {
            // The list is a string of pair IDs joined by "###", such as "P1###P2###P3". Every row
            // of dgQuote is visited, the local copy is edited, and it is written back once at the
            // end.
            string selfDefineCurrPair = ViewModel.SelfDefineCurrPairs;
            for (int i = 0; i < dgQuote.Items.Count; i++)
            {
                // The checkbox named edite_checkbox is looked up in the first column's cell
                // template, using the current item's cell content as the template instance.
                FrameworkElement feCell = dgQuote.Columns[0].GetCellContent(dgQuote.Items[i]);
                DataGridTemplateColumn col = dgQuote.Columns[0] as DataGridTemplateColumn;
                CheckBox chkSelectState = col.CellTemplate.FindName("edite_checkbox", feCell) as CheckBox;
                Quote _quote = dgQuote.Items.GetItemAt(i) as Quote;
                string quoteCode = _quote.CurrPairId;
                if (chkSelectState.IsChecked == true)
                {
                    //添加到自定义
                    if (selfDefineCurrPair.IndexOf(quoteCode) < 0)
                    {
                        if (string.IsNullOrEmpty(selfDefineCurrPair))
                        {
                            selfDefineCurrPair = _quote.CurrPairId;
                        }
                        else
                        {
                            selfDefineCurrPair += "###" + _quote.CurrPairId;
                        }
                    }
                    _quote.IsSelfDefine = true;//绑定datagrid的itemssouce有更新问题，使用这个强制刷新
                }
                else
                {
                    if (selfDefineCurrPair.IndexOf(quoteCode) >= 0)
                    {
                        // Removal tries three shapes in turn. "###ID" anywhere is cut out, so
                        // "P1###P2###P3" minus P2 gives "P1###P3". Failing that, a leading "ID###"
                        // is dropped, so "P1###P2" minus P1 gives "P2". Failing both, the ID is
                        // taken as the only entry and the list becomes empty.
                        string codeStr = "###" + quoteCode;

                        if (selfDefineCurrPair.IndexOf(codeStr) >= 0)
                        {
                            int index = selfDefineCurrPair.IndexOf(codeStr);
                            int len = codeStr.Length;
                            string first = selfDefineCurrPair.Substring(0, index);
                            string second = selfDefineCurrPair.Substring(index + len);
                            selfDefineCurrPair = first + second;
                        }
                        else
                        {
                            string codeStrLast = quoteCode + "###";
                            if (selfDefineCurrPair.IndexOf(codeStrLast) >= 0)
                            {
                                selfDefineCurrPair = selfDefineCurrPair.Substring(codeStrLast.Length);
                            }
                            else
                            {
                                selfDefineCurrPair = string.Empty;
                            }
                        }
                    }
                    // Every unchecked row has IsSelfDefine cleared, whether or not its pair was in
                    // the list.
                    _quote.IsSelfDefine = false;
                }
            }
            // Assigning the property once after the loop hands the final string to the view model
            // in a single update.
            ViewModel.SelfDefineCurrPairs = selfDefineCurrPair;
        }
    }
}
