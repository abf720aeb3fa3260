/*
 * Exposes the view model's user actions as ICommand properties for the views to bind to: placing
 * an order, the trade confirm, verify and result steps, refreshing the validation code, the repeal
 * confirm and result steps, and the account page. Each property builds its RelayCommand the first
 * time it is read, keeps it in a backing field and returns that same instance on every later read.
 * Each lambda does nothing but forward to an On... handler of the same partial class. Only
 * TradeVerify_OKCommand passes the command parameter on; every other command ignores it.
 */
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// 人民币双向宝ViewModel：界面命令
    /// </summary>
    public partial class ForeignTwoViewModel
    {
        /// <summary>
        /// Backing fields for the lazily created commands. Each stays null until its property is
        /// first read and then keeps the same command for the life of the view model.
        /// </summary>
        private RelayCommand m_TradeCommand;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;
        private RelayCommand m_TradeVerify_OKCommand;
        private RelayCommand m_TradeVerify_CancelCommand;
        private RelayCommand m_RefreshValidationCodeCommand;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;
        private RelayCommand m_AccountInfoCommand;

        /// <summary>
        /// 下单
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                // The null check means the command is created once, so every binding shares one
                // instance. Without it, each read would hand the view a new command object.
                if (m_TradeCommand == null)
                {
                    m_TradeCommand = new RelayCommand((param) => { this.OnTrade(); });
                }
                return m_TradeCommand;
            }
        }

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

        /// <summary>
        /// 验证码"确定"，参数为验证码控件的宿主
        /// </summary>
        public ICommand TradeVerify_OKCommand
        {
            get
            {
                if (m_TradeVerify_OKCommand == null)
                {
                    // Unlike the other commands, this lambda forwards param unchanged, so
                    // OnTradeVerify_OK receives whatever the view supplies as the command
                    // parameter.
                    m_TradeVerify_OKCommand = new RelayCommand((param) => { this.OnTradeVerify_OK(param); });
                }
                return m_TradeVerify_OKCommand;
            }
        }

        public ICommand TradeVerify_CancelCommand
        {
            get
            {
                if (m_TradeVerify_CancelCommand == null)
                {
                    m_TradeVerify_CancelCommand = new RelayCommand((param) => { this.OnTradeVerify_Cancel(); });
                }
                return m_TradeVerify_CancelCommand;
            }
        }

        public ICommand RefreshValidationCodeCommand
        {
            get
            {
                if (m_RefreshValidationCodeCommand == null)
                {
                    // OnRefreshValidationCode fetches a new image for the stored random id and
                    // makes the image visible again.
                    m_RefreshValidationCodeCommand = new RelayCommand((param) => { this.OnRefreshValidationCode(); });
                }
                return m_RefreshValidationCodeCommand;
            }
        }

        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    // OnRepealConfirm_OK submits the repeal through RepealResult, which replaces
                    // the confirm view with the result view inside the same repeal window.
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
                    // Cancelling at the confirm step only closes the repeal window; nothing is
                    // sent to the server.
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
                    // OnRepealResult_Done closes the repeal window and changes Search_ChangeItem
                    // only when the repeal succeeded.
                    m_RepealResult_DoneCommand = new RelayCommand((param) => { this.OnRepealResult_Done(); });
                }
                return m_RepealResult_DoneCommand;
            }
        }

        /// <summary>
        /// 我的账户
        /// </summary>
        public ICommand AccountInfoCommand
        {
            get
            {
                if (m_AccountInfoCommand == null)
                {
                    // OnAccountInfo opens the MyAcctInfo address that InitForeignTwoInfo loaded
                    // and required to be non-empty.
                    m_AccountInfoCommand = new RelayCommand((param) => { this.OnAccountInfo(); });
                }
                return m_AccountInfoCommand;
            }
        }
    }
}
