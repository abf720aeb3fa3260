/*
 * Black-background loading indicator; its code-behind only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 黑底加载提示
    /// </summary>
    public partial class LoadingControl_Black : UserControl
    {
        public LoadingControl_Black()
        {
            InitializeComponent();
        }
    }
}
