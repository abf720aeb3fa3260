/*
 * Builds the three tabs of a search view in code and fills only the selected tab, creating its
 * content on the dispatcher at background priority after first showing a loading overlay. Every
 * tab switch clears all three tabs' content, so each visit rebuilds its control. While loaded, the
 * control listens to the FuturesGoldViewModel taken from its DataContext: a Search_ChangeItem
 * change either selects a tab or, when that tab is already showing, asks its existing control to
 * reload. Unloading unsubscribes and clears the DataContext.
 */
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System.ComponentModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Taken from tcSearch in InitTabControl; the code below relies on the item order set
        /// there, addressing tabs as Items[0], [1] and [2].
        /// </summary>
        TabControl tabControl;
        FuturesGoldViewModel ViewModel;
        /// <summary>
        /// Holds the overlay shown while a tab's content is being created.
        /// </summary>
        LoadingOverlayControl loadingOverlay;

        public SearchControl()
        {
            InitializeComponent();
            // The tabs must exist before SelectionChanged is wired and before any property change
            // indexes Items.
            InitTabControl();

            tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);

            this.Loaded += new RoutedEventHandler(SearchControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchControl_Unloaded);
        }

        void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Removing a new delegate instance works because delegate removal matches by
                // target and method, not by object identity.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            this.DataContext = null;
        }

        void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be a FuturesGoldViewModel when Loaded fires, since the
            // result is used without a check.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "Search_ChangeItem")
            {
                // Values 1, 2 and 3 map to tab indexes 0, 1 and 2; any other value does nothing.
                if (ViewModel.Search_ChangeItem == 1)
                {//切换到：账户管理
                    tabControl.SelectedIndex = 0;
                }
                else if (ViewModel.Search_ChangeItem == 2)
                {//切换到：持仓管理
                    // Content exists only on the tab currently showing, because each switch clears
                    // the others; setting SelectedIndex to the current index raises no
                    // SelectionChanged, so that tab's control is reloaded directly instead.
                    if ((tabControl.Items[1] as TabItem).Content != null)
                    {
                        ((tabControl.Items[1] as TabItem).Content as SearchPositionControl).InitData(true);
                    }
                    else
                    {
                        tabControl.SelectedIndex = 1;
                    }
                }
                else if (ViewModel.Search_ChangeItem == 3)
                {//切换到：委托管理
                    if ((tabControl.Items[2] as TabItem).Content != null)
                    {
                        ((tabControl.Items[2] as TabItem).Content as SearchStayControl).InitData(ViewModel.DelegateManage_SelectedDelegateType);
                    }
                    else
                    {
                        tabControl.SelectedIndex = 2;
                    }
                }
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested inside the tab content, such as
            // lists or combo boxes; only the tab control's own changes should rebuild tabs.
            if (!ReferenceEquals(e.OriginalSource, tabControl))
            {
                return;
            }
            var st = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            (tabControl.Items[0] as TabItem).Content = null;
            (tabControl.Items[1] as TabItem).Content = null;
            (tabControl.Items[2] as TabItem).Content = null;

            // AddedItems holds the newly selected tab, which receives the overlay first.
            var ti = e.AddedItems[0] as TabItem;
            ShowLoading(true, ti);

            // Background priority runs after pending render work, so the overlay can appear before
            // the tab's control is constructed and replaces it.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(delegate
            {
                // Tabs are matched by header text, so these strings must equal the headers set in
                // InitTabControl.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl { Cursor = Cursors.Arrow };
                }
                if (ti.Header.ToString() == "持仓管理")
                {
                    ti.Content = new SearchPositionControl { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "委托管理")
                {
                    ti.Content = new SearchStayControl { Cursor = Cursors.Arrow };
                }
                // Once a header has matched, the overlay has already left the tab because
                // ti.Content was replaced; this only drops the field.
                ShowLoading(false, ti);
            }));
        }

        private void ShowLoading(Boolean isShow, TabItem ti)
        {
            if (isShow)
            {
                // Content is cleared first so the tab never briefly holds its old control
                // alongside the new overlay.
                ti.Content = null;
                loadingOverlay = new LoadingOverlayControl();

                ti.Content = loadingOverlay;
            }
            else
            {
                loadingOverlay = null;
            }
        }

        /// <summary>
        /// Adds three tabs in a fixed order with the same font size and hand cursor; the
        /// index-based code above and the header checks depend on this order and these header
        /// texts.
        /// </summary>
        private void InitTabControl()
        {
            tabControl = this.tcSearch.TabContrl;
            TabItem ti0 = new TabItem();
            ti0.Header = "账户管理";
            ti0.FontSize = 14;
            ti0.Cursor = Cursors.Hand;
            tabControl.Items.Add(ti0);

            TabItem ti1 = new TabItem();
            ti1.Header = "持仓管理";
            ti1.FontSize = 14;
            ti1.Cursor = Cursors.Hand;
            tabControl.Items.Add(ti1);

            TabItem ti2 = new TabItem();
            ti2.Header = "委托管理";
            ti2.FontSize = 14;
            ti2.Cursor = Cursors.Hand;
            tabControl.Items.Add(ti2);
        }
    }
}
