/*
 * Code-behind for the account panel. On each Loaded it takes the DataContext as a
 * FuturesGoldViewModel, caches it and asks it for account data. The four click handlers forward
 * the balance, guarantee-balance and transfer requests to that cached view model. Unloaded drops
 * the reference and clears the DataContext, so a later reload finds no view model unless the
 * DataContext is set again, and the handlers then do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 账户管理：账户信息、可用资金与担保资金查询、账户划转与担保品划转
    /// </summary>
    public partial class SearchAccountControl : UserControl
    {
        /// <summary>
        /// This is null before Loaded, after Unloaded, or when the DataContext is another type, so
        /// every handler checks for null first.
        /// </summary>
        private FuturesGoldViewModel ViewModel;

        public SearchAccountControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchAccountControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchAccountControl_Unloaded);
        }

        void SearchAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as FuturesGoldViewModel;
            if (ViewModel != null)
            {
                ViewModel.GetAccountData();
            }
        }

        void SearchAccountControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            // Clearing the DataContext releases the bindings' hold on the view model.
            this.DataContext = null;
        }

        /// <summary>
        /// 查询可用资金（异步，返回后隐藏“查询”显示金额）
        /// </summary>
        private void tbBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetAccount_Balance(true, true, true, true);
            }
        }

        /// <summary>
        /// 查询担保资金
        /// </summary>
        private void tbGuaraBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetAccount_GuaraBalance(true, true, true, true);
            }
        }

        private void tbAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.AccountTransfer();
            }
        }

        private void tbGuaraBalanceTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.Account_GuaraBalanceTransfer();
            }
        }
    }
}
