/*
 * Code-behind for the tiled quote view, keeping the tile order as a string. The constructor
 * subscribes one handler that saves the order to two static CommonViewModel events. Loaded hooks
 * wheel scrolling, caches the view model and seeds the saved order when none is recorded for this
 * product. Unloaded unsubscribes, saves once more and drops the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 积存金图块行情：QuotesForPic 的每个报价一个 PicQuoteControl_Item
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        private MetalAccrualViewModel ViewModel;

        public PicQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);
            // These are static events, so they keep this control reachable until Unloaded removes
            // both subscriptions.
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
            // Saving runs before ViewModel is cleared, because the order is only written to
            // PicPricePosition while the view model is set.
            SavePicPricePosition();
            ViewModel = null;
        }

        /// <summary>
        /// 图块顺序：产品ID以"###"连接，锁定的图块加"|1"，如 "A|1###B"
        /// </summary>
        private string SavePicPricePosition()
        {
            string savedPPP = string.Empty;
            foreach (Quote quote in lstDropPanel.Items)
            {
                // With no tiles the result is an empty string. Tiles A, B, C with only C locked
                // give "A###B###C|1".
                string item = quote.IsLock ? quote.productID + "|1" : quote.productID;
                savedPPP = savedPPP.Length == 0 ? item : savedPPP + "###" + item;
            }
            if (ViewModel != null)
            {
                ViewModel.PicPricePosition = savedPPP;
            }
            return savedPPP;
        }

        void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Registered with handledEventsToo set to true, so wheel events already handled inside
            // the ListBox still reach this handler.
            lstDropPanel.AddHandler(ListBox.MouseWheelEvent, new RoutedEventHandler(MyMouseWheelH), true);
            ViewModel = this.DataContext as MetalAccrualViewModel;
            // 尚无运行时图块顺序时，保存当前顺序到用户配置
            if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.MetalAccrual.ToString()))
            {
                string savedPPP = SavePicPricePosition();
                UserDataUtility.SaveUserDataConfig(UserDataUtility.MetalAccrualPicPricePositionKey, savedPPP);
                GlobalValues.SavedPicPricePosition[Products.MetalAccrual.ToString()] = savedPPP;
            }
        }

        void MyMouseWheelH(object sender, RoutedEventArgs e)
        {
            MouseWheelEventArgs me = (MouseWheelEventArgs)e;
            // Moves the outer ScrollViewer by the wheel delta: a delta of 120 lowers the offset by
            // 120 and scrolls up. The cast holds because only MouseWheelEvent is routed here.
            svRoot.ScrollToVerticalOffset(svRoot.VerticalOffset - me.Delta);
        }
    }
}
