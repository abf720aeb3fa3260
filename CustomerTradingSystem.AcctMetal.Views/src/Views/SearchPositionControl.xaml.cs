/*
 * Shows the holdings grid and turns a row into a close-position fill in the trade area. On Loaded
 * it takes the view model and queries the holdings. It expects a three-item result: a table,
 * column headers that decide which grid columns are shown, and a map giving the column index of
 * each needed field. A left double-click or the context-menu item reads the product, cash sign and
 * available amount from the row through that map and passes them to the view model. Both paths do
 * nothing until a query has succeeded.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 持仓查询：双击或右键“平仓”把该行的品种、钞汇和可用数量填入交易区域
    /// </summary>
    public partial class SearchPositionControl : UserControl
    {
        /// <summary>
        /// Set on Loaded and cleared on Unloaded; InitData and SetTradeInfo return early while it
        /// is null.
        /// </summary>
        private AcctMetalViewModel ViewModel;

        /// <summary>
        /// 持仓数据各字段所在的列序号
        /// </summary>
        private AcctMetalPro_ProductIcollEx productIcollEx;

        public SearchPositionControl()
        {
            InitializeComponent();
            Loaded += SearchPositionControl_Loaded;
            Unloaded += SearchPositionControl_Unloaded;
        }

        void dgPosition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles: marking it handled keeps row selection from reaching the
            // search tabs' TabControl handler.
            e.Handled = true;
        }

        void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            // Clearing DataContext drops this control's reference to the view model once it leaves
            // the visual tree.
            this.DataContext = null;
        }

        void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctMetalViewModel;
            InitData();
        }

        /// <summary>
        /// 查询持仓并显示：列定义中不显示的列隐藏
        /// </summary>
        public void InitData()
        {
            if (ViewModel == null)
            {
                return;
            }
            // The empty-data border is hidden first and shown again below for a failed query or a
            // table with no rows.
            brdDataEmpty.Visibility = Visibility.Collapsed;
            List<object> objs = ViewModel.GetProData(true);
            // Fewer than three items counts as a failed query: the grid is emptied so stale rows
            // are not left behind.
            if (objs == null || objs.Count < 3)
            {
                dgPosition.ItemsSource = null;
                brdDataEmpty.Visibility = Visibility.Visible;
                return;
            }
            DataTable dt = (DataTable)objs[0];
            List<CustomDataHeader> headers = (List<CustomDataHeader>)objs[1];
            // The index map is replaced on each successful load, so later double-clicks read
            // indexes that match the table now shown.
            productIcollEx = (AcctMetalPro_ProductIcollEx)objs[2];
            dgPosition.ItemsSource = dt.DefaultView;
            if (dt.Rows.Count == 0)
            {
                brdDataEmpty.Visibility = Visibility.Visible;
            }
            // Headers and grid columns are paired by position, and only the shorter count is used.
            // For example, with 5 headers and 4 columns only the first 4 headers apply, and any
            // extra columns keep their current visibility.
            for (int i = 0; i < headers.Count && i < dgPosition.Columns.Count; i++)
            {
                dgPosition.Columns[i].Visibility = headers[i].IsShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void miPC_Click(object sender, RoutedEventArgs e)
        {
            // The menu item sits in the row's ContextMenu, whose PlacementTarget is the row that
            // was right-clicked.
            ContextMenu cm = ((MenuItem)sender).Parent as ContextMenu;
            SetTradeInfo(cm.PlacementTarget as DataGridRow);
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double-click fills the trade area.
            if (e.ChangedButton == MouseButton.Left)
            {
                SetTradeInfo(sender as DataGridRow);
            }
        }

        /// <summary>
        /// 按ProductIcollEx中的列序号取品种代码、钞汇标志和可用数量
        /// </summary>
        private void SetTradeInfo(DataGridRow dgr)
        {
            if (ViewModel == null || dgr == null || !(dgr.Item is DataRowView) || productIcollEx == null)
            {
                return;
            }
            DataRow row = ((DataRowView)dgr.Item).Row;
            int productIndex, cashSignIndex, usedNumIndex;
            // Each index arrives as a string. All three must parse and fall inside the row,
            // otherwise the error message is shown and nothing is filled. For example, prodcode
            // "2" on a six-column row reads row[2].
            if (int.TryParse(productIcollEx.prodcode, out productIndex) && productIndex < row.ItemArray.Length
                && int.TryParse(productIcollEx.cashsign, out cashSignIndex) && cashSignIndex < row.ItemArray.Length
                && int.TryParse(productIcollEx.avibalance, out usedNumIndex) && usedNumIndex < row.ItemArray.Length)
            {
                MyPro myPro = new MyPro();
                myPro.productID = row[productIndex].ToString();
                myPro.cashSign = row[cashSignIndex].ToString();
                myPro.usedNum = row[usedNumIndex].ToString();
                // Values are passed as text; the view model decides how to fill the trade fields
                // from them.
                ViewModel.Pro_SetTradeInfo(myPro);
            }
            else
            {
                CTSMessageBox.Show(AcctMetalTipMessages.Pro_Error1);
            }
        }
    }
}
