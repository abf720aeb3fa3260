/*
 * Code-behind for the redeem-by-grams input area, which works with the MetalAccrualViewModel found
 * in its DataContext while it is loaded. On Loaded it subscribes to the view model's
 * PropertyChanged and clears the share input, unless the view model set LoadWithoutReset to keep
 * it. On Unloaded it unsubscribes and drops both the reference and the DataContext. The view model
 * drives this view through two property names: Trade_TransShareFocus moves focus to the share box,
 * and Trade_Reset calls Reset with that property's value.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// 赎回交易区域（按克赎回）
    /// </summary>
    public partial class TradeControl_ReddemTradeControl : UserControl
    {
        /// <summary>
        /// Set only between Loaded and Unloaded, and null at other times.
        /// </summary>
        private MetalAccrualViewModel ViewModel;

        public TradeControl_ReddemTradeControl()
        {
            InitializeComponent();
            Loaded += TradeControl_ReddemTradeControl_Loaded;
            Unloaded += TradeControl_ReddemTradeControl_Unloaded;
        }

        private void TradeControl_ReddemTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            DataContext = null;
        }

        private void TradeControl_ReddemTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as MetalAccrualViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // 从持仓带入赎回份额时（Pro_SetTradeInfo）不清空输入
            if (ViewModel.LoadWithoutReset)
            {
                // The flag is cleared here, so only this one load keeps the carried-over share and
                // the next load resets as usual.
                ViewModel.LoadWithoutReset = false;
            }
            else
            {
                // false: clears only the share text and keeps the selected product.
                Reset(false);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_TransShareFocus")
            {
                // Only a change to true moves focus; a change to false does nothing.
                if (ViewModel.Trade_TransShareFocus)
                {
                    txtShare.Focus();
                }
            }
            if (e.PropertyName == "Trade_Reset")
            {
                Reset(ViewModel.Trade_Reset);
            }
        }

        /// <summary>
        /// 重置赎回界面，规则同积存交易区域
        /// </summary>
        public void Reset(bool isResetProduct)
        {
            // The product is reset only when the caller asks for it and isSmallModeResetProduct is
            // true. The flag is then set back to true, so code that turns it off before a reset
            // skips the product reset once.
            if (isResetProduct && ViewModel.isSmallModeResetProduct)
            {
                ViewModel.ResetProduct();
            }
            ViewModel.Trade_TransShare = string.Empty;
            ViewModel.isSmallModeResetProduct = true;
        }

        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // The reset button passes true, so the product is reset as well, subject to
            // isSmallModeResetProduct.
            Reset(true);
        }
    }
}
