/*
 * Code-behind for a search panel whose three tabs (account, position, pending order) are built in
 * code rather than in XAML. Only the selected tab holds content. Each selection clears every tab,
 * shows a loading overlay in the chosen one, and then builds that tab's control at Background
 * dispatcher priority. The view model's Search_ChangeItem property either switches tabs or
 * refreshes the tab already on screen. The view-model subscription lasts only between Loaded and
 * Unloaded.
 */
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Holds the three tabs in a fixed order; the code below addresses them by index 0, 1 and
        /// 2.
        /// </summary>
        TabControl tabControl;
        /// <summary>
        /// Non-null only between Loaded and Unloaded.
        /// </summary>
        AcctFXViewModel ViewModel;
        LoadingOverlayControl loadingOverlay;
        public SearchControl()
        {
            this.InitializeComponent();
            // Must run before the lines below, which all dereference tabControl.
            InitTabControl();
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
                tabControl.Background = Brushes.Transparent;
            }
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
            // After this, the next Loaded finds a view model only if a new DataContext has been
            // assigned.
            this.DataContext = null;
        }
        private void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A DataContext of any other type leaves ViewModel null, so no tab switching happens.
            ViewModel = this.DataContext as AcctFXViewModel;
            if (ViewModel != null)
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Search_ChangeItem")
            {
                // Value 1 selects the account tab, 2 the position tab and 3 the pending-order tab;
                // other values are ignored.
                if (ViewModel.Search_ChangeItem == 1)
                {
                    tabControl.SelectedIndex = 0;
                }
                else if (ViewModel.Search_ChangeItem == 2)
                {
                    // Null content means the tab is not showing, so selecting it builds the
                    // control. Otherwise the tab is already selected, re-selecting would raise no
                    // SelectionChanged, and InitData refreshes it instead.
                    if ((tabControl.Items[1] as TabItem).Content == null)
                        tabControl.SelectedIndex = 1;
                    else ((tabControl.Items[1] as TabItem).Content as SearchPositionControl).InitData();
                }
                else if (ViewModel.Search_ChangeItem == 3)
                {
                    if ((tabControl.Items[2] as TabItem).Content == null)
                        tabControl.SelectedIndex = 2;
                    else ((tabControl.Items[2] as TabItem).Content as SearchStayControl).InitData();
                }
            }
        }
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested in the tab content; only changes
            // made on this TabControl are handled.
            if (e.OriginalSource != tabControl)
                return;
            Common.ViewModels.Services.IModuleService module = ModuleManager.ModuleDic[ModuleName.ACCTFX.ToString()];
            (tabControl.Items[0] as TabItem).Content = null;   //账户
            (tabControl.Items[1] as TabItem).Content = null;   //持仓
            (tabControl.Items[2] as TabItem).Content = null;   //挂单
            TabItem ti = e.AddedItems[0] as TabItem;
            // The overlay goes in first and construction is queued at Background priority, so the
            // overlay can render before the new control is created.
            ShowLoading(true, ti);
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // Tabs are matched by header text, so these strings must stay identical to those
                // in InitTabControl.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl() { Cursor = Cursors.Arrow };
                }
                if (ti.Header.ToString() == "持仓管理")
                {
                    ti.Content = new SearchPositionControl() { Cursor = Cursors.Arrow };
                }
                else if (ti.Header.ToString() == "挂单管理")
                {
                    ti.Content = new SearchStayControl() { Cursor = Cursors.Arrow };
                }
                // By now the tab's content has been replaced by the new control, so this only
                // drops the overlay reference.
                ShowLoading(false, ti);
            }));
        }
        private void ShowLoading(bool isShow, TabItem ti)
        {
            if (isShow)
            {
                ti.Content = null;
                loadingOverlay = new LoadingOverlayControl();
                ti.Content = loadingOverlay;
            }
            else
            {
                loadingOverlay = null;
            }
        }

        #region 自定义方法
        /// <summary>
        /// Tab order here defines the indices used in ViewModel_PropertyChanged.
        /// </summary>
        private void InitTabControl()
        {
            tabControl = tcSearch.TabContrl;
            TabItem tab1 = new TabItem() { Header = "账户管理", FontSize = 14, Cursor = Cursors.Hand };
            tabControl.Items.Add(tab1);
            TabItem tab2 = new TabItem() { Header = "持仓管理", FontSize = 14, Cursor = Cursors.Hand };
            tabControl.Items.Add(tab2);
            TabItem tab3 = new TabItem() { Header = "挂单管理", FontSize = 14, Cursor = Cursors.Hand };
            tabControl.Items.Add(tab3);
        }
        #endregion
    }
}
