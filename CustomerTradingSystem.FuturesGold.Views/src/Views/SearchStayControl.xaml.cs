/*
 * Shows a grid of pending orders for the chosen order type and lets the user cancel them one at a
 * time (double-click or context menu) or in a batch over checked rows. Loaded takes the view model
 * from DataContext, subscribes to its PropertyChanged and syncs the radio buttons from
 * DelegateManage_SelectedDelegateType. The radio buttons write that property back, and its change
 * notification makes InitData rebuild the grid from GetResProData. Every cancel path reads the
 * order's serial from the column index in DeliveryNum and sends a MyResPro to the view model. A
 * batch ends with a summary window built from batchResult.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DataGridRow = System.Windows.Controls.DataGridRow;
using DataGridTemplateColumn = System.Windows.Controls.DataGridTemplateColumn;
using DataGridTextColumn = System.Windows.Controls.DataGridTextColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;
using DataGridLengthUnitType = System.Windows.Controls.DataGridLengthUnitType;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// SearchStayControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchStayControl : UserControl
    {
        /// <summary>
        /// Set in Loaded from DataContext and cleared in Unloaded. The radio, menu and batch
        /// handlers dereference it directly, so they assume Loaded has already run with a
        /// FuturesGoldViewModel as DataContext.
        /// </summary>
        private FuturesGoldViewModel ViewModel;

        /// <summary>
        /// Third element of the GetResProData result, stored by InitData. Its DeliveryNum is parsed
        /// as the index of the grid column that holds an order's serial. It stays null until
        /// InitData has loaded a non-empty result.
        /// </summary>
        private FuturesGoldResPro_ProductIcollEx futuresGoldResPro_ProductIcollEx;

        /// <summary>
        /// Row last acted on by a single cancel. InitData resets it to null because rebuilding the
        /// grid replaces the row containers.
        /// </summary>
        private DataGridRow m_Clickrow;

        public SearchStayControl()
        {
            InitializeComponent();
            // Subscribed before Loaded runs, so setting IsChecked there also fires these handlers
            // and writes the same code back to the view model.
            rbPTDelegate.Checked += new RoutedEventHandler(this.PTDelegateChecked);
            rbZSDelegate.Checked += new RoutedEventHandler(this.ZSDelegateChecked);
            rbTJDelegate.Checked += new RoutedEventHandler(this.TJDelegateChecked);
            // Loaded and Unloaded form a pair: one attaches to the view model and the other
            // detaches.
            this.Loaded += SearchStayControl_Loaded;
            this.Unloaded += SearchStayControl_Unloaded;
            //当加载列表数据完毕后
            dgStay.Loaded += dgStay_Loaded;
        }

        /// <summary>
        /// Detaching prevents a later type change from rebuilding a grid that is no longer shown.
        /// Clearing DataContext means a later Loaded finds no view model unless a parent sets
        /// DataContext again.
        /// </summary>
        private void SearchStayControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        private void SearchStayControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The as cast yields null for any other DataContext type. In that case no handler is
            // attached and no radio button is set.
            this.ViewModel = this.DataContext as FuturesGoldViewModel;
            if (ViewModel != null)
            {
                this.ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ViewModel_PropertyChanged);
                // Each code "0", "1" or "2" selects one radio button. Any other value leaves all
                // three unchecked.
                if ("0".Equals(ViewModel.DelegateManage_SelectedDelegateType))
                {
                    rbPTDelegate.IsChecked = true;
                }
                else if ("1".Equals(ViewModel.DelegateManage_SelectedDelegateType))
                {
                    rbZSDelegate.IsChecked = true;
                }
                else if ("2".Equals(ViewModel.DelegateManage_SelectedDelegateType))
                {
                    rbTJDelegate.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// Each Loaded of the grid adds another subscription. The handler only marks the event
        /// handled, so repeated subscriptions change nothing.
        /// </summary>
        private void dgStay_Loaded(object sender, RoutedEventArgs e)
        {
            //加载数据完成后 加载事件
            dgStay.SelectionChanged += new SelectionChangedEventHandler(dgStay_SelectionChanged);
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Pro_Repeal_IsSuccess":
                    {
                        break;
                    }
                case "DelegateManage_SelectedDelegateType":
                    {
                        // The spinner is made visible first. The rebuild is then queued at
                        // Background priority so the spinner can render before InitData occupies
                        // the UI thread, and it is hidden again when InitData finishes.
                        spLoading1.Visibility = Visibility.Visible;
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
                        {
                            this.InitData(this.ViewModel.DelegateManage_SelectedDelegateType);
                            spLoading1.Visibility = Visibility.Hidden;
                        }));
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so marking it handled keeps ancestor
        /// controls that listen for it from reacting to grid selection.
        /// </summary>
        private void dgStay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //设置handle为true 表示不继续传递datagrid 的 selectionchanged事件。
            e.Handled = true;
        }

        #region 右键菜单  作废委托

        /// <summary>
        /// 是否可以点击撤销
        /// </summary>
        /// <param name="gridRow"></param>
        /// <returns></returns>
        public bool isCanRevotion(DataGridRow gridRow, out string serialNum)
        {
            //内部编号
            System.Data.DataRow dataRow = ((System.Data.DataRowView)gridRow.Item).Row;
            // The result is true only when DeliveryNum parses as an integer smaller than the row's
            // column count. For example, "3" with 10 columns returns dataRow[3] as text. "12" or
            // non-numeric text returns false with serialNum set to "". This requires InitData to
            // have set futuresGoldResPro_ProductIcollEx.
            bool flag = false;
            serialNum = "";
            int ermserialNum;
            //序号列有效且小于返回的列数时才能撤销
            if (Int32.TryParse(futuresGoldResPro_ProductIcollEx.DeliveryNum, out ermserialNum) && ermserialNum < dataRow.ItemArray.Length)
            {
                serialNum = dataRow[ermserialNum].ToString();
                flag = true;
            }
            return flag;
        }


        /// <summary>
        /// 右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RevocationMenu_Opened(object sender, RoutedEventArgs e)
        {
            //根据checkbox 是否选中 设置 撤销委托菜单 是否选中
            ContextMenu revocationMenu = sender as ContextMenu;
            // Menu items are taken by position, so their order in the markup must match. The item
            // at index 1 is enabled only when some row is checked, and the item at index 0 is
            // disabled for FAK/FOK rows.
            MenuItem miRevocation = revocationMenu.Items[1] as MenuItem;
            MenuItem miBreakContract = revocationMenu.Items[0] as MenuItem;
            bool isHasCheckSelect = false;
            // ContainerFromIndex returns null for rows that have no generated container, such as
            // virtualized off-screen rows, so those rows are not inspected. The scan stops at the
            // first checked box.
            for (int i = 0; i < dgStay.Items.Count; i++)
            {
                DependencyObject obj = dgStay.ItemContainerGenerator.ContainerFromIndex(i);
                DataGridRow row = (DataGridRow)obj;
                if (row != null)
                {
                    FrameworkElement element = dgStay.Columns[0].GetCellContent(row);
                    DataGridTemplateColumn dgtemplatecolumn = dgStay.Columns[0] as DataGridTemplateColumn;
                    if (element != null)
                    {
                        // FindName on the cell template, with the cell content as the templated
                        // parent, finds the ckbSelect checkbox inside that particular row's cell.
                        CheckBox ckb = (CheckBox)dgtemplatecolumn.CellTemplate.FindName("ckbSelect", element);
                        if (ckb.IsChecked == true)
                        {
                            isHasCheckSelect = true;
                            break;
                        }
                    }
                }
            }
            miRevocation.IsEnabled = isHasCheckSelect;

            // PlacementTarget is the row the menu was opened on, so this menu must be attached to
            // grid rows.
            DataGridRow datagridrow = revocationMenu.PlacementTarget as DataGridRow;
            //内部编号
            System.Data.DataRow dataRow = ((System.Data.DataRowView)datagridrow.Item).Row;
            int j;
            // Any cell whose text equals one of the four FAK/FOK order texts disables the item at
            // index 0. The loop ends with j equal to the column count only when nothing matched,
            // and that case re-enables the item for ordinary rows.
            for (j = 0; j < dataRow.ItemArray.Length; j++)
            {
                string serialNum = dataRow[j].ToString();
                if (serialNum.Equals("限价FAK") || serialNum.Equals("限价FOK") || serialNum.Equals("市价FAK") || serialNum.Equals("市价FOK"))
                {
                    miBreakContract.IsEnabled = false;
                    break;
                }

            }
            if (j == dataRow.ItemArray.Length)
            {
                miBreakContract.IsEnabled = true;
            }
        }

        /// <summary>
        /// Cancels the single row under the context menu. It tags the request with the current
        /// order type and shows ResPro_Error1 when the serial column cannot be read.
        /// </summary>
        private void miRevocation_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            ContextMenu parent = mi.Parent as ContextMenu;
            DataGridRow revocationRecordRow = parent.PlacementTarget as DataGridRow;
            m_Clickrow = revocationRecordRow;
            string serialNum;
            bool isRevotion = this.isCanRevotion(revocationRecordRow, out serialNum);
            MyResPro myResPro = new MyResPro();
            if (isRevotion)
            {
                myResPro.SerialNum = serialNum;
                myResPro.DeliveryType = ViewModel.DelegateManage_SelectedDelegateType;
                ViewModel.ResPro_Repeal(myResPro);
            }
            else
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.ResPro_Error1);
            }
        }

        //撤销选项批量
        public void RevocateInBatch()
        {
            // Runs on the UI thread from the dispatcher callback queued in
            // miRevocationBatch_Click. It sends one ResPro_RepealInBatch request per realized,
            // checked row whose serial can be read. Checked rows without a readable serial are
            // passed over without a message.
            for (int i = 0; i < dgStay.Items.Count; i++)
            {
                // The flag is checked before each row, so once it is true no further requests are
                // sent and the local spinner is hidden.
                if (ViewModel.isCancelBatchRepeal == true)
                {
                    spLoading1.Visibility = Visibility.Hidden;
                    return;
                }
                DependencyObject obj = dgStay.ItemContainerGenerator.ContainerFromIndex(i);
                DataGridRow row = (DataGridRow)obj;
                if (row != null)
                {
                    FrameworkElement element = dgStay.Columns[0].GetCellContent(row);
                    DataGridTemplateColumn dgtemplatecolumn = dgStay.Columns[0] as DataGridTemplateColumn;
                    if (element != null)
                    {
                        CheckBox ckb = (CheckBox)dgtemplatecolumn.CellTemplate.FindName("ckbSelect", element);
                        if (ckb.IsChecked == true)
                        {
                            string serialNum;
                            bool isRevotion = this.isCanRevotion(row, out serialNum);
                            MyResPro myResPro = new MyResPro();
                            if (isRevotion)
                            {
                                myResPro.SerialNum = serialNum;
                                myResPro.DeliveryType = ViewModel.DelegateManage_SelectedDelegateType;
                                ViewModel.ResPro_RepealInBatch(myResPro);
                            }
                        }
                    }
                }
            }


        }

        private void RevocateInBatch_RunWorkerCompleted()
        {
            // Builds the summary from the view model's counters. For example, successNum 5 and
            // failNum 2 give a total of 7. In that case the text reports 7, 5 and 2, and
            // failSerialNums is appended after the break tag because failures exist.
            ViewModel.Pro_Repeal_IsSuccess = true;
            BatchRepealResult batchResult = this.ViewModel.batchResult;
            int totalNum = batchResult.failNum + batchResult.successNum;
            int successNum = batchResult.successNum;
            int failNum = batchResult.failNum;
            string reTipMsg = "总共撤单" + totalNum + "条，其中" + successNum + "条撤单成功，" + failNum + "条撤单失败<br>";
            if (failNum > 0)
            {
                ViewModel.Pro_Repeal_ResultTipMsg = reTipMsg + batchResult.failSerialNums;
            }
            else
            {
                ViewModel.Pro_Repeal_ResultTipMsg = reTipMsg;
            }

            // A new modal window is created for each batch and stored on the view model. Its
            // content is the result view from the module service, and the view model is its
            // DataContext.
            ViewModel.m_RepealWindowInBatch = new CTSEjectWindow();
            ViewModel.m_RepealWindowInBatch.Title = "撤销委托";
            ViewModel.m_RepealWindowInBatch.DataContext = this.ViewModel;
            ViewModel.m_RepealWindowInBatch.IsShowCloseButton = Visibility.Visible;
            // On close, the content and DataContext are cleared so the closed window no longer
            // references the result view or the view model.
            ViewModel.m_RepealWindowInBatch.CloseEvent += new CTSEjectWindow.CloseHandler(() =>
            {
                if (ViewModel.m_RepealWindowInBatch != null)
                {
                    ViewModel.m_RepealWindowInBatch.ContentPresenter.Content = null;
                    ViewModel.m_RepealWindowInBatch.DataContext = null;
                }
            });
            ViewModel.m_RepealWindowInBatch.ContentPresenter.Content = ViewModel.m_FuturesGoldModuleService.ShowView(ViewNames.FuturesGold_RepealResult);
            // ShowDialog blocks until the user closes the summary window.
            ViewModel.m_RepealWindowInBatch.ShowDialog();
        }


        /// <summary>
        /// Order matters here. The user confirms, the counters are zeroed, the batch flag is set
        /// and the shell loading indicator is shown. RevocateInBatch is queued at Background
        /// priority so the indicator can render first. Completion is queued from inside that
        /// callback, so it runs only after the loop has finished.
        /// </summary>
        private void miRevocationBatch_Click(object sender, RoutedEventArgs e)
        {
            CTSMessageBoxResult result = CTSMessageBox.Show("撤销委托", "请确认是否撤销所选指令未成交部分？", "确定", "取消");
            if (result == CTSMessageBoxResult.OK)
            {
                // The counters are reset before any request is sent, so the summary counts only
                // this batch.
                this.ViewModel.batchResult.BackToZero();
                ViewModel.isBatchRepeal = true;
                IModuleService tranShellModuleService
                                = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]; ;
                //显示加载
                tranShellModuleService.ShowLoading(true);
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate ()
                {
                    this.RevocateInBatch();
                    // Posted from within the Background callback. Normal priority lets it run
                    // ahead of other pending background-priority work once the loop returns.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                            new Action(() =>
                            {
                            //关闭加载
                            tranShellModuleService.ShowLoading(false);
                                // The summary is shown only for a batch that was not cancelled.
                                if (!ViewModel.isCancelBatchRepeal)
                                {
                                    RevocateInBatch_RunWorkerCompleted();
                                }
                                // The flag is reset so the next batch does not stop at its first
                                // row.
                                ViewModel.isCancelBatchRepeal = false;

                            }));
                }));
            }
        }

        #endregion
        #region 双击事件  撤销委托

        /// <summary>
        /// Only the left button triggers a cancel. The sender is the row that was double-clicked.
        /// </summary>
        private void row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)    //双击事件
            {
                DataGridRow datagridrow = sender as DataGridRow;
                m_Clickrow = datagridrow;
                //内部编号
                System.Data.DataRow dataRow = ((System.Data.DataRowView)datagridrow.Item).Row;
                // Cancellation starts out allowed and is refused when DeliveryNum is not numeric
                // or when the row contains an FAK/FOK order text. Either refusal shows
                // ResPro_Error1.
                bool isRevotion = true;
                MyResPro myResPro = new MyResPro();
                int ermserialNum;
                //内部编号
                if (Int32.TryParse(futuresGoldResPro_ProductIcollEx.DeliveryNum, out ermserialNum))
                {
                    // The parsed index is used without comparing it to the column count, unlike
                    // the range check in isCanRevotion.
                    myResPro.SerialNum = dataRow[ermserialNum].ToString();
                }
                else
                {
                    isRevotion = false;
                }
                for (int j = 0; j < dataRow.ItemArray.Length; j++)
                {
                    string serialNum = dataRow[j].ToString();
                    if (serialNum.Equals("限价FAK") || serialNum.Equals("限价FOK") || serialNum.Equals("市价FAK") || serialNum.Equals("市价FOK"))
                    {
                        isRevotion = false;
                        break;
                    }

                }
                // DeliveryType is set even on the refused path, but the request is sent only when
                // isRevotion is still true.
                myResPro.DeliveryType = ViewModel.DelegateManage_SelectedDelegateType;
                if (isRevotion)
                {
                    ViewModel.ResPro_Repeal(myResPro);
                }
                else
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.ResPro_Error1);
                }
            }
        }

        //查找满足条件的可视子元素
        public T GetVisualChild<T>(DependencyObject parent, Func<T, bool> predicate) where T : Visual
        {
            // Depth-first search of the visual tree that returns the first T for which the
            // predicate holds, or null. A T that fails the predicate is not searched further down;
            // only children that are not T are recursed into.
            for (int i = 0, count = VisualTreeHelper.GetChildrenCount(parent); i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var t = child as T;
                if (t == null)
                {
                    t = GetVisualChild(child, predicate);
                    if (t != null)
                    {
                        return t;
                    }
                }
                else
                {
                    if (predicate(t))
                    {
                        return t;
                    }
                }
            }
            return null;
        }


        #endregion

        #region 全选 、全不选 

        /// <summary>
        /// Only realized rows are visited. Checkboxes made non-hit-testable by InitData for FAK/FOK
        /// rows are left unchecked, so select-all never marks an order that cannot be cancelled.
        /// </summary>
        private void ckbSelectedAll_Checked(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < dgStay.Items.Count; i++)
            {
                DependencyObject obj = dgStay.ItemContainerGenerator.ContainerFromIndex(i);
                CheckBox ckbSelectAll = (CheckBox)dgStay.FindName("ckbSelectAll");
                DataGridRow row = (DataGridRow)obj;
                if (row != null)
                {
                    FrameworkElement element = dgStay.Columns[0].GetCellContent(row);
                    DataGridTemplateColumn dgtemplatecolumn = dgStay.Columns[0] as DataGridTemplateColumn;
                    if (element != null)
                    {
                        CheckBox ckb = (CheckBox)dgtemplatecolumn.CellTemplate.FindName("ckbSelect", element);
                        //只选中可点击的checkbox
                        if (ckb.IsHitTestVisible && ckb.IsChecked == false)
                        {
                            ckb.IsChecked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears every checked box in the realized rows, whether or not it is enabled.
        /// </summary>
        private void ckbSelectedAll_Unchecked(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < dgStay.Items.Count; i++)
            {
                DependencyObject obj = dgStay.ItemContainerGenerator.ContainerFromIndex(i);
                DataGridRow row = (DataGridRow)obj;
                if (row != null)
                {
                    FrameworkElement element = dgStay.Columns[0].GetCellContent(row);
                    DataGridTemplateColumn dgtemplatecolumn = dgStay.Columns[0] as DataGridTemplateColumn;
                    if (element != null)
                    {
                        CheckBox ckb = (CheckBox)dgtemplatecolumn.CellTemplate.FindName("ckbSelect", element);
                        if (ckb.IsChecked == true)
                        {
                            ckb.IsChecked = false;
                        }
                    }
                }
            }
        }


        #endregion


        /// <summary>
        /// 初始化资源申报列表
        /// </summary>
        /// <param name="appType"></param>
        public void InitData(string appType)
        {
            //全选  全不选清除
            CheckBox ckbSelectAll = GetVisualChild(dgStay, (CheckBox v) => { return v.Name == "ckbSelectAll"; });
            // The select-all box sits inside the grid's header, so it is found by walking the
            // visual tree rather than by name on this control. It is unchecked because the rows
            // are about to be replaced.
            if (ckbSelectAll != null)
            {
                ckbSelectAll.IsChecked = false;
            }
            m_Clickrow = null;
            //设置dataGird为不等高
            dgStay.RowHeight = double.NaN;
            dgStay.CanUserResizeColumns = true;
            brdDataEmpty.Visibility = Visibility.Hidden;
            // The result is expected to hold the DataTable, the header list and the column-index
            // descriptor, in that order. A null result leaves the grid as it was, and an empty
            // list hides the grid.
            List<object> list_resObj = ViewModel.GetResProData(appType);
            if (list_resObj != null)
            {
                if (list_resObj.Count > 0)
                {
                    dgStay.Visibility = Visibility.Visible;
                    dtSelectAll.Visibility = Visibility.Visible;
                    //设置dataGird为等高
                    dgStay.RowHeight = 25;
                    System.Data.DataTable dataTable = (System.Data.DataTable)list_resObj[0];
                    List<CustomDataHeader> BuyHeaders = (List<CustomDataHeader>)list_resObj[1];
                    futuresGoldResPro_ProductIcollEx = (FuturesGoldResPro_ProductIcollEx)list_resObj[2];
                    bool isRowEmpty = false;
                    //判断如果是空表则设置 数据为空
                    if (dataTable.Rows.Count == 0)
                    {
                        // For an empty table, the empty-data border is shown and one row of empty
                        // strings is added to the table itself. This placeholder row is hidden
                        // further down and never matches the FAK/FOK texts.
                        isRowEmpty = true;
                        brdDataEmpty.Visibility = Visibility.Visible;
                        //空表则添加一条空数据项
                        System.Data.DataRow dataRow = dataTable.NewRow();
                        for (int index = 0; index < dataTable.Columns.Count; index++)
                        {
                            dataRow[index] = "";
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                    dgStay.ItemsSource = dataTable.DefaultView;
                    for (int i = 0; i < BuyHeaders.Count; i++)
                    {
                        // Grid column 0 is the checkbox template column, so header i controls
                        // column i+1. The header list must line up with the grid's text columns
                        // after the checkbox column.
                        DataGridTextColumn column = (DataGridTextColumn)dgStay.Columns[i + 1];
                        column.IsReadOnly = true;
                        bool columnShow = BuyHeaders[i].IsShow;
                        if (columnShow)
                        {
                            column.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            column.Visibility = Visibility.Collapsed;
                        }

                    }

                    //如果是首行  则不显示 隐藏列表中的第一行空数据
                    if (isRowEmpty)
                    {
                        dgStay.RowHeight = 0;
                        dgStay.CanUserResizeColumns = false;
                        // The placeholder row's container may not exist yet. UpdateLayout and
                        // ScrollIntoView force it to be generated before the second lookup, and
                        // the row is hidden only if a container was obtained.
                        DataGridRow row1 = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                        if (row1 == null)
                        {
                            dgStay.UpdateLayout();
                            dgStay.ScrollIntoView(dgStay.Items[0]);
                            row1 = (DataGridRow)dgStay.ItemContainerGenerator.ContainerFromIndex(0);
                        }
                        if (row1 != null)
                        {
                            row1.Visibility = Visibility.Hidden;
                        }
                    }

                    //设置列宽
                    for (int i = 0; i < this.dgStay.Columns.Count; i++)
                    {
                        // Each column's width is measured under its current width and under
                        // SizeToCells, Star and Auto, and the largest value is kept. For example,
                        // 60, 80, 50 and 90 give a MinWidth of 89.9. The column's width is left at
                        // Auto.
                        double minWidth = dgStay.Columns[i].Width.DisplayValue; ;

                        dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.SizeToCells);
                        double minWidthWithCell = dgStay.Columns[i].Width.DisplayValue;
                        if (minWidth < minWidthWithCell)
                        {
                            minWidth = minWidthWithCell;
                        }
                        dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Star);
                        double minWidthStar = dgStay.Columns[i].Width.DisplayValue;
                        if (minWidth < minWidthStar)
                        {
                            minWidth = minWidthStar;
                        }
                        dgStay.Columns[i].Width = new DataGridLength(0, DataGridLengthUnitType.Auto);
                        double minWidthAuto = dgStay.Columns[i].Width.DisplayValue;
                        if (minWidth < minWidthAuto)
                        {
                            minWidth = minWidthAuto;
                        }
                        //把列宽设置成最大列宽
                        dgStay.Columns[i].MinWidth = minWidth - 0.1;
                    }
                    // Layout is forced so that row containers and cell content exist before the
                    // checkbox pass reads them.
                    dgStay.UpdateLayout();
                    //FAK、FOK委托不可撤销，给checkBox设置不可选效果
                    for (int i = 0; i < dgStay.Items.Count; i++)
                    {
                        // A row containing any FAK/FOK order text has its checkbox both disabled
                        // and made non-hit-testable. The hit-test flag is the condition select-all
                        // checks.
                        DependencyObject obj = dgStay.ItemContainerGenerator.ContainerFromIndex(i);
                        DataGridRow row = (DataGridRow)obj;
                        FrameworkElement element = dgStay.Columns[0].GetCellContent(row);
                        DataGridTemplateColumn dgtemplatecolumn = dgStay.Columns[0] as DataGridTemplateColumn;
                        if (element != null)
                        {
                            System.Data.DataRow dataRow = ((System.Data.DataRowView)row.Item).Row;
                            for (int j = 0; j < dataRow.ItemArray.Length; j++)
                            {
                                string serialNum = dataRow[j].ToString();
                                if (serialNum.Equals("限价FAK") || serialNum.Equals("限价FOK") || serialNum.Equals("市价FAK") || serialNum.Equals("市价FOK"))
                                {
                                    CheckBox ckb = (CheckBox)dgtemplatecolumn.CellTemplate.FindName("ckbSelect", element);
                                    ckb.IsEnabled = false;
                                    ckb.IsHitTestVisible = false;
                                    break;
                                }

                            }
                        }
                    }
                }
                else
                {
                    // A result with no elements hides the grid entirely.
                    dgStay.Visibility = Visibility.Hidden;
                }
            }

        }

        #region "阳光更多链接"  点击了更多链接  后  弹出相关信息
        private void tbResPro_More_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Forwarded to the view model only while one is attached.
                ViewModel.OnResPro_More();
            }
        }
        #endregion

        public void PTDelegateChecked(object sender, RoutedEventArgs e)
        {
            // Each radio button writes its code to the view model. The resulting change
            // notification reaches ViewModel_PropertyChanged, which reloads the grid for that
            // type.
            ViewModel.DelegateManage_SelectedDelegateType = "0";
        }

        public void ZSDelegateChecked(object sender, RoutedEventArgs e)
        {
            ViewModel.DelegateManage_SelectedDelegateType = "1";
        }

        public void TJDelegateChecked(object sender, RoutedEventArgs e)
        {
            ViewModel.DelegateManage_SelectedDelegateType = "2";
        }

    }
}
