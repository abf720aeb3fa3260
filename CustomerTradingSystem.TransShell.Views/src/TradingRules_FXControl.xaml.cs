/*
 * Code-behind for a user control whose only behaviour is loading its XAML layout through
 * InitializeComponent.
 */
#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// TradingRules_FXControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradingRules_FXControl : UserControl
    {
        public TradingRules_FXControl()
        {
            InitializeComponent();
        }
    }
}

#pragma warning restore 1591
