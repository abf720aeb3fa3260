/*
 * Builds the query area as one tab control with three fixed tabs, and at any moment only the
 * selected tab holds a page. Pages are created lazily. On each selection all tab contents are
 * dropped, a loading overlay is shown, and the real page is built in a later dispatcher pass.
 * While loaded, the control listens to the ForeignTwoViewModel's PropertyChanged. A
 * Search_ChangeItem notice either refreshes the position or pending-order page already on screen,
 * or selects the target tab so the selection handler builds it. The header constants act as keys,
 * both when creating the tabs and when choosing which page to build.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 查询区：账户信息、持仓查询、挂单查询；Search_ChangeItem切换或刷新对应页
    /// </summary>
    public partial class SearchControl : UserControl
    {
        private const string AccountHeader = "账户信息";
        private const string PositionHeader = "持仓查询";
        private const string StayHeader = "挂单查询";

        /// <summary>
        /// Inner TabControl of the tcSearch element. InitTabControl assigns it in the constructor
        /// before SelectionChanged is attached, so every handler can use it.
        /// </summary>
        private TabControl tabControl;
        private ForeignTwoViewModel ViewModel;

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
            // DataContext is read at Loaded rather than in the constructor because an inherited
            // DataContext is only available once the control is in the tree. A DataContext of any
            // other type leaves ViewModel null and no subscription is made.
            ViewModel = this.DataContext as ForeignTwoViewModel;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            }
            // 首次显示时打开第一页（页面内容在选中时才生成）
            TabItem selected = tabControl.SelectedItem as TabItem;
            if (selected == null || selected.Content == null)
            {
                // Setting -1 and then 0 forces a SelectionChanged even when tab 0 is already
                // selected but still has no content, so the selection handler builds the first
                // page.
                tabControl.SelectedIndex = -1;
                tabControl.SelectedIndex = 0;
            }
        }

        private void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Detaching on Unloaded stops the view model from calling into a control that is
                // no longer shown. A later Loaded subscribes again.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        /// <summary>
        /// 1账户信息，2持仓查询，3挂单查询：已显示时就地刷新，否则切换过去
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Search_ChangeItem")
            {
                return;
            }
            // Search_ChangeItem is 1-based. For example, 2 maps to index 1, the position tab. A
            // value of 0, a negative value, or a value above the tab count is ignored.
            int index = ViewModel.Search_ChangeItem - 1;
            if (index < 0 || index >= tabControl.Items.Count)
            {
                return;
            }
            // Only the selected tab has non-null Content, because every selection clears the
            // others. A page found here is therefore the one on screen, and it is refreshed in
            // place instead of being rebuilt.
            object content = (tabControl.Items[index] as TabItem).Content;
            if (content is SearchPositionControl)
            {
                ((SearchPositionControl)content).InitData();
            }
            else if (content is SearchStayControl)
            {
                ((SearchStayControl)content).InitData();
            }
            else
            {
                // This covers the account page, the loading overlay and an empty tab. If the tab
                // is already selected, setting the same index raises no SelectionChanged, so an
                // account page already on screen is not rebuilt.
                tabControl.SelectedIndex = index;
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event and also arrives from selectors inside the pages.
            // Only events whose source is a TabControl are handled, and an empty AddedItems means
            // nothing new was selected.
            if (!(e.Source is TabControl) || e.AddedItems.Count == 0)
            {
                return;
            }
            // Clearing every tab lets the previous page leave the tree and unload, which also runs
            // its own Unloaded cleanup. As a result only one page exists at a time.
            foreach (TabItem item in tabControl.Items)
            {
                item.Content = null;
            }
            TabItem ti = e.AddedItems[0] as TabItem;
            ti.Content = new LoadingOverlayControl();
            // Background priority lets the overlay render before the heavier page is constructed.
            // The header text decides which page is created. A header matching none of the
            // constants leaves the overlay in place.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
            {
                if (ti.Header.ToString() == AccountHeader)
                {
                    ti.Content = new SearchAccountControl { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == PositionHeader)
                {
                    ti.Content = new SearchPositionControl { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == StayHeader)
                {
                    ti.Content = new SearchStayControl { Cursor = Cursors.Arrow };
                }
            }));
        }

        private void InitTabControl()
        {
            tabControl = this.tcSearch.TabContrl;
            foreach (string header in new string[] { AccountHeader, PositionHeader, StayHeader })
            {
                TabItem ti = new TabItem();
                ti.Header = header;
                ti.Cursor = Cursors.Hand;
                tabControl.Items.Add(ti);
            }
        }
    }
}
