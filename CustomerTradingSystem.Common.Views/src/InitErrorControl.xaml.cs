/*
 * Shows a network-error message in place of a view whose module failed to initialize, and keeps
 * which view that was so callers can tell what it stands in for.
 */
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 模块初始化失败时代替页面显示
    /// </summary>
    public partial class InitErrorControl : UserControl
    {
        /// <param name="view">初始化失败的页面</param>
        public InitErrorControl(ViewNames view)
        {
            InitializeComponent();
            View = view;
            // The text is always the common network-error tip, whatever caused the failure.
            tbError.Text = TipMessages.NetError;
        }

        /// <summary>
        /// 初始化失败的页面
        /// </summary>
        public ViewNames View { get; private set; }
    }
}
