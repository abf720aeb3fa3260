/*
 * Shows the pending-order grid and cancels an order from it. On Loaded it subscribes to the view
 * model's PropertyChanged and queries with the current QueryOrderType, and it queries again each
 * time that property changes. A query returns a table, headers for column visibility and a
 * column-index map. A left double-click or the "撤销" menu item uses the map to read the order
 * number, and the order state if present, then hands them to the view model's ResPro_Repeal. On
 * Unloaded the subscription and DataContext are released.
 */
using System.Collections.Generic;
using System.ComponentModel;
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
    /// 挂单查询：按QueryOrderType查询，双击或右键“撤销”撤销该行挂单；QueryOrderType重新赋值时刷新
    /// </summary>
    public partial class SearchStayControl : UserControl
    {
        /// <summary>
        /// Kept while loaded so the PropertyChanged handler can be detached from the same instance
        /// on Unloaded.
        /// </summary>
        private AcctMetalViewModel ViewModel;

        /// <summary>
        /// 挂单数据各字段所在的列序号
        /// </summary>
        private AcctMetalResPro_ProductIcollEx productIcollEx;

        public SearchStayControl()
        {
            InitializeComponent();
            Loaded += SearchStayControl_Loaded;
            Unloaded += SearchStayControl_Unloaded;
        }

        void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles: marking it handled keeps row selection from reaching the
            // search tabs' TabControl handler.
            e.Handled = true;
        }

        void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Detaching here stops later QueryOrderType changes from re-querying through a
                // control that has left the tree.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctMetalViewModel;
            if (ViewModel != null)
            {
                // The handler is subscribed before the first query so a type change after loading
                // is not missed.
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
                InitData();
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to QueryOrderType reloads the grid; every other property change is
            // ignored.
            if (e.PropertyName == "QueryOrderType")
            {
                InitData();
            }
        }

        /// <summary>
        /// 查询挂单并显示：列定义中不显示的列隐藏
        /// </summary>
        public void InitData()
        {
            brdDataEmpty.Visibility = Visibility.Collapsed;
            // Queries with the current order type. It uses the same three-item result shape and
            // empty-data handling as the holdings grid.
            List<object> objs = ViewModel.GetResProData(ViewModel.QueryOrderType);
            if (objs == null || objs.Count < 3)
            {
                dgStay.ItemsSource = null;
                brdDataEmpty.Visibility = Visibility.Visible;
                return;
            }
            DataTable dt = (DataTable)objs[0];
            List<CustomDataHeader> headers = (List<CustomDataHeader>)objs[1];
            // The index map is replaced on each successful load so Repeal reads columns that match
            // the rows shown.
            productIcollEx = (AcctMetalResPro_ProductIcollEx)objs[2];
            dgStay.ItemsSource = dt.DefaultView;
            if (dt.Rows.Count == 0)
            {
                brdDataEmpty.Visibility = Visibility.Visible;
            }
            // Headers and grid columns are paired by position up to the shorter count; for
            // example, 3 headers over 5 columns leave the last 2 columns unchanged.
            for (int i = 0; i < headers.Count && i < dgStay.Columns.Count; i++)
            {
                dgStay.Columns[i].Visibility = headers[i].IsShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            // PlacementTarget of the row's ContextMenu is the row that was right-clicked.
            ContextMenu cm = ((MenuItem)sender).Parent as ContextMenu;
            Repeal(cm.PlacementTarget as DataGridRow);
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                Repeal(sender as DataGridRow);
            }
        }

        /// <summary>
        /// 按ProductIcollEx中的列序号取挂单编号和挂单状态并撤销
        /// </summary>
        private void Repeal(DataGridRow dgr)
        {
            if (ViewModel == null || dgr == null || !(dgr.Item is DataRowView) || productIcollEx == null)
            {
                return;
            }
            DataRow row = ((DataRowView)dgr.Item).Row;
            int idIndex;
            // The order number is required: an unparseable or out-of-range index shows the error
            // and cancels without calling the view model.
            if (!int.TryParse(productIcollEx.commissionId, out idIndex) || idIndex >= row.ItemArray.Length)
            {
                CTSMessageBox.Show(AcctMetalTipMessages.ResPro_Error1);
                return;
            }
            MyResPro myResPro = new MyResPro();
            myResPro.commissionId = row[idIndex].ToString();
            int modeIndex;
            // The order state is optional; if its index is bad, the repeal still goes ahead with
            // commissionMode left unset.
            if (int.TryParse(productIcollEx.commissionMode, out modeIndex) && modeIndex < row.ItemArray.Length)
            {
                myResPro.commissionMode = row[modeIndex].ToString();
            }
            ViewModel.ResPro_Repeal(myResPro);
        }

        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The "more" link is only forwarded; the view model decides what it opens.
                ViewModel.OnResPro_More();
            }
        }
    }
}
