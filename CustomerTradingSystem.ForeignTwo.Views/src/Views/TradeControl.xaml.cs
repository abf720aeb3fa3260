/*
 * Hosts one of two trade panels in brdTrade: a real-time panel or a stay panel, chosen by the view
 * model's TradeType, and keeps the two radio buttons in step with that flag. On load it takes the
 * view model from DataContext, subscribes to its PropertyChanged and hooks up the radio Checked
 * handlers. It then sets TradeType to true in small-window mode, and to TradeRegionTradeType
 * otherwise. Each switch builds a fresh panel and replaces brdTrade.Child. A PriceMode change to
 * "0" rebuilds the panel for the current TradeType, and any other PriceMode empties the border.
 */
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    public partial class TradeControl
    {
        #region 交易界面函数
        #region 数据定义

        /// <summary>
        /// Taken from DataContext in Loaded and set back to null in Unloaded, so it is only usable
        /// while the control is loaded.
        /// </summary>
        ForeignTwoViewModel ViewModel;

        /// <summary>
        /// The switch handlers null the other field before building a new panel, so these track the
        /// panel currently placed in brdTrade.
        /// </summary>
        TradeControl_RealtimeTradeControl realTimeTrade;
        TradeControl_StayTradeControl stayTrade;
        /// <summary>
        /// Looked up by module name in Loaded; used only to open a web browser from the stay-trade
        /// prompt.
        /// </summary>
        private IModuleService m_transShellModuleService;

        #endregion

        #region 其他函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TradeControl()
        {
            this.InitializeComponent();
            Loaded += TradeControl_Loaded;
            Unloaded += TradeControl_Unloaded;

        }

        /// <summary>
        ///页面关闭
        /// </summary>
        private void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            // Drops the local DataContext together with the view model reference and its
            // PropertyChanged subscription.
            this.DataContext = null;
        }

        private void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as ForeignTwoViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            this.rbRealTimeTrade.Checked += rbRealTimeTrade_Checked;
            this.rbStayTradeTrade.Checked += rbStayTradeTrade_Checked;


            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // Small-window mode starts on real-time trade; otherwise the region's own
            // TradeRegionTradeType decides.
            if (ViewModel.isSmallWindowMode == true)
            {
                ViewModel.TradeType = true;
            }
            else
            {
                ViewModel.TradeType = ViewModel.TradeRegionTradeType;
            }
            // A panel is built only when the border is empty, so a repeated Loaded keeps the
            // existing child.
            if (brdTrade.Child == null)
            {
                if (ViewModel.TradeType == true)
                {
                    realTimeTrade = new TradeControl_RealtimeTradeControl();
                    brdTrade.Child = realTimeTrade;
                }
                else
                {
                    stayTrade = new TradeControl_StayTradeControl();
                    brdTrade.Child = stayTrade;
                }
            }
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors TradeType onto both radio buttons, and only assigns when the value differs.
            // For example, TradeType false unchecks rbRealTimeTrade and checks rbStayTradeTrade.
            if (e.PropertyName == "TradeType")
            {
                if (rbRealTimeTrade.IsChecked == null || rbRealTimeTrade.IsChecked.Value != ViewModel.TradeType)
                    rbRealTimeTrade.IsChecked = ViewModel.TradeType;

                if (rbStayTradeTrade.IsChecked != null && rbStayTradeTrade.IsChecked.Value == ViewModel.TradeType)
                    rbStayTradeTrade.IsChecked = !ViewModel.TradeType;
            }
            if (e.PropertyName == "PriceMode")
            {
                // The handlers are called directly with null arguments, which neither of them
                // reads. This rebuilds the panel for the current TradeType.
                if (ViewModel.PriceMode == "0")
                {
                    if (ViewModel.TradeType == true)
                    {
                        this.rbRealTimeTrade_Checked(null, null);
                    }
                    else
                    {
                        this.rbStayTradeTrade_Checked(null, null);
                    }
                }
                else
                {
                    // For any PriceMode other than "0", both panel references are dropped and the
                    // border is left empty.
                    if (realTimeTrade != null)
                    {
                        realTimeTrade = null;
                    }
                    if (stayTrade != null)
                    {
                        stayTrade = null;
                    }
                    brdTrade.Child = null;
                }
            }
        }

        private void rbRealTimeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // TradeType is written only when it differs, so a call that already matches does not
            // set it again.
            if (ViewModel.TradeType == false)
            {
                ViewModel.TradeType = true;
            }

            if (ViewModel != null)
            {
                if (stayTrade != null)
                {
                    this.stayTrade = null;
                }

                 // A new panel is built on every call, even when a real-time panel is already
                 // shown, so the replaced panel's state is not kept.
                 realTimeTrade = new TradeControl_RealtimeTradeControl();
                 brdTrade.Child = realTimeTrade;
            }

        }

        private void rbStayTradeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // When isLoadForeignTwoAcct is "7", a prompt is shown first. OK opens ForeignOpenPath
            // in the browser and then goes on to switch to stay trade; Cancel returns to real-time
            // trade without switching.
            if (ForeignTwoValues.isLoadForeignTwoAcct == "7")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", ForeignTwoValues.ForeignTwoTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    m_transShellModuleService.OpenWebBrowser(ForeignTwoValues.ForeignOpenPath);
                }
                else
                {
                    // TradeType is still true here, so rbRealTimeTrade is checked again directly,
                    // which undoes the radio choice the user just made.
                    ViewModel.TradeType = true;
                    rbRealTimeTrade.IsChecked = true;
                    return;
                }
            }

            if (ViewModel.TradeType == true)
            {
                ViewModel.TradeType = false;
            }

            if (ViewModel != null)
            {
                if (realTimeTrade != null)
                {
                    this.realTimeTrade = null;
                }

                 // As with the real-time panel, every call replaces brdTrade.Child with a new stay
                 // panel.
                 stayTrade = new TradeControl_StayTradeControl();
                 brdTrade.Child = stayTrade;
            }

        }
        #endregion
        #endregion
    }
}
