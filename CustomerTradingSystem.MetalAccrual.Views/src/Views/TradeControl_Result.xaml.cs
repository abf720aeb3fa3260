/*
 * Code-behind for the accrual or redemption trade result view, which only loads its XAML markup.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 积存/赎回交易结果
    /// </summary>
    public partial class TradeControl_Result : UserControl
    {
        public TradeControl_Result()
        {
            InitializeComponent();
        }
    }
}
