/*
 * Clears the trade-result view's DataContext on Unloaded, releasing its view model reference.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 交易结果
    /// </summary>
    public partial class TradeControl_Result : UserControl
    {
        public TradeControl_Result()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(TradeControl_Result_Unloaded);
        }

        void TradeControl_Result_Unloaded(object sender, RoutedEventArgs e)
        {
            // Bindings to the trade result detach along with it.
            this.DataContext = null;
        }
    }
}
