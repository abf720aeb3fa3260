/*
 * Shows the outcome of a cancel request: on Loaded it reads Pro_Repeal_IsSuccess from a
 * RealGoldViewModel DataContext and writes the success or failure text to tbResult, and on
 * Unloaded it clears DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 撤单结果：成功或失败及提示信息，"完成"关闭撤单窗口
    /// </summary>
    public partial class SearchStayControl_RepealResult : UserControl
    {
        public SearchStayControl_RepealResult()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_RepealResult_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealResult_Unloaded);
        }

        private void SearchStayControl_RepealResult_Loaded(object sender, RoutedEventArgs e)
        {
            RealGoldViewModel viewModel = this.DataContext as RealGoldViewModel;
            // With any other DataContext, tbResult keeps the text set in markup.
            if (viewModel != null)
            {
                tbResult.Text = viewModel.Pro_Repeal_IsSuccess ? "撤单成功" : "撤单失败";
            }
        }

        private void SearchStayControl_RepealResult_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
