/*
 * Code-behind for an account query panel. On Loaded it takes the AcctOTViewModel from DataContext,
 * subscribes to its PropertyChanged, requests account data, and shows or hides rows by the current
 * product. On Unloaded it drops the subscription and the context. Each query link hides itself and
 * shows a loading indicator. It then queues the blocking view-model call on the dispatcher at
 * Background priority, so the indicator is drawn first. The balance query builds one grid row per
 * currency and keeps the list in m_Balances. The simulation apply links and the limit texts read
 * that list, so they only work after a balance query has returned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.AcctOT.ViewModels;
using CustomerTradingSystem.Common.Models;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    public partial class SearchAccountControl: UserControl
    {
        /// <summary>
        /// Last list returned by GetAccount_Balance. It is null until the first balance query and
        /// is replaced on every query, even by null. The apply link's Tag indexes into it.
        /// </summary>
        private List<AcctOTAccountBalance> m_Balances;
        /// <summary>
        /// Set on Loaded and cleared on Unloaded. Every handler below dereferences it without a
        /// check.
        /// </summary>
        private AcctOTViewModel ViewModel;

        public SearchAccountControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchAccountControl_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchAccountControl_Unloaded);
        }

        /// <summary>
        /// Removing the handler releases the view model's reference to this control, so a view
        /// model that lives longer does not keep the control alive.
        /// </summary>
        void SearchAccountControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            this.DataContext = null;
        }

        void SearchAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The precondition is that DataContext is already an AcctOTViewModel when Loaded
            // fires. Otherwise `as` gives null and the next line throws.
            ViewModel = this.DataContext as AcctOTViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // Subscribing before this call means any change notification the view model raises
            // from now on reaches ViewModel_PropertyChanged.
            ViewModel.GetAccountData();

            //非期权显示持仓保证金
            if (ViewModel.CurrentProduct == Products.AcctOTBuySend)
            {
                // BuySend hides the guarantee-balance grid.
                this.grid_Account_Balance.Visibility = System.Windows.Visibility.Visible;
                this.grid_Account_GuaraBalance.Visibility = System.Windows.Visibility.Collapsed;

                // RemoveRange drops four row definitions starting at index 4, closing the space
                // the hidden rows would take. gridAccount must have at least eight row
                // definitions, or the call throws.
                this.gridAccount.RowDefinitions.RemoveRange(4, 4);
            }
            else if (ViewModel.CurrentProduct == Products.AcctOTSendBuy)
            {
                this.grid_Account_Balance.Visibility = System.Windows.Visibility.Visible;
                this.grid_Account_GuaraBalance.Visibility = System.Windows.Visibility.Visible;
                // SendBuy keeps both grids and relabels the balance line as the fund account's
                // available funds.
                this.tbAccount_Balance.Text = "资金账户可用资金：";
            }

            // These three flags put the balance and guarantee sections back into their "click to
            // query" state. When the balance flag's change is reported, ViewModel_PropertyChanged
            // empties any earlier balance rows.
            ViewModel.Account_BalanceVisibility = System.Windows.Visibility.Visible;
            ViewModel.RMBAccount_GuaraBalanceVisibility = System.Windows.Visibility.Visible;
            ViewModel.USDAccount_GuaraBalanceVisibility = System.Windows.Visibility.Visible;

            // Both proportion values start hidden behind their query links.
            this.searchAccount_RMBproportion.Visibility = System.Windows.Visibility.Visible;
            this.tbAccount_RMBproportion.Visibility = System.Windows.Visibility.Collapsed;
            this.searchAccount_USDproportion.Visibility = System.Windows.Visibility.Visible;
            this.tbAccount_USDproportion.Visibility = System.Windows.Visibility.Collapsed;

            if (ViewModel.CurrentProduct == Products.AcctOTSendBuy)
            {
                //保证金子账号
                if (!string.IsNullOrEmpty(ViewModel.Account_MarginAcctNum))
                {
                    this.spMarginAcctNum.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // With no margin sub-account, the guarantee grid and the two proportion panels
                    // are placed in rows 4, 5 and 6.
                    Grid.SetRow(this.grid_Account_GuaraBalance, 4);
                    Grid.SetRow(this.spRMBproportion, 5);
                    Grid.SetRow(this.spUSDproportion, 6);
                    this.spMarginAcctNum.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                this.spMarginAcctNum.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Account_BalanceVisibility set to Visible means the query prompt is back. The result grid
        /// is then hidden and emptied, including its row definitions, so the next query starts at
        /// row 0. Any other value shows the results.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Account_BalanceVisibility")
            {
                if (ViewModel.Account_BalanceVisibility == System.Windows.Visibility.Visible)
                {
                    this.gridAccount_BalanceResult.Visibility = System.Windows.Visibility.Collapsed;
                    this.gridAccount_BalanceResult.Children.Clear();
                    this.gridAccount_BalanceResult.RowDefinitions.Clear();
                }
                else
                {
                    this.gridAccount_BalanceResult.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else if (e.PropertyName == "Account_BalanceChanged")
            {
                // Account_BalanceChanged reruns the balance query as if the link had been clicked.
                // The handler never reads sender or e, so passing nulls is harmless.
                searchAccount_Balance_MouseLeftButtonDown(null, null);
            }
        }

        private void searchAccount_RMBproportion_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link is hidden first, so the user cannot start a second query while one is
            // running.
            this.searchAccount_RMBproportion.Visibility = System.Windows.Visibility.Collapsed;
            this.gridAccount_RMBproportionLoading.Visibility = System.Windows.Visibility.Visible;

            // Background priority is below Render, so WPF draws the loading indicator before the
            // synchronous query blocks the UI thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_RMBproportion())
                {
                    this.searchAccount_RMBproportion.Visibility = System.Windows.Visibility.Collapsed;
                    this.tbAccount_RMBproportion.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // On failure the link comes back so the user can retry. The loading indicator
                    // is hidden in both cases.
                    this.searchAccount_RMBproportion.Visibility = System.Windows.Visibility.Visible;
                    this.tbAccount_RMBproportion.Visibility = System.Windows.Visibility.Collapsed;
                }

                this.gridAccount_RMBproportionLoading.Visibility = System.Windows.Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Same flow as the RMB proportion handler, using GetAccount_USDproportion and the USD
        /// controls.
        /// </summary>
        private void searchAccount_USDproportion_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.searchAccount_USDproportion.Visibility = System.Windows.Visibility.Collapsed;
            this.gridAccount_USDproportionLoading.Visibility = System.Windows.Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_USDproportion())
                {
                    this.searchAccount_USDproportion.Visibility = System.Windows.Visibility.Collapsed;
                    this.tbAccount_USDproportion.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.searchAccount_USDproportion.Visibility = System.Windows.Visibility.Visible;
                    this.tbAccount_USDproportion.Visibility = System.Windows.Visibility.Collapsed;
                }

                this.gridAccount_USDproportionLoading.Visibility = System.Windows.Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void searchAccount_Balance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This must run before the next line. The change makes ViewModel_PropertyChanged show
            // the result grid, and the next line hides it again until the rows are built.
            ViewModel.Account_BalanceVisibility = System.Windows.Visibility.Collapsed;
            this.gridAccount_BalanceResult.Visibility = System.Windows.Visibility.Collapsed;
            this.gridAccount_BalanceLoading.Visibility = System.Windows.Visibility.Visible;
            // Only the children are removed here. Row definitions are cleared only when the prompt
            // state is restored through ViewModel_PropertyChanged.
            this.gridAccount_BalanceResult.Children.Clear();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                List<AcctOTAccountBalance> balances = ViewModel.GetAccount_Balance(true, false, true,true);
                // The list is stored even when it is null or empty, so the apply and limit helpers
                // always see the latest result.
                m_Balances = balances;
                if (balances != null && balances.Count > 0)
                {
                    foreach (AcctOTAccountBalance balance in balances)
                    {
                        // Each balance becomes one horizontal panel with up to four text blocks. A
                        // block is added only when its field is non-empty.
                        StackPanel stackP = new StackPanel();
                        stackP.Orientation = System.Windows.Controls.Orientation.Horizontal;
                        var style = Application.Current.FindResource("TextBlockStyle") as Style;

                        //币种名称
                        if (!string.IsNullOrEmpty(balance.currTypeDis))
                        {
                            TextBlock tbcurrTypeDis = new TextBlock();
                            tbcurrTypeDis.Text = balance.currTypeDis;                            
                            tbcurrTypeDis.TextAlignment = System.Windows.TextAlignment.Left;
                            // The currency name gets a fixed 150-pixel column, so the amounts
                            // after it line up across rows.
                            tbcurrTypeDis.Width = 150;
                            stackP.Children.Add(tbcurrTypeDis);
                        }

                        //可用金额
                        if (!string.IsNullOrEmpty(balance.usableAmt))
                        {
                            TextBlock tbusableAmt = new TextBlock();
                            tbusableAmt.Text = balance.usableAmt;
                            tbusableAmt.Style = style;

                            stackP.Children.Add(tbusableAmt);
                        }

                        //币种
                        if (!string.IsNullOrEmpty(balance.currTypeCN))
                        {
                            TextBlock tbcurrTypeCN = new TextBlock();
                            tbcurrTypeCN.Style = style;
                            tbcurrTypeCN.Text = balance.currTypeCN;
                            stackP.Children.Add(tbcurrTypeCN);
                        }

                        //现汇钞
                        if (!string.IsNullOrEmpty(balance.currType) && balance.currType != "001" && !string.IsNullOrEmpty(balance.cashSign))
                        {
                            TextBlock tbcurrCashSign = new TextBlock();
                            tbcurrCashSign.Style = style;
                            if (balance.cashSign == "0")
                            {
                                tbcurrCashSign.Text = "（钞）";
                            }
                            else if (balance.cashSign == "1")
                            {
                                tbcurrCashSign.Text = "（汇）";                                
                            }
                            else if (balance.cashSign == "2")
                            {
                                tbcurrCashSign.Text = "（假汇）";        
                            }

                            stackP.Children.Add(tbcurrCashSign);
                        }

                        RowDefinition rowDef = new RowDefinition();
                        rowDef.Height = new GridLength(30, GridUnitType.Pixel); ;

                        // The row is the item's list position. For example, with three balances
                        // the panels go to rows 0, 1 and 2, and the limit text later goes to row
                        // 3.
                        Grid.SetRow(stackP, balances.IndexOf(balance));

                        this.gridAccount_BalanceResult.RowDefinitions.Add(rowDef);
                        this.gridAccount_BalanceResult.Children.Add(stackP);

                        // In the simulation interface, outside game trading, an apply link sits in
                        // column 1 of the same row.
                        if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)
                        {
                            TextBlock tbApply = new TextBlock();
                            tbApply.Text = "申领";
                            tbApply.Cursor = System.Windows.Input.Cursors.Hand;
                            tbApply.Foreground = System.Windows.Media.Brushes.Blue;
                            tbApply.TextAlignment = System.Windows.TextAlignment.Right;
                            tbApply.TextDecorations = System.Windows.TextDecorations.Underline;
                            // The Tag stores the row's index so the click handler can find its
                            // balance in m_Balances.
                            tbApply.Tag = balances.IndexOf(balance);
                            tbApply.MouseLeftButtonDown += searchAccount_BalanceApply_MouseLeftButtonDown;
                            Grid.SetRow(tbApply, balances.IndexOf(balance));
                            Grid.SetColumn(tbApply, 1);
                            
                            this.gridAccount_BalanceResult.Children.Add(tbApply);
                        }
                    }

                    //仿真交易资金申领
                    if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)
                    {
                        // This must come before the text block reads SearchAccountApplyLimitInfo,
                        // or the text would show the limits from an earlier query.
                        UpdateSearchAccount_BalanceApply_LimitInfo();

                        TextBlock tbApplyInfo = new TextBlock();
                        tbApplyInfo.Text = ViewModel.SearchAccountApplyLimitInfo;
                        tbApplyInfo.TextWrapping = System.Windows.TextWrapping.Wrap;
                        tbApplyInfo.Margin = new Thickness(0, 0, 0, 10);

                        RowDefinition rowDefApply = new RowDefinition();
                        // Auto height lets the wrapped, multi-line limit text take as much space
                        // as it needs.
                        rowDefApply.Height = GridLength.Auto;

                        Grid.SetRow(tbApplyInfo, balances.Count());

                        this.gridAccount_BalanceResult.RowDefinitions.Add(rowDefApply);
                        this.gridAccount_BalanceResult.Children.Add(tbApplyInfo);  
                    }

                    this.gridAccount_BalanceResult.Visibility = System.Windows.Visibility.Visible;
                    this.gridAccount_BalanceLoading.Visibility = System.Windows.Visibility.Collapsed;                   
                }
                else
                {
                    // A null or empty result restores the query prompt instead of showing an empty
                    // grid.
                    ViewModel.Account_BalanceVisibility = System.Windows.Visibility.Visible;
                    this.gridAccount_BalanceLoading.Visibility = System.Windows.Visibility.Collapsed;
                }
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void searchAccount_BalanceApply_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The cast expects the int Tag set when the link was built. An out-of-range index
            // skips the prefill, but the dialog still opens.
            int targetIndex = (int)((TextBlock)sender).Tag;
            if (targetIndex >= 0 && targetIndex < m_Balances.Count)
            {
                var targetBalance = m_Balances[targetIndex];
                ViewModel.SearchAccountApplyView_Unit = targetBalance.currTypeCN;
                ViewModel.SearchAccountApplyView_CurrencyType = targetBalance.currType;
                // The amount is cleared so that a value entered for another currency does not
                // carry over.
                ViewModel.SearchAccountApplyView_Amount = "";
            }

            searchAccount_BalanceApply_SetPromptInfo();

            ViewModel.SearchAccountApplyShowDialog();
        }

        /// <summary>
        /// Joins each balance's varValue and currTypeCN with "及". For example, two balances with
        /// varValue "100" and "50" produce "100&lt;name1&gt;及50&lt;name2&gt;". The separator is
        /// only added once the text is non-empty.
        /// </summary>
        private void searchAccount_BalanceApply_SetPromptInfo()
        {
            string strLimits = "";
            foreach (var info in m_Balances)
            {
                if (!string.IsNullOrEmpty(strLimits))
                {
                    strLimits += "及";
                }

                strLimits += info.varValue + info.currTypeCN;
            }

            ViewModel.SearchAccountApplyView_PromptInfo = "请您输入需要申领的资金，申领后总资产上限为" + strLimits;
        }       

        /// <summary>
        /// Same join as the prompt text but with "、". The result is stored on the view model for
        /// the limit row built after the balance rows.
        /// </summary>
        private void UpdateSearchAccount_BalanceApply_LimitInfo()
        {
            string strLimits = "";
            foreach (var info in m_Balances)
            {
                if (!string.IsNullOrEmpty(strLimits))
                {
                    strLimits += "、";
                }

                strLimits += info.varValue + info.currTypeCN;
            }

            ViewModel.SearchAccountApplyLimitInfo = "*账户资金申领上限为" + strLimits + "。\n当前资产超过上限时，无法申领资金。\n申领资金超过上限时，将按照上限金额为您申领。";            
        }

        /// <summary>
        /// Queries the guarantee balance for currency code "001". A return of -1 counts as failure
        /// and restores the prompt flag. The result grid is shown either way.
        /// </summary>
        private void searchRMBAccount_GuaraBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.RMBAccount_GuaraBalanceVisibility = System.Windows.Visibility.Collapsed;
            this.gridRMBAccount_GuaraBalanceResult.Visibility = System.Windows.Visibility.Collapsed;
            this.gridRMBAccount_GuaraBalanceLoading.Visibility = System.Windows.Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                double balance = ViewModel.GetAccount_GuaraBalance(true, "001");
                if (balance == -1)
                {
                    ViewModel.RMBAccount_GuaraBalanceVisibility = System.Windows.Visibility.Visible;
                }
                this.gridRMBAccount_GuaraBalanceResult.Visibility = System.Windows.Visibility.Visible;
                this.gridRMBAccount_GuaraBalanceLoading.Visibility = System.Windows.Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// Same flow as the RMB guarantee handler, with currency code "014" and the USD controls.
        /// </summary>
        private void searchUSDAccount_GuaraBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.USDAccount_GuaraBalanceVisibility = System.Windows.Visibility.Collapsed;
            this.gridUSDAccount_GuaraBalanceResult.Visibility = System.Windows.Visibility.Collapsed;
            this.gridUSDAccount_GuaraBalanceLoading.Visibility = System.Windows.Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                double balance = ViewModel.GetAccount_GuaraBalance(true, "014");
                if (balance == -1)
                {
                    ViewModel.USDAccount_GuaraBalanceVisibility = System.Windows.Visibility.Visible;
                }
                this.gridUSDAccount_GuaraBalanceResult.Visibility = System.Windows.Visibility.Visible;
                this.gridUSDAccount_GuaraBalanceLoading.Visibility = System.Windows.Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// The transfer itself is handled by the view model. This handler only forwards the click.
        /// </summary>
        private void tbAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.AccountTransfer();
        }

        private void depositAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.DepositAccountTransfer();
        } }
}
