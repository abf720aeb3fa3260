/*
 * Switches the order panel between a real-time and a pending-order child control while keeping the
 * view model's TradeType (true means real-time) and the two radios in step. On Loaded it checks
 * the radio matching TradeType. Each radio's Checked handler writes TradeType and puts a new child
 * into brdTrade, and a PropertyChanged handler moves the radios when TradeType changes elsewhere.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 下单面板：实时交易与挂单交易切换（TradeType）
    /// </summary>
    public partial class TradeControl : UserControl
    {
        private AcctFXViewModel ViewModel;

        public TradeControl()
        {
            InitializeComponent();
            Loaded += TradeControl_Loaded;
            Unloaded += TradeControl_Unloaded;
        }

        private void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as AcctFXViewModel;
            if (ViewModel == null)
            {
                return;
            }
            // All handlers are attached before IsChecked is set below, so that assignment builds
            // the first panel.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            rbRealTimeTrade.Checked += rbRealTimeTrade_Checked;
            rbStayTrade.Checked += rbStayTrade_Checked;
            // 小窗总是从实时交易开始
            if (ViewModel.isSmallWindowMode)
            {
                ViewModel.TradeType = true;
            }
            if (ViewModel.TradeType)
            {
                rbRealTimeTrade.IsChecked = true;
            }
            else
            {
                rbStayTrade.IsChecked = true;
            }
        }

        private void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            rbRealTimeTrade.Checked -= rbRealTimeTrade_Checked;
            rbStayTrade.Checked -= rbStayTrade_Checked;
        }

        /// <summary>
        /// TradeType 变化时同步单选按钮（选中会重建对应面板）
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TradeType")
            {
                // Example: when TradeType becomes false, the real-time radio (true) is set false
                // and the pending radio (false) is set true. That raises rbStayTrade_Checked,
                // which builds the pending panel or, after the risk prompt, returns to real-time.
                if (rbRealTimeTrade.IsChecked != ViewModel.TradeType)
                {
                    rbRealTimeTrade.IsChecked = ViewModel.TradeType;
                }
                if (rbStayTrade.IsChecked == ViewModel.TradeType)
                {
                    rbStayTrade.IsChecked = !ViewModel.TradeType;
                }
            }
        }

        private void rbRealTimeTrade_Checked(object sender, RoutedEventArgs e)
        {
            if (!ViewModel.TradeType)
            {
                ViewModel.TradeType = true;
            }
            // A new child is built on each check, so input in the previous panel is discarded.
            brdTrade.Child = new TradeControl_RealtimeTradeControl();
        }

        /// <summary>
        /// 切换到挂单前先做风险提示，提示后留在实时交易
        /// </summary>
        private void rbStayTrade_Checked(object sender, RoutedEventArgs e)
        {
            // showRiskTips is called only when AcctFXRiskStatus is not "0". Re-checking the
            // real-time radio enters rbRealTimeTrade_Checked, which rebuilds the real-time panel.
            if (!GlobalValues.AcctFXRiskStatus.Equals("0") && ViewModel.showRiskTips("1"))
            {
                ViewModel.TradeType = true;
                rbRealTimeTrade.IsChecked = true;
                return;
            }
            if (ViewModel.TradeType)
            {
                ViewModel.TradeType = false;
            }
            brdTrade.Child = new TradeControl_StayTradeControl();
        }
    }
}
