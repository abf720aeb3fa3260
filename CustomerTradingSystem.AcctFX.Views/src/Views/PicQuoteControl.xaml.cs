/*
 * Keeps the order of the quote tiles in lstDropPanel as a text string and passes it to the view
 * model's PicPricePosition. The order is recorded when the shell-close or save-position events
 * fire and again when the control unloads. On load, if RunPicPricePosition has no AcctFXBuySend
 * entry, the current order is also written to the user config file and to SavedPicPricePosition.
 * Mouse-wheel input over the list is redirected to scroll the outer viewer svRoot.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctFX.ViewModels;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    public partial class PicQuoteControl : UserControl
    {
        private AcctFXViewModel ViewModel;

        public PicQuoteControl()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);

            // Both static events go to the same handler, and both are removed in Unloaded;
            // otherwise the static events would keep this control reachable and keep calling it.
            CommonViewModel.TransShellCloseEvent += new CommonViewModel.TransShellCloseHandle(CommonViewModel_TransShellCloseEvent);
            CommonViewModel.TransSavePicPositionEvent += new CommonViewModel.TransSavePicPositionHandle(CommonViewModel_TransShellCloseEvent);
        }

        private void CommonViewModel_TransShellCloseEvent()
        {
            this.SavePicPricePosition();
        }

        void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing with a new delegate instance works because delegates compare equal when
            // they share the same target and method.
            CommonViewModel.TransShellCloseEvent -= new CommonViewModel.TransShellCloseHandle(CommonViewModel_TransShellCloseEvent);
            CommonViewModel.TransSavePicPositionEvent -= new CommonViewModel.TransSavePicPositionHandle(CommonViewModel_TransShellCloseEvent);

            // Saving happens before ViewModel is cleared, so the final order still reaches the
            // view model.
            this.SavePicPricePosition();

            ViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// Joins the tile ids in list order with "###", and appends "|1" to locked tiles; for
        /// example, tiles A (locked), B and C give "A|1###B###C". An empty list gives an empty
        /// string.
        /// </summary>
        private string SavePicPricePosition()
        {
            string pos = string.Empty;
            int k = 0;
            foreach (AcctFX.Models.Quote quote in this.lstDropPanel.Items)
            {
                if (k == 0)
                {
                    if (quote.IsLock)
                    {
                        pos = quote.proID + "|1";
                    }
                    else
                    {
                        pos = quote.proID;
                    }
                }
                else
                {
                    if (quote.IsLock)
                    {
                        pos = pos + "###" + quote.proID + "|1";
                    }
                    else
                    {
                        pos = pos + "###" + quote.proID;
                    }
                }
                k++;
            }
            // Before Loaded or after Unloaded there is no view model, and the string is only
            // returned.
            if (this.ViewModel != null)
            {
                this.ViewModel.PicPricePosition = pos;
            }
            return pos;
        }

        void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true for handledEventsToo means this handler still runs when the ListBox has
            // already handled the wheel event itself.
            lstDropPanel.AddHandler(ListBox.MouseWheelEvent, new RoutedEventHandler(MyMouseWheelH), true);

            ViewModel = this.DataContext as AcctFXViewModel;

            //每日第一次登陆客户端保存图形报价拖动顺序到配置文件
            if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctFXBuySend.ToString()))
            {
                // RunPicPricePosition is only read here, so this block runs on every load for as
                // long as that key stays absent.
                string pos = SavePicPricePosition();
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTFXPicPricePositionKey, pos);
                if (GlobalValues.SavedPicPricePosition.ContainsKey(Products.AcctFXBuySend.ToString()))
                {
                    GlobalValues.SavedPicPricePosition[Products.AcctFXBuySend.ToString()] = pos;
                }
                else
                {
                    GlobalValues.SavedPicPricePosition.Add(Products.AcctFXBuySend.ToString(), pos);
                }
            }
        }

        private void MyMouseWheelH(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs eventArgs = (MouseWheelEventArgs)e;
            // Delta is positive when the wheel turns away from the user, so subtracting it scrolls
            // up; for example, offset 300 with delta 120 moves to 180.
            double moveSpace = eventArgs.Delta;
            double baseOffset = svRoot.VerticalOffset;
            svRoot.ScrollToVerticalOffset(baseOffset - moveSpace);
        }
    }
}
