/*
 * Code-behind for the trade result page. It loads its XAML and clears the DataContext on Unloaded,
 * releasing its bindings to the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 交易结果（委托、快捷平仓、反手的结果页）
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
            this.DataContext = null;
        }
    }
}
