/*
 * Code-behind for a WPF user control that edits a stay-trade order against an AcctMetalViewModel,
 * which it takes from DataContext when the control loads. Changes to radio buttons and combo boxes
 * go into the view model through small Checked and SelectionChanged handlers. The product-slot and
 * stay-type combos first check the selection against the product's comType list and trade time.
 * View-model PropertyChanged notifications come back through ViewModel_PropertyChanged, which
 * re-syncs the radios, moves focus, swaps labels and resizes the first row of gridTrade. Reset
 * puts the form back to its defaults; it runs on load, from the reset button and on the
 * Trade_Reset and Trade_ResetWithoutTradeStay notifications.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.AcctMetal.Models;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    public partial class TradeControl_StayTradeControl : UserControl
    {

        #region “属性”

        /// <summary>
        /// 当前VM
        /// </summary>
        private AcctMetalViewModel ViewModel;

        /// <summary>
        /// Set only by the one-argument constructor. It decides which Reset flags run on load and
        /// from the reset button. When true, the reset button keeps the current product and does
        /// not jump to DefaultProductPosition, and the load-time Reset keeps any Trade_TransAmt
        /// already in the view model.
        /// </summary>
        private bool m_IsPicTrade = false; //是否图形界面挂单交易

        #endregion


        #region “构造初始化”

        /// <summary>
        /// 构造函数
        /// </summary>
        public TradeControl_StayTradeControl()
        {
            // InitializeComponent creates the named controls. Their handlers are attached later in
            // Loaded rather than here, because by then DataContext is expected to hold the view
            // model that every handler reads through the ViewModel field.
            InitializeComponent();

            // Loaded and Unloaded work as a pair. Loaded reads DataContext and subscribes to the
            // view model; Unloaded removes that subscription and clears both the field and
            // DataContext.
            Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }

        /// <summary>
        /// Picture-trade variant of the constructor. It sets m_IsPicTrade before
        /// InitializeComponent, so the flag is already in place when Loaded chooses the Reset
        /// arguments and when btRest_Click runs.
        /// </summary>
        public TradeControl_StayTradeControl(bool isPicTrade)
        {
            m_IsPicTrade = true; //标识为图形界面挂单交易

            InitializeComponent();

            Loaded += new RoutedEventHandler(TradeControl_StayTradeControl_Loaded);
            Unloaded += new RoutedEventHandler(TradeControl_StayTradeControl_Unloaded);
        }

        /// <summary>
        /// Removes the PropertyChanged handler so the view model no longer keeps this control
        /// reachable through its event. It then drops the field. The null check lets Unloaded run
        /// safely when Loaded never stored a view model.
        /// </summary>
        private void TradeControl_StayTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;

            }
            // Setting DataContext to null also cuts the XAML bindings of this control and its
            // children off from the view model.
            DataContext = null;
        }

        /// <summary>
        /// Sets up the control in a fixed order: read the view model, subscribe to PropertyChanged,
        /// choose the trade button style, attach the radio and combo handlers, then call Reset.
        /// Reset comes last. Its view-model writes and its SelectedIndex/SelectedValue changes then
        /// reach ViewModel_PropertyChanged and the combo validators, and the radios, labels and
        /// layout end up matching the defaults.
        /// </summary>
        private void TradeControl_StayTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null for any DataContext that is not an AcctMetalViewModel.
            ViewModel = this.DataContext as AcctMetalViewModel;
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);

            // The simulation interface uses the NormalBlueButton style and hides the set-default
            // link. Otherwise the button uses NormalRedButton. Both styles are looked up by key in
            // the application resources and cast to Style.
            if (GlobalValues.IsSimulationInterface)
            {
                btTrade.Style = (Style)Application.Current.Resources["NormalBlueButton"];
                tbTradeSetDefault.Visibility = Visibility.Collapsed;
            }
            else
            {
                btTrade.Style = (Style)Application.Current.Resources["NormalRedButton"];
            }
            // The radio handlers are attached here, after ViewModel is assigned, because each of
            // them reads and writes the ViewModel field directly.
            rbCashSign0.Checked += new RoutedEventHandler(rbCashSign0_Checked);
            rbCashSign1.Checked += new RoutedEventHandler(rbCashSign1_Checked);
            rbCashSign2.Checked += new RoutedEventHandler(rbCashSign2_Checked);
            rbOrientation1.Checked += new RoutedEventHandler(rbOrientation1_Checked);
            rbOrientation2.Checked += new RoutedEventHandler(rbOrientation2_Checked);
            rbSMSConfirm0.Checked += new RoutedEventHandler(rbSMSConfirm0_Checked);
            rbSMSConfirm1.Checked += new RoutedEventHandler(rbSMSConfirm1_Checked);

            rbAddDirection0.Checked += new RoutedEventHandler(rbAddDirection0_Checked);
            rbAddDirection1.Checked += new RoutedEventHandler(rbAddDirection1_Checked);

            this.rbCurrType1.Checked += new RoutedEventHandler(rbCurrType1_Checked);
            this.rbCurrType2.Checked += new RoutedEventHandler(rbCurrType2_Checked);

            // The four slot combos and the stay-type and main product combos get validating
            // handlers before Reset runs. The index and value writes that Reset makes on them
            // therefore go through the same checks as a user selection.
            this.cbTradeFirstProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeFirstProduct_SelectionChanged);
            this.cbTradeSecondProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeSecondProduct_SelectionChanged);
            this.cbTradeThirdProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeThirdProduct_SelectionChanged);
            this.cbTradeForthProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeForthProduct_SelectionChanged);

            this.cbStayType.SelectionChanged += new SelectionChangedEventHandler(cbStayType_SelectionChanged);
            this.cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);

            // Neither branch moves the product combo on load, because isResetProduct is false in
            // both. They differ only in the second flag. The picture-trade form keeps
            // Trade_TransAmt, and the normal form clears it and writes cash sign "1" before the
            // tradeCurr mapping in Reset.
            if (m_IsPicTrade)
            {
                Reset(false, false);
            }
            else
            {
                Reset(false, true);
            }

        }

        /// <summary>
        /// Checks the first slot's product in three steps. On failure, each step shows a message
        /// and sets the combo back to index 0. The steps are: the product must differ from the
        /// products in the other three slots; CheckTradeTime with flag "0" must accept its
        /// tradeTime; and its comType must list the selected stay type. The steps are not
        /// exclusive. After a reset to index 0, the later checks read Trade_SelectedProductYDD1
        /// again and act on whatever it holds then.
        /// </summary>
        private void cbTradeFirstProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // A productID of "-1" marks a slot with no product chosen. Every check below skips
            // that slot, and a null slot as well.
            if (ViewModel != null)
            {
                //判断是否选择重复的品种
                if (ViewModel.Trade_SelectedProductYDD1 != null && ViewModel.Trade_SelectedProductYDD1.productID != "-1")
                {
                    // An empty slot never matches here: this slot's id is already known not to be
                    // "-1", so a "-1" in another slot cannot equal it.
                    if (ViewModel.Trade_SelectedProductYDD1.productID == ViewModel.Trade_SelectedProductYDD2.productID ||
                       ViewModel.Trade_SelectedProductYDD1.productID == ViewModel.Trade_SelectedProductYDD3.productID ||
                       ViewModel.Trade_SelectedProductYDD1.productID == ViewModel.Trade_SelectedProductYDD4.productID)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError50);
                        // Writing SelectedIndex raises SelectionChanged again, so this handler
                        // runs again for the item at index 0.
                        this.cbTradeFirstProduct.SelectedIndex = 0;
                    }
                }

                // 判断所选对锁品种的交易时间
                if (ViewModel.Trade_SelectedProductYDD1 != null && ViewModel.Trade_SelectedProductYDD1.productID != "-1")
                {
                    // CheckTradeTime is called with "0" here and with "1" from Reset. Here only
                    // its boolean result matters: false rejects the slot.
                    if (!ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProductYDD1.tradeTime, "0"))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.TradeTime_Error1);
                        this.cbTradeFirstProduct.SelectedIndex = 0;
                    }
                }

                //判断所选对锁品种的有效期类型
                if (ViewModel.Trade_SelectedProductYDD1 != null && ViewModel.Trade_SelectedProductYDD1.productID != "-1")
                {
                    if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProductYDD1.comType))
                    {
                        // comType is a '|'-separated list of entries of the form id-value, and
                        // only the part before '-' is compared with StayTypeID. Example: comType
                        // "1-a|3-b" with StayTypeID "3" does not match on "1", matches on "3", and
                        // the loop stops.
                        string[] arrComTypes = ViewModel.Trade_SelectedProductYDD1.comType.Split(new char[] { '|' });
                        
                        bool mSelected = false;
                        foreach (String item in arrComTypes)
                        {
                            string[] arrItem = item.Split(new char[] { '-' });
                            // An entry that does not split into exactly two parts (no '-' or more
                            // than one) is logged and skipped, so it can never count as a match.
                            if (arrItem.Length == 2)
                            {
                                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                {
                                    mSelected = true;
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                            }
                        }

                        // No entry matched, so this product does not offer the selected stay type.
                        // The message puts the product name between the two tip texts, and the
                        // slot goes back to index 0.
                        if (!mSelected)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + ViewModel.Trade_SelectedProductYDD1.productName + AcctMetalTipMessages.Trade_CheckError64);
                            this.cbTradeFirstProduct.SelectedIndex = 0;
                        }
                        else
                        {
                            // A match rebuilds the slot stay-time choices through InitStayTimeYDD.
                            // The empty-comType branch below does the same.
                            ViewModel.InitStayTimeYDD();
                        }

                    }
                    else
                    {
                        // A null or empty comType places no limit on the stay type, so the slot is
                        // accepted without looping.
                        ViewModel.InitStayTimeYDD();
                    }
                }
            }
        }

        /// <summary>
        /// Same three checks as the first slot, with slot two compared against slots one, three and
        /// four. A failure resets cbTradeSecondProduct.
        /// </summary>
        private void cbTradeSecondProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                //判断是否选择重复的品种
                if (ViewModel.Trade_SelectedProductYDD2 != null && ViewModel.Trade_SelectedProductYDD2.productID != "-1")
                {
                    if (ViewModel.Trade_SelectedProductYDD2.productID == ViewModel.Trade_SelectedProductYDD1.productID ||
                       ViewModel.Trade_SelectedProductYDD2.productID == ViewModel.Trade_SelectedProductYDD3.productID ||
                       ViewModel.Trade_SelectedProductYDD2.productID == ViewModel.Trade_SelectedProductYDD4.productID)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError50);
                        this.cbTradeSecondProduct.SelectedIndex = 0;
                    }
                }

                // 判断所选对锁品种的交易时间
                if (ViewModel.Trade_SelectedProductYDD2 != null && ViewModel.Trade_SelectedProductYDD2.productID != "-1")
                {
                    // Trade time is checked with flag "0", the same as for the other slots.
                    if (!ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProductYDD2.tradeTime, "0"))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.TradeTime_Error1);
                        this.cbTradeSecondProduct.SelectedIndex = 0;
                    }
                }

                //判断所选对锁品种的有效期类型
                if (ViewModel.Trade_SelectedProductYDD2 != null && ViewModel.Trade_SelectedProductYDD2.productID != "-1")
                {
                    if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProductYDD2.comType))
                    {
                        // Same comType parsing: '|' separates entries, '-' separates the id
                        // compared with StayTypeID from the rest of the entry.
                        string[] arrComTypes = ViewModel.Trade_SelectedProductYDD2.comType.Split(new char[] { '|' });
                        bool mSelected = false;
                        foreach (String item in arrComTypes)
                        {
                            string[] arrItem = item.Split(new char[] { '-' });
                            if (arrItem.Length == 2)
                            {
                                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                {
                                    mSelected = true;
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                            }
                        }

                        if (!mSelected)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + ViewModel.Trade_SelectedProductYDD2.productName + AcctMetalTipMessages.Trade_CheckError64);
                            this.cbTradeSecondProduct.SelectedIndex = 0;
                        }
                        else
                        {
                            ViewModel.InitStayTimeYDD();
                        }

                    }
                    else
                    {
                        ViewModel.InitStayTimeYDD();
                    }
                }
            }

        }

        /// <summary>
        /// 三
        /// </summary>
        private void cbTradeThirdProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Slot-three version of the same checks, compared against slots one, two and four. A
            // failure resets cbTradeThirdProduct to index 0.
            if (ViewModel != null)
            {
                //判断是否选择重复的品种
                if (ViewModel.Trade_SelectedProductYDD3 != null && ViewModel.Trade_SelectedProductYDD3.productID != "-1")
                {
                    if (ViewModel.Trade_SelectedProductYDD3.productID == ViewModel.Trade_SelectedProductYDD1.productID ||
                       ViewModel.Trade_SelectedProductYDD3.productID == ViewModel.Trade_SelectedProductYDD2.productID ||
                       ViewModel.Trade_SelectedProductYDD3.productID == ViewModel.Trade_SelectedProductYDD4.productID)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError50);
                        this.cbTradeThirdProduct.SelectedIndex = 0;
                    }
                }

                // 判断所选对锁品种的交易时间
                if (ViewModel.Trade_SelectedProductYDD3 != null && ViewModel.Trade_SelectedProductYDD3.productID != "-1")
                {
                    if (!ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProductYDD3.tradeTime, "0"))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.TradeTime_Error1);
                        this.cbTradeThirdProduct.SelectedIndex = 0;
                    }
                }


                //判断所选对锁品种的有效期类型
                if (ViewModel.Trade_SelectedProductYDD3 != null && ViewModel.Trade_SelectedProductYDD3.productID != "-1")
                {
                    if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProductYDD3.comType))
                    {
                        // Matching against the selected stay type works as for slot one; a match
                        // or an empty comType calls InitStayTimeYDD.
                        string[] arrComTypes = ViewModel.Trade_SelectedProductYDD3.comType.Split(new char[] { '|' });
                        bool mSelected = false;
                        foreach (String item in arrComTypes)
                        {
                            string[] arrItem = item.Split(new char[] { '-' });
                            if (arrItem.Length == 2)
                            {
                                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                {
                                    mSelected = true;
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                            }
                        }

                        if (!mSelected)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + ViewModel.Trade_SelectedProductYDD3.productName + AcctMetalTipMessages.Trade_CheckError64);
                            this.cbTradeThirdProduct.SelectedIndex = 0;
                        }
                        else
                        {
                            ViewModel.InitStayTimeYDD();
                        }

                    }
                    else
                    {
                        ViewModel.InitStayTimeYDD();
                    }
                }
            }
        }

        /// <summary>
        /// Slot-four version, compared against slots one to three. A failure resets
        /// cbTradeForthProduct to index 0, which raises this handler again.
        /// </summary>
        private void cbTradeForthProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                //判断是否选择重复的品种
                if (ViewModel.Trade_SelectedProductYDD4 != null && ViewModel.Trade_SelectedProductYDD4.productID != "-1")
                {
                    if (ViewModel.Trade_SelectedProductYDD4.productID == ViewModel.Trade_SelectedProductYDD1.productID ||
                       ViewModel.Trade_SelectedProductYDD4.productID == ViewModel.Trade_SelectedProductYDD2.productID ||
                       ViewModel.Trade_SelectedProductYDD4.productID == ViewModel.Trade_SelectedProductYDD3.productID)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError50);
                        this.cbTradeForthProduct.SelectedIndex = 0;
                    }
                }

                //判断所选对锁品种的交易时间
                if (ViewModel.Trade_SelectedProductYDD4 != null && ViewModel.Trade_SelectedProductYDD4.productID != "-1")
                {
                    if (!ViewModel.CheckTradeTime(ViewModel.Trade_SelectedProductYDD4.tradeTime, "0"))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.TradeTime_Error1);
                        this.cbTradeForthProduct.SelectedIndex = 0;
                    }
                }

                //判断所选对锁品种的有效期类型
                if (ViewModel.Trade_SelectedProductYDD4 != null && ViewModel.Trade_SelectedProductYDD4.productID != "-1")
                {
                    if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProductYDD4.comType))
                    {
                        // Same id-value parsing of comType as the other slots; malformed entries
                        // are logged through WriteRuntimeLog.
                        string[] arrComTypes = ViewModel.Trade_SelectedProductYDD4.comType.Split(new char[] { '|' });
                        bool mSelected = false;
                        foreach (String item in arrComTypes)
                        {
                            string[] arrItem = item.Split(new char[] { '-' });
                            if (arrItem.Length == 2)
                            {
                                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                {
                                    mSelected = true;
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                            }
                        }

                        if (!mSelected)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + ViewModel.Trade_SelectedProductYDD4.productName + AcctMetalTipMessages.Trade_CheckError64);
                            this.cbTradeForthProduct.SelectedIndex = 0;
                        }
                        else
                        {
                            ViewModel.InitStayTimeYDD();
                        }

                    }
                    else
                    {
                        ViewModel.InitStayTimeYDD();
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the stay type changes and checks it against the main product's comType. Stay
        /// type "6" is not checked here. When the type is not listed, the user is told and the
        /// combo falls back to the id of the first comType entry. Example: comType "2-x|4-y" with
        /// type "3" selected sets SelectedValue to "2". That raises this handler again, which finds
        /// "2" in the list and stops.
        /// </summary>
        private void cbStayType_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                //判断所选品种的交易类型
                if (ViewModel.StayTrade_SelectedStayType != null)
                {
                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID != "6")
                    {
                        // As in the slot handlers, an empty comType leaves any stay type allowed.
                        if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.comType))
                        {
                            string[] arrComTypes = ViewModel.Trade_SelectedProduct.comType.Split(new char[] { '|' });
                            bool mSelected = false;
                            foreach (String item in arrComTypes)
                            {
                                string[] arrItem = item.Split(new char[] { '-' });
                                if (arrItem.Length == 2)
                                {
                                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                    {
                                        mSelected = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                                }
                            }

                            if (!mSelected)
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + ViewModel.Trade_SelectedProduct.productName + AcctMetalTipMessages.Trade_CheckError64);
                                // The fallback takes the text before the first '-' in the first
                                // entry, or the whole entry if it has no '-'.
                                this.cbStayType.SelectedValue = arrComTypes[0].Split(new char[] { '-' })[0];
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 合约下单选定后处理挂单类型校验
        /// </summary>
        private void cbTradeProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Runs the same stay-type check when the main product changes, with two differences:
            // it shows no message, and it does not skip type "6". A stay type the new product does
            // not list is silently replaced by the first type it does list.
            if (ViewModel != null)
            {
                //判断所选品种的交易类型
                if (ViewModel.StayTrade_SelectedStayType != null)
                {
                    if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.comType))
                    {
                        string[] arrComTypes = ViewModel.Trade_SelectedProduct.comType.Split(new char[] { '|' });
                        bool mSelected = false;
                        foreach (String item in arrComTypes)
                        {
                            string[] arrItem = item.Split(new char[] { '-' });
                            if (arrItem.Length == 2)
                            {
                                if (ViewModel.StayTrade_SelectedStayType.StayTypeID == arrItem[0])
                                {
                                    mSelected = true;
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + item);
                            }
                        }

                        if (!mSelected)
                        {
                            // Setting SelectedValue raises cbStayType_SelectionChanged, which
                            // checks the new type again against the same product.
                            this.cbStayType.SelectedValue = arrComTypes[0].Split(new char[] { '-' })[0];
                        }
                    }
                }
            }

        }
        #endregion


        #region “界面事件”

        /// <summary>
        /// Each radio Checked handler writes its value only when the view model holds a different
        /// one. A Checked event caused by ViewModel_PropertyChanged setting IsChecked therefore
        /// does not write the same value back. rbCashSign0, 1 and 2 stand for "0", "1" and "2".
        /// </summary>
        private void rbCashSign0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "0")
            {
                ViewModel.Trade_CashSign = "0";
            }
        }

        private void rbCashSign1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "1")
            {
                ViewModel.Trade_CashSign = "1";
            }
        }

        private void rbCashSign2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CashSign != "2")
            {
                ViewModel.Trade_CashSign = "2";
            }
        }

        /// <summary>
        /// rbOrientation1 stands for Trade_Orientation true and rbOrientation2 for false.
        /// ViewModel_PropertyChanged keeps the two radios opposite.
        /// </summary>
        private void rbOrientation1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation != true)
            {
                ViewModel.Trade_Orientation = true;
                
            }
        }

        private void rbOrientation2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_Orientation != false)
            {
                ViewModel.Trade_Orientation = false;
            }
        }

        /// <summary>
        /// rbSMSConfirm1 stands for StayTrade_SMSConfirm true and rbSMSConfirm0 for false.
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

        /// <summary>
        /// The add-direction radios are one off from their names: rbAddDirection0 writes "1" and
        /// rbAddDirection1 writes "2". Reset writes "0", which neither radio stands for.
        /// </summary>
        private void rbAddDirection0_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_AddDirection != "1")
            {
                ViewModel.StayTrade_AddDirection = "1";
            }
        }

        private void rbAddDirection1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.StayTrade_AddDirection != "2")
            {
                ViewModel.StayTrade_AddDirection = "2";
            }
        }

        /// <summary>
        /// rbCurrType1 stands for Trade_CurrencyType true and rbCurrType2 for false. The change
        /// shows up in the layout only while stay type "6" is selected.
        /// </summary>
        private void rbCurrType1_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CurrencyType != true)
            {
                ViewModel.Trade_CurrencyType = true;
            }
        }


        private void rbCurrType2_Checked(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_CurrencyType != false)
            {
                ViewModel.Trade_CurrencyType = false;
            }
        }  

        /// <summary>
        /// ViewModel属性改变
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 交易方向
            if (e.PropertyName == "Trade_Orientation")
            {
                // IsChecked is a bool?, so a null IsChecked also compares unequal to the
                // view-model value. Both radios are set explicitly instead of relying on radio
                // grouping, so the pair ends as checked/unchecked in the order given by
                // Trade_Orientation.
                if (rbOrientation1.IsChecked != ViewModel.Trade_Orientation || !rbOrientation1.IsChecked.HasValue)
                {
                    rbOrientation1.IsChecked = ViewModel.Trade_Orientation;
                }
                if (rbOrientation2.IsChecked == ViewModel.Trade_Orientation)
                {
                    rbOrientation2.IsChecked = !ViewModel.Trade_Orientation;
                }
                if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
                {
                    if (ViewModel.Trade_Orientation != true)
                    {
                        tbTradeMaxAmt.ToolTip = null;
                    }
                    else
                    {
                        tbTradeMaxAmt.ToolTip = null;
                    }
                }
            }
            // 现金标记
            if (e.PropertyName == "Trade_CashSign")
            {
                // Exactly one cash-sign radio is left checked for "0", "1" or "2". Any other value
                // leaves all three as they were.
                if (ViewModel.Trade_CashSign == "0")
                {
                    rbCashSign0.IsChecked = true;
                    rbCashSign1.IsChecked = false;
                    rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "1")
                {
                    rbCashSign1.IsChecked = true;
                    rbCashSign0.IsChecked = false;
                    rbCashSign2.IsChecked = false;
                }
                else if (ViewModel.Trade_CashSign == "2")
                {
                    rbCashSign2.IsChecked = true;
                    rbCashSign0.IsChecked = false;
                    rbCashSign1.IsChecked = false;
                }
            }
            // 手机确认
            if (e.PropertyName == "StayTrade_SMSConfirm")
            {
                // Same pattern as orientation: rbSMSConfirm1 follows StayTrade_SMSConfirm and
                // rbSMSConfirm0 is set to its opposite.
                if (rbSMSConfirm1.IsChecked != ViewModel.StayTrade_SMSConfirm || !rbSMSConfirm1.IsChecked.HasValue)
                {
                    rbSMSConfirm1.IsChecked = ViewModel.StayTrade_SMSConfirm;
                }
                if (rbSMSConfirm0.IsChecked == ViewModel.StayTrade_SMSConfirm)
                {
                    rbSMSConfirm0.IsChecked = !ViewModel.StayTrade_SMSConfirm;
                }
            }
            //截断类型单选
            if (e.PropertyName == "StayTrade_AddDirection")
            {
                // "1" checks rbAddDirection0 and "2" checks rbAddDirection1. Any other value,
                // including the "0" written by Reset, clears both.
                if (ViewModel.StayTrade_AddDirection == "1")
                {
                    rbAddDirection0.IsChecked = true;
                    rbAddDirection1.IsChecked = false;
                }
                else if (ViewModel.StayTrade_AddDirection == "2")
                {
                    rbAddDirection0.IsChecked = false;
                    rbAddDirection1.IsChecked = true;
                }
                else
                {
                    rbAddDirection0.IsChecked = false;
                    rbAddDirection1.IsChecked = false;
                }
            }

            // 货币类型
            if (e.PropertyName == "Trade_CurrencyType")
            {
                // Currency type affects the view only while stay type "6" is selected. For other
                // types the currency radios and the cash-sign row are left as they are.
                if (ViewModel.StayTrade_SelectedStayType != null && ViewModel.StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    if (rbCurrType1.IsChecked != ViewModel.Trade_CurrencyType || !rbCurrType1.IsChecked.HasValue)
                    {
                        rbCurrType1.IsChecked = ViewModel.Trade_CurrencyType;
                    }
                    if (rbCurrType2.IsChecked == ViewModel.Trade_CurrencyType)
                    {
                        rbCurrType2.IsChecked = !ViewModel.Trade_CurrencyType;
                    }

                    // With the second currency radio checked, the cash-sign row is shown and each
                    // cash-sign radio becomes visible when the IndexOf test finds its digit in
                    // AcctMetalValues.cashSign_S. This block only makes radios visible; it never
                    // hides one. With the first radio checked, the whole row is collapsed instead.
                    if (rbCurrType2.IsChecked == true)
                    {
                        ViewModel.Trade_CashSignVisibility = Visibility.Visible;

                        string cashSigns = AcctMetalValues.cashSign_S;
                        if (cashSigns.IndexOf("0") > 0)
                        {
                            rbCashSign0.Visibility = Visibility.Visible;
                        }
                        if (cashSigns.IndexOf("1") > 0)
                        {
                            rbCashSign1.Visibility = Visibility.Visible;
                        }
                        if (cashSigns.IndexOf("2") > 0)
                        {
                            rbCashSign2.Visibility = Visibility.Visible;
                        }
                    }
                    else if (rbCurrType1.IsChecked == true)
                    {
                        ViewModel.Trade_CashSignVisibility = Visibility.Collapsed;
                    }
                }
            }

            // 交易界面对锁数量输入框获得焦点
            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                // The view model asks for focus by raising one of the focus properties with the
                // value true. The view answers by calling Focus on the matching text box. A false
                // value does nothing, so these blocks only move focus and never clear it.
                if (ViewModel.Trade_TransAmtFocus == true)
                {
                    txtAmt.Focus();
                }
            }
            if (e.PropertyName == "Trade_TransAmtFocusYDD1")
            {
                if (ViewModel.Trade_TransAmtFocusYDD1 == true)
                {
                    txtAmtYDD1.Focus();
                }
            }
            if (e.PropertyName == "Trade_TransAmtFocusYDD2")
            {
                if (ViewModel.Trade_TransAmtFocusYDD2 == true)
                {
                    txtAmtYDD2.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD3")
            {
                if (ViewModel.Trade_TransAmtFocusYDD3 == true)
                {
                    txtAmtYDD3.Focus();
                }
            }

            if (e.PropertyName == "Trade_TransAmtFocusYDD4")
            {
                if (ViewModel.Trade_TransAmtFocusYDD4 == true)
                {
                    txtAmtYDD4.Focus();
                }
            }


            // 挂单界面获利挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceHLFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceHLFocus == true)
                {
                    this.txtStayTransPrice_HL.Focus();
                }
            }

            // 挂单界面止损挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceZSFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceZSFocus == true)
                {
                    this.txtStayTransPriceZS.Focus();
                }
            }
            // 挂单界面追加获利挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceHLAddFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceHLAddFocus == true)
                {
                    this.txtStayTransPrice_HL_Add.Focus();
                }
            }

            // 挂单界面追加止损挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceZSAddFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceZSAddFocus == true)
                {
                    this.txtStayTransPrice_ZS_Add.Focus();
                }
            }

            // 挂单界面下限挂价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceXHFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceXHFocus == true)
                {
                    this.txtStayTransPrice_XH.Focus();
                }
            }

            // 挂单界面下限挂价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceXHSFocus")
            {
                // The properties ending in XHS and CFS move focus to the second boxes,
                // txtStayTransPrice_XH2 and txtStayTransPrice_CF2. XH and CF go to the first
                // boxes.
                if (ViewModel.StayTrade_StayTransPriceXHSFocus == true)
                {
                    this.txtStayTransPrice_XH2.Focus();
                }
            }

            // 挂单界面上限挂价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceCFFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceCFFocus == true)
                {
                    this.txtStayTransPrice_CF.Focus();
                }
            }

            // 挂单界面上限挂价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceCFSFocus")
            {
                if (ViewModel.StayTrade_StayTransPriceCFSFocus == true)
                {
                    this.txtStayTransPrice_CF2.Focus();
                }
            }

            // 挂单界面一对锁挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus1")
            {
                if (ViewModel.StayTrade_StayTransPriceYDDFocus1 == true)
                {
                    this.txtStayTransPrice_YDD1.Focus();
                }
            }

            // 挂单界面二对锁挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus2")
            {
                if (ViewModel.StayTrade_StayTransPriceYDDFocus2 == true)
                {
                    this.txtStayTransPrice_YDD2.Focus();
                }
            }

            // 挂单界面三对锁挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus3")
            {
                if (ViewModel.StayTrade_StayTransPriceYDDFocus3 == true)
                {
                    this.txtStayTransPrice_YDD3.Focus();
                }
            }

            // 挂单界面四对锁挂单价格输入框获得焦点
            if (e.PropertyName == "StayTrade_StayTransPriceYDDFocus4")
            {
                if (ViewModel.StayTrade_StayTransPriceYDDFocus4 == true)
                {
                    this.txtStayTransPrice_YDD4.Focus();
                }
            }

            // StayTrade_MobileNoFocus follows the same true-only rule and focuses the
            // mobile-number box.
            if (e.PropertyName == "StayTrade_MobileNoFocus")
            {
                if (ViewModel.StayTrade_MobileNoFocus == true)
                {
                    this.txtMobileNo.Focus();
                }
            }

            // 交易界面交易成功之后重置界面
            if (e.PropertyName == "Trade_Reset")
            {
                // Any Trade_Reset notification resets the form. True also moves the product combo
                // back to DefaultProductPosition, while false keeps the product and only re-checks
                // its trade time. Both clear Trade_TransAmt.
                if (ViewModel.Trade_Reset == true)
                {
                    Reset(true, true);
                }
                else
                {
                    Reset(false, true);
                }

            }

            // 交易界面交易成功之后重置界面(除了挂单)
            if (e.PropertyName == "Trade_ResetWithoutTradeStay")
            {
                // Only true triggers a reset here; a false notification is ignored.
                if (ViewModel.Trade_ResetWithoutTradeStay == true)
                {
                    Reset(true, true);
                }
            }

            if (e.PropertyName == "Trade_SelectedProductYDD1")
            {
                // A slot's average-price text is hidden only for the "-1" placeholder. A null slot
                // product leaves it visible.
                if (ViewModel.Trade_SelectedProductYDD1 != null && ViewModel.Trade_SelectedProductYDD1.productID == "-1")
                {
                    this.Txt_TradeAvgPrice_YDD1.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.Txt_TradeAvgPrice_YDD1.Visibility = Visibility.Visible;
                }
            }

            if (e.PropertyName == "Trade_SelectedProductYDD2")
            {
                if (ViewModel.Trade_SelectedProductYDD2 != null && ViewModel.Trade_SelectedProductYDD2.productID == "-1")
                {
                    this.Txt_TradeAvgPrice_YDD2.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.Txt_TradeAvgPrice_YDD2.Visibility = Visibility.Visible;
                }
            }

            if (e.PropertyName == "Trade_SelectedProductYDD3")
            {
                if (ViewModel.Trade_SelectedProductYDD3 != null && ViewModel.Trade_SelectedProductYDD3.productID == "-1")
                {
                    this.Txt_TradeAvgPrice_YDD3.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.Txt_TradeAvgPrice_YDD3.Visibility = Visibility.Visible;
                }
            }

            if (e.PropertyName == "Trade_SelectedProductYDD4")
            {
                if (ViewModel.Trade_SelectedProductYDD4 != null && ViewModel.Trade_SelectedProductYDD4.productID == "-1")
                {
                    this.Txt_TradeAvgPrice_YDD4.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.Txt_TradeAvgPrice_YDD4.Visibility = Visibility.Visible;
                }
            }
            
            // The label reads sell only for either product with Trade_Orientation true.
            // Every other product or direction reads buy.
            if (e.PropertyName == "Trade_Orientation")
            {
                if ((ViewModel.CurrentProduct == Products.AcctMetalSendBuy && ViewModel.Trade_Orientation == true) || (ViewModel.CurrentProduct == Products.AcctMetalBuySend && ViewModel.Trade_Orientation == true))
                {
                    this.PriceNameDir.Text = "卖出";
                }
                else
                {
                    this.PriceNameDir.Text = "买入";
                }
            
            }

            if (e.PropertyName == "IsDefaultProduct")
            {
                // The set-default link turns grey with an arrow cursor when the selected product
                // already has defaultFlag "1", and blue with a hand cursor otherwise. Reset
                // applies the same styling, so the link is correct before any IsDefaultProduct
                // notification arrives.
                if (ViewModel.Trade_SelectedProduct.defaultFlag == "1")
                {
                    this.tbTradeSetDefault.Foreground = System.Windows.Media.Brushes.Gray;
                    this.tbTradeSetDefault.Cursor = Cursors.Arrow;
                }
                else
                {
                    this.tbTradeSetDefault.Foreground = System.Windows.Media.Brushes.Blue;
                    this.tbTradeSetDefault.Cursor = Cursors.Hand;
                }
            }
            if (e.PropertyName == "StayTrade_SelectedStayType") 
            { 
                // First restores the single-product direction row and the default direction
                // caption, then lets the stay type override labels, visibility and row height.
                // Type "3" relabels both amount labels and hides both cap prices. Type "1" shows
                // only CapPriceHL and type "2" only CapPriceZS. Other types keep whatever labels
                // an earlier selection set.
                if (ViewModel.StayTrade_SelectedStayType != null)
                {
                    Trade_DirectionShow.Text = "交易类型：";
                    TradeDirection.Visibility = Visibility.Visible;
                    TradeDirectionYDD.Visibility = Visibility.Collapsed;

                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                    {
                        PriceNameHL.Text = "获利挂单交易金额：";
                        PriceNameZS.Text = "止损挂单交易金额：";
                        CapPriceHL.Visibility = Visibility.Collapsed;
                        CapPriceZS.Visibility = Visibility.Collapsed;
                    }
                    else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "1")
                    {
                        PriceNameHL.Text = "交易金额：";
                        PriceNameZS.Text = "交易金额：";
                        CapPriceHL.Visibility = Visibility.Visible;
                        CapPriceZS.Visibility = Visibility.Collapsed;
                    }
                    else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "2")
                    {
                        PriceNameHL.Text = "交易金额：";
                        PriceNameZS.Text = "交易金额：";
                        CapPriceHL.Visibility = Visibility.Collapsed;
                        CapPriceZS.Visibility = Visibility.Visible;
                       
                    }

                    // Type "4" changes only the direction caption. It is tested separately from
                    // the "1"/"2"/"3" chain, so its caption sits on top of the labels left from
                    // earlier.
                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "4")
                    {
                        Trade_DirectionShow.Text = "首笔挂单交易类型：";
                    }
                    // Type "6" hides the main product picker, average price and amount, because
                    // the four product slots carry those values. Only AcctMetalSendBuy swaps in the
                    // multi-product direction row.
                    if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "6")
                    {
                        txt_TradeProductsShow.Visibility = Visibility.Collapsed;
                        txt_TradeAvgPrice.Visibility = Visibility.Collapsed;
                        txt_TransAmt.Visibility = Visibility.Collapsed;
                        if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
                        {
                            TradeDirection.Visibility = Visibility.Collapsed;
                            TradeDirectionYDD.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        // For types other than "6", the product picker row is shown only when
                        // Trade_IsTradeShow is 0 and Trade_IsEmptyProductShow is Collapsed;
                        // otherwise its visibility is left unchanged. The average price and amount
                        // rows are always shown again.
                        if (ViewModel.Trade_IsTradeShow == 0 && ViewModel.Trade_IsEmptyProductShow == Visibility.Collapsed)
                        {
                            txt_TradeProductsShow.Visibility = Visibility.Visible;
                        }
                        txt_TradeAvgPrice.Visibility = Visibility.Visible;
                        txt_TransAmt.Visibility = Visibility.Visible;
                    }
                    if (ViewModel.StayTrade_SelectedStayType != null)
                    {
                        // The height of the first row depends on the stay type and on the
                        // product's add settings (addFlag "1" and addRule containing the type id
                        // as a substring). The simulation interface subtracts 100 instead of 50.
                        // Examples outside simulation: type "3" with addFlag "1" and addRule "13"
                        // gives 600 - 50 = 550, type "6" gives 780 - 50 = 730, and type "5" gives
                        // 440 - 50 = 390.
                        int yOffset = GlobalValues.IsSimulationInterface ? 100 : 50;
                        if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "1" || ViewModel.StayTrade_SelectedStayType.StayTypeID == "2")
                        {
                            // addRule.IndexOf is a substring search, so any addRule text that
                            // contains the single-character id counts. The empty check is applied
                            // only to addFlag.
                            if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.addFlag) && ViewModel.Trade_SelectedProduct.addFlag == "1" && ViewModel.Trade_SelectedProduct.addRule.IndexOf(ViewModel.StayTrade_SelectedStayType.StayTypeID) != -1)
                            {
                                gridTrade.RowDefinitions[0].Height = new GridLength(530 - yOffset);
                            }
                            else
                            {
                                gridTrade.RowDefinitions[0].Height = new GridLength(480 - yOffset);
                            }

                        }
                        else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "3")
                        {
                            if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.addFlag) && ViewModel.Trade_SelectedProduct.addFlag == "1" && ViewModel.Trade_SelectedProduct.addRule.IndexOf(ViewModel.StayTrade_SelectedStayType.StayTypeID) != -1)
                            {
                                gridTrade.RowDefinitions[0].Height = new GridLength(600 - yOffset);
                            }
                            else
                            {
                                gridTrade.RowDefinitions[0].Height = new GridLength(530 - yOffset);
                            }
                        }
                        else if (ViewModel.StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            gridTrade.RowDefinitions[0].Height = new GridLength(780 - yOffset);
                        }
                        else
                        {
                            gridTrade.RowDefinitions[0].Height = new GridLength(440 - yOffset);
                        }
                    }
                }
            }
            
            if (e.PropertyName == "Trade_SelectedProduct")
            {
                // tradeCurr "001" gives cash sign "0", and every other code, "002" included, gives
                // "1". Reset applies the same mapping at its end.
                switch (ViewModel.Trade_SelectedProduct.tradeCurr)
                {
                    case "001":
                        ViewModel.Trade_CashSign = "0";	//人民币...
                        break;
                    case "002":
                        ViewModel.Trade_CashSign = "1"; //美元...
                        break;
                    default:
                        ViewModel.Trade_CashSign = "1"; //其他...
                        break;
                }	
            }
        }

        #endregion


        #region “功能函数”

        /// <summary>
        /// 交易界面交易成功之后重置界面
        /// </summary>
        public void Reset(bool isResetProduct, bool isResetTradeAmtAndCashSign)
        {
            // Restores the form to its defaults. isResetProduct moves the product combo to
            // DefaultProductPosition; otherwise the trade time of the current product is
            // re-checked with flag "1". isResetTradeAmtAndCashSign clears Trade_TransAmt. Many of
            // the view-model writes below raise PropertyChanged, which ViewModel_PropertyChanged
            // turns into radio, label and layout updates, and the slot combo writes run the slot
            // validators. Without a selected main product, Reset returns at once and clears
            // nothing.
            if (this.ViewModel.Trade_SelectedProduct == null)
            {
                return;
            }

            if (GlobalValues.IsSimulationInterface && ViewModel != null && ViewModel.isSmallWindowMode)
            {
                // The watermark is drawn only in the simulation interface and only in small-window
                // mode.
                AcctMetalViewModel.SimDrawWatermark(this);
            }

            if (isResetProduct == true)
            {
                this.cbTradeProduct.SelectedIndex = this.ViewModel.DefaultProductPosition;
            }
            else
            {
                // When the product is kept, CheckTradeTime still runs with flag "1", but its
                // return value is not used here.
                this.ViewModel.CheckTradeTime(this.ViewModel.Trade_SelectedProduct.tradeTime, "1");
            }
            if (isResetTradeAmtAndCashSign == true)
            {
                this.ViewModel.Trade_TransAmt = "";
                this.ViewModel.Trade_CashSign = "1";
            }
            else
            {
                this.ViewModel.Trade_CashSign = this.ViewModel.Trade_CashSign;
            }
            //现金标志
            switch (ViewModel.Trade_SelectedProduct.tradeCurr)
            {
                // Whatever the branch above wrote, Trade_CashSign ends up set by tradeCurr. For
                // example, a product with tradeCurr "001" ends with "0" even after
                // isResetTradeAmtAndCashSign wrote "1".
                case "001":
                    ViewModel.Trade_CashSign = "0";	//人民币...
                    break;
                case "002":
                    ViewModel.Trade_CashSign = "1"; //美元...
                    break;
                default:
                    ViewModel.Trade_CashSign = "1"; //其他...
                    break;
            }
            // The set-default link is styled the same way as in the IsDefaultProduct branch of
            // ViewModel_PropertyChanged.
            if (this.ViewModel.Trade_SelectedProduct.defaultFlag == "1")
            {
                this.tbTradeSetDefault.Foreground = System.Windows.Media.Brushes.Gray;
                this.tbTradeSetDefault.Cursor = Cursors.Arrow;
            }
            else
            {
                this.tbTradeSetDefault.Foreground = System.Windows.Media.Brushes.Blue;
                this.tbTradeSetDefault.Cursor = Cursors.Hand;
            }

            // The stay-type combo is set to the first type the product lists, which raises
            // cbStayType_SelectionChanged. This split drops empty pieces, unlike the one in the
            // handlers, so comType "|2-x" still gives "2". An empty comType selects the first stay
            // type in the combo.
            if (!string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.comType))
            {
                string[] comType = ViewModel.Trade_SelectedProduct.comType.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                string[] defaultType = comType[0].Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                this.cbStayType.SelectedValue = defaultType[0];
            }
            else
            {
                this.cbStayType.SelectedIndex = 0;
            }
            // The stay-time combo goes back to its first entry, and every stay price, main and
            // per-slot, is emptied.
            this.cbStayTime.SelectedIndex = 0;
            this.ViewModel.Trade_StayTransPrice_HL = "";
            this.ViewModel.Trade_StayTransPrice_ZS = "";
            this.ViewModel.Trade_StayTransPrice_HL_Add = "";
            this.ViewModel.Trade_StayTransPrice_ZS_Add = "";
            this.ViewModel.Trade_StayTransPrice_XH1 = "";
            this.ViewModel.Trade_StayTransPrice_XH2 = "";
            this.ViewModel.Trade_StayTransPrice_CF1 = "";
            this.ViewModel.Trade_StayTransPrice_CF2 = "";
            this.ViewModel.Trade_StayTransPrice_YDD1 = "";
            this.ViewModel.Trade_StayTransPrice_YDD2 = "";
            this.ViewModel.Trade_StayTransPrice_YDD3 = "";
            this.ViewModel.Trade_StayTransPrice_YDD4 = "";
            // The currency radios are set directly, and Trade_CurrencyType is set to true below.
            // The PropertyChanged handler reflects that in the layout only for stay type "6".
            this.rbCurrType1.IsChecked = true;
            this.rbCurrType2.IsChecked = false;

            // "0" matches neither add-direction radio, so the notification leaves both unchecked.
            ViewModel.StayTrade_AddDirection ="0";
            ViewModel.Trade_CurrencyType = true;

            // Moving each slot combo to index 0 raises the slot SelectionChanged handlers, which
            // check whatever item sits at index 0.
            cbTradeFirstProduct.SelectedIndex = 0;
            cbTradeSecondProduct.SelectedIndex = 0;
            cbTradeThirdProduct.SelectedIndex = 0;
            cbTradeForthProduct.SelectedIndex = 0;
            // The default direction depends on the product: AcctMetalBuySend starts with Trade_Orientation
            // true and every other product starts with false.
            if (ViewModel.CurrentProduct == Products.AcctMetalBuySend)
            {
                // Trade_Orientation is written after the slot combos are reset. The orientation
                // notification then also sets PriceNameDir for the current product.
                this.ViewModel.Trade_Orientation = true;
            }
            else
            {
                this.ViewModel.Trade_Orientation = false;
            }
            // Slot amounts and all stay totals are cleared, and the max-amount and average-price
            // elements for the main product and all four slots are made visible again.
            this.ViewModel.Trade_TransAmtYDD1 = "";
            this.ViewModel.Trade_TransAmtYDD2 = "";
            this.ViewModel.Trade_TransAmtYDD3 = "";
            this.ViewModel.Trade_TransAmtYDD4 = "";
            this.ViewModel.StayTrade_TotalPriceHL = "";
            this.ViewModel.StayTrade_TotalPriceZS = "";
            this.ViewModel.StayTrade_TotalPriceXH = "";
            this.ViewModel.StayTrade_TotalPriceCF = "";
            this.ViewModel.StayTrade_TotalPriceYDD = "";
            this.ViewModel.Trade_MaxTradeAmtVisibility = Visibility.Visible;
            this.ViewModel.Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Visible;
            this.ViewModel.Trade_TradeAvgPriceVisibility_YDD1 = Visibility.Visible;
            this.ViewModel.Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Visible;
            this.ViewModel.Trade_TradeAvgPriceVisibility_YDD2 = Visibility.Visible;
            this.ViewModel.Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Visible;
            this.ViewModel.Trade_TradeAvgPriceVisibility_YDD3 = Visibility.Visible;
            this.ViewModel.Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Visible;
            this.ViewModel.Trade_TradeAvgPriceVisibility_YDD4 = Visibility.Visible;

            // SMS confirmation is switched back on, and the mobile number is refilled from
            // AcctMetalValues.MobileNo on every reset, replacing any number typed in.
            this.ViewModel.StayTrade_SMSConfirm = true;
            this.ViewModel.StayTrade_MobileNo = AcctMetalValues.MobileNo;

            // The direction rows return to the single-product layout. A later
            // StayTrade_SelectedStayType notification for type "6" on AcctMetalSendBuy swaps them
            // again.
            TradeDirection.Visibility = Visibility.Visible;
            TradeDirectionYDD.Visibility = Visibility.Collapsed;
            // AcctMetalSendBuy labels the average price as the opening average and the other product
            // labels it as the buy average. The four slot labels follow the main label.
            if (ViewModel.CurrentProduct == Products.AcctMetalSendBuy)
            {
                // All five average-price captions get the same text, chosen by CurrentProduct.
                this.TradeAvgPriceShow.Text = "开仓均价：";
                this.TradeAvgPriceShowYDD1.Text = "开仓均价：";
                this.TradeAvgPriceShowYDD2.Text = "开仓均价：";
                this.TradeAvgPriceShowYDD3.Text = "开仓均价：";
                this.TradeAvgPriceShowYDD4.Text = "开仓均价：";
            }
            else
            {
                this.TradeAvgPriceShow.Text = "买入均价：";
                this.TradeAvgPriceShowYDD1.Text = "买入均价：";
                this.TradeAvgPriceShowYDD2.Text = "买入均价：";
                this.TradeAvgPriceShowYDD3.Text = "买入均价：";
                this.TradeAvgPriceShowYDD4.Text = "买入均价：";
            }


        }

        /// <summary>
        /// 运行日志
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            // Each runtime log line from this control starts with the class name in brackets, for
            // example "[TradeControl_StayTradeControl] " followed by msg.
            LogHelper.WriteRuntimeLog("[TradeControl_StayTradeControl] " + msg);
        }

        #endregion


        #region “事件处理”

        /// <summary>
        /// 重置按钮
        /// </summary>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // A picture-trade form keeps its product when reset. The normal form moves back to the
            // default product. Both clear the amount.
            if (m_IsPicTrade)
            {
                Reset(false, true);
            }
            else
            {
                Reset(true, true);
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框获得焦点
        /// </summary>
        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            // The amount tip is visible only while the main amount box has focus.
            this.spTradeTip.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 挂单界面交易数量文本框取消焦点
        /// </summary>
        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spTradeTip.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 挂单界面交易数量文本框获得焦点
        /// </summary>
        private void txtAmt_GotFocus_YDD1(object sender, RoutedEventArgs e)
        {
            // The slot tip is shown and hidden only for a slot holding a product. For the "-1"
            // placeholder, both focus events leave the tip as it is.
            if (ViewModel.Trade_SelectedProductYDD1.productID != "-1")
            {
                this.spTradeTipYDD1.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框取消焦点
        /// </summary>
        private void txtAmt_LostFocus_YDD1(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD1.productID != "-1")
            {
                this.spTradeTipYDD1.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框获得焦点
        /// </summary>
        private void txtAmt_GotFocus_YDD2(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD2.productID != "-1")
            {
                this.spTradeTipYDD2.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框取消焦点
        /// </summary>
        private void txtAmt_LostFocus_YDD2(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD2.productID != "-1")
            {
                this.spTradeTipYDD2.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// 挂单界面交易数量文本框获得焦点
        /// </summary>
        private void txtAmt_GotFocus_YDD3(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD3.productID != "-1")
            {
                this.spTradeTipYDD3.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框取消焦点
        /// </summary>
        private void txtAmt_LostFocus_YDD3(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD3.productID != "-1")
            {
                this.spTradeTipYDD3.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// 挂单界面交易数量文本框获得焦点
        /// </summary>
        private void txtAmt_GotFocus_YDD4(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD4.productID != "-1")
            {
                this.spTradeTipYDD4.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面交易数量文本框取消焦点
        /// </summary>
        private void txtAmt_LostFocus_YDD4(object sender, RoutedEventArgs e)
        {
            if (ViewModel.Trade_SelectedProductYDD4.productID != "-1")
            {
                this.spTradeTipYDD4.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 挂单界面挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPrice_HL_GotFocus(object sender, RoutedEventArgs e)
        {
            // Refreshes RealTimeTrade_TradePrice for the product selected in cbTradeProduct, then
            // shows the price tip only if that price parses as a double. For example, "12.5" shows
            // it, while "" or "--" keeps it hidden. The cast expects the selected item to be an
            // AcctMetalTradeProduct.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out userPrice))
            {
                this.spPriceTipHL.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPrice_HL_LostFocus(object sender, RoutedEventArgs e)
        {
            // Each price tip is visible only while its box has focus.
            this.spPriceTipHL.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 挂单界面挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPriceZS_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same refresh-and-parse rule as the HL box, for the ZS tip.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out userPrice))
            {
                this.spPriceTipZS.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPriceZS_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipZS.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 挂单界面下限挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPriceXH_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same rule for the first lower-price box.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out userPrice))
            {
                this.spPriceTipXH.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面下限挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPriceXH_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipXH.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 挂单界面下限挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPriceXHS_GotFocus(object sender, RoutedEventArgs e)
        {
            // The second lower-price box refreshes the real-time price too, but its tip depends on
            // Trade_StayTransPrice_XH1 parsing as a number. It appears only after the first lower
            // price has a numeric value.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            if (ViewModel.Trade_StayTransPrice_XH1 != "" && Double.TryParse(ViewModel.Trade_StayTransPrice_XH1, out userPrice))
                this.spPriceTipXH2.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 挂单界面下限挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPriceXHS_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipXH2.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 挂单界面上限挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPriceCF_GotFocus(object sender, RoutedEventArgs e)
        {
            // Same refresh-and-parse rule for the first upper-price box.
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            if (!string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice, out userPrice))
            {
                this.spPriceTipCF.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 挂单界面上限挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPriceCF_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipCF.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// 挂单界面上限挂单交易价格文本框得到焦点
        /// </summary>
        private void txtStayTransPriceCFS_GotFocus(object sender, RoutedEventArgs e)
        {
            this.ViewModel.RealTimeTrade_TradePrice = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeProduct.SelectedItem);
            double userPrice;
            // Like the second lower-price box, the tip appears only when Trade_StayTransPrice_CF1
            // parses as a number.
            if (ViewModel.Trade_StayTransPrice_CF1 != "" && Double.TryParse(ViewModel.Trade_StayTransPrice_CF1, out userPrice))
                this.spPriceTipCF2.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 挂单界面上限挂单交易价格框失去焦点
        /// </summary>
        private void txtStayTransPriceCFS_LostFocus(object sender, RoutedEventArgs e)
        {
            this.spPriceTipCF2.Visibility = Visibility.Collapsed;
        }

        private void txtStayTransPriceYDD_GotFocus1(object sender, RoutedEventArgs e)
        {
            // Slot prices use the slot's own real-time property and the item selected in the
            // slot's combo. The tip also requires the slot to hold a product rather than the "-1"
            // placeholder.
            this.ViewModel.RealTimeTrade_TradePrice_YDD1 = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeFirstProduct.SelectedItem);
            double userPrice;
            if (ViewModel.Trade_SelectedProductYDD1.productID != "-1" && !string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice_YDD1) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice_YDD1, out userPrice))
            {
                this.spPriceTipYDD1.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPriceYDD_LostFocus1(object sender, RoutedEventArgs e)
        {
            this.spPriceTipYDD1.Visibility = Visibility.Collapsed;
        }

        private void txtStayTransPriceYDD_GotFocus2(object sender, RoutedEventArgs e)
        {
            // Slot-two version, reading cbTradeSecondProduct and RealTimeTrade_TradePrice_YDD2.
            this.ViewModel.RealTimeTrade_TradePrice_YDD2 = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeSecondProduct.SelectedItem);
            double userPrice;
            if (ViewModel.Trade_SelectedProductYDD2.productID != "-1" && !string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice_YDD2) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice_YDD2, out userPrice))
            {
                this.spPriceTipYDD2.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPriceYDD_LostFocus2(object sender, RoutedEventArgs e)
        {
            this.spPriceTipYDD2.Visibility = Visibility.Collapsed;
        }

        private void txtStayTransPriceYDD_GotFocus3(object sender, RoutedEventArgs e)
        {
            // Slot-three version, reading cbTradeThirdProduct and RealTimeTrade_TradePrice_YDD3.
            this.ViewModel.RealTimeTrade_TradePrice_YDD3 = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeThirdProduct.SelectedItem);
            double userPrice;
            if (ViewModel.Trade_SelectedProductYDD3.productID != "-1" && !string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice_YDD3) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice_YDD3, out userPrice))
            {
                this.spPriceTipYDD3.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPriceYDD_LostFocus3(object sender, RoutedEventArgs e)
        {
            this.spPriceTipYDD3.Visibility = Visibility.Collapsed;
        }

        private void txtStayTransPriceYDD_GotFocus4(object sender, RoutedEventArgs e)
        {
            // Slot-four version, reading cbTradeForthProduct and RealTimeTrade_TradePrice_YDD4.
            this.ViewModel.RealTimeTrade_TradePrice_YDD4 = this.ViewModel.RealtimeTrade_GetTradePrice((AcctMetalTradeProduct)this.cbTradeForthProduct.SelectedItem);
            double userPrice;
            if (ViewModel.Trade_SelectedProductYDD4.productID != "-1" && !string.IsNullOrEmpty(this.ViewModel.RealTimeTrade_TradePrice_YDD4) && Double.TryParse(this.ViewModel.RealTimeTrade_TradePrice_YDD4, out userPrice))
            {
                this.spPriceTipYDD4.Visibility = Visibility.Visible;
            }
        }

        private void txtStayTransPriceYDD_LostFocus4(object sender, RoutedEventArgs e)
        {
            this.spPriceTipYDD4.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 最大数量鼠标左键按下
        /// </summary>
        private void tbTradeMaxAmt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The main max-amount link checks the selected product's own cashSigns, while the
                // slot links check AcctMetalValues.cashSign_S. When the value checked is empty,
                // CashSign_Error1 is shown and OnTradeMaxAmt is not called. The empty-string
                // argument addresses the main product.
                if (string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("");
            }
        }


        /// <summary>
        /// 设置默认品种
        /// </summary>
        private void tbTradeSetDefault_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Marking the default product is left to the view model. The link's colour changes
                // when the view model raises IsDefaultProduct.
                ViewModel.SetDefaultProduct();
            }
        }

        /// <summary>
        /// 平均价格鼠标左键按下
        /// </summary>
        private void tbTradeAvgPrice_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Same cash-sign check as the max-amount link, then OnTradeAvgPrice for the main
                // product.
                if (string.IsNullOrEmpty(ViewModel.Trade_SelectedProduct.cashSigns))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("");
            }
        }

        /// <summary>
        /// 最大数量鼠标左键按下
        /// </summary>
        private void tbTradeMaxAmtYDD_MouseLeftButtonDown1(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The slot links pass "YDD1" to "YDD4", so the view model can tell which slot's
                // maximum to compute.
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("YDD1");
            }
        }

        /// <summary>
        /// 最大数量鼠标左键按下
        /// </summary>
        private void tbTradeMaxAmtYDD_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("YDD2");
            }
        }

        /// <summary>
        /// 最大数量鼠标左键按下
        /// </summary>
        private void tbTradeMaxAmtYDD_MouseLeftButtonDown3(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("YDD3");
            }
        }

        /// <summary>
        /// 最大数量鼠标左键按下
        /// </summary>
        private void tbTradeMaxAmtYDD_MouseLeftButtonDown4(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeMaxAmt("YDD4");
            }
        }

        /// <summary>
        /// 平均价格鼠标左键按下
        /// </summary>
        private void tbTradeAvgPrice_MouseLeftButtonDown1(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Average-price requests for the slots use the same keys and the same global
                // cash-sign check.
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("YDD1");
            }
        }

        /// <summary>
        /// 平均价格鼠标左键按下
        /// </summary>
        private void tbTradeAvgPrice_MouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("YDD2");
            }
        }

        /// <summary>
        /// 平均价格鼠标左键按下
        /// </summary>
        private void tbTradeAvgPrice_MouseLeftButtonDown3(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("YDD3");
            }
        }

        /// <summary>
        /// 平均价格鼠标左键按下
        /// </summary>
        private void tbTradeAvgPrice_MouseLeftButtonDown4(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                if (string.IsNullOrEmpty(AcctMetalValues.cashSign_S))
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.CashSign_Error1);
                }
                else
                    ViewModel.OnTradeAvgPrice("YDD4");
            }
        }

        private void imgEntrustHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The help shown depends on the selected stay type's id.
                CommonHelper.ShowEntrustTradeHelp(ViewModel.StayTrade_SelectedStayType.StayTypeID);
            }
        }

        private void imgEntrustHelp_Add_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The help image for the _Add fields passes the fixed id "100" instead of the selected
            // stay type.
            CommonHelper.ShowEntrustTradeHelp("100");
        }

        #endregion


    }
}
