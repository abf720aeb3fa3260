/*
 * Builds a three-tab search view on the tab control taken from tcSearch, and creates a tab's
 * content only when that tab is selected, after clearing every tab. Each new control is built in a
 * later dispatcher pass at Background priority, so a loading overlay can show first. Loaded takes
 * an AcctMetalViewModel from the DataContext and watches its Search_ChangeItem property, either to
 * switch tabs or to refresh the tab already open. Unloaded detaches that handler and clears the
 * DataContext. In simulation mode the view is drawn translucent.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// Interaction logic for SearchControl.xaml
    /// </summary>
    public partial class SearchControl
    {
        /// <summary>
        /// Set by InitTabControl, which the constructor calls before any other use of this field.
        /// </summary>
        TabControl tabControl;
        private AcctMetalViewModel ViewModel;

        public SearchControl()
        {
            InitializeComponent();
            InitTabControl();
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
                tabControl.Background = Brushes.Transparent;
            }
            tabControl.SelectionChanged += tabControl_SelectionChanged;
            Loaded += SearchControl_Loaded;
            this.Unloaded += SearchControl_Unloaded;
        }

        void SearchControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Removing the handler stops the view model's event from keeping a reference to
                // this control after it unloads.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            DataContext = null;
        }

        void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as AcctMetalViewModel;
            this.ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private LoadingOverlayControl loadingOverlay;

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the tab that is currently selected holds content, because every selection
            // clears all the tabs. A non-null Content therefore means the requested tab is already
            // open.
            if (e.PropertyName == "Search_ChangeItem")
            {
                if (ViewModel.Search_ChangeItem == 1)
                {
                    tabControl.SelectedIndex = 0;
                }

                if (ViewModel.Search_ChangeItem == 2)
                {
                    // With the position tab open, its data is reloaded in place. Otherwise,
                    // selecting the tab triggers tabControl_SelectionChanged, which creates a new
                    // SearchPositionControl.
                    if (((TabItem)tabControl.Items[1]).Content != null)
                    {
                        ((SearchPositionControl)((TabItem)tabControl.Items[1]).Content).InitData();
                    }
                    else
                    {
                        tabControl.SelectedIndex = 1;
                    }

                }
                else if (ViewModel.Search_ChangeItem == 3)
                {
                    if (((TabItem)tabControl.Items[2]).Content != null)
                    {
                        // With the order tab open, the chosen order type is copied into
                        // QueryOrderType rather than the control being rebuilt.
                        ViewModel.QueryOrderType = ViewModel.oderTypeSelected;
                    }
                    else
                    {
                        tabControl.SelectedIndex = 2;
                    }
                }
            }
        }

        void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside tab content, such as lists.
            // This check ignores those and acts only on tab changes.
            if (e.OriginalSource != tabControl)
                return;
            var imodule = Common.ViewModels.ModuleManager.ModuleDic[Common.ViewModels.ModuleName.ACCTMETAL.ToString()];

            foreach (TabItem tabitem in tabControl.Items)
            {
                // Dropping every tab's old control means each visit builds its content again from
                // scratch.
                tabitem.Content = null;
            }
            TabItem ti = e.AddedItems[0] as TabItem;

            ShowLoading(true, ti);

            // Both this callback and the overlay run on the UI thread. Background priority runs
            // the callback after rendering, so the overlay appears before the slower control is
            // constructed.
            Application.Current.Dispatcher.BeginInvoke(
            new Action(() =>
            {
                // The header text chooses the control to build, so these strings must match those
                // set in InitTabControl. Because the headers are distinct, at most one branch
                // runs.
                if (ti.Header.ToString() == "账户管理")
                {
                    ti.Content = new SearchAccountControl()
                    {
                        Cursor = Cursors.Arrow
                    };
                }
                if (ti.Header.ToString() == "持仓管理")
                {
                    ti.Content = new SearchPositionControl()
                    {
                        Cursor = Cursors.Arrow
                    };
                }
                else if (ti.Header.ToString() == "挂单管理")
                {
                    ti.Content = new SearchStayControl()
                    {
                        Cursor = Cursors.Arrow
                    };
                }
                // The overlay has already left the tab, since Content was replaced just above.
                // This call only releases the field.
                ShowLoading(false, ti);
            })
            , System.Windows.Threading.DispatcherPriority.Background);

        }

        //显示过度图标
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
                // Hiding just drops the field; the overlay leaves the tab only when its Content is
                // replaced.
                loadingOverlay = null;
            }
        }

        //初始化TABCONTROL
        private void InitTabControl()
        {
            // Tabs are added in code, so their order fixes the indexes 0, 1 and 2 used in
            // ViewModel_PropertyChanged.
            tabControl = tcSearch.TabContrl;
            //账户管理
            TabItem sac = new TabItem();
            sac.Header = "账户管理";
            sac.FontSize = 14;
            sac.Cursor = Cursors.Hand;
            this.tabControl.Items.Add(sac);
            //持仓管理
            TabItem spc = new TabItem();
            spc.Header = "持仓管理";
            spc.FontSize = 14;
            spc.Cursor = Cursors.Hand;
            this.tabControl.Items.Add(spc);
            //挂单管理
            TabItem sdc = new TabItem();
            sdc.Header = "挂单管理";
            sdc.FontSize = 14;
            sdc.Cursor = Cursors.Hand;
            this.tabControl.Items.Add(sdc);
        }
    }
}
