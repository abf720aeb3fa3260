/*
 * Code-behind for the reverse-order confirmation. Besides loading its XAML, it only clears the
 * DataContext on Unloaded so the bindings let go of the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 反手委托确认：反手的合约、方向和数量，其下为委托确认（密码、验证码、确定/取消）
    /// </summary>
    public partial class TradeControl_Confirm_FS : UserControl
    {
        public TradeControl_Confirm_FS()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_FS_Unloaded);
        }

        void TradeControl_Confirm_FS_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
