/*
 * Shows whether an order submission succeeded: on Loaded it reads Trade_IsSuccess from a
 * RealGoldViewModel DataContext and sets tbResult to the matching text, and on Unloaded it clears
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 委托结果：成功或失败及提示信息，"完成"关闭委托窗口
    /// </summary>
    public partial class TradeControl_Result : UserControl
    {
        public TradeControl_Result()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_Result_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_Result_Unloaded);
        }

        private void TradeControl_Result_Loaded(object sender, RoutedEventArgs e)
        {
            RealGoldViewModel viewModel = this.DataContext as RealGoldViewModel;
            // Any other DataContext leaves tbResult with its markup text.
            if (viewModel != null)
            {
                tbResult.Text = viewModel.Trade_IsSuccess ? "委托提交成功" : "委托提交失败";
            }
        }

        private void TradeControl_Result_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
