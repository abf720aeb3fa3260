/*
 * Keeps the realtime trade form and the view model in step in both directions. Radio button
 * handlers write Trade_CashSign and Trade_Orientation, and property-change notifications set the
 * buttons back, move focus, re-run Reset or refresh the tip visibility. Reset fills defaults for
 * the selected product and decides whether the limit query link appears. Max amount, favourable
 * price and limit queries are passed to the view model. The control subscribes on load and
 * unsubscribes on unload.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 即时交易下单区
    /// </summary>
    public partial class TradeControl_RealtimeTradeControl : UserControl
    {
        AcctOTViewModel ViewModel = null;

        public TradeControl_RealtimeTradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_RealtimeTradeControl_Unloaded);
        }

        private void TradeControl_RealtimeTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        private void TradeControl_RealtimeTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as AcctOTViewModel;
            // DataContext must be an AcctOTViewModel by Loaded; otherwise this line throws.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);

            // 仿真界面蓝色下单按钮，正式界面红色
            if (GlobalValues.IsSimulationInterface)
            {
                this.btTrade.Style = Application.Current.Resources["NormalBlueButton"] as Style;
            }
            else
            {
                this.btTrade.Style = Application.Current.Resources["NormalRedButton"] as Style;
            }
            // 未开启优惠时不显示优惠查询
            this.spFavourable.Visibility = GlobalValues.isAreaDeRate ? Visibility.Visible : Visibility.Collapsed;

            this.rbCashSign0.Checked += new RoutedEventHandler(rbCashSign0_Checked);
            this.rbCashSign1.Checked += new RoutedEventHandler(rbCashSign1_Checked);
            this.rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            this.rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);

            // In small window mode the direction is kept; otherwise it is reset to the product
            // group's default.
            Reset(false, !ViewModel.isSmallWindowMode);
        }

        private void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            // Writing only when the value differs stops the PropertyChanged echo, which sets
            // IsChecked back, from writing the same value again.
            if (!ViewModel.Trade_CashSign)
            {
                ViewModel.Trade_CashSign = true;
            }
        }

        private void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign)
            {
                ViewModel.Trade_CashSign = false;
            }
        }

        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            if (!ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = true;
            }
        }

        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = false;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_Orientation")
            {
                // Both buttons are set explicitly, so the pair always shows opposite states.
                this.rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                this.rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
            }
            else if (e.PropertyName == "Trade_CashSign")
            {
                this.rbCashSign0.IsChecked = ViewModel.Trade_CashSign;
                this.rbCashSign1.IsChecked = !ViewModel.Trade_CashSign;
            }
            else if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus)
            {
                // Focus moves only when the flag is true; a change to false is ignored.
                this.txtAmt.Focus();
            }
            else if (e.PropertyName == "Trade_Reset")
            {
                // The view model's Trade_Reset value decides whether the product goes back to the
                // first tradable one; the direction is always reset.
                Reset(ViewModel.Trade_Reset, true);
            }
            else if (e.PropertyName == "Trade_SelectedProduct")
            {
                // 从持仓平仓带入时保留带入的账户类型和方向
                if (!ViewModel.Account_Pro_IsPC)
                {
                    // Product and direction stay as they are; only price, amounts and visibility
                    // are refreshed for the new product.
                    Reset(false, false);
                }
            }
            else if (e.PropertyName == "Trade_MaxTradeAmtVisibility" || e.PropertyName == "Trade_IsTradeShow")
            {
                ShowState();
            }
        }

        /// <summary>
        /// 重置：交易时间、交易价格、账户类型(结算币种为001时为钞)、默认开仓方向，清空数量
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeOrientation)
        {
            // Does nothing before Loaded or while no product is selected.
            if (ViewModel == null || ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }
            // The watermark is drawn only in simulation mode with the small window.
            if (GlobalValues.IsSimulationInterface && ViewModel.isSmallWindowMode)
            {
                AcctOTViewModel.SimDrawWatermark(this);
            }
            // If the product list is empty or null, the current product stays selected even when a
            // product reset is requested.
            if (isResetProduct && ViewModel.TradeProducts != null && ViewModel.TradeProducts.Count > 0)
            {
                ViewModel.Trade_SelectedProduct = ViewModel.TradeProducts[0];
            }
            AcctOTTradeProduct product = ViewModel.Trade_SelectedProduct;
            // Outside trading time the trade area is collapsed, and ShowState then shows the
            // off-hours tip.
            ViewModel.Trade_IsTradeShow = ViewModel.CheckTradeTime(product.tradeTime) ? Visibility.Visible : Visibility.Collapsed;
            // Any settlement currency other than "001" gives false, which checks rbCashSign1
            // through PropertyChanged.
            ViewModel.Trade_CashSign = product.settleCurrType == "001";
            if (isResetTradeOrientation)
            {
                // 买卖配送先买后卖，默认买入；卖买配送先卖后买，默认卖出
                ViewModel.Trade_Orientation = ViewModel.CurrentProduct == Products.AcctOTBuySend;
            }
            else
            {
                // Keeps the current direction.
                ViewModel.Trade_Orientation = ViewModel.Trade_Orientation;
            }
            // The price comes from the view model for the product now selected.
            ViewModel.RealTimeTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice(product);
            // The amount and every derived total and favourable field are cleared, so no value
            // from the previous product remains.
            ViewModel.Trade_TransAmt = "";
            ViewModel.Trade_TotalPrice = "";
            ViewModel.RealTimeTrade_FavourableTradePrice = "";
            ViewModel.Trade_FavourableTradeAmount = "";
            ViewModel.Trade_FavourableAmountDetail = "";
            // Setting this to Visible hides tbTradeMaxAmtValue, because ShowState maps it the
            // other way round.
            ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;

            // 查额度：开关为"001"，人民币结算的原油、天然气、大豆、铜产品才显示
            if (AcctOTValues.QueryLimitSwitch == "001"
                && (product.settleCurrType == "001" || product.productName.Contains("人民币"))
                && (product.productName.Contains("原油") || product.productName.Contains("天然气")
                    || product.productName.Contains("大豆") || product.productName.Contains("铜")))
            {
                // Example: with the switch at "001", settlement "001" and a name containing 原油,
                // the link shows; a name containing 人民币 also passes the currency test.
                ViewModel.QueryLimitVisibility = Visibility.Visible;
                ViewModel.QueryLimitEnable = true;
            }
            else
            {
                // Hidden keeps the link's space in the layout, unlike Collapsed.
                ViewModel.QueryLimitVisibility = Visibility.Hidden;
            }
            ShowState();
        }

        private void ShowState()
        {
            // Both tips take the inverse of the model value: Visible becomes Collapsed, and
            // Collapsed or Hidden becomes Visible.
            this.tbTradeMaxAmtValue.Visibility = ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            this.tbUnTradeTimeTip.Visibility = ViewModel.Trade_IsTradeShow == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // The reset button returns to the first product and the default direction.
            Reset(true, true);
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the tip's space so the form does not shift when focus leaves.
            this.spTradeTip.Visibility = Visibility.Hidden;
        }

        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }

        private void tb_FavourableTradePrice_Link_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnFavourableTradePrice();
            }
        }

        /// <summary>
        /// 额度查询：按已用额度提示(100万以上无额度，90万以上紧张，80万以上有限)
        /// </summary>
        private void tbQueryLimit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link is disabled before querying; in this file only Reset sets it enabled again.
            ViewModel.QueryLimitEnable = false;
            decimal limit;
            // A result that cannot be parsed leaves the tooltip unchanged. Thresholds are tested
            // from the highest down: 950000 gives the tight message, and exactly 800000 gives the
            // limited one.
            if (Decimal.TryParse(ViewModel.OnQueryLimit(), out limit))
            {
                if (limit >= 1000000)
                {
                    ViewModel.QueryLimitToolTip = "对不起，目前无可用额度，您的交易申请无法受理，请您稍后再试。";
                }
                else if (limit >= 900000)
                {
                    ViewModel.QueryLimitToolTip = "目前可用额度紧张，您的交易申请可能无法受理。";
                }
                else if (limit >= 800000)
                {
                    ViewModel.QueryLimitToolTip = "目前可用额度有限，请您注意。";
                }
                else
                {
                    ViewModel.QueryLimitToolTip = "可用额度充足";
                }
            }
        }
    }
}
