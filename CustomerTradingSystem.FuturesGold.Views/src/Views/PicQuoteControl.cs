/*
 * Saves the order and lock state of the quote cards in lstDropPanel as a position string, and
 * scrolls the outer ScrollViewer on mouse wheel. The string is rebuilt when the shell closes, when
 * a save-position event fires and on unload, and is stored in the view model's PicPricePosition.
 * On load, if GlobalValues.RunPicPricePosition has no FuturesGold entry, the current order is also
 * written to user config and to GlobalValues.SavedPicPricePosition.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// PicQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        FuturesGoldViewModel ViewModel;
        public PicQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);

            // Both static events share one handler; both subscriptions are removed in Unloaded.
            CommonViewModel.TransShellCloseEvent += CommonViewModel_TransShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent += CommonViewModel_TransShellCloseEvent;
        }

        private void CommonViewModel_TransShellCloseEvent()
        {
            SavePicPricePosition();
        }

        void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommonViewModel.TransShellCloseEvent -= CommonViewModel_TransShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent -= CommonViewModel_TransShellCloseEvent;
            SavePicPricePosition();
            ViewModel = null;
            this.DataContext = null;
        }
        /// <summary>
        /// Joins each item's prodcode with "###" and appends "|1" to locked items: items A (locked)
        /// and B give "A|1###B", and an empty list gives an empty string. A non-Quote item throws
        /// in the foreach cast.
        /// </summary>
        private string SavePicPricePosition()
        {
            string savedPPP = string.Empty;
            int i = 0;
            foreach (CustomerTradingSystem.FuturesGold.Models.Quote obj in lstDropPanel.Items)
            {
                if (i == 0)
                {
                    if (obj.IsLock)
                    {
                        savedPPP = obj.prodcode + "|1";
                    }
                    else
                    {
                        savedPPP = obj.prodcode;
                    }
                }
                else
                {
                    if (obj.IsLock)
                    {
                        savedPPP = savedPPP + "###" + obj.prodcode + "|1";
                    }
                    else
                    {
                        savedPPP = savedPPP + "###" + obj.prodcode;
                    }
                }
                i++;
            }
            if (ViewModel != null)
            {
                ViewModel.PicPricePosition = savedPPP;
            }
            return savedPPP;
        }
        void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // handledEventsToo is true, so the wheel still scrolls svRoot after the ListBox has
            // handled the event.
            lstDropPanel.AddHandler(ListBox.MouseWheelEvent, new RoutedEventHandler(MyMouseWheelH), true);

            // Set before SavePicPricePosition below, so that call also updates PicPricePosition.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.FuturesGold.ToString()))
            {
                string savedPPP = SavePicPricePosition();
                UserDataUtility.SaveUserDataConfig(UserDataUtility.FUTURESGOLDPicPricePositionKey, savedPPP);

                if (GlobalValues.SavedPicPricePosition.ContainsKey(Products.FuturesGold.ToString()))
                {
                    // Updates the entry if present and adds it otherwise, so a repeated load does
                    // not throw on a duplicate key.
                    GlobalValues.SavedPicPricePosition[Products.FuturesGold.ToString()] = savedPPP;
                }
                else
                {
                    GlobalValues.SavedPicPricePosition.Add(Products.FuturesGold.ToString(), savedPPP);
                }
            }
        }
        void MyMouseWheelH(object sender, RoutedEventArgs e)
        {
            // The cast holds because this handler is registered only for MouseWheelEvent.
            MouseWheelEventArgs me = (MouseWheelEventArgs)e;
            double step = me.Delta;
            double newH = svRoot.VerticalOffset;

            // Delta is positive when the wheel turns away from the user, so a delta of 120 moves
            // the offset 120 units up.
            svRoot.ScrollToVerticalOffset(newH - step);
        }
    }
}
