/*
 * Hosts the confirmation view and clears its DataContext when unloaded, which drops the bindings'
 * link to the data object that was set on it.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();

            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
        }

        void  TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
