/*
 * Hosts the simulated funds apply page, which is defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 仿真资金申领：申领金额、确定/取消
    /// </summary>
    public partial class SearchAccountApply : UserControl
    {
        public SearchAccountApply()
        {
            InitializeComponent();
        }
    }
}
