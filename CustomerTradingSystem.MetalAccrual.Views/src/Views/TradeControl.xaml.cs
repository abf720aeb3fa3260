/*
 * Hosts one of two trade sub-panels inside the brdTrade border, the accrual panel or the redeem
 * panel, chosen by the view model's TradeType. On Loaded it subscribes to the view model's
 * PropertyChanged and to the radio buttons' Checked events. It copies the trade-region presets
 * into TradeType and AccrualType, then builds the matching panel if the border is empty. Later
 * changes go both ways. A checked radio button sets the view-model property and swaps the panel. A
 * TradeType, PriceMode or AccrualType notification updates the radio buttons, or rebuilds or
 * removes the panel. Unloaded removes the PropertyChanged subscription and drops the view model.
 */
using CustomerTradingSystem.MetalAccrual.ViewModels;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    public partial class TradeControl : UserControl
    {
        /// <summary>
        /// Null before Loaded and after Unloaded. Most handlers here read it without a null check,
        /// so they only work while it is set.
        /// </summary>
        private MetalAccrualViewModel ViewModel;
        /// <summary>
        /// Only one panel field is filled at a time through these handlers: creating either panel
        /// clears the other field, and a PriceMode other than "0" clears both.
        /// </summary>
        private TradeControl_AccrualTradeControl accrualTrade;
        private TradeControl_ReddemTradeControl reddemTrade;

        public TradeControl()
        {
            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(TradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_Unloaded);
        }

        /// <summary>
        /// 界面复位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes before dropping the reference, so later notifications do not reach
            // ViewModel_PropertyChanged, which reads ViewModel without a null check.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                this.ViewModel = null;
            }
            this.DataContext = null;
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel = this.DataContext as MetalAccrualViewModel;

            // 模式切换时处理
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            rbAccrualTrade.Checked += rbAccrualTrade_Checked;
            rbReddemTradeTrade.Checked += rbReddemTradeTrade_Checked;
            rbAccrualTypeByAmount.Checked += rbAccrualTypeByAmount_Checked;
            rbAccrualTypeByMoney.Checked += rbAccrualTypeByMoney_Checked;

            // 配置窗口类型
            ViewModel.TradeType = ViewModel.TradeRegionTradeType;
            ViewModel.AccrualType = ViewModel.TradeRegionAccrualType;
            // When IsLegalUser is "0", accrual trading is forced, whatever the preset said.
            if (Common.Models.MetalAccrualValues.IsLegalUser != null && Common.Models.MetalAccrualValues.IsLegalUser == "0")
            { ViewModel.TradeType = true; }
            // A panel is built only when the border is empty, so reloading the control keeps the
            // panel it already holds.
            if (brdTrade.Child == null)
            {
                if (ViewModel.TradeType)
                {
                    accrualTrade = new TradeControl_AccrualTradeControl();
                    brdTrade.Child = accrualTrade;
                }
                else
                {
                    reddemTrade = new TradeControl_ReddemTradeControl();
                    brdTrade.Child = reddemTrade;
                }
            }
        }

        //属性修改时反馈到显示界面
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TradeType")
            {
                // Each radio button is set only when it disagrees with TradeType, so a matching
                // notification does not fire Checked again. The accrual-type choice is shown only
                // for accrual trading.
                if (rbAccrualTrade.IsChecked != ViewModel.TradeType)
                {
                    rbAccrualTrade.IsChecked = ViewModel.TradeType;
                }
                if (rbReddemTradeTrade.IsChecked == ViewModel.TradeType)
                {
                    rbReddemTradeTrade.IsChecked = !ViewModel.TradeType;
                }
                if (ViewModel.TradeType)
                {
                    spTradeAccrualType.Visibility = Visibility.Visible;
                }
                else
                {
                    spTradeAccrualType.Visibility = Visibility.Collapsed;
                }
            }
            if (e.PropertyName == "PriceMode")
            {
                // With PriceMode "0", the panel for the current TradeType is rebuilt by calling
                // the Checked handler directly; those handlers do not use their arguments. Any
                // other PriceMode empties the border and clears both panel fields.
                if (ViewModel.PriceMode == "0")
                {
                    if (ViewModel.TradeType)
                    {
                        rbAccrualTrade_Checked(null, null);
                    }
                    else
                    {
                        rbReddemTradeTrade_Checked(null, null);
                    }
                }
                else
                {
                    if (accrualTrade != null)
                    {
                        accrualTrade = null;
                    }
                    if (reddemTrade != null)
                    {
                        reddemTrade = null;
                    }
                    brdTrade.Child = null;
                }
            }
            // Accrual-type changes reach the radio buttons only while PriceMode is "0".
            if (ViewModel.PriceMode == "0")
            {
                if (e.PropertyName == "AccrualType")
                {
                    // The pairing matches the Checked handlers below: the ByMoney button stands
                    // for E_AccrualType.ByAmount, and the ByAmount button stands for ByQty.
                    bool boo = ViewModel.AccrualType == E_AccrualType.ByAmount;
                    rbAccrualTypeByMoney.IsChecked = boo;
                    rbAccrualTypeByAmount.IsChecked = !boo;
                }
            }
        }

        /// <summary>
        /// 积存交易种类切换处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void rbAccrualTrade_Checked(object sender, RoutedEventArgs e)
        {
            // TradeType is written only when it differs. Even when it does not, a new accrual
            // panel replaces whatever the border held.
            if (!ViewModel.TradeType)
            {
                ViewModel.TradeType = true;
            }
            if (ViewModel != null)
            {
                if (reddemTrade != null)
                {
                    reddemTrade = null;
                }

                accrualTrade = new TradeControl_AccrualTradeControl();
                brdTrade.Child = accrualTrade;
            }
        }

        /// <summary>
        /// 定价交易种类切换处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void rbReddemTradeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // Mirror of rbAccrualTrade_Checked for redeem trading: TradeType becomes false, and a
            // new redeem panel replaces the accrual one.
            if (ViewModel.TradeType)
            {
                ViewModel.TradeType = false;
            }
            if (ViewModel != null)
            {
                if (accrualTrade != null)
                {
                    accrualTrade = null;
                }
                reddemTrade = new TradeControl_ReddemTradeControl();
                brdTrade.Child = reddemTrade;
            }
        }

        void rbAccrualTypeByMoney_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.AccrualType = E_AccrualType.ByAmount;
        }

        void rbAccrualTypeByAmount_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.AccrualType = E_AccrualType.ByQty;
        }

        /// <summary>
        /// 选择交易产品：只把用户选中的产品写回（清空列表时的空选择不写回，Trade_SelectedProduct 不接受 null）
        /// </summary>
        void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Common.Models.MetalAccrualTradeProduct product = cbTradeProduct.SelectedItem as Common.Models.MetalAccrualTradeProduct;
            // Writing back only a product that differs from the current one avoids setting the
            // same value again.
            if (ViewModel != null && product != null && product != ViewModel.Trade_SelectedProduct)
            {
                ViewModel.Trade_SelectedProduct = product;
            }
        }
    }
}
