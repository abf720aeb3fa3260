/*
 * Code-behind for a grid of plan and reserved orders. On load it takes a MetalAccrualViewModel
 * from DataContext and listens to its property changes. When dgStay loads, InitData asks the view
 * model for a table, its headers and a descriptor of column positions, then binds the table, hides
 * columns and sizes them. The right-click handlers use those positions to read product, agreement
 * and menu-state values from the clicked row, then ask the view model to view, modify or repeal
 * that order. InitData reads ViewModel, so it depends on TabPlanControl_Loaded having set it.
 */
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Timers;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.MetalAccrual.Models;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;
using DataGridAutoGeneratingColumnEventArgs = System.Windows.Controls.DataGridAutoGeneratingColumnEventArgs;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 计划及预约挂单
    /// </summary>
    public partial class TabPlanControl : UserControl
    {
        #region 属性
        /// <summary>
        /// Set from DataContext when the control loads and cleared when it unloads; the handlers
        /// below assume it is set.
        /// </summary>
        private MetalAccrualViewModel ViewModel;
        /// <summary>
        /// Filled only by InitData, from the third element of the view model's data. Its menulist,
        /// prodCode and AgreementId strings are column positions in the table rows, which the menu
        /// handlers parse.
        /// </summary>
        private MetalAccrualResPro_ProductIcollEx metalAccrualResPro_ProductIcollEx;
        /// <summary>
        /// 右键菜单 点击的行
        /// </summary>
        private DataGridRow m_Clickrow;
        #endregion

        #region 方法
        public TabPlanControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TabPlanControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TabPlanControl_Unloaded);
            dgStay.Loaded += new RoutedEventHandler(dgStay_Loaded);
        }
        private void TabPlanControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Detaching the handler before dropping the reference stops the view model's event
                // from keeping this control alive.
                this.ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            this.DataContext = null;
        }
        private void TabPlanControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as MetalAccrualViewModel;
            this.ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }
        private void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            dgStay.SelectionChanged += new SelectionChangedEventHandler(dgStay_SelectionChanged);
        }
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Pro_Repeal_IsSuccess")
            {
            }
        }
        private void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the event handled stops the grid's selection change from bubbling on to
            // selection handlers of ancestor controls.
            e.Handled = true;
        }
        public void InitData()
        {
            // A reload forgets the row remembered from an earlier menu click.
            m_Clickrow = null;
            // NaN is the grid's automatic row height. It remains only when the view model returns
            // no data; otherwise it is replaced by 25 or 0 below.
            dgStay.RowHeight = double.NaN;
            dgStay.CanUserResizeColumns = true;

            brdDataEmpty.Visibility = Visibility.Collapsed;
            // The list is read by position: element 0 is the DataTable, 1 the header list and 2
            // the column-position descriptor. A null or empty list leaves the grid as it was,
            // apart from the resets above.
            List<object> objList = ViewModel.GetResProData();
            if (objList != null)
            {
                if (objList.Count > 0)
                {
                    dgStay.RowHeight = 25;
                    DataTable resproTable = (DataTable)objList[0];
                    List<CustomDataHeader> Headers = (List<CustomDataHeader>)objList[1];
                    metalAccrualResPro_ProductIcollEx = (MetalAccrualResPro_ProductIcollEx)objList[2];
                    bool isAddRow = false;
                    // With no rows, the empty-data notice is shown and one row of empty strings is
                    // added so the grid has an item; that row is hidden further down.
                    if (resproTable.Rows.Count == 0)
                    {
                        isAddRow = true;
                        brdDataEmpty.Visibility = Visibility.Visible;
                        DataRow dr = resproTable.NewRow();
                        for (int i = 0; i < resproTable.Columns.Count; i++)
                        {
                            dr[i] = "";
                        }
                        resproTable.Rows.Add(dr);
                    }
                    ///数据
                    dgStay.ItemsSource = resproTable.DefaultView;
                    ///列头
                    for (int i = 0; i < Headers.Count; i++)
                    {
                        // Headers are matched to grid columns by position, so Headers[i] decides
                        // whether the i-th column is visible. The cast requires that column to be
                        // a text column.
                        DataGridTextColumn textC = (DataGridTextColumn)dgStay.Columns[i];
                        textC.IsReadOnly = true;

                        bool isShow = Headers[i].IsShow;

                        if (isShow)
                        {
                            textC.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            textC.Visibility = Visibility.Collapsed;
                        }
                    }

                    #region 如果没有数据，则隐藏数据行
                    if (isAddRow)
                    {
                        // In the placeholder case, the 25-pixel height set above is overridden
                        // with 0 and column resizing is turned off.
                        dgStay.RowHeight = 0;
                        dgStay.CanUserResizeColumns = false;

                        // The row container may not exist yet. UpdateLayout and ScrollIntoView
                        // make the grid generate it before one more lookup; if it is still
                        // missing, the row is left as it is.
                        DataGridRow row = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                        if (row == null)
                        {
                            dgStay.UpdateLayout();
                            dgStay.ScrollIntoView(dgStay.Items[0]);
                            row = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                        }
                        if (row != null)
                        {
                            row.Visibility = Visibility.Hidden;
                        }
                    }
                    #endregion

                    #region 自动调节列宽
                    // Each column's largest width reading across its current width, SizeToHeader,
                    // SizeToCells and Auto becomes its minimum width, and the column ends on Auto.
                    // For example, readings of 80, 60, 120 and 120 give a MinWidth of 119.9.
                    for (int i = 0; i < dgStay.Columns.Count; i++)
                    {
                        double widthset = dgStay.Columns[i].Width.DisplayValue;
                        double maxset = widthset;
                        dgStay.Columns[i].Width = new DataGridLength(0.0, DataGridLengthUnitType.SizeToHeader);
                        double header = dgStay.Columns[i].Width.DisplayValue;
                        if (maxset < header)
                            maxset = header;

                        dgStay.Columns[i].Width = new DataGridLength(0.0, DataGridLengthUnitType.SizeToCells);
                        double cell = dgStay.Columns[i].Width.DisplayValue;
                        if (maxset < cell)
                            maxset = cell;

                        dgStay.Columns[i].Width = new DataGridLength(0.0, DataGridLengthUnitType.Auto);
                        double auto = dgStay.Columns[i].Width.DisplayValue;
                        if (maxset < auto)
                            maxset = auto;

                        dgStay.Columns[i].MinWidth = maxset - 0.1;
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// The cell in column menulist holds codes separated by '|', one per menu item in order. 0
        /// collapses the item, 1 shows it and 2 disables it, and each item reached is first
        /// re-enabled. For "1|2|0", the first item is shown, the second disabled and the third
        /// collapsed.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            DataGridRow row = contextMenu.PlacementTarget as DataGridRow;
            DataRow dataRow = ((DataRowView)row.Item).Row;
            int index = 0;
            int menulist;
            string strenable = "";
            if (metalAccrualResPro_ProductIcollEx.menulist != null)
            {
                if (int.TryParse(metalAccrualResPro_ProductIcollEx.menulist, out menulist))
                {
                    if (menulist < dataRow.ItemArray.Length)
                    {
                        strenable = dataRow[menulist].ToString();
                    }
                }
            }
            // If menulist is missing, not a number or past the row's end, the text stays empty and
            // the split yields one empty entry. The method then returns, leaving the items as the
            // previous opening set them.
            string[] enableArray = strenable.Split('|');
            if (enableArray == null || enableArray.GetValue(0).ToString() == "")
            {
                return;
            }
            foreach (string strIndex in enableArray)
            {
                int showInt = Convert.ToInt32(strIndex);
                // An exception while updating an item, such as a code beyond the last menu item,
                // is swallowed, and the remaining codes are still processed.
                try
                {
                    MenuItem item = contextMenu.Items.GetItemAt(index) as MenuItem;
                    item.IsEnabled = true;
                    if (showInt == 0)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                    else if (showInt == 1)
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    else if (showInt == 2)
                    {
                        item.IsEnabled = false;
                    }
                    index++;
                }
                catch { }
            }
        }
        /// <summary>
        /// The clicked row is found through the menu's PlacementTarget and remembered in
        /// m_Clickrow. The product id comes from the column named by prodCode. If that position is
        /// not a number or lies past the row's end, an error message is shown instead of
        /// navigating.
        /// </summary>
        private void miView_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu TheMenu = menu.Parent as ContextMenu;
            DataGridRow clicklow = TheMenu.PlacementTarget as DataGridRow;
            m_Clickrow = clicklow;
            DataRow dr = ((DataRowView)clicklow.Item).Row;
            bool IsCanView = true;

            MyResPro myResPro = new MyResPro();
            int prodCode;
            if (int.TryParse(metalAccrualResPro_ProductIcollEx.prodCode, out prodCode))
            {
                if (prodCode < dr.ItemArray.Length)
                {
                    myResPro.productId = dr[prodCode].ToString();
                }
                else
                {
                    IsCanView = false;
                }
            }
            else
            {
                IsCanView = false;
            }
            // Number is the row's position in the grid as text, and it is filled in even when the
            // view does not go ahead.
            myResPro.Number = clicklow.GetIndex().ToString();

            if (IsCanView)
            {
                // Apart from the error message, passing mode 0 here instead of 1 is the only
                // difference from miModify_Click.
                ViewModel.JumpToMyResPro(myResPro, 0);
            }
            else
            {
                CTSMessageBox.Show(MetalAccrualTipMessages.ResPro_Error1);
            }
        }
        /// <summary>
        /// Follows miView_Click step for step, with its own mode and error message.
        /// </summary>
        private void miModify_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu TheMenu = menu.Parent as ContextMenu;
            DataGridRow clicklow = TheMenu.PlacementTarget as DataGridRow;
            m_Clickrow = clicklow;
            DataRow dr = ((DataRowView)clicklow.Item).Row;
            bool IsCanView = true;

            MyResPro myResPro = new MyResPro();
            int prodCode;
            if (int.TryParse(metalAccrualResPro_ProductIcollEx.prodCode, out prodCode))
            {
                if (prodCode < dr.ItemArray.Length)
                {
                    myResPro.productId = dr[prodCode].ToString();
                }
                else
                {
                    IsCanView = false;
                }
            }
            else
            {
                IsCanView = false;
            }
            myResPro.Number = clicklow.GetIndex().ToString();

            if (IsCanView)
            {
                ViewModel.JumpToMyResPro(myResPro, 1);
            }
            else
            {
                CTSMessageBox.Show(MetalAccrualTipMessages.ResPro_Error2);
            }
        }
        /// <summary>
        /// Repealing needs both the product id and the agreement id from the clicked row, each read
        /// from the column its descriptor field names. If either position is invalid, ResPro_Error3
        /// is shown and nothing is repealed. No row number is passed.
        /// </summary>
        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            ContextMenu TheMenu = menu.Parent as ContextMenu;
            DataGridRow clicklow = TheMenu.PlacementTarget as DataGridRow;
            m_Clickrow = clicklow;
            DataRow dr = ((DataRowView)clicklow.Item).Row;
            bool IsCanRequeue = true;

            MyResPro myResPro = new MyResPro();
            int prodCode;
            if (int.TryParse(metalAccrualResPro_ProductIcollEx.prodCode, out prodCode))
            {
                if (prodCode < dr.ItemArray.Length)
                {
                    myResPro.productId = dr[prodCode].ToString();
                }
                else
                {
                    IsCanRequeue = false;
                }
            }
            else
            {
                IsCanRequeue = false;
            }
            int AgreementId;
            if (int.TryParse(metalAccrualResPro_ProductIcollEx.AgreementId, out AgreementId))
            {
                if (AgreementId < dr.ItemArray.Length)
                {
                    myResPro.AgreementId = dr[AgreementId].ToString();
                }
                else
                {
                    IsCanRequeue = false;
                }
            }
            else
            {
                IsCanRequeue = false;
            }

            if (IsCanRequeue)
            {
                ViewModel.ResPro_Repeal(myResPro);
            }
            else
            {
                CTSMessageBox.Show(MetalAccrualTipMessages.ResPro_Error3);
            }
        }
        #endregion

        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The check skips the call when ViewModel is not set, for example after the control
            // has unloaded.
            if (ViewModel != null)
            {
                ViewModel.OnResPro_More();
            }
        }

        private void dgStay_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Only the header text changes, so a column named "Buy^Sell" is shown as "Buy/Sell"
            // while the generated binding keeps the original column name.
            if (e.Column.Header.ToString().Contains("^"))
            {
                e.Column.Header = e.Column.Header.ToString().Replace("^", "/");
            }
        }
    }
}
