using System.Windows.Controls;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 可滚动的富文本显示
    /// </summary>
    public partial class FlowDocumentScrollViewControl : UserControl
    {
        public FlowDocumentScrollViewControl()
        {
            InitializeComponent();
        }
    }
}
