/*
 * Drives the account query panel. On load it takes the AcctMetalViewModel from DataContext,
 * subscribes to its PropertyChanged, asks it for account data and lays out the grid by product.
 * Each query link hides itself and shows a loader, then queues the view-model call on the
 * dispatcher at Background priority, which runs after pending rendering so the loader is drawn
 * first. The result then sets which of link, result and loader is visible. The balance query
 * rebuilds gridAccount_BalanceResult row by row and keeps the list in m_Balances; the apply links,
 * the apply prompt and the limit text later read that list by row index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerTradingSystem.AcctMetal.ViewModels;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using System.Windows.Controls;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Models;
using System.Windows.Media;
using System.Windows;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 账户查询界面
    /// </summary>
    public partial class SearchAccountControl
    {
        /// <summary>
        /// Set from DataContext on Loaded and cleared on Unloaded; every handler below dereferences
        /// it, so they only work between those two events.
        /// </summary>
        AcctMetalViewModel ViewModel;

        //账户资金余额查询结果
        List<AcctMetalAccountBalance> m_Balances;

        public SearchAccountControl()
        {
            InitializeComponent();

            // DataContext is read in the Loaded handler, not in the constructor.
            Loaded += SearchAccountControl_Loaded;
            Unloaded += SearchAccountControl_Unloaded;
        }

        /// <summary>
        /// Detaching the handler stops the view model's notifications from reaching this control
        /// after it leaves the tree.
        /// </summary>
        void SearchAccountControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }

            DataContext = null;
        }

        void SearchAccountControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The as-cast yields null when DataContext is some other type, and the next line
            // dereferences it, so DataContext must be an AcctMetalViewModel by the time the
            // control loads.
            ViewModel = DataContext as AcctMetalViewModel;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // Called before the layout branches below, which read CurrentProduct and
            // Account_MarginAcctNum from the view model.
            ViewModel.GetAccountData();

            if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
            {
                // For AcctMetalBuySend, the four row definitions from index 5 are removed, so the margin
                // account, margin and ratio rows take no space.
                grid_Account_Balance.Visibility = Visibility.Visible;
                grid_Account_GuaraBalance.Visibility = Visibility.Collapsed;

                //隐藏margin账户保证金查询
                gridAccount.RowDefinitions.RemoveRange(5, 4);
            }
            // 金保理财
            else if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
            {
                grid_Account_Balance.Visibility = Visibility.Visible;
                grid_Account_GuaraBalance.Visibility = Visibility.Visible;
                tbAccount_Balance.Text = "资金账户可用资金：";
            }

            // Every load starts with all three query links shown; since the handler is already
            // attached, a PropertyChanged for Account_BalanceVisibility raised here collapses and
            // empties the balance result grid.
            ViewModel.Account_BalanceVisibility = Visibility.Visible;
            ViewModel.RMBAccount_GuaraBalanceVisibility = Visibility.Visible;
            ViewModel.USDAccount_GuaraBalanceVisibility = Visibility.Visible;

            //盈亏占比
            searchAccount_RMBproportion.Visibility = Visibility.Visible;
            // Each ratio starts as a query link, with its result text hidden until a query
            // succeeds.
            tbAccount_RMBproportion.Visibility = Visibility.Collapsed;
            searchAccount_USDproportion.Visibility = Visibility.Visible;
            tbAccount_USDproportion.Visibility = Visibility.Collapsed;

            if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
            {
                //金保理财
                //隐藏margin账户保证金查询
                if (!String.IsNullOrEmpty(ViewModel.Account_MarginAcctNum))
                {
                    spMarginAcctNum.Visibility = Visibility.Visible;
                }
                else
                {
                    // With no margin account number, the margin grid and the two ratio panels are
                    // placed in rows 5, 6 and 7 of gridAccount, and the margin account panel is
                    // collapsed.
                    Grid.SetRow(grid_Account_GuaraBalance, 5);
                    Grid.SetRow(spRMBproportion, 6);
                    Grid.SetRow(spUSDproportion, 7);
                    spMarginAcctNum.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                // Products other than AcctMetalSendBuy never show the margin account number.
                spMarginAcctNum.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Account_BalanceVisibility going Visible means the balance link is back, so the old
        /// result rows are removed; any other value shows the result grid. Account_BalanceChanged
        /// reruns the balance query as a click would, passing null sender and args, which that
        /// handler does not read.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Account_BalanceVisibility")
            {
                if (ViewModel.Account_BalanceVisibility == Visibility.Visible)
                {
                    gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
                    gridAccount_BalanceResult.Children.Clear();
                    gridAccount_BalanceResult.RowDefinitions.Clear();
                }
                else
                {
                    gridAccount_BalanceResult.Visibility = Visibility.Visible;
                }
            }
            else if (e.PropertyName == "Account_BalanceChanged")
            {
                searchAccount_Balance_MouseLeftButtonDown(null, null);
            }
        }

        /// <summary>
        /// 查询资金账户盈亏占比
        /// </summary>
        private void searchAccount_RMBproportion_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The link is hidden and the loader shown first; the query then runs at Background
            // priority, so the loader is drawn before the call. A true result shows the ratio
            // text; false brings the link back so the user can try again.
            searchAccount_RMBproportion.Visibility = Visibility.Collapsed;
            gridAccount_RMBproportionLoading.Visibility = Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_RMBproportion())
                {
                    searchAccount_RMBproportion.Visibility = Visibility.Collapsed;
                    tbAccount_RMBproportion.Visibility = Visibility.Visible;
                }
                else
                {
                    searchAccount_RMBproportion.Visibility = Visibility.Visible;
                    tbAccount_RMBproportion.Visibility = Visibility.Collapsed;
                }

                gridAccount_RMBproportionLoading.Visibility = Visibility.Collapsed;
            }), DispatcherPriority.Background);

        }

        /// <summary>
        /// 查询外币账户盈亏占比
        /// </summary>
        private void searchAccount_USDproportion_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same flow as the RMB ratio query, with GetAccount_USDproportion and the USD
            // controls.
            searchAccount_USDproportion.Visibility = Visibility.Collapsed;
            gridAccount_USDproportionLoading.Visibility = Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_USDproportion())
                {
                    searchAccount_USDproportion.Visibility = Visibility.Collapsed;
                    tbAccount_USDproportion.Visibility = Visibility.Visible;
                }
                else
                {
                    searchAccount_USDproportion.Visibility = Visibility.Visible;
                    tbAccount_USDproportion.Visibility = Visibility.Collapsed;
                }

                gridAccount_USDproportionLoading.Visibility = Visibility.Collapsed;
            }), DispatcherPriority.Background);

        }

        /// <summary>
        /// 查询资金账户余额
        /// </summary>
        private void gridAccount_BalanceResultAddChild(Grid gridBalanceResult, AcctMetalAccountBalance b, int nRow)
        {
            //第一列UI 可用资金文字、数字、币种、汇/钞
            StackPanel stackPanel_gridAccount_Row = new StackPanel();
            // Builds row nRow of the result grid, 30 pixels high. Column 0 holds a horizontal
            // panel of whichever of display currency, usable amount and currency name are
            // non-empty, in that order. Column 1 gets an apply link when the simulation interface
            // is on outside simulation game trading. Each call appends one RowDefinition, so
            // callers must pass rows 0, 1, 2 and so on in order.
            stackPanel_gridAccount_Row.Orientation = Orientation.Horizontal;

            //币种
            if (!String.IsNullOrEmpty(b.currTypeDis))
            {
                TextBlock text_gridAccount_Row = new TextBlock();
                text_gridAccount_Row.Text = b.currTypeDis;
                text_gridAccount_Row.TextAlignment = TextAlignment.Left;
                text_gridAccount_Row.Width = 150;
                stackPanel_gridAccount_Row.Children.Add(text_gridAccount_Row);
            }

            if (!String.IsNullOrEmpty(b.usableAmt))
            {

                TextBlock text_gridAccount_Row = new TextBlock();
                text_gridAccount_Row.Text = b.usableAmt;
                stackPanel_gridAccount_Row.Children.Add(text_gridAccount_Row);
            }

            if (!String.IsNullOrEmpty(b.currTypeCN))
            {
                TextBlock text_gridAccount_Row = new TextBlock();
                text_gridAccount_Row.Text = b.currTypeCN;
                stackPanel_gridAccount_Row.Children.Add(text_gridAccount_Row);
            }

            // The cash or remit marker is added only for a currency other than "001" that has a
            // cashSign: "0" shows (钞), "1" shows (汇), "2" shows (假汇), and any other sign adds an
            // empty TextBlock.
            if (!String.IsNullOrEmpty(b.currType) && b.currType != "001" && !String.IsNullOrEmpty(b.cashSign))
            {
                TextBlock text_gridAccount_Row = new TextBlock();

                if (b.cashSign == "0")
                {
                    text_gridAccount_Row.Text = "（钞）";
                }
                else if (b.cashSign == "1")
                {
                    text_gridAccount_Row.Text = "（汇）";
                }
                else if(b.cashSign == "2")
                {
                    text_gridAccount_Row.Text = "（假汇）";
                }

                stackPanel_gridAccount_Row.Children.Add(text_gridAccount_Row);
            }

            Grid.SetRow(stackPanel_gridAccount_Row, nRow);
            Grid.SetColumn(stackPanel_gridAccount_Row, 0);
            RowDefinition rowdifinition_gridAccount_Row = new RowDefinition();
            rowdifinition_gridAccount_Row.Height = new GridLength(30, GridUnitType.Pixel);
            gridBalanceResult.RowDefinitions.Add(rowdifinition_gridAccount_Row);
            gridBalanceResult.Children.Add(stackPanel_gridAccount_Row);

            //第二列UI
            //第二列UI申领按钮
            if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)
            {
                TextBlock searchAccount_BalanceApply = new TextBlock();
                searchAccount_BalanceApply.Text = "申领";
                searchAccount_BalanceApply.Cursor = System.Windows.Input.Cursors.Hand;
                searchAccount_BalanceApply.Foreground = Brushes.Blue;
                searchAccount_BalanceApply.TextAlignment = TextAlignment.Right;
                searchAccount_BalanceApply.TextDecorations = TextDecorations.Underline;
                // Tag carries the row index that the click handler uses to find the balance in
                // m_Balances; this lines up because row n is built from element n of that list.
                searchAccount_BalanceApply.Tag = nRow;
                searchAccount_BalanceApply.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(searchAccount_BalanceApply_MouseLeftButtonDown);
                Grid.SetRow(searchAccount_BalanceApply, nRow);
                Grid.SetColumn(searchAccount_BalanceApply, 1);
                gridBalanceResult.Children.Add(searchAccount_BalanceApply);
            }
        }

        /// <summary>
        /// Runs on a click and when the view model raises Account_BalanceChanged. The old rows are
        /// cleared at once, so no stale rows show while the new query waits on the dispatcher.
        /// </summary>
        private void searchAccount_Balance_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // If the view model raises PropertyChanged here, the handler makes the result grid
            // visible; the next line must follow it to hide the grid again while loading.
            ViewModel.Account_BalanceVisibility = Visibility.Collapsed;
            gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
            gridAccount_BalanceLoading.Visibility = Visibility.Visible;
            gridAccount_BalanceResult.Children.Clear();
            gridAccount_BalanceResult.RowDefinitions.Clear();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                List<AcctMetalAccountBalance> listBalances = ViewModel.GetAccount_Balance(true, false, true, true);
                // m_Balances is replaced even when the query returns null or an empty list; the
                // limit text, the apply prompt and the apply click all read it later.
                m_Balances = listBalances;
                //查询结果不为空并且元素个数不为0
                if (listBalances!=null && listBalances.Count !=0)
                {
                    foreach (AcctMetalAccountBalance b in listBalances)
                    {
                        // With three balances the rows are 0, 1 and 2, and the limit prompt below
                        // goes into row 3, which is listBalances.Count().
                        int n = listBalances.IndexOf(b);
                        gridAccount_BalanceResultAddChild(gridAccount_BalanceResult, b, n);
                    }

                    if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)//模拟接口,需显示限额提示
                    {
                        //设置申领界面提示信息
                        UpdateSearchAccount_BalanceApply_LimitInfo();
                        // The limit text was just rebuilt from m_Balances, so that list has to be
                        // assigned before this point. The prompt row is auto-sized so that the
                        // wrapped text is not cut off.
                        TextBlock promptMessage = new TextBlock();
                        promptMessage.Text = ViewModel.SearchAccountApplyLimitInfo;
                        promptMessage.TextWrapping = TextWrapping.Wrap;
                        promptMessage.Margin = new Thickness(0, 0, 0, 10);
                        RowDefinition rowdifinition_Row = new RowDefinition();
                        rowdifinition_Row.Height = GridLength.Auto;
                        Grid.SetRow(promptMessage, listBalances.Count());
                        gridAccount_BalanceResult.RowDefinitions.Add(rowdifinition_Row);
                        gridAccount_BalanceResult.Children.Add(promptMessage);
                    }
                    
                    gridAccount_BalanceResult.Visibility = Visibility.Visible;
                    gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // A null or empty result brings the query link back and leaves the result grid
                    // hidden.
                    ViewModel.Account_BalanceVisibility = Visibility.Visible;
                    gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                }
            }), DispatcherPriority.Background);

        }

        /// <summary>
        /// The Tag row is checked against m_Balances. Inside the range, the balance's currency name
        /// and code go to the dialog fields and the amount is reset to empty. Outside it, those
        /// fields keep their previous values, and the prompt is still set and
        /// SearchAccountApplyShowDialog is still called.
        /// </summary>
        private void searchAccount_BalanceApply_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int row = (int)((TextBlock)sender).Tag;
            if (row >= 0 && row < m_Balances.Count)
            {
                AcctMetalAccountBalance balance = m_Balances[row];
                ViewModel.SearchAccountApplyView_Unit = balance.currTypeCN;
                ViewModel.SearchAccountApplyView_CurrencyType = balance.currType;
                ViewModel.SearchAccountApplyView_Amount = "";


            }
            searchAccount_BalanceApply_SetPromptInfo();//设置申领界面提示信息
            ViewModel.SearchAccountApplyShowDialog();
        }

        /// <summary>
        /// 设置申领界面提示信息
        /// </summary>
        void searchAccount_BalanceApply_SetPromptInfo()
        {
            // Joins varValue and currTypeCN of each balance with 及, and adds the separator only
            // once values is non-empty, so it never leads the text. For 100000 with 人民币 and 20000
            // with 美元, the tail reads 100000人民币及20000美元.
            string values = "";
            foreach (AcctMetalAccountBalance balance in m_Balances)
            {
                if (!string.IsNullOrEmpty(values))
                    values += "及";

                values += balance.varValue + balance.currTypeCN;
            }

            ViewModel.SearchAccountApplyView_PromptInfo = "请您输入需要申领的资金，申领后总资产上限为" + values;
        }

        /// <summary>
        /// 查询账户申领限额
        /// </summary>
        void UpdateSearchAccount_BalanceApply_LimitInfo()
        {
            // Same join as the apply prompt but with 、. The result is stored on the view model,
            // and the balance query copies it into the prompt row under the balances.
            string values = "";
            foreach (AcctMetalAccountBalance balance in m_Balances)
            {
                if (!string.IsNullOrEmpty(values))
                {
                    values += "、";
                }
                values += balance.varValue + balance.currTypeCN;
            }

            ViewModel.SearchAccountApplyLimitInfo = "*账户资金申领上限为"+values+"。\n当前资产超过上限时，无法申领资金。\n申领资金超过上限时，将按照上限金额为您申领。";
        }
       
        //查询资金账户保证金
        private void searchRMBAccount_GuaraBalance_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same loading pattern. A return of -1 from GetAccount_GuaraBalance brings the query
            // link back, while the result grid is shown whatever the outcome. This handler passes
            // currency code "001".
            ViewModel.RMBAccount_GuaraBalanceVisibility = Visibility.Collapsed;
            gridRMBAccount_GuaraBalanceResult.Visibility = Visibility.Collapsed;
            gridRMBAccount_GuaraBalanceLoading.Visibility = Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_GuaraBalance(true, true, "001") == -1)
                {
                    ViewModel.RMBAccount_GuaraBalanceVisibility = Visibility.Visible;
                }

                gridRMBAccount_GuaraBalanceResult.Visibility = Visibility.Visible;
                gridRMBAccount_GuaraBalanceLoading.Visibility = Visibility.Collapsed;
            }), DispatcherPriority.Background);
        }

        private void searchUSDAccount_GuaraBalance_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Same as the RMB margin query, but with currency code "014" and the USD controls.
            ViewModel.USDAccount_GuaraBalanceVisibility = Visibility.Collapsed;
            gridUSDAccount_GuaraBalanceResult.Visibility = Visibility.Collapsed;
            gridUSDAccount_GuaraBalanceLoading.Visibility = Visibility.Visible;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (ViewModel.GetAccount_GuaraBalance(true, true, "014") == -1)
                {
                    ViewModel.USDAccount_GuaraBalanceVisibility = Visibility.Visible;
                }

                gridUSDAccount_GuaraBalanceResult.Visibility = Visibility.Visible;
                gridUSDAccount_GuaraBalanceLoading.Visibility = Visibility.Collapsed;
            }), DispatcherPriority.Background);
        }

        private void tbAccountTransfer_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel.AccountTransfer();
        }

        //查询资金账户保证金划转
        private void depositAccountTransfer_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ViewModel.DepositAccountTransfer();
        }
    }
}
