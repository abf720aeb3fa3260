/*
 * Hosts the futures-gold quote and trading view, switching between a list mode (PriceMode "0") and
 * a picture mode (PriceMode "1"), and can move the trade panel into a detached small window. On
 * Loaded it takes the view model from DataContext and looks up the trade shell module service. It
 * then restores the saved row split and first-run mask state, and checks the radio button that
 * matches PriceMode; the Checked handlers write PriceMode back and rebuild the bottom panels.
 * Quick-trade events from CommonViewModel fill trade input, may open the small window when the
 * shell is hidden, and report products that cannot be found. On Unloaded the row split is saved as
 * percentages and subscriptions and references are dropped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    public partial class FuturesGoldControl : UserControl
    {
        /// <summary>
        /// Taken from DataContext in Loaded and set to null in Unloaded, so handlers that run
        /// outside that span can see null.
        /// </summary>
        private FuturesGoldViewModel ViewModel;
        /// <summary>
        /// Trade panel for list mode; it is null in picture mode, which MaskShowNum checks before
        /// calling back into it.
        /// </summary>
        private TradeControl m_TradeControl;
        private BidAskControl m_BidAskControl;
        /// <summary>
        /// Small window shown by ShowSmallWindow; an instance already held by the shell service is
        /// reused rather than recreated.
        /// </summary>
        private CTSSmallWindow m_SmallWindow;
        /// <summary>
        /// First of three guide masks, selected by showNum in MaskShowNum; the setter only stores
        /// the backing field.
        /// </summary>
        public Visibility maskOneVisible
        {
            get { return m_maskOneVisible; }
            set { m_maskOneVisible = value; }
        }
        public Visibility maskTwoVisible
        {
            get { return m_maskTwoVisible; }
            set { m_maskTwoVisible = value; }      
        }
        public Visibility maskThreeVisible
        {
            get { return m_maskThreeVisible; }
            set { m_maskThreeVisible = value; }
        }
        /// <summary>
        /// Container visibility for the guide masks; it is Visible only while the first-run guide
        /// is showing.
        /// </summary>
        public Visibility maskShowVisible
        {
            get { return m_maskShowVisible; }
            set { m_maskShowVisible = value; }
        }
        /// <summary>
        /// Current guide step: 1 to 3 selects a mask, and any other value hides every mask and
        /// saves the MaskSwitch key so the guide is skipped on later loads.
        /// </summary>
        public int showNum = 1;
        /// <summary>
        /// Looked up in Loaded; used to hide or show the shell window and to hold the shared small
        /// window.
        /// </summary>
        private IModuleService m_transShellModuleService;
        private Visibility m_maskOneVisible = Visibility.Collapsed;
        private Visibility m_maskTwoVisible = Visibility.Collapsed;
        private Visibility m_maskThreeVisible = Visibility.Collapsed;
        private Visibility m_maskShowVisible = Visibility.Collapsed;
        /// <summary>
        /// Set true only when the MaskSwitch setting is empty at load; MaskShowNum shows masks only
        /// while it is true.
        /// </summary>
        private Boolean maskShow = false;
        public FuturesGoldControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FuturesGoldControl_Loaded);
            this.Unloaded += new RoutedEventHandler(FuturesGoldControl_Unloaded);
            // The static quick-trade event is joined here, before any Loaded, so the handler can
            // fire while ViewModel is still null, which it checks.
            CommonViewModel.TransQuickTradeEvent += new CommonViewModel.TransQuickTradeHandle(CommonViewModel_TransQuickTradeEvent);

        }

        /// <summary>
        /// Needs a non-empty product id and a price other than null or "0" before trade info is
        /// filled; picture mode fills it before the small window may open, list mode after.
        /// </summary>
        private void CommonViewModel_TransQuickTradeEvent(String productId, bool isOpened,Boolean orientation,String priceShow)
        {
            if (ViewModel != null && productId != string.Empty &&
                ViewModel.PriceMode == "1" &&
                priceShow!= null&&priceShow!="0")
            {
                ViewModel.QuickTradeInfo(productId, orientation, priceShow);
            }

            // When the main shell window is collapsed, the request is shown in the small window as
            // a quick trade.
            if (m_transShellModuleService != null &&
                   m_transShellModuleService.getWindowVisiblity() == Visibility.Collapsed)
            {
                ShowSmallWindow(true, productId);
            }


            if (ViewModel != null && productId != string.Empty &&
                ViewModel.PriceMode == "0" &&
                priceShow != null && priceShow != "0")
            {
                ViewModel.QuickTradeInfo(productId, orientation, priceShow);
            }

            // Marks the quick trade as done and clears the loading indicator of the quota shell
            // module, whatever the outcome above.
            GlobalValues.isQuickTransDone = true;
            IModuleService service = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            service.ShowLoading(false);

            // A null view model and an unknown product id both leave the product null, and either
            // case shows the "cannot trade now" message.
            FuturesGoldTradeProduct futuresGoldTradeProduct = null;
            if (ViewModel != null)
            {
                futuresGoldTradeProduct = ViewModel.GetFuturesGoldProductFromID(productId);
            }
            if (futuresGoldTradeProduct == null)
            {                
                CTSMessageBox.Show("您选择的产品暂时无法交易，请稍后重试或切换地区后重试。");
            }
        }

        /// <summary>
        /// Saves the row split as whole percentages. Example: heights 300 and 450 give floor(300 /
        /// 750 * 100) = 40 and 100 - 40 = 60, stored as "40|60". Nothing is saved if either row has
        /// zero height.
        /// </summary>
        private void FuturesGoldControl_Unloaded(object sender, RoutedEventArgs e)
        {
            double row1 = this.gridAll.RowDefinitions[0].ActualHeight;
            double row2 = this.gridAll.RowDefinitions[1].ActualHeight;
            if (row1 != 0 && row2 != 0)
            {
                double row1Height = Math.Floor((row1 / (row1 + row2)) * 100);
                double row2Height = 100 - row1Height;
                ViewModel.QuotaZoneHeight = row1Height.ToString() + "|" + row2Height.ToString();
            }

            // Undoes the static subscription from the constructor so the event no longer reaches
            // this control.
            CommonViewModel.TransQuickTradeEvent -= CommonViewModel_TransQuickTradeEvent;
            if (null != ViewModel)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            if (null != m_transShellModuleService)
            {
                m_transShellModuleService = null;
            }
        }

        private void FuturesGoldControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext must already be a FuturesGoldViewModel here, since later lines use
            // ViewModel without a null check.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            this.rbPicModeChange.ToolTip = "切换为图块模式";
            this.rbListModeChange.ToolTip = "切换为列表模式";

            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            // The Checked handlers are attached before IsChecked is set below, so that setting it
            // runs them and builds the panels through ChangePicMode.
            rbListModeChange.Checked += new RoutedEventHandler(rbListModeChange_Checked);
            rbPicModeChange.Checked += new RoutedEventHandler(rbPicModeChange_Checked);

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // An empty MaskSwitch value means the guide was never finished, so it starts at the
            // current showNum (1 by default).
            string maskSwitch = UserDataUtility.GetUserDataConfig("MaskSwitch");
            if (maskSwitch == string.Empty)
            {
                maskShow = true;
                maskShowVisible = Visibility.Visible;
                MaskShowNum();
            }

            // Checking a button fires its Checked handler only when IsChecked actually changes.
            if (ViewModel.PriceMode == "0")
            {
                rbListModeChange.IsChecked = true;
            }
            else
            {
                rbPicModeChange.IsChecked = true;

            }
          
            // Restores star heights from "row1|row2"; a part that fails to parse falls back to 42
            // or 58. Example: "40|60" gives 40* and 60*, "x|60" gives 42* and 60*, and only the
            // first two parts are read.
            if (!string.IsNullOrEmpty(UserDataUtility.GetUserDataConfig(UserDataUtility.FUTURESGOLDQuotaZoneHeightKey)))
            {

                string qutaZoneHeight = UserDataUtility.GetUserDataConfig(UserDataUtility.FUTURESGOLDQuotaZoneHeightKey);
                if (qutaZoneHeight.IndexOf('|') > -1)
                {
                    string[] zoneHeights = qutaZoneHeight.Split('|');
                    double row1;
                    bool row1TO = double.TryParse(zoneHeights[0], out row1);
                    if (!row1TO)
                    {
                        row1 = 42.0;
                    }
                    double row2;
                    bool row2TO = double.TryParse(zoneHeights[1], out row2);
                    if (!row2TO)
                    {
                        row2 = 58.0;
                    }
                    this.gridAll.RowDefinitions[0].Height = new GridLength(row1, GridUnitType.Star);
                    this.gridAll.RowDefinitions[1].Height = new GridLength(row2, GridUnitType.Star);

                }
            }
        }

        /// <summary>
        /// Keeps the radio buttons in step when PriceMode changes elsewhere, such as from the small
        /// window, and re-evaluates the masks when TradeWay_Flag changes.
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
            else if (e.PropertyName == "TradeWay_Flag")
            {
                MaskShowNum();
            }

        }

        /// <summary>
        /// PriceMode is written before the panels are rebuilt, so the rebuilt controls see the new
        /// mode.
        /// </summary>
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
        /// Mode 0 shows list quotes and both bottom panels with new TradeControl and BidAskControl
        /// instances; mode 1 shows picture quotes, hides the bottom-right panel and leaves the
        /// trade scroll viewer empty; any other value behaves like 0.
        /// </summary>
        private void ChangePicMode(int picMode)
        {
            switch (picMode)
            {
                case 0:
                    {
                        listQuoteControl.Visibility = Visibility.Visible;
                        picQuoteControl.Visibility = Visibility.Collapsed;
                        gridBottomRight.Visibility = Visibility.Visible;
                        gridBottomCenter.Visibility = Visibility.Visible;
                        m_TradeControl = new TradeControl(this);
                        m_BidAskControl = new BidAskControl(this);
                        this.scrollviewrTrade.Content = m_TradeControl;
                        this.scrollviewrBidAsk.Content = m_BidAskControl;
                        break;
                    }
                case 1:
                    {
                        listQuoteControl.Visibility = Visibility.Collapsed;
                        picQuoteControl.Visibility = Visibility.Visible;
                        gridBottomRight.Visibility = Visibility.Collapsed;
                        gridBottomCenter.Visibility = Visibility.Visible;
                        m_TradeControl = null;
                        m_BidAskControl = new BidAskControl(this);
                        this.scrollviewrTrade.Content = m_TradeControl;
                        this.scrollviewrBidAsk.Content = m_BidAskControl;
                        break;
                    }
                default:
                    {
                        listQuoteControl.Visibility = Visibility.Visible;
                        picQuoteControl.Visibility = Visibility.Collapsed;
                        gridBottomRight.Visibility = Visibility.Visible;
                        gridBottomCenter.Visibility = Visibility.Visible;
                        m_TradeControl = new TradeControl(this);
                        m_BidAskControl = new BidAskControl(this);
                        this.scrollviewrTrade.Content = m_TradeControl;
                        this.scrollviewrBidAsk.Content = m_BidAskControl;
                        break;
                    }
            }

        }
        /// <summary>
        /// Opening the small window discards typed trade input, so a confirmation appears first; on
        /// cancel Focusable is reset and nothing else changes.
        /// </summary>
        private void btn_SmallWindow_Click(object sender, RoutedEventArgs e)
        {
            btn_SmallWindow.Focusable = true;
            if(!ViewModel.isTradeInputAllEmpty())
            {
                   CTSMessageBoxResult dr= CTSMessageBox.Show("提示", "小窗置顶后，您所输入的信息将不再保存，是否继续？", "确定", "取消");
                if(dr == CTSMessageBoxResult.OK)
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

        /// <summary>
        /// A reused window has its handlers removed first, so the Close, ChangeMode and Max
        /// subscriptions below are not added twice. The shell is then hidden, isSmallWindowMode
        /// set, and the window stored back in the service.
        /// </summary>
        private void ShowSmallWindow(bool isQuickTrade, string productId)
        {
            m_SmallWindow = (CTSSmallWindow)m_transShellModuleService.GetSmallWindow();
            if (m_SmallWindow == null)
            {
                m_SmallWindow = new CTSSmallWindow();
            }
            else
            {
                m_SmallWindow.RemoveAllHandler();
            }
            m_SmallWindow.DataContext = ViewModel;

            m_SmallWindow.CloseEvent += new CTSSmallWindow.CloseHandler(() =>
            {
                CloseSmallWindow();
            });

            // Builds the small window content for the mode the main view is in now.
            if (ViewModel.PriceMode == "0")
            {
                ChangeSmallWindowMode(0);
            }
            else
            {
                ChangeSmallWindowMode(1);
            }


            // Toggles the small window between list and picture mode, asking first if trade input
            // would be lost; isSmallModeResetProduct is cleared before switching to list mode.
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

            // Restores the main window: confirms losing input, shows the shell, closes the small
            // window, then re-checks the radio button so the main panels are rebuilt for the
            // current PriceMode.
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
                if (ViewModel.PriceMode == "0")
                {
                    rbListModeChange.IsChecked = true;
                }
                else
                {
                    rbPicModeChange.IsChecked = true;
                }

                //恢复最小化状态
                m_transShellModuleService.GetMainWindow().WindowState = WindowState.Normal;
                // Brings the main window forward by its native handle after returning it from the
                // minimized state.
                CommonHelper.HandleRunningInstance(new System.Windows.Interop.WindowInteropHelper(m_transShellModuleService.GetMainWindow()).Handle);
            });

            m_transShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
            ViewModel.isSmallWindowMode = true;

            // The service is queried before SetSmallWindow stores the window, so null here means
            // the window was created above and needs Show; a reused window gets ShowOverlay
            // instead.
            if (null == m_transShellModuleService.GetSmallWindow())
            {
                m_SmallWindow.Show();
            }
            else
            {
                m_SmallWindow.ShowOverlay(false);
            }
            m_transShellModuleService.SetSmallWindow(m_SmallWindow);
        }
        /// <summary>
        /// Builds fresh small-window content. Mode 0 puts a new TradeControl in the list presenter;
        /// mode 1 shows one PicQuoteControl_Item when a product with a code is selected, else a
        /// full PicQuoteControl. The chosen mode is finally copied to SmallPriceMode.
        /// </summary>
        private void ChangeSmallWindowMode(int picMode)
        {
            switch (picMode)
            {
                case 0:
                    {
                        TradeControl tmp_TradeControl = new TradeControl(this);
                        m_SmallWindow.ContentListPresenter.Content = tmp_TradeControl;
                        m_SmallWindow.ContentListVisibility = Visibility.Visible;
                        m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                        m_SmallWindow.ContentPicPresenter.Content = null;
                        ViewModel.PriceMode = "0";

                        break;
                    }
                case 1:
                    {
                        if ((ViewModel.Trade_SelectedProduct != null) && (ViewModel.Trade_SelectedProduct.prodcode != null))
                        {
                            Quote product = ViewModel.GetFuturesGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                            if (product != null)
                            {
                                PicQuoteControl_Item tmp_PicQuoteControl = new PicQuoteControl_Item(product);
                                m_SmallWindow.ContentPicPresenter.Content = tmp_PicQuoteControl;
                            }
                            else
                            {
                                // Without a quote for the selected product this returns early, so
                                // PriceMode, SmallPriceMode and the presenters' visibility stay as
                                // they were.
                                CTSMessageBox.Show(FuturesGoldTipMessages.SmallWindowChange_Error);
                                return;
                            }
                        }
                        else
                        {
                            PicQuoteControl tmp_PicQuoteControl = new PicQuoteControl();
                            m_SmallWindow.ContentPicPresenter.Content = tmp_PicQuoteControl;
                        }

                        m_SmallWindow.ContentListVisibility = Visibility.Collapsed;
                        m_SmallWindow.ContentPicVisibility = Visibility.Visible;
                        m_SmallWindow.ContentListPresenter.Content = null;
                        ViewModel.PriceMode = "1";

                        break;
                    }
                default:
                    {
                        TradeControl tmp_TradeControl = new TradeControl(this);
                        m_SmallWindow.ContentListPresenter.Content = tmp_TradeControl;
                        m_SmallWindow.ContentListVisibility = Visibility.Visible;
                        m_SmallWindow.ContentPicVisibility = Visibility.Collapsed;
                        m_SmallWindow.ContentPicPresenter.Content = null;

                        ViewModel.PriceMode = "0";
                        break;
                    }
            }
            m_SmallWindow.SmallPriceMode = ViewModel.PriceMode;
        }

        /// <summary>
        /// DataContext and both presenters are cleared before Close, and isSmallWindowMode is reset
        /// afterwards.
        /// </summary>
        private void CloseSmallWindow()
        {

            m_SmallWindow.DataContext = null;
            m_SmallWindow.ContentListPresenter.Content = null;
            m_SmallWindow.ContentPicPresenter.Content = null;

            m_SmallWindow.Close();

            ViewModel.isSmallWindowMode = false;

        }

        /// <summary>
        /// Acts only in list mode. With maskShow true and TradeWay_Flag not 2, showNum picks the
        /// visible mask; for example showNum 2 shows mask two and the container. TradeWay_Flag 2 or
        /// maskShow false hides all masks without saving anything. The trade and bid/ask controls
        /// are then called back.
        /// </summary>
        public void MaskShowNum()
        {
            if (ViewModel.PriceMode == "0")
            {
                if (maskShow == true)
                {
                    if (ViewModel.TradeWay_Flag != 2)
                    {
                        if (showNum == 1)
                        {
                            maskOneVisible = Visibility.Visible;
                            maskTwoVisible = Visibility.Collapsed;
                            maskThreeVisible = Visibility.Collapsed;
                            maskShowVisible = Visibility.Visible;

                        }
                        else if(showNum == 2)
                        {
                            maskOneVisible = Visibility.Collapsed;
                            maskTwoVisible = Visibility.Visible;
                            maskThreeVisible = Visibility.Collapsed;
                            maskShowVisible = Visibility.Visible;
                        }
                        else if (showNum == 3)
                        {
                            maskOneVisible = Visibility.Collapsed;
                            maskTwoVisible = Visibility.Collapsed;
                            maskThreeVisible = Visibility.Visible;
                            maskShowVisible = Visibility.Visible;
                        }
                        else
                        {
                            maskOneVisible = Visibility.Collapsed;
                            maskTwoVisible = Visibility.Collapsed;
                            maskThreeVisible = Visibility.Collapsed;
                            maskShowVisible = Visibility.Collapsed;
                            // Saving this key makes the MaskSwitch check in Loaded find a
                            // non-empty value, so the guide is not shown again.
                            UserDataUtility.SaveUserDataConfig("MaskSwitch", "loaded");
                        }
                    }
                    else
                    {
                        maskOneVisible = Visibility.Collapsed;
                        maskTwoVisible = Visibility.Collapsed;
                        maskThreeVisible = Visibility.Collapsed;
                        maskShowVisible = Visibility.Collapsed;
                    }
                }
                else
                {
                    maskOneVisible = Visibility.Collapsed;
                    maskTwoVisible = Visibility.Collapsed;
                    maskThreeVisible = Visibility.Collapsed;
                    maskShowVisible = Visibility.Collapsed;
                }
                if (m_TradeControl != null)
                {
                    m_TradeControl.TradeControlCallBack();
                }
                if (m_BidAskControl != null)
                {
                    m_BidAskControl.BidAskCallBack();
                }
            }
        }
    }
}
