/*
 * Shows the account precious-metal screen and switches its quote area between a list and tiles,
 * keeping the view model's PriceMode in step with the radio buttons. The DataContext is read on
 * Loaded, and checking a button there runs the same Checked handlers a user click would. A static
 * quick-trade event from the quote window is handled here: it makes the trade shell visible, fills
 * the product and direction into the view model, and then clears the quote shell's loading prompt.
 * That subscription is made in the constructor and removed on Unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 账户贵金属交易主界面：行情（列表或图块）、查询和交易区域
    /// </summary>
    public partial class AcctMetalControl : UserControl
    {
        /// <summary>
        /// Taken from DataContext on Loaded; it stays null if the context is not an
        /// AcctMetalViewModel, and every handler checks it before use.
        /// </summary>
        private AcctMetalViewModel ViewModel;

        public AcctMetalControl()
        {
            InitializeComponent();
            Loaded += AcctMetalControl_Loaded;
            Unloaded += AcctMetalControl_Unloaded;
            // The event is static, so its handler list keeps this control alive until Unloaded
            // removes the handler.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
        }

        /// <summary>
        /// 行情窗口一键交易：把产品和方向带入下单（本模块无小窗，交易窗口收起时显示交易窗口）
        /// </summary>
        private void CommonViewModel_TransQuickTradeEvent(string productId, bool isOpened, bool orientation, string priceShow)
        {
            IModuleService transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // The trade shell is made visible first if it is collapsed, so the filled order can be
            // seen.
            if (transShellModuleService.getWindowVisiblity() == Visibility.Collapsed)
            {
                transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
            }
            // An empty productId or a missing view model skips the fill, but the loading prompt
            // below is still cleared.
            if (ViewModel != null && !string.IsNullOrEmpty(productId))
            {
                ViewModel.QuickTradeInfo(productId, orientation, true);
            }

            //快速交易完成，关闭行情窗口的加载提示
            GlobalValues.isQuickTransDone = true;
            ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()].ShowLoading(false);
        }

        void AcctMetalControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommonViewModel.TransQuickTradeEvent -= CommonViewModel_TransQuickTradeEvent;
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
                // Checking a radio button raises its Checked handler, which sets the visibility.
                // That handler writes PriceMode only when the mode differs, so loading never
                // changes the stored mode; for example PriceMode "2" checks the tile button and
                // stays "2".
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
                // Returning to the list always writes "0".
                ViewModel.PriceMode = "0";
            }
        }

        private void rbPicMode_Checked(object sender, RoutedEventArgs e)
        {
            listQuoteControl.Visibility = Visibility.Collapsed;
            picQuoteControl.Visibility = Visibility.Visible;
            if (ViewModel != null && ViewModel.PriceMode == "0")
            {
                // Any switch from list to tiles writes "1", so an earlier non-"0" mode other than
                // "1" is not restored.
                ViewModel.PriceMode = "1";
            }
        }
    }
}
