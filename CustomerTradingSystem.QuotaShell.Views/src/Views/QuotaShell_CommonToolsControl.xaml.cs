/*
 * Code-behind for the common tools panel, whose one handler opens the calculator through
 * CommonHelper.OpenCalculator.
 */
using System.Windows;
using System.Windows.Controls;

using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShell_CommonToolsControl.xaml 的交互逻辑：常用工具（在“常用工具”弹出窗口中显示，窗口按本控件的宽高设置）
    /// </summary>
    public partial class QuotaShell_CommonToolsControl : UserControl
    {
        public QuotaShell_CommonToolsControl()
        {
            InitializeComponent();
        }

        private void btnCalculator_Click(object sender, RoutedEventArgs e)
        {
            CommonHelper.OpenCalculator();
        }
    }
}
