/*
 * Code-behind for a pending-order entry panel bound to a RealGoldViewModel. It mirrors the
 * direction and SMS-confirm radio buttons to view-model flags, moves focus when the view model
 * raises focus flags, and resets the form on load, on the reset button and on the Trade_Reset
 * notification. Loaded takes the view model from DataContext, hooks the radio and combo events and
 * runs Reset; Unloaded drops the view-model subscription and the DataContext. m_IsPicTrade decides
 * how much Reset clears. Leaving the price box checks the price against the selected product's
 * changeLimit step, and the order-type combo writes its index to OrderNum and shows a matching
 * explanation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using AxINPUTCONTROLLib;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    public partial class TradeControl_StayTradeControl : UserControl
    {
        private RealGoldViewModel ViewModel = null;
        private bool m_IsPicTrade = false;//是否图片模式
        public TradeControl_StayTradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }
        /// <summary>
        /// Marks the control as picture mode. Loaded then runs the lightest Reset, and the reset
        /// button keeps the selected product.
        /// </summary>
        public TradeControl_StayTradeControl(bool isPicTrade)
        {
            m_IsPicTrade = true;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }
        void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            //解除视图模型的事件监视和关联
            if (ViewModel != null)
            {
                // Removal with a fresh delegate matches the one added in Loaded. After this, every
                // handler that checks ViewModel for null does nothing.
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            DataContext = null;
        }
        void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // The radio and combo handlers are hooked only after ViewModel is assigned, because
            // several of them read ViewModel without a null check.
            rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);
            rbSMSConfirm0.Checked += new RoutedEventHandler(rbSMSConfirm0_Checked);
            rbSMSConfirm1.Checked += new RoutedEventHandler(rbSMSConfirm1_Checked);
            cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
            cbOderType.SelectionChanged += new SelectionChangedEventHandler(cbOderType_SelectionChanged);
            // Picture mode and the small window both call Reset with every flag false. Product,
            // direction, amount and price stay as they are, but SMS confirm, mobile number, order
            // type and the max-amount prompt are still reset. The normal window also sets the
            // direction to true and clears the amount and the price.
            if (m_IsPicTrade)
            {
                //图片模式
                Reset(false, false, false,false);
            }
            else
            {
                if(ViewModel.isSmallWindowMode)
                    Reset(false, false, false,false);
                else
                    Reset(false, true, true,true);
            }
        }
        /// <summary>
        /// 直接方向被选中
        /// </summary>
        void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            // The guard skips the write when the view model already holds true, so a check made by
            // ViewModel_PropertyChanged is not written back.
            if (!ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = true;
                // OnTradeMaxAmt is invoked again after a direction change only while the
                // max-amount area is collapsed; while it is Visible, nothing is called.
                if (ViewModel.Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }
        /// <summary>
        /// 差价合约方向被选中
        /// </summary>
        void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation)
            {
                ViewModel.Trade_Orientation = false;
                if (ViewModel.Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }
        void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
        {
            // Same guard as the direction radios: the flag is written only when it differs from
            // the current value.
            if (!ViewModel.StayTrade_SMSConfirm)
            {
                ViewModel.StayTrade_SMSConfirm = true;
            }
        }
        void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm)
            {
                ViewModel.StayTrade_SMSConfirm = false;
            }
        }
        //视图模型属性变化的处理
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // IsChecked is bool?, so the comparison lifts and a null IsChecked counts as different
            // and gets overwritten. For example, with Trade_Orientation false, rbOrientation1
            // (true) is set to false and rbOrientation2 (false) is set to true. Writing a radio
            // only when it differs keeps the Checked handlers from writing back a value the view
            // model already holds.
            if (e.PropertyName == "Trade_Orientation")
            {
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation)
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
            }
            if (e.PropertyName == "StayTrade_SMSConfirm")
            {
                if (rbSMSConfirm1.IsChecked != ViewModel.StayTrade_SMSConfirm)
                    rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
                if (rbSMSConfirm0.IsChecked == ViewModel.StayTrade_SMSConfirm)
                    rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
            }
            // Focus moves only when the flag is true; a false notification leaves focus where it
            // is.
            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                //设置交易手数获取焦点
                if(ViewModel.Trade_TransAmtFocus)
                    this.txtAmt.Focus();
            }
            if (e.PropertyName == "StayTrade_StayTransPriceHLFocus")
            {
                //设置设定价格获取焦点
                if (ViewModel.StayTrade_StayTransPriceHLFocus)
                    this.txtStayTransPrice.Focus();
            }
            if (e.PropertyName == "StayTrade_MobileNoFocus")
            {
                //设置手机号码
                if (ViewModel.StayTrade_MobileNoFocus)
                    this.txtMobileNo.Focus();
            }
            // Trade_Reset true also restores the default product. False keeps the product but
            // still resets the direction, the amount and the price.
            if (e.PropertyName == "Trade_Reset")
            {
                //重置
                if (ViewModel.Trade_Reset)
                {
                    Reset(true, true, true,true);
                }
                else
                {
                    Reset(false, true, true,true);

                }
            }
            // When the default product is selected, the set-default text turns gray with an arrow
            // cursor; any other product shows it blue with a hand cursor. Reset applies the same
            // rule.
            if(e.PropertyName=="IsDefaultProduct")
            {
                //是否默认交易品种
                if (ViewModel.Trade_SelectedProduct.prodcode == ViewModel.DefaultProductProdcode)
                {
                    tbTradeSetDefault.Foreground = Brushes.Gray;
                    tbTradeSetDefault.Cursor = Cursors.Arrow;
                }
                else
                {
                    tbTradeSetDefault.Foreground = Brushes.Blue;
                    tbTradeSetDefault.Cursor = Cursors.Hand;
                }
            }
        }
        /// <summary>
        /// Does nothing when no product is selected. isResetProduct picks the entry of
        /// TradeProducts at DefaultProductPosition, which must be within the list; the other flags
        /// reset the direction to true, clear the amount and clear the price. The SMS flag, mobile
        /// number, order type and max-amount prompt are reset on every call that gets past the null
        /// check.
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetOrientation, bool isResetTradeAmtAndCashSign,bool isResetPrice)
        {
            if (ViewModel.Trade_SelectedProduct == null)
                return;
            //重置交易品种
            if (isResetProduct && ViewModel.TradeProducts.Count >0)
                ViewModel.Trade_SelectedProduct = ViewModel.TradeProducts.ElementAt<RealGoldTradeProduct>(ViewModel.DefaultProductPosition);
            //重置交易方向
            if (isResetOrientation)
                ViewModel.Trade_Orientation = true;
            else
                ViewModel.Trade_Orientation = ViewModel.Trade_Orientation;
            if (isResetTradeAmtAndCashSign)
            {
                ViewModel.Trade_TransAmt = "";
            }
            if (ViewModel.Trade_SelectedProduct.prodcode == ViewModel.DefaultProductProdcode)
            {
                tbTradeSetDefault.Foreground = Brushes.Gray;
                tbTradeSetDefault.Cursor = Cursors.Arrow;
            }
            else
            {
                tbTradeSetDefault.Foreground = Brushes.Blue;
                tbTradeSetDefault.Cursor = Cursors.Hand;
            }
            //重置价格
            if (isResetPrice)
                ViewModel.Trade_StayTransPrice = "";
            //重置上限提示
            ViewModel.Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
            //设置默认手机号码提示短信
            ViewModel.StayTrade_SMSConfirm = false;
            // The mobile number is reloaded from RealGoldValues.mobilenum on each reset, replacing
            // any number typed in.
            ViewModel.StayTrade_MobileNo = RealGoldValues.mobilenum;
            // Setting index 0 raises SelectionChanged only when the index actually changes.
            // OrderNum is then set to 0 explicitly, so it holds 0 in both cases.
            cbOderType.SelectedIndex = 0;
            ViewModel.OrderNum = 0;
        }
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_RealtimeTradeControl] " + msg);
        }
        /// <summary>
        /// Picture mode keeps the current product; otherwise the product goes back to the default.
        /// Both paths reset the direction and clear the amount and the price.
        /// </summary>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            if (m_IsPicTrade)
            {
                //图片模式
                Reset(false, true, true,true);
            }
            else
            {
                Reset(true, true, true,true);
            }
            
        }
        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
        }
        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
        }

        private void txtStayTransPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Checks that the entered price is a whole multiple of the product's changeLimit step. An
        /// empty or non-numeric price, no selected product, or a changeLimit that is missing,
        /// unparsable or zero skips the check.
        /// </summary>
        private void txtStayTransPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                double transPrice;
                if (string.IsNullOrEmpty(ViewModel.Trade_StayTransPrice) || !double.TryParse(ViewModel.Trade_StayTransPrice, out transPrice))
                    return;
                double changeLimit;
                if (ViewModel.Trade_SelectedProduct != null && !string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.changeLimit)
                    && double.TryParse(ViewModel.Trade_SelectedProduct.changeLimit, out changeLimit) && changeLimit != 0)
                {
                    // Converting to decimal avoids binary rounding residue: double 0.3 % 0.1 is
                    // not 0, but (decimal)0.3 % (decimal)0.1 is. For example, price 280.15 with a
                    // step of 0.05 leaves 0 and is kept. Price 280.13 leaves 0.03, so the box is
                    // cleared, refocused and the tip is shown.
                    decimal remainder = (decimal)transPrice % (decimal)changeLimit;
                    if (remainder != 0)
                    {
                        this.txtStayTransPrice.Text = "";
                        this.txtStayTransPrice.Focus();
                        // The literal text "changeLimit" in the tip template is replaced with the
                        // product's step value.
                        CTSMessageBox.Show(RealGoldValues.ChangeLimitTips.Replace("changeLimit", ViewModel.Trade_SelectedProduct.changeLimit));
                    }
                }
            }
        }
       
        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.OnTradeMaxAmt();
        }
        private void tbTradeSetDefault_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
                ViewModel.SetDefaultProduct();
        }
        /// <summary>
        /// Changing the product asks for the max amount again only while the max-amount area is
        /// collapsed.
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //显示上限区域
            if (ViewModel != null&&ViewModel.Trade_MaxTradeAmtVisibility==System.Windows.Visibility.Collapsed)
                ViewModel.OnTradeMaxAmt();
        }

        /// <summary>
        /// The combo index becomes the order type number. Indexes 1 to 5 each set their own
        /// explanation text; index 0 and any other index leave ordtips as it was.
        /// </summary>
        private void cbOderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OrderNum = cbOderType.SelectedIndex;
                if (ViewModel.OrderNum == 1)
                {
                    ordtips.Text = "立即成交剩余指令自动撤销指令，指在限定价位\n下达指令，如果该指令下部分申报手数成交，该指令下\n剩余申报手数自动被系统撤销";
                }
                else if (ViewModel.OrderNum == 2)
                {
                    ordtips.Text = "立即全部成交否则自动撤销指令，指在限定价位\n下达指令，如果该指令下所有申报手数未能全部成交，\n该指令下所有申报手数自动被系统撤销";
                }
                else if (ViewModel.OrderNum == 3)
                {
                    ordtips.Text = "市价成交订单，与订单簿中当前最优五档/十档价格\n立即成交，若未能全部成交，则剩余自动撤销";
                }
                else if (ViewModel.OrderNum == 4)
                {
                    ordtips.Text = "市价成交订单，与订单簿中当前五档/十档价格\n立即成交，如果该订单下所有申报手数不能全部成交，\n该订单下所有申报手数全部自动被系统撤销";
                }
                else if (ViewModel.OrderNum == 5)
                {
                    ordtips.Text = "市价成交订单，与订单簿中当前最优五档/十档价格\n立即成交，若未能全部成交，则剩余按照该成交价\n转换成标准限价订单";
                }
            }
        }
    }
}
