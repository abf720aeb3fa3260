/*
 * Container for the tile quotes. It turns the order and lock state of lstDropPanel's items into
 * one string and writes that string to ViewModel.PicPricePosition each time SavePicPricePosition
 * runs: on either of two static CommonViewModel events, on Unloaded, and on Loaded. When
 * GlobalValues.RunPicPricePosition has no REALGOLD entry at load time, the string is also saved to
 * the user config and to GlobalValues.SavedPicPricePosition.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 图块行情：每个产品一个图块(PicQuoteControl_Item)，顺序和锁定状态保存在PicPricePosition
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        private RealGoldViewModel ViewModel;

        public PicQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);
            // Both static events are handled by the same save method, and both subscriptions are
            // removed in Unloaded.
            CommonViewModel.TransShellCloseEvent += CommonViewModel_TransShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent += CommonViewModel_TransShellCloseEvent;
        }

        private void CommonViewModel_TransShellCloseEvent()
        {
            SavePicPricePosition();
        }

        private void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            //本次运行尚无图块顺序时，把当前顺序写入用户配置
            if (!GlobalValues.RunPicPricePosition.ContainsKey(Products.REALGOLD.ToString()))
            {
                string savedPPP = SavePicPricePosition();
                UserDataUtility.SaveUserDataConfig(UserDataUtility.REALGOLDPicPricePositionKey, savedPPP);
                // The entry is updated if it exists and added otherwise, so the same key is never
                // added twice.
                if (GlobalValues.SavedPicPricePosition.ContainsKey(Products.REALGOLD.ToString()))
                {
                    GlobalValues.SavedPicPricePosition[Products.REALGOLD.ToString()] = savedPPP;
                }
                else
                {
                    GlobalValues.SavedPicPricePosition.Add(Products.REALGOLD.ToString(), savedPPP);
                }
            }
        }

        private void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommonViewModel.TransShellCloseEvent -= CommonViewModel_TransShellCloseEvent;
            CommonViewModel.TransSavePicPositionEvent -= CommonViewModel_TransShellCloseEvent;
            // Saves while ViewModel is still set, because the next line clears it and the string
            // would then not reach PicPricePosition.
            SavePicPricePosition();
            ViewModel = null;
        }

        /// <summary>
        /// 图块顺序："产品代码"以"###"连接，锁定的图块加"|1"，如 "A|1###B###C"
        /// </summary>
        private string SavePicPricePosition()
        {
            string savedPPP = string.Empty;
            // Each item must be a Quote, because the loop casts every entry.
            foreach (Quote obj in lstDropPanel.Items)
            {
                string item = obj.IsLock ? obj.prodcode + "|1" : obj.prodcode;
                // The separator is placed only between items, and an empty panel gives an empty
                // string.
                savedPPP = savedPPP == string.Empty ? item : savedPPP + "###" + item;
            }
            if (ViewModel != null)
            {
                ViewModel.PicPricePosition = savedPPP;
            }
            return savedPPP;
        }
    }
}
