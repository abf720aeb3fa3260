/*
 * Shows the customer's positions in dgPosition and lets the user pick a row to fill in trade
 * details. When the grid loads, InitData asks the view model for a list holding a DataTable, the
 * column headers and an AcctFXPro_ProductIcollEx. That last object holds, as text, the column
 * indexes of the product id and the usable quantity. The context-menu item and a left double-click
 * both read those two cells from the chosen row into a MyPro and pass it to Pro_SetTradeInfo. The
 * last row gets its own style and a disabled menu, and an empty table is shown as one hidden blank
 * row with a visible empty-state border.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctFX.ViewModels;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    public partial class SearchPositionControl : UserControl
    {
        private AcctFXViewModel ViewModel;

        private AcctFXPro_ProductIcollEx acctFXPro_ProductIcollEx;

        public SearchPositionControl()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(SearchPositionControl_Loaded);
            Unloaded += new RoutedEventHandler(SearchPositionControl_Unloaded);

            dgPosition.Loaded += new RoutedEventHandler(dgPosition_Loaded);
        }

        void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            this.DataContext = null;
        }

        void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctFXViewModel;
        }

        void dgPosition_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            // The selection handler is attached only after the data is bound.
            dgPosition.SelectionChanged += new SelectionChangedEventHandler(dgPosition_SelectionChanged);
        }

        void dgPosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the change as handled stops it from bubbling to parent controls.
            e.Handled = true;
        }

        private void miPC_Click(object sender, RoutedEventArgs e)
        {
            MenuItem miPC = sender as MenuItem;

            // PlacementTarget is the row on which the menu was opened, so this handler only works
            // when the menu is attached to DataGridRow elements.
            ContextMenu cm = miPC.Parent as ContextMenu;

            DataGridRow dgr = cm.PlacementTarget as DataGridRow;

            DataRow row = (dgr.Item as DataRowView).Row;

            bool isSuccess = true;
            MyPro myPro = new MyPro();
            int i;
            // productId is text such as "0", meaning read row[0]. If either index fails to parse,
            // nothing is sent and Pro_Error1 is shown instead.
            if (int.TryParse(acctFXPro_ProductIcollEx.productId, out i))
            {
                myPro.productId = row[i].ToString();
            }
            else { isSuccess = false; }

            int j;
            if (int.TryParse(acctFXPro_ProductIcollEx.useableNum, out j))
            {
                myPro.useableNum = row[j].ToString();
            }
            else { isSuccess = false; }

            if (isSuccess)
            {
                this.ViewModel.Pro_SetTradeInfo(myPro);
            }
            else { CTSMessageBox.Show(AcctFXTipMessages.Pro_Error1); }
        }

        void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click selects the row. It then follows the same steps as
            // the context-menu item.
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow dgr = sender as DataGridRow;

                DataRow row = (dgr.Item as DataRowView).Row;

                bool isSuccess = true;
                MyPro myPro = new MyPro();
                int i;
                if (int.TryParse(acctFXPro_ProductIcollEx.productId, out i))
                {
                    myPro.productId = row[i].ToString();
                }
                else { isSuccess = false; }

                int j;
                if (int.TryParse(acctFXPro_ProductIcollEx.useableNum, out j))
                {
                    myPro.useableNum = row[j].ToString();
                }
                else { isSuccess = false; }

                if (isSuccess)
                {
                    this.ViewModel.Pro_SetTradeInfo(myPro);
                }
                else { CTSMessageBox.Show(AcctFXTipMessages.Pro_Error1); }
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Resets the grid before loading: a NaN row height lets rows size themselves, and the
            // empty-state border is hidden. A null or empty result leaves the grid in this state.
            dgPosition.RowHeight = Double.NaN;
            dgPosition.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = System.Windows.Visibility.Collapsed;

            List<object> objs = this.ViewModel.GetProData(true);
            if (objs != null && objs.Count > 0)
            {
                dgPosition.RowHeight = 25;
                // The list is read by position: element 0 is the table, 1 the headers and 2 the
                // column-index map.
                DataTable dt = (DataTable)objs[0];

                List<CustomDataHeader> customDataHeaders = (List<CustomDataHeader>)objs[1];
                this.acctFXPro_ProductIcollEx = (AcctFXPro_ProductIcollEx)objs[2];

                bool isAddRow = false;
                // An empty table gets one row of empty strings, so the grid still has a row. That
                // row is hidden below with a row height of 0, and column resizing is turned off.
                if (dt.Rows.Count == 0)
                {
                    isAddRow = true;
                    brdDataEmpty.Visibility = System.Windows.Visibility.Visible;
                    DataRow dr = dt.NewRow();
                    for (int k = 0; k < dt.Columns.Count; k++)
                    {
                        dr[k] = "";
                    }
                    dt.Rows.Add(dr);
                }
                dgPosition.ItemsSource = dt.DefaultView;

                // Header k controls the visibility of column k, so the generated columns must come
                // in the same order as the headers.
                for (int k = 0; k < customDataHeaders.Count; k++)
                {
                    DataGridTextColumn dgtc = (DataGridTextColumn)dgPosition.Columns[k];
                    dgtc.IsReadOnly = true;
                    bool isShow = customDataHeaders[k].IsShow;
                    if (isShow)
                    {
                        dgtc.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        dgtc.Visibility = Visibility.Collapsed;
                    }
                }

                if (isAddRow)
                {
                    dgPosition.RowHeight = 0;
                    dgPosition.CanUserResizeColumns = false;

                    // The row container can be null while it is not yet generated. UpdateLayout
                    // and ScrollIntoView force it to be built before a second try, and if it is
                    // still null the step is skipped.
                    DataGridRow dgRow = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                    if (dgRow == null)
                    {
                        dgPosition.UpdateLayout();
                        dgPosition.ScrollIntoView(dgPosition.Items[0]);
                        dgRow = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(0);
                    }
                    if (dgRow != null)
                    {
                        dgRow.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                else
                {
                    // The last row, at index Count − 1, is given the "RowStyle" resource. It is
                    // also the row whose context menu is disabled.
                    DataGridRow dgRow = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(dt.Rows.Count - 1);
                    if (dgRow == null)
                    {
                        dgPosition.UpdateLayout();
                        dgPosition.ScrollIntoView(dgPosition.Items[dt.Rows.Count - 1]);
                        dgRow = (DataGridRow)dgPosition.ItemContainerGenerator.ContainerFromIndex(dt.Rows.Count - 1);
                    }
                    if (dgRow != null)
                    {
                        dgRow.Style = this.FindResource("RowStyle") as Style;
                    }
                }

                //根据表格的表头和单元格的最长字段设置最小宽度
                for (int i = 0; i < dgPosition.Columns.Count; i++)
                {
                    double preDisplayValue;
                    double gridMinWidth;
                    double headerDisplayValue;
                    double cellDisplayValue;
                    double maxDisplayValue;

                    // Measures the current width and then the widths under SizeToCells,
                    // SizeToHeader and Auto, keeping the largest. For example, 80, 95, 60 and 95
                    // give a MinWidth of 94.9. The column is left at Auto width.
                    preDisplayValue = dgPosition.Columns[i].Width.DisplayValue;
                    gridMinWidth = preDisplayValue;

                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                    headerDisplayValue = dgPosition.Columns[i].Width.DisplayValue;
                    if (gridMinWidth < headerDisplayValue)
                    {
                        gridMinWidth = headerDisplayValue;
                    }

                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                    cellDisplayValue = dgPosition.Columns[i].Width.DisplayValue;
                    if (gridMinWidth < cellDisplayValue)
                    {
                        gridMinWidth = cellDisplayValue;
                    }

                    dgPosition.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                    maxDisplayValue = dgPosition.Columns[i].Width.DisplayValue;
                    if (gridMinWidth < maxDisplayValue)
                    {
                        gridMinWidth = maxDisplayValue;
                    }

                    dgPosition.Columns[i].MinWidth = gridMinWidth - 0.1;
                }
            }
        }

        /// <summary>
        /// 最后一行右键菜单不可用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Any failure here, such as a null placement target, is ignored, and the menu opens
            // with the item in its previous state.
            try
            {
                ContextMenu cm = sender as ContextMenu;
                DataGridRow dgr = cm.PlacementTarget as DataGridRow;
                MenuItem miPC = cm.Items[0] as MenuItem;
                // The item is enabled again on every opening, because the same menu may have been
                // disabled for the last row before.
                miPC.IsEnabled = true;
                // With 5 rows, only index 4 is disabled. In the placeholder case the blank row is
                // the only row, so the item is always disabled.
                if (dgr.GetIndex() == this.dgPosition.Items.Count - 1)
                {
                    miPC.IsEnabled = false;
                }
            }
            catch { }
        }
    }
}
