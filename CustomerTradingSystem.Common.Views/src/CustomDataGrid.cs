/*
 * DataGrid that generates containers for all rows and columns instead of only visible ones, and
 * creates no UI Automation peer.
 */
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 封装DataGrid
    /// </summary>
    public class CustomDataGrid : DataGrid
    {
        public CustomDataGrid()
        {
            //禁用虚拟化
            EnableColumnVirtualization = false;
            EnableRowVirtualization = false;
        }

        /// <summary>
        /// 不创建自动化对等体
        /// </summary>
        /// <returns></returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Null means no automation peer.
            return null;
        }
    }
}
