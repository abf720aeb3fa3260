/*
 * Shows the customer's positions in a DataGrid and lets the user act on a row. On Loaded the
 * control takes its DataContext as the MetalAccrualViewModel. When the grid loads, InitData gets a
 * DataTable, its header list and a column-index map from ViewModel.GetProData(true). It binds the
 * table, hides the columns marked as not shown, adds a hidden placeholder row when the table is
 * empty, and sets each column's minimum width. A row double-click and the context-menu items read
 * product fields from the clicked DataRow through the index map. They then pass a MyPro to the
 * view model, either to fill in the trade panel or to open the transfer page. ContextMenu_Opened
 * decides whether the position item can be seen and used for that row.
 */
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 持仓信息画面
    /// </summary>
    public partial class TabPositionControl : UserControl
    {
        /// <summary>
        /// Set from DataContext on Loaded and cleared on Unloaded; InitData and every row handler
        /// call through it, so they need it to be set.
        /// </summary>
        private MetalAccrualViewModel ViewModel;
        /// <summary>
        /// Holds the position of each needed column as a string. Each handler parses that string
        /// with Int32.TryParse to index the DataRow. It stays null until InitData finds a non-empty
        /// result list.
        /// </summary>
        private MetalAccrualPro_ProductIcollEx metalAccrualPro_ProductIcollEx = null;

        public TabPositionControl()
        {
            this.InitializeComponent();
            //事件关联
            this.Loaded += new RoutedEventHandler(TabPositionControl_Loaded);
            // On Unloaded, both the view-model reference and the DataContext are dropped, so a
            // later Loaded reads whatever DataContext is then in place.
            this.Unloaded += new RoutedEventHandler(TabPositionControl_Unloaded);
            //加载数据
            this.dgPosition.Loaded += new RoutedEventHandler(dgPosition_Loaded);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TabPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TabPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            //配置ViewModel
            this.ViewModel = this.DataContext as MetalAccrualViewModel;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgPosition_Loaded(object sender, RoutedEventArgs e)
        {
            // InitData runs first, so the grid is bound and its columns set before selection
            // changes can be received.
            InitData();
            // SelectionChanged is a bubbling routed event. Marking it handled keeps a row
            // selection from reaching enclosing Selector controls.
            this.dgPosition.SelectionChanged += new SelectionChangedEventHandler(dgPosition_SelectionChanged);
        }

        /// <summary>
        /// 行选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgPosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only stops the bubbling; no selection state is read here.
            e.Handled = true;
        }

        //处理右键菜单建仓
        private void miPC_Click(object sender, RoutedEventArgs e)
        {
            // Walks from the clicked MenuItem to its ContextMenu, then to the row it was opened
            // on, then to the DataRow behind that row's DataRowView. Any step that is not of the
            // expected type ends the handler silently.
            MenuItem item = sender as MenuItem;
            if (item != null)
            {
                ContextMenu contextMenu = item.Parent as ContextMenu;
                if (contextMenu != null)
                {
                    DataGridRow dataGridRow = contextMenu.PlacementTarget as DataGridRow;
                    if (dataGridRow != null)
                    {
                        DataRow row = ((System.Data.DataRowView)dataGridRow.Item).Row;
                        // Stays true only if all five column indexes parse; one failure blocks the
                        // call to the view model and shows Pro_Error1 instead.
                        bool flag = true;
                        MyPro pro = new MyPro();
                        int index;
                        // For example, if prodCode holds "2", productID becomes row[2].ToString().
                        if (Int32.TryParse(metalAccrualPro_ProductIcollEx.prodCode, out index))
                        {
                            pro.productID = row[index].ToString();
                        }
                        else
                        {
                            flag = false;
                        }

                        if (Int32.TryParse(metalAccrualPro_ProductIcollEx.Balance, out index))
                        {
                            pro.balance = row[index].ToString();
                        }
                        else
                        {
                            flag = false;
                        }

                        if (Int32.TryParse(metalAccrualPro_ProductIcollEx.AVLSTORG, out index))
                        {
                            pro.activeBalance = row[index].ToString();
                        }
                        else
                        {
                            flag = false;
                        }

                        if (Int32.TryParse(metalAccrualPro_ProductIcollEx.AVGPRICE, out index))
                        {
                            pro.avePrice = row[index].ToString();
                        }
                        else
                        {
                            flag = false;
                        }
                        if (Int32.TryParse(metalAccrualPro_ProductIcollEx.isTransfer, out index))
                        {
                            pro.isTransfer = row[index].ToString();
                        }
                        else
                        {
                            flag = false;
                        }
                        // With all five fields (product, balance, available balance, average
                        // price, transfer flag) read, the view model fills in the trade panel from
                        // the MyPro.
                        if (flag)
                        {
                            ViewModel.Pro_SetTradeInfo(pro);
                        }
                        else
                        {
                            Common.Views.Views.CTSMessageBox.Show(MetalAccrualTipMessages.Pro_Error1);
                        }
                    }
                }
            }
        }

        void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click acts; other buttons fall through with no effect.
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow dgr = sender as DataGridRow;
                // The row's Item is cast to DataRowView because the grid is bound to
                // DataTable.DefaultView in InitData.
                DataRow row = ((System.Data.DataRowView)dgr.Item).Row;
                bool flag = true;
                MyPro pro = new MyPro();
                int index;
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.prodCode, out index))
                {
                    // Each parsed index is also checked against the row's column count. An index
                    // past the end clears the flag, so the row is not indexed out of range.
                    if (index < row.ItemArray.Length)
                    {
                        pro.productID = row[index].ToString();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.Balance, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.balance = row[index].ToString();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.AVLSTORG, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.activeBalance = row[index].ToString();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.AVGPRICE, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.avePrice = row[index].ToString();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.isTransfer, out index))
                {
                    if (index < row.ItemArray.Length)
                    {

                        pro.isTransfer = row[index].ToString();
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
                // Same result as the context-menu path: either Pro_SetTradeInfo or the Pro_Error1
                // message.
                if (flag)
                {
                    ViewModel.Pro_SetTradeInfo(pro);
                }
                else
                {
                    Common.Views.Views.CTSMessageBox.Show(MetalAccrualTipMessages.Pro_Error1);
                }
            }
        }

        #region 数据初始化
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Resets to defaults before loading: a NaN RowHeight means rows size to their content,
            // and the empty-data notice starts hidden.
            dgPosition.RowHeight = Double.NaN;
            dgPosition.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = Visibility.Collapsed;
            //持仓量的数据集合
            List<object> datalist = ViewModel.GetProData(true);
            if (datalist != null)
            {
                if (datalist.Count > 0)
                {
                    // Rows get a fixed 25-unit height whenever data came back; the empty case
                    // below overrides this with 0.
                    dgPosition.RowHeight = 25;
                    //数据集
                    System.Data.DataTable dataTable = (System.Data.DataTable)datalist[0];
                    //数据表头
                    List<CustomDataHeader> listHeader = (List<CustomDataHeader>)datalist[1];
                    //列索引
                    metalAccrualPro_ProductIcollEx = (MetalAccrualPro_ProductIcollEx)datalist[2];

                    //由于不显示DataGrid的表头，将表头从DataTable中添加到Row结构中
                    //查询的数据为空时，需要添加一行，否则，表头不能创建
                    bool IsNoData = false;
                    // With no rows, the empty-data notice is shown and IsNoData is recorded, so
                    // the placeholder row can be hidden after binding.
                    if (dataTable.Rows.Count == 0)
                    {
                        IsNoData = true;
                        brdDataEmpty.Visibility = Visibility.Visible;
                        //将表头添加到Row的结构中，并设置显示
                        System.Data.DataRow dataTableRow = dataTable.NewRow();
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                        {
                            // Every cell of the placeholder row is an empty string, so it shows no
                            // values even before it is hidden.
                            dataTableRow[i] = "";
                        }
                        dataTable.Rows.Add(dataTableRow);
                    }

                    // After binding, the grid's columns are reached by position, so header i is
                    // taken to describe grid column i. Each of them is cast to DataGridTextColumn.
                    this.dgPosition.ItemsSource = dataTable.DefaultView;
                    //设置DataTable的表头
                    for (int i = 0; i < listHeader.Count; i++)
                    {
                        DataGridTextColumn dataGridColumn = (DataGridTextColumn)dgPosition.Columns[i];
                        dataGridColumn.IsReadOnly = true;
                        // IsShow on each header picks Visible or Collapsed for its column. Every
                        // column listed is made read-only.
                        bool flag = listHeader[i].IsShow;
                        if (flag)
                        {
                            dataGridColumn.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            dataGridColumn.Visibility = Visibility.Collapsed;
                        }
                    }
                    #region 数据为空时，隐藏一行空数据
                    if (IsNoData)
                    {
                        // Zero row height and no column resizing keep the placeholder from taking
                        // up space or being dragged.
                        dgPosition.RowHeight = 0;
                        dgPosition.CanUserResizeColumns = false;
                        // The row container may not be generated yet, for example under
                        // virtualization. UpdateLayout and ScrollIntoView force it to be made
                        // before a second lookup. If it is still null, the row is left as it is.
                        DataGridRow dgRow = (DataGridRow)this.dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                        if (dgRow == null)
                        {
                            this.dgPosition.UpdateLayout();
                            this.dgPosition.ScrollIntoView(this.dgPosition.Items[0]);
                            dgRow = (DataGridRow)this.dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                        }
                        if (dgRow != null)
                        {
                            dgRow.Visibility = Visibility.Hidden;
                        }
                    }
                    #endregion
                    #region 列宽自适应 列头和内容宽度比较
                    // For each column the code reads the displayed width four times: as it stands,
                    // then sized to cells, to header and to Auto. The largest becomes MinWidth,
                    // less 0.1, and the column is left at Auto width. For example, readings of 60,
                    // 80, 50 and 80 give a MinWidth of 79.9.
                    for (int i = 0; i < this.dgPosition.Columns.Count; i++)
                    {
                        double headerWidth = this.dgPosition.Columns[i].Width.DisplayValue;
                        double minWidth = headerWidth;
                        this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                        double cellSizeToCells = this.dgPosition.Columns[i].Width.DisplayValue;
                        if (minWidth < cellSizeToCells) minWidth = cellSizeToCells;
                        this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                        double cellSizeToHeader = this.dgPosition.Columns[i].Width.DisplayValue;
                        if (minWidth < cellSizeToHeader) minWidth = cellSizeToHeader;
                        this.dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                        double cellAuto = this.dgPosition.Columns[i].Width.DisplayValue;
                        if (minWidth < cellAuto) minWidth = cellAuto;
                        this.dgPosition.Columns[i].MinWidth = minWidth - 0.1;
                    }
                    #endregion
                }
            }
        }
        #endregion

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            // The item at position 1 of the menu is taken to be the open-position item; this
            // handler only changes its visibility and enabled state.
            MenuItem miPC = contextMenu.Items.GetItemAt(1) as MenuItem;
            DataGridRow dataGridRow = contextMenu.PlacementTarget as DataGridRow;
            DataRow row = ((System.Data.DataRowView)dataGridRow.Item).Row;
            // Set to true when any needed column cannot be read. At the end this hides the item
            // whatever the other checks decided.
            bool flag = false;
            string isTransfer = "";
            string activeBalance = "";
            int index;
            if (Int32.TryParse(metalAccrualPro_ProductIcollEx.isTransfer, out index))
            {
                if (index < row.ItemArray.Length)
                {
                    isTransfer = row[index].ToString();
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                flag = true;
            }
            if (Int32.TryParse(metalAccrualPro_ProductIcollEx.AVLSTORG, out index))
            {
                if (index < row.ItemArray.Length)
                {
                    activeBalance = row[index].ToString();
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                flag = true;
            }
            // The item starts visible. If the transfer flag is "0", it is hidden. If the flag is
            // something else, the item is disabled when the available balance parses to zero
            // ("0.00" counts) and hidden when the balance is not numeric. When the transfer flag
            // is empty, IsEnabled is left as it was.
            miPC.Visibility = Visibility.Visible;
            if (!string.IsNullOrEmpty(isTransfer))
            {
                miPC.IsEnabled = true;
                if (isTransfer == "0")
                {
                    miPC.Visibility = Visibility.Collapsed;
                }
                else
                {
                    double balance;
                    if (Double.TryParse(activeBalance, out balance))
                    {
                        if (balance == 0.0D)
                        {
                            miPC.IsEnabled = false;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                }
            }
            if (flag)
            {
                miPC.Visibility = Visibility.Collapsed;
            }
        }

        private void miTransfer_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            bool flag = false;
            MyPro pro = new MyPro();
            // Only acts while the clicked item is visible. It reads the product code, gold type
            // and gold balance info from the row, then opens the transfer browser page through the
            // view model. If the gold type or balance info cannot be read, or the product-code
            // index does not parse, it shows Transfer_Error instead.
            if (item.Visibility == Visibility.Visible)
            {
                ContextMenu contextMenu = item.Parent as ContextMenu;
                DataGridRow dataGridRow = contextMenu.PlacementTarget as DataGridRow;
                DataRow row = ((System.Data.DataRowView)dataGridRow.Item).Row;
                int index;
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.prodCode, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.productID = row[index].ToString();
                    }
                }
                else
                {
                    flag = true;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.goldTypeNo, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.goldTypeNo = row[index].ToString();
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
                if (Int32.TryParse(metalAccrualPro_ProductIcollEx.goldbalanceinfo, out index))
                {
                    if (index < row.ItemArray.Length)
                    {
                        pro.goldbalanceinfo = row[index].ToString();
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
                if (!flag)
                {
                    ViewModel.ShowTransferWebBrowser(pro);
                }
                else
                {
                    Common.Views.Views.CTSMessageBox.Show(MetalAccrualTipMessages.Transfer_Error);
                }
            }
        }
    }
}
