/*
 * The control keeps the tile order and lock state of the quotes in lstDropPanel as a text string
 * on the ForexViewModel. That string is rebuilt when the shell closes, when a save-position
 * request arrives through the static CommonViewModel events, when PriceType changes and when the
 * control unloads. On load of the Forex product, the string is also written to user data config
 * and to the SavedPicPricePosition cache, but only if RunPicPricePosition has no Forex entry.
 * ViewModel is taken from DataContext only in Loaded, so any save before that, or after Unloaded,
 * returns an empty string.
 */
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// PicQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class PicQuoteControl : UserControl
    {
        /// <summary>
        /// Set in Loaded and cleared in Unloaded; while it is null, SavePicPricePosition writes
        /// nothing.
        /// </summary>
        private ForexViewModel ViewModel;

        public PicQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PicQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(PicQuoteControl_Unloaded);
            // These static events keep a reference to this control until Unloaded removes them,
            // and both events go to the same save handler.
            Common.ViewModels.CommonViewModel.TransShellCloseEvent += new Common.ViewModels.CommonViewModel.TransShellCloseHandle(CommonViewModel_ShellCloseEvent);
            Common.ViewModels.CommonViewModel.TransSavePicPositionEvent += new Common.ViewModels.CommonViewModel.TransSavePicPositionHandle(CommonViewModel_ShellCloseEvent);
        }

        void CommonViewModel_ShellCloseEvent()
        {
            this.SavePicPricePosition();
        }

        void PicQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate removes the earlier subscription because delegates compare equal by
            // target and method.
            Common.ViewModels.CommonViewModel.TransShellCloseEvent -= new Common.ViewModels.CommonViewModel.TransShellCloseHandle(CommonViewModel_ShellCloseEvent);
            Common.ViewModels.CommonViewModel.TransSavePicPositionEvent -= new Common.ViewModels.CommonViewModel.TransSavePicPositionHandle(CommonViewModel_ShellCloseEvent);
            // This save must come before ViewModel is set to null, since the save returns early
            // without it.
            SavePicPricePosition();
            ViewModel = null;
            this.DataContext = null;
        }

        /// <summary>
        /// Joins each item's CurrPairId with "###" in list order and adds "|1" when the quote is
        /// locked; for example, A locked then B unlocked gives "A|1###B". An empty list gives an
        /// empty string, and that empty string is still stored.
        /// </summary>
        string SavePicPricePosition()
        {
            string picpriceposition = string.Empty;
            string picpriceallcurpposition = string.Empty;
            int ipair = 0;
            if (ViewModel == null)
            {
                return string.Empty;
            }
            // PriceType "0" and "1" share PicPricePosition, "2" uses AllCurrPicPricePosition, and
            // any other value returns empty without storing anything.
            if (ViewModel.PriceType == "0" || ViewModel.PriceType == "1")
            {
                foreach (var item in lstDropPanel.Items)
                {
                    // Every item must be a Models.Quote or the cast throws.
                    Models.Quote PriceItem = (Models.Quote)item;
                    if (ipair == 0)
                    {
                        if (PriceItem.IsLock)
                        {
                            picpriceposition = PriceItem.CurrPairId + "|1";
                        }
                        else
                        {
                            picpriceposition = PriceItem.CurrPairId;
                        }
                    }
                    else
                    {
                        if (PriceItem.IsLock)
                        {
                            picpriceposition = picpriceposition + "###" + PriceItem.CurrPairId + "|1";
                        }
                        else
                        {
                            picpriceposition = picpriceposition + "###" + PriceItem.CurrPairId;
                        }  
                    }

                    ipair = ipair + 1;
                }

                if (this.ViewModel != null)
                {
                    ViewModel.PicPricePosition = picpriceposition;
                    return ViewModel.PicPricePosition;
                }
                else
                {
                    return picpriceposition;
                }                
            }
            else if (ViewModel.PriceType == "2")
            {
                foreach (var item in lstDropPanel.Items)
                {
                    Models.Quote PriceItem = (Models.Quote)item;
                    if (ipair == 0)
                    {
                        if (PriceItem.IsLock)
                        {
                            picpriceallcurpposition = PriceItem.CurrPairId + "|1";
                        }
                        else
                        {
                            picpriceallcurpposition = PriceItem.CurrPairId;
                        }
                    }
                    else
                    {
                        if (PriceItem.IsLock)
                        {
                            picpriceallcurpposition = picpriceallcurpposition + "###" + PriceItem.CurrPairId + "|1";
                        }
                        else
                        {
                            picpriceallcurpposition = picpriceallcurpposition + "###" + PriceItem.CurrPairId;
                        }   
                    }

                    ipair = ipair + 1;
                }

                if (this.ViewModel != null)
                {
                    ViewModel.AllCurrPicPricePosition = picpriceallcurpposition;
                    return ViewModel.AllCurrPicPricePosition;
                }
                else
                {
                    return picpriceallcurpposition;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        void PicQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Passing true for handledEventsToo lets this handler run even after the ListBox has
            // marked the wheel event handled itself.
            lstDropPanel.AddHandler(ListBox.MouseWheelEvent, new RoutedEventHandler(this.MyMouseWheelH), true);
            ViewModel = DataContext as ForexViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // Only the Forex product is persisted here, and only when RunPicPricePosition has no
            // Forex key; the cache entry is added or overwritten so there is never a duplicate-key
            // Add.
            if (ViewModel.CurrentProduct == Common.Models.Products.Forex)
            {
                if (!Common.Models.GlobalValues.RunPicPricePosition.ContainsKey(Common.Models.Products.Forex.ToString()))
                {
                    string savepicvalue = SavePicPricePosition();
                    Common.ViewModels.UserDataUtility.SaveUserDataConfig(Common.ViewModels.UserDataUtility.ForexPicPricePositionKey, savepicvalue);
                    if (Common.Models.GlobalValues.SavedPicPricePosition.ContainsKey(Common.Models.Products.Forex.ToString()))
                    {
                        Common.Models.GlobalValues.SavedPicPricePosition[Common.Models.Products.Forex.ToString()] = savepicvalue;
                    }
                    else
                    {
                        Common.Models.GlobalValues.SavedPicPricePosition.Add(Common.Models.Products.Forex.ToString(), savepicvalue);
                    }
                }
            }
        }

        /// <summary>
        /// When this runs, PriceType already holds its new value, so the current list is written
        /// into the field for the new type.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PriceType")
            {
                SavePicPricePosition();
            }
        }

        /// <summary>
        /// 支持鼠标滚轮滚动列表
        /// </summary>
        private void MyMouseWheelH(object sender, RoutedEventArgs e)
        {
            // The cast holds because this handler is registered only for MouseWheelEvent.
            MouseWheelEventArgs mouseargs = (MouseWheelEventArgs)e;
            //实际滚轮值
            double delta = mouseargs.Delta;
            //当前列表偏移量
            double offset = svRoot.VerticalOffset;
            //设置列表偏移量
            svRoot.ScrollToVerticalOffset(offset - delta);
        }

    }
}
