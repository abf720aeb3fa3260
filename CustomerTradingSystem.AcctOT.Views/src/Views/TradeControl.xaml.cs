/*
 * Hosts either a real-time or a pending-order trade panel inside brdTrade and keeps two radio
 * buttons in step with the view model's TradeType flag, where true means real-time. On Loaded it
 * picks the starting panel, forcing real-time in small-window mode, and wires the radio buttons;
 * each Checked handler sets TradeType and swaps in a new panel instance. A PriceMode of "0"
 * rebuilds the panel for the current TradeType, and any other PriceMode removes it. Choosing
 * pending trading first checks an account-opening flag, which can open a browser page or keep
 * real-time trading.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// TradeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeControl : UserControl
    {

        AcctOTViewModel ViewModel;
        TradeControl_RealtimeTradeControl realTimeTrade;
        TradeControl_StayTradeControl stayTrade;
        IModuleService m_transShellModuleService = null;
        public TradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_Unloaded);
        }


        private void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            if (m_transShellModuleService != null)
            {
                m_transShellModuleService = null;
            }
            this.DataContext = null;
        }


        private void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctOTViewModel;
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            rbRealTimeTrade.Checked += new RoutedEventHandler(rbRealTimeTrade_Checked);
            rbStayTradeTrade.Checked += new RoutedEventHandler(rbStayTradeTrade_Checked);

            // ModuleDic must already hold the shell module service; it is used here only to open
            // the account-opening page.
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            if (ViewModel.isSmallWindowMode)
            {
                ViewModel.TradeType = true;
            }
            else
            {
                ViewModel.TradeType = ViewModel.TradeRegionTradeType;
            }

            // The panel is built only when brdTrade is empty, so a reload keeps the existing
            // child.
            if (brdTrade.Child == null)
            {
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

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TradeType")
            {
                // Buttons are written only when they differ from TradeType; writing one raises its
                // Checked handler, which builds a new panel.
                if(rbRealTimeTrade.IsChecked != ViewModel.TradeType)
                {
                    rbRealTimeTrade.IsChecked = ViewModel.TradeType;
                }

                if(rbStayTradeTrade.IsChecked == ViewModel.TradeType)
                {
                    rbStayTradeTrade.IsChecked = !ViewModel.TradeType;
                }
            }
            if (e.PropertyName == "PriceMode")
            {
                if (ViewModel.PriceMode == "0")
                {
                    if (ViewModel.TradeType)
                    {
                        // Called with null arguments just to rebuild the panel; both handlers
                        // ignore sender and e.
                        rbRealTimeTrade_Checked(null, null);
                    }
                    else
                    {
                        rbStayTradeTrade_Checked(null, null);
                    }
                }
                else
                {
                    // Any PriceMode other than "0" drops both panel references and empties
                    // brdTrade.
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
            if (ViewModel.TradeType == false)
            {
                // Setting TradeType raises PropertyChanged, which brings the radio buttons in line
                // before the new panel is built.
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

        private void rbStayTradeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // When OpenAcctFlag is "1" the user must confirm: OK opens OpenAcctFlagPath in a
            // browser and still switches to pending trading, while Cancel sets TradeType to true
            // and returns before any panel is built here.
            if (AcctOTValues.OpenAcctFlag == "1")
            {
                CTSMessageBoxResult result = CTSMessageBox.Show("", AcctOTValues.OpenAcctFlagTips, "确定", "取消");
                if (result == CTSMessageBoxResult.OK)
                {
                    m_transShellModuleService.OpenWebBrowser(AcctOTValues.OpenAcctFlagPath);
                }
                else
                {
                    ViewModel.TradeType = true;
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
                    realTimeTrade = null;
                }
                stayTrade = new TradeControl_StayTradeControl();
                brdTrade.Child = stayTrade;
            }
        }


    }
}
