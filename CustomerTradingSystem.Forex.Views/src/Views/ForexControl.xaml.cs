/*
 * Drives the forex quote view, which switches between a list layout with a trade panel and a tile
 * layout, filters quotes by currency-pair category, and can move trading into a separate small
 * window. On load it takes the view model from the DataContext, wires the radio buttons and
 * restores the saved mode, category and split-row proportions. On unload it saves the split as a
 * "top|bottom" percentage string and detaches. A static quick-trade event from CommonViewModel
 * passes a product to the view model and opens the small window when the shell is collapsed. The
 * shell module service links to the main window and keeps the small-window instance, and both
 * windows share one view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.Forex.Views.Views
{
    public partial class ForexControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Taken from the DataContext in Loaded and set to null in Unloaded; some handlers check it
        /// for null first and others use it directly.
        /// </summary>
        private ForexViewModel ViewModel;
        /// <summary>
        /// Trade panel shown in scrollviewrTrade while the big window is in list mode; it is null
        /// in tile mode.
        /// </summary>
        private TradeControl m_TradeControl;
        /// <summary>
        /// Small window currently in use, either the instance the shell service already holds or a
        /// new one, and reused across showings.
        /// </summary>
        private CTSSmallWindow m_SmallWindow;
        /// <summary>
        /// Looked up in Loaded; used to hide or show the main shell, reach the main window and
        /// store the small window between showings.
        /// </summary>
        private IModuleService m_transShellModuleService;
        #endregion
        public ForexControl()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ForexControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ForexControl_Unloaded);
            // TransQuickTradeEvent is reached through the class name, so it is static and the
            // subscription is process-wide; Unloaded removes it again.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
        }

        #region Event
        /// <summary>
        /// 外盘一键交易事件
        /// </summary>
        /// <param name="productId"></param>
        private void CommonViewModel_TransQuickTradeEvent(string productId, bool isOpened, bool orientation, string priceShow)
        {
            #region 收起到小窗
            // This branch runs only while the shell window is collapsed, which is the state
            // ShowSmallWindow leaves behind, so the small window is rebuilt for the quick-trade
            // product.
            if (m_transShellModuleService != null && m_transShellModuleService.getWindowVisiblity() == Visibility.Collapsed)
            {
                // In tile mode the product is handed to the view model before the small window is
                // rebuilt; an empty productId skips this call.
                if (ViewModel != null && !string.Empty.Equals(productId) && this.ViewModel.PriceMode == "1")
                {
                    this.ViewModel.QuickTradeInfo(productId, orientation);
                }
                ShowSmallWindow(true, productId);
            }
            #endregion
            #region 显示大窗
            // In list mode the product is set after any rebuild; in tile mode with a visible shell
            // no product is set here.
            if (ViewModel != null && !string.Empty.Equals(productId) && ViewModel.PriceMode == "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation);
            }
            #endregion

            // The done flag and closing the loading overlay happen whichever branch ran above.
            GlobalValues.isQuickTransDone = true;
            // 一键交易页面加载完关闭等待框
            IModuleService tradeModuleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            tradeModuleService.ShowLoading(false);

            // Linear search of the tradable list by procode; if ViewModel or the list is null,
            // talbe stays null and the "cannot trade" message is shown.
            ForexTradeProduct talbe = null;
            if (ViewModel != null && ForexValues.ForexTradeProducts != null)
            {
                foreach (ForexTradeProduct product in ForexValues.ForexTradeProducts)
                {
                    if (product.procode == productId)
                    {
                        talbe = product;
                        break;
                    }
                }
            }
            if (talbe == null)
            {
                CTSMessageBox.Show("您选择的产品暂时无法交易，请稍后重试或切换地区后重试。");
            }
        }

        /// <summary>
        /// 外盘-Unloaded事件
        /// </summary>
        private void ForexControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // 报价表格被拖拽的比例 Row[0]切换产品后为0
            double topHeight = gridAll.RowDefinitions[0].ActualHeight;
            // The current split of the two rows is saved as whole percentages, e.g. top 300 and
            // bottom 500 give Floor(300/800*100) = 37 and 63, stored as "37|63".
            double bottomHeight = gridAll.RowDefinitions[1].ActualHeight;
            // A zero row height means the split is not real (row 0 becomes 0 after switching
            // product), so the previously saved ratio is kept.
            if (topHeight != 0 && bottomHeight != 0)
            {
                double topRatio = Math.Floor(topHeight / (topHeight + bottomHeight) * 100);
                double bottomRatio = 100 - topRatio;
                ViewModel.QuotaZoneHeight = topRatio.ToString() + "|" + bottomRatio.ToString();
            }
            // Removing with a new delegate works because delegate equality compares target and
            // method, so the handler added in the constructor is the one removed.
            CommonViewModel.TransQuickTradeEvent -= new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);
            this.ViewModel = null;
            if (m_transShellModuleService != null)
            {
                m_transShellModuleService = null;
            }

        }

        /// <summary>
        /// 外盘-Loaded事件
        /// </summary>
        private void ForexControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null if the DataContext is not a ForexViewModel.
            this.ViewModel = this.DataContext as ForexViewModel;           
            this.rbPicModeChange.ToolTip = "切换为图块模式";
            this.rbListModeChange.ToolTip = "切换为列表模式";
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // 订阅列表、图块模式切换的事件
            this.rbListModeChange.Checked += new RoutedEventHandler(rbListModeChange_Checked);           
            // The Checked handlers are attached before IsChecked is set below, so the initial
            // selection runs ChangePicMode and the PriceType handlers; Checked fires only when the
            // value actually changes.
            this.rbPicModeChange.Checked += new RoutedEventHandler(rbPicModeChange_Checked);
            this.rbBaseCurrPair.Checked += new RoutedEventHandler(rbBaseCurrPair_Checked);
            this.rbCrossCurrPair.Checked += new RoutedEventHandler(rbCrossCurrPair_Checked);
            this.rbAllCurrPair.Checked += new RoutedEventHandler(rbAllCurrPair_Checked);
            this.rbSelfDefineCurrPair.Checked += new RoutedEventHandler(rbSelfDefineCurrPair_Checked);

            // 根据配置设定列表或图块模式
            if (ViewModel.PriceMode == "0")
            {
                this.rbListModeChange.IsChecked = true;    
            }
            else
            {
                this.rbPicModeChange.IsChecked = true;
            }

            // 根据配置设定报价品种
            if (ViewModel.PriceType == "0")
            {
                // PriceType values other than "0", "1" and "2" leave every category radio
                // unchecked here.
                this.rbBaseCurrPair.IsChecked = true;
            }
            else if (ViewModel.PriceType == "1")
            {
                this.rbCrossCurrPair.IsChecked = true;
            }
            else if (ViewModel.PriceType == "2")
            {
                this.rbAllCurrPair.IsChecked = true;
            }

            // The saved split is restored only when the current product is forex and a value is
            // stored.
            if (ViewModel.CurrentProduct == Products.Forex && !string.IsNullOrEmpty(UserDataUtility.GetUserDataConfig(UserDataUtility.ForexQuotaZoneHeightKey)))
            {
                string dataConfig = UserDataUtility.GetUserDataConfig(UserDataUtility.ForexQuotaZoneHeightKey);
                // A value like "37|63" becomes star rows 37* and 63*, keeping the saved
                // proportion; a half that fails to parse falls back to 40 or 60.
                if (dataConfig.IndexOf('|') > -1)
                {
                    string[] arr = dataConfig.Split('|');
                    double topHeight;
                    if (!double.TryParse(arr[0], out topHeight))
                    {
                        topHeight = 40;
                    }
                    double bottomHeight;
                    if (!double.TryParse(arr[1], out bottomHeight))
                    {
                        bottomHeight = 60;
                    }
                    // 行1为报价表格（拖拽）
                    this.gridAll.RowDefinitions[0].Height = new GridLength(topHeight, GridUnitType.Star);
                    // 行2为下侧（底部）
                    this.gridAll.RowDefinitions[1].Height = new GridLength(bottomHeight, GridUnitType.Star);
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            #region 报价模式改变
            if (e.PropertyName == "PriceMode")
            {
                if (ViewModel.PriceMode == "0"
                    && this.rbPicModeChange.IsChecked == true)
                {
                    this.rbPicModeChange.IsChecked = false;
                    this.rbListModeChange.IsChecked = true;
                }
                else
                {
                    this.rbPicModeChange.IsChecked = true;
                    this.rbListModeChange.IsChecked =false;
                }
            }
            #endregion
            #region 报价品种改变
            if (e.PropertyName == "PriceType")
            {
                if (ViewModel.PriceType == "0")
                {
                    this.rbBaseCurrPair.IsChecked = false;
                    this.rbCrossCurrPair.IsChecked = true;
                    this.rbAllCurrPair.IsChecked = true;
                }
                else if (ViewModel.PriceType == "1")
                {
                    this.rbBaseCurrPair.IsChecked = true;
                    this.rbAllCurrPair.IsChecked = true;
                    this.rbCrossCurrPair.IsChecked = false;
                }
                else if (ViewModel.PriceType == "2")
                {
                    this.rbBaseCurrPair.IsChecked = true;
                    this.rbAllCurrPair.IsChecked = false;
                    this.rbCrossCurrPair.IsChecked = true;
                }
            }
            #endregion
        }

        /// <summary>
        /// 列表模式
        /// </summary>
        private void rbListModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "0";
            // 切换报价模式
            ChangePicMode(0);

            // 一键交易时，小窗切换到列表模式；P6测试-问题013
            if (ViewModel != null)
            {
                // Copies the current trade type into the trade region so the small window also
                // follows list mode during quick trade.
                ViewModel.TradeRegionTradeType = ViewModel.TradeType;
            }
        }

        /// <summary>
        /// 图块模式
        /// </summary>
        private void rbPicModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.PriceMode = "1";
            // 切换报价模式
            ChangePicMode(1);
        }

        /// <summary>
        /// 切换大窗报价模式
        /// </summary>
        /// <param name="picMode"></param>
        private void ChangePicMode(int picMode)
        {
            // List mode builds a fresh TradeControl each time, so any earlier trade panel and its
            // state are dropped; any value other than 0 and 1 behaves as list mode.
            switch (picMode)
            {
                case 0:
                    // 切换成列表模式
                    this.listQuoteControl.Visibility = Visibility.Visible;
                    this.picQuoteControl.Visibility = Visibility.Collapsed;
                    this.gridBottomRight.Visibility = Visibility.Visible;
                    m_TradeControl = new TradeControl();
                    scrollviewrTrade.Content = m_TradeControl;
                    break;
                case 1:
                    // 切换为图块模式
                    this.listQuoteControl.Visibility = Visibility.Collapsed;
                    this.picQuoteControl.Visibility = Visibility.Visible;
                    this.gridBottomRight.Visibility = Visibility.Collapsed;
                    // Tile mode has no trade panel, so the control is released and the scroll
                    // viewer is emptied.
                    m_TradeControl = null;
                    scrollviewrTrade.Content = null;
                    break;
                default:
                    this.listQuoteControl.Visibility = Visibility.Visible;
                    this.picQuoteControl.Visibility = Visibility.Collapsed;
                    this.gridBottomRight.Visibility = Visibility.Visible;
                    m_TradeControl = new TradeControl();
                    scrollviewrTrade.Content = m_TradeControl;
                    break;
            }
        }
        #endregion

        #region 小窗
        /// <summary>
        /// 收起小窗
        /// </summary>
        private void btn_SmallWindow_Click(object sender, RoutedEventArgs e)
        {
            // Focusable is turned back on for the click, and turned off again only when the user
            // cancels.
            this.btn_SmallWindow.Focusable = true;
            #region 交易输入为空（交易类型一定是开仓的）
            // Entered trade data is lost when the window collapses, so the user must confirm, and
            // the input is cleared before the small window opens.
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
                    // 焦点之前在收起小窗按钮上，不执行
                    btn_SmallWindow.Focusable = false;
                }
            }
            else
            {
                ShowSmallWindow(false, string.Empty);
            }
            #endregion
        }
        /// <summary>
        /// 显示小窗（isQuickTrade：是否一键交易；productId：一键交易的产品Id）
        /// </summary>
        private void ShowSmallWindow(bool isQuickTrade, string productId)
        {
            // The shell service keeps one small window, which is reused if present; otherwise a
            // new one is created.
            m_SmallWindow = (CTSSmallWindow)m_transShellModuleService.GetSmallWindow();
            if (m_SmallWindow == null)
            {
                m_SmallWindow = new CTSSmallWindow();
            }
            else
            {
                // On reuse, RemoveAllHandler is called before the Close, ChangeMode and Max
                // handlers below are attached again.
                m_SmallWindow.RemoveAllHandler();
            }
            // The small window binds to the same view model as the big window, so trade input and
            // mode are shared.
            m_SmallWindow.DataContext = ViewModel;
            // 关闭事件
            m_SmallWindow.CloseEvent += new CTSSmallWindow.CloseHandler(() =>
            {
                // 调用关闭待窗口后执行的逻辑（资产展开，收起流水记录，切换列表模式，大窗显示）
                CloseSmallWindow();
            });
            // 切换报价模式绑定事件
            if (ViewModel.PriceMode == "0")
            {
                // The small window starts in the same quote mode as the big window.
                ChangeSmallWindowMode(0);
            }
            else
            {
                ChangeSmallWindowMode(1);
            }
            // Toggles the small window between list and tile mode; if the user cancels the
            // confirmation, the mode stays unchanged.
            m_SmallWindow.ChangeModeEvent += new CTSSmallWindow.ChangeModeHandler(() =>
            {
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    // 切换报价模式后清空用户输入信息
                    CTSMessageBoxResult result = CTSMessageBox.Show("提示", "切换报价模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
                    {
                        // 切换报价模式前，清空用户输入信息
                        ViewModel.ClearTradeInput();
                    }
                    else
                    {
                        return;
                    }
                }
                // PriceMode "0" (list) switches to tile, and anything else switches to list.
                if (ViewModel.PriceMode == "0")
                {
                    ChangeSmallWindowMode(1);
                }
                else
                {
                    // 图块税置空合约，切换列表模式时需要重新设定合约
                    ViewModel.isSmallModeResetProduct = false;
                    ChangeSmallWindowMode(0);
                }
            });
            // 还原大窗绑定事件
            m_SmallWindow.MaxEvent += new CTSSmallWindow.MaxHandler(() =>
            {
                // Restores the big window after the same confirm-and-clear step used for the mode
                // switch.
                if (!ViewModel.isTradeInputAllEmpty())
                {
                    // 还原大窗后清空用户输入信息
                    CTSMessageBoxResult result = CTSMessageBox.Show("提示", "还原大窗模式后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                    if (result == CTSMessageBoxResult.OK)
                    {
                        // 还原大窗前，清空用户输入信息
                        ViewModel.ClearTradeInput();
                    }
                    else
                    {
                        return;
                    }
                }

                // 调用窗口资产展开的方法
                m_transShellModuleService.ShellWindowVisiblity(Visibility.Visible);

                // 关闭小窗
                CloseSmallWindow();
                // 还原大窗时，交易类型转换为“开仓”
                ViewModel.TradeType = true;
                // Checking the matching radio runs ChangePicMode in the big window only if that
                // radio was not already checked.
                if (ViewModel.PriceMode == "0")
                {
                    rbListModeChange.IsChecked = true;
                }
                else
                {
                    rbPicModeChange.IsChecked = true;
                }
                // The main window is set back to Normal, and its native handle is passed to
                // HandleRunningInstance.
                m_transShellModuleService.GetMainWindow().WindowState = System.Windows.WindowState.Normal;
                CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(m_transShellModuleService.GetMainWindow()).Handle);
            });
            // The flag is set before the window is shown; CloseSmallWindow clears it again.
            ViewModel.isSmallWindowMode = true;
            // A window not yet held by the service is shown with Show; one the service already
            // holds is brought back with ShowOverlay(false).
            if (m_transShellModuleService.GetSmallWindow() == null)
            {
                m_SmallWindow.Show();
            }
            else
            {
                m_SmallWindow.ShowOverlay(false);
            }

            // Storing the window lets the next ShowSmallWindow reuse it instead of creating
            // another.
            m_transShellModuleService.SetSmallWindow((object)m_SmallWindow);
            // 调用窗口资产收起的方法（隐藏外盘界面）
            m_transShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
        }

        /// <summary>
        /// 切换小窗报价模式
        /// </summary>
        /// <param name="picMode"></param>
        private void ChangeSmallWindowMode(int picMode)
        {
            switch (picMode)
            {
                case 0:
                    // List mode in the small window gets a fresh TradeControl and its tile content
                    // is cleared.
                    TradeControl tradeControl = new TradeControl();
                    m_SmallWindow.ContentListPresenter.Content = tradeControl;
                    m_SmallWindow.ContentListVisibility = Visibility.Visible;
                    m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                    m_SmallWindow.ContentPicPresenter.Content = null;
                    ViewModel.PriceMode = "0";
                    break;
                case 1:
                    // With both currencies of a pair selected, tile mode shows a single tile for
                    // that quote; otherwise it shows the full tile board.
                    if (ViewModel.Trade_SelectedBuyCurr != null && ViewModel.Trade_SelectedSellCurr != null)
                    {
                        // 查找相应的产品
                        Quote seletedQuote = ViewModel.GetForexQuoteByID(ViewModel.Trade_SelectedBuyCurr, ViewModel.Trade_SelectedSellCurr);
                        if (seletedQuote != null && ViewModel.SelectedPreferLevel != null)
                        {
                            // When a preference level is selected, the quote's buy and sell rates
                            // are overwritten with the rates for that level.
                            seletedQuote.buyRate = seletedQuote.GetBuyRate(ViewModel.SelectedPreferLevel.level);
                            seletedQuote.sellRate = seletedQuote.GetSellRate(ViewModel.SelectedPreferLevel.level);
                        }
                        if (seletedQuote != null)
                        {
                            PicQuoteControl_Item tradeControl_1 = new PicQuoteControl_Item(seletedQuote);//全新构建
                            m_SmallWindow.ContentPicPresenter.Content = tradeControl_1;
                        }
                        else
                        {
                            // The early return skips the PriceMode and SmallPriceMode updates, so
                            // the small window keeps its previous content and mode.
                            CTSMessageBox.Show(ForexTipMessages.SmallWindowChange_Error);
                            return;
                        }
                    }
                    else
                    {
                        PicQuoteControl tradeControl_1 = new PicQuoteControl();
                        m_SmallWindow.ContentPicPresenter.Content = tradeControl_1;
                    }
                    
                    m_SmallWindow.ContentListVisibility = Visibility.Collapsed;
                    m_SmallWindow.ContentPicVisibility = Visibility.Visible;
                    m_SmallWindow.ContentListPresenter.Content = null;                    
                    ViewModel.PriceMode = "1";
                    break;
                default:
                    TradeControl tradeControl1 = new TradeControl();
                    m_SmallWindow.ContentListPresenter.Content = tradeControl1;
                    m_SmallWindow.ContentListVisibility = Visibility.Visible;
                    m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                    m_SmallWindow.ContentPicPresenter.Content = null;
                    ViewModel.PriceMode = "0";
                    break;
            }

            // The small window's own mode mirrors the view model after each successful switch.
            m_SmallWindow.SmallPriceMode = ViewModel.PriceMode;
        }

        /// <summary>
        /// 执行在关闭小窗之后的逻辑（资产展开，切换列表模式，大窗显示报价表格）
        /// </summary>
        private void CloseSmallWindow()
        {
            // The DataContext and both presenters are cleared before Close, so the closed window
            // no longer binds to the shared view model or holds the trade controls.
            m_SmallWindow.DataContext = null;
            m_SmallWindow.ContentListPresenter.Content = null;
            m_SmallWindow.ContentPicPresenter.Content = null;
            m_SmallWindow.Close();
            ViewModel.isSmallWindowMode = false;
        }

        #endregion

        #region 报价品种
        private void rbBaseCurrPair_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // PriceType is assigned only when it changes; this radio maps to "0", cross pairs
                // to "1", all pairs to "2" and self-defined pairs to "3".
                if (ViewModel.PriceType != "0")
                {
                    ViewModel.PriceType = "0";
                }
                // Leaving edit mode hides the row checkboxes, shows the edit link and hides the
                // Store button.
                ViewModel.HideCheckBoxInGridRow();
                // 编辑此币种
                this.tbSelfDefineEdit.Visibility = Visibility.Visible;
                this.btStore.Visibility = Visibility.Collapsed;
            }
        }
        private void rbCrossCurrPair_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.PriceType != "1")
                {
                    ViewModel.PriceType = "1";
                }
                ViewModel.HideCheckBoxInGridRow();
                // 编辑此币种
                this.tbSelfDefineEdit.Visibility = Visibility.Visible;
                this.btStore.Visibility = Visibility.Collapsed;
            }
        }

        private void rbAllCurrPair_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.PriceType != "2")
                {
                    ViewModel.PriceType = "2";
                }
                ViewModel.HideCheckBoxInGridRow();
                // 编辑此币种
                this.tbSelfDefineEdit.Visibility = Visibility.Visible;
                this.btStore.Visibility = Visibility.Collapsed;
            }
        }

        private void rbSelfDefineCurrPair_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.PriceType != "3")
                {
                    ViewModel.PriceType = "3";
                }
                ViewModel.HideCheckBoxInGridRow();
                // 编辑此币种
                this.tbSelfDefineEdit.Visibility = Visibility.Visible;
                this.btStore.Visibility = Visibility.Collapsed;
            }
        }
        

        /// <summary>
        /// PriceType "4" is the editing state for self-defined pairs, where each grid row shows a
        /// checkbox.
        /// </summary>
        private void hlSelfDefineEdit_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.PriceType != "4")
                {
                    ViewModel.PriceType = "4";
                }
                ViewModel.ShowCheckBoxInGridRow();

                // 点击自定义
                this.rbBaseCurrPair.IsChecked = false;
                this.rbCrossCurrPair.IsChecked = false;
                this.rbAllCurrPair.IsChecked = false;
                // All four category radios are unchecked, so Store can later check the
                // self-defined radio and fire its Checked handler.
                this.rbSelfDefineCurrPair.IsChecked = false;

                // 编辑此币种
                this.tbSelfDefineEdit.Visibility = Visibility.Collapsed;
                this.btStore.Visibility = Visibility.Visible;
                // 切换到列表模式
                rbListModeChange.IsChecked = true;
                // 此处不要删除，防止扔给其他方法，该事件终结在此
                e.Handled = true;
            }
        }
        /// <summary>
        /// Ends edit mode and saves the pairs ticked in the list.
        /// </summary>
        private void btStore_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                this.tbSelfDefineEdit.Visibility = Visibility.Visible;
                this.btStore.Visibility = Visibility.Collapsed;
                // 执行自定义保存的逻辑(将保存的数据为空)
                listQuoteControl.processSelfDefine();
                string selfDefineCurrPairs = string.Empty;
                // Only in edit mode ("4") are the ticked quotes joined with "###", e.g. pairs A, B
                // and C give "A###B###C"; with none ticked the saved value is the empty string.
                if (ViewModel.PriceType == "4")
                {
                    foreach (Quote quote in ViewModel.AllQuotes)
                    {
                        if (quote.IsSelfDefine)
                        {
                            if (string.IsNullOrEmpty(selfDefineCurrPairs))
                            {
                                selfDefineCurrPairs = quote.CurrPairId;
                            }
                            else
                            {
                                selfDefineCurrPairs = selfDefineCurrPairs + "###" + quote.CurrPairId;
                            }
                        }
                    }
                    // 记录改变之后的自定义产品
                    if (ViewModel != null)
                    {
                        ViewModel.SelfDefineCurrPairs = selfDefineCurrPairs;                      
                    }
                }
                
                // Checking the self-defined radio, which the edit click left unchecked, runs its
                // handler and sets PriceType to "3" with the checkboxes hidden.
                rbSelfDefineCurrPair.IsChecked = true;
                // 此处不要删除，防止扔给其他方法，该事件终结在此
                e.Handled = true;
            }
        }             
        #endregion
    }
}
