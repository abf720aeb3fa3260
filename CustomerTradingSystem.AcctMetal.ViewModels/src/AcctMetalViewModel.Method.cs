/*
 * Loads the account precious-metal trading setup from the server, keeps quotes for the tradable
 * products current, and picks the product and direction for a trade. InitAcctMetalInfo fills the
 * shared static AcctMetalValues and builds m_RegProductList, a "|"-joined list of product IDs.
 * InitQuoteData relies on both, so it must run afterwards. InitQuoteData optionally registers that
 * list with the native quote source, fetches once through GetQuoteData and, if any quotes came
 * back, starts m_QuoteTimer, whose ticks call GetQuoteData again. GetQuoteData merges each quote
 * with its product record, fills Quotes and QuotesForPic on the first pass and only updates prices
 * later.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;

using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;


namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 初始化
        /// <summary>初始化账户贵金属交易信息</summary>
        /// <returns>是否成功</returns>
        private bool InitAcctMetalInfo()
        {
            //获取账户贵金属默认交易信息
            AcctMetalTradeLongResponse AcctMetalTradeLongResp = GlobalValues.IsSimulationGame ? AcctMetalRequest.AcctMetalTradeLongRequestForSimGame() : AcctMetalRequest.AcctMetalTradeLongRequest();

            // Returns true for TradeFlag "0" when every required page and at least one product are
            // present, and also for TradeFlag "2". A null reply, any other flag or a failed check
            // returns false.
            if (AcctMetalTradeLongResp == null)
            {
                this.WriteRuntimeLog("调用方法[InitAcctMetalInfo]异常。AcctMetalTradeLongResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
            }
            else
            {
                if (AcctMetalTradeLongResp.TradeFlag == "0")
                {
                    #region 初试化配置项
                    // RenovateInterval is in seconds, since the timer multiplies it by 1000, and
                    // defaults to 30. The quote-source interval is used directly as milliseconds
                    // and defaults to 1000.
                    if (!int.TryParse(AcctMetalTradeLongResp.RenovateInterval, out AcctMetalValues.QuoteRefreshTime))
                    {
                        AcctMetalValues.QuoteRefreshTime = 30;
                    }

                    if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out AcctMetalValues.QuoteRefreshTimeFromQuotas))//此交易类型不在后台返回退取
                    {
                        AcctMetalValues.QuoteRefreshTimeFromQuotas = 1000;
                    }

                    // A TradeDate that does not parse leaves DateTime.MinValue.
                    if (!DateTime.TryParse(AcctMetalTradeLongResp.TradeDate, out AcctMetalValues.TradeDate))
                    {
                        AcctMetalValues.TradeDate = DateTime.MinValue;
                    }
                    DateTime.TryParse(AcctMetalTradeLongResp.TradeDate, out AcctMetalValues.TradeDate);

                    // These values are copied into the static AcctMetalValues before the page
                    // check below, so they stay set even when that check returns false.
                    AcctMetalValues.AcctGoldAcctNo = AcctMetalTradeLongResp.AcctGoldAcctNo;
                    AcctMetalValues.AcctGoldCard = AcctMetalTradeLongResp.AcctGoldCard;
                    AcctMetalValues.AcctGoldCardAcctNo = AcctMetalTradeLongResp.AcctGoldCardAcctNo;
                    AcctMetalValues.AcctGoldEntrustTran = AcctMetalTradeLongResp.AcctGoldEntrustTran;
                    AcctMetalValues.AcctGoldTran = AcctMetalTradeLongResp.AcctGoldTran;
                    AcctMetalValues.AcctGoldMarginAcctNum = AcctMetalTradeLongResp.AcctGoldMarginAcctNum;
                    AcctMetalValues.ComUnite = AcctMetalTradeLongResp.ComUnite;
                    AcctMetalValues.Fee = AcctMetalTradeLongResp.Fee;
                    AcctMetalValues.FeeName = AcctMetalTradeLongResp.FeeName;
                    AcctMetalValues.MakeDefaultPage = AcctMetalTradeLongResp.MakeDefaultPage;
                    AcctMetalValues.MobileNo = AcctMetalTradeLongResp.MobileNo;
                    AcctMetalValues.MyAcctGoldPage = AcctMetalTradeLongResp.MyAcctGoldPage;
                    AcctMetalValues.MyGoldPricePage = AcctMetalTradeLongResp.MyGoldPricePage;
                    AcctMetalValues.MyProActive = AcctMetalTradeLongResp.MyProActive;
                    AcctMetalValues.MyProPage = AcctMetalTradeLongResp.MyProPage;
                    AcctMetalValues.MyRepealActive = AcctMetalTradeLongResp.MyRepealActive;
                    AcctMetalValues.MyResProActive = AcctMetalTradeLongResp.MyResProActive;
                    AcctMetalValues.MyResProWait = AcctMetalTradeLongResp.MyResProWait;
                    AcctMetalValues.OpenDate = AcctMetalTradeLongResp.OpenDate;
                    AcctMetalValues.QueryResPage = AcctMetalTradeLongResp.QueryResPage;
                    AcctMetalValues.RepealPage = AcctMetalTradeLongResp.RepealPage;
                    AcctMetalValues.ComAllType = AcctMetalTradeLongResp.ComAllType;
                    AcctMetalValues.investAcctStat = AcctMetalTradeLongResp.investAcctStat;
                    AcctMetalValues.SignAgreementTips = AcctMetalTradeLongResp.SignAgreementTips;
                    AcctMetalValues.SignAgreementPage = AcctMetalTradeLongResp.SignAgreementPage;
                    AcctMetalValues.cashSign_S = AcctMetalTradeLongResp.cashSign_S;
                    AcctMetalValues.fmtaComInfo_match_trade = AcctMetalTradeLongResp.fmtaComInfo_match_trade;
                    AcctMetalValues.FundsApplyPage = AcctMetalTradeLongResp.FundsApplyPage;
                    AcctMetalValues.RiskTestPage = AcctMetalTradeLongResp.RiskTestPage;

                    // The global discount switch is reset first, so it stays off in the simulation
                    // interface and whenever isAreaDeRate is not "1".
                    GlobalValues.isAreaDeRate = false;
                    if (!(GlobalValues.IsSimulationInterface))//非模拟优惠开关
                    {
                        // An empty isAreaDeRate in the reply keeps the qurryDeRate and
                        // isAreaDeRate values already held in AcctMetalValues from an earlier
                        // load.
                        if (!string.IsNullOrEmpty(AcctMetalTradeLongResp.isAreaDeRate))
                        {
                            AcctMetalValues.qurryDeRate = AcctMetalTradeLongResp.qurryDeRate;
                            AcctMetalValues.isAreaDeRate = AcctMetalTradeLongResp.isAreaDeRate;
                        }
                        if (AcctMetalValues.isAreaDeRate == "1")
                        {
                            this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.Unkown;
                            GlobalValues.isAreaDeRate = true;//开启优惠开关
                        }
                        else
                        {
                            this.FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.None;
                        }
                    }

                    GlobalValues.returnSimulationGameUrl = AcctMetalTradeLongResp.fmtaComInfo_match_url;

                    // If any of these eight pages is missing, initialisation fails before the
                    // products are loaded and before the SMS defaults are set.
                    if (string.IsNullOrEmpty(AcctMetalValues.MakeDefaultPage) || string.IsNullOrEmpty(AcctMetalValues.MyProPage)
                        || string.IsNullOrEmpty(AcctMetalValues.MyAcctGoldPage) || string.IsNullOrEmpty(AcctMetalValues.MyGoldPricePage)
                        || string.IsNullOrEmpty(AcctMetalValues.AcctGoldTran) || string.IsNullOrEmpty(AcctMetalValues.AcctGoldEntrustTran)
                        || string.IsNullOrEmpty(AcctMetalValues.QueryResPage) || string.IsNullOrEmpty(AcctMetalValues.RepealPage))
                    {
                        return false;
                    }
                    #endregion

                    #region 交易品种
                    // A null or empty product list fails initialisation. A true result after
                    // TradeFlag "0" therefore means AcctMetalTradeProducts holds at least one
                    // product.
                    if (AcctMetalTradeLongResp.ProductIcoll != null)
                    {
                        AcctMetalValues.AcctMetalTradeProducts = new List<AcctMetalTradeProduct>(AcctMetalTradeLongResp.ProductIcoll);
                    }
                    else
                    {
                        return false;
                    }
                    if (AcctMetalValues.AcctMetalTradeProducts == null || AcctMetalValues.AcctMetalTradeProducts.Count == 0)
                    {
                        return false;
                    }

                    List<string> regProductID = new List<string>();
                    foreach (AcctMetalTradeProduct item in AcctMetalValues.AcctMetalTradeProducts)
                    {
                        regProductID.Add(item.productID);
                    }
                    if (regProductID.Count > 0)
                    {
                        // Product IDs keep list order, so products "P1" and "P2" give "P1|P2".
                        // This string is what InitQuoteData registers and what GetQuoteData
                        // requests in subscription mode.
                        m_RegProductList = string.Join("|", regProductID.ToArray());
                    }
                    #endregion

                    #region 设置默认值
                    //设置手机短信默认费用
                    this.StayTrade_SMSFee = AcctMetalValues.Fee;
                    // The fee name gets a trailing full-width colon for display, and the mobile
                    // number shown for SMS confirmation starts as the server value.
                    this.StayTrade_SMSFeeName = AcctMetalValues.FeeName + "：";
                    this.StayTrade_MobileNo = AcctMetalValues.MobileNo;
                    #endregion

                    return true;
                }
                else if (AcctMetalTradeLongResp.TradeFlag == "2")
                {
                    // TradeFlag "2" counts as success but only sets the page to show in the
                    // browser. No configuration or products are loaded, and m_RegProductList is
                    // left as it was.
                    this.OpenBrowseUrl = AcctMetalTradeLongResp.ActionPage;
                    this.IsShowBrowser = true;
                    return true;
                }
                else
                {
                    this.WriteRuntimeLog("调用方法[InitAcctMetalInfo]异常。AcctMetalTradeLongResponse返回TradeFlag不为0。");
                }
            }
            return false;
        }

        /// <summary>初始化行情数据</summary>
        private void InitQuoteData()
        {
            // Registration is attempted only in quote-subscription mode with a non-empty product
            // list, and an empty MarketType is sent as "G1".
            if (GlobalValues.TransQuoteDataGetType)//行情订阅端方式取
            {
                if (!string.IsNullOrEmpty(m_RegProductList))
                {
                    int quote_result = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "G1" : GlobalValues.MarketType, m_RegProductList, "", "");
                    // A result of 0 sets m_IsRegQuote, and 1 logs and returns without fetching or
                    // starting the timer. Any other result goes on to the fetch with the flag
                    // unchanged.
                    if (quote_result == 0)//注册品种行情数据成功
                    {
                        m_IsRegQuote = true;
                    }
                    else if (quote_result == 1)//注册品种行情数据失败
                    {
                        this.WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                        return;
                    }
                }
            }

            GetQuoteData();
            // With no quotes, the quote area is hidden and no timer is started, so no later
            // refresh happens.
            if (this.Quotes.Count == 0)
            {
                this.IsShowQuote = Visibility.Collapsed;
            }
            else if (this.Quotes.Count > 0)
            {
                this.IsShowQuote = Visibility.Visible;
                InitQuoteTimer();
            }
        }

        /// <summary>获取行情数据</summary>
        private void GetQuoteData()
        {
            AcctMetalQuoteResponse AcctMetalQuoteResp = null;

            // The HTTP request passes ProType "1" for AcctMetalBuySend and "2" otherwise. The
            // subscription path passes the product list with 0 or 1 for the same choice.
            if (!GlobalValues.TransQuoteDataGetType)//http请求方式取
            {
                string ProType = "";
                if (this.CurrentProduct == Products.AcctMetalBuySend)
                {
                    ProType = "1";
                }
                else
                {
                    ProType = "2";
                }
                AcctMetalQuoteResp = AcctMetalRequest.AcctMetalQuoteRequest(ProType);
            }
            else//行情订阅端方式取
            {
                AcctMetalQuoteResp = AcctMetalRequest.AcctMetalQuoteRequestFromQuotas(m_RegProductList, this.CurrentProduct == Products.AcctMetalBuySend ? 0 : 1);
            }

            // A null reply, a null product collection or any TradeFlag other than "0" leaves
            // Quotes and QuotesForPic unchanged.
            if (AcctMetalQuoteResp == null)
            {
                this.WriteRuntimeLog("调用方法[GetQuoteData]异常。AcctMetalQuoteResponse为null，超时或网络异常。");
                return;
            }

            if (AcctMetalQuoteResp.TradeFlag == "0")
            {
                if (AcctMetalQuoteResp.ProductIcoll == null)
                {
                    return;
                }

                List<Quote> QuoteList = new List<Quote>(AcctMetalQuoteResp.ProductIcoll);

                List<Quote> removeList = new List<Quote>();
                foreach (Quote quote in QuoteList)
                {
                    Quote temp_quote = quote;

                    bool getRealProduct = false;
                    // When AcctMetalTradeProducts is null, no quote is enriched and none is
                    // removed.
                    if (AcctMetalValues.AcctMetalTradeProducts != null)
                    {
                        string quotabuy = "";
                        string quotasell = "";
                        string minunitbuy = "";
                        string minunitsell = "";

                        foreach (AcctMetalTradeProduct realProduct in AcctMetalValues.AcctMetalTradeProducts)
                        {
                            // Only the first product with a matching productID is used. Its name,
                            // trading time, unit, currency, lot limits and precision are copied
                            // onto the quote.
                            if (realProduct.productID == temp_quote.productID)
                            {
                                temp_quote.productName = realProduct.productName;
                                temp_quote.TradeTime = realProduct.tradeTime;
                                temp_quote.unit = realProduct.transunits;
                                temp_quote.SettleCurrType = realProduct.tradeCurr;
                                // Quotes settled in currency "001" get CashSign "0", and other
                                // currencies keep the CashSign from the reply.
                                if (temp_quote.SettleCurrType=="001")
                                    temp_quote.CashSign = "0";

                                quotabuy = realProduct.quotabuy;
                                quotasell = realProduct.quotasell;
                                minunitbuy = realProduct.minunitbuy;
                                minunitsell = realProduct.minunitsell;

                                temp_quote.InputAmtBuyTipMsg = "最低数量：" + quotabuy + realProduct.transunits + "，最小递增：" + minunitbuy + realProduct.transunits;//设置买入数量提示信息
                                temp_quote.InputAmtSellTipMsg = "最低数量：" + quotasell + realProduct.transunits + "，最小递增：" + minunitsell + realProduct.transunits;//设置卖出数量提示信息

                                temp_quote.CurrentProduct = this.CurrentProduct;
                                temp_quote.CashSigns = realProduct.cashSigns;

                                int tradePre = 0;
                                // A tradePre that does not parse leaves Trade_ProPre at the
                                // quote's existing value.
                                if (int.TryParse(realProduct.tradePre, out tradePre))
                                {
                                    temp_quote.Trade_ProPre = tradePre;
                                }

                                getRealProduct = true;
                                break;
                            }
                        }
                        // Quotes with no matching product are collected here and removed after the
                        // loop, because QuoteList cannot be changed while it is being enumerated.
                        if (!getRealProduct)
                        {
                            removeList.Add(temp_quote);
                        }
                    }
                }
                foreach (Quote item in removeList)
                {
                    QuoteList.Remove(item);
                }

                #region 更新产品信息对象集合
                // Only the first pass, with Quotes empty, builds both bound collections; later
                // passes only update quotes already present.
                if (this.Quotes.Count == 0)//第一次绑定
                {
                    ObservableCollection<Quote> quoteCollection = new ObservableCollection<Quote>();
                    ObservableCollection<Quote> quoteCollection1 = new ObservableCollection<Quote>();

                    // PicPricePosition holds "###"-separated entries, each a productID or
                    // "productID|flag". A flag of "0" unlocks the quote and any other value locks
                    // it, so "P2|0###P1" puts P2 first unlocked, then P1.
                    string[] PicPricePositions = Regex.Split(this.PicPricePosition, "###", RegexOptions.IgnoreCase);

                    foreach (string PicPricePosition in PicPricePositions)
                    {
                        Quote q = null;
                        foreach (Quote temp in QuoteList)
                        {
                            Quote temp_quote = temp;
                            if (PicPricePosition.IndexOf('|') > -1)
                            {
                                string[] temp_ = PicPricePosition.Split('|');
                                if (temp_quote.productID == temp_[0])
                                {
                                    temp_quote.IsLock = temp_[1] == "0" ? false : true;
                                    q = temp_quote;
                                    break;
                                }
                            }
                            else
                            {
                                if (temp_quote.productID == PicPricePosition)
                                {
                                    q = temp_quote;
                                    break;
                                }
                            }
                        }
                        // Entries that name no known product are skipped, and a product named
                        // twice is added once.
                        if (q != null && !quoteCollection.Contains(q))
                        {
                            quoteCollection.Add(q);
                        }
                    }

                    // Quotes not named in PicPricePosition are appended after the named ones, in
                    // QuoteList order.
                    if (quoteCollection.Count < QuoteList.Count)
                    {
                        foreach (Quote q2 in QuoteList)
                        {
                            Quote temp_quote = q2;

                            bool has = false;
                            foreach (Quote item in quoteCollection)
                            {
                                if (item.productID == temp_quote.productID)
                                {
                                    has = true;
                                }
                            }
                            if (!has)
                            {
                                quoteCollection1.Add(temp_quote);
                            }
                        }
                        foreach (Quote item in quoteCollection1)
                        {
                            Quote temp_quote = item;
                            quoteCollection.Add(temp_quote);
                        }
                    }
                    
                    foreach (var item in quoteCollection)//图片产品行情列表
                    {
                        QuotesForPic.Add(item);
                    }

                    // Quotes keeps the plain QuoteList order, unlike QuotesForPic, which follows
                    // PicPricePosition first.
                    foreach (Quote item in QuoteList)//下拉产品行情列表
                    {
                        Quote temp_quote = item;
                        this.Quotes.Add(temp_quote);
                    }
                }
                else
                {
                    // Later passes refresh only the name, rise sign, unit and five prices. Quotes
                    // missing from Quotes are not added, and fields such as TradeTime, tip
                    // messages and IsLock keep their first-pass values.
                    foreach (Quote quote in QuoteList)
                    {
                        foreach (Quote temp in this.Quotes)
                        {
                            Quote temp_quote = temp;
                            if (temp_quote.productID == quote.productID)
                            {
                                temp_quote.productName = quote.productName;
                                temp_quote.riseSign = quote.riseSign;
                                temp_quote.unit = quote.unit;

                                temp_quote.buyRate = quote.buyRate;
                                temp_quote.sellRate = quote.sellRate;
                                temp_quote.middPrice = quote.middPrice;
                                temp_quote.highPrice = quote.highPrice;
                                temp_quote.lowPrice = quote.lowPrice;
                                break;
                            }
                        }
                    }
                }
                #endregion

                //绑定交易选中产品
                if (this.RealTimeTrade_TradePrice == "--" && this.Trade_SelectedProduct != null)
                {
                    // The trade price is filled from the quote only while it still shows the "--"
                    // placeholder and a product is selected.
                    this.RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(this.Trade_SelectedProduct);
                }
            }
            else if (AcctMetalQuoteResp.TradeFlag == "8")
            {
                //暂无此情况
            }
        }

        /// <summary>刷新产品交易品种状态</summary>
        private void RefreshQuoteDataCurrentProduct()
        {
            foreach (Quote quote in this.Quotes)
            {
                // Copies this view model's CurrentProduct onto every quote in Quotes, so each
                // quote reflects the product currently chosen.
                quote.CurrentProduct = this.CurrentProduct;
            }
        }

        #endregion

        #region 行情
        /// <summary>初始化行情定时器</summary>
        private void InitQuoteTimer()
        {
            // In subscription mode the interval is QuoteRefreshTimeFromQuotas milliseconds;
            // otherwise it is QuoteRefreshTime seconds, so the default 30 gives 30000 ms.
            m_QuoteTimer = new System.Timers.Timer();
            if (GlobalValues.TransQuoteDataGetType)
            {
                m_QuoteTimer.Interval = AcctMetalValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                m_QuoteTimer.Interval = AcctMetalValues.QuoteRefreshTime * 1000;
            }
            // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread, and
            // GetQuoteData runs off the UI thread on every tick.
            m_QuoteTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        /// <summary>行情定时事件</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_QuoteTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            #region 定时获取行情数据
            GetQuoteData();
            #endregion
        }

        /// <summary>结束请求行情</summary>
        public void StopQuoteTimer()
        {
            // Stop leaves the timer object in place, and calling this before InitQuoteTimer has
            // run does nothing.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
            }
        }
        #endregion

        #region 交易
        /// <summary>设置交易必要信息</summary>
        /// <param name="quote">行情</param>
        public void SetTradeInfo(Quote quote)
        {
            // Searches TradeProducts rather than AcctMetalTradeProducts. A quote with no matching
            // product shows a message and leaves Trade_SelectedProduct and Trade_Orientation
            // unchanged.
            bool prdExit = false;
            AcctMetalTradeProduct prd = null;
            foreach (var item in this.TradeProducts)
            {
                if (item.productID == quote.productID)
                {
                    prdExit = true;
                    prd = item;
                    break;
                }
            }
            if (!prdExit)
            {
                this.WriteRuntimeLog("行情列表选中的交易品种在账户贵金属产品列表中没有找到。productID=" + quote.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }

            this.Trade_SelectedProduct = prd;

            // The direction depends on product and account status. AcctMetalBuySend gives true
            // unless investAcctStat is "2", AcctMetalSendBuy gives the reverse, and any other
            // product leaves Trade_Orientation as it was.
            if (this.CurrentProduct == Products.AcctMetalBuySend)
            {
                if (AcctMetalValues.investAcctStat == "2")
                {
                    this.Trade_Orientation = false;
                }
                else
                {
                    this.Trade_Orientation = true;
                }
            }
            else if (this.CurrentProduct == Products.AcctMetalSendBuy)
            {
                if (AcctMetalValues.investAcctStat == "2")
                {
                    this.Trade_Orientation = true;
                }
                else
                {
                    this.Trade_Orientation = false;
                }
            }
        }
        #endregion

        #region 通用
        /// <summary>根据产品ID获取账户贵金属产品</summary>
        /// <param name="productID">品种代码</param>
        /// <returns>账户贵金属产品</returns>
        public AcctMetalTradeProduct GetAcctMetalProductFromID(string productID)
        {
            // Returns the first product whose ID matches, or null when the list is null or no ID
            // matches.
            if (AcctMetalValues.AcctMetalTradeProducts != null)
            {
                foreach (AcctMetalTradeProduct item in AcctMetalValues.AcctMetalTradeProducts)
                {
                    if (item.productID == productID)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>根据产品ID获取账户贵金属行情</summary>
        /// <param name="productID">品种代码</param>
        /// <returns>账户贵金属行情</returns>
        public Quote GetAcctMetalQuoteByID(string productID)
        {
            // Searches only Quotes, so it returns null until a GetQuoteData pass has filled that
            // collection.
            foreach (Quote item in this.Quotes)
            {
                if (item.productID == productID)
                {
                    return item;
                }
            }
            return null;
        }
        #endregion
    }
}
