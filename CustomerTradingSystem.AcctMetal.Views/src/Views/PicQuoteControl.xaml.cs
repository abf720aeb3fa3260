/*
 * Code-behind for the tile-style quote panel, a lstDropPanel list inside the svRoot scroll viewer.
 * SavePicPricePosition serializes the items' current order and lock state into one string and
 * hands it to the view model's PicPricePosition. It runs on the shell-close and save-position
 * events, on Unloaded, and on Loaded. On Loaded, if the current product has no RunPicPricePosition
 * entry, the string is also saved to user config and to GlobalValues.SavedPicPricePosition. Mouse
 * wheel input over the list scrolls svRoot by hand.
 */
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// PicQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        private AcctMetalViewModel ViewModel = null;
        public PicQuoteControl()
        {
            this.InitializeComponent();
            if (GlobalValues.IsSimulationInterface)
            {
                this.Opacity = 0.7;
                this.Background = Brushes.Transparent;
                this.svRoot.Background = Brushes.Transparent;
                this.lstDropPanel.Background = Brushes.Transparent;
            }
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);
            // Both static events are subscribed here, once per instance, and removed in Unloaded.
            // A control that is unloaded and then shown again therefore no longer saves on these
            // events. Until the handlers are removed, the static events keep the control
            // reachable.
            CommonViewModel.TransShellCloseEvent += new CommonViewModel.TransShellCloseHandle(CommonViewModel_ShellCloseEvent);
            CommonViewModel.TransSavePicPositionEvent += new CommonViewModel.TransSavePicPositionHandle(CommonViewModel_ShellCloseEvent);
        }

        private void CommonViewModel_ShellCloseEvent()
        {
            SavePicPricePosition();
        }

        void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommonViewModel.TransShellCloseEvent -= CommonViewModel_ShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent -= CommonViewModel_ShellCloseEvent;
            // Saving before ViewModel is cleared lets the final order reach PicPricePosition.
            SavePicPricePosition();
            ViewModel = null;
            this.DataContext = null;
        }

        private string SavePicPricePosition()
        {
            string picPriceP = string.Empty;
            int x = 0;
            // Each item becomes its productID, with "|1" appended when locked, and the items are
            // joined by "###". For example, A locked followed by B unlocked gives "A|1###B", and
            // an empty list gives an empty string.
            foreach (CustomerTradingSystem.AcctMetal.Models.Quote item in this.lstDropPanel.Items)
            {
                if (x == 0)
                {
                    if (item.IsLock)
                    {
                        picPriceP = item.productID + "|1";
                    }
                    else
                    {
                        picPriceP = item.productID;
                    }
                }
                else
                {
                    if (item.IsLock)
                    {
                        picPriceP = picPriceP + "###" + item.productID + "|1";
                    }
                    else
                    {
                        picPriceP = picPriceP + "###" + item.productID;
                    }
                }
                x++;
            }
            // Without a cached view model the string is only returned.
            if (ViewModel != null)
                ViewModel.PicPricePosition = picPriceP;
            return picPriceP;
        }

        void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Registering with handledEventsToo set to true means wheel events already handled
            // inside the list still reach MyMouseWheelH.
            this.lstDropPanel.AddHandler(MouseWheelEvent, new RoutedEventHandler(this.MyMouseWheelH), true);
            ViewModel = this.DataContext as AcctMetalViewModel;
            string str;
            if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
            {
                // A missing RunPicPricePosition entry for the product makes the panel's initial
                // order the stored layout, adding or overwriting that product's
                // SavedPicPricePosition entry.
                if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                {
                    str = this.SavePicPricePosition();
                    UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalBuySendPicPricePositionKey, str);
                    if (GlobalValues.SavedPicPricePosition.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                    {
                        GlobalValues.SavedPicPricePosition[Products.AcctMetalSendBuy.ToString()] = str;
                    }
                    else
                    {
                        GlobalValues.SavedPicPricePosition.Add(Products.AcctMetalSendBuy.ToString(), str);
                    }
                }
            }
            else if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
            {
                if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalBuySend.ToString()))
                {
                    str = this.SavePicPricePosition();
                    UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalSendBuyPicPricePositionKey, str);
                    if (GlobalValues.SavedPicPricePosition.ContainsKey(Products.AcctMetalBuySend.ToString()))
                    {
                        GlobalValues.SavedPicPricePosition[Products.AcctMetalBuySend.ToString()] = str;
                    }
                    else
                    {
                        GlobalValues.SavedPicPricePosition.Add(Products.AcctMetalBuySend.ToString(), str);
                    }
                }
            }
        }

        private void MyMouseWheelH(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs eventArgs = (MouseWheelEventArgs)e;
            double mouseOffset = (double)eventArgs.Delta;
            double currentVerticalOffset = this.svRoot.VerticalOffset;
            // Delta is positive when the wheel turns away from the user, so subtracting it moves
            // the view up; one notch of 120 lowers the offset by 120.
            this.svRoot.ScrollToVerticalOffset(currentVerticalOffset - mouseOffset);
        }
    }
}
