/*
 * Hosts the real-gold trading screen: the top row of gridAll shows quotes as a list or as tiles,
 * and the bottom row holds the query area, order book and order panel. The whole trading set can
 * also move into a small window. The view model's PriceMode string ("0" list, "1" tiles) is the
 * single switch that the radio buttons, ChangePicMode and ChangeSmallWindowMode all set or follow.
 * Loaded takes the view model from DataContext and the trade shell service from ModuleManager, and
 * Unloaded saves the row split and drops both. Quick trades from the quote window arrive through a
 * static event and may open the small window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 实物贵金属主界面：上部行情(列表/图块)，下部查询区、五档买卖盘和下单面板，可切换小窗
    /// </summary>
    public partial class RealGoldControl : UserControl
    {
        /// <summary>
        /// Set from DataContext on Loaded and set to null on Unloaded.
        /// </summary>
        private RealGoldViewModel ViewModel;
        /// <summary>
        /// Trade shell module service; it controls the shell window's visibility and keeps the
        /// small window that ShowSmallWindow reuses.
        /// </summary>
        private IModuleService m_transShellModuleService;
        /// <summary>
        /// Small window most recently opened by ShowSmallWindow; CloseSmallWindow and
        /// ChangeSmallWindowMode work on it.
        /// </summary>
        private CTSSmallWindow m_SmallWindow;

        public RealGoldControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(RealGoldControl_Loaded);
            this.Unloaded += new RoutedEventHandler(RealGoldControl_Unloaded);
            // The event is static on CommonViewModel, so the subscription is removed in
            // RealGoldControl_Unloaded; a static event that is left subscribed keeps its
            // subscriber reachable.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
        }

        /// <summary>
        /// 行情窗口快速交易：把产品、方向和价格带入下单面板(交易窗口收起时进入小窗)
        /// </summary>
        private void CommonViewModel_TransQuickTradeEvent(string productId, bool isOpened, bool orientation, string priceShow)
        {
            // Tile mode: the quick trade info is applied before the small window is built, so
            // whatever selected product it sets is already in place when ChangeSmallWindowMode(1)
            // reads Trade_SelectedProduct. A null or "0" price skips the fill, but the method
            // still goes on.
            if (ViewModel != null && productId != string.Empty && ViewModel.PriceMode == "1" &&
                priceShow != null && priceShow != "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation, priceShow);
            }

            // When the shell's trading window is collapsed, the quick trade is shown in the small
            // window rather than the main screen.
            if (m_transShellModuleService != null &&
                m_transShellModuleService.getWindowVisiblity() == Visibility.Collapsed)
            {
                ShowSmallWindow(true, productId);
            }

            // List mode: the info is applied after ShowSmallWindow, so the fill happens after
            // ChangeSmallWindowMode(0) has created a new TradeControl in the small window.
            if (ViewModel != null && productId != string.Empty && ViewModel.PriceMode == "0" &&
                priceShow != null && priceShow != "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation, priceShow);
            }

            //快速交易完成，关闭行情窗口的加载提示
            GlobalValues.isQuickTransDone = true;
            // The quote shell's loading indicator is turned off on every call, whether or not a
            // fill took place.
            IModuleService service = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            service.ShowLoading(false);

            // A missing view model leaves the product null, so it also ends in the "cannot trade"
            // message box.
            RealGoldTradeProduct realGoldTradeProduct = null;
            if (ViewModel != null)
            {
                realGoldTradeProduct = ViewModel.GetRealGoldProductFromID(productId);
            }
            if (realGoldTradeProduct == null)
            {
                CTSMessageBox.Show("您选择的产品暂时无法交易，请稍后重试或切换地区后重试。");
            }
        }

        private void RealGoldControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //保存行情区与查询区的高度比例 "上|下"
            double row1 = this.gridAll.RowDefinitions[0].ActualHeight;
            double row2 = this.gridAll.RowDefinitions[2].ActualHeight;
            if (row1 != 0 && row2 != 0 && ViewModel != null)
            {
                // Example: heights 300 and 400 give Math.Floor(300 / 700 * 100) = 42 and 100 - 42
                // = 58, stored as "42|58"; the floor plus subtraction keeps the two parts summing
                // to 100. A zero height skips the save.
                double row1Height = Math.Floor((row1 / (row1 + row2)) * 100);
                double row2Height = 100 - row1Height;
                ViewModel.QuotaZoneHeight = row1Height.ToString() + "|" + row2Height.ToString();
            }

            CommonViewModel.TransQuickTradeEvent -= CommonViewModel_TransQuickTradeEvent;
            if (ViewModel != null)
            {
                // Detached before the field is cleared, so later PriceMode changes on the view
                // model no longer reach this control's handler.
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            m_transShellModuleService = null;
        }

        private void RealGoldControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            this.rbPicModeChange.ToolTip = "切换为图块模式";
            this.rbListModeChange.ToolTip = "切换为列表模式";

            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            // Handlers are attached before IsChecked is set below, so setting it raises Checked,
            // which writes PriceMode and builds the order book and order panel for the saved mode.
            rbListModeChange.Checked += new RoutedEventHandler(rbListModeChange_Checked);
            rbPicModeChange.Checked += new RoutedEventHandler(rbPicModeChange_Checked);
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);

            //选中按钮会触发Checked，生成下单面板和五档买卖盘
            if (ViewModel.PriceMode == "0")
            {
                rbListModeChange.IsChecked = true;
            }
            else
            {
                rbPicModeChange.IsChecked = true;
            }

            //恢复上次保存的区域高度比例
            string qutaZoneHeight = UserDataUtility.GetUserDataConfig(UserDataUtility.REALGOLDQuotaZoneHeightKey);
            // The saved value holds star weights "top|bottom". A part that does not parse falls
            // back to 42 or 58, and a value without '|' leaves the layout's own heights.
            if (!string.IsNullOrEmpty(qutaZoneHeight) && qutaZoneHeight.IndexOf('|') > -1)
            {
                string[] zoneHeights = qutaZoneHeight.Split('|');
                double row1;
                if (!double.TryParse(zoneHeights[0], out row1))
                {
                    row1 = 42.0;
                }
                double row2;
                if (!double.TryParse(zoneHeights[1], out row2))
                {
                    row2 = 58.0;
                }
                this.gridAll.RowDefinitions[0].Height = new GridLength(row1, GridUnitType.Star);
                this.gridAll.RowDefinitions[2].Height = new GridLength(row2, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Keeps the two radio buttons in step when PriceMode is changed elsewhere, such as by the
        /// small window. Setting a button to true raises Checked only if it was not already
        /// checked, and that handler writes PriceMode again and rebuilds the panels.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PriceMode")
            {
                if (ViewModel.PriceMode == "0")
                {
                    rbPicModeChange.IsChecked = false;
                    rbListModeChange.IsChecked = true;
                }
                else
                {
                    rbPicModeChange.IsChecked = true;
                    rbListModeChange.IsChecked = false;
                }
            }
        }

        private void rbListModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "0";
            ChangePicMode(0);
        }

        private void rbPicModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "1";
            ChangePicMode(1);
        }

        /// <summary>
        /// 列表模式：列表行情 + 五档 + 下单面板；图块模式：图块行情(各自下单) + 五档
        /// </summary>
        private void ChangePicMode(int picMode)
        {
            // Tile mode: the shared order panel is hidden and its content dropped. List mode
            // always creates a fresh TradeControl, so earlier input is not carried over.
            if (picMode == 1)
            {
                listQuoteControl.Visibility = Visibility.Collapsed;
                picQuoteControl.Visibility = Visibility.Visible;
                scrollviewrTrade.Visibility = Visibility.Collapsed;
                this.scrollviewrTrade.Content = null;
            }
            else
            {
                listQuoteControl.Visibility = Visibility.Visible;
                picQuoteControl.Visibility = Visibility.Collapsed;
                scrollviewrTrade.Visibility = Visibility.Visible;
                this.scrollviewrTrade.Content = new TradeControl();
            }
            // The order book is recreated on every switch, in both modes.
            this.scrollviewrBidAsk.Content = new BidAskControl();
        }

        private void btn_SmallWindow_Click(object sender, RoutedEventArgs e)
        {
            // Focusable is turned on for the prompt and turned off again only when the user
            // cancels.
            btn_SmallWindow.Focusable = true;
            //进入小窗会重建下单面板，已输入的信息不再保存
            if (!ViewModel.isTradeInputAllEmpty())
            {
                CTSMessageBoxResult dr = CTSMessageBox.Show("提示", "小窗置顶后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                if (dr == CTSMessageBoxResult.OK)
                {
                    ViewModel.ClearTradeInput();
                    ShowSmallWindow(false, string.Empty);
                }
                else
                {
                    btn_SmallWindow.Focusable = false;
                    return;
                }
            }
            else
            {
                ShowSmallWindow(false, string.Empty);
            }
        }

        private void ShowSmallWindow(bool isQuickTrade, string productId)
        {
            //交易外壳只保留一个小窗，重用时先移除旧的事件处理
            m_SmallWindow = (CTSSmallWindow)m_transShellModuleService.GetSmallWindow();
            // A new window is created only if the shell holds none. A reused one has its old
            // handlers removed, so the handlers added below do not pile up on each open.
            if (m_SmallWindow == null)
            {
                m_SmallWindow = new CTSSmallWindow();
            }
            else
            {
                m_SmallWindow.RemoveAllHandler();
            }
            // The small window binds to the same view model as the main screen, so trade state is
            // shared between them.
            m_SmallWindow.DataContext = ViewModel;

            m_SmallWindow.CloseEvent += new CTSSmallWindow.CloseHandler(() =>
            {
                CloseSmallWindow();
            });

            // The small window starts in the main screen's current mode.
            if (ViewModel.PriceMode == "0")
            {
                ChangeSmallWindowMode(0);
            }
            else
            {
                ChangeSmallWindowMode(1);
            }

            // Switches between list and tiles inside the small window after confirming and
            // clearing any trade input. Cancelling leaves both the mode and the input unchanged.
            m_SmallWindow.ChangeModeEvent += new CTSSmallWindow.ChangeModeHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    CTSMessageBoxResult dr = CTSMessageBox.Show("提示", "切换报价模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (dr == CTSMessageBoxResult.OK)
                    {
                        ViewModel.ClearTradeInput();
                    }
                    else
                    {
                        return;
                    }
                }
                if (ViewModel.PriceMode == "0")
                {
                    ChangeSmallWindowMode(1);
                }
                else
                {
                    ViewModel.isSmallModeResetProduct = false;
                    ChangeSmallWindowMode(0);
                }
            });

            // Returns to the full window: it confirms and clears input, shows the shell, closes
            // the small window and rebuilds the main panels for the mode last used in the small
            // window. It then restores the main window and brings it forward.
            m_SmallWindow.MaxEvent += new CTSSmallWindow.MaxHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    CTSMessageBoxResult dr = CTSMessageBox.Show("提示", "还原大窗模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (dr == CTSMessageBoxResult.OK)
                    {
                        ViewModel.ClearTradeInput();
                    }
                    else
                    {
                        return;
                    }
                }
                m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                CloseSmallWindow();
                //重建主界面当前模式的面板
                ChangePicMode(ViewModel.PriceMode == "0" ? 0 : 1);

                //恢复最小化状态
                m_transShellModuleService.GetMainWindow().WindowState = WindowState.Normal;
                CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(m_transShellModuleService.GetMainWindow()).Handle);
            });

            // The shell is hidden and isSmallWindowMode is set before the window is shown.
            m_transShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
            ViewModel.isSmallWindowMode = true;

            // This reads the shell's window as it was before SetSmallWindow below: a new window
            // needs Show, and a reused one is brought back with ShowOverlay(false).
            if (null == m_transShellModuleService.GetSmallWindow())
            {
                m_SmallWindow.Show();
            }
            else
            {
                m_SmallWindow.ShowOverlay(false);
            }
            // Registers the window with the shell so the next ShowSmallWindow call reuses it.
            m_transShellModuleService.SetSmallWindow(m_SmallWindow);
        }

        /// <summary>
        /// Fills the small window for one mode, then writes that mode to both PriceMode and
        /// SmallPriceMode.
        /// </summary>
        private void ChangeSmallWindowMode(int picMode)
        {
            if (picMode == 1)
            {
                //已选产品时只显示该产品的图块
                if (ViewModel.Trade_SelectedProduct != null && ViewModel.Trade_SelectedProduct.prodcode != null)
                {
                    Quote quote = ViewModel.GetRealGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                    // If the selected product has no quote, the message is shown and the method
                    // returns before the content, PriceMode or SmallPriceMode change, so the
                    // window keeps its previous mode.
                    if (quote == null)
                    {
                        CTSMessageBox.Show(RealGoldTipMessages.SmallWindowChange_Error);
                        return;
                    }
                    m_SmallWindow.ContentPicPresenter.Content = new PicQuoteControl_Item(quote);
                }
                else
                {
                    // With no selected product, the full tile list is shown.
                    m_SmallWindow.ContentPicPresenter.Content = new PicQuoteControl();
                }
                m_SmallWindow.ContentListVisibility = Visibility.Collapsed;
                m_SmallWindow.ContentPicVisibility = Visibility.Visible;
                // The hidden presenter's content is cleared, so only one of the two panels exists
                // at a time.
                m_SmallWindow.ContentListPresenter.Content = null;
                // If the view model raises PropertyChanged for PriceMode,
                // ViewModel_PropertyChanged also flips the main screen's radio buttons to match.
                ViewModel.PriceMode = "1";
            }
            else
            {
                m_SmallWindow.ContentListPresenter.Content = new TradeControl();
                m_SmallWindow.ContentListVisibility = Visibility.Visible;
                m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                m_SmallWindow.ContentPicPresenter.Content = null;
                ViewModel.PriceMode = "0";
            }
            m_SmallWindow.SmallPriceMode = ViewModel.PriceMode;
        }

        private void CloseSmallWindow()
        {
            // DataContext and both presenters are cleared before Close, so the closed window no
            // longer holds the view model or its panels.
            m_SmallWindow.DataContext = null;
            m_SmallWindow.ContentListPresenter.Content = null;
            m_SmallWindow.ContentPicPresenter.Content = null;
            m_SmallWindow.Close();
            ViewModel.isSmallWindowMode = false;
        }
    }
}
