/*
 * Builds the query area's three tabs in code and creates a tab's page only when that tab is
 * selected. It clears every other tab's content, so just one page exists at a time. A new page is
 * created at Background dispatcher priority after a loading overlay has been placed, which lets
 * the overlay render first. The view model's Search_ChangeItem lets other parts of the screen open
 * a tab or refresh the page that is already open.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 查询区：账户管理、持仓管理、委托管理三个页签(Search_ChangeItem 1、2、3)，页签内容在选中时创建
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// This is the TabControl inside tcSearch. InitTabControl adds its items in header order,
        /// and indexes 0, 1 and 2 in ViewModel_PropertyChanged depend on that order.
        /// </summary>
        private TabControl tabControl;
        private RealGoldViewModel ViewModel;

        public SearchControl()
        {
            InitializeComponent();
            InitTabControl();
            tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);
            this.Loaded += new RoutedEventHandler(SearchControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchControl_Unloaded);
        }

        private void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }

        private void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Search_ChangeItem")
            {
                if (ViewModel.Search_ChangeItem == 1)
                {//账户管理
                    tabControl.SelectedIndex = 0;
                }
                else if (ViewModel.Search_ChangeItem == 2)
                {//持仓管理：已显示时就地刷新
                    // An existing page is refreshed in place. Otherwise, selecting the tab creates
                    // the page, and the page's Loaded handler loads the data.
                    SearchPositionControl position = (tabControl.Items[1] as TabItem).Content as SearchPositionControl;
                    if (position != null)
                    {
                        position.InitData();
                    }
                    else
                    {
                        tabControl.SelectedIndex = 1;
                    }
                }
                else if (ViewModel.Search_ChangeItem == 3)
                {//委托管理：已显示时就地刷新
                    SearchStayControl stay = (tabControl.Items[2] as TabItem).Content as SearchStayControl;
                    if (stay != null)
                    {
                        stay.InitData();
                    }
                    else
                    {
                        tabControl.SelectedIndex = 2;
                    }
                }
            }
        }

        /// <summary>
        /// 清空各页签，选中的页签先显示加载遮罩，再以Background优先级创建内容
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event, so selection changes in controls inside a page,
            // such as a DataGrid, bubble up to here. Only the tab control's own changes that add
            // an item get past this check.
            if (!(e.Source is TabControl) || e.AddedItems.Count == 0)
            {
                return;
            }
            foreach (TabItem item in tabControl.Items)
            {
                // Clearing every tab's content unloads the old page, and that page's Unloaded
                // handler drops its view model.
                item.Content = null;
            }
            TabItem ti = e.AddedItems[0] as TabItem;
            ti.Content = new LoadingOverlayControl();
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
            {
                // The headers are matched against the strings set in InitTabControl. If a header
                // is renamed there but not here, the loading overlay stays in place.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "持仓管理")
                {
                    ti.Content = new SearchPositionControl { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "委托管理")
                {
                    ti.Content = new SearchStayControl { Cursor = Cursors.Arrow };
                }
            }));
        }

        private void InitTabControl()
        {
            tabControl = this.tcSearch.TabContrl;
            foreach (string header in new string[] { "账户管理", "持仓管理", "委托管理" })
            {
                TabItem ti = new TabItem();
                ti.Header = header;
                ti.Cursor = Cursors.Hand;
                tabControl.Items.Add(ti);
            }
        }
    }
}
