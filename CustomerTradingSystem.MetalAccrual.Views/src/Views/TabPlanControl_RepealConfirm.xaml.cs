/*
 * Code-behind for confirming the termination of a regular accrual agreement; it only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 终止定期积存协议确认
    /// </summary>
    public partial class TabPlanControl_RepealConfirm : UserControl
    {
        public TabPlanControl_RepealConfirm()
        {
            InitializeComponent();
        }
    }
}
