/*
 * Shows a trade confirmation and sets DataContext to null on Unloaded, so bindings and the data
 * object reference are dropped when the view leaves the tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// 交易确认
    /// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
        }

        void TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
