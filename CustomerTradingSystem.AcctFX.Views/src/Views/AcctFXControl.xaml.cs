/*
 * Runs the account FX trading view in two layouts and can move trading into a floating small
 * window supplied by the trading shell module service. PriceMode "0" is the list layout: list
 * quotes plus a freshly built TradeControl. Any other value is the tile layout, which shows tiles
 * only. On Loaded the control takes the AcctFXViewModel from DataContext, caches the shell service
 * and hooks the two radio buttons and PropertyChanged. ShowPriceMode then checks the radio that
 * matches PriceMode, and its Checked handler writes PriceMode back and rebuilds the panels. While
 * isSmallWindowMode is set, PriceMode changes leave the radios alone, and restoring the large
 * window resyncs them. Quick-trade requests arrive through a static CommonViewModel event that the
 * constructor subscribes to and Unloaded removes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 账户外汇主界面：上部行情（列表/图块），下部查询区和下单面板（图块模式在图块中下单），可切换小窗
    /// </summary>
    public partial class AcctFXControl : UserControl
    {
        /// <summary>
        /// Set from DataContext on Loaded and cleared on Unloaded; the radio and PropertyChanged
        /// handlers are attached only after it has been found non-null.
        /// </summary>
        private AcctFXViewModel ViewModel;
        private IModuleService m_transShellModuleService;
        /// <summary>
        /// The small window in use; it may be one handed back by the shell service's GetSmallWindow
        /// rather than a new one.
        /// </summary>
        private CTSSmallWindow m_SmallWindow;

        public AcctFXControl()
        {
            InitializeComponent();
            Loaded += AcctFXControl_Loaded;
            Unloaded += AcctFXControl_Unloaded;
            // The event is static, so the publisher holds this control until
            // AcctFXControl_Unloaded removes the handler.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
        }

        /// <summary>
        /// 行情窗口一键交易：把产品和方向带入下单（交易窗口收起时进入小窗）
        /// </summary>
        private void CommonViewModel_TransQuickTradeEvent(string productId, bool isOpened, bool orientation, string priceShow)
        {
            // Small-window routing happens only when the shell's trade window is collapsed. In
            // tile mode the product is passed to the view model before ShowSmallWindow builds the
            // small window's content.
            if (m_transShellModuleService != null && m_transShellModuleService.getWindowVisiblity() == Visibility.Collapsed)
            {
                if (ViewModel != null && !string.IsNullOrEmpty(productId) && ViewModel.PriceMode == "1")
                {
                    ViewModel.QuickTradeInfo(productId, orientation, true);
                }
                ShowSmallWindow();
            }
            // List mode applies the product whether or not the shell is collapsed; when collapsed,
            // this runs after the small window and its new TradeControl exist. In tile mode with
            // the shell visible, this method never calls QuickTradeInfo.
            if (ViewModel != null && !string.IsNullOrEmpty(productId) && ViewModel.PriceMode == "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation, true);
            }

            //快速交易完成，关闭行情窗口的加载提示
            GlobalValues.isQuickTransDone = true;
            // The quote shell's loading indicator is turned off whatever the outcome of the lookup
            // below.
            ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()].ShowLoading(false);

            // The check runs after the trade attempt, so the message comes after any window
            // change; a null ViewModel always gets the message.
            if (ViewModel == null || ViewModel.GetAcctFXProductFromID(productId) == null)
            {
                CTSMessageBox.Show("您选择的产品暂时无法交易，请稍后重试或切换地区后重试。");
            }
        }

        private void AcctFXControl_Loaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is not an AcctFXViewModel, nothing is wired and the mode radios do
            // nothing.
            ViewModel = DataContext as AcctFXViewModel;
            if (ViewModel == null)
            {
                return;
            }
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // The Checked handlers are attached before ShowPriceMode so that its IsChecked
            // assignment builds the panels.
            rbListModeChange.Checked += rbListModeChange_Checked;
            rbPicModeChange.Checked += rbPicModeChange_Checked;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ShowPriceMode();
        }

        /// <summary>
        /// 按 PriceMode 选中单选按钮（选中会触发Checked，生成对应的行情和下单面板）；已选中时直接重建
        /// </summary>
        private void ShowPriceMode()
        {
            RadioButton rb = ViewModel.PriceMode == "0" ? rbListModeChange : rbPicModeChange;
            // Any PriceMode other than "0" is treated as tile mode. Example: returning from the
            // small window with PriceMode "0" and the list radio still checked calls
            // ChangePicMode(0) directly, which builds a new TradeControl.
            if (rb.IsChecked == true)
            {
                ChangePicMode(ViewModel.PriceMode == "0" ? 0 : 1);
            }
            else
            {
                rb.IsChecked = true;
            }
        }

        private void AcctFXControl_Unloaded(object sender, RoutedEventArgs e)
        {
            CommonViewModel.TransQuickTradeEvent -= CommonViewModel_TransQuickTradeEvent;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            m_transShellModuleService = null;
        }

        /// <summary>
        /// Checking a radio here raises its Checked handler, which writes the same PriceMode and
        /// rebuilds the panels.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 小窗中切换的报价模式在还原大窗时再显示
            if (e.PropertyName == "PriceMode" && !ViewModel.isSmallWindowMode)
            {
                RadioButton rb = ViewModel.PriceMode == "0" ? rbListModeChange : rbPicModeChange;
                if (rb.IsChecked != true)
                {
                    rb.IsChecked = true;
                }
            }
        }

        private void rbListModeChange_Checked(object sender, RoutedEventArgs e)
        {
            // If the view model raises PropertyChanged for this, ViewModel_PropertyChanged finds
            // this radio already checked and stops, so no loop forms.
            ViewModel.PriceMode = "0";
            ChangePicMode(0);
        }

        private void rbPicModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "1";
            ChangePicMode(1);
        }

        /// <summary>
        /// 列表模式：列表行情 + 下单面板；图块模式：图块行情（在图块中下单）
        /// </summary>
        private void ChangePicMode(int picMode)
        {
            // Tile mode sets the trade scroller's content to null so the old TradeControl is
            // unloaded. Any value other than 1 is list mode, which always creates a new
            // TradeControl, so earlier input is dropped.
            if (picMode == 1)
            {
                listQuoteControl.Visibility = Visibility.Collapsed;
                picQuoteControl.Visibility = Visibility.Visible;
                scrollviewrTrade.Visibility = Visibility.Collapsed;
                scrollviewrTrade.Content = null;
            }
            else
            {
                listQuoteControl.Visibility = Visibility.Visible;
                picQuoteControl.Visibility = Visibility.Collapsed;
                scrollviewrTrade.Visibility = Visibility.Visible;
                scrollviewrTrade.Content = new TradeControl();
            }
        }

        private void btn_SmallWindow_Click(object sender, RoutedEventArgs e)
        {
            //进入小窗会重建下单面板，已输入的信息不再保存
            if (!ViewModel.isTradeInputAllEmpty())
            {
                // Cancelling leaves both the input and the window unchanged; confirming clears the
                // input before the small window is built.
                if (CTSMessageBox.Show("提示", "小窗置顶后，您所输入的信息将不再保存，是否继续？", "确定", "取消") != CTSMessageBoxResult.OK)
                {
                    return;
                }
                ViewModel.ClearTradeInput();
            }
            ShowSmallWindow();
        }

        private void ShowSmallWindow()
        {
            //交易外壳只保留一个小窗，重用时先移除旧的事件处理
            m_SmallWindow = (CTSSmallWindow)m_transShellModuleService.GetSmallWindow();
            // The handlers attached below are added only after RemoveAllHandler, so a reused
            // window runs each of them once rather than once per visit.
            if (m_SmallWindow == null)
            {
                m_SmallWindow = new CTSSmallWindow();
            }
            else
            {
                m_SmallWindow.RemoveAllHandler();
            }
            m_SmallWindow.DataContext = ViewModel;
            m_SmallWindow.CloseEvent += new CTSSmallWindow.CloseHandler(CloseSmallWindow);
            // The content matching the current PriceMode is built before the mode and maximise
            // handlers are attached and before the window is shown.
            ChangeSmallWindowMode(ViewModel.PriceMode == "0" ? 0 : 1);

            // Toggles the small window between layouts. Cancelling the prompt keeps the current
            // layout and input. Going from tile to list clears isSmallModeResetProduct before the
            // new TradeControl is built.
            m_SmallWindow.ChangeModeEvent += new CTSSmallWindow.ChangeModeHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    if (CTSMessageBox.Show("提示", "切换报价模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消") != CTSMessageBoxResult.OK)
                    {
                        return;
                    }
                    ViewModel.ClearTradeInput();
                }
                if (ViewModel.PriceMode == "0")
                {
                    // ChangeSmallWindowMode(1) can return early with an error message when the
                    // selected product has no quote; list content and PriceMode "0" then stay as
                    // they were.
                    ChangeSmallWindowMode(1);
                }
                else
                {
                    ViewModel.isSmallModeResetProduct = false;
                    ChangeSmallWindowMode(0);
                }
            });

            // Restore order matters. The shell is made visible first, then CloseSmallWindow clears
            // isSmallWindowMode, and only then does ShowPriceMode apply the PriceMode chosen in
            // the small window to the large layout. Last, the main window is set to Normal and
            // brought forward through its native handle.
            m_SmallWindow.MaxEvent += new CTSSmallWindow.MaxHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    if (CTSMessageBox.Show("提示", "还原大窗模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消") != CTSMessageBoxResult.OK)
                    {
                        return;
                    }
                    ViewModel.ClearTradeInput();
                }
                m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                CloseSmallWindow();
                ShowPriceMode();
                Window main = m_transShellModuleService.GetMainWindow();
                main.WindowState = WindowState.Normal;
                CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
            });

            // The shell is collapsed and isSmallWindowMode set before showing, so PriceMode
            // changes made in the small window no longer move the main radios.
            m_transShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
            ViewModel.isSmallWindowMode = true;
            // This runs before SetSmallWindow, so null here means m_SmallWindow was created above
            // and gets Show; a reused window gets ShowOverlay(false) instead.
            if (m_transShellModuleService.GetSmallWindow() == null)
            {
                m_SmallWindow.Show();
            }
            else
            {
                m_SmallWindow.ShowOverlay(false);
            }
            // Registering the window lets the next ShowSmallWindow reuse it instead of creating
            // another.
            m_transShellModuleService.SetSmallWindow(m_SmallWindow);
        }

        /// <summary>
        /// 小窗图块模式只显示当前交易产品的图块（无产品时显示全部），列表模式显示下单面板
        /// </summary>
        private void ChangeSmallWindowMode(int picMode)
        {
            // Unlike ChangePicMode, this writes PriceMode itself, and SmallPriceMode is kept equal
            // to it at the end.
            if (picMode == 1)
            {
                // When no quote exists for the selected product, the method returns before
                // changing any content, visibility or PriceMode, so the window keeps what it had.
                if (ViewModel.Trade_SelectedProduct != null)
                {
                    Quote quote = ViewModel.GetAcctFXQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                    if (quote == null)
                    {
                        CTSMessageBox.Show(AcctFXTipMessages.SmallWindowChange_Error);
                        return;
                    }
                    m_SmallWindow.ContentPicPresenter.Content = new PicQuoteControl_Item(quote);
                }
                else
                {
                    m_SmallWindow.ContentPicPresenter.Content = new PicQuoteControl();
                }
                m_SmallWindow.ContentListVisibility = Visibility.Collapsed;
                m_SmallWindow.ContentPicVisibility = Visibility.Visible;
                // The hidden presenter's content is set to null so the unused control is unloaded.
                m_SmallWindow.ContentListPresenter.Content = null;
                ViewModel.PriceMode = "1";
            }
            else
            {
                m_SmallWindow.ContentListPresenter.Content = new TradeControl();
                m_SmallWindow.ContentListVisibility = Visibility.Visible;
                m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                // The same applies to the tile presenter when switching to list.
                m_SmallWindow.ContentPicPresenter.Content = null;
                ViewModel.PriceMode = "0";
            }
            m_SmallWindow.SmallPriceMode = ViewModel.PriceMode;
        }

        /// <summary>
        /// DataContext and both presenters are cleared before Close so the hosted controls unload
        /// and let go of the view model. m_SmallWindow itself is not set to null, and the shell
        /// service keeps its reference for ShowSmallWindow to reuse.
        /// </summary>
        private void CloseSmallWindow()
        {
            if (m_SmallWindow == null)
            {
                return;
            }
            m_SmallWindow.DataContext = null;
            m_SmallWindow.ContentListPresenter.Content = null;
            m_SmallWindow.ContentPicPresenter.Content = null;
            m_SmallWindow.Close();
            if (ViewModel != null)
            {
                ViewModel.isSmallWindowMode = false;
            }
        }
    }
}
