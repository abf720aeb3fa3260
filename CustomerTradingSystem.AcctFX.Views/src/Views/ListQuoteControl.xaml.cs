/*
 * Code-behind for a quote grid that takes an AcctFXViewModel from DataContext on load and drops it
 * on unload. Row and button handlers push the chosen Quote into that view model. A left
 * double-click on a row selects its Quote. A buy or sell price button walks up the visual tree to
 * its row, selects that Quote, then sets Trade_Orientation. Hovering a row walks down the tree to
 * restyle the buttons in its third and fourth cells.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.AcctFX.Models;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridCell = System.Windows.Controls.DataGridCell;
using DataGridCellsPanel = System.Windows.Controls.DataGridCellsPanel;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    public partial class ListQuoteControl : UserControl
    {
        /// <summary>
        /// Set only by Loaded and cleared by Unloaded, so every handler that uses it needs the
        /// control loaded with an AcctFXViewModel as DataContext.
        /// </summary>
        private AcctFXViewModel ViewModel;

        public ListQuoteControl()
        {
            InitializeComponent();

            // In simulation mode the control is drawn at 70% opacity over a transparent
            // background.
            if (Common.Models.GlobalValues.IsSimulationInterface)
            {
                Opacity = 0.7;
                this.Background = Brushes.Transparent;
            }

            Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        private void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting DataContext to null locally stops it inheriting from the parent, so after a
            // reload ViewModel stays null unless DataContext is set again.
            ViewModel = null;
            this.DataContext = null;
        }

        private void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // 'as' gives null rather than throwing when DataContext is missing or of another type.
            ViewModel = this.DataContext as AcctFXViewModel;
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only the left button selects; a row item that is not a Quote is passed on as null.
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow dgr = sender as DataGridRow;
                Quote quoteTarget = dgr.Item as Quote;
                ViewModel.Quote_SelectedProduct = quoteTarget;
            }
        }

        private void row_MouseEnter(object sender, RoutedEventArgs e)
        {
            DataGridRow dataRow = sender as DataGridRow;
            try
            {
                //取得DataGridRow里边的Border层，通过该层来取得DataGridCellsPanel
                //从一行得到包含单元格区域
                DependencyObject parentObject = VisualTreeHelper.GetChild(dataRow, 0);
                // Follows only each element's first child, so the DataGridCellsPanel must lie on
                // that chain of the row template.
                while (parentObject != null && parentObject.GetType() != typeof(DataGridCellsPanel))
                {
                    parentObject = VisualTreeHelper.GetChild(parentObject, 0);
                }
                //从单元格区域得到第3和第4列控件(买入价列和卖出价列)
                DependencyObject dgcs = VisualTreeHelper.GetChild(parentObject, 2);//买入价列
                DependencyObject dgce = VisualTreeHelper.GetChild(parentObject, 3);//卖出价列
                //得到买入价列ContentPresenter
                DependencyObject cps = VisualTreeHelper.GetChild(dgcs, 0);
                //得到卖出价列ContentPresenter
                DependencyObject cpe = VisualTreeHelper.GetChild(dgce, 0);

                //从ContentPresenter对象里面查找Button
                while (cps != null && cps.GetType() != typeof(Button))
                {
                    // Same first-child descent inside each cell until its Button is reached; if
                    // the chain runs out, GetChild throws and the catch logs it.
                    cps = VisualTreeHelper.GetChild(cps, 0);
                }
                while (cpe != null && cpe.GetType() != typeof(Button))
                {
                    cpe = VisualTreeHelper.GetChild(cpe, 0);
                }

                if (dataRow.IsMouseOver)//当鼠标移动到此行
                {
                    // Both buttons must be found or neither is restyled.
                    if (cps.GetType() != typeof(Button) || cpe.GetType() != typeof(Button))
                    { 
                        return;
                    }
                    Button btnCps = cps as Button;
                    Button btnCpe = cpe as Button;
                    // One shared style is applied to both buttons; FindResource throws if the key
                    // is absent, which the catch logs.
                    Style styleCps = Application.Current.FindResource("ListModeButton_Visible") as Style;
                    btnCps.Style = styleCps;
                    btnCpe.Style = styleCps;
                }
            }
            catch (Exception ex)
            {
                // Errors from the tree walk or style lookup are logged and swallowed, so hovering
                // never raises to the grid.
                WriteRuntimeLog("调用方法[row_MouseEnter]异常。" + ex.Message);
            }
        }

        private void row_MouseLeave(object sender, RoutedEventArgs e)
        {
            DataGridRow dataRow = sender as DataGridRow;
            try
            {
                //取得DataGridRow里边的Border层，通过该层来取得DataGridCellsPanel
                //从一行得到包含单元格区域
                DependencyObject parentObject = VisualTreeHelper.GetChild(dataRow, 0);
                while (parentObject != null && parentObject.GetType() != typeof(DataGridCellsPanel))
                {
                    parentObject = VisualTreeHelper.GetChild(parentObject, 0);
                }
                //从单元格区域得到第3和第4列控件(买入价列和卖出价列)
                DependencyObject dgcs = VisualTreeHelper.GetChild(parentObject, 2);//买入价列
                DependencyObject dgce = VisualTreeHelper.GetChild(parentObject, 3);//卖出价列
                //得到买入价列ContentPresenter
                DependencyObject cps = VisualTreeHelper.GetChild(dgcs, 0);
                //得到卖出价列ContentPresenter
                DependencyObject cpe = VisualTreeHelper.GetChild(dgce, 0);

                //从ContentPresenter对象里面查找Button
                while (cps != null && cps.GetType() != typeof(Button))
                {
                    cps = VisualTreeHelper.GetChild(cps, 0);
                }
                while (cpe != null && cpe.GetType() != typeof(Button))
                {
                    cpe = VisualTreeHelper.GetChild(cpe, 0);
                }

                // Mirror of the enter handler, restoring the ListModeButton style once the row no
                // longer reports the mouse over it.
                if (!dataRow.IsMouseOver)//当鼠标离开此行
                {
                    if (cps.GetType() != typeof(Button) || cpe.GetType() != typeof(Button))
                    {
                        return;
                    }
                    Button btnCps = cps as Button;
                    Button btnCpe = cpe as Button;
                    Style styleCps = Application.Current.FindResource("ListModeButton") as Style;
                    btnCps.Style = styleCps;
                    btnCpe.Style = styleCps;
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
        /// Takes the button's TemplatedParent as its DataGridCell, then climbs parents until a
        /// DataGridRow appears and selects that row's Quote; otherwise it shows a message, logs,
        /// and leaves the selection unchanged.
        /// </summary>
        private void SellBuyClickHandle(object sender)
        {
            Button ButtonRate = sender as Button;
            DataGridCell parentCells = ButtonRate.TemplatedParent as DataGridCell;
            DependencyObject parentObject = VisualTreeHelper.GetParent(parentCells);
            while (parentObject != null && parentObject.GetType() != typeof(DataGridRow))
            {
                parentObject = VisualTreeHelper.GetParent(parentObject);
            }
            if (parentObject.GetType() != typeof(DataGridRow))
            {
                CTSMessageBox.Show("暂时不支持带入交易价格，请在交易区手动输入。");
                WriteRuntimeLog("点击买入价格出错，未找到所在行DataGridRow。");
                return;
            }
            DataGridRow currentRow = parentObject as DataGridRow;            
            Quote quoteTarget = currentRow.Item as Quote;
            ViewModel.Quote_SelectedProduct = quoteTarget;
        }

        private void WriteRuntimeLog(string msg)
        {
            // The class-name prefix tells this control's log lines apart.
            Common.ViewModels.LogHelper.WriteRuntimeLog("[ListQuoteControl] " + msg);
        }

        private void hlBuy_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            SellBuyClickHandle(sender);
            // Runs after SellBuyClickHandle, even when that returned early without a row; buy sets
            // false.
            ViewModel.Trade_Orientation = false;
        }

        private void hlSell_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            SellBuyClickHandle(sender);
            // Sell mirrors buy with Trade_Orientation true.
            ViewModel.Trade_Orientation = true;
        }
    }
}
