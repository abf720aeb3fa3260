/*
 * Drives the account foreign-exchange screen: it loads trading parameters, keeps a quote list
 * refreshed on a timer, and checks and submits immediate and pending orders. It also queries
 * positions, pending orders and balances, and opens modal windows for confirmations and
 * cancellations. InitViewModel runs first; it fills the product list that quote filtering, order
 * rules and position lookups all read through Trade_SelectedProduct and
 * AcctFXValues.AcctFXTradeProducts. An order runs from Trade through the amount and price checks
 * and the risk prompts to RealTimeTrade or StayTrade, and then to a confirmation window that
 * shares this view model as its DataContext. Server replies are treated as failed when null, and
 * as successful only when TradeFlag is "0"; the position and pending-order queries also accept
 * "8".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    /// <summary>
    /// 账户外汇视图模型：初始化、行情、下单、撤单、持仓和账户
    /// </summary>
    public partial class AcctFXViewModel : ViewModelBase
    {
        #region 初始化

        /// <summary>
        /// 初始化：取交易参数，成功后加载行情和交易产品（需先打开页面时只记下页面）
        /// </summary>
        protected void InitViewModel()
        {
            // Both services are looked up by name in ModuleManager.ModuleDic, so the two modules
            // must already be registered before this runs.
            m_AcctFXModuleService = ModuleManager.ModuleDic[ModuleName.ACCTFX.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // Reset before InitAcctFXInfo so that a true value left from an earlier run cannot
            // suppress loading. Quotes and products load only when it is still false after a
            // successful init.
            IsShowBrowser = false;
            if (InitAcctFXInfo())
            {
                IsInitSuccess = true;
                if (!IsShowBrowser)
                {
                    InitQuoteData();
                    InitTradeData();
                    // 页面中的撤单、“我已知晓”按钮通过事件中心请风险提示，只绑定一次
                    if (!AcctFXValues.isBindEvent)
                    {
                        // The guard is AcctFXValues.isBindEvent rather than a field of this
                        // instance. Once one instance has subscribed, later instances add no
                        // handlers, and the subscribed instance answers these events.
                        CommonViewModel.AcctFXTrustDelEvent += new CommonViewModel.AcctFXTrustDelHandle(CommonViewModel_AcctFXTrustDelEvent);
                        CommonViewModel.AcctFXClickIKhowEvent += new CommonViewModel.AcctFXClickIKhowHandle(CommonViewModel_AcctFXClickIKhowEvent);
                        AcctFXValues.isBindEvent = true;
                    }
                }
            }
            else
            {
                IsInitSuccess = false;
            }
        }

        /// <summary>
        /// Returns showRiskTips' result to the event raiser; Trade treats true from the same call
        /// as "stop here".
        /// </summary>
        private bool CommonViewModel_AcctFXTrustDelEvent()
        {
            return showRiskTips("1");
        }

        private bool CommonViewModel_AcctFXClickIKhowEvent()
        {
            return showRiskTips("2");
        }

        /// <summary>
        /// 交易产品：选中默认产品（defaultFlag为"1"的第一个，没有则第一个）
        /// </summary>
        private void InitTradeData()
        {
            // The list is shared with AcctFXValues, so changes to defaultFlag made in
            // SetDefaultProduct are seen by every reader of AcctFXValues.AcctFXTradeProducts.
            TradeProducts = AcctFXValues.AcctFXTradeProducts;
            if (TradeProducts != null && TradeProducts.Count > 0)
            {
                // Falls back to index 0 when no product carries defaultFlag "1". Example: flags
                // "0","1","1" stop the loop at index 1, so the second product is selected.
                DefaultProductPosition = 0;
                for (int i = 0; i < TradeProducts.Count; i++)
                {
                    if (TradeProducts[i].defaultFlag == "1")
                    {
                        DefaultProductPosition = i;
                        break;
                    }
                }
                Trade_SelectedProduct = TradeProducts[DefaultProductPosition];
            }
        }

        #endregion

        #region 行情

        /// <summary>
        /// 取行情：只保留交易产品的报价并补上产品信息；首次按图块顺序建立列表，之后只更新价格
        /// </summary>
        private void GetQuoteData()
        {
            // Two sources: the quote-server path passes the registered product list and 0 for the
            // buy/send product or 1 otherwise, while the plain request takes no arguments.
            AcctFXQuoteResponse response;
            if (GlobalValues.TransQuoteDataGetType)
            {
                response = AcctFXRequest.AcctFXQuoteRequestFromQuotas(m_RegProductList, CurrentProduct == Products.AcctFXBuySend ? 0 : 1);
            }
            else
            {
                response = AcctFXRequest.AcctFXQuoteRequest();
            }
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。acctFXQuoteResponse为null，超时或网络异常。");
                return;
            }
            // A non-"0" TradeFlag or an empty collection leaves the displayed quotes unchanged,
            // with nothing logged.
            if (response.TradeFlag != "0" || response.ProductIcoll == null)
            {
                return;
            }

            List<Quote> quoteList = new List<Quote>();
            foreach (Quote quote in response.ProductIcoll)
            {
                // Quotes for products absent from the trading product list are dropped, so only
                // tradeable products ever reach Quotes.
                AcctFXTradeProduct product = GetAcctFXProductFromID(quote.proID);
                if (product == null)
                {
                    continue;
                }
                quote.proName = product.productName;
                quote.TradeTime = product.TradeTime;
                quote.SettleCurrType = product.tradeCurr;
                // Tip strings are built from the immediate-trade minimum and step, whatever trade
                // type is currently chosen.
                quote.InputAmtTipMsg_Buy = "最低金额：" + product.minAmt_imme_buy + "，最小递增：" + product.step_imme_buy;
                quote.InputAmtTipMsg_Sell = "最低金额：" + product.minAmt_imme_sell + "，最小递增：" + product.step_imme_sell;
                quote.CurrentProduct = CurrentProduct;
                quote.IsSmallCall = isSmallWindowMode;
                int proPre;
                // Trade_ProPre is set only when prosswr parses as an integer; otherwise the quote
                // keeps its existing value.
                if (int.TryParse(product.prosswr, out proPre))
                {
                    quote.Trade_ProPre = proPre;
                }
                quoteList.Add(quote);
            }

            // The first non-empty response fixes the list's membership and order. Later responses
            // only copy price fields onto matching entries and never add or remove items, so a
            // product first quoted later does not appear.
            if (Quotes.Count == 0)
            {
                foreach (Quote quote in OrderByPicPricePosition(quoteList, PicPricePosition))
                {
                    Quotes.Add(quote);
                }
            }
            else
            {
                foreach (Quote quote in quoteList)
                {
                    // Matching is by proID. Names, trade times and tip texts are not refreshed on
                    // updates, only the seven rate and sign fields.
                    Quote shown = GetAcctFXQuoteByID(quote.proID);
                    if (shown != null)
                    {
                        shown.riseSign = quote.riseSign;
                        shown.currType = quote.currType;
                        shown.buyRate = quote.buyRate;
                        shown.sellRate = quote.sellRate;
                        shown.middPrice = quote.middPrice;
                        shown.highPrice = quote.highPrice;
                        shown.lowPrice = quote.lowPrice;
                    }
                }
            }

            // 交易产品的价格在首次取到行情前为"-"或"--"
            if (Trade_SelectedProduct != null && (string.IsNullOrEmpty(RealTimeTrade_TradePrice) || RealTimeTrade_TradePrice == "-" || RealTimeTrade_TradePrice == "--"))
            {
                // Filled once from the quotes when the price is still empty or a dash placeholder,
                // so a later refresh does not overwrite a price already shown.
                RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
            }
        }

        /// <summary>
        /// 按保存的图块顺序排列报价（"id|1###id"，|后不为"0"表示锁定），其余报价按原顺序排在后面
        /// </summary>
        private static List<Quote> OrderByPicPricePosition(List<Quote> quotes, string picPricePosition)
        {
            // Example: "B|1###A|0" applied to quotes A,B,C gives B (locked), A (unlocked), C.
            // Unknown ids and repeated ids are skipped, and an entry with no '|' leaves IsLock as
            // it was.
            List<Quote> ordered = new List<Quote>();
            if (!string.IsNullOrEmpty(picPricePosition))
            {
                // Regex.Split is used because the separator is the three-character "###"; it
                // contains no regex metacharacters, so it matches literally.
                foreach (string position in Regex.Split(picPricePosition, "###"))
                {
                    string[] items = position.Split('|');
                    Quote quote = quotes.FirstOrDefault(q => q.proID == items[0]);
                    if (quote != null && !ordered.Contains(quote))
                    {
                        if (items.Length > 1)
                        {
                            quote.IsLock = items[1] != "0";
                        }
                        ordered.Add(quote);
                    }
                }
            }
            // Quotes not named in the saved layout keep their response order and go after the
            // ordered ones.
            foreach (Quote quote in quotes)
            {
                if (!ordered.Contains(quote))
                {
                    ordered.Add(quote);
                }
            }
            return ordered;
        }

        /// <summary>
        /// 行情定时刷新（行情端订阅按毫秒，http方式按秒）
        /// </summary>
        private void InitQuoteTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so GetQuoteData runs off
            // the UI thread on each tick.
            m_QuoteTimer = new Timer();
            if (GlobalValues.TransQuoteDataGetType)
            {
                // Interval is in milliseconds. The quote-server value is used as given, while
                // QuoteRefreshTime is in seconds, so 3 becomes 3000.
                m_QuoteTimer.Interval = AcctFXValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                m_QuoteTimer.Interval = AcctFXValues.QuoteRefreshTime * 1000;
            }
            // The timer is started with no stop shown here; it ticks until something else stops or
            // disposes m_QuoteTimer.
            m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetQuoteData();
        }

        /// <summary>
        /// 报价列表选中报价时设为交易产品
        /// </summary>
        private void SetTradeInfo(Quote quote)
        {
            AcctFXTradeProduct product = null;
            if (TradeProducts != null)
            {
                // Looks up the product in TradeProducts, the list bound to the screen, not in
                // AcctFXValues; a quote with no matching product leaves the current selection
                // unchanged.
                product = TradeProducts.FirstOrDefault(p => p.productID == quote.proID);
            }
            if (product == null)
            {
                WriteRuntimeLog("行情列表选中的交易品种在账户外汇产品列表中没有找到。productID=" + quote.proID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }
            Trade_SelectedProduct = product;
        }

        /// <summary>
        /// 根据产品ID获取账户外汇产品
        /// </summary>
        public AcctFXTradeProduct GetAcctFXProductFromID(string productID)
        {
            // Linear scan returning the first productID match, or null when the shared list is
            // null or has no match.
            if (AcctFXValues.AcctFXTradeProducts != null)
            {
                foreach (AcctFXTradeProduct item in AcctFXValues.AcctFXTradeProducts)
                {
                    if (item.productID == productID)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据产品ID获取账户外汇报价
        /// </summary>
        public Quote GetAcctFXQuoteByID(string productID)
        {
            // Searches only the displayed Quotes, so it returns null for any product the first
            // quote load filtered out or never received.
            foreach (Quote item in Quotes)
            {
                if (item.proID == productID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 当前时间是否在交易时间段内（"09:00-11:30|13:30-15:00"，24点及以后按23:59:59；服务器日期不是交易日期时不限制）。
        /// 检查的是当前交易产品的交易时间时，据此显示或隐藏下单区（特殊时段产品总是显示）
        /// </summary>
        public bool CheckTradeTime(string tradeTime)
        {
            // The window check and the visibility update are separate: the return value is the raw
            // result, while the visibility also allows special-time products.
            bool enable = IsInTradeTime(tradeTime);
            // Tested by string equality of the time text, so any product whose TradeTime text
            // equals the selected product's also updates Trade_IsTradeShow.
            if (Trade_SelectedProduct != null && tradeTime == Trade_SelectedProduct.TradeTime)
            {
                int spcTimeFlag;
                // An unparseable spc_time_flag leaves 0, which counts as not a special-time
                // product.
                int.TryParse(Trade_SelectedProduct.spc_time_flag, out spcTimeFlag);
                Trade_IsTradeShow = enable || spcTimeFlag == 1 ? Visibility.Visible : Visibility.Collapsed;
            }
            return enable;
        }

        private bool IsInTradeTime(string tradeTime)
        {
            if (string.IsNullOrEmpty(tradeTime))
            {
                return false;
            }
            // The dates are compared with no time part. When the server date differs from
            // AcctFXValues.TradeDate, every time string, including a malformed one, counts as in
            // trade time.
            if (!GlobalValues.ServerTime.Date.Equals(AcctFXValues.TradeDate))
            {
                return true;
            }
            foreach (string time in tradeTime.Split('|'))
            {
                // Each "|" segment must split into exactly one begin and one end; malformed
                // segments are logged and skipped rather than failing the whole check.
                string[] t = time.Split('-');
                if (t.Length != 2)
                {
                    WriteRuntimeLog("判断产品交易时间异常，返回的参数个数错误。时间段为:" + time + ",参数个数为：" + t.Length);
                    continue;
                }
                string tBegin = t[0];
                string tEnd = t[1];
                int bHours, eHours;
                if (tBegin.IndexOf(':') == -1 || !int.TryParse(tBegin.Substring(0, tBegin.IndexOf(':')), out bHours))
                {
                    WriteRuntimeLog("判断产品交易时间异常，返回的开始时间格式错误。Begin：" + tBegin);
                    continue;
                }
                if (tEnd.IndexOf(':') == -1 || !int.TryParse(tEnd.Substring(0, tEnd.IndexOf(':')), out eHours))
                {
                    WriteRuntimeLog("判断产品交易时间异常，返回的结束时间格式错误。End：" + tEnd);
                    continue;
                }
                // Only the hour before ':' is tested. "24:00" or later becomes 23:59:59, so
                // "13:30-24:00" covers the rest of the trade date.
                if (bHours >= 24)
                {
                    tBegin = "23:59:59";
                }
                if (eHours >= 24)
                {
                    tEnd = "23:59:59";
                }
                DateTime beginTime, endTime;
                // Both ends are anchored to TradeDate, so a segment never crosses midnight.
                // Example: at 14:00 on the trade date, "09:00-11:30|13:30-15:00" fails the first
                // segment and returns true on the second.
                if (!DateTime.TryParse(AcctFXValues.TradeDate.ToString("yyyy-MM-dd") + " " + tBegin, out beginTime)
                    || !DateTime.TryParse(AcctFXValues.TradeDate.ToString("yyyy-MM-dd") + " " + tEnd, out endTime))
                {
                    WriteRuntimeLog("判断产品交易时间异常，返回的开始或结束时间格式错误。Begin：" + tBegin + "，End：" + tEnd);
                    continue;
                }
                // Bounds are inclusive at both ends; if no segment matches, the result is false.
                if (GlobalValues.ServerTime >= beginTime && GlobalValues.ServerTime <= endTime)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 下单

        /// <summary>
        /// 产品、方向或交易方式改变后，取该产品的金额与价格小数位、最低金额和递增金额
        /// </summary>
        private void Trade_SetProductRule()
        {
            AcctFXTradeProduct product = Trade_SelectedProduct;
            if (product == null)
            {
                return;
            }
            int pre;
            // An unparseable prosswr or sswr leaves the previous precision in place rather than
            // resetting it.
            if (int.TryParse(product.prosswr, out pre))
            {
                Trade_ProPre = pre;
            }
            if (int.TryParse(product.sswr, out pre))
            {
                Trade_CurrPre = pre;
            }
            // TradeType true selects the immediate-trade limits and false the pending (entrust)
            // limits; Trade_Orientation true selects the buy side.
            if (TradeType)
            {
                Trade_MinAmt = Trade_Orientation ? product.minAmt_imme_buy : product.minAmt_imme_sell;
                Trade_Step = Trade_Orientation ? product.step_imme_buy : product.step_imme_sell;
            }
            else
            {
                Trade_MinAmt = Trade_Orientation ? product.minAmt_entrust_buy : product.minAmt_entrust_sell;
                Trade_Step = Trade_Orientation ? product.step_entrust_buy : product.step_entrust_sell;
            }
        }

        /// <summary>
        /// 检查交易金额：必填、数字、大于0、不超过10^11、小数位不超过金额小数位
        /// </summary>
        /// <param name="amt">检查通过的金额</param>
        /// <param name="showMsg">不通过时是否清空金额、定位并提示</param>
        public bool Trade_CheckAmount(out double amt, bool showMsg)
        {
            // amt is zeroed first, so callers see 0 on every failure path except a parsed value
            // that fails a later range check, where amt keeps the parsed number.
            amt = 0;
            string temp = Trade_TransAmt;
            string msg = null;
            if (string.IsNullOrEmpty(temp))
            {
                msg = AcctFXTipMessages.Trade_CheckError1;
            }
            else if (!double.TryParse(temp, out amt))
            {
                msg = AcctFXTipMessages.Trade_CheckError2;
            }
            else if (amt == 0)
            {
                msg = AcctFXTipMessages.Trade_CheckError1;
            }
            else if (amt < 0)
            {
                msg = AcctFXTipMessages.Trade_CheckError3;
            }
            else if (amt > Math.Pow(10, 11))
            {
                msg = AcctFXTipMessages.Trade_CheckError7;
            }
            else if (TradeHelper.CheckDecimal(amt) > Trade_ProPre)
            {
                msg = AcctFXTipMessages.Trade_CheckError4 + Trade_ProPre + "位！";
            }
            if (msg == null)
            {
                return true;
            }
            // Clearing the input and moving focus happen only when showMsg is true, so silent
            // callers can test an amount without changing the screen.
            if (showMsg)
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                CTSMessageBox.Show(msg);
            }
            return false;
        }

        /// <summary>
        /// 检查交易金额不低于最低金额、符合递增金额、不超过已显示的最多可交易金额（实时与挂单提示不同）
        /// </summary>
        private bool Trade_CheckAmountRange(double transAmt)
        {
            string msg = null;
            double minAmt, step, maxAmt;
            // Each limit is skipped when its text does not parse, so a missing minimum, step or
            // maximum never blocks an order.
            bool hasMin = double.TryParse(Trade_MinAmt, out minAmt);
            if (hasMin && transAmt < minAmt)
            {
                msg = TradeType ? AcctFXTipMessages.Trade_CheckError5 : AcctFXTipMessages.Trade_CheckError23;
            }
            else if (double.TryParse(Trade_Step, out step) && step > 0
                && ((decimal)transAmt - (decimal)(hasMin ? minAmt : 0)) % (decimal)step != 0)
            {
                msg = TradeType ? AcctFXTipMessages.Trade_CheckError6 : AcctFXTipMessages.Trade_CheckError24;
            }
            else if (Trade_MaxTradeAmtVisibility == Visibility.Collapsed && Trade_MaxTradeAmt != null
                && double.TryParse(Trade_MaxTradeAmt.Replace(",", string.Empty), out maxAmt) && transAmt > maxAmt)
            {
                msg = TradeType ? AcctFXTipMessages.Trade_CheckError8 : AcctFXTipMessages.Trade_CheckError25;
            }
            if (msg == null)
            {
                return true;
            }
            // Unlike Trade_CheckAmount, this always clears the amount and shows the message on
            // failure.
            Trade_TransAmt = "";
            Trade_TransAmtFocus = true;
            CTSMessageBox.Show(msg);
            return false;
        }

        /// <summary>
        /// 检查挂单价格：必填、不超过8位、数字、大于0、小数位不超过价格小数位；
        /// 买入时获利价须低于、止损价须高于现价，卖出时相反
        /// </summary>
        private bool StayTrade_CheckPrice(bool isProfit, out double price)
        {
            price = 0;
            // isProfit chooses between the profit (HL) and stop-loss (ZS) fields, their error
            // texts and the field that gets cleared and focused.
            string text = isProfit ? Trade_StayTransPrice_HL : Trade_StayTransPrice_ZS;
            string msg = null;
            if (string.IsNullOrEmpty(text))
            {
                msg = isProfit ? AcctFXTipMessages.Trade_CheckError10 : AcctFXTipMessages.Trade_CheckError14;
            }
            else if (text.Length > 8)
            {
                msg = AcctFXTipMessages.Trade_CheckError20;
            }
            else if (!double.TryParse(text, out price))
            {
                msg = isProfit ? AcctFXTipMessages.Trade_CheckError11 : AcctFXTipMessages.Trade_CheckError15;
            }
            else if (price == 0)
            {
                msg = isProfit ? AcctFXTipMessages.Trade_CheckError10 : AcctFXTipMessages.Trade_CheckError14;
            }
            else if (price < 0)
            {
                msg = isProfit ? AcctFXTipMessages.Trade_CheckError12 : AcctFXTipMessages.Trade_CheckError16;
            }
            else if (TradeHelper.CheckDecimal(price) > Trade_CurrPre)
            {
                msg = (isProfit ? AcctFXTipMessages.Trade_CheckError13 : AcctFXTipMessages.Trade_CheckError17) + Trade_CurrPre + "位！";
            }
            else
            {
                string currentText = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                double current;
                // The current-price comparison is skipped when the displayed price does not parse,
                // for example while it is still a dash.
                if (double.TryParse(currentText.Replace(",", string.Empty), out current))
                {
                    // mustBeLess is true for buy+profit and for sell+stop-loss. For a buy at 6.85,
                    // a profit price of 6.80 passes and 6.90 is rejected; a stop-loss price must
                    // then be above 6.85.
                    bool mustBeLess = isProfit == Trade_Orientation;
                    if (mustBeLess && price >= current)
                    {
                        msg = AcctFXTipMessages.Trade_CheckError21 + currentText;
                    }
                    else if (!mustBeLess && price <= current)
                    {
                        msg = AcctFXTipMessages.Trade_CheckError22 + currentText;
                    }
                }
            }
            if (msg == null)
            {
                return true;
            }
            if (isProfit)
            {
                Trade_StayTransPrice_HL = "";
                StayTrade_StayTransPriceHLFocus = true;
            }
            else
            {
                Trade_StayTransPrice_ZS = "";
                StayTrade_StayTransPriceZSFocus = true;
            }
            CTSMessageBox.Show(msg);
            return false;
        }

        /// <summary>
        /// 下单：检查输入和风险状态后提交实时交易（黑名单客户先输入验证码）或挂单交易，成功后打开确认窗口
        /// </summary>
        public void Trade()
        {
            // In simulation-game mode, a failed capital check stops the order before any input is
            // read.
            if (GlobalValues.IsSimulationGame && !CheckSimulationGameCapital())
            {
                return;
            }
            AcctFXTradeProduct tradeProduct = Trade_SelectedProduct;
            if (tradeProduct == null)
            {
                CTSMessageBox.Show(AcctFXTipMessages.Trade_Error1);
                return;
            }

            double transAmt;
            // Short-circuit order matters: the range check receives transAmt only after
            // Trade_CheckAmount has parsed and bounded it.
            if (!Trade_CheckAmount(out transAmt, true) || !Trade_CheckAmountRange(transAmt))
            {
                return;
            }

            double profitPrice = 0;
            double stoplossPrice = 0;
            if (!TradeType)
            {
                // Stay type "1" needs only a profit price, "2" only a stop-loss price and "3"
                // both; any other id sends neither, and both stay 0.
                string stayTypeID = StayTrade_SelectedStayType == null ? string.Empty : StayTrade_SelectedStayType.StayTypeID;
                if ((stayTypeID == "1" || stayTypeID == "3") && !StayTrade_CheckPrice(true, out profitPrice))
                {
                    return;
                }
                if ((stayTypeID == "2" || stayTypeID == "3") && !StayTrade_CheckPrice(false, out stoplossPrice))
                {
                    return;
                }
                if (StayTrade_SMSConfirm)
                {
                    if (string.IsNullOrEmpty(StayTrade_MobileNo))
                    {
                        StayTrade_MobileNoFocus = true;
                        CTSMessageBox.Show(AcctFXTipMessages.Trade_CheckError18);
                        return;
                    }
                    // 与保存的手机号（可能是掩码）相同时不再检查格式
                    if (!StayTrade_MobileNo.Equals(AcctFXValues.mobileNum) && !new Regex(@"^(\d{11})$").IsMatch(StayTrade_MobileNo))
                    {
                        StayTrade_MobileNoFocus = true;
                        CTSMessageBox.Show(AcctFXTipMessages.Trade_CheckError19);
                        return;
                    }
                }
            }

            // 风险状态不为正常时先提示新规则；开仓（开户购汇买入、双向卖出）再提示风险测评
            if (!GlobalValues.AcctFXRiskStatus.Equals("0"))
            {
                if (showRiskTips("1"))
                {
                    return;
                }
                // Opening means buying on the buy/send product and selling on the other product;
                // only opening trades get the second prompt.
                bool isOpen = CurrentProduct == Products.AcctFXBuySend ? Trade_Orientation : !Trade_Orientation;
                if (isOpen && showRiskTips("2"))
                {
                    return;
                }
            }

            string orientation = Trade_Orientation ? "1" : "-1";
            // The amount is sent as an integer scaled by Trade_ProPre. Example: 1234.5 with
            // precision 2 is sent as "123450". Math.Round uses the default to-even rounding.
            string amount = Math.Round(transAmt * Math.Pow(10, Trade_ProPre)).ToString();
            if (TradeType)
            {
                RealTimeTrade(tradeProduct, orientation, amount);
            }
            else
            {
                StayTrade(tradeProduct, orientation, amount, profitPrice, stoplossPrice);
            }
        }

        /// <summary>
        /// 实时交易：价格按百分之一取整上送；TradeFlag "0"打开锁价确认窗口，"10"打开页面确认后重新提交
        /// </summary>
        private void RealTimeTrade(AcctFXTradeProduct tradeProduct, string orientation, string amount)
        {
            string tradePrice = "0";
            double price;
            // The price is sent in hundredths and truncated by the int cast, so 6.8567 becomes
            // "685". An unparseable price sends "0".
            if (double.TryParse(RealtimeTrade_GetTradePrice(tradeProduct).Replace(",", string.Empty), out price))
            {
                tradePrice = ((int)(price * 100)).ToString();
            }

            string verifyCode = string.Empty;
            // Only blacklisted customers see the verification window, and the order goes on only
            // if Trade_VerifyInputOK is true once ShowDialog returns.
            if (AcctFXValues.isAcctFxBlacklist == "1")
            {
                m_TradeWindow = new CTSEjectWindow();
                m_TradeWindow.Title = "实时";
                m_TradeWindow.DataContext = this;
                m_TradeWindow.IsShowCloseButton = Visibility.Visible;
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
                // Cleared before the dialog opens so that a value left from an earlier order
                // cannot let this one through.
                Trade_VerifyInputOK = false;
                m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_VerifyInput);
                m_TradeWindow.ShowDialog();
                if (!Trade_VerifyInputOK)
                {
                    return;
                }
                // When ctrVCode is null, verifyCode stays empty and the request is still sent.
                if (ctrVCode != null)
                {
                    ctrVCode.updateSeed(m_RandomId);
                    ctrVCode.commitKeyPart(ctrVCode.GetOcx());
                    verifyCode = ctrVCode.getInfo();
                }
            }

            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID
                + "][交易方向：" + orientation + "][交易金额：" + amount + "]");
            AcctFXRealTradeResponse response = AcctFXRequest.AcctFXRealTradeRequest(orientation, tradeProduct.investCurrType, tradeProduct.productID,
                amount, tradeProduct.currunit, verifyCode, m_RandomId, tradePrice);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[Trade]异常。acctFXRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                // The confirmation data and lock settings are set before ShowTradeConfirmWindow
                // reads Trade_IsLockPrice to decide on the countdown.
                Trade_Confirm = response.ConfirmData;
                Trade_IsLockPrice = true;
                Trade_LockTimeTips = response.SaleTimeTips;
                int lockTime;
                // A SaleTime that is not an integer aborts after success has already been logged,
                // and no confirmation window opens.
                if (!int.TryParse(response.SaleTime, out lockTime))
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctFXRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + response.SaleTime);
                    CTSMessageBox.Show(AcctFXTipMessages.Trade_Error1);
                    return;
                }
                Trade_LockTime = lockTime;
                ShowTradeConfirmWindow("实时");
            }
            else if (response.TradeFlag == "10")
            {
                // 需先在页面中确认（如风险揭示），确认后由模块服务调用 resubmitRealTrade
                resubmitParam = new Dictionary<string, string>();
                resubmitParam.Add("transOrientation", orientation);
                resubmitParam.Add("transCurrType", tradeProduct.investCurrType);
                resubmitParam.Add("transProductID", tradeProduct.productID);
                resubmitParam.Add("transAmt", amount);
                resubmitParam.Add("transCurrUnit", tradeProduct.currunit);
                resubmitParam.Add("verifyCode", verifyCode);
                resubmitParam.Add("randomId", m_RandomId);
                resubmitParam.Add("tradePrice", tradePrice);
                OpenBrowseUrl = response.ActionPage;
                m_TransShellModuleService.ShowWebBrowserWindow(OpenBrowseUrl, ModuleName.ACCTFX.ToString());
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-实时交易。[产品ID：" + tradeProduct.productID + "]，交易失败。"
                    + "\n[交易成功标志：" + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
            }
        }

        /// <summary>
        /// 挂单交易：挂单价格按价格小数位取整上送，成功后打开确认窗口
        /// </summary>
        private void StayTrade(AcctFXTradeProduct tradeProduct, string orientation, string amount, double profitPrice, double stoplossPrice)
        {
            // Pending prices are scaled by Trade_CurrPre, so 6.85 at precision 4 is sent as
            // "68500". An unused price of 0 is sent as empty text.
            string profit = profitPrice == 0 ? string.Empty : Math.Round(profitPrice * Math.Pow(10, Trade_CurrPre)).ToString();
            string stoploss = stoplossPrice == 0 ? string.Empty : Math.Round(stoplossPrice * Math.Pow(10, Trade_CurrPre)).ToString();
            string isSMSConfirm = StayTrade_SMSConfirm ? "1" : "0";
            string mobileNo = string.Empty;
            if (StayTrade_SMSConfirm)
            {
                // 界面显示掩码时上送上次输入的完整号码
                mobileNo = !string.IsNullOrEmpty(RealStayTrade_MobileNo) && StayTrade_MobileNo == AcctFXValues.mobileNum ? RealStayTrade_MobileNo : StayTrade_MobileNo;
            }
            string stayTypeID = StayTrade_SelectedStayType == null ? string.Empty : StayTrade_SelectedStayType.StayTypeID;
            string stayTimeID = StayTrade_SelectedStayTime == null ? string.Empty : StayTrade_SelectedStayTime.StayTimeID;

            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID
                + "][交易方向：" + orientation + "][挂单类型：" + stayTypeID + "][有效期：" + stayTimeID + "][交易金额：" + amount
                + "][获利价格：" + profit + "][止损价格：" + stoploss + "][发送短信：" + isSMSConfirm + "]");
            AcctFXStayTradeResponse response = AcctFXRequest.AcctFXStayTradeRequest(orientation, tradeProduct.investCurrType, stayTypeID, tradeProduct.productID,
                stayTimeID, isSMSConfirm, mobileNo, profit, stoploss, amount, tradeProduct.currunit);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[Trade]异常。acctFXStayTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易成功。");
                Trade_Confirm = response.ConfirmData;
                // Set to false so the confirmation window starts no lock-price countdown for a
                // pending order.
                Trade_IsLockPrice = false;
                // 报价图块据此关闭它打开的挂单输入窗口
                StayTrade_IsConfirmClick = true;
                ShowTradeConfirmWindow("挂单");
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔外汇交易。交易类型：" + CurrentProduct + "-挂单交易。[产品ID：" + tradeProduct.productID + "]，交易失败。"
                    + "\n[交易成功标志：" + response.TradeFlag + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
            }
        }

        /// <summary>
        /// 打开下单确认窗口；锁价时开始倒计时，窗口关闭时停止
        /// </summary>
        private void ShowTradeConfirmWindow(string title)
        {
            // A new window replaces m_TradeWindow on each call, and the close handler clears the
            // content and DataContext to release this view model.
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = title;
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
            m_TradeWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_TradeConfirm);
            if (Trade_IsLockPrice)
            {
                // The timer is started before ShowDialog because ShowDialog blocks until the
                // window closes; the close handler stops it.
                InitLockPriceTimer();
            }
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 设为默认产品：服务器确认后本地只保留当前产品为默认
        /// </summary>
        public bool SetDefaultProduct()
        {
            if (Trade_SelectedProduct == null)
            {
                return false;
            }
            AcctFXSetDefaultTradeResultResponse response = AcctFXRequest.AcctFXSetDefaultTradeResultRequest(Trade_SelectedProduct.productID);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。acctFXSetDefaultTradeResultResponse为null，超时或网络异常。");
                return false;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。acctFXSetDefaultTradeResultResponse返回TradeFlag不为0。");
                return false;
            }
            // Runs only after the server accepts, so a failed request leaves local flags
            // untouched. It clears every "1" flag, then marks only the selected product, leaving
            // exactly one default.
            for (int i = 0; i < TradeProducts.Count; i++)
            {
                if (TradeProducts[i].defaultFlag == "1")
                {
                    TradeProducts[i].defaultFlag = "0";
                }
                if (TradeProducts[i].productID == Trade_SelectedProduct.productID)
                {
                    DefaultProductPosition = i;
                }
            }
            Trade_SelectedProduct.defaultFlag = "1";
            IsDefaultProduct = true;
            return true;
        }

        /// <summary>
        /// 查询交易限额，返回已用比例
        /// </summary>
        public string OnQueryLimit()
        {
            // The "0" argument and the returned percentage text are passed through as given;
            // failure returns an empty string.
            AcctFXQueryLimitResponse response = AcctFXRequest.AcctFXQueryLimitRequest("0");
            if (response == null)
            {
                WriteRuntimeLog("调用方法[OnQueryLimit]异常。acctFXQueryLimitResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return string.Empty;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[OnQueryLimit]异常。acctFXQueryLimitResponse返回TradeFlag不为0。");
                return string.Empty;
            }
            return response.percentageUsed;
        }

        #endregion

        #region 持仓与挂单查询

        /// <summary>
        /// 查询持仓：返回 [表, 列头, 列索引]，并记入 Account_Pro（失败时为空列表）
        /// </summary>
        public List<object> GetProData(bool isShowMessage)
        {
            // On success the list holds exactly three items in order: DataTable, header list,
            // column-index object. On any failure it stays empty, which GetProAmt reads as a
            // failed query.
            List<object> list = new List<object>();
            AcctFXProResponse response = AcctFXRequest.AcctFXProRequest(isShowMessage);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。acctFXProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (response.TradeFlag == "0" || response.TradeFlag == "8")
            {
                List<CustomDataHeader> headers;
                DataTable dt = BuildDataTable(response.ProductIcoll == null ? null : response.ProductIcoll.Select(p => p.Data), out headers);
                list.Add(dt);
                list.Add(headers);
                list.Add(response.ProductIcollEx);
            }
            // Account_Pro gets a copy of the list, so later changes to the returned list do not
            // affect the cached one.
            Account_Pro = new List<object>(list);
            return list;
        }

        /// <summary>
        /// 查询挂单：返回 [表, 列头, 列索引]，有下页时显示“更多”
        /// </summary>
        public List<object> GetResProData()
        {
            List<object> list = new List<object>();
            // Reset at the start so the "more" link is hidden unless this response sets MoreFlag
            // to "1".
            ResPro_MoreFlag = Visibility.Collapsed;
            AcctFXResProResponse response = AcctFXRequest.AcctFXResProRequest();
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。acctFXResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else if (response.TradeFlag == "0" || response.TradeFlag == "8")
            {
                ResPro_MorePage = response.MorePage;
                if (response.MoreFlag == "1")
                {
                    ResPro_MoreFlag = Visibility.Visible;
                }
                List<CustomDataHeader> headers;
                DataTable dt = BuildDataTable(response.ProductIcoll == null ? null : response.ProductIcoll.Select(p => p.Data), out headers);
                list.Add(dt);
                list.Add(headers);
                list.Add(response.ProductIcollEx);
            }
            return list;
        }

        /// <summary>
        /// 第一项是列定义 "序号|是否显示|列名#…"，其后每项是一行 "值#值…"
        /// </summary>
        private static DataTable BuildDataTable(IEnumerable<string> items, out List<CustomDataHeader> headers)
        {
            // Example: a header "0|1|Name#1|0|Amount" then a row "USD#100" gives columns Name
            // (shown) and Amount (hidden) and one row.
            DataTable dt = new DataTable();
            headers = new List<CustomDataHeader>();
            if (items == null)
            {
                return dt;
            }
            bool isHeader = true;
            foreach (string info in items)
            {
                if (isHeader)
                {
                    isHeader = false;
                    foreach (string column in (info ?? string.Empty).Split('#'))
                    {
                        string[] parts = column.Split('|');
                        // Header parts with fewer than three fields are skipped. The first two
                        // parts go through Convert.ToInt32, and a nonzero second part marks the
                        // column visible.
                        if (parts.Length >= 3)
                        {
                            dt.Columns.Add(new DataColumn(parts[2], typeof(string)));
                            headers.Add(new CustomDataHeader(Convert.ToInt32(parts[0]), Convert.ToBoolean(Convert.ToInt32(parts[1])), parts[2]));
                        }
                    }
                }
                else
                {
                    string[] values = (info ?? string.Empty).Split('#');
                    DataRow row = dt.NewRow();
                    // Extra values beyond the column count are dropped; missing ones leave DBNull
                    // in the remaining cells.
                    for (int i = 0; i < values.Length && i < dt.Columns.Count; i++)
                    {
                        row[i] = values[i];
                    }
                    dt.Rows.Add(row);
                }
            }
            return dt;
        }

        /// <summary>
        /// 当前产品可平仓的持仓金额：-1表示查询失败，0表示没有持仓；
        /// 持仓方向列可用时只取与下单方向相反的持仓
        /// </summary>
        protected double GetProAmt(bool isRealTimeData)
        {
            // With isRealTimeData false it relies on Account_Pro, which holds the last GetProData
            // result; it is null until that first runs.
            List<object> dataList = isRealTimeData ? GetProData(false) : Account_Pro;
            if (dataList == null || dataList.Count < 3 || Trade_SelectedProduct == null)
            {
                return -1;
            }
            DataTable dt = (DataTable)dataList[0];
            AcctFXPro_ProductIcollEx columns = dataList[2] as AcctFXPro_ProductIcollEx;
            int productIndex, usableIndex, orientationIndex;
            // ProductIcollEx supplies column positions as text. A position that is missing,
            // negative or outside the table returns -1 rather than risking an index error.
            if (columns == null || !int.TryParse(columns.productId, out productIndex) || !int.TryParse(columns.useableNum, out usableIndex)
                || productIndex < 0 || usableIndex < 0 || productIndex >= dt.Columns.Count || usableIndex >= dt.Columns.Count)
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。AcctFXPro_ProductIcollEx中返回的列索引非法。");
                return -1;
            }
            // The orientation filter applies only when that column index is valid. A row with the
            // same direction as the order is skipped, so only the opposite position counts as
            // closable.
            bool hasOrientation = int.TryParse(columns.transOrientation, out orientationIndex) && orientationIndex >= 0 && orientationIndex < dt.Columns.Count;
            string orderOrientation = Trade_Orientation ? "1" : "-1";
            foreach (DataRow row in dt.Rows)
            {
                if (row[productIndex].ToString() != Trade_SelectedProduct.productID)
                {
                    continue;
                }
                if (hasOrientation && row[orientationIndex].ToString() == orderOrientation)
                {
                    continue;
                }
                double amt;
                // The first matching row decides the result: its amount, or -1 if that amount does
                // not parse; later rows for the same product are not summed.
                if (double.TryParse(row[usableIndex].ToString().Replace(",", string.Empty), out amt))
                {
                    return amt;
                }
                WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓可用金额非法。值为：" + row[usableIndex].ToString());
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// 持仓平仓：按持仓填写产品、方向（开户购汇卖出，双向买入）和金额
        /// </summary>
        public void Pro_SetTradeInfo(MyPro myPro)
        {
            AcctFXTradeProduct product = null;
            if (TradeProducts != null)
            {
                product = TradeProducts.FirstOrDefault(p => p.productID == myPro.productId);
            }
            if (product == null)
            {
                WriteRuntimeLog("持仓列表选中的交易品种在账户外汇产品列表中没有找到。productID=" + myPro.productId);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }
            int spcTimeFlag;
            int.TryParse(product.spc_time_flag, out spcTimeFlag);
            // Outside trade time and without the special-time flag, the product is only selected,
            // and the direction and amount are not filled in.
            if (!CheckTradeTime(product.TradeTime) && spcTimeFlag != 1)
            {
                Trade_SelectedProduct = product;
                return;
            }
            // Account_Pro_IsPC is true only while the product, direction and amount are being
            // assigned, and false again before the method returns.
            Account_Pro_IsPC = true;
            Trade_SelectedProduct = product;
            // Closing a position sells on the buy/send product and buys on the other.
            Trade_Orientation = CurrentProduct != Products.AcctFXBuySend;
            // The full usable amount is copied with thousands commas removed, so "1,000.00"
            // becomes "1000.00".
            Trade_TransAmt = (myPro.useableNum ?? string.Empty).Replace(",", string.Empty);
            Trade_TransAmtFocus = true;
            Account_Pro_IsPC = false;
        }

        /// <summary>
        /// 撤销挂单：取确认信息后打开撤单确认窗口
        /// </summary>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Unlike Trade, only the first risk prompt is shown before a cancellation.
            if (!GlobalValues.AcctFXRiskStatus.Equals("0") && showRiskTips("1"))
            {
                return;
            }
            // Stored before the request so that RepealResult, which takes no arguments, can report
            // on the same order.
            m_Repeal_CommissionId = myResPro.commissionId;
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔外汇挂单交易。[挂单编号:" + myResPro.commissionId + "]");
            AcctFXRepealResponse response = AcctFXRequest.AcctFXRepealRequest(myResPro.commissionId);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。acctFXRepealResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (response.TradeFlag != "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔外汇挂单交易。[挂单编号:" + myResPro.commissionId + "]，交易失败。\n[交易成功标志：" + response.TradeFlag
                    + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
                return;
            }
            // The confirmation data must be set before the confirm view is created from this view
            // model.
            Pro_Repeal_Confirm = response.ConfirmData;
            m_RepealWindow = new CTSEjectWindow();
            m_RepealWindow.Title = "撤销挂单";
            m_RepealWindow.DataContext = this;
            m_RepealWindow.IsShowCloseButton = Visibility.Visible;
            m_RepealWindow.CloseEvent += () =>
            {
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                }
            };
            m_RepealWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_RepealConfirm);
            m_RepealWindow.ShowDialog();
        }

        /// <summary>
        /// 撤单结果：在撤单窗口中显示结果
        /// </summary>
        private void RepealResult()
        {
            // 委托单交易模式：挂单列表只给出委托单号，上送空值
            AcctFXRepealResultResponse response = AcctFXRequest.AcctFXRepealResultRequest(m_Repeal_CommissionId, string.Empty);
            // On a null reply the repeal window is cleared and closed; on any reply, success or
            // failure, its content switches to the result view instead.
            if (response == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。acctFXRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
                return;
            }
            if (response.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔外汇挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]，交易成功。");
                Pro_Repeal_IsSuccess = true;
                Pro_Repeal_ResultTipMsg = response.TipsMsg;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔外汇挂单交易。[挂单编号:" + m_Repeal_CommissionId + "]交易失败。\n[交易成功标志：" + response.TradeFlag
                    + "][错误码:" + (response.ErrorCode ?? "") + "][错误信息：" + (response.ErrorMsg ?? "") + "]");
                Pro_Repeal_IsSuccess = false;
                // The failure text joins the code and message with "<br>", the line-break markup
                // used in this result text.
                Pro_Repeal_ResultTipMsg = "信息代码：" + response.ErrorCode + "<br>提示信息：" + response.ErrorMsg;
            }
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_RepealResult);
            }
        }

        #endregion

        #region 账户

        /// <summary>
        /// 账户信息：保证金账号
        /// </summary>
        public void GetAccountData()
        {
            Account_MarginAcctNum = AcctFXValues.AcctFxMarginAcctNum;
        }

        /// <summary>
        /// 查询账户资金，并把交易产品币种的可用资金记入 Account_Balance
        /// </summary>
        /// <param name="isShowMessage">网络异常时是否提示</param>
        /// <param name="isDouble">是否查询双账户资金</param>
        /// <param name="isShowResult">是否隐藏“查询”链接以显示结果</param>
        /// <param name="isCheckTradeFlag1">是否检查TradeFlag为1的提示</param>
        /// <returns>资金列表；失败时为null</returns>
        public List<AcctFXAccountBalance> GetAccount_Balance(bool isShowMessage, bool isDouble, bool isShowResult, bool isCheckTradeFlag1)
        {
            AcctFXAccountResponse response = AcctFXRequest.AcctFXAccountRequest(isCheckTradeFlag1, isDouble);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctFXAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return null;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。acctFXAccountResponse返回TradeFlag不为0。");
                return null;
            }
            if (isShowResult)
            {
                Account_BalanceVisibility = Visibility.Collapsed;
            }
            // A null Balances becomes an empty list, so success always returns a non-null list and
            // only failures return null.
            List<AcctFXAccountBalance> balances = response.Balances ?? new List<AcctFXAccountBalance>();
            // Cleared first so that a currency with no usable balance leaves it empty rather than
            // showing the previous product's figure.
            Account_Balance = string.Empty;
            if (Trade_SelectedProduct != null)
            {
                foreach (AcctFXAccountBalance item in balances)
                {
                    // Matches the selected product's settlement currency (tradeCurr) and takes the
                    // first non-empty usable amount.
                    if (item.currType == Trade_SelectedProduct.tradeCurr && !string.IsNullOrEmpty(item.usableAmt))
                    {
                        Account_Balance = item.usableAmt;
                        break;
                    }
                }
            }
            return balances;
        }

        /// <summary>
        /// 查询保证金专用余额：-1表示失败；显示模式下写入 RMBAccount_GuaraBalanceForShow
        /// </summary>
        public double GetAccount_GuaraBalance(bool isShowForSearch)
        {
            // Always queries with both flags true, no matter how the caller uses the balance.
            AcctFXAccountResponse response = AcctFXRequest.AcctFXAccountRequest(true, true);
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。acctFXAccountResponse为null，超时或网络异常。");
                return -1;
            }
            if (response.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。acctFXAccountResponse返回TradeFlag不为0。");
                return -1;
            }
            // Display mode stores the raw text and returns 0 without parsing, so 0 from this path
            // does not mean a zero balance.
            if (isShowForSearch)
            {
                Account_GuaraBalanceShow = Visibility.Collapsed;
                RMBAccount_GuaraBalanceForShow = response.GuaraBalance;
                return 0;
            }
            double guaraBalance;
            // Thousands commas are removed before parsing; missing or unparseable text returns -1,
            // the same as a failed query.
            if (response.GuaraBalance != null && double.TryParse(response.GuaraBalance.Replace(",", string.Empty), out guaraBalance))
            {
                return guaraBalance;
            }
            return -1;
        }

        /// <summary>
        /// 资金申领（模拟账户）
        /// </summary>
        public void DoFXAccountApply(string currType, string amount)
        {
            AcctFXAccountApplyResponse response = AcctFXRequest.AcctFXAccountApplyRequest(currType, amount);
            string title = "资金申领";
            if (response == null)
            {
                // Only a null reply shows a failure message; a non-"0" TradeFlag shows nothing
                // here.
                CTSMessageBox.Show(title, "资金申领失败");
            }
            else if (response.TradeFlag == "0")
            {
                CTSMessageBox.Show(title, "恭喜您申领成功！");
                // Set only on success so that whatever watches Account_BalanceChanged refreshes
                // balances only after a real change.
                Account_BalanceChanged = true;
            }
        }

        /// <summary>
        /// 资金划转
        /// </summary>
        public void AccountTransfer()
        {
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        /// <summary>
        /// 保证金账户划转
        /// </summary>
        public void DepositAccountTransfer()
        {
            m_TransShellModuleService.OpenPoductMenuPage("menuAcctFXDepositAccountTransfer", true);
        }

        /// <summary>
        /// 打开资金申领窗口
        /// </summary>
        public void SearchAccountApplyShowDialog()
        {
            // Like the other modal windows here, this one uses this view model as its DataContext
            // and detaches it in the close handler.
            m_AccountApplyWindow = new CTSEjectWindow();
            m_AccountApplyWindow.Title = "资金申领";
            m_AccountApplyWindow.DataContext = this;
            m_AccountApplyWindow.IsShowCloseButton = Visibility.Visible;
            m_AccountApplyWindow.CloseEvent += () =>
            {
                if (m_AccountApplyWindow != null)
                {
                    m_AccountApplyWindow.ContentPresenter.Content = null;
                    m_AccountApplyWindow.DataContext = null;
                }
            };
            m_AccountApplyWindow.ContentPresenter.Content = m_AcctFXModuleService.ShowView(ViewNames.AcctFX_SearchAccountApply);
            m_AccountApplyWindow.ShowDialog();
        }

        #endregion
    }
}
