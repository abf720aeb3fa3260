/*
 * Code-behind for the cancel-order confirmation panel; it only loads its XAML, and the bindings
 * come from the DataContext.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 撤销挂单确认（数据上下文为撤销窗口的视图模型）
    /// </summary>
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();
        }
    }
}
