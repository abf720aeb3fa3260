/*
 * Code-behind for the accrual or redemption trade confirmation view, which only loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 积存/赎回交易确认（锁价倒计时）
    /// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();
        }
    }
}
