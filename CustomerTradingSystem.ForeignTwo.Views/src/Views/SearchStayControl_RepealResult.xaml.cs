/*
 * Shows the outcome of cancelling an order. When loaded, it reads Pro_Repeal_IsSuccess from the
 * ForeignTwoViewModel DataContext and writes the success or failure title into tbResult.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 撤销结果：成功或失败及提示信息，"完成"关闭撤销窗口
    /// </summary>
    public partial class SearchStayControl_RepealResult : UserControl
    {
        public SearchStayControl_RepealResult()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_RepealResult_Loaded);
        }

        private void SearchStayControl_RepealResult_Loaded(object sender, RoutedEventArgs e)
        {
            // A DataContext of any other type leaves tbResult with its XAML text. The title is set
            // once per load and does not follow later changes.
            ForeignTwoViewModel viewModel = this.DataContext as ForeignTwoViewModel;
            if (viewModel != null)
            {
                tbResult.Text = viewModel.Pro_Repeal_IsSuccess ? "撤销成功" : "撤销失败";
            }
        }
    }
}
