/*
 * Lists pending orders in the dgStay grid and lets the user cancel one from a row's context menu
 * or by a left double-click on the row. When the grid loads, InitData pulls a positional list from
 * the view model: a DataTable of orders, per-column header settings, and an object whose
 * commissionId text is the index of the column holding the commission id. Cancelling reads that
 * column from the clicked row and passes it to ResPro_Repeal. The view model is taken from
 * DataContext on Loaded and released with its handler on Unloaded.
 */
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// SearchStayControl.xaml 的交互逻辑
    /// </summary>
	public partial class SearchStayControl : UserControl
	{
        AcctOTViewModel ViewModel;
        /// <summary>
        /// Set by InitData from the third list item; it stays null until GetResProData has returned
        /// a non-empty list.
        /// </summary>
        AcctOTResPro_ProductIcollEx acctOTResPro_ProductIcollEx;

        /// <summary>
        /// Row last picked for cancellation; InitData resets it to null.
        /// </summary>
        private DataGridRow m_Clickrow;

        public SearchStayControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_Unloaded);
            this.dgStay.Loaded += new RoutedEventHandler(dgStay_Loaded);
        }

        private void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler and clearing DataContext drops the link between the view model
            // and this control.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            this.DataContext = null;
        }
        
        private void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctOTViewModel;
            // DataContext must already be an AcctOTViewModel when the control loads; InitData and
            // the cancel handlers rely on this field.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }
        private void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            InitData();
            // SelectionChanged is hooked after InitData has set ItemsSource, and its handler marks
            // every selection event handled so it stops bubbling to parent elements.
            this.dgStay.SelectionChanged += new SelectionChangedEventHandler(dgStay_SelectionChanged);
        }

        #region ViewModel事件监控
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
        }

        #endregion


        #region 方法

       

        //挂单撤销
        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            // The ContextMenu's PlacementTarget is the row the menu was opened on, which is how
            // the order to cancel is found.
            MenuItem m = sender as MenuItem;
            ContextMenu c = m.Parent as ContextMenu;
            DataGridRow row = c.PlacementTarget as DataGridRow;
            m_Clickrow = row;
            DataRow dr = (row.Item as DataRowView).Row;
            bool b = true;
            MyResPro myResPro = new MyResPro();
            int nIndex;
            // commissionId is a column index held as text, e.g. "3" selects dr[3]; a non-numeric
            // value or an index at or past the row's column count shows ResPro_Error1 instead of
            // cancelling.
            if (int.TryParse(this.acctOTResPro_ProductIcollEx.commissionId, out nIndex))
            {
                if (nIndex < dr.ItemArray.Length)
                {
                    myResPro.commissionId = dr[nIndex].ToString();
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                b = false;
            }
            if (b)
            {
                ViewModel.ResPro_Repeal(myResPro);
            }
            else { CTSMessageBox.Show(AcctOTTipMessages.ResPro_Error1); }
        }

        //双击行进行挂单撤销
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            //只有左键双击才有效，右键不行
            if (e.ChangedButton == MouseButton.Left)
            {

                DataGridRow row = sender as DataGridRow;
                m_Clickrow = row;
                // The row's item is a DataRowView because ItemsSource is a DataTable's
                // DefaultView.
                DataRow dr = (row.Item as DataRowView).Row;
                bool b = true;
                MyResPro myResPro = new MyResPro();
                int nIndex;
                // Same lookup as the menu path: the parsed commissionId picks the column whose
                // text becomes the commission id sent to ResPro_Repeal.
                if (int.TryParse(this.acctOTResPro_ProductIcollEx.commissionId, out nIndex))
                {
                    myResPro.commissionId = dr[nIndex].ToString();
                }
                else
                {
                    b = false;
                }
                if (b)
                {
                    ViewModel.ResPro_Repeal(myResPro);
                }
                else { CTSMessageBox.Show(AcctOTTipMessages.ResPro_Error1); }

            }
        }


        public void InitData()
        {
            m_Clickrow = null;
            // NaN row height lets rows size to content; it is replaced by 25 once data arrives.
            this.dgStay.RowHeight = Double.NaN;
            this.dgStay.CanUserResizeColumns = true;

            this.brdDataEmpty.Visibility = System.Windows.Visibility.Collapsed;
            // GetResProData returns [0] the order DataTable, [1] a List<CustomDataHeader> in
            // column order and [2] the AcctOTResPro_ProductIcollEx; a null or empty list leaves
            // the grid as it is.
            List<object> objList = ViewModel.GetResProData();
            if (objList != null && objList.Count > 0)
            {
                #region 初始化显示风格，布局
                this.dgStay.RowHeight = 25;
                DataTable dt = (DataTable)objList[0];
                List<CustomDataHeader> listCustomDataHeader_ResPro = (List<CustomDataHeader>)objList[1];

                acctOTResPro_ProductIcollEx = (AcctOTResPro_ProductIcollEx)objList[2];




                bool Flag_DataTableZeroRows = false;
                if (dt.Rows.Count == 0)
                {

                    Flag_DataTableZeroRows = true;
                    // The empty-data notice is shown, and the placeholder row added below only
                    // exists so the grid generates its columns.
                    this.brdDataEmpty.Visibility = System.Windows.Visibility.Visible;
                    DataRow dataRow = dt.NewRow();
                    //DataGrid不设定指定列的情况下自动生成列，如果DataTable内无数据行，不会产生列。这里手动添加一个新行，让列自动生成。
                    for (int index = 0; index < dt.Columns.Count; index++)
                    {
                        dataRow[index] = "";
                    }
                    dt.Rows.Add(dataRow);
                }

                this.dgStay.ItemsSource = dt.DefaultView;

                for (int i = 0; i < listCustomDataHeader_ResPro.Count; i++)
                {
                    DataGridTextColumn column = (DataGridTextColumn)this.dgStay.Columns[i];
                    column.IsReadOnly = true;
                    bool IsShow = listCustomDataHeader_ResPro[i].IsShow;

                    if (IsShow)
                    {
                        column.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        column.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                // The placeholder row is hidden by zero row height, disabled column resizing and a
                // hidden container, so only the headers show.
                if (Flag_DataTableZeroRows)
                {
                    this.dgStay.RowHeight = 0;
                    this.dgStay.CanUserResizeColumns = false;

                    // The container for the first row may not exist yet; a forced layout pass and
                    // ScrollIntoView make the generator create it so it can be hidden.
                    DataGridRow dgr = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                    if (dgr == null)
                    {
                        this.dgStay.UpdateLayout();
                        this.dgStay.ScrollIntoView(this.dgStay.Items[0]);
                        dgr = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                    }
                    if (dgr != null)
                        dgr.Visibility = System.Windows.Visibility.Hidden;
                }

                // Each column's MinWidth becomes the largest of its current, SizeToCells,
                // SizeToHeader and Auto widths less 0.1; e.g. 80, 95, 60 and 90 give 94.9. The
                // column is left in Auto width, and resizing cannot shrink it below its content.
                for (int i = 0; i < this.dgStay.Columns.Count; i++)
                {
                    double columnWidthAll, columnWidthAuto, columnWidthHead, columnWidthNormal, columnWidthCells;
                    columnWidthAll = this.dgStay.Columns[i].Width.DisplayValue;
                    columnWidthAuto = columnWidthAll;
                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                    columnWidthHead = this.dgStay.Columns[i].Width.DisplayValue;
                    if (columnWidthAuto < columnWidthHead)
                    {
                        columnWidthAuto = columnWidthHead;
                    }
                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToHeader);
                    columnWidthCells = this.dgStay.Columns[i].Width.DisplayValue;
                    if (columnWidthAuto < columnWidthCells)
                    {
                        columnWidthAuto = columnWidthCells;
                    }
                    this.dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                    columnWidthNormal = this.dgStay.Columns[i].Width.DisplayValue;
                    if (columnWidthAuto < columnWidthNormal)
                    {
                        columnWidthAuto = columnWidthNormal;
                    }
                    this.dgStay.Columns[i].MinWidth = columnWidthAuto - 0.1;
                }
                #endregion
            }
        }
        #endregion

        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Asks the view model for more pending orders; does nothing once Unloaded has cleared
            // ViewModel.
            if (ViewModel != null)
            {
                ViewModel.OnResPro_More();
            }
        }
    }
}
