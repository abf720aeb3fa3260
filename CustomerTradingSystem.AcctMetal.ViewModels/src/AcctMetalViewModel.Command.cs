/*
 * Expose the trade, cancellation and funds-claim buttons as ICommand properties, each built as a
 * RelayCommand on first read and cached in its m_ field so that every binding gets the same
 * instance. Most commands drop their parameter; TradeMaxAmtCommand and TradeAvgPriceCommand
 * forward it to choose the main product or a one-to-many leg. The handlers chain the order flow:
 * OnTrade checks the trading time before calling Trade, the confirm window's OK stops the
 * lock-price timer and then calls TradeResult, and Cancel closes the window. Virtual handlers let
 * derived view models replace the base behaviour.
 */
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 账户贵金属视图模型：命令
    /// </summary>
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 交易：下单窗口命令

        /// <summary>
        /// 获取可交易数量-MAX按钮响应命令（参数为空串或一对多的"YDD1"～"YDD4"）
        /// </summary>
        public ICommand TradeMaxAmtCommand
        {
            get
            {
                // Built once on first read; later reads return the cached instance, so binding
                // again does not create new commands.
                if (m_TradeMaxAmtCommand == null)
                {
                    // Forwards the button's parameter, for example "" for the main product or
                    // "YDD2" for the second leg.
                    m_TradeMaxAmtCommand = new RelayCommand((param) => { this.OnTradeMaxAmt(param); });
                }
                return m_TradeMaxAmtCommand;
            }
        }

        /// <summary>
        /// 获取下单按钮响应命令
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                if (m_TradeCommand == null)
                {
                    // The parameter is ignored; OnTrade reads the selected product from the view
                    // model.
                    m_TradeCommand = new RelayCommand((param) => { this.OnTrade(); });
                }
                return m_TradeCommand;
            }
        }

        /// <summary>
        /// 获取交易数量框中填入最大数量响应命令
        /// </summary>
        public ICommand TradeMaxAmtTextCommand
        {
            get
            {
                if (m_TradeMaxAmtTextCommand == null)
                {
                    // Copies whatever Trade_MaxTradeAmt holds at that moment, with no new query.
                    m_TradeMaxAmtTextCommand = new RelayCommand((param) => { this.OnTradeMaxAmtText(); });
                }
                return m_TradeMaxAmtTextCommand;
            }
        }

        /// <summary>
        /// 获取设为默认品种响应命令
        /// </summary>
        public ICommand TradeDefaultProductCommand
        {
            get
            {
                if (m_TradeDefaultProductCommand == null)
                {
                    // The handler receives nothing from the button, so the product to make the
                    // default must already be held in the view model.
                    m_TradeDefaultProductCommand = new RelayCommand((param) => { this.OnTradeDefaultPruduct(); });
                }
                return m_TradeDefaultProductCommand;
            }
        }

        /// <summary>
        /// 获取成交参考均价响应命令（参数同TradeMaxAmtCommand）
        /// </summary>
        public ICommand TradeAvgPriceCommand
        {
            get
            {
                if (m_TradeAvgPriceCommand == null)
                {
                    // Forwards the parameter in the same way as TradeMaxAmtCommand.
                    m_TradeAvgPriceCommand = new RelayCommand((param) => { this.OnTradeAvgPrice(param); });
                }
                return m_TradeAvgPriceCommand;
            }
        }

        /// <summary>
        /// 获取抽奖页面响应命令
        /// </summary>
        public ICommand Draw_Command
        {
            get
            {
                if (m_Draw_Command == null)
                {
                    m_Draw_Command = new RelayCommand((param) => { this.OnDraw(); });
                }
                return m_Draw_Command;
            }
        }

        #endregion

        #region 交易：下单确认、结果窗口命令

        /// <summary>
        /// 获取交易确认OK按钮响应命令
        /// </summary>
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    // Leads to OnTradeConfirm_OK, which stops the countdown before it fetches the
                    // result.
                    m_TradeConfirm_OKCommand = new RelayCommand((param) => { this.OnTradeConfirm_OK(); });
                }
                return m_TradeConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 获取交易确认取消按钮响应命令
        /// </summary>
        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    // Leads to OnTradeConfirm_Cancel, which only closes the trade window.
                    m_TradeConfirm_CancelCommand = new RelayCommand((param) => { this.OnTradeConfirm_Cancel(); });
                }
                return m_TradeConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 获取交易结果窗口的完成按钮响应命令
        /// </summary>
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

        #region 撤单命令

        /// <summary>
        /// 获取撤单确认OK按钮响应命令
        /// </summary>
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

        /// <summary>
        /// 获取撤单确认取消按钮响应命令
        /// </summary>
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

        /// <summary>
        /// 获取撤单结果窗口的完成按钮响应命令
        /// </summary>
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

        /// <summary>
        /// 获取挂单查询中查看更多响应命令
        /// </summary>
        public ICommand ResPro_MoreCommand
        {
            get
            {
                if (m_ResPro_MoreCommand == null)
                {
                    // Like most commands here, it drops the parameter and calls a handler that
                    // takes no arguments.
                    m_ResPro_MoreCommand = new RelayCommand((param) => { this.OnResPro_More(); });
                }
                return m_ResPro_MoreCommand;
            }
        }

        #endregion

        #region 资金申领命令

        /// <summary>
        /// 获取资金申领确定按钮响应命令
        /// </summary>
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

        /// <summary>
        /// 获取资金申领取消按钮响应命令
        /// </summary>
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

        #endregion

        #region 命令响应方法

        /// <summary>
        /// 下单窗口最大数量：基类只清空最大数量，买卖配送/账户送金视图模型按方向测算
        /// </summary>
        public virtual void OnTradeMaxAmt(object param)
        {
            // The base version only blanks the value, so OnTradeMaxAmtText then copies an empty
            // string into the amount box.
            this.Trade_MaxTradeAmt = "";
        }

        /// <summary>
        /// 把最大数量填入交易数量框
        /// </summary>
        public void OnTradeMaxAmtText()
        {
            // No check is made, so an empty maximum clears the amount the user typed.
            this.Trade_TransAmt = this.Trade_MaxTradeAmt;
        }

        /// <summary>
        /// 下单：交易时间内提交，否则隐藏交易区域
        /// </summary>
        public virtual void OnTrade()
        {
            // Trade_SelectedProduct must be set, because its tradeTime is read without a null
            // check; "1" is passed as the second argument to CheckTradeTime.
            if (CheckTradeTime(this.Trade_SelectedProduct.tradeTime, "1"))
            {
                // Runs only when CheckTradeTime returns true.
                Trade();
            }
        }

        /// <summary>
        /// 交易确认OK：停止锁价倒计时后取交易结果
        /// </summary>
        public virtual void OnTradeConfirm_OK()
        {
            // The timer may never have been created, which is why it is checked for null.
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                // Stopped before TradeResult so the countdown is no longer running while the
                // result is fetched.
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            TradeResult();
        }

        /// <summary>
        /// 交易确认取消：关闭窗口（窗口的关闭事件停止倒计时）
        /// </summary>
        public virtual void OnTradeConfirm_Cancel()
        {
            // Does nothing when no trade window is open.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }

        #endregion
    }
}
