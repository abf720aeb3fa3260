/*
 * Shows an account's available balances, guarantee balance and RMB proportion, fetching each on
 * demand through the AcctFXViewModel taken from DataContext. On load it subscribes to the view
 * model's PropertyChanged, requests account data, and sets grid rows and visibility by product and
 * by whether a margin account number exists. Each query handler hides its trigger, shows a loading
 * element and queues the fetch on the dispatcher at Background priority, then shows the result or
 * restores the trigger. Balance rows are built in code; in the simulation interface each can carry
 * an apply link whose Tag indexes the stored balance list used to fill the apply dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.AcctFX.ViewModels;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// SearchAccountControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchAccountControl : UserControl
    {
        /// <summary>
        /// Result of the last balance fetch, kept so the apply link and both prompt builders can
        /// look up entries by row index; null before any query or when the fetch returns null.
        /// </summary>
        List<AcctFXAccountBalance> m_Balances;

        /// <summary>
        /// Taken from DataContext on Loaded and released on Unloaded.
        /// </summary>
        AcctFXViewModel ViewModel;

        public SearchAccountControl()
        {
            InitializeComponent();
            // Subscription and initial layout wait until Loaded because DataContext is read there,
            // not in the constructor.
            Loaded += SearchAccountControl_Loaded;
            Unloaded += SearchAccountControl_Unloaded;

        }

        void SearchAccountControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Unsubscribing stops balance-change notifications from reaching this control
                // after it leaves the visual tree.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            DataContext = null;
        }

        void SearchAccountControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctFXViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Account data is requested before the product checks below, which read CurrentProduct
            // and Account_MarginAcctNum from the view model.
            ViewModel.GetAccountData();
            //部分初始值
            ViewModel.Account_BalanceVisibility = System.Windows.Visibility.Visible;
            // AcctFXBuySend hides the guarantee balance. AcctFXDouble relabels the balance as the fund account's.
            if (ViewModel.CurrentProduct == Products.AcctFXBuySend)
            {
                // With the guarantee balance collapsed, its rows are no longer needed, so the rows
                // below are removed.
                grid_Account_GuaraBalance.Visibility = System.Windows.Visibility.Collapsed;
                // For AcctFXBuySend, drop rows 3–5 so only 4 rows remain. WPF places children whose Grid.Row
                // exceeds the row count in the last row, so row 6 content lands in row 3.
                gridAccount.RowDefinitions.RemoveRange(3, 3);
            }
            else if (ViewModel.CurrentProduct == Products.AcctFXDouble)
            {
                grid_Account_GuaraBalance.Visibility = System.Windows.Visibility.Visible;
                // Relabels the balance caption, so the same balance row reads as the fund
                // account's usable funds.
                tbAccount_Balance.Text = "资金账户可用资金：";
            }
            ViewModel.Account_BalanceVisibility = Visibility.Visible;
            // Shows the guarantee balance query trigger;
            // searchRMBAccount_GuaraBalance_MouseLeftButtonDown collapses it while a query runs.
            ViewModel.Account_GuaraBalanceShow = Visibility.Visible;
            //RMB金额比例
            searchAccount_RMBproportion.Visibility = Visibility.Visible;
            // The proportion text stays hidden until GetAccount_RMBproportion succeeds.
            tbAccount_RMBproportion.Visibility = Visibility.Collapsed;

            if (ViewModel.CurrentProduct == Products.AcctFXDouble)
            {
                if (!string.IsNullOrEmpty(ViewModel.Account_MarginAcctNum))
                {
                    spMarginAcctNum.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // With no margin account number, spMarginAcctNum is collapsed and the
                    // guarantee balance and proportion panels move to rows 4 and 5.
                    Grid.SetRow(grid_Account_GuaraBalance, 4);
                    Grid.SetRow(spRMBproportion, 5);
                    spMarginAcctNum.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                spMarginAcctNum.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property name is ignored; this name triggers a fresh balance query through
            // the same handler the click uses, which never reads its sender or event args, so
            // nulls are accepted.
            if (e.PropertyName == "Account_BalanceChanged")
            {
                //查询该账户下的可用资金
                searchAccount_Balance_MouseLeftButtonDown(null, null);
            }
        }

        private void searchAccount_Balance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hides the query trigger and old results and shows the loading element before the
            // fetch starts.
            ViewModel.Account_BalanceVisibility = Visibility.Collapsed;
            gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
            gridAccount_BalanceLoading.Visibility = Visibility.Visible;
            // Clearing both children and rows stops a repeated query from stacking new rows on top
            // of the previous result.
            sim_gridAccount_BalanceResult.Children.Clear();
            sim_gridAccount_BalanceResult.RowDefinitions.Clear();
            // The fetch still runs on the UI thread, but queuing it at Background priority lets
            // the loading element render first, because rendering runs at a higher priority.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                List<AcctFXAccountBalance> balances = ViewModel.GetAccount_Balance(true, false, true, true);
                // Stored even when null, so later apply clicks see the latest result.
                m_Balances = balances;
                // A null result only hides the loading element; the trigger and both result grids
                // stay collapsed.
                if (balances == null)
                {
                    gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                    return;
                }
                if ((balances != null && balances.Count != 0))
                {
                    foreach (AcctFXAccountBalance balance in balances)
                    {
                        if ((balance.currType == "001" || balance.currType.Equals("001")))
                        {
                            // IndexOf gives the entry's list position, which becomes its grid row
                            // and the apply link's Tag.
                            gridAccount_BalanceResultAddChild(sim_gridAccount_BalanceResult, balance, balances.IndexOf(balance));
                        }
                        else
                        {
                            // An empty auto-height row keeps row indexes aligned with list positions.
                            RowDefinition emptyRow = new RowDefinition();
                            emptyRow.Height = GridLength.Auto;
                            // Every entry adds exactly one row, so after the loop the grid has
                            // balances.Count rows.
                            sim_gridAccount_BalanceResult.RowDefinitions.Add(emptyRow);
                        }
                    }
                    if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)
                    {
                        UpdateSearchAccount_BalanceApply_LimitInfo();
                        TextBlock newTextblock = new TextBlock();
                        newTextblock.Text = ViewModel.SearchAccountApplyLimitInfo;
                        newTextblock.TextWrapping = System.Windows.TextWrapping.Wrap;
                        newTextblock.Margin = new Thickness(0, 0, 0, 10);
                        RowDefinition rd = new RowDefinition();
                        rd.Height = GridLength.Auto;
                        // Places the limit text one row past the balance rows: with 3 balances,
                        // rows 0 to 2 hold entries and the text goes in row 3, the fourth row
                        // added just below.
                        Grid.SetRow(newTextblock, balances.Count());
                        sim_gridAccount_BalanceResult.RowDefinitions.Add(rd);
                        sim_gridAccount_BalanceResult.Children.Add(newTextblock);
                    }
                    // The simulation interface shows the code-built grid; otherwise the bound
                    // result grid is shown.
                    if (GlobalValues.IsSimulationInterface)
                    {
                        gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
                        sim_gridAccount_BalanceResult.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        gridAccount_BalanceResult.Visibility = Visibility.Visible;
                        sim_gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
                    }
                    gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // An empty list restores the query trigger so the user can query again.
                    ViewModel.Account_BalanceVisibility = Visibility.Visible;
                    if (GlobalValues.IsSimulationInterface)
                    {
                        sim_gridAccount_BalanceResult.Visibility = Visibility.Visible; ;
                        gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
                        gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        gridAccount_BalanceResult.Visibility = Visibility.Visible;
                        sim_gridAccount_BalanceResult.Visibility = Visibility.Collapsed;
                        gridAccount_BalanceLoading.Visibility = Visibility.Collapsed;
                    }

                }        
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void gridAccount_BalanceResultAddChild(Grid gridBalanceResult, AcctFXAccountBalance b, int nRow)
        {
            // One horizontal panel per balance; each part is added only when its field is
            // non-empty, so missing fields shift the rest left.
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            if (!string.IsNullOrEmpty(b.currTypeDis))
            {             //币种名
                TextBlock textblock1 = new TextBlock();
                textblock1.Text = b.currTypeDis;
                textblock1.TextAlignment = TextAlignment.Left;
                // The fixed width lines up the amounts that follow across rows.
                textblock1.Width = 150;
                sp.Children.Add(textblock1);
            }
            if (!string.IsNullOrEmpty(b.usableAmt))
            {             //可用金额
                TextBlock textblock2 = new TextBlock();
                textblock2.Text = b.usableAmt;
                sp.Children.Add(textblock2);
            }
            if (!string.IsNullOrEmpty(b.currTypeCN))
            {             //币种中文名 如：美元
                TextBlock textblock3 = new TextBlock();
                textblock3.Text = b.currTypeCN;
                sp.Children.Add(textblock3);
            }
            // The cash or remittance marker applies only to currencies other than "001"; a
            // cashSign other than "0", "1" or "2" adds an empty TextBlock.
            if (!string.IsNullOrEmpty(b.currType) && b.currType != "001" && !string.IsNullOrEmpty(b.cashSign))
            {             //钞\汇标记
                TextBlock textblock4 = new TextBlock();
                if (b.cashSign == "0")
                {
                    textblock4.Text = "（钞）";
                }
                else if (b.cashSign == "1")
                {
                    textblock4.Text = "（汇）";
                }
                else if (b.cashSign == "2")
                {
                    textblock4.Text = "（假汇）";
                }
                sp.Children.Add(textblock4);
            }

            Grid.SetRow(sp, nRow);
            Grid.SetColumn(sp, 0);
            RowDefinition rd = new RowDefinition();
            // Filled rows get a fixed 30-pixel height, while the placeholder rows added by the
            // caller are Auto and empty.
            rd.Height = new GridLength(30, GridUnitType.Pixel);
            gridBalanceResult.RowDefinitions.Add(rd);
            gridBalanceResult.Children.Add(sp);
            //加入申领链接
            if (GlobalValues.IsSimulationInterface && !GlobalValues.IsSimulationGameTrade)
            {
                TextBlock tb = new TextBlock();
                tb.Text = "申领";
                tb.Cursor = System.Windows.Input.Cursors.Hand;
                tb.Foreground = Brushes.Blue;
                tb.TextAlignment = TextAlignment.Right;
                tb.TextDecorations = TextDecorations.Underline;
                // The row index doubles as the index into m_Balances, read back when the link is
                // clicked.
                tb.Tag = nRow;
                tb.MouseLeftButtonDown += new MouseButtonEventHandler(searchAccount_BalanceApply_MouseLeftButtonDown);
                Grid.SetRow(tb, nRow);
                Grid.SetColumn(tb, 1);
                gridBalanceResult.Children.Add(tb);
            }

        }
        private void searchAccount_BalanceApply_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int nRowIndex = (int)((TextBlock)(sender)).Tag;
            // The range check guards against a Tag outside the current list; the dialog still
            // opens then, keeping whatever unit and currency were last set.
            if (nRowIndex >= 0 && nRowIndex < m_Balances.Count)
            {
                AcctFXAccountBalance b = m_Balances[nRowIndex];
                ViewModel.SearchAccountApplyView_Unit = b.currTypeCN;
                ViewModel.SearchAccountApplyView_CurrencyType = b.currType;
                // The amount is cleared so each dialog starts without a previous entry.
                ViewModel.SearchAccountApplyView_Amount = "";
            }
            // The prompt is rebuilt before showing the dialog so it reflects the current
            // m_Balances.
            searchAccount_BalanceApply_SetPromptInfo();
            ViewModel.SearchAccountApplyShowDialog();
        }

        private void searchAccount_BalanceApply_SetPromptInfo()
        {
            // Joins varValue and currTypeCN of every balance, not only "001" entries, with "及"
            // between entries; values "10000" 美元 and "50000" 人民币 give "10000美元及50000人民币".
            string sPromptInto = "";
            foreach (AcctFXAccountBalance b in m_Balances)
            {
                if (!string.IsNullOrEmpty(sPromptInto))
                {
                    sPromptInto += "及";
                }
                sPromptInto = sPromptInto + b.varValue + b.currTypeCN;
            }
            ViewModel.SearchAccountApplyView_PromptInfo = "请您输入需要申领的资金，申领后总资产上限为" + sPromptInto;
        }

        private void UpdateSearchAccount_BalanceApply_LimitInfo()
        {
            // Builds the same list as the apply prompt but joined with "、"; it runs only after the
            // fetch returned a non-empty list, so m_Balances is set.
            string sPromptInto = "";
            foreach (AcctFXAccountBalance b in m_Balances)
            {
                if (!string.IsNullOrEmpty(sPromptInto))
                {
                    sPromptInto += "、";
                }
                sPromptInto = sPromptInto + b.varValue + b.currTypeCN;
            }
            // The result is read back by the balance handler into the extra TextBlock under the
            // balance rows.
            ViewModel.SearchAccountApplyLimitInfo = "*账户资金申领上限为" + sPromptInto + "。\n当前资产超过上限时，无法申领资金。\n申领资金超过上限时，将按照上限金额为您申领。";
        }
        private void tbAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Transfer handling is left to the view model.
            ViewModel.AccountTransfer();
        }
        private void searchRMBAccount_GuaraBalance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same pattern as the balance query: hide the trigger, show loading, fetch at
            // Background priority.
            ViewModel.Account_GuaraBalanceShow = Visibility.Collapsed;
            gridRMBAccount_GuaraBalanceResult.Visibility = Visibility.Collapsed;
            gridRMBAccount_GuaraBalanceLoading.Visibility = Visibility.Visible;
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                double guaraBalance = ViewModel.GetAccount_GuaraBalance(true);
                // A result of -1 restores the query trigger; the result grid is shown in every
                // case.
                if (guaraBalance == -1)
                {
                    ViewModel.Account_GuaraBalanceShow = Visibility.Visible;
                }
                gridRMBAccount_GuaraBalanceResult.Visibility = Visibility.Visible;
                gridRMBAccount_GuaraBalanceLoading.Visibility = Visibility.Collapsed;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }

        private void depositAccountTransfer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Deposit transfer handling is left to the view model.
            ViewModel.DepositAccountTransfer();
        }

        private void searchAccount_RMBproportion_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            searchAccount_RMBproportion.Visibility = Visibility.Collapsed;
            gridAccount_RMBproportionLoading.Visibility = Visibility.Visible;
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                // On success the proportion text replaces the trigger; on failure the trigger
                // comes back so the query can be retried.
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
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
    }
}
