/*
 * Shows the position list in dgPosition from the view model's GetProData(true) result. That result
 * is read by position: a DataTable, a list of column headers, and a map of column indexes. A left
 * double-click on a row, or the context menu item, reads product, cash sign, direction and amounts
 * from the row through that map and passes them to Pro_SetTradeInfo. SearchControl also calls
 * InitData to refresh the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 持仓管理：双击或右键“平仓”把持仓带入交易区
    /// </summary>
    public partial class SearchPositionControl : UserControl
    {
        private AcctOTViewModel ViewModel;
        /// <summary>
        /// Holds the column index map from the last InitData; while it is null, SetTradeInfo
        /// ignores clicks.
        /// </summary>
        private AcctOTPro_ProductIcollEx acctOTPro_ProductIcollEx;

        public SearchPositionControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchPositionControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchPositionControl_Unloaded);
            this.dgPosition.Loaded += new RoutedEventHandler(dgPosition_Loaded);
        }

        private void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctOTViewModel;
        }

        private void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        private void dgPosition_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is fetched here as well, so InitData has it whichever Loaded handler
            // runs first.
            if (ViewModel == null)
            {
                ViewModel = this.DataContext as AcctOTViewModel;
            }
            InitData();
        }

        private void miPC_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's parent is the ContextMenu, and its PlacementTarget is the row the
            // menu was opened on.
            ContextMenu c = ((MenuItem)sender).Parent as ContextMenu;
            SetTradeInfo(c.PlacementTarget as DataGridRow);
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                SetTradeInfo(sender as DataGridRow);
            }
        }

        /// <summary>
        /// 按列索引(ProductIcollEx)取出产品、账户类型、方向和数量
        /// </summary>
        private void SetTradeInfo(DataGridRow row)
        {
            if (row == null || acctOTPro_ProductIcollEx == null || !(row.Item is DataRowView))
            {
                return;
            }
            DataRow dr = ((DataRowView)row.Item).Row;
            MyPro myPro = new MyPro();
            // Each map field holds a column index as text, which GetColumn turns into the cell
            // value.
            myPro.productID = GetColumn(dr, acctOTPro_ProductIcollEx.productID);
            myPro.cashSign = GetColumn(dr, acctOTPro_ProductIcollEx.cashSign);
            myPro.direction = GetColumn(dr, acctOTPro_ProductIcollEx.direction);
            myPro.lastNum = GetColumn(dr, acctOTPro_ProductIcollEx.lastNum);
            myPro.usedNum = GetColumn(dr, acctOTPro_ProductIcollEx.usedNum);
            // Only product ID and used amount are required; the other fields may stay null.
            if (myPro.productID == null || myPro.usedNum == null)
            {
                CTSMessageBox.Show(AcctOTTipMessages.Pro_Error1);
                return;
            }
            ViewModel.Pro_SetTradeInfo(myPro);
        }

        private string GetColumn(DataRow dr, string index)
        {
            int i;
            // Non-numeric or out-of-range indexes give null; for example, index "7" on a
            // five-column row returns null.
            if (int.TryParse(index, out i) && i >= 0 && i < dr.ItemArray.Length)
            {
                return dr[i].ToString();
            }
            return null;
        }

        public void InitData()
        {
            // The empty-data marker is hidden first; if no data comes back, the method returns and
            // the grid keeps its previous contents.
            this.brdDataEmpty.Visibility = Visibility.Collapsed;
            List<object> objList = ViewModel.GetProData(true);
            if (objList == null || objList.Count == 0)
            {
                return;
            }
            // Item 0 is the table, item 1 the headers and item 2 the column index map; the casts
            // throw if the list has a different layout.
            DataTable dt = (DataTable)objList[0];
            List<CustomDataHeader> headers = (List<CustomDataHeader>)objList[1];
            acctOTPro_ProductIcollEx = (AcctOTPro_ProductIcollEx)objList[2];
            if (dt.Rows.Count == 0)
            {
                this.brdDataEmpty.Visibility = Visibility.Visible;
            }
            this.dgPosition.ItemsSource = dt.DefaultView;
            // Forces a layout pass after ItemsSource is set, so the grid's columns are in place
            // before their visibility is applied.
            this.dgPosition.UpdateLayout();
            // Headers match columns by position; extra entries on either side are left unchanged.
            for (int i = 0; i < headers.Count && i < this.dgPosition.Columns.Count; i++)
            {
                this.dgPosition.Columns[i].Visibility = headers[i].IsShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
