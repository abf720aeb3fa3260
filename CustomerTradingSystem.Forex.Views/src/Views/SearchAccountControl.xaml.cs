/*
 * Code-behind for the account query view. On Loaded it takes the ForexViewModel from DataContext
 * and asks it to load account data. Clicks on the balance and transfer elements call the matching
 * view model queries, and Unloaded drops both the view model and DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// SearchAccountControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchAccountControl : UserControl
    {
        private ForexViewModel ViewModel;

        public SearchAccountControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchAccountControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchAccountControl_Unloaded);
        }

        private void SearchAccountControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel = null;
            }
            this.DataContext = null;
        }

        private void SearchAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            // GetAccountData runs on every Loaded, so account data is requested again each time
            // the control re-enters the visual tree.
            ViewModel = this.DataContext as ForexViewModel;

            ViewModel.GetAccountData();
        }

        /// <summary>
        /// 查询用户余额
        /// </summary>
        private void searchAccount_Balance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Relies on Loaded having set ViewModel, which is null again after Unloaded.
            ViewModel.GetAccount_Balance();
        }
        /// <summary>
        /// 查询用户账户划入划出
        /// </summary>
        private void tbAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.AccountTransfer();
        }
    }

}
