/*
 * Validates an order typed into this view model's bound fields and, when every check passes, sends
 * it either as an immediate trade (TradeType true) or as a standing order (TradeType false). Stay
 * type "6" takes its own path, which checks up to four product slots. Other stay types check their
 * own price fields and then share the amount, balance, minimum, step and SMS checks with immediate
 * trades. A rejected check shows a message and returns before any request is made. Accepted values
 * are scaled by powers of ten, logged and sent through AcctMetalRequest, and a success flag opens
 * a confirmation window through ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.ViewModels;
using System.Text.RegularExpressions;




namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
      

        

        #region Trade

        /// <summary>
        /// Takes no arguments and returns nothing. The order is built entirely from view-model
        /// properties such as Trade_SelectedProduct, TradeType, Trade_Orientation and
        /// StayTrade_SelectedStayType. The checks run top to bottom and the first failure ends the
        /// call, so the order of the blocks decides which message the user sees when several inputs
        /// are wrong at once. The only results are the messages, log entries, stored confirmation
        /// data and windows that the method produces along the way.
        /// </summary>
        public void Trade()
        {
            // The simulation-game capital check runs before any field is read. When
            // IsSimulationGame is set and CheckSimulationGameCapital returns false, the method
            // ends without validating or sending anything, and this method itself shows no message
            // for that case.
            if (GlobalValues.IsSimulationGame && !CheckSimulationGameCapital())
            {
                return;
            }

            // tradeProduct is read once here and feeds the currency choice, the sswr precision
            // limits, the live price lookups and the request. Later checks that name
            // Trade_SelectedProduct read the property again, including the CONDITIONTYPE flags,
            // comType, tradePre and the quota and minunit fields.
            CustomerTradingSystem.AcctMetal.Models.AcctMetalTradeProduct tradeProduct = Trade_SelectedProduct;

            // Parsed prices for the single-product stay types stay 0 unless their field is entered
            // and validated. Validation rejects zero in every price field it checks, so during
            // submission a value of 0 means the field did not apply, and its order string is left
            // empty. The slot checks also reuse stayTransPrice_HL as scratch for each slot's
            // minimum amount; that is harmless because HL is only sent for types "1", "2" and "3".
            double stayTransPrice_HL = 0;
            double stayTransPrice_HL_Add = 0;
            double stayTransPrice_ZS = 0;
            double stayTransPrice_ZS_Add = 0;
            double stayTransPrice_XH1 = 0;
            double stayTransPrice_XH2 = 0;
            double stayTransPrice_CF1 = 0;
            double stayTransPrice_CF2 = 0;

            // Per-slot prices for stay type "6", parsed from Trade_StayTransPrice_YDD1 to YDD4. A
            // slot whose product is "-1" keeps 0 here and sends an empty price string in the
            // request.
            double yddprice1 = 0;
            double yddprice2 = 0;
            double yddprice3 = 0;
            double yddprice4 = 0;

            // transAmt holds the main amount returned by Trade_CheckAmount and is only filled
            // outside stay type "6". transAmtYDD1 to 4 hold the slot amounts and are only filled
            // for slots whose productID is not "-1".
            double transAmt = 0;
            double transAmtYDD1 = 0;
            double transAmtYDD2 = 0;
            double transAmtYDD3 = 0;
            double transAmtYDD4 = 0;

            // ydd is scratch for tradePre digit limits. After the checks it holds the main
            // product's tradePre, which scales transAmt for the request. yddIndex is scratch for
            // each slot's sswr and tradePre during submission. yddCount counts filled slots so
            // that at least two can be required.
            int ydd = 0;
            int yddIndex = 0;
            int yddCount = 0;

            /***20120112 增加交易币种余额检查 **********/
            double guaraBalance = -1;
            // guaraBalance keeps -1 when the trade currency is neither "001" nor "014", and -1
            // switches off every later check that compares against it or requires it to be known.
            // "001" takes RMBAccount_GuaraBalance and "014" takes USDAccount_GuaraBalance. The
            // simulation-game rule near the end pairs these same two codes with game currency
            // types "1" and "14".
            if (tradeProduct.tradeCurr == "001")
            {
                guaraBalance = RMBAccount_GuaraBalance;
            }
            else if (tradeProduct.tradeCurr == "014")
            {
                guaraBalance = USDAccount_GuaraBalance;
            }

            // tradePrice is reused in three ways: as the digit limit parsed from sswr during price
            // checks, as the live price times 100 for immediate trades, and again as the sswr
            // exponent when standing-order prices are scaled. temp is the shared buffer that each
            // parse reads from.
            int tradePrice = 0;
            string temp;

            //根据挂单类型进行不同检查
            if (TradeType == false && StayTrade_SelectedStayType.StayTypeID == "6")
            {
                // Stay type "6" on a standing order takes the slot path, with up to four products,
                // each carrying its own price and amount. It is rejected at once when all four
                // slots hold productID "-1", which marks an empty slot throughout this method. The
                // main amount, Trade_CheckAmount, the risk prompts and the SMS number check all
                // sit in the other branch and do not run on this path.
                if (Trade_SelectedProductYDD1.productID == "-1" &&
                    Trade_SelectedProductYDD2.productID == "-1" &&
                    Trade_SelectedProductYDD3.productID == "-1" &&
                    Trade_SelectedProductYDD4.productID == "-1")
                {
                    // This message appears only when no slot has a product. A single filled slot
                    // gets past here, has its own fields checked, and is then refused by the
                    // two-slot minimum at the end of the path.
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError56);
                    return;
                }

                // Slot 1 is validated in full before slot 2 is looked at. yddCount is raised
                // before any field is read, so a slot counts toward the two-slot minimum as soon
                // as it has a product.
                if (Trade_SelectedProductYDD1.productID != "-1")
                {
                    yddCount++;

                    // Slot price rules, checked in this order: empty or 0 gives
                    // Trade_CheckError52, text that does not parse as a double gives
                    // Trade_CheckError53, and a negative value gives Trade_CheckError54. Each
                    // failure first empties Trade_StayTransPrice_YDD1 and sets
                    // StayTrade_StayTransPriceYDDFocus1, then shows the message and returns. The
                    // same clear, focus and message sequence is used for most field failures in
                    // the method.
                    temp = Trade_StayTransPrice_YDD1;
                    //挂单价格检查
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(temp, out yddprice1))
                    {
                        Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (yddprice1 == 0)
                    {
                        Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (yddprice1 < 0)
                    {
                        Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError54);
                        return;
                    }
                    // The slot product's sswr limits how precise the slot price may be. When sswr
                    // parses as an int and TradeHelper.CheckDecimal of the price is greater than
                    // it, the price is rejected with Trade_CheckError55 followed by that number
                    // and 位！. When sswr does not parse, this limit is skipped here, but the
                    // submission stage later refuses the whole order on the same unparseable sswr.
                    if (int.TryParse(Trade_SelectedProductYDD1.sswr, out tradePrice))
                    {
                        if (TradeHelper.CheckDecimal(yddprice1) > tradePrice)
                        {
                            Trade_StayTransPrice_YDD1 = "";
                            this.StayTrade_StayTransPriceYDDFocus1 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError55 + tradePrice + "位！");
                            return;
                        }
                    }

                    // Slot amount rules, in order: empty or 0 gives Trade_CheckError1, unparseable
                    // gives Trade_CheckError2, negative gives Trade_CheckError3, above 10^11 gives
                    // Trade_CheckError7, and more digits than tradePre allows gives
                    // Trade_CheckError4 plus the limit. The cap uses a strict greater-than, so
                    // exactly 100000000000 passes. Every failure empties Trade_TransAmtYDD1 and
                    // sets Trade_TransAmtFocusYDD1.
                    temp = Trade_TransAmtYDD1;
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(temp, out transAmtYDD1))
                    {
                        Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError2);
                        return;
                    }
                    if (transAmtYDD1 == 0)
                    {
                        Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (transAmtYDD1 < 0)
                    {
                        Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError3);
                        return;
                    }

                    //交易数量最大上限为10^11
                    if (transAmtYDD1 > Math.Pow(10, 11))
                    {
                        Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError7);
                        return;
                    }

                    // ydd is reset before the parse. If tradePre does not parse, TryParse leaves
                    // ydd at 0 and the digit check is skipped entirely, rather than being applied
                    // with a limit of 0.
                    ydd = 0;
                    if (int.TryParse(Trade_SelectedProductYDD1.tradePre, out ydd))
                    {
                        if (TradeHelper.CheckDecimal(transAmtYDD1) > ydd)
                        {
                            Trade_TransAmtYDD1 = "";
                            this.Trade_TransAmtFocusYDD1 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError4 + ydd + "位！");
                            return;
                        }
                    }

                    /***20110204增加交易数量检查，限买卖方向 交易数量检查目前公用是获取操作，获取后在这儿不用再次获取 **********/
                    double YDDretPrdBlance = GetProAmt(false, Trade_SelectedProductYDD1, 0);
                    // GetProAmt in mode 0 is called for this slot's product before the product
                    // branch, and a result of -1 lets both comparisons that use it pass unchecked.
                    // The direction rules depend on the product. For AcctMetalBuySend, a buy is
                    // held to the displayed Trade_MaxTradeAmtYDD1 and a sell to the GetProAmt
                    // result. For other products it is the reverse: a sell is held to
                    // Trade_MaxTradeAmtYDD1 and a buy to the GetProAmt result.
                    if (CurrentProduct == Products.AcctMetalBuySend)
                    {

                        // For AcctMetalBuySend buys, the amount is checked against the slot's displayed
                        // maximum tradable amount. The check runs only if both the account balance
                        // and the maximum parse as numbers; Account_Balance must parse, but its
                        // value is not compared.
                        if (Trade_Orientation)
                        {
                            if (!string.IsNullOrEmpty(Account_Balance))
                            {
                                double accountBalcnce;
                                double accountCanAmt;
                                if (double.TryParse(Account_Balance.Replace(",", string.Empty), out accountBalcnce))
                                {
                                    if (double.TryParse(Trade_MaxTradeAmtYDD1.Replace(",", string.Empty), out accountCanAmt))
                                    {
                                        if (transAmtYDD1 > accountCanAmt)
                                        {
                                            Trade_TransAmtYDD1 = "";
                                            this.Trade_TransAmtFocusYDD1 = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD1.productName + AcctMetalTipMessages.Trade_CheckError60);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // An AcctMetalBuySend sell may not exceed the GetProAmt result. For
                            // example, an amount of 5 against a result of 3 is rejected with
                            // Trade_CheckError61, the slot product's name and Trade_CheckError62.
                            // An amount equal to the result passes.
                            if (!(YDDretPrdBlance == -1))
                            {
                                if (transAmtYDD1 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD1 = "";
                                    this.Trade_TransAmtFocusYDD1 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD1.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For other products, a sell is checked only when guaraBalance is known,
                        // which depends on the main product's trade currency, not on this slot's
                        // product. The displayed maximum is parsed after removing commas, so
                        // "1,200" compares as 1200. If it still does not parse, the comparison is
                        // skipped.
                        if (Trade_Orientation == false)
                        {
                            if (!(guaraBalance == -1))
                            {
                                double availableQuota;
                                if (double.TryParse(Trade_MaxTradeAmtYDD1.Replace(",", string.Empty), out availableQuota))
                                {
                                    if (transAmtYDD1 > availableQuota)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD1.productName + AcctMetalTipMessages.Trade_CheckError60);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))//返回值为-1时，表示客户端连接服务器超时，不做检验。
                            {
                                if (transAmtYDD1 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD1 = "";
                                    this.Trade_TransAmtFocusYDD1 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD1.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    /**************************20110204增加交易数量检查，限买卖方向 END**************************/

                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        // The slot minimum comes from quotasell_c for a sell and quotabuy_c for a
                        // buy. It is parsed into stayTransPrice_HL, which here holds an amount,
                        // not a price. If it does not parse, both the minimum check and the step
                        // check below are skipped for this slot only.
                        temp = Trade_SelectedProductYDD1.quotasell_c;
                    }
                    else
                    {
                        temp = Trade_SelectedProductYDD1.quotabuy_c;
                    }
                    if (double.TryParse(temp, out stayTransPrice_HL))
                    {
                        /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                        double stayTransPrice_maxvalue = GetProAmt(false, Trade_SelectedProductYDD1, 1);
                        // stayTransMaxEnableYDD starts true. When the exemption below clears it,
                        // only the minimum check is skipped; the step check further down repeats
                        // the same test on its own flag.
                        bool stayTransMaxEnableYDD = true;
                        // The exemption applies only to AcctMetalBuySend sells and AcctMetalSendBuy buys, and
                        // only when the holding value is known, meaning not -1.
                        if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                        {
                            if (!(stayTransPrice_maxvalue == -1))
                            {
                                if (transAmtYDD1 == stayTransPrice_maxvalue)
                                {
                                    stayTransMaxEnableYDD = false;
                                }
                            }
                        }
                        /**** 20110204 增加处理客户端未请求前的临时值 END*****/

                        if (stayTransMaxEnableYDD)
                        {
                            // TradeType is always false inside the slot path, so the two TradeType
                            // blocks cannot match here; only the CONDITIONTYPE3 block for buys and
                            // the CONDITIONTYPE4 block for sells apply. The CONDITIONTYPE flags
                            // are read from Trade_SelectedProduct, while the minimum they compare
                            // against comes from this slot's own product.
                            if (TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE1 == "0")
                                {
                                    if (transAmtYDD1 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD1 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE2 == "0")
                                {
                                    if (transAmtYDD1 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD1 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }



                            // CONDITIONTYPE3 "0" makes the minimum exclusive: with a minimum of
                            // 10, an amount of 10 is rejected with Trade_CheckError65 and 10.01
                            // passes. Any other value makes it inclusive: 10 passes, and 9.99 is
                            // rejected with a built message that prints the minimum with two
                            // decimals, here 10.00.
                            if (!TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE3 == "0")
                                {
                                    if (transAmtYDD1 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD1 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                            // CONDITIONTYPE4 applies the same choice between an exclusive and an
                            // inclusive minimum to standing sells, with the same two messages.
                            if (!TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE4 == "0")
                                {
                                    if (transAmtYDD1 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }

                                }
                                else
                                {
                                    if (transAmtYDD1 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD1 = "";
                                        this.Trade_TransAmtFocusYDD1 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                        }

                        // The step size comes from minunitsell_c for a sell and minunitbuy_c for a
                        // buy. When it does not parse, the step check is skipped, while the
                        // minimum check above has already run.
                        double stayTransPrice_minUnit;
                        if (Trade_Orientation == false)
                        {
                            temp = Trade_SelectedProductYDD1.minunitsell_c;
                        }
                        else
                        {
                            temp = Trade_SelectedProductYDD1.minunitbuy_c;
                        }
                        if (double.TryParse(temp, out stayTransPrice_minUnit))
                        {
                            /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                            bool stayTransMinEnableYDD = true;
                            // The same exemption used for the minimum is tested again against
                            // stayTransPrice_maxvalue. An amount equal to that value therefore
                            // skips the step check as well, for AcctMetalBuySend sells and
                            // AcctMetalSendBuy buys.
                            if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                            {
                                if (!(stayTransPrice_maxvalue == -1))
                                {
                                    if (transAmtYDD1 == stayTransPrice_maxvalue)
                                    {
                                        stayTransMinEnableYDD = false;
                                    }
                                }
                            }
                            /**** 20110204 增加处理客户端未请求前的临时值 END*****/
                            if (stayTransMinEnableYDD)
                            {
                                // The amount must equal the minimum plus a whole number of steps.
                                // With minimum 10, step 0.1 and amount 10.3, the difference 0.3
                                // modulo 0.1 is 0 and passes. Amount 10.35 leaves 0.05 and fails
                                // with Trade_CheckError6. Converting to decimal first keeps such
                                // tenths exact, whereas the same remainder taken in double would
                                // come out as a small nonzero number.
                                decimal temp1 = (decimal)transAmtYDD1 - (decimal)stayTransPrice_HL;
                                decimal temp2 = (decimal)stayTransPrice_minUnit;
                                decimal temp3 = temp1 % temp2;
                                if (temp3 != 0)
                                {
                                    Trade_TransAmtYDD1 = "";
                                    this.Trade_TransAmtFocusYDD1 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError6);
                                    return;
                                }
                            }
                        }
                    }
                }



                // Slot 2 repeats slot 1's checks on the YDD2 fields. Slots must be filled in
                // order, so a product in slot 2 with slot 1 empty is refused here.
                if (Trade_SelectedProductYDD2.productID != "-1")
                {

                    yddCount++;

                    // This ordering check runs after yddCount is raised and before any slot 2
                    // field is read. It shows Trade_CheckError51 without clearing or focusing any
                    // field.
                    if (Trade_SelectedProductYDD1.productID == "-1")
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError51);
                        return;
                    }

                    // Slot 2 price: empty or 0, unparseable and negative values give
                    // Trade_CheckError52, 53 and 54, and the slot product's sswr limits its
                    // precision through Trade_CheckError55. Failures empty
                    // Trade_StayTransPrice_YDD2 and set StayTrade_StayTransPriceYDDFocus2.
                    temp = Trade_StayTransPrice_YDD2;
                    //挂单价格检查
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(temp, out yddprice2))
                    {
                        Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError53);
                        return;
                    }

                    if (yddprice2 == 0)
                    {
                        Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (yddprice2 < 0)
                    {
                        Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError54);
                        return;
                    }
                    if (int.TryParse(Trade_SelectedProductYDD2.sswr, out tradePrice))
                    {
                        if (TradeHelper.CheckDecimal(yddprice2) > tradePrice)
                        {
                            Trade_StayTransPrice_YDD2 = "";
                            this.StayTrade_StayTransPriceYDDFocus2 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError55 + tradePrice + "位！");
                            return;
                        }
                    }

                    // The slot 2 amount is checked in the same order as slot 1: presence, parse,
                    // zero, sign, the 10^11 cap and the tradePre digit limit. Each failure clears
                    // Trade_TransAmtYDD2 and sets Trade_TransAmtFocusYDD2.
                    temp = Trade_TransAmtYDD2;
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(temp, out transAmtYDD2))
                    {
                        Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError2);
                        return;
                    }
                    if (transAmtYDD2 == 0)
                    {
                        Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (transAmtYDD2 < 0)
                    {
                        Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError3);
                        return;
                    }

                    //交易数量最大上限为10^11
                    if (transAmtYDD2 > Math.Pow(10, 11))
                    {
                        Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError7);
                        return;
                    }

                    ydd = 0;
                    if (int.TryParse(Trade_SelectedProductYDD2.tradePre, out ydd))
                    {
                        if (TradeHelper.CheckDecimal(transAmtYDD2) > ydd)
                        {
                            Trade_TransAmtYDD2 = "";
                            this.Trade_TransAmtFocusYDD2 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError4 + ydd + "位！");
                            return;
                        }
                    }


                    /***20110204增加交易数量检查，限买卖方向 交易数量检查目前公用是获取操作，获取后在这儿不用再次获取 **********/
                    double YDDretPrdBlance = GetProAmt(false, Trade_SelectedProductYDD2, 0);
                    // Slot 2's balance comparisons mirror slot 1's, using Trade_MaxTradeAmtYDD2
                    // and GetProAmt for Trade_SelectedProductYDD2. The Account_Balance text must
                    // still parse for the AcctMetalBuySend buy comparison to run.
                    if (CurrentProduct == Products.AcctMetalBuySend)
                    {

                        if (Trade_Orientation)
                        {
                            if (!string.IsNullOrEmpty(Account_Balance))
                            {
                                double accountBalcnce;
                                double accountCanAmt;
                                if (double.TryParse(Account_Balance.Replace(",", string.Empty), out accountBalcnce))
                                {
                                    if (double.TryParse(Trade_MaxTradeAmtYDD2.Replace(",", string.Empty), out accountCanAmt))
                                    {
                                        if (transAmtYDD2 > accountCanAmt)
                                        {
                                            Trade_TransAmtYDD2 = "";
                                            this.Trade_TransAmtFocusYDD2 = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD2.productName + AcctMetalTipMessages.Trade_CheckError60);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))
                            {
                                if (transAmtYDD2 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD2 = "";
                                    this.Trade_TransAmtFocusYDD2 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD2.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Trade_Orientation == false)
                        {
                            if (!(guaraBalance == -1))
                            {
                                double availableQuota;
                                if (double.TryParse(Trade_MaxTradeAmtYDD2.Replace(",", string.Empty), out availableQuota))
                                {
                                    if (transAmtYDD2 > availableQuota)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD2.productName + AcctMetalTipMessages.Trade_CheckError60);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))//返回值为-1时，表示客户端连接服务器超时，不做检验。
                            {
                                if (transAmtYDD2 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD2 = "";
                                    this.Trade_TransAmtFocusYDD2 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD2.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    /**************************20110204增加交易数量检查，限买卖方向 END**************************/

                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        // As in slot 1, the _c minimum for the chosen direction is parsed into
                        // stayTransPrice_HL, overwriting the value slot 1 left there; nothing
                        // later in this path reads the earlier value.
                        temp = Trade_SelectedProductYDD2.quotasell_c;
                    }
                    else
                    {
                        temp = Trade_SelectedProductYDD2.quotabuy_c;
                    }
                    if (double.TryParse(temp, out stayTransPrice_HL))
                    {
                        /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                        double stayTransPrice_maxvalue = GetProAmt(false, Trade_SelectedProductYDD2, 1);
                        // GetProAmt in mode 1 is called again for slot 2's own product, so each
                        // slot's exemption compares against a value for that slot rather than the
                        // main product.
                        bool stayTransMaxEnableYDD = true;
                        if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                        {
                            if (!(stayTransPrice_maxvalue == -1))
                            {
                                if (transAmtYDD2 == stayTransPrice_maxvalue)
                                {
                                    stayTransMaxEnableYDD = false;
                                }
                            }
                        }
                        /**** 20110204 增加处理客户端未请求前的临时值 END*****/

                        if (stayTransMaxEnableYDD)
                        {
                            // As in slot 1, only the CONDITIONTYPE3 and CONDITIONTYPE4 blocks can
                            // match, because TradeType is false on this path. The flags still come
                            // from Trade_SelectedProduct.
                            if (TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE1 == "0")
                                {
                                    if (transAmtYDD2 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD2 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE2 == "0")
                                {
                                    if (transAmtYDD2 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD2 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }



                            if (!TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE3 == "0")
                                {
                                    if (transAmtYDD2 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD2 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (!TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE4 == "0")
                                {
                                    if (transAmtYDD2 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD2 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD2 = "";
                                        this.Trade_TransAmtFocusYDD2 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }

                        double stayTransPrice_minUnit;
                        // The slot 2 step size, chosen by direction, comes from the slot product's
                        // minunit _c fields. If it does not parse, only the step check is skipped.
                        if (Trade_Orientation == false)
                        {
                            temp = Trade_SelectedProductYDD2.minunitsell_c;
                        }
                        else
                        {
                            temp = Trade_SelectedProductYDD2.minunitbuy_c;
                        }
                        if (double.TryParse(temp, out stayTransPrice_minUnit))
                        {
                            /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                            bool stayTransMinEnableYDD = true;
                            if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                            {
                                if (!(stayTransPrice_maxvalue == -1))
                                {
                                    if (transAmtYDD2 == stayTransPrice_maxvalue)
                                    {
                                        stayTransMinEnableYDD = false;
                                    }
                                }
                            }
                            /**** 20110204 增加处理客户端未请求前的临时值 END*****/
                            if (stayTransMinEnableYDD)
                            {
                                // Same step rule as slot 1. With minimum 2, step 1 and amount 4.5,
                                // the remainder 2.5 modulo 1 is 0.5, so the amount is rejected.
                                decimal temp1 = (decimal)transAmtYDD2 - (decimal)stayTransPrice_HL;
                                decimal temp2 = (decimal)stayTransPrice_minUnit;
                                decimal temp3 = temp1 % temp2;
                                if (temp3 != 0)
                                {
                                    Trade_TransAmtYDD2 = "";
                                    this.Trade_TransAmtFocusYDD2 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError6);
                                    return;
                                }
                            }
                        }
                    }
                }


                // Slot 3 requires both slot 1 and slot 2 to be filled. Otherwise
                // Trade_CheckError51 is shown without clearing any field, after yddCount has
                // already been raised.
                if (Trade_SelectedProductYDD3.productID != "-1")
                {
                    yddCount++;

                    if (Trade_SelectedProductYDD1.productID == "-1" || Trade_SelectedProductYDD2.productID == "-1")
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError51);
                        return;
                    }

                    // Slot 3 price checks run in the same order as the earlier slots, on
                    // Trade_StayTransPrice_YDD3 with StayTrade_StayTransPriceYDDFocus3.
                    temp = Trade_StayTransPrice_YDD3;
                    //挂单价格检查
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(temp, out yddprice3))
                    {
                        Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError53);
                        return;
                    }

                    if (yddprice3 == 0)
                    {
                        Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (yddprice3 < 0)
                    {
                        Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError54);
                        return;
                    }
                    // A precision failure appends the parsed sswr value, so with sswr "3" the
                    // message ends in 3位！.
                    if (int.TryParse(Trade_SelectedProductYDD3.sswr, out tradePrice))
                    {
                        if (TradeHelper.CheckDecimal(yddprice3) > tradePrice)
                        {
                            Trade_StayTransPrice_YDD3 = "";
                            this.StayTrade_StayTransPriceYDDFocus3 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError55 + tradePrice + "位！");
                            return;
                        }
                    }

                    // Slot 3 amount checks run on Trade_TransAmtYDD3 in the order presence, parse,
                    // zero, sign, cap and digits.
                    temp = Trade_TransAmtYDD3;
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(temp, out transAmtYDD3))
                    {
                        Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError2);
                        return;
                    }
                    if (transAmtYDD3 == 0)
                    {
                        Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (transAmtYDD3 < 0)
                    {
                        Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError3);
                        return;
                    }

                    //交易数量最大上限为10^11
                    if (transAmtYDD3 > Math.Pow(10, 11))
                    {
                        Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError7);
                        return;
                    }

                    ydd = 0;
                    if (int.TryParse(Trade_SelectedProductYDD3.tradePre, out ydd))
                    {
                        if (TradeHelper.CheckDecimal(transAmtYDD3) > ydd)
                        {
                            Trade_TransAmtYDD3 = "";
                            this.Trade_TransAmtFocusYDD3 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError4 + ydd + "位！");
                            return;
                        }
                    }


                    /***20110204增加交易数量检查，限买卖方向 交易数量检查目前公用是获取操作，获取后在这儿不用再次获取 **********/
                    double YDDretPrdBlance = GetProAmt(false, Trade_SelectedProductYDD3, 0);
                    // Slot 3 balance comparisons use Trade_MaxTradeAmtYDD3 and GetProAmt for
                    // Trade_SelectedProductYDD3, with the same split by product and direction as
                    // slot 1.
                    if (CurrentProduct == Products.AcctMetalBuySend)
                    {

                        if (Trade_Orientation)
                        {
                            if (!string.IsNullOrEmpty(Account_Balance))
                            {
                                double accountBalcnce;
                                double accountCanAmt;
                                if (double.TryParse(Account_Balance.Replace(",", string.Empty), out accountBalcnce))
                                {
                                    if (double.TryParse(Trade_MaxTradeAmtYDD3.Replace(",", string.Empty), out accountCanAmt))
                                    {
                                        if (transAmtYDD3 > accountCanAmt)
                                        {
                                            Trade_TransAmtYDD3 = "";
                                            this.Trade_TransAmtFocusYDD3 = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD3.productName + AcctMetalTipMessages.Trade_CheckError60);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))
                            {
                                if (transAmtYDD3 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD3 = "";
                                    this.Trade_TransAmtFocusYDD3 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD3.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Trade_Orientation == false)
                        {
                            if (!(guaraBalance == -1))
                            {
                                double availableQuota;
                                if (double.TryParse(Trade_MaxTradeAmtYDD3.Replace(",", string.Empty), out availableQuota))
                                {
                                    if (transAmtYDD3 > availableQuota)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD3.productName + AcctMetalTipMessages.Trade_CheckError60);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))//返回值为-1时，表示客户端连接服务器超时，不做检验。
                            {
                                if (transAmtYDD3 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD3 = "";
                                    this.Trade_TransAmtFocusYDD3 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD3.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    /**************************20110204增加交易数量检查，限买卖方向 END**************************/

                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        temp = Trade_SelectedProductYDD3.quotasell_c;
                    }
                    else
                    {
                        temp = Trade_SelectedProductYDD3.quotabuy_c;
                    }
                    // Slot 3 takes its minimum from its own quota _c fields. A parse failure skips
                    // both the minimum and the step check for this slot only.
                    if (double.TryParse(temp, out stayTransPrice_HL))
                    {
                        /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                        double stayTransPrice_maxvalue = GetProAmt(false, Trade_SelectedProductYDD3, 1);
                        bool stayTransMaxEnableYDD = true;
                        if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                        {
                            if (!(stayTransPrice_maxvalue == -1))
                            {
                                if (transAmtYDD3 == stayTransPrice_maxvalue)
                                {
                                    stayTransMaxEnableYDD = false;
                                }
                            }
                        }
                        /**** 20110204 增加处理客户端未请求前的临时值 END*****/

                        if (stayTransMaxEnableYDD)
                        {
                            // Only the CONDITIONTYPE3 and CONDITIONTYPE4 blocks can match here.
                            // The inclusive message formats the minimum with two decimals, as in
                            // slot 1.
                            if (TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE1 == "0")
                                {
                                    if (transAmtYDD3 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD3 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE2 == "0")
                                {
                                    if (transAmtYDD3 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD3 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }



                            if (!TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE3 == "0")
                                {
                                    if (transAmtYDD3 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD3 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                            if (!TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE4 == "0")
                                {
                                    if (transAmtYDD3 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD3 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD3 = "";
                                        this.Trade_TransAmtFocusYDD3 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }

                        // Slot 3's step size comes from the slot product's minunit _c field for
                        // the chosen direction.
                        double stayTransPrice_minUnit;
                        if (Trade_Orientation == false)
                        {
                            temp = Trade_SelectedProductYDD3.minunitsell_c;
                        }
                        else
                        {
                            temp = Trade_SelectedProductYDD3.minunitbuy_c;
                        }
                        if (double.TryParse(temp, out stayTransPrice_minUnit))
                        {
                            /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                            bool stayTransMinEnableYDD = true;
                            if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                            {
                                if (!(stayTransPrice_maxvalue == -1))
                                {
                                    if (transAmtYDD3 == stayTransPrice_maxvalue)
                                    {
                                        stayTransMinEnableYDD = false;
                                    }
                                }
                            }
                            /**** 20110204 增加处理客户端未请求前的临时值 END*****/
                            if (stayTransMinEnableYDD)
                            {
                                // Same step rule. With minimum 5, step 5 and amount 20, the
                                // difference 15 modulo 5 is 0, so the amount passes.
                                decimal temp1 = (decimal)transAmtYDD3 - (decimal)stayTransPrice_HL;
                                decimal temp2 = (decimal)stayTransPrice_minUnit;
                                decimal temp3 = temp1 % temp2;
                                if (temp3 != 0)
                                {
                                    Trade_TransAmtYDD3 = "";
                                    this.Trade_TransAmtFocusYDD3 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError6);
                                    return;
                                }
                            }
                        }
                    }
                }

                // Slot 4 is accepted only when slots 1, 2 and 3 are all filled, so the filled
                // slots always form an unbroken run that starts at slot 1.
                if (Trade_SelectedProductYDD4.productID != "-1")
                {
                    yddCount++;

                    if (Trade_SelectedProductYDD1.productID == "-1" || Trade_SelectedProductYDD2.productID == "-1" || Trade_SelectedProductYDD3.productID == "-1")
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError51);
                        return;
                    }

                    // Slot 4 price checks run on Trade_StayTransPrice_YDD4 and
                    // StayTrade_StayTransPriceYDDFocus4, in the same order as the other slots.
                    temp = Trade_StayTransPrice_YDD4;
                    //挂单价格检查
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(temp, out yddprice4))
                    {
                        Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError53);
                        return;
                    }

                    if (yddprice4 == 0)
                    {
                        Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (yddprice4 < 0)
                    {
                        Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError54);
                        return;
                    }
                    if (int.TryParse(Trade_SelectedProductYDD4.sswr, out tradePrice))
                    {
                        if (TradeHelper.CheckDecimal(yddprice4) > tradePrice)
                        {
                            Trade_StayTransPrice_YDD4 = "";
                            this.StayTrade_StayTransPriceYDDFocus4 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError55 + tradePrice + "位！");
                            return;
                        }
                    }

                    // Slot 4 amount checks run on Trade_TransAmtYDD4 and Trade_TransAmtFocusYDD4.
                    temp = Trade_TransAmtYDD4;
                    if (string.IsNullOrEmpty(temp))
                    {
                        Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(temp, out transAmtYDD4))
                    {
                        Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError2);
                        return;
                    }
                    if (transAmtYDD4 == 0)
                    {
                        Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (transAmtYDD4 < 0)
                    {
                        Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError3);
                        return;
                    }

                    //交易数量最大上限为10^11
                    if (transAmtYDD4 > Math.Pow(10, 11))
                    {
                        Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError7);
                        return;
                    }

                    ydd = 0;
                    if (int.TryParse(Trade_SelectedProductYDD4.tradePre, out ydd))
                    {
                        if (TradeHelper.CheckDecimal(transAmtYDD4) > ydd)
                        {
                            Trade_TransAmtYDD4 = "";
                            this.Trade_TransAmtFocusYDD4 = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError4 + ydd + "位！");
                            return;
                        }
                    }

                    /***20110204增加交易数量检查，限买卖方向 交易数量检查目前公用是获取操作，获取后在这儿不用再次获取 **********/
                    double YDDretPrdBlance = GetProAmt(false, Trade_SelectedProductYDD4, 0);
                    
                    // Slot 4 balance comparisons use Trade_MaxTradeAmtYDD4 and GetProAmt for
                    // Trade_SelectedProductYDD4. The GetProAmt value is fetched before the branch
                    // even when the chosen side does not use it.
                    if (CurrentProduct == Products.AcctMetalBuySend)
                    {

                        if (Trade_Orientation)
                        {
                            if (!string.IsNullOrEmpty(Account_Balance))
                            {
                                double accountBalcnce;
                                double accountCanAmt;
                                if (double.TryParse(Account_Balance.Replace(",", string.Empty), out accountBalcnce))
                                {
                                    if (double.TryParse(Trade_MaxTradeAmtYDD4.Replace(",", string.Empty), out accountCanAmt))
                                    {
                                        if (transAmtYDD4 > accountCanAmt)
                                        {
                                            Trade_TransAmtYDD4 = "";
                                            this.Trade_TransAmtFocusYDD4 = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD4.productName + AcctMetalTipMessages.Trade_CheckError60);
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))
                            {
                                if (transAmtYDD4 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD4 = "";
                                    this.Trade_TransAmtFocusYDD4 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD4.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Trade_Orientation == false)
                        {
                            if (!(guaraBalance == -1))
                            {
                                double availableQuota;
                                if (double.TryParse(Trade_MaxTradeAmtYDD4.Replace(",", string.Empty), out availableQuota))
                                {
                                    if (transAmtYDD4 > availableQuota)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError59 + Trade_SelectedProductYDD4.productName + AcctMetalTipMessages.Trade_CheckError60);
                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (!(YDDretPrdBlance == -1))//返回值为-1时，表示客户端连接服务器超时，不做检验。
                            {
                                if (transAmtYDD4 > YDDretPrdBlance)
                                {
                                    Trade_TransAmtYDD4 = "";
                                    this.Trade_TransAmtFocusYDD4 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError61 + Trade_SelectedProductYDD4.productName + AcctMetalTipMessages.Trade_CheckError62);
                                    return;
                                }
                            }
                        }
                    }
                    /**************************20110204增加交易数量检查，限买卖方向 END**************************/

                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        temp = Trade_SelectedProductYDD4.quotasell_c;
                    }
                    else
                    {
                        temp = Trade_SelectedProductYDD4.quotabuy_c;
                    }
                    if (double.TryParse(temp, out stayTransPrice_HL))
                    {
                        /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                        double stayTransPrice_maxvalue = GetProAmt(false, Trade_SelectedProductYDD4, 1);
                        // Slot 4's minimum, exemption and step checks repeat the earlier slots,
                        // using the YDD4 product and amount.
                        bool stayTransMaxEnableYDD = true;
                        if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                        {
                            if (!(stayTransPrice_maxvalue == -1))
                            {
                                if (transAmtYDD4 == stayTransPrice_maxvalue)
                                {
                                    stayTransMaxEnableYDD = false;
                                }
                            }
                        }
                        /**** 20110204 增加处理客户端未请求前的临时值 END*****/

                        if (stayTransMaxEnableYDD)
                        {
                            if (TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE1 == "0")
                                {
                                    if (transAmtYDD4 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD4 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE2 == "0")
                                {
                                    if (transAmtYDD4 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD4 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (!TradeType && Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE3 == "0")
                                {
                                    if (transAmtYDD4 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD4 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }

                            if (!TradeType && !Trade_Orientation)
                            {
                                if (Trade_SelectedProduct.CONDITIONTYPE4 == "0")
                                {
                                    if (transAmtYDD4 <= stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (transAmtYDD4 < stayTransPrice_HL)
                                    {
                                        Trade_TransAmtYDD4 = "";
                                        this.Trade_TransAmtFocusYDD4 = true;
                                        CTSMessageBox.Show("单笔交易应不低于" + stayTransPrice_HL.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }

                        double stayTransPrice_minUnit;
                        if (Trade_Orientation == false)
                        {
                            temp = Trade_SelectedProductYDD4.minunitsell_c;
                        }
                        else
                        {
                            temp = Trade_SelectedProductYDD4.minunitbuy_c;
                        }
                        if (double.TryParse(temp, out stayTransPrice_minUnit))
                        {
                            /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                            bool stayTransMinEnableYDD = true;
                            if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                            {
                                if (!(stayTransPrice_maxvalue == -1))
                                {
                                    if (transAmtYDD4 == stayTransPrice_maxvalue)
                                    {
                                        stayTransMinEnableYDD = false;
                                    }
                                }
                            }
                            /**** 20110204 增加处理客户端未请求前的临时值 END*****/
                            if (stayTransMinEnableYDD)
                            {
                                // The slot 4 step rule works the same way. For instance, minimum
                                // 100, step 10 and amount 135 leave 35 modulo 10 = 5, which fails
                                // with Trade_CheckError6.
                                decimal temp1 = (decimal)transAmtYDD4 - (decimal)stayTransPrice_HL;
                                decimal temp2 = (decimal)stayTransPrice_minUnit;
                                decimal temp3 = temp1 % temp2;
                                if (temp3 != 0)
                                {
                                    Trade_TransAmtYDD4 = "";
                                    this.Trade_TransAmtFocusYDD4 = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError6);
                                    return;
                                }
                            }
                        }
                    }
                }


                // At least two slots must be filled. Because of the ordering checks, a count of 2
                // means slots 1 and 2, and a filled slot 1 alone gives a count of 1 and
                // Trade_CheckError57. This runs only after every filled slot has passed its own
                // checks.
                if (yddCount < 2)
                {
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError57);
                    return;
                }
                
            }
            else
            {
                //挂单有效期检查
                if (TradeType == false)
                {
                    // For standing orders other than stay type "6", the selected stay type must
                    // appear in the product's comType. comType is split on '|' and each part on
                    // '-'. A part with exactly two pieces matches when its first piece equals
                    // StayTypeID, so with "1-5|3-5" and type "3" the second part matches.
                    string[] comTypeAry = Trade_SelectedProduct.comType.Split(new char[] { '|' });
                    bool isMatch = false;

                    // The loop stops at the first match, so parts after it are neither inspected
                    // nor logged, even if they are malformed.
                    foreach (string type in comTypeAry)
                    {
                        string[] typeandnum = type.Split(new char[] { '-' });
                        if (typeandnum.Length == 2)
                        {
                            if (StayTrade_SelectedStayType.StayTypeID == typeandnum[0])
                            {
                                isMatch = true;
                                break;
                            }
                        }
                        else
                        {
                            // A part that does not split into exactly two pieces is written to the
                            // runtime log with its text and skipped, so one malformed part does
                            // not prevent a match in another part.
                            WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + type);
                        }
                    }
                    // If no part matched, including when comType has no usable part at all, the
                    // order is refused with Trade_CheckError63, the product name and
                    // Trade_CheckError64.
                    if (!isMatch)
                    {
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError63 + Trade_SelectedProduct.productName + AcctMetalTipMessages.Trade_CheckError64);
                        return;
                    }
                }

                //根据挂单原子交易类型进行不同检查
                if (TradeType == false)
                {
                    //获利
                    if (StayTrade_SelectedStayType.StayTypeID == "1" ||
                        StayTrade_SelectedStayType.StayTypeID == "3")
                    {
                        // Types "1" and "3" need the HL price. Empty or 0 gives
                        // Trade_CheckError10, unparseable gives 11, negative gives 12, and more
                        // precision than the main product's sswr allows gives 13 plus the limit.
                        // Type "3" also passes the ZS test below, so both prices are required for
                        // it.
                        temp = Trade_StayTransPrice_HL;
                        //挂单价格检查
                        if (string.IsNullOrEmpty(temp))
                        {
                            Trade_StayTransPrice_HL = "";

                            this.StayTrade_StayTransPriceHLFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError10);
                            return;
                        }
                        if (!double.TryParse(temp, out stayTransPrice_HL))
                        {
                            Trade_StayTransPrice_HL = "";
                            this.StayTrade_StayTransPriceHLFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError11);
                            return;
                        }
                        // A price of 0 shows the same message as an empty field,
                        // Trade_CheckError10, rather than the negative-value message.
                        if (stayTransPrice_HL == 0)
                        {
                            Trade_StayTransPrice_HL = "";
                            this.StayTrade_StayTransPriceHLFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError10);
                            return;
                        }
                        if (stayTransPrice_HL < 0)
                        {
                            Trade_StayTransPrice_HL = "";
                            this.StayTrade_StayTransPriceHLFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError12);
                            return;
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_HL) > tradePrice)
                            {
                                Trade_StayTransPrice_HL = "";
                                this.StayTrade_StayTransPriceHLFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError13 + tradePrice + "位！");
                                return;
                            }
                        }
                    }
                    // Types "2" and "3" need the ZS price, checked in the same order with
                    // Trade_CheckError14 to 17, and failures focus
                    // StayTrade_StayTransPriceZSFocus.
                    if (StayTrade_SelectedStayType.StayTypeID == "2" ||
                        StayTrade_SelectedStayType.StayTypeID == "3")
                    {
                        temp = Trade_StayTransPrice_ZS;
                        //挂单价格检查
                        if (string.IsNullOrEmpty(temp))
                        {
                            Trade_StayTransPrice_ZS = "";
                            this.StayTrade_StayTransPriceZSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError14);
                            return;
                        }
                        if (!double.TryParse(temp, out stayTransPrice_ZS))
                        {
                            Trade_StayTransPrice_ZS = "";
                            this.StayTrade_StayTransPriceZSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError15);
                            return;
                        }
                        if (stayTransPrice_ZS == 0)
                        {
                            Trade_StayTransPrice_ZS = "";
                            this.StayTrade_StayTransPriceZSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError14);
                            return;
                        }
                        if (stayTransPrice_ZS < 0)
                        {
                            Trade_StayTransPrice_ZS = "";
                            this.StayTrade_StayTransPriceZSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError16);
                            return;
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_ZS) > tradePrice)
                            {
                                Trade_StayTransPrice_ZS = "";
                                this.StayTrade_StayTransPriceZSFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError17 + tradePrice + "位！");
                                return;
                            }
                        }
                    }

                    if (StayTrade_SelectedStayType.StayTypeID == "4")
                    {
                        // Type "4" needs two prices. Both are checked for presence first, then
                        // both are parsed, then both are checked for zero, then for sign, then for
                        // precision. A blank second field is therefore reported before a malformed
                        // first one. Failures on the first field set
                        // StayTrade_StayTransPriceXHFocus, and failures on the second set
                        // StayTrade_StayTransPriceXHSFocus.
                        temp = Trade_StayTransPrice_XH1;
                        string temp2 = Trade_StayTransPrice_XH2;
                        //挂单价格检查
                        if (string.IsNullOrEmpty(temp))
                        {
                            Trade_StayTransPrice_XH1 = "";
                            this.StayTrade_StayTransPriceXHFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError28);
                            return;
                        }
                        if (string.IsNullOrEmpty(temp2))
                        {
                            Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError29);
                            return;
                        }
                        if (!double.TryParse(temp, out stayTransPrice_XH1))
                        {
                            Trade_StayTransPrice_XH1 = "";
                            this.StayTrade_StayTransPriceXHFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError30);
                            return;
                        }
                        if (!double.TryParse(temp2, out stayTransPrice_XH2))
                        {
                            Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError31);
                            return;
                        }
                        if (stayTransPrice_XH1 == 0)
                        {
                            Trade_StayTransPrice_XH1 = "";
                            this.StayTrade_StayTransPriceXHFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError28);
                            return;
                        }
                        if (stayTransPrice_XH2 == 0)
                        {
                            Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError29);
                            return;
                        }
                        if (stayTransPrice_XH1 < 0)
                        {
                            Trade_StayTransPrice_XH1 = "";
                            this.StayTrade_StayTransPriceXHFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError32);
                            return;
                        }
                        if (stayTransPrice_XH2 < 0)
                        {
                            Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError33);
                            return;
                        }
                        // Each of the two prices gets its own sswr precision check, with
                        // Trade_CheckError34 for the first and 35 for the second. sswr is parsed
                        // again for the second check.
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_XH1) > tradePrice)
                            {
                                Trade_StayTransPrice_XH1 = "";
                                this.StayTrade_StayTransPriceXHFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError34 + tradePrice + "位！");
                                return;
                            }
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_XH2) > tradePrice)
                            {
                                Trade_StayTransPrice_XH2 = "";
                                this.StayTrade_StayTransPriceXHSFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError35 + tradePrice + "位！");
                                return;
                            }
                        }
                        // For AcctMetalBuySend only, the second loop price may not be lower than the first
                        // on a buy, and may not be higher than the first on a sell. Equal prices
                        // pass in both directions.
                        if (CurrentProduct == Products.AcctMetalBuySend)
                        {
                            if (Trade_Orientation)
                            {
                                if (stayTransPrice_XH2 < stayTransPrice_XH1)
                                {
                                    Trade_StayTransPrice_XH2 = "";
                                    this.StayTrade_StayTransPriceXHSFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError36);
                                    return;
                                }
                            }
                            else
                            {
                                if (stayTransPrice_XH2 > stayTransPrice_XH1)
                                {
                                    Trade_StayTransPrice_XH2 = "";
                                    this.StayTrade_StayTransPriceXHSFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError37);
                                    return;
                                }
                            }
                        }
                    }

                    if (StayTrade_SelectedStayType.StayTypeID == "7")
                    {
                        // Type "7" checks its two prices in the same interleaved order as type
                        // "4", with Trade_CheckError40 to 47 and the CF focus flags.
                        temp = Trade_StayTransPrice_CF1;
                        string temp2 = Trade_StayTransPrice_CF2;
                        //挂单价格检查
                        if (string.IsNullOrEmpty(temp))
                        {
                            Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError40);
                            return;
                        }
                        if (string.IsNullOrEmpty(temp2))
                        {
                            Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError41);
                            return;
                        }
                        if (!double.TryParse(temp, out stayTransPrice_CF1))
                        {
                            Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError42);
                            return;
                        }
                        if (!double.TryParse(temp2, out stayTransPrice_CF2))
                        {
                            Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError43);
                            return;
                        }
                        if (stayTransPrice_CF1 == 0)
                        {
                            Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError40);
                            return;
                        }
                        if (stayTransPrice_CF2 == 0)
                        {
                            Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError41);
                            return;
                        }
                        if (stayTransPrice_CF1 < 0)
                        {
                            Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError44);
                            return;
                        }
                        if (stayTransPrice_CF2 < 0)
                        {
                            Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError45);
                            return;
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_CF1) > tradePrice)
                            {
                                Trade_StayTransPrice_CF1 = "";
                                this.StayTrade_StayTransPriceCFFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError46 + tradePrice + "位！");
                                return;
                            }
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_CF2) > tradePrice)
                            {
                                Trade_StayTransPrice_CF2 = "";
                                this.StayTrade_StayTransPriceCFSFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError47 + tradePrice + "位！");
                                return;
                            }
                        }

                        // The first price may not equal the current trade price from
                        // RealtimeTrade_GetTradePrice. Commas are removed before parsing, so
                        // "1,285.50" compares as 1285.5. If the price text still does not parse,
                        // this comparison is skipped and only the next rule applies.
                        temp = RealtimeTrade_GetTradePrice(tradeProduct);
                        double price;
                        if (double.TryParse(temp.Replace(",", string.Empty), out price))
                        {
                            if (stayTransPrice_CF1 == price)
                            {
                                Trade_StayTransPrice_CF1 = "";
                                this.StayTrade_StayTransPriceCFFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError48);
                                return;
                            }
                        }
                        // The second price may not equal the first. The comparison is exact on the
                        // parsed doubles, so an entry of 285.5 and one of 285.50 count as equal
                        // and are rejected with Trade_CheckError49.
                        if (stayTransPrice_CF2 == stayTransPrice_CF1)
                        {
                            Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError49);
                            return;
                        }

                    }

                    /***************************追价限制增加********************************/
                    string tempHL = Trade_StayTransPrice_HL_Add;
                    // The add-on prices are optional and are checked for every stay type on this
                    // path, not only type "3", and an empty field is skipped. They are sent only
                    // for types "1", "2" and "3". For type "3", a value here also requires an add
                    // direction later on.
                    string tempZS = Trade_StayTransPrice_ZS_Add;
                    //追加获利
                    if (!string.IsNullOrEmpty(tempHL))
                    {
                        // Once present, the HL add-on price must parse (Trade_CheckError20), be
                        // nonzero (21), be positive (22) and respect the main product's sswr
                        // precision (23). Each failure clears the field and sets
                        // StayTrade_StayTransPriceHLAddFocus.
                        if (!double.TryParse(tempHL, out stayTransPrice_HL_Add))
                        {
                            Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError20);
                            return;
                        }
                        if (stayTransPrice_HL_Add == 0)
                        {
                            Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError21);
                            return;
                        }
                        if (stayTransPrice_HL_Add < 0)
                        {
                            Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError22);
                            return;
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_HL_Add) > tradePrice)
                            {
                                Trade_StayTransPrice_HL_Add = "";
                                this.StayTrade_StayTransPriceHLAddFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError23 + tradePrice + "位！");
                                return;
                            }
                        }
                    }
                    //追加止损
                    if (!string.IsNullOrEmpty(tempZS))
                    {
                        // The ZS add-on price goes through the same sequence with
                        // Trade_CheckError24, 25 and 26, followed by its own sswr precision check,
                        // and failures focus StayTrade_StayTransPriceZSAddFocus.
                        if (!double.TryParse(tempZS, out stayTransPrice_ZS_Add))
                        {
                            Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError24);
                            return;
                        }
                        if (stayTransPrice_ZS_Add == 0)
                        {
                            Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError25);
                            return;
                        }
                        if (stayTransPrice_ZS_Add < 0)
                        {
                            Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError26);
                            return;
                        }
                        if (int.TryParse(tradeProduct.sswr, out tradePrice))
                        {
                            if (TradeHelper.CheckDecimal(stayTransPrice_ZS_Add) > tradePrice)
                            {
                                Trade_StayTransPrice_ZS_Add = "";
                                this.StayTrade_StayTransPriceZSAddFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError17 + tradePrice + "位！");
                                return;
                            }
                        }
                    }
                }

                else
                {
                    // Immediate trades send the live price times 100, truncated by the int cast,
                    // so 285.5 becomes 28550. Commas are stripped first. If the price does not
                    // parse, tradePrice keeps its initial 0, and that is the value the request
                    // carries.
                    temp = RealtimeTrade_GetTradePrice(tradeProduct);
                    double price;
                    if (double.TryParse(temp.Replace(",", string.Empty), out price))
                    {
                        tradePrice = (int)(price * 100);
                    }

                }
                /***************************END********************************/

                int.TryParse(Trade_SelectedProduct.tradePre, out ydd);
                // Just above, the main product's tradePre is parsed into ydd, which later scales
                // the amount. Trade_CheckAmount fills transAmt with the main amount, and when it
                // returns false this method ends without showing a message of its own.
                if (!Trade_CheckAmount(out transAmt, true))
                {
                    return;
                }

                //如果风险状态不为正常，则判断是否启用风险提示，策略是如果风险提示标识启用，则弹出风险提示信息
                if (!GlobalValues.RiskStatus.Equals("0"))
                {
                    // When RiskStatus is anything other than "0", showRiskTips("1") is consulted,
                    // and a true result ends the method without sending.
                    if (showRiskTips("1"))
                    {
                        return;
                    }
                }

                /*****************20110204增加交易数量检查，限买卖方向增加账户余额比较*****************/
                double retPrdBlance = GetProAmt(false, 0);
                // Balance checks on the main amount apply only to AcctMetalBuySend buys and to
                // sells of other products. The opposite directions go straight on to the minimum
                // checks.
                if (CurrentProduct == Products.AcctMetalBuySend)
                {

                    if (Trade_Orientation)
                    {

                        // A second risk prompt, showRiskTips("2"), runs only on the sides that are
                        // balance-checked, after the first prompt, and a true result ends the
                        // method.
                        if (!GlobalValues.RiskStatus.Equals("0"))
                        {
                            if (showRiskTips("2"))
                            {
                                return;
                            }
                        }

                        // If Account_Balance is empty, or does not parse once commas are removed,
                        // the whole AcctMetalBuySend buy balance check is skipped, for immediate
                        // and standing trades alike.
                        if (!string.IsNullOrEmpty(Account_Balance))
                        {
                            double accountBalcnce;
                            if (double.TryParse(Account_Balance.Replace(",", string.Empty), out accountBalcnce))
                            {
                                // For immediate AcctMetalBuySend buys, the cost is the live price times the
                                // amount, compared with the account balance. For example, 400 × 3
                                // = 1200 fails against a balance of 1000. The price and the
                                // displayed total are also refreshed as a side effect. Standing
                                // buys are compared against the displayed maximum amount instead.
                                if (TradeType == true)
                                {
                                    temp = RealtimeTrade_GetTradePrice(tradeProduct);
                                    double avgPrice;
                                    if (double.TryParse(temp.Replace(",", string.Empty), out avgPrice))
                                    {
                                        RealTimeTrade_TradePrice = temp;
                                        RealtimeTrade_CalculateTotalPrice(transAmt.ToString());
                                        double tOTALVALUE = avgPrice * transAmt;
                                        if (tOTALVALUE > accountBalcnce)
                                        {
                                            Trade_TransAmt = "";
                                            this.Trade_TransAmtFocus = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError39);
                                            return;
                                        }
                                    }

                                }
                                else
                                {
                                    double accountCanAmt;
                                    if (double.TryParse(Trade_MaxTradeAmt.Replace(",", string.Empty), out accountCanAmt))
                                    {
                                        if (transAmt > accountCanAmt)
                                        {
                                            Trade_TransAmt = "";
                                            this.Trade_TransAmtFocus = true;
                                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError39);
                                            return;
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
                else
                {
                    // For products other than AcctMetalBuySend, only sells reach a balance
                    // comparison, and only through guaraBalance, which comes from the main
                    // product's currency.
                    if (Trade_Orientation == false)
                    {


                        if (!GlobalValues.RiskStatus.Equals("0"))
                        {
                            if (showRiskTips("2"))
                            {
                                return;
                            }
                        }


                        // This check needs a known guaraBalance, so with a trade currency other
                        // than "001" or "014" it is skipped.
                        if (!(guaraBalance == -1))
                        {

                            // Immediate sells compare the live price times the amount with
                            // guaraBalance. For example, 300 × 2 = 600 against 500 fails with
                            // Trade_CheckError39. As on the AcctMetalBuySend buy path,
                            // RealTimeTrade_TradePrice and the computed total are refreshed before
                            // the comparison, even if it then fails.
                            if (TradeType == true)
                            {
                                temp = RealtimeTrade_GetTradePrice(tradeProduct);
                                double avgPrice;
                                if (double.TryParse(temp.Replace(",", string.Empty), out avgPrice))
                                {
                                    RealTimeTrade_TradePrice = temp;
                                    RealtimeTrade_CalculateTotalPrice(transAmt.ToString());
                                    double tOTALVALUE = avgPrice * transAmt;
                                    if (tOTALVALUE > guaraBalance)
                                    {
                                        Trade_TransAmt = "";
                                        this.Trade_TransAmtFocus = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError39);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Standing sells compare the amount itself with the displayed
                                // Trade_MaxTradeAmt, with commas removed. A maximum that does not
                                // parse skips the check.
                                double availableQuota;
                                if (double.TryParse(Trade_MaxTradeAmt.Replace(",", string.Empty), out availableQuota))
                                {
                                    if (transAmt > availableQuota)
                                    {
                                        Trade_TransAmt = "";
                                        this.Trade_TransAmtFocus = true;
                                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError39);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                /*******************20110204交易数量检查，限买卖方向END*******************/

                /***********************以下是最小交易份数检查***************************/



                if (TradeType == true)
                {
                    // Immediate trades take the minimum from quotasell or quotabuy, and standing
                    // orders from the _c variants, with the field chosen by direction.
                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        temp = Trade_SelectedProduct.quotasell;
                    }
                    else
                    {
                        temp = Trade_SelectedProduct.quotabuy;
                    }
                }
                else
                {
                    if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                    {
                        temp = Trade_SelectedProduct.quotasell_c;
                    }
                    else
                    {
                        temp = Trade_SelectedProduct.quotabuy_c;
                    }

                }
                double minTransAmt;
                // If the minimum does not parse, the minimum, exemption and step checks below are
                // all skipped for the main amount.
                if (double.TryParse(temp, out minTransAmt))
                {
                    /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                    bool stayTransMaxEnable = true;
                    // GetProAmt in mode 1 supplies the value that exempts an equal amount from the
                    // minimum and step checks. The exemption applies only to AcctMetalBuySend
                    // sells and AcctMetalSendBuy buys, and only when the value is not -1.
                    double stayTransPrice_maxvalue = GetProAmt(false, 1);
                    if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                    {
                        if (!(stayTransPrice_maxvalue == -1))
                        {
                            if (transAmt == stayTransPrice_maxvalue)
                            {
                                stayTransMaxEnable = false;
                            }
                        }
                    }
                    /**** 20110204 增加处理客户端未请求前的临时值 END*****/


                    if (stayTransMaxEnable)
                    {
                        // Unlike the slot path, all four blocks are reachable here. CONDITIONTYPE1
                        // covers immediate buys, 2 immediate sells, 3 standing buys and 4 standing
                        // sells. "0" makes the minimum exclusive and shows Trade_CheckError65, and
                        // any other value makes it inclusive and shows the minimum with two
                        // decimals.
                        if (TradeType == true && Trade_Orientation == true)
                        {
                            if (Trade_SelectedProduct.CONDITIONTYPE1 == "0")
                            {
                                if (transAmt <= minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                    return;
                                }
                            }
                            else
                            {
                                if (transAmt < minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;

                                    if (CurrentProduct == Products.AcctMetalSendBuy)
                                    {

                                    }
                                    else
                                    {
                                        CTSMessageBox.Show("单笔交易应不低于" + minTransAmt.ToString("0.00") + "，请重新输入。");
                                        return;

                                    }
                                }
                            }
                        }

                        if (TradeType == true && Trade_Orientation == false)
                        {
                            if (Trade_SelectedProduct.CONDITIONTYPE2 == "0")
                            {
                                if (transAmt <= minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                    return;
                                }
                            }
                            else
                            {
                                if (transAmt < minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    if (CurrentProduct == Products.AcctMetalBuySend)
                                    {

                                    }
                                    else
                                    {
                                        CTSMessageBox.Show("单笔交易应不低于" + minTransAmt.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }

                        if (TradeType == false && Trade_Orientation == true)
                        {
                            if (Trade_SelectedProduct.CONDITIONTYPE3 == "0")
                            {
                                if (transAmt <= minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                    return;
                                }
                            }
                            else
                            {
                                if (transAmt < minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    if (CurrentProduct == Products.AcctMetalSendBuy)
                                    {

                                    }
                                    else
                                    {
                                        CTSMessageBox.Show("单笔交易应不低于" + minTransAmt.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }

                        if (TradeType == false && Trade_Orientation == false)
                        {
                            if (Trade_SelectedProduct.CONDITIONTYPE4 == "0")
                            {
                                if (transAmt <= minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError65);
                                    return;
                                }
                            }
                            else
                            {
                                if (transAmt < minTransAmt)
                                {
                                    Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    if (CurrentProduct == Products.AcctMetalBuySend)
                                    {

                                    }
                                    else
                                    {
                                        CTSMessageBox.Show("单笔交易应不低于" + minTransAmt.ToString("0.00") + "，请重新输入。");
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Step sizes follow the same split: minunitsell or minunitbuy for immediate
                    // trades, and the _c variants for standing orders.
                    double stayTransPrice_minUnit;
                    if (TradeType == true)
                    {
                        if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                        {
                            temp = Trade_SelectedProduct.minunitsell;
                        }
                        else
                        {
                            temp = Trade_SelectedProduct.minunitbuy;
                        }
                    }
                    else
                    {
                        if (Trade_Orientation == false)//买卖方向以客户角度看切记啊 交易数量最小份数检查
                        {
                            temp = Trade_SelectedProduct.minunitsell_c;
                        }
                        else
                        {
                            temp = Trade_SelectedProduct.minunitbuy_c;
                        }
                    }
                    if (double.TryParse(temp, out stayTransPrice_minUnit))
                    {
                        /**** 20110204 增加处理客户端未请求前的临时值 给任意交易独立使用并保留*****/
                        bool stayTransMinEnable = true;
                        if (CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation == false || CurrentProduct == Products.AcctMetalSendBuy && Trade_Orientation == true)
                        {
                            if (!(stayTransPrice_maxvalue == -1))
                            {
                                if (transAmt == stayTransPrice_maxvalue)
                                {
                                    stayTransMinEnable = false;
                                }
                            }
                        }
                        /**** 20110204 增加处理客户端未请求前的临时值 END*****/
                        if (stayTransMinEnable)
                        {
                            // The main amount must be the minimum plus whole steps. With minimum
                            // 1, step 0.5 and amount 2.7, the remainder 1.7 modulo 0.5 is 0.2, so
                            // Trade_CheckError6 is shown, while 2.5 passes. The decimal casts keep
                            // the fractional steps exact.
                            decimal temp1 = (decimal)transAmt - (decimal)minTransAmt;
                            decimal temp2 = (decimal)stayTransPrice_minUnit;
                            decimal temp3 = temp1 % temp2;
                            if (temp3 != 0)
                            {
                                Trade_TransAmt = "";
                                this.Trade_TransAmtFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError6);
                                return;
                            }
                        }
                    }
                }

                /***********************END 最小交易份数检查***************************/

                if (TradeType == false)
                {
                    // Standing orders that ask for SMS confirmation need a mobile number unless
                    // the simulation interface is active. An empty number sets
                    // StayTrade_MobileNoFocus and gives Trade_CheckError18.
                    if (StayTrade_SMSConfirm && !GlobalValues.IsSimulationInterface)
                    {
                        if (string.IsNullOrEmpty(StayTrade_MobileNo))
                        {
                            this.StayTrade_MobileNoFocus = true;
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError18);
                            return;
                        }

                        // The pattern accepts exactly eleven digits and nothing else, so spaces, a
                        // leading plus sign or a twelfth digit fail with Trade_CheckError19. The
                        // format check is skipped when the entry equals AcctMetalValues.MobileNo,
                        // which lets the stored number through as it is.
                        Regex reg = new Regex("^(\\d{11})$");
                        if (!StayTrade_MobileNo.Equals(AcctMetalValues.MobileNo))
                        {
                            if (!reg.IsMatch(this.StayTrade_MobileNo))
                            {
                                this.StayTrade_MobileNoFocus = true;
                                CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError19);
                                return;
                            }
                        }
                    }
                }
            }


            string oderOrientation;
            // Trade_Orientation true is sent as "1" and false as "2". The trade logs label "1" as
            // 买 and anything else as 卖.
            if (Trade_Orientation)
            {
                oderOrientation = "1";
            }
            else
            {
                oderOrientation = "2";
            }

            string oderTransAmt = string.Empty;
            // The main amount is scaled by 10 to the power of the tradePre digits held in ydd and
            // sent as a string, so 1.5 with tradePre 2 becomes "150". Stay type "6" sends its
            // amounts per slot instead, so this value stays empty for it.
            if (TradeType || StayTrade_SelectedStayType.StayTypeID != "6")
            {
                oderTransAmt = (transAmt * Math.Pow(10, ydd)).ToString();
            }


            // Trade_CashSign passes through when it is "0", "1" or "2". Any other value, including
            // null, leaves the default "0".
            string oderPriceType = "0";
            if (Trade_CashSign == "0")
            {
                oderPriceType = "0";
            }
            else if (Trade_CashSign == "1")
            {
                oderPriceType = "1";
            }
            else if (Trade_CashSign == "2")
            {
                oderPriceType = "2";
            }

            string Trade_OderPriceType;
            // Trade_OderPriceType is used only as a label in the trade logs. "0" and "1" have
            // their own texts, and every other value, which here can only be "2", gets the third.
            if (oderPriceType.Equals("0"))
            {
                Trade_OderPriceType = "现钞";
            }
            else if (oderPriceType.Equals("1"))
            {
                Trade_OderPriceType = "现汇";
            }
            else
            {
                Trade_OderPriceType = "假汇";
            }

            // The chosen stay type ID is stored in the field oderTypeSelectedTemp after the
            // validation checks and before the simulation-game rule, so it is set even if that
            // rule then stops the order.
            if (StayTrade_SelectedStayType != null)
            {
                oderTypeSelectedTemp = StayTrade_SelectedStayType.StayTypeID;
            }

            //20110204修改虚拟大赛客户跨产品限制
            if (GlobalValues.IsSimulationGameTrade)
            {
                // During a simulation game with a game currency type set, a "001" product needs
                // type "1" and a "014" product needs type "14". Products in any other currency are
                // not restricted here, and an empty game currency type skips the rule.
                if (!string.IsNullOrEmpty(GlobalValues.simulationGameCurType))
                {
                    if (("001".Equals(tradeProduct.tradeCurr)) && !("1".Equals(GlobalValues.simulationGameCurType)) ||
                        ("014".Equals(tradeProduct.tradeCurr)) && !("14".Equals(GlobalValues.simulationGameCurType)))
                    {
                        // The message names the game currency, using the first label for type "1"
                        // and the second for any other type.
                        string tempcurType = GlobalValues.simulationGameCurType.Equals("1") ? "人民币" : "美元";
                        CTSMessageBox.Show("本交易大赛仅支持" + tempcurType + "模拟产品");
                        return;
                    }
                }
            }

            /*****实时资金交易处理区*****/
            if (TradeType == true)
            {
                // The attempt is logged before the request with the user, product, direction,
                // currency, cash label and scaled amount, so a failed or timed-out request still
                // leaves a record.
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                    CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]\n" +
                    "[交易类型:" + (oderOrientation == "1" ? "买" : "卖") + "][币种(钞/汇)：" + tradeProduct.tradeCurr + "(" + Trade_OderPriceType + ")][交易数量：" + oderTransAmt + "]");

                // The immediate request carries direction, currency, product ID, scaled amount,
                // cash sign and the price times 100 as text. A null response is logged as a
                // timeout or network failure and shown as TipMessages.NetError.
                AcctMetalRealTradeResponse resp = AcctMetalRequest.AcctMetalRealTradeRequest(oderOrientation, tradeProduct.tradeCurr, tradeProduct.productID, oderTransAmt, oderPriceType, tradePrice.ToString(), false);
                if (resp == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctMetalRealTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }

                // Flag "0" leads to confirmation. The confirmation data, the price-lock flag and
                // the lock-time tips are stored on this view model, which then becomes the
                // confirmation window's DataContext.
                if (resp.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                    Trade_Confirm = resp.ConfirmData;
                    Trade_IsLockPrice = true;
                    Trade_LockTimeTips = resp.SaleTimeTips;
                    int saleTime;

                    // SaleTime must parse as an integer. Otherwise the raw value is logged,
                    // Trade_Error1 is shown, and the method returns before any window is created.
                    if (int.TryParse(resp.SaleTime, out saleTime))
                    {
                        Trade_LockTime = saleTime;
                    }
                    else
                    {
                        WriteRuntimeLog("调用方法[Trade]异常。acctMetalRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + resp.SaleTime);
                        CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                        return;
                    }

                    // A new window is created on every successful submit and stored in
                    // m_TradeWindow, replacing any earlier reference.
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "实时";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // Closing the window stops m_TradeConfirm_LockPriceTimer when it exists and
                    // detaches the confirmation view and this view model from the window. The
                    // handler reads m_TradeWindow when it runs, so it acts on whatever window the
                    // field holds at that moment.
                    m_TradeWindow.CloseEvent += delegate
                    {
                        if (m_TradeConfirm_LockPriceTimer != null)
                        {
                            m_TradeConfirm_LockPriceTimer.Stop();
                        }
                        if (m_TradeWindow != null)
                        {
                            m_TradeWindow.ContentPresenter.Content = null;
                            m_TradeWindow.DataContext = null;
                        }
                    };
                    // The confirmation view is placed in the window first. InitLockPriceTimer is
                    // then called, and ShowDialog comes last, so the lock timer is set up before
                    // the window is shown.
                    m_TradeWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_TradeConfirm);//默认确认页面为买
                    InitLockPriceTimer();
                    m_TradeWindow.ShowDialog();


                }
                else if (resp.TradeFlag == "10")
                {
                    //resubmitParam 重新提交所需的参数，用于页面跳转
                    if (resubmitParam == null)
                        resubmitParam = new Dictionary<string, string>();
                    else
                        resubmitParam.Clear();

                    // Flag "10" sends the user to the page in ActionPage. resubmitParam keeps the
                    // six values needed to submit the same trade again, under fixed keys: the
                    // already scaled amount and the price times 100, not the text as entered. An
                    // existing dictionary is cleared rather than replaced.
                    resubmitParam.Add("transOrientation", oderOrientation);
                    resubmitParam.Add("transCurrType", tradeProduct.tradeCurr);
                    resubmitParam.Add("transProductID", tradeProduct.productID);
                    resubmitParam.Add("transAmt", oderTransAmt);
                    resubmitParam.Add("cashSign", oderPriceType);
                    resubmitParam.Add("tradePrice", tradePrice.ToString());

                    OpenBrowseUrl = resp.ActionPage;
                    // The browser window is opened through the module registered under
                    // TransShellModule in ModuleManager.ModuleDic, with the ACCTMETAL module name
                    // passed along with the address.
                    IModuleService m_frameWork = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];//框架模块对象
                    m_frameWork.ShowWebBrowserWindow(OpenBrowseUrl, ModuleName.ACCTMETAL.ToString());//不带头 的浏览器window。//方法参数：加载地址，模块名
                }
                else//echo以return ""的方式返回
                {
                    // Any other flag is only written to the trade log, together with the flag,
                    // error code and error message. This method shows no message for it.
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易失败。\n[交易成功标志：" + resp.TradeFlag + "][错误码:" +
                        (string.IsNullOrEmpty(resp.ErrorCode) ? "" : resp.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(resp.ErrorMsg) ? "" : resp.ErrorMsg) + "]");
                }
            }
            else//挂单交易
            {
                // Standing-order fields start as empty strings and stay empty when they do not
                // apply to the chosen stay type, so the request receives every field whichever
                // type is used.
                string oderPrice_Gains = "";
                string oderPrice_Stop = "";
                string oderPrice_Gains_Add = "";
                string oderPrice_Stop_Add = "";
                string oderPrice_ydd1 = "";
                string oderPrice_ydd2 = "";
                string oderPrice_ydd3 = "";
                string oderPrice_ydd4 = "";

                string oderProductId_ydd1 = "";
                string oderProductId_ydd2 = "";
                string oderProductId_ydd3 = "";
                string oderProductId_ydd4 = "";

                string oderTransAmt_ydd1 = "";
                string oderTransAmt_ydd2 = "";
                string oderTransAmt_ydd3 = "";
                string oderTransAmt_ydd4 = "";

                // The main product's sswr gives the power of ten for standing-order prices, so a
                // price of 285.5 with sswr 2 is sent as "28550". This parse is required even for
                // stay type "6", whose slot prices use their own sswr. A failure logs the value,
                // shows Trade_Error1 and stops.
                if (int.TryParse(tradeProduct.sswr, out tradePrice))
                {
                    if (StayTrade_SelectedStayType.StayTypeID == "1" ||
                        StayTrade_SelectedStayType.StayTypeID == "2" ||
                        StayTrade_SelectedStayType.StayTypeID == "3")
                    {
                        // A price of 0 marks a field that was not entered, since validation
                        // rejects zero in every price field it checks, and such fields are sent as
                        // empty strings. Type "1" therefore sends only the gains price, type "2"
                        // only the stop price, and type "3" both.
                        if (!(stayTransPrice_HL == 0))
                        {
                            oderPrice_Gains = (stayTransPrice_HL * Math.Pow(10, tradePrice)).ToString();
                        }
                        if (!(stayTransPrice_ZS == 0))
                        {
                            oderPrice_Stop = (stayTransPrice_ZS * Math.Pow(10, tradePrice)).ToString();
                        }
                        if (!(stayTransPrice_HL_Add == 0))
                        {
                            oderPrice_Gains_Add = (stayTransPrice_HL_Add * Math.Pow(10, tradePrice)).ToString();
                        }
                        if (!(stayTransPrice_ZS_Add == 0))
                        {
                            oderPrice_Stop_Add = (stayTransPrice_ZS_Add * Math.Pow(10, tradePrice)).ToString();
                        }
                    }

                    // Type "4" reuses the gains and stop fields for its first and second price.
                    if (StayTrade_SelectedStayType.StayTypeID == "4")
                    {
                        if (!(stayTransPrice_XH1 == 0))
                        {
                            oderPrice_Gains = (stayTransPrice_XH1 * Math.Pow(10, tradePrice)).ToString();
                        }
                        if (!(stayTransPrice_XH2 == 0))
                        {
                            oderPrice_Stop = (stayTransPrice_XH2 * Math.Pow(10, tradePrice)).ToString();
                        }
                    }

                    // Type "7" does the same with its first and second price: the first goes into
                    // the gains field and the second into the stop field.
                    if (StayTrade_SelectedStayType.StayTypeID == "7")
                    {
                        if (!(stayTransPrice_CF1 == 0))
                        {
                            oderPrice_Gains = (stayTransPrice_CF1 * Math.Pow(10, tradePrice)).ToString();
                        }
                        if (!(stayTransPrice_CF2 == 0))
                        {
                            oderPrice_Stop = (stayTransPrice_CF2 * Math.Pow(10, tradePrice)).ToString();
                        }
                    }
                }
                else
                {
                    WriteRuntimeLog("调用方法[Trade]异常。产品sswr不正确，值为：" + tradeProduct.sswr);
                    CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                    return;
                }

                // Slot prices are scaled by each slot's own sswr, and slot amounts by each slot's
                // own tradePre. An unparseable slot sswr stops the order. An unparseable slot
                // tradePre only leaves that slot's amount string empty.
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    if (Trade_SelectedProductYDD1.productID != "-1")
                    {
                        if (int.TryParse(Trade_SelectedProductYDD1.sswr, out yddIndex))
                        {
                            if (!(yddprice1 == 0))
                            {
                                oderPrice_ydd1 = (yddprice1 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                        else
                        {
                            // The log names the slot whose sswr failed, and the order is refused
                            // as a whole even if the other slots are valid.
                            WriteRuntimeLog("调用方法[Trade]异常。第一产品sswr不正确，值为：" + Trade_SelectedProductYDD1.sswr);
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                            return;
                        }
                    }
                    if (Trade_SelectedProductYDD2.productID != "-1")
                    {
                        if (int.TryParse(Trade_SelectedProductYDD2.sswr, out yddIndex))
                        {
                            if (!(yddprice2 == 0))
                            {
                                oderPrice_ydd2 = (yddprice2 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[Trade]异常。第二产品sswr不正确，值为：" + Trade_SelectedProductYDD2.sswr);
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                            return;
                        }
                    }
                    if (Trade_SelectedProductYDD3.productID != "-1")
                    {
                        if (int.TryParse(Trade_SelectedProductYDD3.sswr, out yddIndex))
                        {
                            if (!(yddprice3 == 0))
                            {
                                oderPrice_ydd3 = (yddprice3 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[Trade]异常。第三产品sswr不正确，值为：" + Trade_SelectedProductYDD3.sswr);
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                            return;
                        }
                    }
                    if (Trade_SelectedProductYDD4.productID != "-1")
                    {
                        if (int.TryParse(Trade_SelectedProductYDD4.sswr, out yddIndex))
                        {
                            if (!(yddprice4 == 0))
                            {
                                oderPrice_ydd4 = (yddprice4 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[Trade]异常。第四产品sswr不正确，值为：" + Trade_SelectedProductYDD4.sswr);
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                            return;
                        }
                    }
                    // Product IDs are copied for filled slots only. Empty slots stay as empty
                    // strings rather than "-1".
                    if (Trade_SelectedProductYDD1.productID != "-1")
                    {
                        oderProductId_ydd1 = Trade_SelectedProductYDD1.productID;
                    }
                    if (Trade_SelectedProductYDD2.productID != "-1")
                    {
                        oderProductId_ydd2 = Trade_SelectedProductYDD2.productID;
                    }
                    if (Trade_SelectedProductYDD3.productID != "-1")
                    {
                        oderProductId_ydd3 = Trade_SelectedProductYDD3.productID;
                    }
                    if (Trade_SelectedProductYDD4.productID != "-1")
                    {
                        oderProductId_ydd4 = Trade_SelectedProductYDD4.productID;
                    }
                    // Amounts are scaled only when the slot's amount text is not the empty string.
                    // For example, 2 with tradePre 3 becomes "2000".
                    if (Trade_SelectedProductYDD1.productID != "-1")
                    {
                        if (Trade_TransAmtYDD1 != string.Empty)
                        {
                            if (int.TryParse(Trade_SelectedProductYDD1.tradePre, out yddIndex))
                            {
                                oderTransAmt_ydd1 = (transAmtYDD1 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                    }
                    if (Trade_SelectedProductYDD2.productID != "-1")
                    {
                        if (Trade_TransAmtYDD2 != string.Empty)
                        {
                            if (int.TryParse(Trade_SelectedProductYDD2.tradePre, out yddIndex))
                            {
                                oderTransAmt_ydd2 = (transAmtYDD2 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                    }
                    if (Trade_SelectedProductYDD3.productID != "-1")
                    {
                        if (Trade_TransAmtYDD3 != string.Empty)
                        {
                            if (int.TryParse(Trade_SelectedProductYDD3.tradePre, out yddIndex))
                            {
                                oderTransAmt_ydd3 = (transAmtYDD3 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                    }
                    if (Trade_SelectedProductYDD4.productID != "-1")
                    {
                        if (Trade_TransAmtYDD4 != string.Empty)
                        {
                            if (int.TryParse(Trade_SelectedProductYDD4.tradePre, out yddIndex))
                            {
                                oderTransAmt_ydd4 = (transAmtYDD4 * Math.Pow(10, yddIndex)).ToString();
                            }
                        }
                    }
                    // An AcctMetalSendBuy one-to-many order is always sent as a sell, whatever
                    // direction was chosen. This happens after the direction-dependent checks have
                    // already run.
                    if (CurrentProduct == Products.AcctMetalSendBuy)
                    {
                        oderOrientation = "2";
                    }


                }


                string oderSendSMS;
                string smsMobile;
                // With SMS confirmation on, oderSendSMS is "1". The number sent is
                // RealStayTrade_MobileNo when it is not the empty string, otherwise the number
                // typed into StayTrade_MobileNo. With confirmation off, both the flag and the
                // number are sent as "0" and an empty string.
                if (StayTrade_SMSConfirm)
                {
                    oderSendSMS = "1";
                    if (RealStayTrade_MobileNo != string.Empty)
                    {
                        smsMobile = RealStayTrade_MobileNo;
                    }
                    else
                    {
                        smsMobile = StayTrade_MobileNo;
                    }
                }
                else
                {
                    oderSendSMS = "0";
                    smsMobile = "";
                }


                string oderOderDirectionSelection = "";
                // For stay type "3", StayTrade_AddDirection "1" or "2" is passed on. Any other
                // value sends an empty direction, which is allowed only when neither add-on price
                // was given. Otherwise Trade_CheckError58 stops the order, after all other checks
                // have passed and before anything is logged or sent.
                if (StayTrade_SelectedStayType.StayTypeID == "3")
                {
                    if (StayTrade_AddDirection == "1")
                    {
                        oderOderDirectionSelection = "1";
                    }
                    else if (StayTrade_AddDirection == "2")
                    {
                        oderOderDirectionSelection = "2";
                    }
                    else
                    {
                        if (oderPrice_Gains_Add != string.Empty || oderPrice_Stop_Add != string.Empty)
                        {
                            CTSMessageBox.Show(AcctMetalTipMessages.Trade_CheckError58);
                            return;
                        }

                    }
                }
                // oderProductID carries a currency code, not a product ID. It is the main
                // product's trade currency, or, for stay type "6", "001" when Trade_CurrencyType
                // is true and "014" otherwise.
                string oderProductID = tradeProduct.tradeCurr;
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    if (Trade_CurrencyType)
                    {
                        oderProductID = "001";
                    }
                    else
                    {
                        oderProductID = "014";
                    }
                }


                //根据挂单类型打印不同日志
                if (StayTrade_SelectedStayType.StayTypeID == "1" ||
                    StayTrade_SelectedStayType.StayTypeID == "2" ||
                    StayTrade_SelectedStayType.StayTypeID == "3")
                {
                    // Types "1", "2" and "3" are logged with the gains, stop, direction and add-on
                    // fields. The stay-type label distinguishes type "1", type "2" and the
                    // remaining one of the three.
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]\n" +
                        "[交易类型:" + (oderOrientation == "1" ? "买" : "卖") + "][挂单类型：" + (StayTrade_SelectedStayType.StayTypeID.Equals("1") ? "获利" :
                        (StayTrade_SelectedStayType.StayTypeID.Equals("2") ? "止损" : "双向")) + 
                        "][币种(钞/汇)：" + tradeProduct.tradeCurr + "(" + Trade_OderPriceType + ")[交易数量：" + oderTransAmt +
                        "][获利价格：" + oderPrice_Gains + "][止损价格：" + oderPrice_Stop + "][发送短信：" + (oderSendSMS == "0" ? "否 " : "是 ") + smsMobile + "][追加挂单方向：" + 
                        oderOderDirectionSelection + "][追加获利挂单价格：" + oderPrice_Gains_Add + "][追加止损挂单价格：" + oderPrice_Stop_Add + "]");
                }
                // Types "4" and "7" share one log line whose two price labels switch on the type.
                if (StayTrade_SelectedStayType.StayTypeID == "4" ||
                    StayTrade_SelectedStayType.StayTypeID == "7")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]\n" +
                        "[交易类型:" + (oderOrientation == "1" ? "买" : "卖") + "][挂单类型：" + (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "循环" : "触发") +
                        "][币种(钞/汇)：" + tradeProduct.tradeCurr + "(" + Trade_OderPriceType + ")[交易数量：" + oderTransAmt +
                        "][" + (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "首笔价格：" : "触发价格：") + oderPrice_Gains + "][" + 
                        (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "次笔价格：" : "挂单价格：") + oderPrice_Stop + "][发送短信：" + 
                        (oderSendSMS == "0" ? "否 " : "是 ") + smsMobile + "]");
                }
                // Stay type "6" is logged with the currency code and, for each of the four slots,
                // its product ID, scaled amount and scaled price, which are empty for unused
                // slots.
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-挂单交易。\n" + "[交易类型:" + (oderOrientation == "1" ? "买" : "卖") + "][挂单类型：一对多][币种(钞/汇)：" + oderProductID + "(" + Trade_OderPriceType +
                        ")[第一产品ID：" + oderProductId_ydd1 + "][交易数量：" + oderTransAmt_ydd1 + "][挂单价格：" + oderPrice_ydd1 +
                        "][第二产品ID：" + oderProductId_ydd2 + "][交易数量：" + oderTransAmt_ydd2 + "][挂单价格：" + oderPrice_ydd2 +
                        "][第三产品ID：" + oderProductId_ydd3 + "][交易数量：" + oderTransAmt_ydd3 + "][挂单价格：" + oderPrice_ydd3 +
                        "][第四产品ID：" + oderProductId_ydd4 + "][交易数量：" + oderTransAmt_ydd4 + "][挂单价格：" + oderPrice_ydd4 +
                        "][发送短信：" + (oderSendSMS == "0" ? "否 " : "是 ") + smsMobile + "]");
                }

                // The standing request receives every field built above, filled or empty, in a
                // fixed order, including the stay type ID and the selected stay time ID. A null
                // response is logged and shown as TipMessages.NetError.
                AcctMetalStayTradeResponse respStay = AcctMetalRequest.AcctMetalStayTradeRequest(oderOrientation, oderProductID, StayTrade_SelectedStayType.StayTypeID,
                   tradeProduct.productID, StayTrade_SelectedStayTime.StayTimeID, oderSendSMS, smsMobile, oderPrice_Gains, oderPrice_Stop, oderTransAmt, oderPriceType, oderOderDirectionSelection, oderPrice_Gains_Add, oderPrice_Stop_Add,
                   oderPrice_ydd1, oderPrice_ydd2, oderPrice_ydd3, oderPrice_ydd4,
                   oderProductId_ydd1, oderProductId_ydd2, oderProductId_ydd3, oderProductId_ydd4, oderTransAmt_ydd1, oderTransAmt_ydd2, oderTransAmt_ydd3, oderTransAmt_ydd4);
                if (respStay == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctMetalStayTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                // Flag "0" stores the confirmation data and clears Trade_IsLockPrice. Unlike the
                // immediate path, InitLockPriceTimer is not called here.
                if (respStay.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                    Trade_Confirm = respStay.ConfirmData;

                    Trade_IsLockPrice = false;

                    // As for immediate trades, a new window replaces m_TradeWindow, but with the
                    // title used for standing orders.
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "挂单";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // The close handler matches the immediate path. It stops
                    // m_TradeConfirm_LockPriceTimer if the field holds one, which may remain from
                    // an earlier immediate trade, and detaches the content and DataContext.
                    m_TradeWindow.CloseEvent += delegate
                    {
                        if (m_TradeConfirm_LockPriceTimer != null)
                        {
                            m_TradeConfirm_LockPriceTimer.Stop();
                        }
                        if (m_TradeWindow != null)
                        {
                            m_TradeWindow.ContentPresenter.Content = null;
                            m_TradeWindow.DataContext = null;
                        }
                    };
                    m_TradeWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_TradeConfirm);//默认确认页面为买
                    // StayTrade_IsConfirmClick is set after the view is placed and before
                    // ShowDialog, so it is already true when the confirmation window opens.
                    StayTrade_IsConfirmClick = true;
                    m_TradeWindow.ShowDialog();
                }
                else//echo以return ""的方式返回
                {
                    // Any flag other than "0", including "10", is only logged here with the flag,
                    // error code and error message. The standing path has no browser redirect and
                    // shows no message for a failed flag.
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔账户贵金属交易。交易类型：" +
                        CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易失败。\n[交易成功标志：" + respStay.TradeFlag + "][错误码:" +
                        (string.IsNullOrEmpty(respStay.ErrorCode) ? "" : respStay.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(respStay.ErrorMsg) ? "" : respStay.ErrorMsg) + "]");
                }
            }
        }


        #endregion
    }
}
