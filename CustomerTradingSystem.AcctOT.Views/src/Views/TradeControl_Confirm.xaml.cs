/*
 * Hosts the trade confirmation page, whose layout lives in XAML.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 交易确认：确认信息、锁价倒计时(即时交易)、确定/取消
    /// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();
        }
    }
}
