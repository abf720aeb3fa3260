using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 账户贵金属交易主界面：行情（列表或图块）、查询和交易区域
    /// </summary>
    public partial class AcctMetalControl : UserControl
    {
        private AcctMetalViewModel ViewModel;

        public AcctMetalControl()
        {
            InitializeComponent();
            Loaded += AcctMetalControl_Loaded;
        }

        void AcctMetalControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as AcctMetalViewModel;
            if (ViewModel == null)
            {
                return;
            }
            // PriceMode "0" is the list mode with the trade area; any other mode shows the tiles.
            if (ViewModel.PriceMode == "0")
            {
                rbListMode.IsChecked = true;
            }
            else
            {
                rbPicMode.IsChecked = true;
            }
        }

        private void rbListMode_Checked(object sender, RoutedEventArgs e)
        {
            listQuoteControl.Visibility = Visibility.Visible;
            picQuoteControl.Visibility = Visibility.Collapsed;
            if (ViewModel != null && ViewModel.PriceMode != "0")
            {
                ViewModel.PriceMode = "0";
            }
        }

        private void rbPicMode_Checked(object sender, RoutedEventArgs e)
        {
            listQuoteControl.Visibility = Visibility.Collapsed;
            picQuoteControl.Visibility = Visibility.Visible;
            if (ViewModel != null && ViewModel.PriceMode == "0")
            {
                ViewModel.PriceMode = "1";
            }
        }
    }
}
