/*
 * Loads trading parameters, products and quotes into the view model and answers the lookups the
 * trading screens need. InitAcctOTInfo fetches the parameters, stores them in AcctOTValues and
 * builds the "|"-joined product list m_RegProductList. InitQuoteData then uses that list to
 * register for quotes, fetches the first quotes and starts a timer that keeps calling
 * GetQuoteData, so InitAcctOTInfo has to run first. GetQuoteData builds Quotes and QuotesForPic on
 * its first successful call and afterwards only copies prices onto the existing items.
 * CheckTradeTime, InitStayType and InitStayTime turn server strings into trading-hour checks and
 * dropdown lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    public partial class AcctOTViewModel : ViewModelBase
    {
        #region 初始化

        /// <summary>
        /// 查询交易参数并写入AcctOTValues
        /// </summary>
        /// <returns>false：查询失败或参数不全</returns>
        private bool InitAcctOTInfo()
        {
            // The simulation-game mode uses its own request, and the rest of the method handles
            // both responses in the same way.
            AcctOTTradeLongResponse acctOTTradeLongResponse = GlobalValues.IsSimulationGame ? AcctOTRequest.AcctOTTradeLongRequestForSimGame() : AcctOTRequest.AcctOTTradeLongRequest();
            // A null response means a timeout or network failure: it is logged, the user is told,
            // and false is returned.
            if (acctOTTradeLongResponse == null)
            {
                this.WriteRuntimeLog("调用方法[InitAcctOTInfo]异常。acctOTTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return false;
            }
            else if (acctOTTradeLongResponse.TradeFlag == "0")
            {
                bool isComplete = AcctOTTradeLongInfo.SaveToValues(acctOTTradeLongResponse);

                if (!GlobalValues.IsSimulationInterface)
                {
                    // The favourable-price status is set before the completeness check, so it is
                    // updated even when this method then returns false.
                    this.FavourablePriceQueryStatus = AcctOTValues.isAreaDeRate == "1" ? E_FavourablePriceQueryStatus.HaveDeRateQueryed : E_FavourablePriceQueryStatus.None;
                }
                if (!isComplete)
                {
                    this.WriteRuntimeLog("调用方法[InitAcctOTInfo]异常。acctOTTradeLongResponse返回的页面或交易产品不全。");
                    return false;
                }

                List<string> regProductID = new List<string>();
                foreach (AcctOTTradeProduct item in AcctOTValues.AcctOTTradeProducts)
                {
                    regProductID.Add(item.productID);
                }
                // For products "A" and "B" this gives "A|B", the list used for quote registration
                // and quote requests.
                m_RegProductList = string.Join("|", regProductID.ToArray());

                //挂单短信
                this.StayTrade_SMSFee = AcctOTValues.Fee;
                // A full-width colon is appended so the fee name can be shown directly as a label.
                this.StayTrade_SMSFeeName = AcctOTValues.FeeName + "：";
                this.StayTrade_MobileNo = AcctOTValues.mobileNo;
                return true;
            }
            else if (acctOTTradeLongResponse.TradeFlag == "2")
            {
                // 需要先开通等：由交易区内嵌浏览器打开服务器给出的页面
                this.OpenBrowseUrl = acctOTTradeLongResponse.ActionPage;
                // For TradeFlag "2", true is returned without building m_RegProductList or the SMS
                // fields; the trading area shows the server page in its browser instead.
                this.IsShowBrowser = true;
                return true;
            }
            // Any other TradeFlag value is logged and treated as a failure.
            this.WriteRuntimeLog("调用方法[InitAcctOTInfo]异常。acctOTTradeLongResponse返回TradeFlag不为0。");
            return false;
        }

        /// <summary>
        /// 交易产品，默认选中第一个
        /// </summary>
        private void InitTradeData()
        {
            this.TradeProducts = AcctOTValues.AcctOTTradeProducts;
            // With a null or empty product list, the selected product is left unchanged.
            if (this.TradeProducts != null && this.TradeProducts.Count > 0)
            {
                this.Trade_SelectedProduct = this.TradeProducts[0];
            }
        }

        #endregion

        #region 行情

        /// <summary>
        /// 订阅行情(行情订阅端方式)并取第一次行情；有行情时启动定时刷新
        /// </summary>
        private void InitQuoteData()
        {
            // Registration happens only in subscriber mode and only when InitAcctOTInfo has
            // produced a non-empty product list.
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))
            {
                // An empty MarketType falls back to "O1".
                int reg = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "O1" : GlobalValues.MarketType, m_RegProductList, "", "");
                // A result of 0 marks the subscription as active and 1 stops here without fetching
                // quotes; any other value falls through to the fetch without setting m_IsRegQuote.
                if (reg == 0)
                {
                    m_IsRegQuote = true;
                }
                else if (reg == 1)
                {
                    this.WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                    return;
                }
            }

            GetQuoteData();
            // With no quotes the panel is hidden and no timer is started, so the quotes are never
            // refreshed in that case.
            if (this.Quotes.Count == 0)
            {
                this.IsShowQuote = Visibility.Collapsed;
            }
            else
            {
                this.IsShowQuote = Visibility.Visible;
                InitQuoteTimer();
            }
        }

        /// <summary>
        /// 取行情：只保留交易产品的行情，并补上产品名称、交易时段、结算币种和数量精度。
        /// 第一次建立列表和图块集合，之后只更新价格
        /// </summary>
        private void GetQuoteData()
        {
            AcctOTQuoteResponse acctOTQuoteResponse;
            if (!GlobalValues.TransQuoteDataGetType)
            {
                acctOTQuoteResponse = AcctOTRequest.AcctOTQuoteRequest();
            }
            else
            {
                // In subscriber mode quotes are read for the registered product list, passing 0 as
                // the second argument.
                acctOTQuoteResponse = AcctOTRequest.AcctOTQuoteRequestFromQuotas(m_RegProductList, 0);
            }

            if (acctOTQuoteResponse == null)
            {
                this.WriteRuntimeLog("调用方法[GetQuoteData]异常。acctOTQuoteResponse为null，超时或网络异常。");
                return;
            }
            // A failed flag or a missing collection leaves the existing quotes untouched.
            if (acctOTQuoteResponse.TradeFlag != "0" || acctOTQuoteResponse.ProductIcoll == null)
            {
                return;
            }

            List<Quote> quoteList = new List<Quote>();
            foreach (Quote quote in acctOTQuoteResponse.ProductIcoll)
            {
                // Quotes for products that are not in the trading product list are dropped.
                AcctOTTradeProduct realProduct = GetAcctOTProductFromID(quote.productID);
                if (realProduct == null)
                {
                    continue;
                }
                quote.productName = realProduct.productName;
                quote.TradeTime = realProduct.tradeTime;
                quote.SettleCurrType = realProduct.settleCurrType;
                // CashSign is true only when the settlement currency code is "001".
                quote.CashSign = realProduct.settleCurrType == "001";
                quote.CurrentProduct = this.CurrentProduct;
                quote.IsSmallCall = this.isSmallWindowMode;
                // With limit_ins "10" and step_ins "1" the tip reads "最低数量：10，最小递增：1".
                quote.InputAmtTipMsg = "最低数量：" + realProduct.limit_ins + "，最小递增：" + realProduct.step_ins;
                int proPre;
                // If proPre does not parse, Trade_ProPre keeps its current value.
                if (int.TryParse(realProduct.proPre, out proPre))
                {
                    quote.Trade_ProPre = proPre;
                }
                quoteList.Add(quote);
            }

            // An empty Quotes collection marks the first load, so both collections are built here;
            // later calls take the update branch.
            if (this.Quotes.Count == 0)
            {
                //第一次绑定：图块按保存的顺序("产品ID|锁定###产品ID")排列，未列出的排在后面
                List<Quote> picList = new List<Quote>();
                // For a saved order "B|1###A|0", tile B comes first and locked, then tile A
                // unlocked, then any remaining products.
                foreach (string position in Regex.Split(this.PicPricePosition ?? string.Empty, "###"))
                {
                    string[] p = position.Split('|');
                    foreach (Quote q in quoteList)
                    {
                        if (q.productID == p[0] && !picList.Contains(q))
                        {
                            // The lock state changes only when a second part is present; "0" means
                            // unlocked and any other value means locked.
                            if (p.Length > 1)
                            {
                                q.IsLock = p[1] != "0";
                            }
                            picList.Add(q);
                            // The Contains check and the break ensure each quote is placed only
                            // once, even if an ID appears twice in the saved order.
                            break;
                        }
                    }
                }
                foreach (Quote q in quoteList)
                {
                    if (!picList.Contains(q))
                    {
                        picList.Add(q);
                    }
                }
                foreach (Quote q in picList)
                {
                    this.QuotesForPic.Add(q);
                }
                // Quotes keeps the server order, while QuotesForPic holds the same objects in the
                // saved order, so the updates below appear in both.
                foreach (Quote q in quoteList)
                {
                    this.Quotes.Add(q);
                }
            }
            else
            {
                // Later refreshes copy only the price fields, and quotes with no matching item in
                // Quotes are skipped rather than added.
                foreach (Quote quote in quoteList)
                {
                    Quote item = GetAcctOTQuoteByID(quote.productID);
                    if (item != null)
                    {
                        item.riseSign = quote.riseSign;
                        item.unit = quote.unit;
                        item.buyRate = quote.buyRate;
                        item.sellRate = quote.sellRate;
                        item.middPrice = quote.middPrice;
                        item.highPrice = quote.highPrice;
                        item.lowPrice = quote.lowPrice;
                    }
                }
            }

            if (this.Trade_SelectedProduct != null)
            {
                // The trade price of the selected product is recomputed on every refresh so it
                // follows the latest quotes.
                this.RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(this.Trade_SelectedProduct);
            }
        }

        /// <summary>
        /// 行情中的交易类型跟随CurrentProduct
        /// </summary>
        private void RefreshQuoteDataCurrentProduct()
        {
            foreach (Quote quote in this.Quotes)
            {
                // QuotesForPic holds the same objects as Quotes, so updating Quotes covers the
                // tiles too.
                quote.CurrentProduct = this.CurrentProduct;
            }
        }

        private void InitQuoteTimer()
        {
            m_QuoteTimer = new System.Timers.Timer();
            if (GlobalValues.TransQuoteDataGetType)
            {
                // Timer.Interval is in milliseconds, so this value is used as it is.
                m_QuoteTimer.Interval = AcctOTValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                // QuoteRefreshTime is in seconds: a value of 3 gives 3000 ms.
                m_QuoteTimer.Interval = AcctOTValues.QuoteRefreshTime * 1000;
            }
            // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread and
            // GetQuoteData runs off the UI thread.
            m_QuoteTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        private void m_QuoteTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            GetQuoteData();
        }

        public void StopQuoteTimer()
        {
            // The timer is stopped but kept, and it is not replaced here.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
            }
        }

        #endregion

        #region 交易

        /// <summary>
        /// 列表行情选中产品后带入交易区
        /// </summary>
        public void SetTradeInfo(Quote quote)
        {
            AcctOTTradeProduct product = GetAcctOTProductFromID(quote.productID);
            // If the quote's product is not tradable, this is logged, the user is told, and the
            // current selection stays.
            if (product == null)
            {
                this.WriteRuntimeLog("行情列表选中的交易品种在账户原油产品列表中没有找到。productID=" + quote.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }
            this.Trade_SelectedProduct = product;
        }

        /// <summary>
        /// 根据产品ID获取交易产品
        /// </summary>
        public AcctOTTradeProduct GetAcctOTProductFromID(string productID)
        {
            // A linear search that returns the first match, or null when the list is null or has
            // no such ID.
            if (AcctOTValues.AcctOTTradeProducts != null)
            {
                foreach (AcctOTTradeProduct item in AcctOTValues.AcctOTTradeProducts)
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
        /// 根据产品ID获取行情
        /// </summary>
        public Quote GetAcctOTQuoteByID(string productID)
        {
            // Only products already placed in Quotes by GetQuoteData can be found.
            foreach (Quote item in this.Quotes)
            {
                if (item.productID == productID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 是否在交易时段内："开始-结束|开始-结束"，只在交易日当天按服务器时间判断，小时满24按当日23:59:59
        /// </summary>
        public bool CheckTradeTime(string tradeTime)
        {
            // An empty trading-hours string always counts as closed.
            if (String.IsNullOrEmpty(tradeTime))
            {
                return false;
            }
            // When the server date is not the trade date, true is returned without checking the
            // hours.
            if (!GlobalValues.ServerTime.Date.Equals(AcctOTValues.TradeDate))
            {
                return true;
            }
            foreach (string time in tradeTime.Split('|'))
            {
                string[] t = time.Split('-');
                // A malformed segment is logged and skipped, and the remaining segments are still
                // checked.
                if (t.Length != 2)
                {
                    this.WriteRuntimeLog("判断产品交易时间异常，返回的参数个数错误。时间段为:" + time + ",参数个数为：" + t.Length);
                    continue;
                }
                string tBegin = t[0];
                string tEnd = t[1];
                int bHours, eHours;
                // Only the hour before the first ':' is parsed, so that 24 or later can be
                // detected; the full text is parsed below.
                if (tBegin.IndexOf(':') == -1 || !int.TryParse(tBegin.Substring(0, tBegin.IndexOf(':')), out bHours))
                {
                    this.WriteRuntimeLog("判断产品交易时间异常，返回的开始时间格式错误。Begin：" + tBegin);
                    continue;
                }
                if (tEnd.IndexOf(':') == -1 || !int.TryParse(tEnd.Substring(0, tEnd.IndexOf(':')), out eHours))
                {
                    this.WriteRuntimeLog("判断产品交易时间异常，返回的结束时间格式错误。End：" + tEnd);
                    continue;
                }
                // In "13:00-24:00", the end hour 24 becomes "23:59:59", because a time of 24:00
                // does not parse as a time of day.
                if (bHours >= 24)
                {
                    tBegin = "23:59:59";
                }
                if (eHours >= 24)
                {
                    tEnd = "23:59:59";
                }
                DateTime beginTime, endTime;
                // Both ends are placed on TradeDate, so a segment that crosses midnight can never
                // match.
                if (!DateTime.TryParse(AcctOTValues.TradeDate.ToString("yyyy-MM-dd") + " " + tBegin, out beginTime)
                    || !DateTime.TryParse(AcctOTValues.TradeDate.ToString("yyyy-MM-dd") + " " + tEnd, out endTime))
                {
                    this.WriteRuntimeLog("判断产品交易时间异常，返回的开始或结束时间格式错误。Begin：" + tBegin + "，End：" + tEnd);
                    continue;
                }
                // Both bounds are inclusive; the first matching segment returns true, and if none
                // match the result is false.
                if (GlobalValues.ServerTime >= beginTime && GlobalValues.ServerTime <= endTime)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 挂单类型、有效期

        /// <summary>
        /// 指定产品的挂单类型(ComTypeIcoll)；没有时放一项"-1 无符合条件的选项"
        /// </summary>
        public void InitStayType(string productID)
        {
            List<AcctOTStayType> stayTypes = new List<AcctOTStayType>();
            if (AcctOTValues.AcctOTComTypeIcoll != null)
            {
                foreach (ComTypeIcoll com in AcctOTValues.AcctOTComTypeIcoll)
                {
                    // Only entries for this product are used; the display text is blank when the
                    // code is not in DicComAllType.
                    if (com.productID == productID)
                    {
                        stayTypes.Add(new AcctOTStayType
                        {
                            StayTypeID = com.comType,
                            StayTypeDisplay = AcctOTValues.DicComAllType.ContainsKey(com.comType) ? AcctOTValues.DicComAllType[com.comType] : string.Empty,
                            StayTime = com.entrustTime
                        });
                    }
                }
            }
            if (stayTypes.Count == 0)
            {
                // The placeholder keeps the list non-empty so that index 0 below is always valid.
                stayTypes.Add(new AcctOTStayType { StayTypeID = "-1", StayTypeDisplay = "无符合条件的选项" });
            }
            StayTrade_StayType = stayTypes;
            StayTrade_SelectedStayType = StayTrade_StayType[0];
        }

        /// <summary>
        /// 挂单有效期："有效期|有效期"，名称取自DicAllEntrustTime；没有时放一项"-1 无符合条件的选项"
        /// </summary>
        public void InitStayTime(string stayTime)
        {
            List<AcctOTStayTime> stayTimes = new List<AcctOTStayTime>();
            if (!string.IsNullOrEmpty(stayTime))
            {
                foreach (string str in stayTime.Split('|'))
                {
                    // Each "|"-separated code becomes one option; its name is blank when the code
                    // is not in DicAllEntrustTime.
                    stayTimes.Add(new AcctOTStayTime(str, AcctOTValues.DicAllEntrustTime.ContainsKey(str) ? AcctOTValues.DicAllEntrustTime[str] : string.Empty));
                }
            }
            else
            {
                stayTimes.Add(new AcctOTStayTime("-1", "无符合条件的选项"));
            }
            StayTrade_StayTime = stayTimes;
            // The first option is selected, which is the placeholder when no validity periods were
            // given.
            StayTrade_SelectedStayTime = StayTrade_StayTime[0];
        }

        #endregion
    }
}
