/*
 * Builds a two-tab query area on the TabControl exposed by tcSearch, and rebuilds tab content
 * whenever the selection changes, so only the selected tab holds a live control. The view model's
 * Search_ChangeItem property drives the tabs from outside. Value 1 selects the first tab. Value 2
 * selects the second tab, or, when that tab's content already exists, copies oderTypeSelected into
 * QueryOrderType. The view model subscription is made on Loaded and removed on Unloaded, so these
 * changes act only while the control is loaded. A selection change shows a LoadingOverlayControl
 * first and swaps in the real content in a Background-priority dispatcher callback.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// 查询区：账户管理、挂单管理两个页签，切换时重建页签内容
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Filled with exactly two TabItems by InitTabControl; the handlers below rely on indexes 0
        /// and 1.
        /// </summary>
        private TabControl tabControl;
        private ForexViewModel ViewModel;

        public SearchControl()
        {
            InitializeComponent();
            // Must run before the next line, because it assigns tabControl; without it the
            // subscription would hit a null field.
            InitTabControl();
            tabControl.SelectionChanged += tabControl_SelectionChanged;
            this.Loaded += SearchControl_Loaded;
            this.Unloaded += SearchControl_Unloaded;
        }

        private void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
        }

        private void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext is read on Loaded rather than in the constructor. If it is not a
            // ForexViewModel, property-driven tab switching stays off.
            ViewModel = this.DataContext as ForexViewModel;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
            // On first load no tab is selected, so index 0 is chosen, which raises
            // SelectionChanged and builds the first tab's content. On a later load the existing
            // selection is kept.
            if (tabControl.SelectedIndex < 0)
            {
                tabControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Search_ChangeItem：1账户管理，2挂单管理（已打开时按选中的挂单种类重新查询）
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every other property change is ignored.
            if (e.PropertyName != "Search_ChangeItem")
            {
                return;
            }
            if (ViewModel.Search_ChangeItem == 1)
            {
                tabControl.SelectedIndex = 0;
            }
            else if (ViewModel.Search_ChangeItem == 2)
            {
                // If the second tab already shows a SearchStayControl, it is not rebuilt; the
                // chosen order type is copied to QueryOrderType instead. An empty oderTypeSelected
                // leaves QueryOrderType unchanged.
                if ((tabControl.Items[1] as TabItem).Content is SearchStayControl)
                {
                    if (!string.IsNullOrEmpty(ViewModel.oderTypeSelected))
                    {
                        ViewModel.QueryOrderType = ViewModel.oderTypeSelected;
                    }
                }
                else
                {
                    tabControl.SelectedIndex = 1;
                }
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested inside the tab content, so events
            // whose Source is not this tabControl are dropped, as are events with no added item.
            if (e.Source != tabControl || e.AddedItems.Count == 0)
            {
                return;
            }
            (tabControl.Items[0] as TabItem).Content = null;
            (tabControl.Items[1] as TabItem).Content = null;
            TabItem ti = e.AddedItems[0] as TabItem;
            // The overlay is placed at once, so it renders before the Background-priority callback
            // below runs.
            ti.Content = new LoadingOverlayControl();
            // 先显示加载中，再在后台优先级下创建页签内容
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // The content type is chosen by header text, which must match the strings set in
                // InitTabControl. Any other header leaves the overlay in place.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl() { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "挂单管理")
                {
                    ti.Content = new SearchStayControl() { Cursor = Cursors.Arrow };
                }
            }));
        }

        private void InitTabControl()
        {
            // tcSearch is declared in XAML; its TabContrl property supplies the TabControl that
            // this class fills and listens to.
            tabControl = tcSearch.TabContrl;
            tabControl.Items.Add(new TabItem() { Header = "账户管理", FontSize = 14, Cursor = Cursors.Hand });
            tabControl.Items.Add(new TabItem() { Header = "挂单管理", FontSize = 14, Cursor = Cursors.Hand });
        }
    }
}
