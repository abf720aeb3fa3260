/*
 * Code-behind for the trade confirmation panel; it only loads its XAML, and all content comes
 * through bindings.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 交易确认：确认信息与锁价倒计时（数据上下文为交易窗口的视图模型）
    /// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();
        }
    }
}
