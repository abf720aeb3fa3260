/*
 * Exposes the order, confirmation, cancellation, fund-application and "more" actions of the
 * trading view model as RelayCommand properties, and holds the handlers those commands call. Each
 * getter builds its command once, caches it in a backing field and ignores the command parameter.
 * The handlers drive a window flow: OnTrade checks the product and trading hours before calling
 * Trade, the confirm handlers stop their lock timers before requesting the result, and the Done
 * handlers switch the query tab on success, then detach and close the window. Most handlers are
 * virtual so derived view models can replace them.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    public partial class AcctOTViewModel : ViewModelBase
    {
        #region 交易：下单窗口命令

        /// <summary>
        /// 最大可交易量
        /// </summary>
        public ICommand TradeMaxAmtCommand
        {
            get
            {
                // The command is created on first read and reused afterwards, so every binding
                // shares one instance; the other command properties below follow the same pattern.
                if (m_TradeMaxAmtCommand == null)
                {
                    m_TradeMaxAmtCommand = new RelayCommand((param) => { this.OnTradeMaxAmt(); });
                }
                return m_TradeMaxAmtCommand;
            }
        }

        /// <summary>
        /// 下单
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                if (m_TradeCommand == null)
                {
                    m_TradeCommand = new RelayCommand((param) => { this.OnTrade(); });
                }
                return m_TradeCommand;
            }
        }

        /// <summary>
        /// 把最大可交易量填入交易数量
        /// </summary>
        public ICommand TradeMaxAmtTextCommand
        {
            get
            {
                if (m_TradeMaxAmtTextCommand == null)
                {
                    m_TradeMaxAmtTextCommand = new RelayCommand((param) => { this.OnTradeMaxAmtText(); });
                }
                return m_TradeMaxAmtTextCommand;
            }
        }

        #endregion

        #region 交易：确认、结果窗口命令

        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    m_TradeConfirm_OKCommand = new RelayCommand((param) => { this.OnTradeConfirm_OK(); });
                }
                return m_TradeConfirm_OKCommand;
            }
        }

        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    m_TradeConfirm_CancelCommand = new RelayCommand((param) => { this.OnTradeConfirm_Cancel(); });
                }
                return m_TradeConfirm_CancelCommand;
            }
        }

        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (m_TradeResult_DoneCommand == null)
                {
                    m_TradeResult_DoneCommand = new RelayCommand((param) => { this.OnTradeResult_Done(); });
                }
                return m_TradeResult_DoneCommand;
            }
        }

        #endregion

        #region 撤单：确认、结果窗口命令

        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    m_RepealConfirm_OKCommand = new RelayCommand((param) => { this.OnRepealConfirm_OK(); });
                }
                return m_RepealConfirm_OKCommand;
            }
        }

        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (m_RepealConfirm_CancelCommand == null)
                {
                    m_RepealConfirm_CancelCommand = new RelayCommand((param) => { this.OnRepealConfirm_Cancel(); });
                }
                return m_RepealConfirm_CancelCommand;
            }
        }

        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (m_RepealResult_DoneCommand == null)
                {
                    m_RepealResult_DoneCommand = new RelayCommand((param) => { this.OnRepealResult_Done(); });
                }
                return m_RepealResult_DoneCommand;
            }
        }

        #endregion

        #region 资金申领、挂单“更多”命令

        public ICommand AccountApply_DoneCommand
        {
            get
            {
                if (m_AccountApply_DoneCommand == null)
                {
                    m_AccountApply_DoneCommand = new RelayCommand((param) => { this.OnAccountAppay_Done(); });
                }
                return m_AccountApply_DoneCommand;
            }
        }

        public ICommand AccountApply_CancelCommand
        {
            get
            {
                if (m_AccountApply_CancelCommand == null)
                {
                    m_AccountApply_CancelCommand = new RelayCommand((param) => { this.OnAccountAppay_Cancel(); });
                }
                return m_AccountApply_CancelCommand;
            }
        }

        /// <summary>
        /// Bound to the "more" link of the pending-order query; it only forwards to OnResPro_More.
        /// </summary>
        public ICommand ResPro_MoreCommand
        {
            get
            {
                if (m_ResPro_MoreCommand == null)
                {
                    m_ResPro_MoreCommand = new RelayCommand((param) => { this.OnResPro_More(); });
                }
                return m_ResPro_MoreCommand;
            }
        }

        #endregion

        #region 消息响应

        /// <summary>
        /// 最大可交易量：基类只清空结果，买卖配送/卖买配送各自计算
        /// </summary>
        public virtual void OnTradeMaxAmt()
        {
            // Cleared to an empty string rather than null, so the bound text shows blank until an
            // override fills in the computed amount.
            this.Trade_MaxTradeAmt = "";
        }

        public void OnTradeMaxAmtText()
        {
            // Copies the text as it stands, so if OnTradeMaxAmt has not produced a value yet, the
            // quantity field becomes empty.
            this.Trade_TransAmt = this.Trade_MaxTradeAmt;
        }

        /// <summary>
        /// 下单：交易时间内才提交，否则隐藏下单区
        /// </summary>
        public virtual void OnTrade()
        {
            // Without a selected product there is no tradeTime to check, so the user gets a
            // message and nothing is submitted.
            if (this.Trade_SelectedProduct == null)
            {
                CTSMessageBox.Show(AcctOTTipMessages.Trade_Error1);
                return;
            }
            // Outside the trading hours the order area is hidden instead of submitting.
            if (CheckTradeTime(this.Trade_SelectedProduct.tradeTime))
            {
                Trade();
            }
            else
            {
                this.Trade_IsTradeShow = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 交易确认：停止锁价倒计时后提交
        /// </summary>
        public virtual void OnTradeConfirm_OK()
        {
            // The lock-price countdown is null when none was started; stopping it first ends the
            // countdown before TradeResult runs.
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            TradeResult();
        }

        public virtual void OnTradeConfirm_Cancel()
        {
            // Cancelling only closes the window; no request is sent.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 交易结果“完成”：成功后重置交易区并切换查询页
        /// </summary>
        public virtual void OnTradeResult_Done()
        {
            // Only a successful trade resets the account display and changes the query tab; on
            // failure the window is just closed below.
            if (this.Trade_IsSuccess == true)
            {
                // When TradeType is true, the held product is cleared and the balance areas are
                // shown again, and the tab moves to 2 if MyProActive is "1"; otherwise the tab
                // moves to 3 if MyResProActive is "1".
                if (this.TradeType == true)
                {
                    this.Account_Pro = null;
                    this.Account_BalanceVisibility = Visibility.Visible;
                    this.RMBAccount_GuaraBalanceVisibility = Visibility.Visible;
                    this.USDAccount_GuaraBalanceVisibility = Visibility.Visible;
                    if (AcctOTValues.MyProActive == "1")
                    {
                        Search_ChangeItem = 2;
                    }
                }
                else
                {
                    if (AcctOTValues.MyResProActive == "1")
                    {
                        Search_ChangeItem = 3;
                    }
                }
                // Trade_Reset is set to false only on this success path.
                this.Trade_Reset = false;
            }
            if (m_TradeWindow != null)
            {
                // Content and DataContext are cleared before Close, so the closed window no longer
                // holds the view or bindings to this view model.
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }

        public virtual void OnRepealConfirm_OK()
        {
            // Same order as the trade confirmation: the lock countdown is stopped, then
            // RepealResult runs.
            if (m_RepealConfirm_LockTimer != null)
            {
                m_RepealConfirm_LockTimer.Stop();
            }
            RepealResult();
        }

        public virtual void OnRepealConfirm_Cancel()
        {
            if (m_RepealWindow != null)
            {
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 撤单结果“完成”：成功后刷新挂单页
        /// </summary>
        public virtual void OnRepealResult_Done()
        {
            // A successful cancellation moves the query to tab 3 only when MyRepealActive is "1".
            if (this.Pro_Repeal_IsSuccess == true)
            {
                if (AcctOTValues.MyRepealActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }
            }
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 资金申领“确定”：金额为正数且最多两位小数，按分(×100)提交
        /// </summary>
        public virtual void OnAccountAppay_Done()
        {
            // Nothing is validated or submitted unless the application window exists.
            if (m_AccountApplyWindow != null)
            {
                // Validation runs in three steps: the pattern check, a check rejecting any dot
                // followed by three digits, then a parse that must give a number above zero.
                string temp = this.SearchAccountApplyView_Amount;
                Regex r = new Regex(@"^(\d+)|(\d+\.\d+)$");
                if (string.IsNullOrEmpty(temp) || r.IsMatch(temp) == false)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }
                // For example "12.345" contains ".345" and is rejected here, while "12.34" passes.
                r = new Regex(@"(\.\d{3})");
                if (r.IsMatch(temp) == true)
                {
                    CTSMessageBox.Show("金额不可超过两位小数！");
                    return;
                }
                double transAmount = 0;
                // A value such as "0" or "0.00" passes the pattern checks but fails here because
                // it is not above zero.
                if (double.TryParse(temp, out transAmount) == false || transAmount <= 0)
                {
                    CTSMessageBox.Show("请输入有效的数值！");
                    return;
                }
                // The amount is sent in hundredths as a whole number with no decimals: "12.34"
                // becomes 1234 and is passed as "1234".
                string amountString = (transAmount * 100).ToString("0");

                // The window is detached and closed before the request, so it is already gone when
                // DoOTAccountApply runs.
                m_AccountApplyWindow.ContentPresenter.Content = null;
                m_AccountApplyWindow.DataContext = null;
                m_AccountApplyWindow.Close();

                DoOTAccountApply(this.SearchAccountApplyView_CurrencyType, amountString);
            }
        }

        public virtual void OnAccountAppay_Cancel()
        {
            if (m_AccountApplyWindow != null)
            {
                m_AccountApplyWindow.ContentPresenter.Content = null;
                m_AccountApplyWindow.DataContext = null;
                m_AccountApplyWindow.Close();
            }
        }

        /// <summary>
        /// 挂单查询“更多”：打开服务器给出的产品菜单页
        /// </summary>
        public virtual void OnResPro_More()
        {
            // Passes the page address held in ResPro_MorePage, with the flag set to true.
            m_TransShellModuleService.OpenPoductMenuPage(this.ResPro_MorePage, true);
        }

        #endregion
    }
}
