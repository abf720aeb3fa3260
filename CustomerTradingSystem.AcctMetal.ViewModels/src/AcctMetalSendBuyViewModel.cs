/*
 * Builds the view model for the AcctMetalSendBuy product and computes the maximum tradable amount
 * it displays. The constructor picks this product's price mode from a shared global dictionary. If
 * no entry exists yet, it saves the current mode as a user setting and registers it as both the
 * running and the saved mode. It then copies any stored picture-price position and initializes the
 * view model. The two proportion overrides send an account request and store one proportion field
 * when TradeFlag is "0". OnTradeMaxAmt first runs the base handler. When Trade_Orientation is
 * false it divides a guarantee balance by a live or typed price and cuts the result to whole steps
 * and a fixed number of decimals; when it is true it takes the amount from GetProAmt.
 */
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System.Windows;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public class AcctMetalSendBuyViewModel : AcctMetalViewModel
    {
        #region 构造
        /// <summary>
        /// 账户送金买入构造函数
        /// </summary>
        public AcctMetalSendBuyViewModel()
        {
            // The key string Products.AcctMetalSendBuy.ToString() indexes every global dictionary
            // below, so reads and writes of the running mode, saved mode and picture position all
            // use the same key.
            CurrentProduct = Products.AcctMetalSendBuy;

            // 设置当前产品的运行价格模式
            if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalSendBuy.ToString()))
            {
                // An existing running entry takes priority over whatever PriceMode held, so a
                // value already stored under this key by earlier code is reused instead of being
                // reset.
                PriceMode = GlobalValues.RunPriceMode[Products.AcctMetalSendBuy.ToString()];
            }
            else
            {
                // With no running entry, the current PriceMode value is persisted under
                // ACCTMetalSendBuyPriceModeKey and then registered in both dictionaries, so a
                // later construction takes the lookup branch above.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalSendBuyPriceModeKey, PriceMode);
                if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                {
                    // The ContainsKey test chooses indexer assignment or Add, so an existing key
                    // is overwritten instead of being added a second time.
                    GlobalValues.RunPriceMode[Products.AcctMetalSendBuy.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Products.AcctMetalSendBuy.ToString(), PriceMode);
                }

                // SavedPriceMode is given the same value, so for a product seen for the first time
                // the saved and running modes start out equal.
                if (GlobalValues.SavedPriceMode.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                {
                    GlobalValues.SavedPriceMode[Products.AcctMetalSendBuy.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(Products.AcctMetalSendBuy.ToString(), PriceMode);
                }
            }

            // 设置当前产品的运行行情显示模式
            if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalSendBuy.ToString()))
            {
                // PicPricePosition is overwritten only when an entry exists; otherwise it keeps
                // the value it already had, and nothing is written back to the dictionary.
                PicPricePosition = GlobalValues.RunPicPricePosition[Products.AcctMetalSendBuy.ToString()];
            }

            // Called only after CurrentProduct, PriceMode and PicPricePosition are assigned, so
            // any use of them during initialization sees this product's values.
            InitViewModel();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 20161201
        /// 账合金额详情 折算买入比例 界面显示或隐藏变量
        /// </summary>
        public Visibility Account_IsShowDproportionInfo
        {
            // It has no setter and returns Visible on every read, so the proportion details are
            // always shown for this product and no change notification is ever needed.
            get
            {
                return Visibility.Visible;
            }
        }
        #endregion

        #region 基类方法
        #region 查询账户信息
        /// <summary>
        /// 20161201账合金账户折算买入比例
        /// 账合金账户折算买入比例查询
        /// </summary>
        public override bool GetAccount_RMBproportion()
        {
            // Sends "2", true and "001" together with Trade_CashSign through the shared account
            // request; the result is either null or a response whose TradeFlag reports the
            // outcome.
            AcctMetalAccountResponse acctMetalAccountResponse = AcctMetalRequest.AcctMetalAccountRequest("2", true, "001", Trade_CashSign);

            // A null response is treated as a timeout or network failure. It is logged, the user
            // sees TipMessages.NetError, and control falls through to return false.
            if (acctMetalAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctMetalAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if ("0" == acctMetalAccountResponse.TradeFlag)
            {
                // Only TradeFlag "0" counts as success. Any other flag returns false without a
                // message and leaves Account_RMBproportion unchanged.
                Account_RMBproportion = acctMetalAccountResponse.AcGoldShareSaleMarginProportionRMB;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 20161201账合金账户折算买入比例
        /// 账合金账户折算买入比例查询USD
        /// </summary>
        public override bool GetAccount_USDproportion()
        {
            // Same flow as GetAccount_RMBproportion, except that it sends "014" and writes
            // Account_USDproportion.
            AcctMetalAccountResponse acctMetalAccountResponse = AcctMetalRequest.AcctMetalAccountRequest("2", true, "014", Trade_CashSign);

            if (acctMetalAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctMetalAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if ("0" == acctMetalAccountResponse.TradeFlag)
            {
                // Any TradeFlag other than "0" returns false and leaves Account_USDproportion
                // unchanged.
                Account_USDproportion = acctMetalAccountResponse.AcGoldShareSaleMarginProportionRMB;
                return true;
            }
            return false;
        }
        #endregion
        #region 设置最大交易数量
        /// <summary>
        /// 20161201 设置账合金最大交易数量
        /// </summary>
        public override void OnTradeMaxAmt(object param)
        {
            // The base handler runs first, and this override then computes the displayed maximum
            // for this product.
            base.OnTradeMaxAmt(param);
            double num;
            // Starts as a balance, then is turned into a quantity by dividing it by a price and
            // cutting it to whole steps.
            double GuaraBalance;//担保货
            // When Trade_Orientation is false, the maximum comes from the guarantee balance and a
            // price. When it is true, control goes to the GetProAmt branch further down.
            if (!Trade_Orientation)            //02账合金账户结算货是卖出，需要计算
            {
                //最大交易量带实时挂牌价
                if (!double.TryParse(Trade_Step, out num) || num == 0)
                {
                    // A step that fails to parse, or is zero, cannot be used to floor the quantity
                    // to whole steps. Every false-orientation path, including the YDD slots with
                    // their own steps, stops here first in that case.
                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    return;
                }

                // A return of -1 is the failure sentinel tested next. Any other value, even a
                // negative one, goes on and is clamped to zero later.
                GuaraBalance = GetAccount_GuaraBalance(false, false, "");//担保货
                if (GuaraBalance == -1)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    return;
                }

                // TradeType true uses the live quoted price. False uses the price the user typed
                // in the field that belongs to the selected pending-order type.
                if (TradeType)      //实时交易  
                {
                    // The quote may contain thousands separators, so commas are stripped before
                    // parsing. The unstripped string is what gets stored in
                    // RealTimeTrade_TradePrice.
                    string getPriceString = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                    double getPrice = double.MinValue;
                    if (!double.TryParse(getPriceString.Replace(",", string.Empty), out getPrice))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        return;
                    }

                    RealTimeTrade_TradePrice = getPriceString;
                    // Recomputes the displayed total for the current Trade_TransAmt, using the
                    // price that was just stored.
                    RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                    // Worked example: a balance of 1000 at price 300 gives 3.333…; with step 1,
                    // floor(3.333/1) = 3, then 3 × 1 = 3. With step 0.5, floor(6.67) = 6, then 6 ×
                    // 0.5 = 3.
                    GuaraBalance = GuaraBalance / getPrice;

                    // double.Parse cannot fail on Trade_Step here, because the same string already
                    // passed TryParse at the top of this branch.
                    GuaraBalance = System.Math.Floor(GuaraBalance / double.Parse(Trade_Step));
                    GuaraBalance = GuaraBalance * double.Parse(Trade_Step);
                    // The clamp runs after the arithmetic. A zero price gives an infinite or NaN
                    // quotient and a negative price gives a negative one; both end as 0 because of
                    // the getPrice test.
                    if (GuaraBalance < 0 || getPrice <= 0)
                    {
                        GuaraBalance = 0;
                    }
                    // Truncates rather than rounds to Trade_ProPre decimals before formatting. For
                    // example, 3.3339 with Trade_ProPre 2 becomes floor(333.39)/100 = 3.33 and is
                    // shown as "3.33", so the amount is never rounded up.
                    Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPre)) / System.Math.Pow(10, Trade_ProPre)));
                }
                else//挂单交易
                {
                    // Stay types 1 and 3 share the Trade_StayTransPrice_HL field. Each pending
                    // type reads its own price field but repeats the divide, floor-to-step, clamp
                    // and truncate steps of the live branch.
                    if ((StayTrade_SelectedStayType.StayTypeID == "1") || (StayTrade_SelectedStayType.StayTypeID == "3"))//限价单 止盈单
                    {
                        if (!string.IsNullOrEmpty(Trade_StayTransPrice_HL))//挂单价格不为空
                        {
                            double getPrice = double.MinValue;
                            // An unparsable price shows GetMaxAmtError and leaves
                            // Trade_MaxTradeAmt and its visibility as they were. An empty price
                            // shows a text message instead.
                            if (double.TryParse(Trade_StayTransPrice_HL, out getPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                GuaraBalance = GuaraBalance / getPrice;
                                GuaraBalance = System.Math.Floor(GuaraBalance / double.Parse(Trade_Step));
                                GuaraBalance = GuaraBalance * double.Parse(Trade_Step);
                                if (GuaraBalance < 0 || getPrice <= 0)
                                {
                                    GuaraBalance = 0;
                                }
                                // Same truncation as the live branch. With balance 1000, typed
                                // price 250, step 0.5 and Trade_ProPre 2: 4 → floor(8) × 0.5 = 4 →
                                // "4.00".
                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPre)) / System.Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else//挂单价格为空
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            // The maximum field also serves as a message slot, so bindings to it
                            // can receive non-numeric text.
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "2")//止损单
                    {
                        if (!string.IsNullOrEmpty(Trade_StayTransPrice_ZS))//挂单价格不为空
                        {
                            double getPrice = double.MinValue;
                            // Stay type 2 takes its price only from Trade_StayTransPrice_ZS.
                            if (double.TryParse(Trade_StayTransPrice_ZS, out getPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                GuaraBalance = GuaraBalance / getPrice;
                                GuaraBalance = System.Math.Floor(GuaraBalance / double.Parse(Trade_Step));
                                GuaraBalance = GuaraBalance * double.Parse(Trade_Step);
                                if (GuaraBalance < 0 || getPrice <= 0)
                                {
                                    GuaraBalance = 0;
                                }
                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPre)) / System.Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else//挂单价格为空
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "4")//信号单
                    {
                        if (!string.IsNullOrEmpty(Trade_StayTransPrice_XH1))//挂单价格不为空
                        {
                            double getPrice = double.MinValue;
                            // Stay type 4 uses Trade_StayTransPrice_XH1, the first of its price
                            // fields. A stay type not tested here leaves every max-amount field
                            // untouched.
                            if (double.TryParse(Trade_StayTransPrice_XH1, out getPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                GuaraBalance = GuaraBalance / getPrice;
                                GuaraBalance = System.Math.Floor(GuaraBalance / double.Parse(Trade_Step));
                                GuaraBalance = GuaraBalance * double.Parse(Trade_Step);
                                if (GuaraBalance < 0 || getPrice <= 0)
                                {
                                    GuaraBalance = 0;
                                }
                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPre)) / System.Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else//挂单价格为空
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "7")//触发单
                    {
                        if (!string.IsNullOrEmpty(Trade_StayTransPrice_CF2))//挂单价格不为空
                        {
                            double getPrice = double.MinValue;
                            // Stay type 7 uses Trade_StayTransPrice_CF2, the second of its price
                            // fields.
                            if (double.TryParse(Trade_StayTransPrice_CF2, out getPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                GuaraBalance = GuaraBalance / getPrice;
                                GuaraBalance = System.Math.Floor(GuaraBalance / double.Parse(Trade_Step));
                                GuaraBalance = GuaraBalance * double.Parse(Trade_Step);
                                if (GuaraBalance < 0 || getPrice <= 0)
                                {
                                    GuaraBalance = 0;
                                }
                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPre)) / System.Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else//挂单价格为空
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "6")//一定得
                    {
                        // Type 6 is computed per slot: param names which of the four slots YDD1 to
                        // YDD4 to fill. The cast throws if param is not a string, and a null or
                        // unknown string matches no slot and does nothing.
                        string typestring = (string)param;

                        if (typestring == "YDD1")
                        {
                            // A productID of "-1" means no product is picked for this slot. The
                            // message replaces the amount and the method returns at once.
                            if (Trade_SelectedProductYDD1.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD1 = "未选择交易品种";
                                return;
                            }
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_YDD1))//挂单价格不为空
                            {
                                double getPrice = double.MinValue;
                                double tStepYDD1;
                                // Each slot checks its own price and its own step. The top-level
                                // Trade_Step check has already passed, so both steps must be
                                // valid.
                                if (double.TryParse(Trade_StayTransPrice_YDD1, out getPrice) && double.TryParse(Trade_StepYDD1, out tStepYDD1) && tStepYDD1 != 0)
                                {
                                    Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;

                                    GuaraBalance = GuaraBalance / getPrice;
                                    GuaraBalance = System.Math.Floor(GuaraBalance / tStepYDD1);
                                    GuaraBalance = GuaraBalance * tStepYDD1;
                                    if (GuaraBalance < 0 || getPrice <= 0)
                                    {
                                        GuaraBalance = 0;
                                    }
                                    // Uses this slot's own Trade_ProPreYDD1 precision, with the
                                    // same floor-based truncation as the single-order case.
                                    Trade_MaxTradeAmtYDD1 = string.Format("{0:F" + Trade_ProPreYDD1 + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPreYDD1)) / System.Math.Pow(10, Trade_ProPreYDD1)));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                }
                            }
                            else//挂单价格为空
                            {
                                Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD1 = "未输入挂单价格";
                            }
                        }
                        // The slot tests are separate ifs rather than else-ifs, but a given param
                        // string can match at most one of them.
                        if (typestring == "YDD2")
                        {
                            if (Trade_SelectedProductYDD2.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD2 = "未选择交易品种";
                                return;
                            }
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_YDD2))//挂单价格不为空
                            {
                                double getPrice = double.MinValue;
                                double tStepYDD2;
                                if (double.TryParse(Trade_StayTransPrice_YDD2, out getPrice) && double.TryParse(Trade_StepYDD2, out tStepYDD2) && tStepYDD2 != 0)
                                {
                                    Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;

                                    GuaraBalance = GuaraBalance / getPrice;
                                    GuaraBalance = System.Math.Floor(GuaraBalance / tStepYDD2);
                                    GuaraBalance = GuaraBalance * tStepYDD2;
                                    if (GuaraBalance < 0 || getPrice <= 0)
                                    {
                                        GuaraBalance = 0;
                                    }
                                    Trade_MaxTradeAmtYDD2 = string.Format("{0:F" + Trade_ProPreYDD2 + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPreYDD2)) / System.Math.Pow(10, Trade_ProPreYDD2)));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                }
                            }
                            else//挂单价格为空
                            {
                                Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD2 = "未输入挂单价格";
                            }
                        }

                        if (typestring == "YDD3")
                        {
                            if (Trade_SelectedProductYDD3.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD3 = "未选择交易品种";
                                return;
                            }
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_YDD3))//挂单价格不为空
                            {
                                double getPrice = double.MinValue;
                                double tStepYDD3;
                                if (double.TryParse(Trade_StayTransPrice_YDD3, out getPrice) && double.TryParse(Trade_StepYDD3, out tStepYDD3) && tStepYDD3 != 0)
                                {
                                    Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;

                                    GuaraBalance = GuaraBalance / getPrice;
                                    GuaraBalance = System.Math.Floor(GuaraBalance / tStepYDD3);
                                    GuaraBalance = GuaraBalance * tStepYDD3;
                                    if (GuaraBalance < 0 || getPrice <= 0)
                                    {
                                        GuaraBalance = 0;
                                    }
                                    Trade_MaxTradeAmtYDD3 = string.Format("{0:F" + Trade_ProPreYDD3 + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPreYDD3)) / System.Math.Pow(10, Trade_ProPreYDD3)));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                }
                            }
                            else//挂单价格为空
                            {
                                Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD3 = "未输入挂单价格";
                            }
                        }

                        if (typestring == "YDD4")
                        {
                            if (Trade_SelectedProductYDD4.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD4 = "未选择交易品种";
                                return;
                            }
                            if (!string.IsNullOrEmpty(Trade_StayTransPrice_YDD4))//挂单价格不为空
                            {
                                double getPrice = double.MinValue;
                                double tStepYDD4;
                                if (double.TryParse(Trade_StayTransPrice_YDD4, out getPrice) && double.TryParse(Trade_StepYDD4, out tStepYDD4) && tStepYDD4 != 0)
                                {
                                    Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;

                                    GuaraBalance = GuaraBalance / getPrice;
                                    GuaraBalance = System.Math.Floor(GuaraBalance / tStepYDD4);
                                    GuaraBalance = GuaraBalance * tStepYDD4;
                                    if (GuaraBalance < 0 || getPrice <= 0)
                                    {
                                        GuaraBalance = 0;
                                    }
                                    Trade_MaxTradeAmtYDD4 = string.Format("{0:F" + Trade_ProPreYDD4 + "}", (System.Math.Floor(GuaraBalance * System.Math.Pow(10, Trade_ProPreYDD4)) / System.Math.Pow(10, Trade_ProPreYDD4)));
                                }
                                else
                                {
                                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                }
                            }
                            else//挂单价格为空
                            {
                                Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD4 = "未输入挂单价格";
                            }
                        }
                    }
                }
            }
            else            //04账合金结算货是买入 需要计算
            {
                // When Trade_Orientation is true, only pending type 6 is computed per slot. Live
                // trading and every other pending type fall through to the single GetProAmt call
                // below.
                if (!TradeType && (StayTrade_SelectedStayType.StayTypeID == "6"))     //一定得 - 适应账合金一定得批量单
                {
                    string typestring = (string)param;

                    if (typestring == "YDD1")
                    {
                        if (Trade_SelectedProductYDD1.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD1 = "未选择交易品种";
                            return;
                        }
                        // A return of -1 is tested before the negative clamp, so a failure shows a
                        // message while any other negative result is shown as 0.
                        double amt = GetProAmt(true, Trade_SelectedProductYDD1, 0);
                        if (amt == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                            if (amt < 0)
                            {
                                amt = 0;
                            }
                            // Formatted with the shared Trade_ProPre. The F format rounds to that
                            // many decimals, so 2.456 with Trade_ProPre 2 is shown as "2.46",
                            // unlike the floor-based truncation in the other branch.
                            Trade_MaxTradeAmtYDD1 = string.Format("{0:F" + Trade_ProPre + "}", amt);
                        }
                    }
                    // Slots YDD2 to YDD4 repeat the YDD1 steps, each with its own product,
                    // visibility and amount fields.
                    if (typestring == "YDD2")
                    {
                        if (Trade_SelectedProductYDD2.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD2 = "未选择交易品种";
                            return;
                        }
                        double amt = GetProAmt(true, Trade_SelectedProductYDD2, 0);
                        if (amt == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                            if (amt < 0)
                            {
                                amt = 0;
                            }
                            Trade_MaxTradeAmtYDD2 = string.Format("{0:F" + Trade_ProPre + "}", amt);
                        }
                    }

                    if (typestring == "YDD3")
                    {
                        if (Trade_SelectedProductYDD3.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD3 = "未选择交易品种";
                            return;
                        }
                        double amt = GetProAmt(true, Trade_SelectedProductYDD3, 0);
                        if (amt == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                            if (amt < 0)
                            {
                                amt = 0;
                            }
                            Trade_MaxTradeAmtYDD3 = string.Format("{0:F" + Trade_ProPre + "}", amt);
                        }
                    }

                    if (typestring == "YDD4")
                    {
                        if (Trade_SelectedProductYDD4.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD4 = "未选择交易品种";
                            return;
                        }
                        double amt = GetProAmt(true, Trade_SelectedProductYDD4, 0);
                        if (amt == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                            if (amt < 0)
                            {
                                amt = 0;
                            }
                            Trade_MaxTradeAmtYDD4 = string.Format("{0:F" + Trade_ProPre + "}", amt);
                        }
                    }
                }
                else         //普通
                {
                    #region 普通买入计算方法
                    // Uses the overload without a product argument for the single order. Its
                    // result goes through the same -1 check, zero clamp and rounding format as the
                    // slots.
                    double amt = GetProAmt(true, 0);
                    if (amt == -1)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    }
                    else
                    {
                        // Visibility changes only on success, so after an error the field keeps
                        // its previous state.
                        Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                        if (amt < 0)
                        {
                            amt = 0;
                        }
                        Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", amt);
                    }
                    #endregion
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Adds the class tag in front of every message, so that runtime log lines from this view
        /// model can be told apart from others.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[AcctMetalSendBuyViewModel] " + msg);
        }
    }
}
