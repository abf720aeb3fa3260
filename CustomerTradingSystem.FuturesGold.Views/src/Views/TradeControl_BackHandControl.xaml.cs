/*
 * Code-behind for the reverse-position entry. Loaded subscribes to the view model's
 * PropertyChanged and focuses the price box, and the handler moves focus back to that box whenever
 * the view model raises either price-focus flag as true. Unloaded unsubscribes and clears the
 * DataContext.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 反手：平掉所选持仓并反向开仓，输入委托价格后提交（TradeCommand_FS）
    /// </summary>
    public partial class TradeControl_BackHandControl : UserControl
    {
        private FuturesGoldViewModel ViewModel;

        public TradeControl_BackHandControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_BackHandControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_BackHandControl_Unloaded);
        }

        void TradeControl_BackHandControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as FuturesGoldViewModel;
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
            // Focus is set even when no view model is present.
            txtTradePrice.Focus();
        }

        void TradeControl_BackHandControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Without unsubscribing, the view model would keep this control alive, and a
                // reload would add a second handler.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        /// <summary>
        /// 价格校验不通过时视图模型要求价格框取得焦点
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a flag that is true matters; a notification with the flag false is ignored, so
            // resetting the flag moves no focus.
            if ((e.PropertyName == "StayPrice_FS_Focus" && ViewModel.StayPrice_FS_Focus)
                || (e.PropertyName == "StayTrade_StayTransPriceFocus_FS" && ViewModel.StayTrade_StayTransPriceFocus_FS))
            {
                txtTradePrice.Focus();
            }
        }
    }
}
