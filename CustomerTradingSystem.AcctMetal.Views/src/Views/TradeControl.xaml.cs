/*
 * Shows one of two trade panels inside brdTrade: a TradeControl_RealtimeTradeControl when the view
 * model's TradeType is true, and a TradeControl_StayTradeControl when it is false. The radio
 * buttons and TradeType are kept in step both ways: the Checked handlers set TradeType and swap in
 * a new panel, and a TradeType notification re-checks the radios. A PriceMode of "0" rebuilds the
 * panel for the current type, and any other value empties the border. Switching to the stay panel
 * can be stopped by a risk prompt or by the agreement dialog.
 */
using System;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 交易界面
    /// </summary>
    public partial class TradeControl
    {
        AcctMetalViewModel ViewModel;

        /// <summary>
        /// After a swap, only the panel shown in brdTrade is kept here; the other reference is set
        /// to null.
        /// </summary>
        TradeControl_RealtimeTradeControl realTimeTrade;
        TradeControl_StayTradeControl stayTrade;

        IModuleService m_transShellModuleService;
        public TradeControl()
        {
            InitializeComponent();

            Loaded += TradeControl_Loaded;
            Unloaded += TradeControl_Unloaded;

            // Looked up once at construction; it is used to open the agreement page when switching
            // to the stay panel, and it is cleared on Unloaded.
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
        }

        void TradeControl_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }

            if (m_transShellModuleService != null)
            {
                m_transShellModuleService = null;
            }

            DataContext = null;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void TradeControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel = DataContext as AcctMetalViewModel;

            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // These handlers are attached before TradeType is set below. If setting TradeType
            // raises a notification that re-checks a radio, the matching Checked handler already
            // runs and builds a panel.
            rbRealTimeTrade.Checked += rbRealTimeTrade_Checked;
            rbStayTradeTrade.Checked += rbStayTradeTrade_Checked;

            // Small window mode always opens in live trading; otherwise the trade region's stored
            // type is used.
            if (ViewModel.isSmallWindowMode)
            {
                //设置交易类型
                ViewModel.TradeType = true;
            }
            else
            {
                //设置交易类型
                ViewModel.TradeType = ViewModel.TradeRegionTradeType;
            }

            // A panel is built only when the border is empty, for instance when no Checked handler
            // has already filled it during this load.
            if (brdTrade.Child == null)
            {
                //设置交易界面  
                if (ViewModel.TradeType)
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

        /// <summary>
        /// 属性变化绑定
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each radio is set only when it disagrees with TradeType, so no needless Checked
            // events are raised; the stay radio takes the inverse of TradeType.
            if (e.PropertyName == "TradeType")
            {
                if (rbRealTimeTrade.IsChecked != ViewModel.TradeType)
                {
                    rbRealTimeTrade.IsChecked = ViewModel.TradeType;
                }
                if (rbStayTradeTrade.IsChecked == ViewModel.TradeType)
                {
                    rbStayTradeTrade.IsChecked = !ViewModel.TradeType;
                }
            }

            if (e.PropertyName == "PriceMode")
            {
                // PriceMode "0" rebuilds the panel through the Checked handler that matches
                // TradeType; any other value drops both panels and leaves the border empty.
                if (ViewModel.PriceMode == "0")
                {
                    if (ViewModel.TradeType)
                    {
                        rbRealTimeTrade_Checked(null, null);
                    }
                    else
                    {
                        rbStayTradeTrade_Checked(null, null);
                    }
                }
                else
                {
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

        /// <summary>
        /// RadioButton.Checked事件
        /// </summary>
        void rbRealTimeTrade_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reached from the radio, from a PriceMode change and from a TradeType notification
            // that checks the radio; each call builds a new live panel, even when one is already
            // shown.
            if (!ViewModel.TradeType)
            {
                ViewModel.TradeType = true;
            }

            if (ViewModel != null)
            {
                if (stayTrade != null)
                {
                    stayTrade = null;
                }
                realTimeTrade = new TradeControl_RealtimeTradeControl();
                brdTrade.Child = realTimeTrade;
            }

        }
        void rbStayTradeTrade_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            //检查开通状态
            if (!GlobalValues.RiskStatus.Equals("0"))
            {
                if (ViewModel.showRiskTips("1"))
                {
                    rbRealTimeTrade.IsChecked = true;
                    return;
                }
            }
            // When investAcctStat is "2", the user has to accept the agreement dialog before the
            // switch goes on.
            if (AcctMetalValues.investAcctStat == "2")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("提示", AcctMetalValues.SignAgreementTips, "确定", "取消");
                // The left button opens the agreement page and the switch then continues. Cancel
                // reverts TradeType to live trading and re-checks the live radio button.
                if (result == CTSMessageBoxResult.OK)
                {
                    m_transShellModuleService.OpenWebBrowser(AcctMetalValues.SignAgreementPage);
                }
                else
                {
                    ViewModel.TradeType = true;
                    rbRealTimeTrade.IsChecked = true;
                    return;
                }
            }

            // Each accepted switch sets TradeType to false and replaces the border's child with a
            // new stay panel.
            if (ViewModel.TradeType)
            {
                ViewModel.TradeType = false;
            }

            if (ViewModel != null)
            {
                if (realTimeTrade != null)
                {
                    realTimeTrade = null;
                }
                stayTrade = new TradeControl_StayTradeControl();
                brdTrade.Child = stayTrade;
            }
        }
    }
}
