/*
 * Keeps a WPF order-entry panel and a FuturesGoldViewModel in step in both directions.
 * Radio-button and combo-box handlers write the chosen direction code, trade way, SMS choice and
 * order type into the view model. ViewModel_PropertyChanged pushes view-model changes back onto
 * the controls, moves focus and rebuilds the order-type list. Reset clears chosen parts of the
 * form and is called on load, by the reset button and by several property changes. Loaded must run
 * before any handler, because it takes the view model from DataContext and wires most events, and
 * Unloaded detaches from it.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    public partial class TradeControl_StayTradeControl : UserControl
    {
        /// <summary>
        /// Holds the view model taken from DataContext in Loaded and released in Unloaded; handlers
        /// that run outside that window see null, which is why most of them check it first.
        /// </summary>
        FuturesGoldViewModel ViewModel = null;
        /// <summary>
        /// When true, the panel runs in PicTrade mode. In that mode the trade-way choice stays
        /// hidden, load and reset keep the selected product, and a switch to trade way 2 does not
        /// call Reset.
        /// </summary>
        private bool m_IsPicTrade = false;

        /// <summary>
        /// Builds the control in normal mode; the real setup waits for Loaded, when DataContext is
        /// available.
        /// </summary>
        public TradeControl_StayTradeControl()
        {
            InitializeComponent();
            this.Loaded += TradeControl_StayTradeControl_Loaded;
            this.Unloaded += TradeControl_StayTradeControl_Unloaded;
        }

        /// <summary>
        /// Builds the control with m_IsPicTrade set to true, then wires the same Loaded and
        /// Unloaded handlers as the default constructor.
        /// </summary>
        public TradeControl_StayTradeControl(bool isPicTrade)
        {
            m_IsPicTrade = true;
            InitializeComponent();
            this.Loaded += TradeControl_StayTradeControl_Loaded;
            this.Unloaded += TradeControl_StayTradeControl_Unloaded;
        }

        #region 事件绑定
        /// <summary>
        /// Detaches from the view model so it no longer calls into this control, then drops
        /// DataContext, leaving ViewModel null for the null-checking handlers.
        /// </summary>
        private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;
        }

        /// <summary>
        /// Takes the view model from DataContext and subscribes to its changes before the button
        /// and combo-box handlers are attached, so the initial Reset below can already update the
        /// controls.
        /// </summary>
        private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses an "as" cast, so a DataContext of any other type leaves ViewModel null.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            rbOrientation1.Checked += rbOrientation1_Checked;
            rbOrientation2.Checked += rbOrientation2_Checked;

            rbOrientation3.Checked += rbOrientation3_Checked;
            rbOrientation4.Checked += rbOrientation4_Checked;

            tradeWayFlag1.Checked += tradeWayFlag1_Checked;
            tradeWayFlag2.Checked += tradeWayFlag2_Checked;
            tradeWayFlag3.Checked += tradeWayFlag3_Checked;

            rbSMSConfirm0.Checked += rbSMSConfirm0_Checked;
            rbSMSConfirm1.Checked += rbSMSConfirm1_Checked;

            cbTradeProduct.SelectionChanged += cbTradeProduct_SelectionChanged;
            cbOderType.SelectionChanged += cbOderType_SelectionChanged;

            // Picks the starting layout. PicTrade mode and small-window mode both hide the
            // trade-way choice and call Reset only to set trade way 2. The full window shows the
            // choice and also clears amount, prices and direction. None of the three branches
            // resets the product.
            if (m_IsPicTrade == true)
            {
                this.ViewModel.ShowTradeWay = Visibility.Collapsed;
                this.Reset(false, false, false, false, true);
            }
            else
            {
                if (ViewModel.isSmallWindowMode == true)
                {
                    this.ViewModel.ShowTradeWay = Visibility.Collapsed;
                    this.Reset(false, false, false, false, true);
                }
                else
                {
                    this.ViewModel.ShowTradeWay = Visibility.Visible;
                    this.Reset(false, true, true, true, true);
                }
            }
        }
        #endregion 事件绑定

        #region 事件

        /// <summary>
        /// Trade way 2 hides the trade-way sub-panel; ways 0 and 1 in the two handlers below show
        /// it.
        /// </summary>
        private void tradeWayFlag3_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.TradeWay_Flag = 2;
            ViewModel.TradeWay_Visibility = Visibility.Collapsed;
        }

        private void tradeWayFlag2_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.TradeWay_Flag = 1;
            ViewModel.TradeWay_Visibility = Visibility.Visible;
        }

        private void tradeWayFlag1_Checked(object sender, RoutedEventArgs e)
        {
            ViewModel.TradeWay_Flag = 0;
            ViewModel.TradeWay_Visibility = Visibility.Visible;
        }

        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            // The comparison stops a loop. The view model's PropertyChanged handler sets IsChecked
            // on these buttons, which raises Checked again; without the check, each pass would
            // write Trade_Orientation again. The codes are 10 for 买入开仓, 20 for 卖出开仓, 11 for 买入平仓
            // and 21 for 卖出平仓.
            if (ViewModel.Trade_Orientation != 10)
            {
                ViewModel.Trade_Orientation = 10;

                if (ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }

        /// <summary>
        /// Same guard as rbOrientation1_Checked, for direction code 20.
        /// </summary>
        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation != 20)
            {
                ViewModel.Trade_Orientation = 20;

                if (ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }

        /// <summary>
        /// Same guard for direction code 11; a max-amount query is made only while that figure is
        /// hidden.
        /// </summary>
        private void rbOrientation3_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation != 11)
            {
                ViewModel.Trade_Orientation = 11;
                if (ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }

        /// <summary>
        /// Same guard for direction code 21.
        /// </summary>
        private void rbOrientation4_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation != 21)
            {
                ViewModel.Trade_Orientation = 21;
                if (ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
                {
                    ViewModel.OnTradeMaxAmt();
                }
            }
        }

        /// <summary>
        /// Writes only on a real change, so the IsChecked update made by the StayTrade_SMSConfirm
        /// branch of ViewModel_PropertyChanged does not write the value back again.
        /// </summary>
        private void rbSMSConfirm1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm == false)
            {
                ViewModel.StayTrade_SMSConfirm = true;
            }
        }

        private void rbSMSConfirm0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_SMSConfirm == true)
            {
                ViewModel.StayTrade_SMSConfirm = false;
            }
        }

        #region ViewModel的事件处理
        /// <summary>
        /// Routes each view-model change by property name to the matching control update. The
        /// branches are independent if-blocks, so each notification is matched against all of them,
        /// and a branch may itself change further view-model properties.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                #region 订单方向(买卖装套保)
                // Each known direction code checks exactly one of the four buttons and clears the
                // other three, then shows the max-amount figure. A code outside 10, 20, 11 and 21
                // leaves the buttons as they are.
                if (e.PropertyName == "Trade_Orientation")
                {
                    if (ViewModel.Trade_Orientation == 10)
                    {
                        rbOrientation1.IsChecked = true;
                        rbOrientation2.IsChecked = false;
                        rbOrientation3.IsChecked = false;
                        rbOrientation4.IsChecked = false;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    }
                    if (ViewModel.Trade_Orientation == 20)
                    {
                        rbOrientation2.IsChecked = true;
                        rbOrientation1.IsChecked = false;
                        rbOrientation3.IsChecked = false;
                        rbOrientation4.IsChecked = false;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    }
                    if (ViewModel.Trade_Orientation == 11)
                    {
                        rbOrientation3.IsChecked = true;
                        rbOrientation1.IsChecked = false;
                        rbOrientation2.IsChecked = false;
                        rbOrientation4.IsChecked = false;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    }
                    if (ViewModel.Trade_Orientation == 21)
                    {
                        rbOrientation4.IsChecked = true;
                        rbOrientation1.IsChecked = false;
                        rbOrientation2.IsChecked = false;
                        rbOrientation3.IsChecked = false;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    }
                }
                #endregion 订单方向(买卖装套保)

                #region 交易方式选择
                // Checks the matching trade-way button, then sets the order-type list. Ways 0 and
                // 1 get the three limit-style types and way 2 gets six, which adds the market
                // types. The Reset calls here pass false for the trade way, so Reset does not set
                // TradeWay_Flag again from inside this branch.
                if (e.PropertyName == "TradeWay_Flag")
                {
                    if (ViewModel.TradeWay_Flag == 0)
                    {
                        tradeWayFlag1.IsChecked = true;
                        tradeWayFlag2.IsChecked = false;
                        tradeWayFlag3.IsChecked = false;
                        Reset(false, true, true, true, false);

                        // The list is rebuilt only when its length does not fit the trade way.
                        // Setting ItemsSource to null and then back to the same collection makes
                        // the combo box reload its items. Selecting index 0 then raises
                        // SelectionChanged, which sets OrderNum to 0.
                        if (ViewModel.OrderType.Count != 3)
                        {
                            ViewModel.OrderType.Clear();
                            ViewModel.OrderType.Add("普通");
                            ViewModel.OrderType.Add("限价FAK");
                            ViewModel.OrderType.Add("限价FOK");

                            cbOderType.ItemsSource = null;
                            cbOderType.ItemsSource = ViewModel.OrderType;
                            cbOderType.SelectedIndex = 0;
                        }
                    }
                    else if (ViewModel.TradeWay_Flag == 1)
                    {
                        tradeWayFlag1.IsChecked = false;
                        tradeWayFlag2.IsChecked = true;
                        tradeWayFlag3.IsChecked = false;
                        Reset(false, true, true, true, false);

                        if (ViewModel.OrderType.Count != 3)
                        {
                            ViewModel.OrderType.Clear();
                            ViewModel.OrderType.Add("普通");
                            ViewModel.OrderType.Add("限价FAK");
                            ViewModel.OrderType.Add("限价FOK");

                            cbOderType.ItemsSource = null;
                            cbOderType.ItemsSource = ViewModel.OrderType;
                            cbOderType.SelectedIndex = 0;
                        }
                    }
                    else if (ViewModel.TradeWay_Flag == 2)
                    {
                        tradeWayFlag1.IsChecked = false;
                        tradeWayFlag2.IsChecked = false;
                        tradeWayFlag3.IsChecked = true;
                        // In PicTrade mode, switching to way 2 keeps the entered amount, prices
                        // and direction.
                        if (!m_IsPicTrade)
                        {
                            Reset(false, true, true, true, false);
                        }

                        if (ViewModel.OrderType.Count != 6)
                        {
                            ViewModel.OrderType.Clear();
                            ViewModel.OrderType.Add("普通");
                            ViewModel.OrderType.Add("限价FAK");
                            ViewModel.OrderType.Add("限价FOK");
                            ViewModel.OrderType.Add("市价FAK");
                            ViewModel.OrderType.Add("市价FOK");
                            ViewModel.OrderType.Add("市价剩余转限价");

                            cbOderType.ItemsSource = null;
                            cbOderType.ItemsSource = ViewModel.OrderType;
                            cbOderType.SelectedIndex = 0;
                        }
                    }
                }
                #endregion 交易方式选择

                #region 短信确认
                // Mirrors the boolean onto the two radio buttons: the "1" button gets the value
                // and the "0" button gets its opposite. Each is written only when it differs,
                // which keeps the Checked handlers from writing back a value that has not changed.
                if (e.PropertyName == "StayTrade_SMSConfirm")
                {
                    bool? sms1 = rbSMSConfirm1.IsChecked;
                    if (sms1 != ViewModel.StayTrade_SMSConfirm || sms1 == null)
                    {
                        rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
                    }
                    bool? sms0 = rbSMSConfirm0.IsChecked;
                    if (sms0 == ViewModel.StayTrade_SMSConfirm)
                    {
                        rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
                    }
                }
                #endregion 短信确认

                #region 交易手数获取焦点
                // Each focus branch below runs only when its flag turns true; a change back to
                // false moves no focus.
                if (e.PropertyName == "Trade_TransAmtFocus" && ViewModel.Trade_TransAmtFocus == true)
                {
                    txtAmt.Focus();
                }
                #endregion 交易手数获取焦点

                #region 止损价获取焦点
                if (e.PropertyName == "StayTrade_StayTransPriceFocus" && ViewModel.StayTrade_StayTransPriceFocus == true)
                {
                    txtStayTransPrice.Focus();
                }
                #endregion 止损价获取焦点

                #region 触发价格获取焦点
                if (e.PropertyName == "TriggerPriceFocus" && ViewModel.TriggerPriceFocus == true)
                {
                    txtTriggerPrice.Focus();
                }
                #endregion 触发价格获取焦点

                #region 短信验证码获取焦点
                if (e.PropertyName == "StayTrade_MobileNoFocus" && ViewModel.StayTrade_MobileNoFocus == true)
                {
                    txtMobileNo.Focus();
                }
                #endregion 短信验证码获取焦点

                #region 交易重置
                // A true Trade_Reset clears everything, including the product and trade way. A
                // false one clears only amount, direction and prices, and also keeps the product
                // and trade way.
                if (e.PropertyName == "Trade_Reset")
                {
                    if (ViewModel.Trade_Reset == true)
                    {
                        Reset(true, true, true, true, true);
                    }
                    else
                    {
                        Reset(false, true, true, true, false);
                    }
                }
                #endregion 交易重置

                #region 交易设定默认
                // Gray with an arrow cursor marks the current product as already the default; blue
                // with a hand cursor makes the set-default text look clickable. Reset applies the
                // same styling from the product code.
                if (e.PropertyName == "IsDefaultProduct")
                {
                    if (ViewModel.IsDefaultProduct == true)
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
                #endregion 交易设定默认

                #region 申购类别事件
                // An empty order-type list is filled with all six types; otherwise the existing
                // list is kept and only its first entry is selected. Either way the selection goes
                // to index 0, so OrderNum returns to 0 through cbOderType_SelectionChanged.
                if (e.PropertyName == "CurApply_Type")
                {
                    if (ViewModel.OrderType.Count == 0)
                    {
                        ViewModel.OrderType.Clear();
                        ViewModel.OrderType.Add("普通");
                        ViewModel.OrderType.Add("限价FAK");
                        ViewModel.OrderType.Add("限价FOK");
                        ViewModel.OrderType.Add("市价FAK");
                        ViewModel.OrderType.Add("市价FOK");
                        ViewModel.OrderType.Add("市价剩余转限价");

                        cbOderType.ItemsSource = null;
                        cbOderType.ItemsSource = ViewModel.OrderType;
                        cbOderType.SelectedIndex = 0;
                    }
                    else
                    {
                        cbOderType.SelectedIndex = 0;
                    }

                    // Type 0 starts at 买入开仓 and shows the trade-way choice only in the full window
                    // outside picture mode. Type 1 forces 买入平仓 in mode 2; any other type forces
                    // 买入开仓 in mode 2. In both forced cases the trade-way choice is hidden.
                    if (ViewModel.CurApply_Type.type_num == 0)
                    {
                        ViewModel.Trade_Orientation = 10;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                        // In small-window mode the trade-way choice is hidden in both modes. In
                        // the full window it is shown outside PicTrade mode and hidden in PicTrade
                        // mode.
                        if (ViewModel.isSmallWindowMode == true)
                        {
                            ViewModel.ShowTradeWay = Visibility.Collapsed;
                        }
                        else
                        {
                            if (m_IsPicTrade == false && ViewModel.isSmallWindowMode == false)
                            {
                                ViewModel.ShowTradeWay = Visibility.Visible;
                            }
                            if (m_IsPicTrade == true && ViewModel.isSmallWindowMode == false)
                            {
                                ViewModel.ShowTradeWay = Visibility.Collapsed;
                            }
                        }
                    }
                    else if (ViewModel.CurApply_Type.type_num == 1)
                    {
                        ViewModel.Trade_Orientation = 11;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                        ViewModel.TradeWay_Flag = 2;
                        ViewModel.ShowTradeWay = Visibility.Collapsed;
                        if (ViewModel.Trade_Orientation == 10 || ViewModel.Trade_Orientation == 20)
                        {
                            ViewModel.Trade_Orientation = 11;
                        }
                    }
                    else
                    {
                        ViewModel.Trade_Orientation = 10;
                        ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                        ViewModel.TradeWay_Flag = 2;
                        ViewModel.ShowTradeWay = Visibility.Collapsed;
                        if (ViewModel.Trade_Orientation == 21 || ViewModel.Trade_Orientation == 11)
                        {
                            ViewModel.Trade_Orientation = 10;
                        }
                    }
                }
                #endregion 申购类别事件
            }
        }
        #endregion ViewModel的事件处理

        #endregion 事件

        #region 方法

        #region 重置
        /// <summary>
        /// Clears the parts of the form picked by the flags and then sets the fields it always
        /// sets: SMS confirm off, mobile number from FuturesGoldValues, order type index 0 and
        /// OrderNum 0. With no selected product it returns at once and changes nothing, including
        /// those fields.
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeAmtAndCashSign, bool isResetTradeOrientation, bool isResetPrice, bool isResetTradeWay)
        {
            if (ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }
            #region Reset Product
            if (isResetProduct == true)
            {
                // The product index comes from DefaultProductPosition, which must lie inside
                // TradeProducts, or ElementAt throws. An empty list leaves the selection
                // unchanged.
                if (ViewModel.TradeProducts.Count > 0)
                {
                    ViewModel.Trade_SelectedProduct = ViewModel.TradeProducts.ElementAt(ViewModel.DefaultProductPosition);
                }
            }
            #endregion Reset Product

            #region Reset TradeAmt AND CashSign
            if (isResetTradeAmtAndCashSign == true)
            {
                ViewModel.Trade_TransAmt = "";
            }
            #endregion Reset TradeAmt AND CashSign

            #region #region Reset Button temp
            // Styling follows the selected product after any product reset above, so a reset to
            // the default product turns the text gray.
            if (ViewModel.Trade_SelectedProduct.prodcode == FuturesGoldValues.FuturesGoldDefaultType)
            {
                this.tbTradeSetDefault.Foreground = Brushes.Gray;
                this.tbTradeSetDefault.Cursor = Cursors.Arrow;
            }
            else
            {
                this.tbTradeSetDefault.Foreground = Brushes.Blue;
                this.tbTradeSetDefault.Cursor = Cursors.Hand;
            }
            #endregion #region Reset Button temp

            #region #region Reset Price
            if (isResetPrice == true)
            {
                ViewModel.Trade_StayTransPrice = "";
                ViewModel.StayTrade_TotalPrice = "";
                ViewModel.Trade_TriggerPrice = "";
            }
            #endregion #region Reset Price

            #region Reset TradeOrientation
            // A reset sets the direction to 10. Otherwise the current direction is assigned back
            // to the same property unchanged.
            if (isResetTradeOrientation == true)
            {
                ViewModel.Trade_Orientation = 10;
            }
            else
            {
                ViewModel.Trade_Orientation = ViewModel.Trade_Orientation;
            }
            #endregion Reset TradeOrientation

            #region Reset TradeWay
            // Trade way 2 is set here only when asked. If the view model raises a notification for
            // this change, the TradeWay_Flag branch of ViewModel_PropertyChanged calls Reset
            // again, but with isResetTradeWay false, so that nested call does not set the flag
            // again.
            if (isResetTradeWay == true)
            {
                ViewModel.TradeWay_Flag = 2;
            }
            #endregion Reset TradeWay

            #region Set TradeWay & Orientation SubContol Visible
            // Way 2 hides the trade-way sub-panel and shows the max-amount and average-price
            // figures. Ways 0 and 1 instead show both the dt and kt average-price figures and
            // leave the other visibilities as they are.
            if (ViewModel.TradeWay_Flag == 2)
            {
                ViewModel.TradeWay_Visibility = Visibility.Collapsed;
                ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
                ViewModel.Trade_AvgPriceVisibility = Visibility.Visible;
            }
            else
            {
                ViewModel.Trade_dtAvgPriceVisibility = Visibility.Visible;
                ViewModel.Trade_ktAvgPriceVisibility = Visibility.Visible;
            }
            #endregion Set TradeWay & Orientation SubContol Visible

            ViewModel.StayTrade_SMSConfirm = false;
            ViewModel.StayTrade_MobileNo = FuturesGoldValues.mobilenum;

            cbOderType.SelectedIndex = 0;
            ViewModel.OrderNum = 0;
        }
        #endregion 重置

        private void WriteRuntimeLog(String msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_RealtimeTradeControl] " + msg);
        }

        #endregion 方法

        /// <summary>
        /// PicTrade mode keeps the product; the normal mode also returns it to the default
        /// position.
        /// </summary>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            if (m_IsPicTrade == true)
            {
                Reset(false, true, true, true, true);
            }
            else
            {
                Reset(true, true, true, true, true);
            }
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// When a double click asked to keep focus here, focus is restored after a 50 ms
        /// DispatcherTimer rather than at once. Calling Focus inside LostFocus can be undone by the
        /// focus move that is still in progress. The tick stops the timer, so it fires only once,
        /// and it clears the flag.
        /// </summary>
        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.DoubleClick_Focus == true)
                {
                    System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                    timer.Tick += (s, ee) =>
                    {
                        timer.IsEnabled = false;
                        txtAmt.Focus();
                        ViewModel.DoubleClick_Focus = false;
                    };
                    timer.IsEnabled = true;
                }
                else
                {
                    spTradeTip.Visibility = Visibility.Visible;
                }
            }
        }

        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }

        /// <summary>
        /// The three average-price handlers differ only in the argument passed to CountTranflag: 0
        /// for this one, 1 for dt and 2 for kt.
        /// </summary>
        private void tbAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetTradeAvgPrice(ViewModel.CountTranflag(0)); 
            }
        }

        private void dtAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetTradeAvgPrice(ViewModel.CountTranflag(1)); 
            }
        }

        private void ktAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.GetTradeAvgPrice(ViewModel.CountTranflag(2)); 
            }
        }


        private void tbTradeSetDefault_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.SetDefaultProduct(); 
            }
        }

        /// <summary>
        /// Refreshes the max-amount figure for the new product, but only when PriceMode is "0" and
        /// the figure is hidden.
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel != null && ViewModel.PriceMode == "0" && ViewModel.Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
            {
                ViewModel.OnTradeMaxAmt();
            }
        }

        /// <summary>
        /// Copies the selected index into OrderNum, using 0 when nothing is selected, as happens
        /// while ItemsSource is cleared. Indexes 1 to 5 follow the order of the OrderType list and
        /// pick the matching explanation. For index 0 the tip text is left as it was.
        /// </summary>
        private void cbOderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                int flag = cbOderType.SelectedIndex;
                ViewModel.OrderNum = flag >= 0 ? flag : 0;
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

        /// <summary>
        /// Arrow keys step the price. Left and Right move it by one tick, taken from
        /// Trade_ChangeLimit. Up and Down move it by ten units of the first decimal place at which
        /// the tick reaches 1. Other keys, or a price or tick that does not parse, change nothing.
        /// </summary>
        public void StayTransPriceTextBlock_KeyUp(object sender, KeyEventArgs e)
        {
            String edit = ViewModel.Trade_StayTransPrice;
            String strLimit = ViewModel.Trade_ChangeLimit;
            double dBegin = 0, dLimit = 0;
            bool bSpin = e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down;

            if (!bSpin)
                return;
            if (Double.TryParse(edit, out dBegin) && Double.TryParse(strLimit, out dLimit))
            {
                switch (e.Key)
                {
                    case Key.Left:
                        dBegin -= dLimit;
                        break;

                    case Key.Right:
                        dBegin += dLimit;
                        break;

                    case Key.Up:
                        // Finds the smallest i from 0 to 5 with tick times 10^i of at least 1,
                        // then adds 10 times 10^-i. Tick 0.05 fails at i=0 (0.05) and i=1 (0.5)
                        // and passes at i=2 (5), so Up adds 0.1. Tick 1 adds 10, and tick 0.2 adds
                        // 1. A tick below 0.00001 never passes, and the price stays the same.
                        for (int i = 0; i < 6; i++)
                        {
                            double dCompare = dLimit / Math.Pow(10.0, (double)-1 * i);
                            if (dCompare >= 1)
                            {
                                dBegin += 10 * Math.Pow(10.0, (double)-1 * i);
                                break;
                            }
                        }
                        break;

                    case Key.Down:
                        for (int i = 0; i < 6; i++)
                        {
                            double dCompare = dLimit / Math.Pow(10.0, (double)-1 * i);
                            if (dCompare >= 1)
                            {
                                dBegin -= 10 * Math.Pow(10.0, (double)-1 * i);
                                break;
                            }
                        }
                        break;
                }

                // A result of exactly 0 is not written back, so the field keeps its old text.
                if (dBegin != 0)
                    ViewModel.Trade_StayTransPrice = dBegin.ToString();
            }
        }

        /// <summary>
        /// Same stepping rules as StayTransPriceTextBlock_KeyUp, applied to the trigger price.
        /// </summary>
        public void TriggerPriceTextBlock_KeyUp(object sender, KeyEventArgs e)
        {
            String edit = ViewModel.Trade_TriggerPrice;
            String strLimit = ViewModel.Trade_ChangeLimit;
            double dBegin = 0, dLimit = 0;
            bool bSpin = e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down;

            if (!bSpin)
                return;
            if (Double.TryParse(edit, out dBegin) && Double.TryParse(strLimit, out dLimit))
            {
                switch (e.Key)
                {
                    case Key.Left:
                        dBegin -= dLimit;
                        break;

                    case Key.Right:
                        dBegin += dLimit;
                        break;

                    case Key.Up:
                        for (int i = 0; i < 6; i++)
                        {
                            double dCompare = dLimit / Math.Pow(10.0, (double)-1 * i);
                            if (dCompare >= 1)
                            {
                                dBegin += 10 * Math.Pow(10.0, (double)-1 * i);
                                break;
                            }
                        }
                        break;

                    case Key.Down:
                        for (int i = 0; i < 6; i++)
                        {
                            double dCompare = dLimit / Math.Pow(10.0, (double)-1 * i);
                            if (dCompare >= 1)
                            {
                                dBegin -= 10 * Math.Pow(10.0, (double)-1 * i);
                                break;
                            }
                        }
                        break;
                }

                if (dBegin != 0)
                    ViewModel.Trade_TriggerPrice = dBegin.ToString();
            }
        }
        /// <summary>
        /// Hides the tick tip and then checks that the typed price is a whole multiple of the
        /// selected product's tick. An empty or unparsable price, a missing product or tick, and a
        /// tick of 0 all skip the check.
        /// </summary>
        private void txtStayTransPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceChangTip.Visibility = Visibility.Collapsed;
            if (this.ViewModel != null)
            {
                double curTemp, chanTemp;
                if (String.IsNullOrEmpty(ViewModel.Trade_StayTransPrice) || !Double.TryParse(ViewModel.Trade_StayTransPrice, out curTemp))
                    return;
                if (ViewModel.Trade_SelectedProduct != null && !String.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.changeLimit))
                {
                    if (Double.TryParse(ViewModel.Trade_SelectedProduct.changeLimit, out chanTemp) && chanTemp != 0)
                    {
                        decimal dTemp;
                        // The remainder is taken in decimal rather than double. Prices such as
                        // 350.15 with tick 0.05 should divide evenly, and the double remainder can
                        // come out as a tiny nonzero value. With price 350.13 the remainder is
                        // 0.03, so the field is cleared and refocused and the tip is shown.
                        dTemp = (decimal)curTemp % (decimal)chanTemp;

                        if (dTemp != 0)
                        {
                            txtStayTransPrice.Text = "";
                            txtStayTransPrice.Focus();
                            // The tip text gets its "changeLimit" placeholder replaced with the
                            // view model's Trade_ChangeLimit, while the check above used the
                            // product's changeLimit.
                            CTSMessageBox.Show(FuturesGoldValues.ChangeLimitTips.Replace("changeLimit", this.ViewModel.Trade_ChangeLimit));
                        }
                    }
                }
            }
        }

        private void txtStayTransPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceChangTip.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same tick-multiple check as txtStayTransPrice_LostFocus, applied to the trigger price,
        /// with its own tip panel.
        /// </summary>
        private void txtTriggerPrice_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceChangTipInTrigger.Visibility = Visibility.Collapsed;
            if (this.ViewModel != null)
            {
                double curTemp, chanTemp;
                if (String.IsNullOrEmpty(ViewModel.Trade_TriggerPrice) || !Double.TryParse(ViewModel.Trade_TriggerPrice, out curTemp))
                    return;
                if (ViewModel.Trade_SelectedProduct != null && !String.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.changeLimit))
                {
                    if (Double.TryParse(ViewModel.Trade_SelectedProduct.changeLimit, out chanTemp) && chanTemp != 0)
                    {
                        decimal dTemp;
                        dTemp = (decimal)curTemp % (decimal)chanTemp;

                        if (dTemp != 0)
                        {
                            txtTriggerPrice.Text = "";
                            txtTriggerPrice.Focus();
                            String sTemp = null;
                            sTemp = FuturesGoldValues.ChangeLimitTips.Replace("changeLimit", this.ViewModel.Trade_ChangeLimit);
                            // Swaps the word 委托 for 触发 in the shared tip, so the message names the
                            // trigger price rather than the order price.
                            sTemp = sTemp.Replace("委托", "触发");
                            CTSMessageBox.Show(sTemp);
                        }
                    }
                }
            }
        }
        private void txtTriggerPrice_GotFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceChangTipInTrigger.Visibility = Visibility.Visible;
        }

    }
}
