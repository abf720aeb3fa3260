/*
 * Lists orders of one query type in the dgStay grid and lets the user revoke one. Four radio
 * buttons write the codes "0", "4", "6" or "7" into ViewModel.QueryOrderType. The control listens
 * for that property changing, re-checks the matching button and reloads the grid through
 * PreInitData and InitData. InitData reads a table, column headers and a column-index holder from
 * GetResProData. The double-click and context-menu handlers use that holder to pick values out of
 * a row and pass them to ResPro_Repeal. Loaded must run before the other handlers, since it
 * subscribes to the view model and sets it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Data;
using System.ComponentModel;
using System.Timers;
using System.Windows.Threading;

using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Forex.ViewModels;

using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// SearchStayControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchStayControl : UserControl
    {
        #region 字段

        /// <summary>
        /// Set from DataContext in Loaded and cleared in Unloaded. The radio-button and grid
        /// handlers use it without a null check, so they rely on Loaded having run first.
        /// </summary>
        private ForexViewModel ViewModel;                       //ViewModel
        /// <summary>
        /// Third element of the list GetResProData returns, stored by InitData. Its serialNum and
        /// strustNo hold column indices as text, which the revocation handlers parse. It is null
        /// until InitData gets that far.
        /// </summary>
        private ForexResPro_ProductIcollEx ForexResPro_ProductIcollEx;

        /// <summary>
        /// Row targeted by the last revocation. InitData resets it to null on every reload.
        /// </summary>
        private DataGridRow m_Clickrow;                         //鼠标右键点中的行
        #endregion

        #region 构造函数
        public SearchStayControl()
        {
            InitializeComponent();

            // Loaded and Unloaded pair the subscription to the view model with its removal.
            Loaded += new RoutedEventHandler(SearchStayControl_Loaded);
            Unloaded += new RoutedEventHandler(SearchStayControl_Unloaded);
            dgStay.Loaded += new RoutedEventHandler(dgStay_Loaded);
            rbBasicOrder.Checked += new RoutedEventHandler(rbBasicOrder_Checked);
            rbRevolvingOrder.Checked += new RoutedEventHandler(rbRevolvingOrder_Checked);
            rbOneToManyOrder.Checked += new RoutedEventHandler(rbOneToManyOrder_Checked);
            rbTriggerOrder.Checked += new RoutedEventHandler(rbTriggerOrder_Checked);
        }
        #endregion

        #region 页面状态改变事件

        void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Detaching the handler stops the view model from keeping this control alive and
                // from driving it after it leaves the tree.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }

            this.DataContext = null;
        }
        /// <summary> 页面加载完成后的处理 </summary>
        private void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The 'as' cast yields null when DataContext is not a ForexViewModel, and the next
            // line then throws.
            this.ViewModel = this.DataContext as ForexViewModel;
            //订阅ViewModel的PropertyChanged事件
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);

            // The handler is subscribed first, so a QueryOrderType change notification caused by
            // restoring the remembered type reaches ViewModel_PropertyChanged and reloads the
            // grid.
            if (ViewModel.oderTypeSelected != "")
            {
                ViewModel.QueryOrderType = ViewModel.oderTypeSelected;
            }
        }

        void rbBasicOrder_Checked(object sender, RoutedEventArgs e)
        {
            // The guard skips the write when the button was checked by ViewModel_PropertyChanged,
            // so the two do not feed each other. oderTypeSelected keeps the choice for the next
            // Loaded.
            if (ViewModel.QueryOrderType != "0")
            {
                ViewModel.QueryOrderType = "0";
                ViewModel.oderTypeSelected = ViewModel.QueryOrderType;
            }
        }

        void rbRevolvingOrder_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.QueryOrderType != "4")
            {
                ViewModel.QueryOrderType = "4";
                ViewModel.oderTypeSelected = ViewModel.QueryOrderType;
            }
        }

        void rbOneToManyOrder_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.QueryOrderType != "6")
            {
                ViewModel.QueryOrderType = "6";
                ViewModel.oderTypeSelected = ViewModel.QueryOrderType;
            }
        }

        void rbTriggerOrder_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.QueryOrderType != "7")
            {
                ViewModel.QueryOrderType = "7"; 
                ViewModel.oderTypeSelected = ViewModel.QueryOrderType;
            }
        }

        //datagrid的Loaded事件
        void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty QueryOrderType means no type has been chosen yet, so the grid stays
            // collapsed. InitData makes it visible again.
            if (ViewModel.QueryOrderType == "")
            {
                dgStay.Visibility = Visibility.Collapsed;
            }
            dgStay.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(dgStay_SelectionChanged);
        }

        #endregion

        #region 私有属性值的更改

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "QueryOrderType")
            {
                // All four buttons are cleared before one is set, so the matching button ends up
                // checked even if another was left checked. An unknown code leaves the buttons
                // untouched but still triggers a reload.
                if (ViewModel.QueryOrderType == "0")
                {
                    rbBasicOrder.IsChecked = false;
                    rbRevolvingOrder.IsChecked = false;
                    rbOneToManyOrder.IsChecked = false;
                    rbTriggerOrder.IsChecked = false; 
                    rbBasicOrder.IsChecked = true;
                } else  if (ViewModel.QueryOrderType == "4")
                {
                    rbBasicOrder.IsChecked = false;
                    rbRevolvingOrder.IsChecked = false;
                    rbOneToManyOrder.IsChecked = false;
                    rbTriggerOrder.IsChecked = false; 
                    rbRevolvingOrder.IsChecked = true;
                } else  if (ViewModel.QueryOrderType == "6")
                {
                    rbBasicOrder.IsChecked = false;
                    rbRevolvingOrder.IsChecked = false;
                    rbOneToManyOrder.IsChecked = false;
                    rbTriggerOrder.IsChecked = false;
                    rbOneToManyOrder.IsChecked = true;
                } else  if (ViewModel.QueryOrderType == "7")
                {
                    rbBasicOrder.IsChecked = false;
                    rbRevolvingOrder.IsChecked = false;
                    rbOneToManyOrder.IsChecked = false;
                    rbTriggerOrder.IsChecked = false; 
                    rbTriggerOrder.IsChecked = true;
                }
                PreInitData(ViewModel.QueryOrderType);
            }
        }
        #endregion

        #region 页面加载完成后的逻辑

        private void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to ancestor controls.
            e.Handled = true;
        }

        #region 右键菜单操作：1，撤销
        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;
            ContextMenu menu = item.Parent as ContextMenu;
            // The menu reaches its row through ContextMenu.PlacementTarget. The row's Item is a
            // DataRowView because InitData binds the grid to a DataTable's DefaultView.
            DataGridRow row = menu.PlacementTarget as DataGridRow;
            m_Clickrow = row;
            DataRow changedrow = ((DataRowView)row.Item).Row;
            
            bool result = true;
            MyResPro m = new MyResPro();
            int outindex;
            // serialNum must parse to a column index inside the row. For example, "3" on a
            // 10-column row reads column 3; "12", or text that is not a number, makes result false
            // and shows ResPro_Error1 instead of revoking.
            if (Int32.TryParse(ForexResPro_ProductIcollEx.serialNum, out outindex))
            {
                if (outindex < changedrow.ItemArray.Length)
                {
                    m.serialNum = changedrow[outindex].ToString();
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            // strustNo is optional. If it is empty or not a number, m.strustNo becomes "-1". A
            // numeric value is used as a column index without a range check.
            if (string.IsNullOrEmpty(ForexResPro_ProductIcollEx.strustNo))
                m.strustNo = "-1";
            else
            {
                if (Int32.TryParse(ForexResPro_ProductIcollEx.strustNo, out outindex))
                {
                    m.strustNo = changedrow[outindex].ToString();

                }
                else
                {
                    m.strustNo = "-1";
                }
            }

            if (result)
            {
                ViewModel.ResPro_Repeal(m);
            }
            else
            {
                CTSMessageBox.Show(ForexTipMessages.ResPro_Error1);
            }
        }

        //鼠标双击行的事件,撤销 ResPro_Repeal()
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button double click counts. It builds MyResPro from the row in the same
            // way as miRevocation_Click and sends it to ResPro_Repeal.
            if (e.ChangedButton == MouseButton.Left)//双击左键
            {
                DataGridRow row = sender as DataGridRow;
                m_Clickrow = row;
                DataRow changedrow = ((DataRowView)row.Item).Row;
                
                bool result = true;
                MyResPro m = new MyResPro();
                int outindex;
                if (Int32.TryParse(ForexResPro_ProductIcollEx.serialNum, out outindex))
                {
                    m.serialNum = changedrow[outindex].ToString();
                }
                else
                {
                    result = false;
                }

                if (string.IsNullOrEmpty(ForexResPro_ProductIcollEx.strustNo))
                    m.strustNo = "-1";
                else
                {
                    if (Int32.TryParse(ForexResPro_ProductIcollEx.strustNo, out outindex))
                    {
                        m.strustNo = changedrow[outindex].ToString();

                    }
                    else
                    {
                        m.strustNo = "-1";
                    }
                }

                if (result)
                {
                    ViewModel.ResPro_Repeal(m);
                }
                else
                {
                    CTSMessageBox.Show(ForexTipMessages.ResPro_Error1);
                }
            }
        }
        #endregion
        #endregion

        #region 初始化数据
        public void PreInitData(string QueryOrderType)
        {
            // The loading panel is shown first. InitData is then queued at Background priority, so
            // the panel can render before the reload runs, and it is hidden once InitData returns,
            // including on an early return.
            spLoading.Visibility = Visibility.Visible;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                InitData(QueryOrderType);
                spLoading.Visibility = Visibility.Collapsed;

            }), DispatcherPriority.Background);
        }
        //初始化数据
        public void InitData(string QueryOrderType)
        {
            // The reset runs before the view model check. With no view model, the grid is left
            // visible, empty and auto-sized.
            m_Clickrow = null;
            dgStay.RowHeight = Double.NaN;
            dgStay.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = Visibility.Collapsed;
            dgStay.Visibility = Visibility.Visible;

            if (ViewModel == null) return;
            // A null list leaves the grid in its reset state.
            List<Object> listResPro = ViewModel.GetResProData(QueryOrderType);

            if (listResPro != null)
            {
                if (listResPro.Count > 0)
                {
                    dgStay.RowHeight = 25;

                    // The list is read by position: 0 is the DataTable, 1 is the header list and 2
                    // is the index holder, so three elements are expected.
                    if (listResPro[0] == null || listResPro[1] == null) return;

                    DataTable dt = (DataTable)listResPro[0];
                    List<CustomDataHeader> list = (List<CustomDataHeader>)listResPro[1];
                    ForexResPro_ProductIcollEx = (ForexResPro_ProductIcollEx)listResPro[2];

                    bool isEmpty = false;
                    // With no rows, a placeholder row of empty strings is added to the returned
                    // table itself. The grid then still creates a row container, and the
                    // empty-data border is shown.
                    if (dt.Rows.Count == 0)
                    {
                        isEmpty = true;
                        brdDataEmpty.Visibility = Visibility.Visible;

                        DataRow row = dt.NewRow();
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            row[j] = "";
                        }
                        dt.Rows.Add(row);
                    }

                    dgStay.ItemsSource = dt.DefaultView;

                    // Headers match grid columns by position: list[i] sets the visibility of
                    // dgStay.Columns[i]. Each of those columns must exist and be a
                    // DataGridTextColumn, or the cast throws.
                    for (int i = 0; i < list.Count; i++)
                    {
                        DataGridTextColumn column = (DataGridTextColumn)dgStay.Columns[i];
                        column.IsReadOnly = true;
                        bool isShow = list[i].IsShow;
                        if (isShow)
                        {
                            column.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            column.Visibility = Visibility.Collapsed;
                        }
                    }

                    // For an empty table the placeholder row gets zero height and is hidden, so
                    // only the headers show and columns cannot be resized.
                    if (isEmpty)
                    {
                        dgStay.RowHeight = 0;
                        dgStay.CanUserResizeColumns = false;

                        DataGridRow dgr = (DataGridRow)(dgStay.ItemContainerGenerator.ContainerFromIndex(0));
                        if (dgr == null)
                        {
                            // Row containers may not have been generated yet. UpdateLayout and
                            // ScrollIntoView force row 0 to be created before it is looked up
                            // again.
                            dgStay.UpdateLayout();
                            dgStay.ScrollIntoView(dgStay.Items[0]);
                            dgr = (DataGridRow)(dgStay.ItemContainerGenerator.ContainerFromIndex(0));
                        }
                        if (dgr != null)
                        {
                            dgr.Visibility = Visibility.Hidden;
                        }
                    }

                    // For each column, the displayed width is read under the current setting, then
                    // under SizeToCells, SizeToHeader and Auto, and the largest becomes MinWidth
                    // less 0.1. For example, 80, 120, 60 and 120 give a MinWidth of 119.9. The
                    // width is left on Auto.
                    for (int i = 0; i < dgStay.Columns.Count; i++)
                    {
                        double WidthBuf1 = dgStay.Columns[i].Width.DisplayValue;
                        double WidthBuf3 = WidthBuf1;
                        dgStay.Columns[i].Width = new System.Windows.Controls.DataGridLength(0, System.Windows.Controls.DataGridLengthUnitType.SizeToCells);
                        double WidthBuf2 = dgStay.Columns[i].Width.DisplayValue;
                        if (WidthBuf3 < WidthBuf2)
                            WidthBuf3 = WidthBuf2;

                        dgStay.Columns[i].Width = new System.Windows.Controls.DataGridLength(0, System.Windows.Controls.DataGridLengthUnitType.SizeToHeader);
                        double WidthBuf4 = dgStay.Columns[i].Width.DisplayValue;
                        if (WidthBuf3 < WidthBuf4)
                            WidthBuf3 = WidthBuf4;
                        dgStay.Columns[i].Width = new System.Windows.Controls.DataGridLength(0, System.Windows.Controls.DataGridLengthUnitType.Auto);
                        double WidthBuf5 = dgStay.Columns[i].Width.DisplayValue;
                        if (WidthBuf3 < WidthBuf5)
                            WidthBuf3 = WidthBuf5;

                        dgStay.Columns[i].MinWidth = WidthBuf3 - 0.1;
                    }
                }
            }
        }
        #endregion

        #region 查看更多
        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Asks the view model to show more records. Without a view model, nothing happens.
            if (ViewModel != null)
            {
                ViewModel.OnResPro_More();
            }
        }
        #endregion
    }
}
