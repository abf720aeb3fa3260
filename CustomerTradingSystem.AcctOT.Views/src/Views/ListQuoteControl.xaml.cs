/*
 * Shows the list quote layout, and under the simulation interface draws it at 0.7 opacity on a
 * transparent background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 列表行情：选中一行即把该产品带入交易区(Quote_SelectedProduct)
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        public ListQuoteControl()
        {
            InitializeComponent();
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
            }
        }
    }
}
