/*
 * Code-behind for the repeal result screen; it only loads its XAML layout, and ShowView returns it
 * with no DataContext set.
 */
using CustomerTradingSystem.Common.Views.Views;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 撤销结果
    /// </summary>
    public partial class TabPlanControl_RepealResult : UserControl
    {
        #region 方法
        public TabPlanControl_RepealResult()
        {
            InitializeComponent();
        }
        #endregion
    }
}
