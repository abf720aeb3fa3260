/*
 * Code-behind for the metal accrual query tabs. Loaded caches the view model, requests account
 * data and shows or hides the position and plan tabs from the MetalAccrualValues flags. It then
 * selects the tab named by Search_ChangeItem and follows later changes of that property. Selecting
 * the position or plan tab creates a fresh content control, and leaving the tab drops that
 * control. Choosing a tab that is already selected refreshes it instead.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 查询区域：我的账户、我的积存（MyProActive为"1"时）、定期积存协议（MyRepealActive为"1"时），
    /// 由 Search_ChangeItem（1/2/3）切换
    /// </summary>
    public partial class TabUserControl : UserControl
    {
        private MetalAccrualViewModel ViewModel;

        public TabUserControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TabUserControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TabUserControl_Unloaded);
        }

        void TabUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as MetalAccrualViewModel;
            if (ViewModel == null)
            {
                return;
            }
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.GetAccountData();
            tiPosition.Visibility = MetalAccrualValues.MyProActive == "1" ? Visibility.Visible : Visibility.Collapsed;
            tiPlan.Visibility = MetalAccrualValues.MyRepealActive == "1" ? Visibility.Visible : Visibility.Collapsed;
            // The selection handler is attached before ChangeItem, so the tab that ChangeItem
            // selects gets its content created.
            tcSearch.SelectionChanged += tcSearch_SelectionChanged;
            ChangeItem(ViewModel.Search_ChangeItem);
        }

        void TabUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Both subscriptions are removed so that a reload does not attach them twice.
            tcSearch.SelectionChanged -= tcSearch_SelectionChanged;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Search_ChangeItem")
            {
                ChangeItem(ViewModel.Search_ChangeItem);
            }
        }

        /// <summary>
        /// 切换到指定区域；已在该区域时重新查询
        /// </summary>
        private void ChangeItem(int item)
        {
            // Any other value, or a hidden tab, falls through to the account tab. For example,
            // item 3 with MyRepealActive not "1" selects tiAccount.
            if (item == 2 && tiPosition.Visibility == Visibility.Visible)
            {
                // If this tab is already showing, the existing control is refreshed. Otherwise,
                // selecting the tab raises SelectionChanged, which builds the content.
                if (tiPosition.IsSelected && tiPosition.Content is TabPositionControl)
                    ((TabPositionControl)tiPosition.Content).InitData();
                else
                    tiPosition.IsSelected = true;
            }
            else if (item == 3 && tiPlan.Visibility == Visibility.Visible)
            {
                if (tiPlan.IsSelected && tiPlan.Content is TabPlanControl)
                    ((TabPlanControl)tiPlan.Content).InitData();
                else
                    tiPlan.IsSelected = true;
            }
            else
            {
                tiAccount.IsSelected = true;
            }
        }

        /// <summary>
        /// 每次选中时新建持仓/协议视图，离开时释放
        /// </summary>
        void tcSearch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles, so selection changes from lists or combo boxes inside the
            // tabs are filtered out here.
            if (e.OriginalSource != tcSearch)
            {
                return;
            }
            // Only the selected tab holds a control. A tab left behind gets null, so its control
            // unloads and the next visit starts with a new one.
            tiPosition.Content = tiPosition.IsSelected ? new TabPositionControl() : null;
            tiPlan.Content = tiPlan.IsSelected ? new TabPlanControl() : null;
        }

        private void searchAccount_Balance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetAccount_Balance(true, true, true, true);
            }
        }

        private void tbAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.AccountTransfer();
            }
        }
    }
}
