/*
 * Shows pending orders from the view model's GetResProData result, which is a list holding the
 * data table, the column headers and the column-index info, in that order. An order is cancelled
 * on a context-menu click or a left double-click. Cancelling reads the order number from the
 * column whose index commissionNum gives and passes it to ResPro_Repeal.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 委托管理：在途委托列表，右键"撤销委托"(或双击)撤单
    /// </summary>
    public partial class SearchStayControl : UserControl
    {
        private RealGoldViewModel ViewModel;

        /// <summary>
        /// 委托附加信息：commissionNum为委托行中委托号的列序号
        /// </summary>
        private RealGoldResPro_ProductIcollEx realGoldResPro_ProductIcollEx;

        /// <summary>
        /// Column visibility entries from the last load; dg_AutoGeneratingColumn hides the columns
        /// that are marked as not shown.
        /// </summary>
        private List<CustomDataHeader> m_Headers;

        public SearchStayControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_Unloaded);
        }

        private void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            InitData();
        }

        private void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        /// <summary>
        /// 查询在途委托并显示；无委托时显示无数据提示
        /// </summary>
        public void InitData()
        {
            // SearchControl calls this to refresh in place. It does nothing while the page is
            // unloaded.
            if (ViewModel == null)
            {
                return;
            }
            List<object> list_resObj = ViewModel.GetResProData();
            if (list_resObj == null || list_resObj.Count == 0)
            {
                // An empty result keeps the rows that are already shown.
                return;
            }
            DataTable dt = (DataTable)list_resObj[0];
            // Headers are stored before ItemsSource is set, so column generation can see them.
            m_Headers = (List<CustomDataHeader>)list_resObj[1];
            realGoldResPro_ProductIcollEx = (RealGoldResPro_ProductIcollEx)list_resObj[2];
            dgStay.ItemsSource = dt.DefaultView;
            tbDataEmpty.Visibility = dt.Rows.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        private void dg_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (m_Headers == null)
            {
                return;
            }
            foreach (CustomDataHeader header in m_Headers)
            {
                if (header.Name == e.PropertyName && !header.IsShow)
                {
                    e.Column.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            // Expects the menu to be placed on a DataGridRow that is bound to a DataRowView.
            ContextMenu menu = (sender as MenuItem).Parent as ContextMenu;
            DataGridRow row = menu.PlacementTarget as DataGridRow;
            Repeal((row.Item as DataRowView).Row);
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                Repeal(((sender as DataGridRow).Item as DataRowView).Row);
            }
        }

        /// <summary>
        /// 撤销该行委托：委托号取自commissionNum指定的列
        /// </summary>
        private void Repeal(DataRow dr)
        {
            if (ViewModel == null)
            {
                return;
            }
            int index;
            // Example: commissionNum "2" on a six-column row reads the third value. A non-number,
            // a negative value or an index past the last column shows the error, and nothing is
            // cancelled.
            if (realGoldResPro_ProductIcollEx == null || !int.TryParse(realGoldResPro_ProductIcollEx.commissionNum, out index)
                || index < 0 || index >= dr.ItemArray.Length)
            {
                CTSMessageBox.Show(RealGoldTipMessages.ResPro_Error1);
                return;
            }
            MyResPro myResPro = new MyResPro();
            myResPro.commissionNum = dr[index].ToString();
            ViewModel.ResPro_Repeal(myResPro);
        }
    }
}
