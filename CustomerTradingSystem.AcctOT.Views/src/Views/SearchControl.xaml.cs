/*
 * Builds the query area's three tabs and creates page content only for the selected tab. On every
 * selection change the other tabs' content is discarded, and a loading overlay is shown until the
 * new page is built at background priority. When the view model raises Search_ChangeItem, the
 * matching tab is selected, or its page reloads its data if that tab is already showing.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 查询区：账户管理、持仓管理、挂单管理；页面在选中时创建
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// The tab control comes from the tcSearch container, not from this control's XAML, and is
        /// set in InitTabControl.
        /// </summary>
        private TabControl tabControl;
        private AcctOTViewModel ViewModel;

        public SearchControl()
        {
            InitializeComponent();
            // This must run before the next line, because it assigns tabControl.
            InitTabControl();
            tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);
            this.Loaded += new RoutedEventHandler(SearchControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchControl_Unloaded);
        }

        private void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctOTViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // Selecting the first tab raises SelectionChanged, which builds the account page on
            // first load.
            if (tabControl.SelectedIndex < 0)
            {
                tabControl.SelectedIndex = 0;
            }
        }

        private void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        /// <summary>
        /// 交易、撤单完成后切换到持仓(2)或挂单(3)页，已显示时刷新
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Search_ChangeItem")
            {
                // Search_ChangeItem is 1-based: a value of 2 gives index 1, the 持仓管理 tab, and 3
                // gives index 2, the 挂单管理 tab.
                int index = ViewModel.Search_ChangeItem - 1;
                // Values outside 1 to the tab count, such as 0, are ignored.
                if (index < 0 || index >= tabControl.Items.Count)
                {
                    return;
                }
                // While a page is still being created, the content is the loading overlay and
                // matches neither type, so control falls to the else branch.
                object content = ((TabItem)tabControl.Items[index]).Content;
                if (tabControl.SelectedIndex == index && content is SearchPositionControl)
                {
                    ((SearchPositionControl)content).InitData();
                }
                else if (tabControl.SelectedIndex == index && content is SearchStayControl)
                {
                    ((SearchStayControl)content).InitData();
                }
                else
                {
                    // Selecting another tab raises SelectionChanged, which builds a fresh page
                    // that loads its own data.
                    tabControl.SelectedIndex = index;
                }
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from nested selectors such as grids inside a page;
            // checking Source keeps only this tab control's changes.
            if (e.Source != tabControl || e.AddedItems.Count == 0)
            {
                return;
            }
            // All content is cleared, so only one query page exists at a time and pages left
            // behind are released.
            foreach (TabItem tabitem in tabControl.Items)
            {
                tabitem.Content = null;
            }
            TabItem ti = e.AddedItems[0] as TabItem;
            // The overlay is set now and the page is built in a background-priority dispatcher
            // call, so the overlay can render before the slower page construction.
            ti.Content = new LoadingOverlayControl();

            // 先显示加载提示，再在后台优先级创建页面
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Pages are chosen by header text, so these strings must match the headers added
                // in InitTabControl.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl() { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "持仓管理")
                {
                    ti.Content = new SearchPositionControl() { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "挂单管理")
                {
                    ti.Content = new SearchStayControl() { Cursor = Cursors.Arrow };
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void InitTabControl()
        {
            // Adds the three tabs with no content; their pages are created only when a tab is
            // selected.
            tabControl = tcSearch.TabContrl;
            foreach (string header in new string[] { "账户管理", "持仓管理", "挂单管理" })
            {
                TabItem item = new TabItem();
                item.Header = header;
                item.Cursor = Cursors.Hand;
                this.tabControl.Items.Add(item);
            }
        }
    }
}
