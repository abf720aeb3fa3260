/*
 * Displays a trade result bound through DataContext and sets DataContext to null on unload, so the
 * control releases the bound result object.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 交易结果（成功时另显示成交后的附加信息）
    /// </summary>
    public partial class TradeControl_Result : UserControl
    {
        public TradeControl_Result()
        {
            InitializeComponent();
            Unloaded += TradeControl_Result_Unloaded;
        }

        private void TradeControl_Result_Unloaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }
    }
}
