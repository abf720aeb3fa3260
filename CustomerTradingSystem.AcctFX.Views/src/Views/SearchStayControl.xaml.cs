/*
 * Shows the pending-order table built by the view model and cancels an order from a row's context
 * menu or a left double-click. When the grid loads, InitData asks GetResProData for a three-item
 * list: a DataTable, per-column header settings, and an object whose commissionId holds a column
 * index. It binds the table and shows or hides each column from its header. Repeal reads the order
 * number at that stored index in the chosen row and passes it to ResPro_Repeal. An empty result
 * gets a hidden placeholder row so the grid still has columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.AcctFX.ViewModels;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 挂单管理：列出可撤销的挂单，右键“撤销”或双击行撤销
    /// </summary>
    public partial class SearchStayControl : UserControl
    {
        private AcctFXViewModel ViewModel;

        /// <summary>
        /// 委托单号所在的列
        /// </summary>
        private AcctFXResPro_ProductIcollEx acctFXResPro_ProductIcollEx;

        public SearchStayControl()
        {
            InitializeComponent();
            Loaded += SearchStayControl_Loaded;
            Unloaded += SearchStayControl_Unloaded;
            // 表格加载后才能按生成的列设置显示和宽度
            dgStay.Loaded += dgStay_Loaded;
        }

        private void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This can still be null here; InitData reads DataContext again itself.
            ViewModel = DataContext as AcctFXViewModel;
        }

        private void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            DataContext = null;
        }

        private void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            dgStay.SelectionChanged += dgStay_SelectionChanged;
        }

        private void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed SelectionChanged event handled stops it bubbling to ancestors'
            // handlers that do not ask for handled events.
            e.Handled = true;
        }

        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            // The row comes from the menu's PlacementTarget, so the menu must open on a
            // DataGridRow; anything else gives null and Repeal does nothing.
            ContextMenu menu = (sender as MenuItem).Parent as ContextMenu;
            Repeal(menu.PlacementTarget as DataGridRow);
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left double-click cancels; other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                Repeal(sender as DataGridRow);
            }
        }

        /// <summary>
        /// 按列索引取该行的委托单号后撤单；列索引不可用时提示撤单失败
        /// </summary>
        private void Repeal(DataGridRow row)
        {
            // Nothing happens until InitData has stored the column-index object. Example:
            // commissionId "3" on a six-column row sends dr[3] as a string. "abc", "-1" or "6"
            // show the error message instead.
            if (ViewModel == null || row == null || acctFXResPro_ProductIcollEx == null)
            {
                return;
            }
            DataRow dr = (row.Item as DataRowView).Row;
            int index;
            if (int.TryParse(acctFXResPro_ProductIcollEx.commissionId, out index) && index >= 0 && index < dr.ItemArray.Length)
            {
                MyResPro myResPro = new MyResPro();
                myResPro.commissionId = dr[index].ToString();
                ViewModel.ResPro_Repeal(myResPro);
            }
            else
            {
                CTSMessageBox.Show(AcctFXTipMessages.ResPro_Error1);
            }
        }

        /// <summary>
        /// 初始化数据：无数据时加一个隐藏的空行，让表格生成列
        /// </summary>
        public void InitData()
        {
            // ViewModel may not be set yet when the grid's Loaded runs, so DataContext is read
            // here too.
            if (ViewModel == null)
            {
                ViewModel = DataContext as AcctFXViewModel;
            }
            if (ViewModel == null)
            {
                return;
            }
            // Defaults are restored and the empty notice hidden first. A null or short result
            // (fewer than 3 items) returns with those defaults and the previous ItemsSource.
            dgStay.RowHeight = double.NaN;
            dgStay.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = Visibility.Collapsed;

            List<object> objs = ViewModel.GetResProData();
            if (objs == null || objs.Count < 3)
            {
                return;
            }
            dgStay.RowHeight = 25;
            DataTable dt = (DataTable)objs[0];
            List<CustomDataHeader> headers = (List<CustomDataHeader>)objs[1];
            acctFXResPro_ProductIcollEx = (AcctFXResPro_ProductIcollEx)objs[2];

            bool isAddRow = false;
            // The placeholder is one row of empty strings, added to the DataTable that
            // GetResProData returned.
            if (dt.Rows.Count == 0)
            {
                isAddRow = true;
                brdDataEmpty.Visibility = Visibility.Visible;
                DataRow dataRow = dt.NewRow();
                for (int k = 0; k < dt.Columns.Count; k++)
                {
                    dataRow[k] = "";
                }
                dt.Rows.Add(dataRow);
            }
            dgStay.ItemsSource = dt.DefaultView;

            // Headers are applied by position up to the shorter count. Example: 5 headers and 7
            // columns leave the last two columns visible and editable.
            for (int k = 0; k < headers.Count && k < dgStay.Columns.Count; k++)
            {
                dgStay.Columns[k].IsReadOnly = true;
                dgStay.Columns[k].Visibility = headers[k].IsShow ? Visibility.Visible : Visibility.Collapsed;
            }

            if (isAddRow)
            {
                // A row height of 0 and no column resizing keep the placeholder out of sight.
                dgStay.RowHeight = 0;
                dgStay.CanUserResizeColumns = false;
                DataGridRow dgRow = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                // The row container may not exist yet after binding, so a layout pass and
                // ScrollIntoView force row 0 to be generated before it is hidden. If it still
                // comes back null, the zero row height alone hides it.
                if (dgRow == null)
                {
                    dgStay.UpdateLayout();
                    dgStay.ScrollIntoView(dgStay.Items[0]);
                    dgRow = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                }
                if (dgRow != null)
                {
                    dgRow.Visibility = Visibility.Hidden;
                }
            }
        }

        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnResPro_More();
            }
        }
    }
}
