/*
 * Hosts the page that confirms cancelling a pending order, defined in its XAML.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 撤销挂单确认：确认信息(名称、值)、剩余时间、确定/取消
    /// </summary>
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();
        }
    }
}
