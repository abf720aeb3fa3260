/*
 * Code-behind for the account page. On load it takes the view model from DataContext, loads the
 * account data and resets the two balance sections. Each button passes straight to one view model
 * call. Every handler checks for a null view model, because Unloaded clears it.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 账户管理：账户信息，可用资金和保证金余额查询，转账与保证金转账
    /// </summary>
    public partial class SearchAccountControl : UserControl
    {
        private RealGoldViewModel ViewModel;

        public SearchAccountControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchAccountControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchAccountControl_Unloaded);
        }

        private void SearchAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            // If DataContext is not a RealGoldViewModel, the page loads nothing and its buttons do
            // nothing.
            if (ViewModel != null)
            {
                ViewModel.GetAccountData();
                //重新显示"查询"，清除上次的查询结果
                ViewModel.Account_BalanceVisibility = Visibility.Visible;
                ViewModel.Account_GuaraBalanceVisibility = Visibility.Visible;
            }
        }

        private void SearchAccountControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Once this is cleared, button clicks after unloading have no effect.
            ViewModel = null;
        }

        private void searchAccount_Balance_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetAccount_Balance(true, true, true, true);
            }
        }

        private void searchAccount_GuaraBalance_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetAccount_GuaraBalance(true, true, true, true);
            }
        }

        private void accountTransfer_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.AccountTransfer();
            }
        }

        private void guaraBalanceTransfer_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.Account_GuaraBalanceTransfer();
            }
        }
    }
}
