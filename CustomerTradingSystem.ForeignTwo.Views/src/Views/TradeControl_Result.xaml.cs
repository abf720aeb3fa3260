/*
 * Shows the trade outcome. When loaded, it reads Trade_IsSuccess from the ForeignTwoViewModel
 * DataContext and sets the success or failure title in tbResult. For any other DataContext the
 * XAML text is kept.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 交易结果：成功或失败及提示信息，"完成"关闭交易窗口
    /// </summary>
    public partial class TradeControl_Result : UserControl
    {
        public TradeControl_Result()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_Result_Loaded);
        }

        private void TradeControl_Result_Loaded(object sender, RoutedEventArgs e)
        {
            ForeignTwoViewModel viewModel = this.DataContext as ForeignTwoViewModel;
            if (viewModel != null)
            {
                tbResult.Text = viewModel.Trade_IsSuccess ? "交易成功" : "交易失败";
            }
        }
    }
}
