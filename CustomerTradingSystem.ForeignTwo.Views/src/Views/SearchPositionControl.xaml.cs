/*
 * Code-behind for the dgPosition grid. When the control loads it takes its ForeignTwoViewModel
 * from DataContext. When the grid loads, InitData fetches ViewModel.GetProData(true), binds the
 * DataTable, hides columns per header, shows an empty-state border over a hidden placeholder row
 * when there is no data, and fixes column minimum widths. A left double-click or the context-menu
 * item reads currType, cashSign, amt and tradeDir from the row at the indexes held in
 * foreignTwoPro_ProductIcollEx. It passes them to ViewModel.Pro_SetTradeInfo, or shows Pro_Error1.
 * Row actions therefore rely on InitData having stored that map first.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using CustomerTradingSystem.ForeignTwo.ViewModels;
using CustomerTradingSystem.ForeignTwo.Models;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    public partial class SearchPositionControl : UserControl
    {
        ForeignTwoViewModel ViewModel;
        /// <summary>
        /// Its currType, cashSign, amt and tradeDir properties are strings holding DataTable column
        /// positions; InitData sets it from the third list item.
        /// </summary>
        ForeignTwoPro_ProductIcollEx foreignTwoPro_ProductIcollEx;

        /// <summary>
        /// 构造模块
        /// </summary>
        public SearchPositionControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchPositionControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchPositionControl_Unloaded);
            // The grid's own Loaded event, not the control's, triggers the data load.
            this.dgPosition.Loaded += new RoutedEventHandler(dgPosition_Loaded);
        }

        /// <summary>
        /// 卸载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // DataContext is cleared along with the reference, so if the control is loaded again
            // it needs a new DataContext before its Loaded handler can find a view model.
            ViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// 加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The 'as' cast leaves ViewModel null when the DataContext is not a
            // ForeignTwoViewModel.
            ViewModel = this.DataContext as ForeignTwoViewModel;
        }

        void dgPosition_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            dgPosition.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(dgPosition_SelectionChanged);
        }

        /// <summary>
        /// 选择行的变化事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgPosition_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops it bubbling from the grid to ancestor
            // elements; the row selection itself still changes.
            e.Handled = true; //*屏蔽选择行的变化事件
        }

        /// <summary>
        /// 点击 平仓  左键双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow row = sender as DataGridRow;
                // Row.Item is a DataRowView because InitData binds the table's DefaultView.
                DataRow dr = (row.Item as DataRowView).Row;
                bool isMarket = true;
                MyPro pro = new MyPro();

                int currTypeIndex =0;
                // Each field follows the same pattern: the map value is parsed as a column index,
                // so currType "2" reads dr[2]. A non-numeric value, or an index at or beyond the
                // row's column count, clears isMarket, but the remaining fields are still read.
                if (int.TryParse(foreignTwoPro_ProductIcollEx.currType, out currTypeIndex))
                {
                    if (currTypeIndex < dr.ItemArray.Length)
                    {
                        pro.currType = dr[currTypeIndex].ToString();
                    }
                    else
                    {
                        isMarket = false;
                    }
                }
                else
                {
                    isMarket = false;
                }

                int cashSignIndex = 0;
                if (int.TryParse(foreignTwoPro_ProductIcollEx.cashSign, out cashSignIndex))
                {
                    if (cashSignIndex < dr.ItemArray.Length)
                    {
                        pro.cashSign = dr[cashSignIndex].ToString();
                    }
                    else
                    {
                        isMarket = false;
                    }
                }
                else
                {
                    isMarket = false;
                }

                int amtIndex = 0;
                if (int.TryParse(foreignTwoPro_ProductIcollEx.amt, out amtIndex))
                {
                    if (amtIndex < dr.ItemArray.Length)
                    {
                        pro.amt = dr[amtIndex].ToString();
                    }
                    else
                    {
                        isMarket = false;
                    }
                }
                else
                {
                    isMarket = false;
                }

                int tradeDirIndex =0;
                if (int.TryParse(foreignTwoPro_ProductIcollEx.tradeDir, out tradeDirIndex))
                {
                    if (tradeDirIndex < dr.ItemArray.Length)
                    {
                        pro.tradeDir = dr[tradeDirIndex].ToString();
                    }
                    else
                    {
                        isMarket = false;
                    }
                }
                else
                {
                    isMarket = false;
                }

                // All four fields must have resolved; if any failed, nothing is sent to the view
                // model and Pro_Error1 is shown instead.
                if (isMarket)
                {
                    ViewModel.Pro_SetTradeInfo(pro);
                    return;
                }
                CTSMessageBox.Show(ForeignTwoTipMessages.Pro_Error1);
            }
        }

        /// <summary>
        /// 左击菜单的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miPC_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            // The menu item is reached through its ContextMenu, whose PlacementTarget is the row
            // it was opened on.
            DataGridRow row = contextMenu.PlacementTarget as DataGridRow;
            DataRow dr = (row.Item as DataRowView).Row;
            bool isMarket = true;
            MyPro pro = new MyPro();

            int currTypeIndex = 0;
            if (int.TryParse(foreignTwoPro_ProductIcollEx.currType, out currTypeIndex))
            {
                // Unlike row_MouseDoubleClick, these indexes are not compared with the row's
                // column count, so an index past the last column makes the DataRow indexer throw
                // rather than reach Pro_Error1.
                pro.currType = dr[currTypeIndex].ToString();
            }
            else
            {
                isMarket = false;
            }

            int cashSignIndex = 0;
            if (int.TryParse(foreignTwoPro_ProductIcollEx.cashSign, out cashSignIndex))
            {
                pro.cashSign = dr[cashSignIndex].ToString();
            }
            else
            {
                isMarket = false;
            }

            int amtIndex = 0;
            if (int.TryParse(foreignTwoPro_ProductIcollEx.amt, out amtIndex))
            {
                pro.amt = dr[amtIndex].ToString();
            }
            else
            {
                isMarket = false;
            }

            int tradeDirIndex = 0;
            if (int.TryParse(foreignTwoPro_ProductIcollEx.tradeDir, out tradeDirIndex))
            {
                pro.tradeDir = dr[tradeDirIndex].ToString();
            }
            else
            {
                isMarket = false;
            }

            if (isMarket)
            {
                ViewModel.Pro_SetTradeInfo(pro);
                return;
            }
            CTSMessageBox.Show(ForeignTwoTipMessages.Pro_Error1);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Resets the grid to automatic row height and resizable columns, so an earlier
            // empty-data layout (zero height, no resizing) does not carry over.
            this.dgPosition.RowHeight = double.NaN;
            this.dgPosition.CanUserResizeColumns = true;

            // The empty-state border stays hidden unless the table turns out to have no rows.
            brdDataEmpty.Visibility = Visibility.Collapsed;

            // The list is expected as [0] DataTable, [1] List<CustomDataHeader>, [2]
            // ForeignTwoPro_ProductIcollEx. A null or empty list leaves the grid's items as they
            // were, with only the defaults set above.
            List<object> lstObj = ViewModel.GetProData(true);
            if (lstObj != null && lstObj.Count > 0)
            {
                this.dgPosition.RowHeight = 25;

                DataTable dtPro = lstObj[0] as DataTable;
                List<CustomDataHeader> lsHeader = lstObj[1] as List<CustomDataHeader>;
                foreignTwoPro_ProductIcollEx = lstObj[2] as ForeignTwoPro_ProductIcollEx;
                bool isNoData = false;
                // With no rows, one row of empty strings is added to the DataTable object taken
                // from the list, so the grid has an item whose row can be hidden below.
                if (dtPro.Rows.Count == 0)
                {
                    isNoData = true;
                    brdDataEmpty.Visibility = Visibility.Visible;
                    DataRow newRow = dtPro.NewRow();
                    for (int i = 0; i < dtPro.Columns.Count; i++)
                    {
                        newRow[i] = "";
                    }
                    dtPro.Rows.Add(newRow);
                }

                // lsHeader[i] sets column i of the grid, so header order must match
                // dgPosition.Columns order, and the grid must have at least lsHeader.Count text
                // columns.
                this.dgPosition.ItemsSource = dtPro.DefaultView;
                //*判断是否显示
                for (int i = 0; i < lsHeader.Count; i++)
                {
                    DataGridTextColumn textColumn = this.dgPosition.Columns[i] as DataGridTextColumn;
                    textColumn.IsReadOnly = true;
                    bool isShow = lsHeader[i].IsShow;
                    if (isShow)
                    {
                        textColumn.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        textColumn.Visibility = Visibility.Collapsed;
                    }
                }
                //*空数据显示
                if (isNoData)
                {
                    // Zero row height, plus hiding the placeholder's row container, leaves only
                    // the headers above brdDataEmpty.
                    this.dgPosition.RowHeight = 0;
                    this.dgPosition.CanUserResizeColumns = false;
                    DataGridRow row = dgPosition.ItemContainerGenerator.ContainerFromIndex(0) as DataGridRow;

                    // Under virtualisation the row container may not exist yet. A layout pass and
                    // ScrollIntoView generate it; if it is still missing, the placeholder is left
                    // visible at zero height.
                    if (row == null)
                    {
                        dgPosition.UpdateLayout();
                        dgPosition.ScrollIntoView(dgPosition.Items[0]);

                        row = dgPosition.ItemContainerGenerator.ContainerFromIndex(0) as DataGridRow;
                    }
                    if (row != null)
                        row.Visibility = Visibility.Hidden;
                }

                // Every column, collapsed ones included, is measured in turn under its current
                // width, SizeToCells, SizeToHeader and Auto. The largest display value becomes the
                // minimum width, and the width itself is left as Auto.
                for (int i = 0; i < this.dgPosition.Columns.Count; i++)
                {
                    double beforeAutoWidth = this.dgPosition.Columns[i].Width.DisplayValue;
                    double maxWidth = beforeAutoWidth;

                    this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                    double autoCellWidth = this.dgPosition.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoCellWidth)
                    {
                        maxWidth = autoCellWidth;
                    }

                    this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                    double autoHeaderWidth = this.dgPosition.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoHeaderWidth)
                    {
                        maxWidth = autoHeaderWidth;
                    }

                    this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                    double autoSelfWidth = this.dgPosition.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoSelfWidth)
                    {
                        maxWidth = autoSelfWidth;
                    }

                    // Example: current 80, cells 60, header 95 and auto 90 give maxWidth 95 and
                    // MinWidth 94.9.
                    this.dgPosition.Columns[i].MinWidth = maxWidth-0.1;
                }
            }
        }
    }
}
