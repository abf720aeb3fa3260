/*
 * Shows the positions grid from the view model's GetProData result, which is a list holding the
 * data table, the column headers and the column-index info, in that order. Selling, by context
 * menu or double-click, reads the product ID and available quantity from the row by column index
 * and passes them to Pro_SetTradeInfo. Extracting gold builds a page address from ExtractGoldPath
 * and a row value and opens it in the trade shell's browser.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 持仓管理：持仓列表，右键"卖出"(或双击)把持仓带入下单面板卖出，"提金"打开提取实物金页面
    /// </summary>
    public partial class SearchPositionControl : UserControl
    {
        private RealGoldViewModel ViewModel;

        /// <summary>
        /// 持仓附加信息：INSTID、AVLSTORG、ExtractGoldParam为持仓行中的列序号
        /// </summary>
        private RealGoldPro_ProductIcollEx realGoldPro_ProductIcollEx;

        /// <summary>
        /// 各列是否显示(与表格列顺序一致)
        /// </summary>
        private List<CustomDataHeader> m_Headers;

        public SearchPositionControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchPositionControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchPositionControl_Unloaded);
        }

        private void SearchPositionControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            InitData();
        }

        private void SearchPositionControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        /// <summary>
        /// 查询持仓并显示；无持仓时显示无数据提示
        /// </summary>
        public void InitData()
        {
            // SearchControl also calls this to refresh in place. It does nothing before Loaded or
            // after Unloaded.
            if (ViewModel == null)
            {
                return;
            }
            List<object> infoList = ViewModel.GetProData(true);
            if (infoList == null || infoList.Count == 0)
            {
                // A null or empty result returns early and leaves the previous rows and the
                // empty-data hint as they were.
                return;
            }
            DataTable dt = (DataTable)infoList[0];
            // Headers are stored before ItemsSource is set, because setting ItemsSource can
            // generate the columns, and dg_AutoGeneratingColumn reads m_Headers while that
            // happens.
            m_Headers = (List<CustomDataHeader>)infoList[1];
            realGoldPro_ProductIcollEx = (RealGoldPro_ProductIcollEx)infoList[2];
            dgPosition.ItemsSource = dt.DefaultView;
            tbDataEmpty.Visibility = dt.Rows.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 服务器标为不显示的列隐藏
        /// </summary>
        private void dg_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (m_Headers == null)
            {
                return;
            }
            // A column is hidden when its name matches an entry whose IsShow is false. Columns
            // with no matching entry stay visible.
            foreach (CustomDataHeader header in m_Headers)
            {
                if (header.Name == e.PropertyName && !header.IsShow)
                {
                    e.Column.Visibility = Visibility.Collapsed;
                }
            }
        }

        private DataRow GetMenuRow(object sender)
        {
            // Expects the context menu to be placed on a DataGridRow whose item is a DataRowView.
            ContextMenu menu = (sender as MenuItem).Parent as ContextMenu;
            DataGridRow row = menu.PlacementTarget as DataGridRow;
            return (row.Item as DataRowView).Row;
        }

        /// <summary>
        /// 取持仓行中列序号为columnIndex(字符串)的值，序号无效时返回null
        /// </summary>
        private string GetColumnValue(DataRow dr, string columnIndex)
        {
            int index;
            // Example: on a five-column row, "3" returns the fourth value, while "7", "-1" or
            // "abc" return null. It also returns null before any data has loaded.
            if (realGoldPro_ProductIcollEx != null && int.TryParse(columnIndex, out index) && index >= 0 && index < dr.ItemArray.Length)
            {
                return dr[index].ToString();
            }
            return null;
        }

        private void miSell_Click(object sender, RoutedEventArgs e)
        {
            Sell(GetMenuRow(sender));
        }

        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                Sell(((sender as DataGridRow).Item as DataRowView).Row);
            }
        }

        /// <summary>
        /// 卖出持仓：按持仓码和可用数量设置下单面板(卖出方向)
        /// </summary>
        private void Sell(DataRow dr)
        {
            if (ViewModel == null || realGoldPro_ProductIcollEx == null)
            {
                return;
            }
            MyPro myPro = new MyPro();
            myPro.INSTID = GetColumnValue(dr, realGoldPro_ProductIcollEx.INSTID);
            myPro.AVLSTORG = GetColumnValue(dr, realGoldPro_ProductIcollEx.AVLSTORG);
            // Both values are required. If either is missing, the error is shown and no order info
            // is set.
            if (myPro.INSTID == null || myPro.AVLSTORG == null)
            {
                CTSMessageBox.Show(RealGoldTipMessages.Pro_Error1);
                return;
            }
            ViewModel.Pro_SetTradeInfo(myPro);
        }

        /// <summary>
        /// 提金：在交易区浏览器中打开提取实物金页面(ExtractGoldPath)，带上该持仓的提金参数
        /// </summary>
        private void miExtractGold_Click(object sender, RoutedEventArgs e)
        {
            DataRow dr = GetMenuRow(sender);
            // The row is read first, and only then are the path and the column info checked.
            if (realGoldPro_ProductIcollEx == null || string.IsNullOrEmpty(RealGoldValues.ExtractGoldPath))
            {
                CTSMessageBox.Show(RealGoldTipMessages.Pro_Error3);
                return;
            }
            string param = GetColumnValue(dr, realGoldPro_ProductIcollEx.ExtractGoldParam);
            if (string.IsNullOrEmpty(param))
            {
                CTSMessageBox.Show(RealGoldTipMessages.Pro_Error2);
                return;
            }
            // Joins with '&' when the path already has a query string and with '?' otherwise; for
            // example "page?a=1" plus "p=2" gives "page?a=1&p=2".
            string page = RealGoldValues.ExtractGoldPath + (RealGoldValues.ExtractGoldPath.Contains("?") ? "&" : "?") + param;
            ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].OpenWebBrowser(page);
        }
    }
}
