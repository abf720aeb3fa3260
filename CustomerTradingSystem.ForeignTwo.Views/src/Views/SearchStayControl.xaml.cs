/*
 * Code-behind for the dgStay grid. When the control loads it takes a ForeignTwoViewModel from
 * DataContext and subscribes to its PropertyChanged, then unsubscribes on unload. When the grid
 * loads, InitData binds the DataTable from ViewModel.GetResProData(), hides columns per header,
 * hides a placeholder row for an empty table, and fixes column minimum widths. A left double-click
 * or the context-menu item reads commissionNo and commissionModeFlag from the row at the indexes
 * held in ForeignTwoResPro_ProductIcollEx. It passes them to ViewModel.ResPro_Repeal, or shows
 * ResPro_Error1. A mouse handler calls OnResPro_More.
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
    public partial class SearchStayControl : UserControl
    {
        ForeignTwoViewModel ViewModel;
        /// <summary>
        /// Named like its type; its commissionNo and commissionModeFlag strings hold DataTable
        /// column positions, and InitData sets it from the third list item.
        /// </summary>
        ForeignTwoResPro_ProductIcollEx ForeignTwoResPro_ProductIcollEx;

        /// <summary>
        /// The row acted on last by double-click or the context menu, recorded before validation;
        /// InitData resets it to null.
        /// </summary>
        DataGridRow m_Clickrow;
        /// <summary>
        /// 构造模块
        /// </summary>
        public SearchStayControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_Unloaded);
            // InitData runs on the grid's Loaded and needs ViewModel already set by the control's
            // Loaded handler.
            this.dgStay.Loaded += new RoutedEventHandler(dgStay_Loaded);
        }

        /// <summary>
        /// 卸载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Unsubscribing pairs with the subscription in the Loaded handler, so the view
                // model keeps no handler pointing at an unloaded control.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            // With DataContext cleared, a reload finds no view model unless a new DataContext is
            // set first.
            this.DataContext = null;
        }

        /// <summary>
        /// 加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForeignTwoViewModel;
            // The handler is subscribed without a null check, so the DataContext must be a
            // ForeignTwoViewModel when the control loads.
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }

        void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            dgStay.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(dgStay_SelectionChanged);
        }

        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every property name, Pro_Repeal_IsSuccess included, ends in a break, so this handler
            // changes nothing.
            switch (e.PropertyName)
            {
                case "Pro_Repeal_IsSuccess":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 选择行的变化事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dgStay_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Handled stops the routed event bubbling to ancestors; the grid's selection still
            // changes.
            e.Handled = true; //*屏蔽选择行的变化事件
        }

        /// <summary>
        /// 点击 撤销  左键双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DataGridRow row = sender as DataGridRow;
                // Stored before the fields are read, so it is set even when validation fails.
                m_Clickrow = row;
                DataRow dr = (row.Item as DataRowView).Row;
                bool isMarket = true;
                MyResPro resPro = new MyResPro();

                int commissionNoIndex = 0;
                // Here commissionNo is only parsed. An index past the row's last column makes the
                // DataRow indexer throw, while commissionModeFlag below is range-checked and
                // clears isMarket instead.
                if (int.TryParse(ForeignTwoResPro_ProductIcollEx.commissionNo, out commissionNoIndex))
                {
                    resPro.commissionNo = dr[commissionNoIndex].ToString();
                }
                else
                {
                    isMarket = false;
                }

                int commissionModeFlagIndex = 0;
                if (int.TryParse(ForeignTwoResPro_ProductIcollEx.commissionModeFlag, out commissionModeFlagIndex))
                {
                    if (commissionModeFlagIndex < dr.ItemArray.Length)
                    {
                        resPro.commissionModeFlag = dr[commissionModeFlagIndex].ToString();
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

                // Both fields must resolve before ResPro_Repeal is called; otherwise ResPro_Error1
                // is shown.
                if (isMarket)
                {
                    ViewModel.ResPro_Repeal(resPro);
                    return;
                }
                CTSMessageBox.Show(ForeignTwoTipMessages.ResPro_Error1);
            }
        }

        /// <summary>
        /// 撤消菜单的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            ContextMenu contextMenu = menuItem.Parent as ContextMenu;
            // The clicked row comes from the ContextMenu's PlacementTarget.
            DataGridRow row = contextMenu.PlacementTarget as DataGridRow;
            m_Clickrow = row;
            DataRow dr = (row.Item as DataRowView).Row;
            bool isMarket = true;
            MyResPro resPro = new MyResPro();

            int commissionNoIndex =0;
            // In the menu path both indexes are range-checked: on a five-column row, commissionNo
            // "0" reads dr[0], while "7" clears isMarket.
            if (int.TryParse(ForeignTwoResPro_ProductIcollEx.commissionNo, out commissionNoIndex))
            {
                if (commissionNoIndex < dr.ItemArray.Length)
                {
                    resPro.commissionNo = dr[commissionNoIndex].ToString();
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

            int commissionModeFlagIndex = 0;
            if (int.TryParse(ForeignTwoResPro_ProductIcollEx.commissionModeFlag, out commissionModeFlagIndex))
            {
                if (commissionModeFlagIndex < dr.ItemArray.Length)
                {
                    resPro.commissionModeFlag = dr[commissionModeFlagIndex].ToString();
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

            if (isMarket)
            {
                ViewModel.ResPro_Repeal(resPro);
                return;
            }
            CTSMessageBox.Show(ForeignTwoTipMessages.ResPro_Error1);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Clearing the remembered row first means no row from a previous load survives a
            // rebind.
            m_Clickrow = null;

            // Restores automatic row height and resizing in case a previous empty-data load turned
            // them off.
            this.dgStay.RowHeight = double.NaN;
            this.dgStay.CanUserResizeColumns = true;

            brdDataEmpty.Visibility = Visibility.Collapsed;

            // The list is expected as [0] DataTable, [1] List<CustomDataHeader>, [2]
            // ForeignTwoResPro_ProductIcollEx. A null or empty list leaves the grid's items as
            // they were.
            List<object> lstObj = ViewModel.GetResProData();
            if (lstObj != null && lstObj.Count > 0)
            {
                this.dgStay.RowHeight = 25;

                DataTable dtPro = lstObj[0] as DataTable;
                List<CustomDataHeader> lsHeader = lstObj[1] as List<CustomDataHeader>;
                ForeignTwoResPro_ProductIcollEx = lstObj[2] as ForeignTwoResPro_ProductIcollEx;
                bool isNoData = false;
                // An empty table gets one row of empty strings, added to the DataTable object from
                // the list, so there is an item whose row can be hidden below.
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

                // Header i drives grid column i in the loop below, so lsHeader must not have more
                // entries than dgStay has text columns, and their orders must match.
                this.dgStay.ItemsSource = dtPro.DefaultView;
                //*判断是否显示
                for (int i = 0; i < lsHeader.Count; i++)
                {
                    DataGridTextColumn textColumn = this.dgStay.Columns[i] as DataGridTextColumn;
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
                    this.dgStay.RowHeight = 0;
                    this.dgStay.CanUserResizeColumns = false;
                    DataGridRow row = dgStay.ItemContainerGenerator.ContainerFromIndex(0) as DataGridRow;

                    // A virtualised row may have no container yet. A layout pass and
                    // ScrollIntoView generate it; if it is still null, the placeholder stays
                    // visible at zero height.
                    if (row == null)
                    {
                        dgStay.UpdateLayout();
                        dgStay.ScrollIntoView(dgStay.Items[0]);

                        row = dgStay.ItemContainerGenerator.ContainerFromIndex(0) as DataGridRow;
                    }
                    if (row != null)
                        row.Visibility = Visibility.Hidden;
                }

                // Each column's minimum width becomes the largest display width seen under its
                // current setting, SizeToCells, SizeToHeader and Auto, less 0.1, and its width
                // ends as Auto. For example, 70, 110, 60 and 100 give MinWidth 109.9.
                for (int i = 0; i < this.dgStay.Columns.Count; i++)
                {
                    double beforeAutoWidth = this.dgStay.Columns[i].Width.DisplayValue;
                    double maxWidth = beforeAutoWidth;

                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                    double autoCellWidth = this.dgStay.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoCellWidth)
                    {
                        maxWidth = autoCellWidth;
                    }

                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                    double autoHeaderWidth = this.dgStay.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoHeaderWidth)
                    {
                        maxWidth = autoHeaderWidth;
                    }

                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                    double autoSelfWidth = this.dgStay.Columns[i].Width.DisplayValue;
                    if (maxWidth < autoSelfWidth)
                    {
                        maxWidth = autoSelfWidth;
                    }

                    this.dgStay.Columns[i].MinWidth = maxWidth-0.1;
                }
            }
        }

        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks before load or after unload, when ViewModel is null, are ignored.
            if (ViewModel == null)
                return;

            ViewModel.OnResPro_More();
        }
    }
}
