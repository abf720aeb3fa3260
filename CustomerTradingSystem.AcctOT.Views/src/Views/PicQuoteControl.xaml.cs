/*
 * Shows one tile per product and saves the tile order and lock state into the view model's
 * PicPricePosition. A save happens when the shell raises its close event, when it asks for tile
 * positions to be saved, and when this control unloads. It subscribes to the two static events in
 * its constructor and unsubscribes on unload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 图块行情：每个产品一个图块；关闭时把图块顺序和锁定保存到PicPricePosition
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        private AcctOTViewModel ViewModel = null;

        public PicQuoteControl()
        {
            InitializeComponent();
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
                this.lstDropPanel.Background = Brushes.Transparent;
            }
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);
            // Both static events are routed to the same handler, so a shell close and an explicit
            // save request do the same thing.
            CommonViewModel.TransShellCloseEvent += new CommonViewModel.TransShellCloseHandle(CommonViewModel_ShellCloseEvent);
            CommonViewModel.TransSavePicPositionEvent += new CommonViewModel.TransSavePicPositionHandle(CommonViewModel_ShellCloseEvent);
        }

        private void CommonViewModel_ShellCloseEvent()
        {
            SavePicPricePosition();
        }

        private void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Without a view model, SavePicPricePosition does nothing, so saves before Loaded are
            // skipped.
            ViewModel = this.DataContext as AcctOTViewModel;
        }

        private void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The control stops listening first and then saves one last time while ViewModel is
            // still set.
            CommonViewModel.TransShellCloseEvent -= CommonViewModel_ShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent -= CommonViewModel_ShellCloseEvent;
            SavePicPricePosition();
            ViewModel = null;
        }

        /// <summary>
        /// "产品ID|1###产品ID"：锁定的图块带"|1"
        /// </summary>
        private void SavePicPricePosition()
        {
            // ViewModel is null before Loaded and after Unloaded, so events raised then save
            // nothing.
            if (ViewModel == null)
            {
                return;
            }
            string picPriceP = string.Empty;
            // Items are read in their current panel order; every item must be a Quote or the
            // foreach cast throws.
            foreach (Quote item in this.lstDropPanel.Items)
            {
                if (picPriceP.Length > 0)
                {
                    picPriceP += "###";
                }
                // For example, tile A locked followed by tile B unlocked gives "A|1###B"; an empty
                // panel gives an empty string.
                picPriceP += item.IsLock ? item.productID + "|1" : item.productID;
            }
            ViewModel.PicPricePosition = picPriceP;
        }
    }
}
