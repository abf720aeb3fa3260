/*
 * Validates the order form held on this view model, converts the entered amounts and prices into
 * scaled integer strings, and submits either a real-time trade or a stay order through
 * ForexRequest. TradeType picks the path: true means a real-time trade, false means a stay order
 * whose StayTypeID picks the fields that are checked and sent. Each failed check clears the
 * offending field, sets that field's focus flag, shows a message and returns, so one call either
 * stops at the first bad input or reaches exactly one request. A successful response opens a modal
 * confirmation window held in m_TradeWindow; the real-time path also starts a lock-price timer.
 */
using System;
using System.Collections.Generic;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Windows;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using System.Windows.Controls;

namespace CustomerTradingSystem.Forex.ViewModels.ViewModels
{
    public partial class ForexViewModel : ViewModelBase
    {
        /// <summary>
        /// 交易逻辑
        /// </summary>
        public void Trade()
        {
            //买入币种
            CustomerTradingSystem.Forex.Models.ForexCurrType buyCurrType = Trade_SelectedBuyCurr;
            //卖出币种
            CustomerTradingSystem.Forex.Models.ForexCurrType sellCurrType = Trade_SelectedSellCurr;
            #region 客户端校验
            // Every parsed value starts at 0 and keeps 0 on any path that never assigns it. The
            // stay-order build further down relies on this: it tests each price with Equals(0) and
            // sends an empty string for a zero, so a leg that was never validated is left out of
            // the request.
            double hlStayTransPrice = 0;
            double zsStayTransPrice = 0;
            double xhStayTransPrice1 = 0;
            double xhStayTransPrice2 = 0;
            double cfStayTransPrice1 = 0;
            double cfStayTransPrice2 = 0;
            double hlStayTransPriceAdd = 0;
            double zsStayTransPriceAdd = 0;
            double ydStayTransPrice1 = 0;
            double ydStayTransPrice2 = 0;
            double ydStayTransPrice3 = 0;
            double ydStayTransPrice4 = 0;
            double ydStayTransPrice5 = 0;
            double ydStayTransPrice6 = 0;
            // One amount per slot of the one-to-many stay order (StayTypeID "6"), filled by
            // double.TryParse only when that slot has a currency chosen, that is, its currType is
            // not "-1".
            double ydTransAmt1 = 0;
            double ydTransAmt2 = 0;
            double ydTransAmt3 = 0;
            double ydTransAmt4 = 0;
            double ydTransAmt5 = 0;
            double ydTransAmt6 = 0;
            // The single trade amount, used by real-time trades and by every stay type except "6";
            // on the one-to-many path it stays 0 and rEntrustAmount is left empty.
            double transAmt = 0;

            // Allowed decimal places for the single amount, later used as the power of ten that
            // scales it. It takes its value from sellCurrType.sswr; if sswr is not an integer,
            // int.TryParse leaves it at 0 and the amount is sent unscaled, so 1234.5 would be sent
            // as "1234.5".
            int transAmtPrePoint = 0;
            // Counts the one-to-many slots that have a currency chosen; the count is checked
            // against 2 once all six slots have been validated.
            int ydPrePoint = 0;


            #region 挂单类型判断
            //挂单类型是一对多
            if (!TradeType && StayTrade_SelectedStayType.StayTypeID == "6")
            {
                // Rejects a one-to-many order with no slot filled at all (message
                // Trade_CheckError56), before any slot is checked on its own.
                if (Trade_SelectedCurrTypeYDD1.currType == "-1"
                    && Trade_SelectedCurrTypeYDD2.currType == "-1"
                    && Trade_SelectedCurrTypeYDD3.currType == "-1"
                    && Trade_SelectedCurrTypeYDD4.currType == "-1"
                    && Trade_SelectedCurrTypeYDD6.currType == "-1"
                    && Trade_SelectedCurrTypeYDD5.currType == "-1")
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError56);
                    return;
                }
                // Slot 1 is validated in this fixed order: amount empty, amount not a number,
                // amount zero, amount negative, amount above 10^11, too many decimals, then the
                // stay price empty, not a number, or zero. Slots 2 to 6 repeat the same sequence
                // with their own fields and focus flags.
                if (Trade_SelectedCurrTypeYDD1.currType != "-1")
                {
                    // The slot is counted as soon as a currency is chosen, before its fields are
                    // checked; a failing check returns anyway, so only a fully valid slot counts
                    // toward a completed order.
                    ydPrePoint++;
                    //卖出金额
                    string rTransAmt1 = this.Trade_TransAmtYDD1;
                    // An empty amount and a zero amount both show Trade_CheckError1, so the user
                    // sees the same message for a blank field and for "0".
                    if (string.IsNullOrEmpty(rTransAmt1))
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    // double.TryParse without a format provider follows the current culture, so
                    // the decimal separator the user may type depends on the machine's regional
                    // settings.
                    if (!double.TryParse(rTransAmt1, out ydTransAmt1))
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt1 == 0)
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt1 < 0)
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }
                    // Math.Pow(10, 11) is exactly 100000000000 as a double, so that value itself
                    // passes and anything larger, such as 100000000000.5, fails with
                    // Trade_CheckError5.
                    if (ydTransAmt1 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }
                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    // Unlike the single-amount path, which reads the precision from the sell
                    // currency, every slot amount is held to a fixed limit of 2. If
                    // TradeHelper.CheckDecimal reports more than 2 for the amount, it is rejected
                    // with Trade_CheckError65.
                    if (TradeHelper.CheckDecimal(ydTransAmt1) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD1 = "";
                        this.Trade_TransAmtFocusYDD1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD1 = this.Trade_StayTransPrice_YDD1;
                    // The slot stay price is checked only for empty, unparseable and zero values;
                    // empty and zero share Trade_CheckError52, and an unparseable value shows
                    // Trade_CheckError53. Price failures set StayTrade_StayTransPriceYDDFocus1,
                    // not the amount's focus flag.
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD1))
                    {
                        this.Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD1, out ydStayTransPrice1))
                    {
                        this.Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice1 == 0)
                    {
                        this.Trade_StayTransPrice_YDD1 = "";
                        this.StayTrade_StayTransPriceYDDFocus1 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // Slot 2 may be used only when slot 1 is also filled. Slots must be filled from
                // the first one onward with no gaps.
                if (Trade_SelectedCurrTypeYDD2.currType != "-1")
                {
                    ydPrePoint++;
                    // Gap rule: with slots 1 and 3 filled and slot 2 empty, slot 3's check finds
                    // slot 2 set to "-1" and stops with Trade_CheckError51. The count of filled
                    // slots grows before this check, but the return makes that value irrelevant.
                    if (Trade_SelectedCurrTypeYDD1.currType == "-1")
                    {
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                        return;
                    }
                    //卖出金额
                    string rTransAmt2 = this.Trade_TransAmtYDD2;
                    if (string.IsNullOrEmpty(rTransAmt2))
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(rTransAmt2, out ydTransAmt2))
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt2 == 0)
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt2 < 0)
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }

                    if (ydTransAmt2 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }
                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    if (TradeHelper.CheckDecimal(ydTransAmt2) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD2 = "";
                        this.Trade_TransAmtFocusYDD2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD2 = this.Trade_StayTransPrice_YDD2;
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD2))
                    {
                        this.Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD2, out ydStayTransPrice2))
                    {
                        this.Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice2 == 0)
                    {
                        this.Trade_StayTransPrice_YDD2 = "";
                        this.StayTrade_StayTransPriceYDDFocus2 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // Slot 3 requires both slot 1 and slot 2 to be filled, so every earlier slot is
                // tested rather than only the one before it.
                if (Trade_SelectedCurrTypeYDD3.currType != "-1")
                {
                    ydPrePoint++;
                    if (Trade_SelectedCurrTypeYDD1.currType == "-1" || Trade_SelectedCurrTypeYDD2.currType == "-1")
                    {
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                        return;
                    }
                    //卖出金额
                    string rTransAmt3 = this.Trade_TransAmtYDD3;
                    if (string.IsNullOrEmpty(rTransAmt3))
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(rTransAmt3, out ydTransAmt3))
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt3 == 0)
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt3 < 0)
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }

                    if (ydTransAmt3 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }

                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    if (TradeHelper.CheckDecimal(ydTransAmt3) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD3 = "";
                        this.Trade_TransAmtFocusYDD3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD3 = this.Trade_StayTransPrice_YDD3;
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD3))
                    {
                        this.Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD3, out ydStayTransPrice3))
                    {
                        this.Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice3 == 0)
                    {
                        this.Trade_StayTransPrice_YDD3 = "";
                        this.StayTrade_StayTransPriceYDDFocus3 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // Slot 4 requires slots 1 to 3 to be filled; its checks and messages match slot 1,
                // using the slot 4 fields and focus flags.
                if (Trade_SelectedCurrTypeYDD4.currType != "-1")
                {
                    ydPrePoint++;
                    if (Trade_SelectedCurrTypeYDD1.currType == "-1" || Trade_SelectedCurrTypeYDD2.currType == "-1" || Trade_SelectedCurrTypeYDD3.currType == "-1")
                    {
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                        return;
                    }
                    //卖出金额
                    string rTransAmt4 = this.Trade_TransAmtYDD4;
                    if (string.IsNullOrEmpty(rTransAmt4))
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(rTransAmt4, out ydTransAmt4))
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt4 == 0)
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt4 < 0)
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }

                    if (ydTransAmt4 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }
                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    if (TradeHelper.CheckDecimal(ydTransAmt4) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD4 = "";
                        this.Trade_TransAmtFocusYDD4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD4 = this.Trade_StayTransPrice_YDD4;
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD4))
                    {
                        this.Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD4, out ydStayTransPrice4))
                    {
                        this.Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice4 == 0)
                    {
                        this.Trade_StayTransPrice_YDD4 = "";
                        this.StayTrade_StayTransPriceYDDFocus4 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // Slot 5 requires slots 1 to 4 to be filled, with the same sequence of amount and
                // price checks as slot 1.
                if (Trade_SelectedCurrTypeYDD5.currType != "-1")
                {
                    ydPrePoint++;
                    if (Trade_SelectedCurrTypeYDD1.currType == "-1" || Trade_SelectedCurrTypeYDD2.currType == "-1" || Trade_SelectedCurrTypeYDD3.currType == "-1" || Trade_SelectedCurrTypeYDD4.currType == "-1")
                    {
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                        return;
                    }
                    //卖出金额
                    string rTransAmt5 = this.Trade_TransAmtYDD5;
                    if (string.IsNullOrEmpty(rTransAmt5))
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(rTransAmt5, out ydTransAmt5))
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt5 == 0)
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt5 < 0)
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }

                    if (ydTransAmt5 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }

                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    if (TradeHelper.CheckDecimal(ydTransAmt5) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD5 = "";
                        this.Trade_TransAmtFocusYDD5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD5 = this.Trade_StayTransPrice_YDD5;
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD5))
                    {
                        this.Trade_StayTransPrice_YDD5 = "";
                        this.StayTrade_StayTransPriceYDDFocus5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD5, out ydStayTransPrice5))
                    {
                        this.Trade_StayTransPrice_YDD5 = "";
                        this.StayTrade_StayTransPriceYDDFocus5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice5 == 0)
                    {
                        this.Trade_StayTransPrice_YDD5 = "";
                        this.StayTrade_StayTransPriceYDDFocus5 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // Slot 6 requires all of slots 1 to 5 to be filled, so a full six-slot order can
                // be completed only by filling the slots in order.
                if (Trade_SelectedCurrTypeYDD6.currType != "-1")
                {
                    ydPrePoint++;
                    if (Trade_SelectedCurrTypeYDD1.currType == "-1" || Trade_SelectedCurrTypeYDD2.currType == "-1" || Trade_SelectedCurrTypeYDD3.currType == "-1" || Trade_SelectedCurrTypeYDD4.currType == "-1" || Trade_SelectedCurrTypeYDD5.currType == "-1")
                    {
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError51);
                        return;
                    }
                    //卖出金额
                    string rTransAmt6 = this.Trade_TransAmtYDD6;
                    if (string.IsNullOrEmpty(rTransAmt6))
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (!double.TryParse(rTransAmt6, out ydTransAmt6))
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                        return;
                    }

                    if (ydTransAmt6 == 0)
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                        return;
                    }
                    if (ydTransAmt6 < 0)
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                        return;
                    }
                    if (ydTransAmt6 > Math.Pow(10, 11))
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                        return;
                    }

                    //币种小数位数判定
                    transAmtPrePoint = 2;
                    if (TradeHelper.CheckDecimal(ydTransAmt6) > transAmtPrePoint)
                    {
                        this.Trade_TransAmtYDD6 = "";
                        this.Trade_TransAmtFocusYDD6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError65);
                        return;
                    }

                    //挂单价格
                    string rStayTransPrice_YDD6 = this.Trade_StayTransPrice_YDD6;
                    if (string.IsNullOrEmpty(rStayTransPrice_YDD6))
                    {
                        this.Trade_StayTransPrice_YDD6 = "";
                        this.StayTrade_StayTransPriceYDDFocus6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                    if (!double.TryParse(rStayTransPrice_YDD6, out ydStayTransPrice6))
                    {
                        this.Trade_StayTransPrice_YDD6 = "";
                        this.StayTrade_StayTransPriceYDDFocus6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError53);
                        return;
                    }
                    if (ydStayTransPrice6 == 0)
                    {
                        this.Trade_StayTransPrice_YDD6 = "";
                        this.StayTrade_StayTransPriceYDDFocus6 = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError52);
                        return;
                    }
                }
                // A one-to-many order needs at least two valid slots. For example, slot 1 alone
                // passes every per-slot check but leaves the count at 1, so Trade_CheckError57 is
                // shown here.
                if (ydPrePoint < 2)
                {
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError57);
                    return;
                }

                // Focus is moved to the trade button, and when the view does not report it as
                // focused, Trade returns without any message. This gate exists only on the
                // one-to-many path and runs before the SMS check.
                this.Trade_ButtonFocus = true;
                if (!this.IsTrade_ButtonFocused)
                {
                    return;
                }
                //短信
                if (!TradeType)
                {
                    // When SMS confirmation is ticked, a mobile number is required
                    // (Trade_CheckError18) and must pass the format check unless it matches
                    // ForexValues.MobileNo.
                    if (StayTrade_SMSConfirm)
                    {
                        if (string.IsNullOrEmpty(StayTrade_MobileNo))
                        {
                            this.StayTrade_MobileNoFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError18);
                            return;
                        }
                        // The pattern accepts exactly 11 digits and nothing else: an 11-digit
                        // string passes, while 10 digits, 12 digits or any space or dash fails. In
                        // .NET, \d also matches Unicode decimal digits other than ASCII 0 to 9.
                        Regex regex = new Regex(@"^(\d{11})$");
                        // A number equal to ForexValues.MobileNo skips the pattern check entirely,
                        // so that stored value is accepted whatever its format.
                        if (!StayTrade_MobileNo.Equals(ForexValues.MobileNo))
                        {
                            if (!regex.IsMatch(StayTrade_MobileNo))
                            {
                                this.StayTrade_MobileNoFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError19);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                #region 交易数量
                // Single-amount path, reached by every real-time trade and by stay types other
                // than "6". The amount goes through the same empty, non-numeric, zero, negative
                // and upper-bound checks as a slot amount, and then through currency precision,
                // quota, minimum and step checks.
                string rTransAmt = this.Trade_TransAmt;
                if (string.IsNullOrEmpty(rTransAmt))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }
                if (!double.TryParse(rTransAmt, out transAmt))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError2);
                    return;
                }

                // Zero is tested apart from negatives so that "0" gets the same message as an
                // empty field (Trade_CheckError1), while negatives get Trade_CheckError3.
                if (transAmt == 0)
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError1);
                    return;
                }
                if (transAmt < 0)
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError3);
                    return;
                }

                if (transAmt > Math.Pow(10, 11))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(ForexTipMessages.Trade_CheckError5);
                    return;
                }
                //币种小数位数判定
                if (int.TryParse(sellCurrType.sswr, out transAmtPrePoint))
                {
                    if (TradeHelper.CheckDecimal(transAmt) > transAmtPrePoint)
                    {
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        // The message is built by appending the allowed count and the suffix "位！"
                        // to Trade_CheckError4, so with sswr "2" the user is told the limit is 2.
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError4 + transAmtPrePoint + "位！");
                        return;
                    }
                }
                //额度判定，-1表示没有限制
                double ProAmt = GetProAmt(true);
                if (ProAmt != -1)
                {
                    if (transAmt > ProAmt)
                    {
                        this.Trade_TransAmt = "";
                        this.Trade_TransAmtFocus = true;
                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError8);
                        return;
                    }
                }
                //最小交易金额判定，当交易量达到额度时不判定最小交易金额
                if (Trade_MinAmt != null)
                {
                    if (double.TryParse(Trade_MinAmt, out double minStr))
                    {
                        // An amount exactly equal to a real quota (ProAmt not -1) is exempt from
                        // the minimum and step checks, so a user may always trade the whole
                        // remaining quota even when it is below the minimum or off the step grid.
                        bool checkMinValue = true;
                        if (ProAmt != -1)
                        {
                            if (transAmt == ProAmt)
                            {
                                checkMinValue = false;
                            }
                        }
                        if (checkMinValue)
                        {
                            if (transAmt < minStr)
                            {
                                this.Trade_TransAmt = "";
                                this.Trade_TransAmtFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError66);
                                return;
                            }
                            // The step check applies only when Trade_Step parses and is not 0,
                            // which also keeps the decimal remainder below from dividing by zero.
                            if (double.TryParse(Trade_Step, out double xcfbl))
                            {
                                if (xcfbl != 0)
                                {
                                    // The amount must be the minimum plus a whole multiple of the
                                    // step. The arithmetic is done in decimal so that values such
                                    // as 0.1 do not leave a binary remainder. Example: minimum
                                    // 1000 and step 100 give 1500 - 1000 = 500 and 500 % 100 = 0,
                                    // so it passes, while 1550 leaves 50 and fails with
                                    // Trade_CheckError67.
                                    decimal fb = (decimal)transAmt - (decimal)minStr;
                                    decimal jy = fb % (decimal)xcfbl;
                                    if (jy != 0)
                                    {
                                        this.Trade_TransAmt = "";
                                        this.Trade_TransAmtFocus = true;
                                        CTSMessageBox.Show(ForexTipMessages.Trade_CheckError67);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion
                // Stay-order price checks for the types that use a single amount. Each helper
                // named CheckStayTransPrice_* returns the parsed price, or -1, which Trade treats
                // as failure and answers by returning without a message of its own.
                if (!TradeType)
                {
                    // Type "1" validates only the HL price and type "2" only the ZS price, while
                    // type "3" falls into both blocks and validates both, in that order.
                    if (StayTrade_SelectedStayType.StayTypeID.Equals("1") || StayTrade_SelectedStayType.StayTypeID.Equals("3"))
                    {
                        hlStayTransPrice = CheckStayTransPrice_HL();
                        if (hlStayTransPrice == -1)
                        {
                            return;
                        }
                    }
                    if (StayTrade_SelectedStayType.StayTypeID.Equals("2") || StayTrade_SelectedStayType.StayTypeID.Equals("3"))
                    {
                        zsStayTransPrice = CheckStayTransPrice_ZS();
                        if (zsStayTransPrice == -1)
                        {
                            return;
                        }
                    }
                    // Type "4" needs two prices: the first comes from CheckStayTransPrice_XH1, and
                    // the second is parsed here from Trade_StayTransPrice_XH2 and must be
                    // non-empty, numeric, non-zero and positive.
                    if (StayTrade_SelectedStayType.StayTypeID == "4")
                    {
                        //挂单价值
                        xhStayTransPrice1 = CheckStayTransPrice_XH1();
                        if (xhStayTransPrice1 == -1)
                        {
                            return;
                        }
                        //挂单价值-循环次笔
                        string rStayTransPrice_XH2 = this.Trade_StayTransPrice_XH2;
                        if (string.IsNullOrEmpty(rStayTransPrice_XH2))
                        {
                            this.Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError29);
                            return;
                        }
                        if (!double.TryParse(rStayTransPrice_XH2, out xhStayTransPrice2))
                        {
                            this.Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError31);
                            return;
                        }
                        if (xhStayTransPrice2 == 0)
                        {
                            this.Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError29);
                            return;
                        }
                        if (xhStayTransPrice2 < 0)
                        {
                            this.Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError33);
                            return;
                        }

                        //币种小数位数判定
                        int priceLastPrePoint_xhs = Trade_SettleCurrPre;
                        if (TradeHelper.CheckDecimal(xhStayTransPrice2) > priceLastPrePoint_xhs)
                        {
                            this.Trade_StayTransPrice_XH2 = "";
                            this.StayTrade_StayTransPriceXHSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError35 + priceLastPrePoint_xhs + "位！");
                            return;
                        }
                        //报价判定
                        string tradePrice = RealtimeTrade_GetTradePrice(buyCurrType, sellCurrType);
                        if (double.TryParse(tradePrice.Replace(",", string.Empty), out double tradePriceJson))
                        {
                            // A first price exactly equal to the current quote is rejected with
                            // Trade_CheckError36. The XH1 field is cleared even though this block
                            // mostly works with the second price.
                            if (xhStayTransPrice1 == tradePriceJson)
                            {
                                this.Trade_StayTransPrice_XH1 = "";
                                this.StayTrade_StayTransPriceXHFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError36);
                                return;
                            }
                        }

                        //方向判定
                        if (CurrType_Orientation)
                        {
                            if (xhStayTransPrice2 < xhStayTransPrice1)
                            {
                                this.Trade_StayTransPrice_XH2 = "";
                                this.StayTrade_StayTransPriceXHSFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError37);
                                return;
                            }
                        }
                        else
                        {
                            if (xhStayTransPrice2 > xhStayTransPrice1)
                            {
                                this.Trade_StayTransPrice_XH2 = "";
                                this.StayTrade_StayTransPriceXHSFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError68);
                                return;
                            }
                        }
                    }
                    // Type "7" parses its first price inline with empty, non-numeric, zero and
                    // negative checks plus the settlement-currency decimal limit, then takes the
                    // second price from CheckStayTransPrice_CF2, where -1 again means stop.
                    if (StayTrade_SelectedStayType.StayTypeID == "7")
                    {
                        //挂单价值
                        string rStayTransPrice_CF1 = this.Trade_StayTransPrice_CF1;
                        if (string.IsNullOrEmpty(rStayTransPrice_CF1))
                        {
                            this.Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError40);
                            return;
                        }
                        if (!double.TryParse(rStayTransPrice_CF1, out cfStayTransPrice1))
                        {
                            this.Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError42);
                            return;
                        }
                        if (cfStayTransPrice1 == 0)
                        {
                            this.Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError40);
                            return;
                        }
                        if (cfStayTransPrice1 < 0)
                        {
                            this.Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError44);
                            return;
                        }

                        //币种小数位数判定
                        int priceLastPrePoint_cf = Trade_SettleCurrPre;
                        if (TradeHelper.CheckDecimal(cfStayTransPrice1) > priceLastPrePoint_cf)
                        {
                            this.Trade_StayTransPrice_CF1 = "";
                            this.StayTrade_StayTransPriceCFFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError46 + priceLastPrePoint_cf + "位！");
                            return;
                        }

                        //挂单价格2
                        cfStayTransPrice2 = CheckStayTransPrice_CF2();
                        if (cfStayTransPrice2 == -1)
                        {
                            return;
                        }

                        //报价判定
                        string tradePrice = RealtimeTrade_GetTradePrice(buyCurrType, sellCurrType);
                        // As with type "4", the first price may not equal the current quote
                        // (Trade_CheckError48), and the check is skipped when the quote does not
                        // parse.
                        if (double.TryParse(tradePrice.Replace(",", string.Empty), out double tradePriceJson))
                        {
                            if (cfStayTransPrice1 == tradePriceJson)
                            {
                                this.Trade_StayTransPrice_CF1 = "";
                                this.StayTrade_StayTransPriceCFFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError48);
                                return;
                            }
                        }

                        // The two type "7" prices must differ; equal values clear the second field
                        // and show Trade_CheckError49.
                        if (cfStayTransPrice2 == cfStayTransPrice1)
                        {
                            this.Trade_StayTransPrice_CF2 = "";
                            this.StayTrade_StayTransPriceCFSFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError49);
                            return;
                        }
                    }
                    // The two added prices are optional and are checked only when non-empty. This
                    // block runs for every stay type that reaches it, including "4" and "7", but
                    // only types "1", "2" and "3" turn these values into request fields later.
                    string rHLStayTransPriceAdd = this.Trade_StayTransPrice_HL_Add;
                    string rZSStayTransPriceAdd = this.Trade_StayTransPrice_ZS_Add;
                    if (!string.IsNullOrEmpty(rHLStayTransPriceAdd))
                    {
                        // A non-empty added price must parse, be non-zero and be positive. Each
                        // failure has its own message (Trade_CheckError20 to 22 for HL, 24 to 26
                        // for ZS), and the focus flag for the added field is set.
                        if (!double.TryParse(rHLStayTransPriceAdd, out hlStayTransPriceAdd))
                        {
                            this.Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError20);
                            return;
                        }
                        if (hlStayTransPriceAdd == 0)
                        {
                            this.Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError21);
                            return;
                        }
                        if (hlStayTransPriceAdd < 0)
                        {
                            this.Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError22);
                            return;
                        }

                        //币种小数位数判定
                        int priceLastPrePoint_add = Trade_SettleCurrPre;
                        if (TradeHelper.CheckDecimal(hlStayTransPriceAdd) > priceLastPrePoint_add)
                        {
                            this.Trade_StayTransPrice_HL_Add = "";
                            this.StayTrade_StayTransPriceHLAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError23 + priceLastPrePoint_add + "位！");
                            return;
                        }
                    }
                    if (!string.IsNullOrEmpty(rZSStayTransPriceAdd))
                    {
                        if (!double.TryParse(rZSStayTransPriceAdd, out zsStayTransPriceAdd))
                        {
                            this.Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError24);
                            return;
                        }
                        if (zsStayTransPriceAdd == 0)
                        {
                            this.Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError25);
                            return;
                        }
                        if (zsStayTransPriceAdd < 0)
                        {
                            this.Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError26);
                            return;
                        }

                        //币种小数位数判定
                        int priceLastPrePoint_add = Trade_SettleCurrPre;
                        if (TradeHelper.CheckDecimal(zsStayTransPriceAdd) > priceLastPrePoint_add)
                        {
                            this.Trade_StayTransPrice_ZS_Add = "";
                            this.StayTrade_StayTransPriceZSAddFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError27 + priceLastPrePoint_add + "位！");
                            return;
                        }
                    }
                }
                //短信
                if (!TradeType)
                {
                    if (StayTrade_SMSConfirm)
                    {
                        if (string.IsNullOrEmpty(StayTrade_MobileNo))
                        {
                            this.StayTrade_MobileNoFocus = true;
                            CTSMessageBox.Show(ForexTipMessages.Trade_CheckError18);
                            return;
                        }
                        Regex regex = new Regex(@"^(\d{11})$");
                        if (!StayTrade_MobileNo.Equals(ForexValues.MobileNo))
                        {
                            if (!regex.IsMatch(StayTrade_MobileNo))
                            {
                                this.StayTrade_MobileNoFocus = true;
                                CTSMessageBox.Show(ForexTipMessages.Trade_CheckError19);
                                return;
                            }
                        }
                    }
                }
            }
            #endregion
            #endregion
            #region 交易参数的准备
            string rEntrustAmount = "";
            // Because of short-circuit evaluation, a real-time trade never reads
            // StayTrade_SelectedStayType here, so that property may be null on the real-time path,
            // as the null check below also allows.
            if (TradeType || !(StayTrade_SelectedStayType.StayTypeID == "6"))
            {
                // The amount becomes an integer string in the smallest unit of the sell currency.
                // Example: 1234.5 with sswr "2" gives 1234.5 × 100 = 123450, sent as "123450". For
                // the one-to-many order the string stays empty, because slot amounts are sent
                // separately.
                rEntrustAmount = (transAmt * Math.Pow(10, transAmtPrePoint)).ToString();
            }
            string cashFlag = this.Trade_CashSign;


            // cashFlagStr is used only in the real-time log text: "0", "1" and "2" each map to a
            // Chinese label, and any other flag leaves it empty. The raw cashFlag is what goes to
            // the request and into the stay-order logs.
            string cashFlagStr = "";
            if (cashFlag.Equals("0"))
            {
                cashFlagStr = "现钞";
            }
            else if (cashFlag.Equals("1"))
            {
                cashFlagStr = "现汇";
            }
            else if (cashFlag.Equals("2"))
            {
                cashFlagStr = "假汇";
            }
            // The selected stay type ID is copied into oderTypeSelectedTemp before submission. On
            // the real-time path it is copied only when a stay type is selected at all.
            if (StayTrade_SelectedStayType != null)
            {
                oderTypeSelectedTemp = StayTrade_SelectedStayType.StayTypeID;
            }

            #endregion
            #region 实时交易
            #region 交易参数
            if (TradeType)
            {
                string rVerifyCode = string.Empty;
                // The current quote is sent with the real-time request as an integer of
                // hundredths. The (int) cast truncates, so 6.4567 becomes 645.67 and then 645, and
                // a quote that does not parse is sent as "0".
                string tradePrice = RealtimeTrade_GetTradePrice(buyCurrType, sellCurrType);
                int tradePriceInt = 0;
                if (double.TryParse(tradePrice.Replace(",", string.Empty), out double tradePriceJson))
                {
                    tradePriceInt = (int)(tradePriceJson * 100);
                }
                // When ForexValues.isFxBlackList is "1", a modal verification window has to be
                // completed before the trade is sent; otherwise rVerifyCode stays empty.
                if (ForexValues.isFxBlackList == "1")
                {
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "实时";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // Closing the verification window stops the verification-code refresh timer,
                    // detaches the view and data context so the window no longer references this
                    // view model, and clears Trade_VerifyInputOK.
                    m_TradeWindow.CloseEvent += () =>
                    {
                        StopRefreshValidateCodeTimer();
                        if (m_TradeWindow != null)
                        {
                            m_TradeWindow.ContentPresenter.Content = null;
                            m_TradeWindow.DataContext = null;
                        }
                        Trade_VerifyInputOK = false;
                    };
                    m_TradeWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_VerifyInput);
                    // ShowDialog blocks until the window closes, so the flag tested on the next
                    // line is read only after the user has finished with the verification view.
                    m_TradeWindow.ShowDialog();
                    if (!Trade_VerifyInputOK) return;
                    // The verification code is produced in three steps on ctrVCode: it is reseeded
                    // with m_RandomId, the key part taken from its own GetOcx() is committed, and
                    // getInfo() returns the code. The same m_RandomId is then sent with the
                    // request, which keeps the code and the ID paired.
                    if (ctrVCode != null)
                    {
                        //刷新验证码
                        ctrVCode.updateSeed(m_RandomId);
                        ctrVCode.commitKeyPart(ctrVCode.GetOcx());
                        rVerifyCode = ctrVCode.getInfo();
                    }
                }
                // The trade is logged before the request and logged again with its outcome, so a
                // request that never returns still leaves the first entry. These real-time logs
                // name currencies by currCNName, while the stay-order logs use currType codes.
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct+"-实时交易。"
                 + "\n[买入币种：" + buyCurrType.currCNName + "][卖出币种:" + sellCurrType.currCNName
                 + "][钞汇标志：" + cashFlagStr + "][交易数量：" + rEntrustAmount + "]。");
                ForexRealTradeResponse forexRealTradeResponse = ForexRequest.ForexRealTradeRequest(buyCurrType.currType, sellCurrType.currType, cashFlag, rEntrustAmount, rVerifyCode, m_RandomId, tradePriceInt.ToString(), false);

                #region 交易结果判定
                // A null response is treated as a timeout or network failure: it is written to the
                // runtime log and TipMessages.NetError is shown.
                if (forexRealTradeResponse == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。forexRealTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }

                if (forexRealTradeResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-实时交易。"
                 + "\n[买入币种：" + buyCurrType.currCNName + "][卖出币种:" + sellCurrType.currCNName 
                 + "][钞汇标志：" + cashFlagStr + "][交易数量：" + rEntrustAmount + "]，交易成功。");
                    #region 交易成功
                    // Confirmation data, the lock flag and the lock tips are stored on the view
                    // model before the window opens, because the confirmation view is bound to
                    // this same object through its DataContext.
                    Trade_Confirm = forexRealTradeResponse.ConfirmData;
                    Trade_IsLockPrice = true;
                    Trade_LockTimeTips = forexRealTradeResponse.SaleTimeTips;
                    // SaleTime must be an integer to become Trade_LockTime. If it is not, the
                    // error is logged and shown and no confirmation window opens, although
                    // Trade_Confirm and the lock flag set above stay as they are.
                    if (int.TryParse(forexRealTradeResponse.SaleTime, out int lockTime))
                    {
                        Trade_LockTime = lockTime;
                    }
                    else
                    {
                        WriteRuntimeLog("调用方法[Trade]异常。forexRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + forexRealTradeResponse.SaleTime);
                        CTSMessageBox.Show(ForexTipMessages.Trade_Error1);
                        return;
                    }
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "实时";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    // Closing the confirmation window stops m_TradeConfirm_LockPriceTimer when it
                    // exists and detaches the view and data context, so the countdown does not
                    // keep running after the window is gone.
                    m_TradeWindow.CloseEvent += () =>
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
                    m_TradeWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_TradeConfirm);
                    // The lock-price timer is started before ShowDialog because ShowDialog blocks
                    // until the window is closed; a timer started after it would start only once
                    // the confirmation window had been dismissed.
                    InitLockPriceTimer();
                    m_TradeWindow.ShowDialog();
                    #endregion
                }
                else if (forexRealTradeResponse.TradeFlag == "10")
                {
                    #region 重新提交
                    // A response flag of "10" keeps everything the request needs for a later
                    // resubmission in resubmitParam and opens the page named by ActionPage in a
                    // browser window. The dictionary is created on first use and reused after
                    // that.
                    if (resubmitParam == null)
                    {
                        resubmitParam = new Dictionary<string, string>();
                    }
                    else
                    {
                        // Clearing is needed because Dictionary.Add throws ArgumentException for a
                        // key that is already present, so a second resubmission would fail on
                        // "buyCurr" if the entries from the first one were kept.
                        resubmitParam.Clear();
                    }
                    resubmitParam.Add("buyCurr", buyCurrType.currType);
                    resubmitParam.Add("sellCurr", sellCurrType.currType);
                    resubmitParam.Add("cashSign", cashFlag);
                    resubmitParam.Add("transAmt", rEntrustAmount);
                    resubmitParam.Add("verifyCode", rVerifyCode);
                    resubmitParam.Add("randomId", m_RandomId);
                    resubmitParam.Add("tradePrice", tradePriceInt.ToString());
                    OpenBrowseUrl = forexRealTradeResponse.ActionPage;
                    // The browser window is opened through the TransShellModule service taken from
                    // ModuleManager.ModuleDic by its enum name, and the FOREX module name is
                    // passed along with the URL.
                    IModuleService moduleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
                    moduleService.ShowWebBrowserWindow(OpenBrowseUrl, ModuleName.FOREX.ToString());
                    #endregion
                }
                else
                {
                    #region 交易失败
                    // Any other flag is only written to the trade log with the flag, error code
                    // and error message; this path shows no message box to the user.
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-实时交易。"
                 + "\n[买入币种：" + buyCurrType.currCNName + "][卖出币种:" + sellCurrType.currCNName
                 + "]，交易失败。\n[交易成功标志：" + forexRealTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(forexRealTradeResponse.ErrorCode) ? "" : forexRealTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(forexRealTradeResponse.ErrorMsg) ? "" : forexRealTradeResponse.ErrorMsg) + "]");
                    #endregion
                }
                #endregion
            }
            #endregion
            #region 缓冲交易
            else
            {
                // Every optional stay-order field starts as an empty string. A field left empty is
                // still passed to the request as an empty value, so the request always has the
                // same shape whatever the stay type.
                string eTransAmt = "";
                string eTransAmtZS = "";
                string priceA = "";
                string priceB = "";
                string eTransAmtYDD1 = "";
                string eTransAmtYDD2 = "";
                string eTransAmtYDD3 = "";
                string eTransAmtYDD4 = "";
                string eTransAmtYDD5 = "";
                string eTransAmtYDD6 = "";
                string priceYDD1 = "";
                string priceYDD2 = "";
                string priceYDD3 = "";
                string priceYDD4 = "";
                string priceYDD5 = "";
                string priceYDD6 = "";
                string entrustTotalAmt = "";
                string bcdTransCurrType1 = "";
                string bcdTransCurrType2 = "";
                string bcdTransCurrType3 = "";
                string bcdTransCurrType4 = "";
                string bcdTransCurrType5 = "";
                string bcdTransCurrType6 = "";
                // entrustDirFlag defaults to "1" and changes only for the one-to-many order, where
                // Trade_Orientation selects "1" or "2".
                string entrustDirFlag = "1";        //买入币种和卖出币种的关系。
                // All stay prices are sent as integers in units of 10^-4, whatever the currency
                // pair. Example: a price of 6.5 becomes 6.5 × 10000 = 65000.
                int pricePrePoint = 4;
                if (StayTrade_SelectedStayType.StayTypeID.Equals("1") || StayTrade_SelectedStayType.StayTypeID.Equals("2") || StayTrade_SelectedStayType.StayTypeID.Equals("3"))
                {
                    // A zero price, for example the ZS price of a type "1" order that was never
                    // validated, leaves priceB empty rather than sending "0".
                    if (!hlStayTransPrice.Equals(0))
                    {
                        priceA = (hlStayTransPrice * Math.Pow(10, pricePrePoint)).ToString();
                    }
                    if (!zsStayTransPrice.Equals(0))
                    {
                        priceB = (zsStayTransPrice * Math.Pow(10, pricePrePoint)).ToString();
                    }
                    // The added HL and ZS prices use the same 10^4 scale and go into eTransAmt and
                    // eTransAmtZS, which the request receives as the added prices.
                    if (!hlStayTransPriceAdd.Equals(0))
                    {
                        eTransAmt = (hlStayTransPriceAdd * Math.Pow(10, pricePrePoint)).ToString();
                    }
                    if (!zsStayTransPriceAdd.Equals(0))
                    {
                        eTransAmtZS = (zsStayTransPriceAdd * Math.Pow(10, pricePrePoint)).ToString();
                    }
                }
                // For type "4", priceA and priceB carry the first and second prices; for type "7",
                // they carry the two prices checked above.
                if (StayTrade_SelectedStayType.StayTypeID == "4")
                {
                    if (!xhStayTransPrice1.Equals(0))
                    {
                        priceA = (xhStayTransPrice1 * Math.Pow(10, pricePrePoint)).ToString();
                    }
                    if (!xhStayTransPrice2.Equals(0))
                    {
                        priceB = (xhStayTransPrice2 * Math.Pow(10, pricePrePoint)).ToString();
                    }
                }
                if (StayTrade_SelectedStayType.StayTypeID == "7")
                {
                    if (!cfStayTransPrice1.Equals(0))
                    {
                        priceA = (cfStayTransPrice1 * Math.Pow(10, pricePrePoint)).ToString();
                    }
                    if (!cfStayTransPrice2.Equals(0))
                    {
                        priceB = (cfStayTransPrice2 * Math.Pow(10, pricePrePoint)).ToString();
                    }
                }
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    // The one-to-many order takes one side of the pair from
                    // Trade_SelectedCurrTypeYDD: when Trade_Orientation is true it replaces the
                    // buy currency and the direction is "1"; otherwise it replaces the sell
                    // currency and the direction is "2". The replaced currency also feeds the logs
                    // and the request below.
                    if (Trade_Orientation)
                    {
                        entrustDirFlag = "1";
                        buyCurrType = Trade_SelectedCurrTypeYDD;
                    }
                    else
                    {
                        entrustDirFlag = "2";
                        sellCurrType = Trade_SelectedCurrTypeYDD;
                    }
                    // Slot prices use the same 10^4 scale as the other stay prices, while each
                    // slot amount is scaled by its own Trade_ProPreYDDn. Example: a slot amount of
                    // 150.5 with precision 2 becomes 15050, and a slot price of 1.25 becomes
                    // 12500.
                    int transAmtPrePoint_ydd = 4;
                    // Only slots with a currency chosen are filled in, so after the gap rule
                    // enforced earlier, the filled slots are always a run starting at slot 1 and
                    // empty strings follow them.
                    if (Trade_SelectedCurrTypeYDD1.currType != "-1")
                    {
                        bcdTransCurrType1 = Trade_SelectedCurrTypeYDD1.currType;
                        priceYDD1 = (ydStayTransPrice1 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD1 = (ydTransAmt1 * Math.Pow(10, Trade_ProPreYDD1)).ToString();
                    }
                    if (Trade_SelectedCurrTypeYDD2.currType != "-1")
                    {
                        bcdTransCurrType2 = Trade_SelectedCurrTypeYDD2.currType;
                        priceYDD2 = (ydStayTransPrice2 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD2 = (ydTransAmt2 * Math.Pow(10, Trade_ProPreYDD2)).ToString();
                    }
                    if (Trade_SelectedCurrTypeYDD3.currType != "-1")
                    {
                        bcdTransCurrType3 = Trade_SelectedCurrTypeYDD3.currType;
                        priceYDD3 = (ydStayTransPrice3 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD3 = (ydTransAmt3 * Math.Pow(10, Trade_ProPreYDD3)).ToString();
                    }
                    if (Trade_SelectedCurrTypeYDD4.currType != "-1")
                    {
                        bcdTransCurrType4 = Trade_SelectedCurrTypeYDD4.currType;
                        priceYDD4 = (ydStayTransPrice4 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD4 = (ydTransAmt4 * Math.Pow(10, Trade_ProPreYDD4)).ToString();
                    }
                    if (Trade_SelectedCurrTypeYDD5.currType != "-1")
                    {
                        bcdTransCurrType5 = Trade_SelectedCurrTypeYDD5.currType;
                        priceYDD5 = (ydStayTransPrice5 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD5 = (ydTransAmt5 * Math.Pow(10, Trade_ProPreYDD5)).ToString();
                    }
                    if (Trade_SelectedCurrTypeYDD6.currType != "-1")
                    {
                        bcdTransCurrType6 = Trade_SelectedCurrTypeYDD6.currType;
                        priceYDD6 = (ydStayTransPrice6 * Math.Pow(10, transAmtPrePoint_ydd)).ToString();
                        eTransAmtYDD6 = (ydTransAmt6 * Math.Pow(10, Trade_ProPreYDD6)).ToString();
                    }
                    // The total is read from StayTrade_TotalPriceYDD with its commas removed and
                    // scaled by Trade_ProPre. If it is empty or does not parse, entrustTotalAmt
                    // stays empty.
                    if (!string.IsNullOrEmpty(StayTrade_TotalPriceYDD))
                    {
                        if (double.TryParse(StayTrade_TotalPriceYDD.Replace(",", string.Empty), out double EntrustTotalAmt))
                        {
                            entrustTotalAmt = (EntrustTotalAmt * Math.Pow(10, Trade_ProPre)).ToString();
                        }
                    }
                }
                // SMS confirmation is sent as "1" or "0". When it is on, RealStayTrade_MobileNo is
                // used if it differs from the empty string and StayTrade_MobileNo is used
                // otherwise; when it is off, the number is sent empty.
                string rMobileConfirm;
                string rMobileNumber;
                //短信验证
                if (StayTrade_SMSConfirm)
                {
                    rMobileConfirm = "1";
                    if (RealStayTrade_MobileNo != string.Empty)
                    {
                        rMobileNumber = RealStayTrade_MobileNo;
                    }
                    else
                    {
                        rMobileNumber = StayTrade_MobileNo;
                    }
                }
                else
                {
                    rMobileConfirm = "0";
                    rMobileNumber = "";
                }
                // The added direction is set only for types "1" to "3" and records which added
                // prices are present: "1" for the HL one only, "2" for the ZS one only, "3" for
                // both, and empty for neither. Example: an order with only an added ZS price of
                // 6.7 sends "2" with eTransAmtZS "67000".
                string entrustAddDirFlag = "";
                if (StayTrade_SelectedStayType.StayTypeID.Equals("1") || StayTrade_SelectedStayType.StayTypeID.Equals("2") || StayTrade_SelectedStayType.StayTypeID.Equals("3"))
                {
                    if (eTransAmt != "" && eTransAmtZS == "")
                    {
                        entrustAddDirFlag = "1";
                    }
                    else if (eTransAmt == "" && eTransAmtZS != "")
                    {
                        entrustAddDirFlag = "2";
                    }
                    else if (eTransAmt != "" || eTransAmtZS != "")
                    {
                        entrustAddDirFlag = "3";
                    }
                }
                // The same logMessage is reused for the outcome entry, so a success or failure
                // entry repeats the full order description with the result appended.
                string logMessage = string.Empty;

                #region
                if (StayTrade_SelectedStayType.StayTypeID == "1" || StayTrade_SelectedStayType.StayTypeID == "2" || StayTrade_SelectedStayType.StayTypeID == "3")
                {
                    // The type label in the log follows the stay type ID: "1" is written as
                    // profit, "2" as stop-loss, and "3" as two-way. The added buy and sell
                    // currencies are logged as the sell and buy currencies swapped, matching what
                    // the request receives.
                    logMessage = "[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-挂单交易。"
                 + "\n[买入币种：" + buyCurrType.currType + "][卖出币种:" + sellCurrType.currType + "][钞汇标志：" + cashFlag
                 + "][卖出金额:" + rEntrustAmount + "]\n[挂单类型：" + (StayTrade_SelectedStayType.StayTypeID.Equals("1") ? "获利" : StayTrade_SelectedStayType.StayTypeID.Equals("2") ? "止损" : "双向")
                 + "][获利价格：" + priceA + "][止损价格：" + priceB
                 + "]\n[挂单有效期：" + StayTrade_SelectedStayTime.StayTimeID + "][发送短信：" + (rMobileConfirm == "0" ? "否 " : "是 ") + rMobileNumber
                 + "][追加挂单方向：" + entrustAddDirFlag + "][追加买入币种：" + sellCurrType.currType + "][追加卖出币种：" + buyCurrType.currType
                 + "]\n[追加获利挂单价格：" + eTransAmt + "][追加止损挂单价格：" + eTransAmtZS + "][追加挂单有效期：" + StayTrade_SelectedStayTime_Add.StayTimeID + "]";
                    WriteTradeLog(logMessage);
                }
                if (StayTrade_SelectedStayType.StayTypeID == "4" || StayTrade_SelectedStayType.StayTypeID == "7")
                {
                    // Types "4" and "7" share one log layout, and the labels for priceA and priceB
                    // follow the type: first and second price for "4", trigger and order price for
                    // "7".
                    logMessage = "[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-挂单交易。"
                 + "\n[买入币种：" + buyCurrType.currType + "][卖出币种:" + sellCurrType.currType + "][钞汇标志：" + cashFlag
                 + "][卖出金额:" + rEntrustAmount + "]\n[挂单类型：" + (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "循环" : "触发") + "][" + (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "首笔价格：" : "触发价格：") + priceA + "][" + (StayTrade_SelectedStayType.StayTypeID.Equals("4") ? "次笔价格：" : "挂单价格：") + priceB + "]\n[挂单有效期：" + StayTrade_SelectedStayTime.StayTimeID + "][发送短信：" + (rMobileConfirm == "0" ? "否 " : "是 ") + rMobileNumber + "]";
                    WriteTradeLog(logMessage);
                }
                if (StayTrade_SelectedStayType.StayTypeID == "6")
                {
                    // The one-to-many log records the direction and every slot, including the
                    // empty ones, with scaled amounts and prices exactly as they are sent.
                    logMessage = "[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-挂单交易。"
                 + "\n[买入币种：" + buyCurrType.currType + "][卖出币种:" + sellCurrType.currType + "][钞汇标志：" + cashFlag
                 + "][交易方向:" + (entrustDirFlag == "1" ? "买" : "卖") + "][挂单类型：一对多][第一产品币种：" + bcdTransCurrType1 + "][交易数量：" + eTransAmtYDD1 + "][挂单价格：" + priceYDD1
                 + "][第二产品币种：" + bcdTransCurrType2 + "][交易数量：" + eTransAmtYDD2 + "][挂单价格：" + priceYDD2
                 + "][第三产品币种：" + bcdTransCurrType3 + "][交易数量：" + eTransAmtYDD3 + "][挂单价格：" + priceYDD3
                 + "][第四产品币种：" + bcdTransCurrType4 + "][交易数量：" + eTransAmtYDD4 + "][挂单价格：" + priceYDD4
                 + "][第五产品币种：" + bcdTransCurrType5 + "][交易数量：" + eTransAmtYDD5 + "][挂单价格：" + priceYDD5
                 + "][第六产品币种：" + bcdTransCurrType6 + "][交易数量：" + eTransAmtYDD6 + "][挂单价格：" + priceYDD6
                 + "][发送短信：" + (rMobileConfirm == "0" ? "否 " : "是 ") + rMobileNumber + "]";
                    WriteTradeLog(logMessage);
                }
                #endregion

                // Argument order matters here: after the main legs come the added direction and
                // then the added buy and sell currencies as sellCurrType and buyCurrType swapped,
                // followed by the added prices and their validity, the direction flag, the six
                // slot prices, the six slot amounts, the six slot currencies and the total.
                ForexStayTradeResponse forexStayTradeResponse = ForexRequest.ForexStayTradeRequest(buyCurrType.currType, sellCurrType.currType, cashFlag, rEntrustAmount,
                    StayTrade_SelectedStayType.StayTypeID, priceA, priceB, StayTrade_SelectedStayTime.StayTimeID, rMobileConfirm, rMobileNumber,
                    entrustAddDirFlag, sellCurrType.currType, buyCurrType.currType, eTransAmt, eTransAmtZS, StayTrade_SelectedStayTime_Add.StayTimeID,
                    "", "", "", entrustDirFlag,
                    priceYDD1, priceYDD2, priceYDD3, priceYDD4, priceYDD5, priceYDD6,
                    eTransAmtYDD1, eTransAmtYDD2, eTransAmtYDD3, eTransAmtYDD4, eTransAmtYDD5, eTransAmtYDD6,
                    bcdTransCurrType1, bcdTransCurrType2, bcdTransCurrType3, bcdTransCurrType4, bcdTransCurrType5, bcdTransCurrType6,
                    entrustTotalAmt);
                #region 交易结果判定
                // As on the real-time path, a null stay-order response is logged as a timeout or
                // network failure and reported with TipMessages.NetError.
                if (forexStayTradeResponse == null)
                {
                    WriteRuntimeLog("调用方法[Trade]异常。forexStayTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }

                if (forexStayTradeResponse.TradeFlag == "0")
                {
                    #region 交易成功
                    //写交易日志
                    WriteTradeLog(logMessage + "，交易成功。");
                    Trade_Confirm = forexStayTradeResponse.ConfirmData;
                    // Stay orders have no locked price, so Trade_IsLockPrice is set to false and
                    // no lock timer is started. The close handler still stops
                    // m_TradeConfirm_LockPriceTimer if one exists from an earlier real-time trade.
                    Trade_IsLockPrice = false;
                    m_TradeWindow = new CTSEjectWindow();
                    m_TradeWindow.Title = "挂单";
                    m_TradeWindow.DataContext = this;
                    m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                    m_TradeWindow.CloseEvent += () =>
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
                    m_TradeWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_TradeConfirm);
                    // StayTrade_IsConfirmClick is set before ShowDialog, so the confirmation view
                    // already sees it as true while it is shown.
                    StayTrade_IsConfirmClick = true;
                    m_TradeWindow.ShowDialog();
                    #endregion
                }
                else
                {
                    #region 交易失败
                    // A failed stay order only extends the shared log message with the flag, error
                    // code and error message and writes it; no message box is shown from this
                    // method.
                    logMessage += "，交易失败。\n[交易成功标志：" + forexStayTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(forexStayTradeResponse.ErrorCode) ? "" : forexStayTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(forexStayTradeResponse.ErrorMsg) ? "" : forexStayTradeResponse.ErrorMsg) + "]";
                    WriteTradeLog(logMessage);
                    #endregion
                }
                #endregion
            }
            #endregion
            #endregion
        }
    }
}
