/*
 * Sets up the trading view model from server data and keeps its quotes current. InitForeignTwoInfo
 * loads page addresses, currencies, currency pairs and order types into the shared static
 * ForeignTwoValues and builds m_RegProductList. The other Init methods read those values to build
 * the tradable currencies, order types and validity periods, and InitQuoteData can register for
 * quote push, then fetches quotes once and starts a refresh timer. GetQuoteData fills Quotes and
 * QuotesForPic on the first successful fetch and afterwards only updates those same Quote objects
 * in place on each timer tick. The lookup methods scan ForeignTwoValues or Quotes linearly and
 * return the first match or null.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// 人民币双向宝ViewModel：初始化、行情与查找
    /// </summary>
    public partial class ForeignTwoViewModel
    {
        #region 初始化

        /// <summary>
        /// 初始化交易信息（页面地址、币种、货币对、挂单类型）
        /// </summary>
        /// <returns>初始化是否正确</returns>
        private bool InitForeignTwoInfo()
        {
            // A null response is treated as a timeout or network failure: the user sees NetError
            // and initialisation returns false.
            ForeignTwoTradeLongResponse response = ForeignTwoRequest.ForeignTwoTradeLongRequest();
            if (response == null)
            {
                WriteRuntimeLog("调用方法[InitForeignTwoInfo]异常。ForeignTwoTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return false;
            }
            // There are three outcomes, depending on TradeFlag. "0" loads everything and returns
            // true. "2" only switches to the browser at ActionPage and still returns true. Any
            // other flag is logged and returns false.
            if (response.TradeFlag == "0")
            {
                // The ForeignTwoValues members are passed directly as out targets. TryParse writes
                // 0 on failure, so each value is then overwritten with a default: a refreshTime of
                // "abc" ends as 30 seconds, and an unparsable quote-system interval ends as 1000
                // milliseconds.
                if (!int.TryParse(response.refreshTime, out ForeignTwoValues.QuoteRefreshTime))
                {
                    ForeignTwoValues.QuoteRefreshTime = 30;
                }
                if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out ForeignTwoValues.QuoteRefreshTimeFromQuotas))
                {
                    ForeignTwoValues.QuoteRefreshTimeFromQuotas = 1000;
                }
                // An unparsable TradeDate becomes DateTime.MinValue, and CheckTradeTime later
                // passes that value to ForeignTwoRules.IsInTradeTime.
                if (!DateTime.TryParse(response.TradeDate, out ForeignTwoValues.TradeDate))
                {
                    ForeignTwoValues.TradeDate = DateTime.MinValue;
                }
                ForeignTwoValues.MyProPage = response.MyProPage;
                ForeignTwoValues.QueryResPage = response.QueryResPage;
                ForeignTwoValues.RepealPage = response.RepealPage;
                ForeignTwoValues.MyAcctInfo = response.MyAcctInfo;
                ForeignTwoValues.CountPricePath = response.CountPricePath;
                ForeignTwoValues.immTran = response.immTran;
                ForeignTwoValues.comTran = response.comTran;
                ForeignTwoValues.ForeignSMSfeeAmount = response.ForeignSMSfeeAmount;
                ForeignTwoValues.FeeName = response.FeeName;
                ForeignTwoValues.ForeignTwoMobilePhone = response.ForeignTwoMobilePhone;
                ForeignTwoValues.ForeignTwoCardNum = response.ForeignTwoCardNum;
                ForeignTwoValues.ForeignTwoAcctNum = response.ForeignTwoAcctNum;
                ForeignTwoValues.ForeignTwoMarginAcctNum = response.ForeignTwoMarginAcctNum;
                ForeignTwoValues.ForeignTwoAcctOpenDate = response.ForeignTwoAcctOpenDate;
                ForeignTwoValues.isFxBlackList = response.isFxBlackList;
                ForeignTwoValues.isLoadForeignTwoAcct = response.isLoadForeignTwoAcct;
                ForeignTwoValues.ForeignTwoTips = response.ForeignTwoTips;
                ForeignTwoValues.ForeignOpenPath = response.ForeignOpenPath;
                ForeignTwoValues.MyProActive = response.MyProActive;
                ForeignTwoValues.MyResProActive = response.MyResProActive;
                ForeignTwoValues.MyRepealActive = response.MyRepealActive;
                ForeignTwoValues.ComAllType = response.ComAllType;
                ForeignTwoValues.AllEntrustTime = response.AllEntrustTime;
                ForeignTwoValues.ForeignTipsSwitch = response.ForeignTipsSwitch;
                // Turns the raw ComAllType and AllEntrustTime strings into the code-to-name
                // dictionaries. InitStayType and InitStayTime look display names up in these.
                ForeignTwoRules.FillCodeNames(ForeignTwoValues.DicComAllType, ForeignTwoValues.ComAllType);
                ForeignTwoRules.FillCodeNames(ForeignTwoValues.DicAllEntrustTime, ForeignTwoValues.AllEntrustTime);

                // 以下页面与交易地址缺一不可
                if (string.IsNullOrEmpty(ForeignTwoValues.MyProPage) ||
                    string.IsNullOrEmpty(ForeignTwoValues.MyAcctInfo) ||
                    string.IsNullOrEmpty(ForeignTwoValues.CountPricePath) ||
                    string.IsNullOrEmpty(ForeignTwoValues.immTran) ||
                    string.IsNullOrEmpty(ForeignTwoValues.comTran) ||
                    string.IsNullOrEmpty(ForeignTwoValues.QueryResPage) ||
                    string.IsNullOrEmpty(ForeignTwoValues.RepealPage) ||
                    string.IsNullOrEmpty(ForeignTwoValues.ForeignOpenPath))
                {
                    // The addresses are already stored in ForeignTwoValues when this check fails,
                    // so a false return leaves the shared values partly filled.
                    WriteRuntimeLog("调用方法[InitForeignTwoInfo]异常。服务器返回的页面地址不完整。");
                    return false;
                }
                // Each collection is copied into a new list. When the server omits one, the
                // earlier value in ForeignTwoValues is kept, and the count check below then
                // decides whether it is usable.
                if (response.CurrTypeIcoll != null)
                {
                    ForeignTwoValues.ForeignTwoCurrTypes = new List<ForeignTwoCurrType>(response.CurrTypeIcoll);
                }
                if (response.ComTypeIcoll != null)
                {
                    ForeignTwoValues.ComTypeIcoll = new List<ComTypeIcoll>(response.ComTypeIcoll);
                }
                if (response.ProIcoll != null)
                {
                    ForeignTwoValues.ForeignTwoTradeProducts = new List<ForeignTwoTradeProduct>(response.ProIcoll);
                }
                // 交易至少需要一个货币对和一个币种
                if (ForeignTwoValues.ForeignTwoTradeProducts == null || ForeignTwoValues.ForeignTwoTradeProducts.Count == 0 ||
                    ForeignTwoValues.ForeignTwoCurrTypes == null || ForeignTwoValues.ForeignTwoCurrTypes.Count == 0)
                {
                    WriteRuntimeLog("调用方法[InitForeignTwoInfo]异常。服务器未返回货币对或币种。");
                    return false;
                }
                // Collects every procode in product order. Products with procodes P1 and P2 give
                // "P1|P2", which InitQuoteData registers, the quote-system request sends, and
                // DisposeViewModel unregisters.
                List<string> procodeList = new List<string>();
                foreach (ForeignTwoTradeProduct product in ForeignTwoValues.ForeignTwoTradeProducts)
                {
                    procodeList.Add(product.procode);
                }
                // 订阅行情的货币对代码以"|"连接
                m_RegProductList = string.Join("|", procodeList.ToArray());
                CashSigns = response.CashSigns;
                // Copies the SMS fee, the fee name with a trailing colon and the mobile number
                // into the order-entry properties for display.
                StayTrade_SMSFee = ForeignTwoValues.ForeignSMSfeeAmount;
                StayTrade_SMSFeeName = ForeignTwoValues.FeeName + "：";
                StayTrade_MobileNo = ForeignTwoValues.ForeignTwoMobilePhone;
                return true;
            }
            else if (response.TradeFlag == "2") // 开户跳转
            {
                // No currency or product data is loaded on this path, so m_RegProductList keeps
                // its earlier value.
                OpenBrowseUrl = response.ActionPage;
                IsShowBrowser = true;
                return true;
            }
            WriteRuntimeLog("调用方法[InitForeignTwoInfo]异常。ForeignTwoTradeLongResponse返回TradeFlag不为0。");
            return false;
        }

        /// <summary>
        /// 可交易币种：各货币对的交易币种，按货币对顺序，并选中第一个
        /// </summary>
        private void InitTradeCurrType()
        {
            // Walks the products in order and maps each one to its trade currency.
            // GetTradeCurrTypeByCode returns the same list instance for the same code, so two
            // products that share a currency add it only once; unknown codes are skipped.
            List<ForeignTwoCurrType> currTypes = new List<ForeignTwoCurrType>();
            foreach (ForeignTwoTradeProduct product in ForeignTwoValues.ForeignTwoTradeProducts)
            {
                ForeignTwoCurrType currType = GetTradeCurrTypeByCode(ForeignTwoRules.TradeCurrOf(product.currs));
                if (currType != null && !currTypes.Contains(currType))
                {
                    currTypes.Add(currType);
                }
            }
            TradeCurrType = currTypes;
            // With no tradable currency the list is empty and Trade_SelectedCurr keeps its
            // previous value.
            if (currTypes.Count > 0)
            {
                Trade_SelectedCurr = currTypes[0];
            }
        }

        /// <summary>
        /// 初始化报价：需要时订阅行情，取一次报价，有报价时启动刷新定时器
        /// </summary>
        private void InitQuoteData()
        {
            // Registration happens only when quotes come from the quote system and a product list
            // exists.
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))
            {
                // An empty MarketType falls back to "W2" for the registration call.
                int ret = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType, m_RegProductList, "", "");
                // A return of 0 marks the subscription so DisposeViewModel cancels it. A return of
                // 1 stops here, without fetching quotes or starting the timer. Any other value
                // continues without marking a subscription.
                if (ret == 0)
                {
                    m_IsRegQuote = true;
                }
                else if (ret == 1)
                {
                    WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                    return;
                }
            }
            GetQuoteData();
            // The timer starts only if this first fetch produced at least one quote; otherwise no
            // periodic refresh runs.
            if (Quotes.Count > 0)
            {
                InitQuoteTimer();
            }
        }

        /// <summary>
        /// 挂单类型：取自服务器的委托交易类型，名称优先取ComAllType中的名称
        /// </summary>
        private void InitStayType()
        {
            // Each server order type becomes an entry. Its display name comes from DicComAllType
            // when the code is there, otherwise from comName. Its StayTime keeps the raw
            // entrustTime string, which InitStayTime later splits.
            List<ForeignTwoStayType> stayTypes = new List<ForeignTwoStayType>();
            if (ForeignTwoValues.ComTypeIcoll != null)
            {
                foreach (ComTypeIcoll com in ForeignTwoValues.ComTypeIcoll)
                {
                    ForeignTwoStayType stayType = new ForeignTwoStayType();
                    stayType.StayTypeID = com.comType;
                    stayType.StayTypeDisplay = ForeignTwoValues.DicComAllType.ContainsKey(com.comType) ? ForeignTwoValues.DicComAllType[com.comType] : com.comName;
                    stayType.StayTime = com.entrustTime;
                    stayTypes.Add(stayType);
                }
            }
            // The "-1" placeholder keeps the list non-empty, so stayTypes[0] below always exists.
            if (stayTypes.Count == 0)
            {
                ForeignTwoStayType none = new ForeignTwoStayType();
                none.StayTypeID = "-1";
                none.StayTypeDisplay = "无符合条件的选项";
                stayTypes.Add(none);
            }
            StayTrade_StayType = stayTypes;
            StayTrade_SelectedStayType = stayTypes[0];
        }

        /// <summary>
        /// 挂单有效期："编号|编号"，名称取自AllEntrustTime；没有时给出"-1"项
        /// </summary>
        private List<ForeignTwoStayTime> InitStayTime(string stayTime)
        {
            List<ForeignTwoStayTime> stayTimes = new List<ForeignTwoStayTime>();
            if (!string.IsNullOrEmpty(stayTime))
            {
                // An input of "a|b" gives two entries. A code missing from DicAllEntrustTime gets
                // an empty name instead of being dropped.
                foreach (string str in stayTime.Split('|'))
                {
                    stayTimes.Add(new ForeignTwoStayTime(str, ForeignTwoValues.DicAllEntrustTime.ContainsKey(str) ? ForeignTwoValues.DicAllEntrustTime[str] : string.Empty));
                }
            }
            else
            {
                // Null or empty input yields the single "-1" placeholder, matching InitStayType's
                // fallback.
                stayTimes.Add(new ForeignTwoStayTime("-1", "无符合条件的选项"));
            }
            return stayTimes;
        }

        #endregion

        #region 行情

        /// <summary>
        /// 取报价：首次取到时按货币对补全报价信息并建立列表与图块（图块按PicPricePosition排序），
        /// 之后只就地更新已有报价的价格
        /// </summary>
        private void GetQuoteData()
        {
            ForeignTwoQuoteResponse response;
            // The quote-system request is sent the registered product list; the other request
            // takes no arguments.
            if (GlobalValues.TransQuoteDataGetType)
            {
                response = ForeignTwoRequest.ForeignTwoQuoteRequestFromQuotas(m_RegProductList);
            }
            else
            {
                response = ForeignTwoRequest.ForeignTwoQuoteRequest();
            }
            if (response == null)
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。ForeignTwoQuoteResponse为null，超时或网络异常。");
                return;
            }
            // A flag other than "0", or a missing product list, leaves the existing quotes and the
            // displayed trade price untouched.
            if (response.TradeFlag != "0" || response.ProductIcoll == null)
            {
                return;
            }
            // The first fetch is recognised by an empty Quotes list. If it yields no usable quote,
            // the next tick tries again as a first fetch.
            bool isFirst = Quotes.Count == 0;
            List<Quote> newQuotes = new List<Quote>();
            foreach (Quote q in response.ProductIcoll)
            {
                // Quotes whose buy/sell currency pair matches no loaded product are ignored.
                ForeignTwoTradeProduct product = GetTradeProductByCurrs(q.buyCurr1, q.sellCurr1);
                if (product == null)
                {
                    continue;
                }
                if (isFirst)
                {
                    if (SetQuoteInfo(q, product))
                    {
                        newQuotes.Add(q);
                    }
                }
                else
                {
                    // Later ticks only update quotes already found by procode, so a pair that
                    // first appears after the initial fetch is never added.
                    Quote quote = GetQuoteByProcode(product.procode);
                    if (quote != null)
                    {
                        // The new prices are written onto the existing object. The same Quote
                        // instances sit in both Quotes and QuotesForPic, so both lists see the
                        // update without being rebuilt.
                        quote.riseSign = q.riseSign;
                        quote.cBuyRate = q.cBuyRate;
                        quote.cSellRate = q.cSellRate;
                        quote.CustomerBuyRate = q.cBuyRate;
                        quote.CustomerSellRate = q.cSellRate;
                        quote.middlePrice = q.middlePrice;
                        quote.maxMidPrice = q.maxMidPrice;
                        quote.minMidPrice = q.minMidPrice;
                    }
                }
            }
            if (isFirst && newQuotes.Count > 0)
            {
                foreach (Quote q in newQuotes)
                {
                    Quotes.Add(q);
                }
                // Quotes keeps the server's order, while QuotesForPic is added in the order
                // ForeignTwoRules.OrderByPosition returns for PicPricePosition.
                foreach (Quote q in ForeignTwoRules.OrderByPosition(newQuotes, PicPricePosition))
                {
                    QuotesForPic.Add(q);
                }
            }
            // Recomputed after every successful fetch, so the shown price follows both the new
            // rates and the current currency and direction.
            RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedCurr);
        }

        /// <summary>
        /// 按货币对补全报价：代码、名称、交易币种、交易时间、钞汇、输入提示；币种未知时不显示该报价
        /// </summary>
        private bool SetQuoteInfo(Quote quote, ForeignTwoTradeProduct product)
        {
            // Three lookups must succeed: the product's trade currency and both quote currencies.
            // If any is unknown, the quote is left unset and GetQuoteData does not add it.
            string tradeCurr = ForeignTwoRules.TradeCurrOf(product.currs);
            ForeignTwoCurrType currType = GetTradeCurrTypeByCode(tradeCurr);
            ForeignTwoCurrType buyCurr = GetTradeCurrTypeByCode(quote.buyCurr1);
            ForeignTwoCurrType sellCurr = GetTradeCurrTypeByCode(quote.sellCurr1);
            if (currType == null || buyCurr == null || sellCurr == null)
            {
                return false;
            }
            quote.Procode = product.procode;
            // Pair names join the buy and sell names with a slash; names A and B give "A/B".
            quote.CurrPairCNName = buyCurr.currCNName + "/" + sellCurr.currCNName;
            quote.CurrPairENName = buyCurr.currENName + "/" + sellCurr.currENName;
            quote.CurrentProduct = CurrentProduct;
            quote.tradeCurrType = tradeCurr;
            quote.TradeTime = product.tradeTime;
            quote.CashSigns = CashSigns;
            quote.CustomerBuyRate = quote.cBuyRate;
            quote.CustomerSellRate = quote.cSellRate;
            // The tip joins limit_ins and step_ins with the trade currency's Chinese name. The
            // sell tip reuses the same text.
            quote.InputAmtBuyTipMsg = "最低金额：" + product.limit_ins + currType.currCNName + "，最小递增：" + product.step_ins + currType.currCNName;
            quote.InputAmtSellTipMsg = quote.InputAmtBuyTipMsg;
            int proPre;
            // Trade_ProPre is set only when sswr parses as an integer; otherwise the Quote keeps
            // its existing value.
            if (int.TryParse(currType.sswr, out proPre))
            {
                quote.Trade_ProPre = proPre;
            }
            return true;
        }

        /// <summary>
        /// 报价刷新定时器：报价系统取数时间隔为毫秒，否则为秒
        /// </summary>
        private void InitQuoteTimer()
        {
            // In quote-system mode the interval is QuoteRefreshTimeFromQuotas used as is, 1000 by
            // default. Otherwise QuoteRefreshTime is multiplied by 1000, so the default 30 becomes
            // 30000.
            m_QuoteTimer = new Timer();
            if (GlobalValues.TransQuoteDataGetType)
            {
                m_QuoteTimer.Interval = ForeignTwoValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                m_QuoteTimer.Interval = ForeignTwoValues.QuoteRefreshTime * 1000;
            }
            // System.Timers.Timer repeats by default, so GetQuoteData runs every interval until
            // DisposeViewModel stops the timer.
            m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick sends a full server request and then applies the in-place updates
            // described in GetQuoteData.
            GetQuoteData();
        }

        #endregion

        #region 查找

        /// <summary>
        /// 按币种代码取币种
        /// </summary>
        public ForeignTwoCurrType GetTradeCurrTypeByCode(string currType)
        {
            // Returns null when the currency list is not loaded or no code matches exactly.
            if (ForeignTwoValues.ForeignTwoCurrTypes != null)
            {
                foreach (ForeignTwoCurrType item in ForeignTwoValues.ForeignTwoCurrTypes)
                {
                    if (item.currType == currType)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按交易币种代码取货币对
        /// </summary>
        public ForeignTwoTradeProduct GetTradeProductByCode(string currType)
        {
            if (ForeignTwoValues.ForeignTwoTradeProducts != null)
            {
                foreach (ForeignTwoTradeProduct item in ForeignTwoValues.ForeignTwoTradeProducts)
                {
                    // Compares the trade currency that ForeignTwoRules.TradeCurrOf derives from
                    // the product's currs string; the first match wins.
                    if (ForeignTwoRules.TradeCurrOf(item.currs) == currType)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按报价的两个币种取货币对（货币对"买币种|卖币种"）
        /// </summary>
        private ForeignTwoTradeProduct GetTradeProductByCurrs(string buyCurr, string sellCurr)
        {
            if (ForeignTwoValues.ForeignTwoTradeProducts != null)
            {
                foreach (ForeignTwoTradeProduct item in ForeignTwoValues.ForeignTwoTradeProducts)
                {
                    // This is an exact string comparison, so order matters: buy A with sell B
                    // matches "A|B" but not "B|A".
                    if (item.currs == buyCurr + "|" + sellCurr)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search by Procode. GetQuoteData's update path finds quotes only because
        /// SetQuoteInfo set Procode on the first fetch.
        /// </summary>
        private Quote GetQuoteByProcode(string procode)
        {
            foreach (Quote q in Quotes)
            {
                if (q.Procode == procode)
                {
                    return q;
                }
            }
            return null;
        }

        /// <summary>
        /// 取某交易币种的报价（方法名沿用"ID"，参数为币种）
        /// </summary>
        public Quote GetForeignTwoQuoteByID(ForeignTwoCurrType currType)
        {
            if (currType == null)
            {
                return null;
            }
            // Matches on the tradeCurrType that SetQuoteInfo stored and returns the first hit.
            foreach (Quote q in Quotes)
            {
                if (q.tradeCurrType == currType.currType)
                {
                    return q;
                }
            }
            return null;
        }

        /// <summary>
        /// 某币种按当前交易方向的实时价格：买入取客户买入价，卖出取客户卖出价；无报价时为空
        /// </summary>
        public string RealtimeTrade_GetTradePrice(ForeignTwoCurrType currType)
        {
            Quote quote = GetForeignTwoQuoteByID(currType);
            if (quote == null)
            {
                return string.Empty;
            }
            return Trade_Orientation ? quote.cBuyRate : quote.cSellRate;
        }

        /// <summary>
        /// 挂单金额：交易金额×挂单价格
        /// </summary>
        public string StayTrade_CalculateTotalAmount(string price)
        {
            // The amount is read from Trade_TransAmt at call time, not passed in; the arithmetic
            // is done by ForeignTwoRules.TotalAmount.
            return ForeignTwoRules.TotalAmount(Trade_TransAmt, price);
        }

        /// <summary>
        /// 是否在交易时间内，同时设置交易区的显示
        /// </summary>
        public bool CheckTradeTime(string tradeTime)
        {
            // Checks against GlobalValues.ServerTime and the TradeDate loaded at initialisation. A
            // false result also collapses the trade area.
            bool isAllow = ForeignTwoRules.IsInTradeTime(tradeTime, ForeignTwoValues.TradeDate, GlobalValues.ServerTime);
            Trade_IsTradeShow = isAllow ? Visibility.Visible : Visibility.Collapsed;
            return isAllow;
        }

        #endregion
    }
}
