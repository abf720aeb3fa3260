/*
 * Loading overlay laid over content; its code-behind only loads the XAML layout.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 加载遮罩：加载时覆盖在内容上
    /// </summary>
    public partial class LoadingOverlayControl : UserControl
    {
        public LoadingOverlayControl()
        {
            InitializeComponent();
        }
    }
}
