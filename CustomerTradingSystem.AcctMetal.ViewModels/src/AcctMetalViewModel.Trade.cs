/*
 * Holds the trading part of the precious-metal account view model: it sets quantity rules for the
 * chosen product, checks the entered quantity, builds the pending-order type and validity lists
 * from product strings, and works out real-time prices and totals. InitStayType has to run before
 * InitStayTime, because InitStayTime filters by StayTrade_SelectedStayType. For a resubmitted
 * real-time trade, resubmitRealTrade opens m_TradeWindow with the confirm view and starts the
 * lock-price countdown. The timer handler closes that same window when the countdown reaches 0,
 * and TradeResult swaps the result view into it. showRiskTips refreshes the risk status and
 * reports whether a prompt interrupted the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    /// <summary>
    /// 账户贵金属视图模型：交易确认、交易结果、挂单类型和有效期、实时价格与风险提示
    /// </summary>
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 交易品种规则

        /// <summary>
        /// 按当前品种、方向和交易类型设置数量精度、价格精度、最低数量和递增单位
        /// （实时交易取quotabuy/minunitbuy等，挂单交易取无钞汇的_c字段，与Trade()的检查一致）
        /// </summary>
        private void Trade_SetProductRule()
        {
            // The selected product is read once; with no product selected, every rule keeps its
            // previous value.
            AcctMetalTradeProduct product = m_Trade_SelectedProduct;
            if (product == null)
            {
                return;
            }
            int pre;
            // A precision that fails to parse leaves the old value in place, so a tradePre of
            // "abc" keeps the previous Trade_ProPre.
            if (int.TryParse(product.tradePre, out pre))
            {
                Trade_ProPre = pre;
            }
            if (int.TryParse(product.currPre, out pre))
            {
                // One parsed currency precision feeds both the trade and the settlement currency
                // precision.
                Trade_CurrPre = pre;
                Trade_SettleCurrPre = pre;
            }
            // TradeType true is the real-time path and Trade_Orientation true is buy, so a
            // real-time buy takes quotabuy and minunitbuy.
            if (TradeType)
            {
                Trade_MinAmt = Trade_Orientation ? product.quotabuy : product.quotasell;
                Trade_Step = Trade_Orientation ? product.minunitbuy : product.minunitsell;
            }
            else
            {
                // Pending orders read the _c variants of the same fields, with the same buy/sell
                // choice.
                Trade_MinAmt = Trade_Orientation ? product.quotabuy_c : product.quotasell_c;
                Trade_Step = Trade_Orientation ? product.minunitbuy_c : product.minunitsell_c;
            }
            // The unit is copied from the product whichever trade type is active.
            MetalUnit = product.transunits;
        }

        /// <summary>
        /// 一对多挂单各品种的数量精度、最低数量、递增单位和实时价格（productID为"-1"的品种不处理）
        /// </summary>
        private void Trade_SetProductRuleYDD()
        {
            int pre;
            // The four slots are handled the same way, and "-1" is the placeholder that
            // CreateTradeProductsYDD puts first, so an unselected slot keeps its old rule values.
            AcctMetalTradeProduct p = m_Trade_SelectedProductYDD1;
            if (p != null && p.productID != "-1")
            {
                if (int.TryParse(p.tradePre, out pre)) Trade_ProPreYDD1 = pre;
                if (int.TryParse(p.currPre, out pre)) m_Trade_CurrPreYDD1 = pre;
                Trade_MinAmtYDD1 = Trade_Orientation ? p.quotabuy_c : p.quotasell_c;
                Trade_StepYDD1 = Trade_Orientation ? p.minunitbuy_c : p.minunitsell_c;
                RealTimeTrade_TradePrice_YDD1 = RealtimeTrade_GetTradePrice(p);
                // MetalUnit_YDD is shared by all slots, so the last selected slot wins: with slots
                // 1 and 3 chosen, it ends up as slot 3's unit.
                MetalUnit_YDD = p.transunits;
            }
            p = m_Trade_SelectedProductYDD2;
            if (p != null && p.productID != "-1")
            {
                if (int.TryParse(p.tradePre, out pre)) Trade_ProPreYDD2 = pre;
                if (int.TryParse(p.currPre, out pre)) m_Trade_CurrPreYDD2 = pre;
                Trade_MinAmtYDD2 = Trade_Orientation ? p.quotabuy_c : p.quotasell_c;
                Trade_StepYDD2 = Trade_Orientation ? p.minunitbuy_c : p.minunitsell_c;
                RealTimeTrade_TradePrice_YDD2 = RealtimeTrade_GetTradePrice(p);
                MetalUnit_YDD = p.transunits;
            }
            p = m_Trade_SelectedProductYDD3;
            if (p != null && p.productID != "-1")
            {
                if (int.TryParse(p.tradePre, out pre)) Trade_ProPreYDD3 = pre;
                if (int.TryParse(p.currPre, out pre)) m_Trade_CurrPreYDD3 = pre;
                Trade_MinAmtYDD3 = Trade_Orientation ? p.quotabuy_c : p.quotasell_c;
                Trade_StepYDD3 = Trade_Orientation ? p.minunitbuy_c : p.minunitsell_c;
                RealTimeTrade_TradePrice_YDD3 = RealtimeTrade_GetTradePrice(p);
                MetalUnit_YDD = p.transunits;
            }
            p = m_Trade_SelectedProductYDD4;
            if (p != null && p.productID != "-1")
            {
                if (int.TryParse(p.tradePre, out pre)) Trade_ProPreYDD4 = pre;
                if (int.TryParse(p.currPre, out pre)) m_Trade_CurrPreYDD4 = pre;
                Trade_MinAmtYDD4 = Trade_Orientation ? p.quotabuy_c : p.quotasell_c;
                Trade_StepYDD4 = Trade_Orientation ? p.minunitbuy_c : p.minunitsell_c;
                RealTimeTrade_TradePrice_YDD4 = RealtimeTrade_GetTradePrice(p);
                MetalUnit_YDD = p.transunits;
            }
        }

        /// <summary>
        /// 检查交易数量：为空或为0、非数字、小于0、超过10^11、小数位数超过品种tradePre时不通过。
        /// showMsg为true时清空数量、聚焦并提示；为false时只返回结果（界面用于判断链接是否可点）
        /// </summary>
        public bool Trade_CheckAmount(out double amt, bool showMsg)
        {
            // amt holds whatever was parsed even when a later check fails (for example -5), so
            // callers should use it only when the method returns true.
            amt = 0;
            string temp = Trade_TransAmt;
            string msg = null;
            // The order of checks matters: emptiness comes before parsing, and parsing comes
            // before the zero, sign and size checks; an empty string and zero share the same
            // message.
            if (string.IsNullOrEmpty(temp))
            {
                msg = AcctMetalTipMessages.Trade_CheckError1;
            }
            else if (!double.TryParse(temp, out amt))
            {
                msg = AcctMetalTipMessages.Trade_CheckError2;
            }
            else if (amt == 0)
            {
                // Zero is tested on the parsed value, so "0.000" is treated like an empty entry.
                msg = AcctMetalTipMessages.Trade_CheckError1;
            }
            else if (amt < 0)
            {
                msg = AcctMetalTipMessages.Trade_CheckError3;
            }
            //交易数量最大上限为10^11
            else if (amt > Math.Pow(10, 11))
            {
                msg = AcctMetalTipMessages.Trade_CheckError7;
            }
            else
            {
                int tradePre;
                // The decimal check is skipped when no product is selected or its tradePre doesn't
                // parse; with tradePre 2, an amount of 1.234 fails and the message ends in "2位！".
                if (Trade_SelectedProduct != null && int.TryParse(Trade_SelectedProduct.tradePre, out tradePre)
                    && TradeHelper.CheckDecimal(amt) > tradePre)
                {
                    msg = AcctMetalTipMessages.Trade_CheckError4 + tradePre + "位！";
                }
            }
            // msg stays null only when every check passed.
            if (msg == null)
            {
                return true;
            }
            if (showMsg)
            {
                // The input is cleared and focus requested before the modal message box appears.
                Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                CTSMessageBox.Show(msg);
            }
            return false;
        }

        #endregion

        #region 挂单类型、有效期、交易方式

        /// <summary>
        /// 初始化挂单类型：取各交易品种comType（"类型-名称|类型-名称"）中出现的类型，先出现者为准；
        /// 同时初始化一对多挂单的四个品种列表
        /// </summary>
        public void InitStayType()
        {
            // stayTypeIDs records the IDs already seen, so a type listed by several products
            // appears once, with the name from its first occurrence.
            List<AcctMetalStayType> stayTypes = new List<AcctMetalStayType>();
            List<string> stayTypeIDs = new List<string>();
            if (TradeProducts != null)
            {
                foreach (AcctMetalTradeProduct product in TradeProducts)
                {
                    if (string.IsNullOrEmpty(product.comType))
                    {
                        continue;
                    }
                    // RemoveEmptyEntries drops the empty pieces that "||" or a trailing "|" would
                    // produce.
                    foreach (string item in product.comType.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // "01-X|02-Y" yields ("01","X") and ("02","Y"); an item such as "03" or
                        // "03-X-Z" has no exactly-two split, so it is logged and skipped.
                        string[] arrItem = item.Split('-');
                        if (arrItem.Length == 2)
                        {
                            if (!stayTypeIDs.Contains(arrItem[0]))
                            {
                                stayTypeIDs.Add(arrItem[0]);
                                stayTypes.Add(new AcctMetalStayType(arrItem[0], arrItem[1]));
                            }
                        }
                        else
                        {
                            WriteRuntimeLog("挂单类型服务器返回格式有误。值为：" + item);
                        }
                    }
                }
            }
            // The "-1" placeholder keeps the list non-empty, so selecting index 0 below cannot
            // fail.
            if (stayTypes.Count == 0)
            {
                stayTypes.Add(new AcctMetalStayType("-1", "无符合条件的选项"));
            }

            // The four one-to-many product lists are rebuilt on every call, and each slot is reset
            // to its placeholder.
            InitTradeProductsYDD();

            // The list is assigned before its first item is selected, so the selection comes from
            // the new list.
            StayTrade_StayType = stayTypes;
            StayTrade_SelectedStayType = StayTrade_StayType[0];
        }

        /// <summary>
        /// 一对多挂单的四个品种列表：第一项为未选择（productID "-1"），其后为全部交易品种
        /// </summary>
        private void InitTradeProductsYDD()
        {
            // Each slot gets its own list, but all four lists hold references to the same product
            // objects from TradeProducts.
            TradeProducts_YDD1 = CreateTradeProductsYDD();
            TradeProducts_YDD2 = CreateTradeProductsYDD();
            TradeProducts_YDD3 = CreateTradeProductsYDD();
            TradeProducts_YDD4 = CreateTradeProductsYDD();
            Trade_SelectedProductYDD1 = TradeProducts_YDD1[0];
            Trade_SelectedProductYDD2 = TradeProducts_YDD2[0];
            Trade_SelectedProductYDD3 = TradeProducts_YDD3[0];
            Trade_SelectedProductYDD4 = TradeProducts_YDD4[0];
        }

        private List<AcctMetalTradeProduct> CreateTradeProductsYDD()
        {
            List<AcctMetalTradeProduct> products = new List<AcctMetalTradeProduct>();
            // The "-1" entry at index 0 is the unselected state that Trade_SetProductRuleYDD
            // ignores.
            products.Add(new AcctMetalTradeProduct() { productID = "-1", productName = "请选择" });
            if (TradeProducts != null)
            {
                products.AddRange(TradeProducts);
            }
            return products;
        }

        /// <summary>
        /// 初始化当前品种在当前挂单类型下的有效期：品种entrustTime为"有效期-名称-挂单类型@…"，
        /// 取第三段含当前挂单类型的项，按有效期代码排序；没有时放"-1"占位
        /// </summary>
        public void InitStayTime()
        {
            List<AcctMetalStayTime> stayTimes = new List<AcctMetalStayTime>();
            if (Trade_SelectedProduct != null && StayTrade_SelectedStayType != null && !string.IsNullOrEmpty(Trade_SelectedProduct.entrustTime))
            {
                // Each '@'-separated entry must have exactly three '-'-separated parts. The third
                // part is matched by ordinal substring search, so a third part of "12" matches
                // both type "1" and type "2".
                foreach (string entrustTime in Trade_SelectedProduct.entrustTime.Split('@'))
                {
                    string[] arrItem = entrustTime.Split('-');
                    if (arrItem.Length == 3)
                    {
                        if (arrItem[2].IndexOf(StayTrade_SelectedStayType.StayTypeID, StringComparison.Ordinal) != -1)
                        {
                            stayTimes.Add(new AcctMetalStayTime(arrItem[0], arrItem[1]));
                        }
                    }
                    else
                    {
                        WriteRuntimeLog("挂单有效期服务器返回格式有误。值为：" + entrustTime);
                    }
                }
                // The order comes from AcctMetalStayTime's own comparison.
                stayTimes.Sort();
            }
            // The "-1" placeholder covers no product, no stay type, an empty entrustTime, or no
            // matching entry.
            if (stayTimes.Count == 0)
            {
                stayTimes.Add(new AcctMetalStayTime("-1", "无符合条件的选项"));
            }
            StayTrade_StayTime = stayTimes;
            StayTrade_SelectedStayTime = StayTrade_StayTime[0];
        }

        /// <summary>
        /// 初始化账户贵金属交易方式（1现货交易 9实时交易）
        /// </summary>
        private void InitOrderType()
        {
            // The list is rebuilt with the same two entries on each call.
            m_Order_OrderType = new List<AcctMetalOrderType>();
            m_Order_OrderType.Add(new AcctMetalOrderType("1", "现货交易"));
            m_Order_OrderType.Add(new AcctMetalOrderType("9", "实时交易"));
        }

        #endregion

        #region 实时交易价格、金额

        /// <summary>
        /// 实时交易价格：买入取行情卖出价，卖出取行情买入价；没有该品种行情时返回"--"（取到行情后GetQuoteData会补上）
        /// </summary>
        public string RealtimeTrade_GetTradePrice(AcctMetalTradeProduct product)
        {
            if (product != null)
            {
                // The quotes are scanned in order and the first one whose productID matches is
                // used.
                foreach (Quote q in Quotes)
                {
                    if (q.productID == product.productID)
                    {
                        // The rate string is returned as received, including any thousands
                        // separators.
                        return Trade_Orientation ? q.sellRate : q.buyRate;
                    }
                }
            }
            return "--";
        }

        /// <summary>
        /// 实时交易成交总额 = 实时价格 × 数量（与最大数量“资金÷价格”的算法一致）
        /// </summary>
        protected void RealtimeTrade_CalculateTotalPrice(string amt)
        {
            // The currency label starts out visible and is hidden again on each path that has no
            // numeric total.
            Trade_CurrNameVisibility = Visibility.Visible;
            double amount, price;
            if (!string.IsNullOrEmpty(amt) && double.TryParse(amt, out amount) && amount >= 0)
            {
                // Commas are removed before parsing: a price of "1,234.50" with amount 2 gives
                // "2469". A "--" price fails to parse and shows "-".
                if (RealTimeTrade_TradePrice != null && double.TryParse(RealTimeTrade_TradePrice.Replace(",", string.Empty), out price))
                {
                    // The product is formatted with the default double ToString, without rounding
                    // to the currency precision.
                    Trade_TotalPrice = (price * amount).ToString();
                    return;
                }
                Trade_CurrNameVisibility = Visibility.Collapsed;
                Trade_TotalPrice = "-";
                return;
            }
            // An empty, non-numeric or negative amount leaves the total blank.
            Trade_CurrNameVisibility = Visibility.Collapsed;
            Trade_TotalPrice = "";
        }

        /// <summary>
        /// 优惠成交金额 = 优惠价格 × 数量
        /// </summary>
        protected void RealtimeTrade_CalculateFavourableTradeAmount(string amt)
        {
            double amount, price;
            // Unlike the total price, the favourable price is parsed without removing commas, so
            // "1,234" does not parse and yields a blank amount.
            if (!string.IsNullOrEmpty(amt) && double.TryParse(amt, out amount) && amount >= 0
                && double.TryParse(RealTimeTrade_FavourableTradePrice, out price))
            {
                Trade_FavourableTradeAmount = (price * amount).ToString();
                return;
            }
            Trade_FavourableTradeAmount = "";
        }

        /// <summary>
        /// 优惠明细（HTML表格，YH_NO为0或非数字的项不显示）
        /// </summary>
        protected void RealtimeTrade_ShowFavourableAmountDetail(List<FavourableTradeAmountDetail> rg)
        {
            string tip = "";
            if (rg != null)
            {
                int yhNo;
                foreach (FavourableTradeAmountDetail f in rg)
                {
                    // Only items whose YH_NO parses to a non-zero integer become rows.
                    if (int.TryParse(f.YH_NO, out yhNo) && yhNo != 0)
                    {
                        // Each row shows the discount name in bold and the amount with the yuan
                        // unit in red.
                        tip += string.Format("<tr><td align='left'><b>{0}:  <span style='color:red'>{1}{2}</span></b></td></tr>", f.YH_NAME, f.YH_Amt, "元");
                    }
                }
            }
            // The table wrapper is added only when at least one row exists; otherwise the detail
            // becomes an empty string.
            if (!string.IsNullOrEmpty(tip))
            {
                tip = "<table>" + tip + "</table>";
            }
            Trade_FavourableAmountDetail = tip;
        }

        #endregion

        #region 下单确认、交易结果

        /// <summary>
        /// 确认窗口锁价倒计时（从Trade_LockTime秒开始，显示为"00:"+两位秒数）
        /// </summary>
        private void InitLockPriceTimer()
        {
            // Each call restarts the countdown from Trade_LockTime: 30 shows "00:30" and 5 shows
            // "00:05", since D2 pads to at least two digits.
            m_TradeConfirm_LockTimeRemain = Trade_LockTime;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // The timer and its Elapsed handler are created once and reused, so repeated calls do
            // not attach the handler again.
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                m_TradeConfirm_LockPriceTimer = new System.Timers.Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            m_TradeConfirm_LockPriceTimer.Start();
        }

        /// <summary>
        /// 锁价倒计时：到0时提示并关闭确认窗口
        /// </summary>
        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The countdown stops only when it hits exactly 0; each tick lowers it by one second.
            m_TradeConfirm_LockTimeRemain--;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            if (m_TradeConfirm_LockTimeRemain == 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the message box
                // and window work are posted to the UI dispatcher.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Trade_LockTimeTips);
                    if (m_TradeWindow != null)
                    {
                        // The view and DataContext are detached before closing, the same way the
                        // close handler and the network-error path do it.
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                }));
            }
        }

        /// <summary>
        /// 取交易结果并在交易窗口中显示结果页面
        /// </summary>
        private void TradeResult()
        {
            // The success texts exist only on the real-time response; the pending-order path
            // leaves them empty.
            string tradeFlag, errorCode, errorMsg, tipsMsg;
            string successDataUp = string.Empty;
            string successDataDown = string.Empty;
            if (TradeType)
            {
                AcctMetalRealTradeResultResponse resp = AcctMetalRequest.AcctMetalRealTradeResultRequest();
                if (resp == null)
                {
                    // A null response counts as a timeout or network failure: the user sees
                    // NetError and the window closes.
                    TradeResult_NetError("acctMetalRealTradeResultResponse");
                    return;
                }
                tradeFlag = resp.TradeFlag; errorCode = resp.ErrorCode; errorMsg = resp.ErrorMsg; tipsMsg = resp.TipsMsg;
                successDataUp = resp.SuccessDataUp;
                successDataDown = resp.SuccessDataDown;
            }
            else
            {
                AcctMetalStayTradeResultResponse resp = AcctMetalRequest.AcctMetalStayTradeResultRequest();
                if (resp == null)
                {
                    TradeResult_NetError("acctMetalStayTradeResultResponse");
                    return;
                }
                tradeFlag = resp.TradeFlag; errorCode = resp.ErrorCode; errorMsg = resp.ErrorMsg; tipsMsg = resp.TipsMsg;
            }
            string tradeKind = TradeType ? "-实时交易。" : "-挂单交易。";
            // "0" is the success flag; any other value, including null, takes the failure branch.
            if (tradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔账户贵金属交易。交易类型：" + CurrentProduct + tradeKind + "交易成功。");
                Trade_IsSuccess = true;
                Trade_ResultTipMsg = tipsMsg;
                Trade_ResultSuccessDataUp = successDataUp;
                Trade_ResultSuccessDataDown = successDataDown;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔账户贵金属交易。交易类型：" + CurrentProduct + tradeKind + "交易失败。\n[交易成功标志：" + tradeFlag +
                    "][错误码:" + (string.IsNullOrEmpty(errorCode) ? "" : errorCode) + "][错误信息：" + (string.IsNullOrEmpty(errorMsg) ? "" : errorMsg) + "]");
                Trade_IsSuccess = false;
                // When ChangeErrMsg returns nothing, the raw code and message are shown, joined by
                // <br>.
                string tipMsg = CommonHelper.ChangeErrMsg(errorCode, errorMsg);
                Trade_ResultTipMsg = string.IsNullOrEmpty(tipMsg) ? "信息代码：" + errorCode + "<br>提示信息：" + errorMsg : tipMsg;
                WriteRuntimeLog("调用方法[TradeResult]异常。交易结果返回TradeFlag不为0。");
            }
            // The result view replaces the confirm view inside the same window.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_TradeResult);
            }
        }

        /// <summary>
        /// Shared by both result requests: logs which response was null, shows NetError and closes
        /// the trade window.
        /// </summary>
        private void TradeResult_NetError(string responseName)
        {
            WriteRuntimeLog("调用方法[TradeResult]异常。" + responseName + "为null，超时或网络异常。");
            CTSMessageBox.Show(TipMessages.NetError);
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 页面确认后重新提交实时交易（参数由Trade()在TradeFlag为10时保存在resubmitParam中）
        /// </summary>
        public void resubmitRealTrade()
        {
            // All six keys are required; if any is missing, the method returns without a request
            // or a message.
            if (resubmitParam == null ||
                !resubmitParam.ContainsKey("transOrientation") || !resubmitParam.ContainsKey("transCurrType") ||
                !resubmitParam.ContainsKey("transProductID") || !resubmitParam.ContainsKey("transAmt") ||
                !resubmitParam.ContainsKey("cashSign") || !resubmitParam.ContainsKey("tradePrice"))
            {
                return;
            }
            // The saved values are passed in the same order Trade() stored them.
            AcctMetalRealTradeResponse resp = AcctMetalRequest.AcctMetalRealTradeRequest(resubmitParam["transOrientation"], resubmitParam["transCurrType"],
                resubmitParam["transProductID"], resubmitParam["transAmt"], resubmitParam["cashSign"], resubmitParam["tradePrice"], true);
            if (resp == null)
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。acctMetalRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // A failed resubmission is only written to the trade log; the user sees no message.
            if (resp.TradeFlag != "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔账户贵金属交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + resubmitParam["transProductID"] +
                    "]，交易失败。\n[交易成功标志：" + resp.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(resp.ErrorCode) ? "" : resp.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(resp.ErrorMsg) ? "" : resp.ErrorMsg) + "]");
                return;
            }
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔账户贵金属交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + resubmitParam["transProductID"] + "]，交易成功。");
            // Confirm data and lock tips are set before the window exists, so the confirm view
            // binds to the new values.
            Trade_Confirm = resp.ConfirmData;
            Trade_IsLockPrice = true;
            Trade_LockTimeTips = resp.SaleTimeTips;
            int saleTime;
            // A SaleTime that is not an integer stops the method before any window is created.
            if (!int.TryParse(resp.SaleTime, out saleTime))
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。acctMetalRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + resp.SaleTime);
                CTSMessageBox.Show(AcctMetalTipMessages.Trade_Error1);
                return;
            }
            Trade_LockTime = saleTime;

            // A new window is created on each resubmission and stored in m_TradeWindow, which the
            // timer handler and TradeResult also use.
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "实时";
            m_TradeWindow.DataContext = this;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;
            // Closing the window stops the countdown and detaches the view and DataContext, so a
            // running timer cannot later act on a closed window's content.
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
            m_TradeWindow.ContentPresenter.Content = m_AcctMetalModuleService.ShowView(ViewNames.AcctMetal_TradeConfirm);
            // The countdown starts before ShowDialog because ShowDialog blocks until the window
            // closes.
            InitLockPriceTimer();
            m_TradeWindow.ShowDialog();
        }

        #endregion

        #region 风险提示

        /// <summary>
        /// 账户贵金属风险提示（先刷新GlobalValues.RiskStatus）。
        /// "1"：风险状态为"1"（未响应）时提示交易规则，记录已响应；
        /// "2"：风险状态为"2"或"3"（测评过期或不满足）时提示重新测评，确定则打开风险测评页面。
        /// 显示了提示返回true（调用方随即中止操作），否则返回false
        /// </summary>
        public bool showRiskTips(string status)
        {
            // The status is refreshed from the server; a null or empty result keeps the previous
            // GlobalValues.RiskStatus.
            AcctMetalRiskStatusResultResponse tipFlag = CommonRequest.queryTipFlagRequest();
            if (tipFlag != null && !string.IsNullOrEmpty(tipFlag.result))
            {
                GlobalValues.RiskStatus = tipFlag.result;
            }
            // status picks which check runs; any value other than "1" or "2" falls through to
            // false.
            if (status == "1" && GlobalValues.RiskStatus == "1")
            {
                ShowRiskTips_LeaveSmallWindow();
                CTSMessageBox.ShowWithoutTitle("尊敬的客户：" + Environment.NewLine + "       请您在交易前仔细阅读账户贵金属产品介绍和交易规则，充分了解交易风险。如您继续进行相关操作，将视为您已知晓并接受相关交易规则。", "我知道了", "", false, false);
                // The acknowledgement request is sent only after the user dismisses the prompt.
                CommonRequest.updateTipFlagRequest();
                return true;
            }
            if (status == "2" && (GlobalValues.RiskStatus == "2" || GlobalValues.RiskStatus == "3"))
            {
                ShowRiskTips_LeaveSmallWindow();
                // Open CTS windows are told to close before the modal prompt appears.
                CommonViewModel.CloseCTSWindowsBroadcast();
                CTSMessageBoxResult ret = CTSMessageBox.ShowWithoutTitle("尊敬的客户：" + Environment.NewLine + "       由于您的风险测评已过期或测评结果不满足产品交易要求，无法进行开仓交易，但仍可进行平仓交易。您可以点击下方确定按钮重新进行风险测评。", "确定", "取消", true, true);
                // The risk test page opens only when the user picks OK and a page address is
                // configured.
                if (ret == CTSMessageBoxResult.OK && !string.IsNullOrEmpty(AcctMetalValues.RiskTestPage))
                {
                    m_TransShellModuleService.OpenWebBrowser(AcctMetalValues.RiskTestPage);
                }
                // The method returns true whether the user picked OK or cancelled.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 小窗口模式下先通知各窗口退出小窗口，并把主窗口前置
        /// </summary>
        private void ShowRiskTips_LeaveSmallWindow()
        {
            // This runs only in small-window mode, and the flag is cleared afterwards so later
            // calls skip it.
            if (isSmallWindowMode)
            {
                CommonViewModel.TransCloseSmallWindowBroadcast();
                Window main = m_TransShellModuleService.GetMainWindow();
                m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                if (main != null)
                {
                    // The main window's Win32 handle, obtained through WindowInteropHelper, is
                    // passed to HandleRunningInstance.
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(main).Handle);
                }
                isSmallWindowMode = false;
            }
        }

        #endregion
    }
}
