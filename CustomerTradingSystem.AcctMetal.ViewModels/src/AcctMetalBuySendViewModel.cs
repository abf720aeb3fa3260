/*
 * Sets up the view model for the buy-sell-delivery product and works out the largest quantity the
 * user can trade when they ask for it. The constructor selects the product and reads its
 * price-display mode and position from the GlobalValues dictionaries. When no mode is stored yet,
 * it saves and registers the current one, then calls InitViewModel. OnTradeMaxAmt first splits on
 * Trade_Orientation. Buying divides the account balance by a price, rounds down to the trade step
 * and truncates to the product precision. Selling asks GetProAmt for the available holding.
 * TradeType, the pending-order type ID and, for type 6, the slot name in the command parameter
 * decide which price is read and which output field is written.
 */
using System;
using System.Windows;

using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 买卖配送统一视图模型
    /// </summary>
    public class AcctMetalBuySendViewModel : AcctMetalViewModel
    {
        /// <summary>
        /// The constructor fixes the product first, because every dictionary lookup below is keyed
        /// by Products.AcctMetalBuySend.ToString(). PriceMode and PicPricePosition are then taken
        /// from the runtime settings when present.
        /// </summary>
        public AcctMetalBuySendViewModel()
        {
            //当前视图的缺省产品当前设置为‘买卖配送’
            CurrentProduct = Products.AcctMetalBuySend;
            // A stored runtime mode wins. Otherwise the PriceMode already held by the base class
            // becomes the product's mode.
            if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalBuySend.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[Products.AcctMetalBuySend.ToString()];  //当前视图的边显价格模式设置为当前品种的价格模式
            }
            else
            {
                //不存在有效的边显价格模式时，使用缺省值
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalBuySendPriceModeKey, PriceMode);
                // The current PriceMode is written to the user config and to both RunPriceMode and
                // SavedPriceMode. Later lookups for this product therefore find a value, and the
                // two dictionaries agree. Each write checks for the key first, so an existing
                // entry is updated rather than added twice.
                if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalBuySend.ToString()))
                    GlobalValues.RunPriceMode[Products.AcctMetalBuySend.ToString()] = PriceMode;
                else
                    GlobalValues.RunPriceMode.Add(Products.AcctMetalBuySend.ToString(), PriceMode);
                if (GlobalValues.SavedPriceMode.ContainsKey(Products.AcctMetalBuySend.ToString()))
                    GlobalValues.SavedPriceMode[Products.AcctMetalBuySend.ToString()] = PriceMode;
                else
                    GlobalValues.SavedPriceMode.Add(Products.AcctMetalBuySend.ToString(), PriceMode);
            }

            //设置价格模式下的边显位置
            if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalBuySend.ToString()))
            {
                // Without a stored position, PicPricePosition keeps whatever value it already had.
                PicPricePosition = GlobalValues.RunPicPricePosition[Products.AcctMetalBuySend.ToString()];
            }

            //初始化视图数据
            InitViewModel();
        }

        #region 账户参数

        /// <summary>
        /// 账户是否显示成交表田字格
        /// </summary>
        public Visibility Account_IsShowDproportionInfo
        {
            // A fixed value with no setter, so this view never shows the account's trade-table
            // grid, whatever the account data says.
            get
            {
                return Visibility.Collapsed;
            }
        }

        #endregion

        #region 交易参数

        #region 交易触发函数
        /// <summary>
        /// 点击按钮，触发函数【测算数量最大值】
        /// </summary>
        public override void OnTradeMaxAmt(object param)
        {
            // The base handler runs before this view's own calculation. Every path below returns
            // early or writes one max-amount field pair: the main one or one of the YDD1–YDD4
            // slots.
            base.OnTradeMaxAmt(param);

            // True means buying, per the Chinese comments below, and the limit is set by available
            // funds. False means selling, and the limit is set by the holding that GetProAmt
            // reports.
            if (Trade_Orientation)
            {
                //买入：按账户资金和价格测算
                double step;
                // The step is checked once here for every buy path that uses Trade_Step. That is
                // why the later double.Parse(Trade_Step) calls cannot throw, and why dividing by
                // the step never divides by zero. YDD slots check their own step separately.
                if (!double.TryParse(Trade_Step, out step) || step == 0)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    return;
                }

                // The returned value is used only as a failure signal. The balance itself is read
                // afterwards from Account_Balance.
                if (GetAccount_Balance(false, false, false, false) == null)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    return;
                }

                // The balance stays 0 when Account_Balance is null or empty, which makes every buy
                // limit below 0 instead of showing an error.
                double tAccountBalance = 0;
                if (!String.IsNullOrEmpty(Account_Balance))
                {
                    // Thousands separators are stripped before parsing, so "12,345.67" becomes
                    // 12345.67. Any other unparsable text aborts with the error box.
                    if (!double.TryParse(Account_Balance.Replace(",", String.Empty), out tAccountBalance))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        return;
                    }
                }

                // TradeType true means a market-style order priced from the realtime quote. False
                // means a pending order, whose price comes from the input field that matches the
                // selected stay type.
                if (TradeType)
                {
                    //买单，买卖配送撮合开多头
                    string tTradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                    // The realtime price is parsed with commas removed. A failed parse shows the
                    // error and leaves the realtime price and total unchanged.
                    double doubleTradePrice;
                    if (!double.TryParse(tTradePrice.Replace(",", string.Empty), out doubleTradePrice))
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        return;
                    }
                    // Besides the max amount, this path also stores the quote as
                    // RealTimeTrade_TradePrice and recalculates the total price for the quantity
                    // already entered.
                    RealTimeTrade_TradePrice = tTradePrice;
                    RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                    // Example: balance 10000 and price 300 give 33.333. Divided by step 0.5 that
                    // is 66.67, floored to 66, then multiplied back to 33. A price of 0 gives
                    // Infinity or NaN here, and the price check below then turns it into 0.
                    double tMaxBuyAmount = tAccountBalance / doubleTradePrice;

                    //向下取整
                    tMaxBuyAmount = Math.Floor(tMaxBuyAmount / double.Parse(Trade_Step));
                    tMaxBuyAmount *= double.Parse(Trade_Step);
                    // A negative price or balance would make the amount negative, so both cases
                    // clamp to 0 rather than showing a negative maximum.
                    if (tMaxBuyAmount < 0 || doubleTradePrice <= 0)
                        tMaxBuyAmount = 0;

                    // Math.Floor at 10^Trade_ProPre truncates instead of letting the format round.
                    // With 2 decimals, 12.349 becomes 1234.9, then 1234, then "12.34" rather than
                    // "12.35".
                    Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre)));
                }
                else
                {
                    //取订单类型
                    if (StayTrade_SelectedStayType.StayTypeID == "1")
                    {
                        // The same calculation is repeated for each stay type, differing only in
                        // which price field supplies the divisor. An empty price shows the "no
                        // pending price entered" text instead of a number. An unparsable price
                        // shows the error box and leaves the field as it was.
                        if (!String.IsNullOrEmpty(Trade_StayTransPrice_HL))
                        {
                            double tBuyPrice;
                            if (double.TryParse(Trade_StayTransPrice_HL, out tBuyPrice))
                            {

                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                //向下取整
                                tMaxBuyAmount = Math.Floor(tMaxBuyAmount / double.Parse(Trade_Step));
                                tMaxBuyAmount *= double.Parse(Trade_Step);
                                if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                    tMaxBuyAmount = 0;

                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }

                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "2" || StayTrade_SelectedStayType.StayTypeID == "3")
                    {
                        if (!String.IsNullOrEmpty(Trade_StayTransPrice_ZS))
                        {
                            double tBuyPrice;
                            if (double.TryParse(Trade_StayTransPrice_ZS, out tBuyPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                //向下取整
                                tMaxBuyAmount = Math.Floor(tMaxBuyAmount / double.Parse(Trade_Step));
                                tMaxBuyAmount *= double.Parse(Trade_Step);
                                if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                    tMaxBuyAmount = 0;

                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "4")
                    {
                        if (!String.IsNullOrEmpty(Trade_StayTransPrice_XH1))
                        {
                            double tBuyPrice;
                            if (double.TryParse(Trade_StayTransPrice_XH1, out tBuyPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                double tMaxBuyAmount = tAccountBalance / tBuyPrice;


                                //向下取整
                                tMaxBuyAmount = Math.Floor(tMaxBuyAmount / double.Parse(Trade_Step));
                                tMaxBuyAmount *= double.Parse(Trade_Step);
                                if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                    tMaxBuyAmount = 0;

                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre)));

                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "7")
                    {
                        if (!String.IsNullOrEmpty(Trade_StayTransPrice_CF2))
                        {
                            double tBuyPrice;
                            if (double.TryParse(Trade_StayTransPrice_CF2, out tBuyPrice))
                            {
                                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;

                                double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                //向下取整
                                tMaxBuyAmount = Math.Floor(tMaxBuyAmount / double.Parse(Trade_Step));
                                tMaxBuyAmount *= double.Parse(Trade_Step);
                                if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                    tMaxBuyAmount = 0;

                                Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPre)) / Math.Pow(10, Trade_ProPre)));
                            }
                            else
                            {
                                CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                            }
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                            Trade_MaxTradeAmt = "未输入挂单价格";
                        }
                    }
                    else if (StayTrade_SelectedStayType.StayTypeID == "6")
                    {
                        // For stay type 6, the command parameter names which of the four YDD slots
                        // asked. The direct cast throws if the parameter is a non-string object. A
                        // null parameter matches no slot, so nothing changes.
                        string str = (string)param;
                        if (str == "YDD1")
                        {
                            // A productID of "-1" is treated as no product chosen, and the slot
                            // shows that text instead of computing.
                            if (Trade_SelectedProductYDD1.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD1 = "未选择交易品种";
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(Trade_StayTransPrice_YDD1))
                                {
                                    double tBuyPrice;
                                    double tStepYDD1;
                                    // Each YDD slot uses its own step and precision rather than
                                    // Trade_Step and Trade_ProPre. Its step is parsed and checked
                                    // for zero here, since the check at the top covers only
                                    // Trade_Step.
                                    if (double.TryParse(Trade_StayTransPrice_YDD1, out tBuyPrice) && double.TryParse(Trade_StepYDD1, out tStepYDD1) && tStepYDD1 != 0)
                                    {
                                        Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;

                                        // The same example applies: balance 10000, price 300, slot
                                        // step 1 gives floor(33.333) = 33.
                                        double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                        //向下取整
                                        tMaxBuyAmount = Math.Floor(tMaxBuyAmount / tStepYDD1);
                                        tMaxBuyAmount *= tStepYDD1;
                                        if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                            tMaxBuyAmount = 0;

                                        // The slot precision drives both the truncation and the
                                        // format width, so the result has exactly Trade_ProPreYDD1
                                        // decimals.
                                        Trade_MaxTradeAmtYDD1 = string.Format("{0:F" + Trade_ProPreYDD1 + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPreYDD1)) / Math.Pow(10, Trade_ProPreYDD1)));
                                    }
                                    else
                                    {
                                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                    }
                                }
                                else
                                {
                                    Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                                    Trade_MaxTradeAmtYDD1 = "未输入挂单价格";
                                }
                            }
                        }
                        else if (str == "YDD2")
                        {
                            if (Trade_SelectedProductYDD2.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD2 = "未选择交易品种";
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(Trade_StayTransPrice_YDD2))
                                {
                                    double tBuyPrice;
                                    double tStepYDD2;
                                    // This is the same parse-and-zero check as slot 1, applied to
                                    // slot 2's own step field.
                                    if (double.TryParse(Trade_StayTransPrice_YDD2, out tBuyPrice) && double.TryParse(Trade_StepYDD2, out tStepYDD2) && tStepYDD2 != 0)
                                    {
                                        Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;

                                        double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                        //向下取整
                                        tMaxBuyAmount = Math.Floor(tMaxBuyAmount / tStepYDD2);
                                        tMaxBuyAmount *= tStepYDD2;
                                        if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                            tMaxBuyAmount = 0;

                                        Trade_MaxTradeAmtYDD2 = string.Format("{0:F" + Trade_ProPreYDD2 + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPreYDD2)) / Math.Pow(10, Trade_ProPreYDD2)));
                                    }
                                    else
                                    {
                                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                    }
                                }
                                else
                                {
                                    Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                                    Trade_MaxTradeAmtYDD2 = "未输入挂单价格";
                                }
                            }
                        }
                        else if (str == "YDD3")
                        {
                            if (Trade_SelectedProductYDD3.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD3 = "未选择交易品种";
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(Trade_StayTransPrice_YDD3))
                                {
                                    double tBuyPrice;
                                    double tStepYDD3;
                                    // This is the same parse-and-zero check as slot 1, applied to
                                    // slot 3's own step field.
                                    if (double.TryParse(Trade_StayTransPrice_YDD3, out tBuyPrice) && double.TryParse(Trade_StepYDD3, out tStepYDD3) && tStepYDD3 != 0)
                                    {
                                        Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;

                                        double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                        //向下取整
                                        tMaxBuyAmount = Math.Floor(tMaxBuyAmount / tStepYDD3);
                                        tMaxBuyAmount *= tStepYDD3;
                                        if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                            tMaxBuyAmount = 0;

                                        Trade_MaxTradeAmtYDD3 = string.Format("{0:F" + Trade_ProPreYDD3 + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPreYDD3)) / Math.Pow(10, Trade_ProPreYDD3)));
                                    }
                                    else
                                    {
                                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                    }
                                }
                                else
                                {
                                    Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                                    Trade_MaxTradeAmtYDD3 = "未输入挂单价格";
                                }
                            }
                        }
                        else if (str == "YDD4")
                        {
                            if (Trade_SelectedProductYDD4.productID == "-1")
                            {
                                Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                                Trade_MaxTradeAmtYDD4 = "未选择交易品种";
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(Trade_StayTransPrice_YDD4))
                                {
                                    double tBuyPrice;
                                    double tStepYDD4;
                                    // This is the same parse-and-zero check as slot 1, applied to
                                    // slot 4's own step field.
                                    if (double.TryParse(Trade_StayTransPrice_YDD4, out tBuyPrice) && double.TryParse(Trade_StepYDD4, out tStepYDD4) && tStepYDD4 != 0)
                                    {
                                        Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;

                                        double tMaxBuyAmount = tAccountBalance / tBuyPrice;

                                        //向下取整
                                        tMaxBuyAmount = Math.Floor(tMaxBuyAmount / tStepYDD4);
                                        tMaxBuyAmount *= tStepYDD4;
                                        if (tMaxBuyAmount < 0 || tBuyPrice <= 0)
                                            tMaxBuyAmount = 0;

                                        Trade_MaxTradeAmtYDD4 = string.Format("{0:F" + Trade_ProPreYDD4 + "}", (Math.Floor(tMaxBuyAmount * Math.Pow(10, Trade_ProPreYDD4)) / Math.Pow(10, Trade_ProPreYDD4)));
                                    }
                                    else
                                    {
                                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                                    }
                                }
                                else
                                {
                                    Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                                    Trade_MaxTradeAmtYDD4 = "未输入挂单价格";
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //卖出：按可用持仓测算
                if (!TradeType && StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    // On the sell side only stay type 6 with TradeType false uses per-slot
                    // products. Every other sell case falls to the single-product branch at the
                    // end. The parameter cast carries the same non-string and null cases as on the
                    // buy side.
                    string str = (string)param;
                    if (str == "YDD1")
                    {
                        if (Trade_SelectedProductYDD1.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD1 = "未选择交易品种";
                            // Returning here skips the remaining slot checks, which would not
                            // match anyway because the parameter names a single slot.
                            return;
                        }
                        // The holding for the slot's product comes from GetProAmt, and a result of
                        // exactly -1 is treated as a lookup failure. No step rounding is applied
                        // on the sell side.
                        double tSellAmount = GetProAmt(true, Trade_SelectedProductYDD1, 0);
                        if (tSellAmount == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Collapsed;
                            if (tSellAmount < 0)
                                tSellAmount = 0;
                            // Sell-side YDD results are formatted with the main Trade_ProPre, not
                            // the slot's own precision, and are rounded by the format rather than
                            // floored. A holding of 1.005 with 2 decimals may therefore display as
                            // "1.01" or "1.00", depending on binary representation.
                            Trade_MaxTradeAmtYDD1 = string.Format("{0:F" + Trade_ProPre + "}", tSellAmount);
                        }
                    }
                    // These slot checks are separate ifs rather than else-ifs, but a parameter can
                    // equal only one slot name, so at most one runs.
                    if (str == "YDD2")
                    {
                        if (Trade_SelectedProductYDD2.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD2 = "未选择交易品种";
                            return;
                        }
                        double tSellAmount = GetProAmt(true, Trade_SelectedProductYDD2, 0);
                        if (tSellAmount == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Collapsed;
                            if (tSellAmount < 0)
                                tSellAmount = 0;
                            Trade_MaxTradeAmtYDD2 = string.Format("{0:F" + Trade_ProPre + "}", tSellAmount);
                        }
                    }
                    if (str == "YDD3")
                    {
                        if (Trade_SelectedProductYDD3.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD3 = "未选择交易品种";
                            return;
                        }
                        double tSellAmount = GetProAmt(true, Trade_SelectedProductYDD3, 0);
                        if (tSellAmount == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Collapsed;
                            if (tSellAmount < 0)
                                tSellAmount = 0;
                            Trade_MaxTradeAmtYDD3 = string.Format("{0:F" + Trade_ProPre + "}", tSellAmount);
                        }
                    }
                    if (str == "YDD4")
                    {
                        if (Trade_SelectedProductYDD4.productID == "-1")
                        {
                            Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                            Trade_MaxTradeAmtYDD4 = "未选择交易品种";
                            return;
                        }
                        double tSellAmount = GetProAmt(true, Trade_SelectedProductYDD4, 0);
                        if (tSellAmount == -1)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                        }
                        else
                        {
                            Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Collapsed;
                            if (tSellAmount < 0)
                                tSellAmount = 0;
                            Trade_MaxTradeAmtYDD4 = string.Format("{0:F" + Trade_ProPre + "}", tSellAmount);
                        }
                    }
                }
                else
                {
                    // The plain sell case asks GetProAmt for the currently selected product's
                    // holding. As in the slots, -1 means failure, and any other negative value is
                    // shown as 0.
                    double tSellAmount = GetProAmt(true, 0);
                    if (tSellAmount == -1)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.GetMaxAmtError);
                    }
                    else
                    {
                        Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                        if (tSellAmount < 0)
                            tSellAmount = 0;
                        // The holding is shown with Trade_ProPre decimals. For example, 12.5 with
                        // 3 decimals becomes "12.500".
                        Trade_MaxTradeAmt = string.Format("{0:F" + Trade_ProPre + "}", tSellAmount);
                    }
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Adds the class tag before each message so this view model's entries can be found in the
        /// shared runtime log.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[AcctMetalBuySendViewModel] " + msg);
        }

    }
}
