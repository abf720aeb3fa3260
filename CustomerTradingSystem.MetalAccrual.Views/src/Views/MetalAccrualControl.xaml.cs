/*
 * Runs the metal accrual page: a quote area above a trade area, shown either as a list (list
 * quotes plus a trade control in the bottom-right grid) or as tiles, chosen by the view model's
 * PriceMode string, "0" for list and "1" for tiles. On Loaded it takes the view model from
 * DataContext, looks up the TransShell module service, wires the two mode radio buttons and
 * restores the saved split between the two rows. On Unloaded it saves that split as whole
 * percentages, unsubscribes from the static quick-trade event and drops its view model and service
 * references. Quick-trade requests from the shared CommonViewModel either fill the trade input or,
 * while the shell window is collapsed, open the small window. The small window is reused from the
 * shell service when it has one, gets its three events rewired on every opening, and receives
 * freshly built content for each mode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Views;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// MetalAccrualControl.xaml 的交互逻辑
    /// </summary>
    public partial class MetalAccrualControl : UserControl
    {
        /// <summary>
        /// Assigned from DataContext in the Loaded handler and set to null in the Unloaded handler,
        /// so it holds a value only while the control is loaded.
        /// </summary>
        private MetalAccrualViewModel ViewModel;
        /// <summary>
        /// Holds the trade control built for list mode; it is null in tile mode, where the scroll
        /// viewer is emptied.
        /// </summary>
        private TradeControl m_TradeControl;

        public MetalAccrualControl()
        {
            InitializeComponent();
            Loaded += MetalAccrualControl_Loaded;
            Unloaded += MetalAccrualControl_Unloaded;
            // The event is static, so this subscription keeps the control reachable until the
            // Unloaded handler removes it.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
        }

        #region 报价区快捷交易

        /// <summary>
        /// 快捷交易
        /// </summary>
        /// <param name="productId">产品编号</param>
        /// <param name="isOpened">展开状态</param>
        /// <param name="orientation">买卖方向</param>
        /// <param name="priceShow">是否显示报价</param>
        void CommonViewModel_TransQuickTradeEvent(string productId, bool isOpened, bool orientation, string priceShow)
        {
            // The small window is used only while the shell window is collapsed; in tile mode
            // ("1") the product is first pushed into the trade input and then the small window
            // opens.
            if (m_transShellModuleService != null && (m_transShellModuleService.getWindowVisiblity() == Visibility.Collapsed))
            {
                if (ViewModel != null && productId != string.Empty && ViewModel.PriceMode == "1")
                {
                    ViewModel.QuickTradeInfo(productId, orientation);
                }
                ShowSmallWindow(true, productId);
            }
            // In list mode the trade input is filled whatever the window state, and when the shell
            // is collapsed this runs after the small window has been shown.
            if (ViewModel != null && productId != string.Empty && ViewModel.PriceMode == "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation);
            }

            // Marks the quick trade as handled and turns off the loading indicator of the quote
            // shell module, whatever the outcome of the steps above.
            GlobalValues.isQuickTransDone = true;
            IModuleService transShellMixModuleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            transShellMixModuleService.ShowLoading(false);

            // The product lookup comes after the input has been filled; a null product, including
            // when ViewModel is null, only shows a message and does not undo the earlier steps.
            MetalAccrualTradeProduct product = null;
            if (ViewModel != null)
            {
                product = ViewModel.GetMetalAccrualProductFromID(productId);
            }
            if (product == null)
            {
                CTSMessageBox.Show("您选择的产品暂时无法交易，请稍后重试或切换地区后重试。");
            }
        }

        #endregion

        private void MetalAccrualControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is the rendered size, so the saved ratio is the one the user last
            // dragged to.
            double upperRowHeightTemp = gridAll.RowDefinitions[0].ActualHeight;
            double lowerRowHeightTemp = gridAll.RowDefinitions[1].ActualHeight;
            // A row with zero height (for example, one that was never laid out) skips saving and
            // keeps the previous value.
            if (upperRowHeightTemp != 0 && lowerRowHeightTemp != 0)
            {
                // Flooring the upper share and deriving the lower from 100 keeps the pair summing
                // to 100: rows of 300 and 500 give 300/800 = 37.5, floored to 37, so "37|63" is
                // stored.
                double upperPersentTemp = Math.Floor((upperRowHeightTemp / (upperRowHeightTemp + lowerRowHeightTemp)) * 100);
                double lowerPersentTemp = 100 - upperPersentTemp;
                ViewModel.QuotaZoneHeight = upperPersentTemp.ToString() + "|" + lowerPersentTemp.ToString();
            }
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            CommonViewModel.TransQuickTradeEvent -= new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
            ViewModel = null;
            if (m_transShellModuleService != null)
            {
                m_transShellModuleService = null;
            }
        }

        private void MetalAccrualControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as MetalAccrualViewModel;
            rbPicModeChange.ToolTip = "切换为图块模式";
            rbListModeChange.ToolTip = "切换为列表模式";
            // The quick-trade handler checks this service for null, so until it is set here quick
            // trades skip the small-window branch.
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // The handlers are attached before IsChecked is set so that the initial selection runs
            // the matching handler and builds the layout; setting IsChecked to true on a button
            // that is already checked raises no Checked event.
            rbListModeChange.Checked += rbListModeChange_Checked;
            rbPicModeChange.Checked += rbPicModeChange_Checked;
            if (ViewModel.PriceMode == "0")
            {
                rbListModeChange.IsChecked = true;
            }
            else
            {
                rbPicModeChange.IsChecked = true;
            }

            // Restored only for MetalAccrual and only when the value contains '|'. A half that
            // fails to parse falls back to the XAML default of 42 or 58. Both become star weights,
            // so "41|59" keeps the same ratio at any window size; parts after the second are
            // ignored.
            if (ViewModel.CurrentProduct == Products.MetalAccrual && !string.IsNullOrEmpty(UserDataUtility.GetUserDataConfig(UserDataUtility.MetalAccrualQuotaZoneHeightKey)))
            {
                string quotaZoneHeight = UserDataUtility.GetUserDataConfig(UserDataUtility.MetalAccrualQuotaZoneHeightKey);
                if (quotaZoneHeight.IndexOf('|') > -1)
                {
                    string[] quotaZoneHeights = quotaZoneHeight.Split('|');
                    double upperRowHeightTemp;
                    if (!double.TryParse(quotaZoneHeights[0], out upperRowHeightTemp))
                    {
                        upperRowHeightTemp = 42;
                    }
                    double lowerRowHeightTemp;
                    if (!double.TryParse(quotaZoneHeights[1], out lowerRowHeightTemp))
                    {
                        lowerRowHeightTemp = 58;
                    }

                    gridAll.RowDefinitions[0].Height = new GridLength(upperRowHeightTemp, GridUnitType.Star);
                    gridAll.RowDefinitions[1].Height = new GridLength(lowerRowHeightTemp, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Mirrors PriceMode onto the radio buttons, with "0" checking list and any other value
        /// checking tiles; checking a button runs its Checked handler, which writes PriceMode again
        /// and rebuilds the layout.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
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

        /// <summary>
        /// Switching to list mode also copies the current TradeType and AccrualType into the
        /// trade-region properties, which tile mode leaves untouched.
        /// </summary>
        private void rbListModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "0";
            ChangePicMode(0);
            if (ViewModel != null)
            {
                ViewModel.TradeRegionTradeType = ViewModel.TradeType;
                ViewModel.TradeRegionAccrualType = ViewModel.AccrualType;
            }
        }

        private void rbPicModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "1";
            ChangePicMode(1);
        }

        /// <summary>
        /// 切换图块模式 or 列表模式
        /// </summary>
        /// <param name="picMode"></param>
        private void ChangePicMode(int picMode)
        {
            // Values 0 and default build the list layout with a new TradeControl, so every switch
            // to list mode replaces the previous one; 1 empties the scroll viewer. Hidden, unlike
            // Collapsed, keeps each part's layout space.
            switch (picMode)
            {
                case 0:
                    listQuoteControl.Visibility = System.Windows.Visibility.Visible;
                    picQuoteControl.Visibility = System.Windows.Visibility.Hidden;
                    gridBottomRight.Visibility = System.Windows.Visibility.Visible;
                    m_TradeControl = new TradeControl();
                    scrollviewrTrade.Content = m_TradeControl;
                    break;
                case 1:
                    listQuoteControl.Visibility = System.Windows.Visibility.Hidden;
                    picQuoteControl.Visibility = System.Windows.Visibility.Visible;
                    gridBottomRight.Visibility = System.Windows.Visibility.Hidden;
                    m_TradeControl = null;
                    scrollviewrTrade.Content = m_TradeControl;
                    break;
                default:
                    listQuoteControl.Visibility = System.Windows.Visibility.Visible;
                    picQuoteControl.Visibility = System.Windows.Visibility.Hidden;
                    gridBottomRight.Visibility = System.Windows.Visibility.Visible;
                    m_TradeControl = new TradeControl();
                    scrollviewrTrade.Content = m_TradeControl;
                    break;
            }
        }

        #region 小窗模式
        /// <summary>
        /// 小窗口
        /// </summary>
        private CTSSmallWindow m_SmallWindow;

        /// <summary>
        /// 投资者购金平台模块
        /// </summary>
        private IModuleService m_transShellModuleService;

        /// <summary>
        /// 小窗模式
        /// </summary>
        private void btn_SmallWindow_Click(object sender, RoutedEventArgs e)
        {
            // If the user cancels the prompt, the button is made non-focusable again; on OK the
            // input is cleared before the small window opens.
            btn_SmallWindow.Focusable = true;
            if (!ViewModel.isTradeInputAllEmpty())
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("提示", "小窗置顶后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    ViewModel.ClearTradeInput();
                    ShowSmallWindow(false, string.Empty);
                }
                else
                {
                    btn_SmallWindow.Focusable = false;
                }
            }
            else
            {
                ShowSmallWindow(false, string.Empty);
            }
        }

        /// <summary>
        /// 显示小窗口
        /// </summary>
        private void ShowSmallWindow(bool isQuickTrade, string productId)
        {
            // A window already held by the shell service is reused, and RemoveAllHandler strips
            // its old handlers so the three subscriptions below do not pile up across openings.
            m_SmallWindow = (CTSSmallWindow)m_transShellModuleService.GetSmallWindow();
            if (m_SmallWindow == null)
            {
                m_SmallWindow = new CTSSmallWindow();
            }
            else
            {
                m_SmallWindow.RemoveAllHandler();
            }
            // The small window shares the page's view model, so its trade and quote content bind
            // to the same state as the main page.
            m_SmallWindow.DataContext = ViewModel;
            m_SmallWindow.CloseEvent += new CTSSmallWindow.CloseHandler(() =>
                {
                    CloseSmallWindow();
                });

            if (ViewModel.PriceMode == "0")
            {
                ChangeSmallWindowMode(0);
            }
            else
            {
                ChangeSmallWindowMode(1);
            }

            // Toggles between list and tile after the user confirms discarding any input. Going
            // from tiles to list clears isSmallModeResetProduct; the accrual trade control's Reset
            // calls ResetProduct only while that flag is true and sets it back to true afterwards.
            m_SmallWindow.ChangeModeEvent += new CTSSmallWindow.ChangeModeHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    CTSMessageBoxResult result = CTSMessageBox.Show("提示", "切换报价模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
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
                    ViewModel.isSmallModeResetProduct = false; // 切换大小窗模式不需要清空产品ID
                    ChangeSmallWindowMode(0);
                }
            });
            // Restores the main window after the same confirmation: it shows the shell, closes the
            // small window, sets TradeType to true and re-checks the radio button for the current
            // mode, which rebuilds the main layout only if that button was not already checked. It
            // then brings the main window to the front through its native handle.
            m_SmallWindow.MaxEvent += new CTSSmallWindow.MaxHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    CTSMessageBoxResult result = CTSMessageBox.Show("提示", "还原大窗模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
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
                ViewModel.TradeType = true;
                if (ViewModel.PriceMode == "0")
                {
                    rbListModeChange.IsChecked = true;
                }
                else
                {
                    rbPicModeChange.IsChecked = true;
                }
                m_transShellModuleService.GetMainWindow().WindowState = WindowState.Normal;
                CommonHelper.HandleRunningInstance(new WindowInteropHelper(m_transShellModuleService.GetMainWindow()).Handle);
            });
            // Hides the shell window and sets the small-window flag; CloseSmallWindow clears the
            // flag again.
            m_transShellModuleService.ShellWindowVisiblity(Visibility.Hidden); // 最小化大窗口
            ViewModel.isSmallWindowMode = true; // 设置小窗口标志
            // A new window is opened with Show, while a reused one is brought back through
            // ShowOverlay(false).
            if (m_transShellModuleService.GetSmallWindow() == null)
            {
                ((Window)m_SmallWindow).Show(); // 显示交易小窗口
            }
            else
            {
                m_SmallWindow.ShowOverlay(false);
            }
            // Stores the window in the shell service so the next call reuses it.
            m_transShellModuleService.SetSmallWindow(m_SmallWindow);

        }

        /// <summary>
        /// 改变小窗口模式
        /// </summary>
        /// <param name="picMode"></param>
        private void ChangeSmallWindowMode(int picMode)
        {
            // List mode puts a fresh TradeControl in the list presenter and empties the tile
            // presenter. Tile mode shows one tile for the selected product's quote, or the full
            // tile control when no product ID is selected.
            switch (picMode)
            {
                case 0:
                    TradeControl tradeControl = new TradeControl();
                    m_SmallWindow.ContentListPresenter.Content = tradeControl;
                    m_SmallWindow.ContentListVisibility = Visibility.Visible;
                    m_SmallWindow.ContentPicVisibility = Visibility.Hidden;
                    m_SmallWindow.ContentPicPresenter.Content = null;
                    ViewModel.PriceMode = "0";
                    break;
                case 1:
                    if (ViewModel.Trade_SelectedProduct != null && ViewModel.Trade_SelectedProduct.productID != null)
                    {
                        Quote quote = ViewModel.GetMetalAccrualQuoteByID(ViewModel.Trade_SelectedProduct.productID);
                        if (quote != null)
                        {
                            PicQuoteControl_Item item = new PicQuoteControl_Item(quote);
                            m_SmallWindow.ContentPicPresenter.Content = item;
                        }
                        else
                        {
                            // The early return leaves the presenters, PriceMode and SmallPriceMode
                            // as they were, so the window stays in its previous mode.
                            CTSMessageBox.Show(MetalAccrualTipMessages.SmallWindowChange_Error);
                            return;
                        }
                    }
                    else
                    {// 小窗口没有选中产品
                        PicQuoteControl picQuoteControl = new PicQuoteControl();
                        m_SmallWindow.ContentPicPresenter.Content = picQuoteControl;
                    }
                    m_SmallWindow.ContentListVisibility = Visibility.Hidden;
                    m_SmallWindow.ContentPicVisibility = Visibility.Visible;
                    m_SmallWindow.ContentListPresenter.Content = null;
                    ViewModel.PriceMode = "1";
                    break;
                default:
                    TradeControl tradeControlDefault = new TradeControl();
                    m_SmallWindow.ContentListPresenter.Content = tradeControlDefault;
                    m_SmallWindow.ContentListVisibility = Visibility.Visible;
                    m_SmallWindow.ContentPicVisibility = Visibility.Hidden;
                    m_SmallWindow.ContentPicPresenter.Content = null;
                    ViewModel.PriceMode = "0";
                    break;
            }

            // 判断小窗口为切换为列表模式还是图块模式
            m_SmallWindow.SmallPriceMode = ViewModel.PriceMode;
        }

        /// <summary>
        /// 关闭小窗口
        /// </summary>
        private void CloseSmallWindow()
        {
            // DataContext and both presenters are cleared before Close, which detaches the content
            // controls from the shared view model.
            m_SmallWindow.DataContext = null;
            m_SmallWindow.ContentListPresenter.Content = null;
            m_SmallWindow.ContentPicPresenter.Content = null;
            ((Window)m_SmallWindow).Close();
            ViewModel.isSmallWindowMode = false;
        }
        #endregion
    }
}
