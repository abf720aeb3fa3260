/*
 * Polls forex quotes on a timer, keeps only the tradable currency pairs, and maintains the quote
 * collections the view binds to, alongside account balance and product queries. InitQuoteTimer
 * starts a System.Timers.Timer whose Elapsed handler calls GetQuoteData on a thread-pool thread.
 * The first response with TradeFlag "0" that reaches the build step fills BaseQuotes, CrossQuotes,
 * AllQuotes, their chart-ordered counterparts and the self-defined lists; while those lists hold
 * quotes, later responses only copy prices into the Quote objects already there. Because the same
 * Quote instances sit in several lists, one update reaches all of them. GetForexQuoteByID and
 * SetTradeInfo read those lists to link a quote to the trade area, while the account methods send
 * requests and turn the responses into lists, message boxes or a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data;
using System.Text.RegularExpressions;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Timers;
using CustomerTradingSystem.Common.Views.Views;
using System.ComponentModel;

namespace CustomerTradingSystem.Forex.ViewModels.ViewModels
{
    /// <summary>
    /// 现汇行情ViewModel
    /// </summary>
    public partial class ForexViewModel : ViewModelBase
    {
        /// <summary>
        /// 从报价系统获取主推消息
        /// </summary>
        private void GetQuoteData()
        {
            // Fetches one quote snapshot and merges it into the view model's lists; the method
            // returns nothing, so every result lands in the shared collections.
            ForexQuoteResponse forexQuoteResponse = null;

            // The same GlobalValues.TransQuoteDataGetType flag also chooses the timer interval in
            // InitQuoteTimer, so the data source and the polling rate switch together: true uses
            // the quota request keyed by m_RegProductList, false uses the plain quote request.
            if (GlobalValues.TransQuoteDataGetType)
            {
                forexQuoteResponse = ForexRequest.ForexQuoteRequestFromQuotas(m_RegProductList);
            }
            else
            {
                forexQuoteResponse = ForexRequest.ForexQuoteRequest();
            }

            // A null response is treated as a timeout or network failure; it is logged, and the
            // existing quotes stay as they are until the next tick.
            if (forexQuoteResponse == null)
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。forexQuoteResponse为null，超时或网络异常。");
                return;
            }
            // Only TradeFlag "0" changes data. "8" (no data) is ignored on purpose below, and any
            // other flag also leaves the lists untouched without being logged.
            if (forexQuoteResponse.TradeFlag == "0")
            {
                // A "0" response with no product collection does nothing.
                if (forexQuoteResponse.ProductIcoll == null)
                {
                    return;
                }
                // Works on a copy, so the filtering below removes items from this local list and
                // not from the response's own collection.
                List<Quote> quoteList = new List<Quote>(forexQuoteResponse.ProductIcoll);
                
                // 确定产品可交易
                List<Quote> toRemove = new List<Quote>();
                // A quote is kept only when some ForexTradeProduct has currs "buy|sell" equal to
                // the quote's BUYCURR and SELLCURR in that order; a reversed pair does not match.
                foreach (Quote t_Quote in quoteList)
                {
                    // 对于每个行情数据，当其buy-curr & sell-curr不在可交易列表中时，移除这条行情数据
                    bool t_Remove = false;
                    // When ForexTradeProducts is null the filter is skipped entirely, so every
                    // quote survives but none of them gets the enrichment below.
                    if (ForexValues.ForexTradeProducts != null)
                    {
                        foreach (ForexTradeProduct t_Product in ForexValues.ForexTradeProducts)
                        {
                            // Entries whose currs does not split into exactly two parts are passed
                            // over rather than treated as errors.
                            string[] t_TradeProduct = t_Product.currs.Split('|');
                            if (t_TradeProduct.Length == 2)
                            {
                                if (t_TradeProduct[0] == t_Quote.BUYCURR && t_TradeProduct[1] == t_Quote.SELLCURR)
                                {
                                    // procode becomes CurrPairId, the key that every later lookup,
                                    // chart ordering and price update matches on.
                                    t_Quote.CurrPairId = t_Product.procode;

                                    ForexCurrType t_BuyCurr = GetTradeCurrTypeByCode(t_Quote.BUYCURR);
                                    ForexCurrType t_SellCurr = GetTradeCurrTypeByCode(t_Quote.SELLCURR);
                                    // If either currency code is unknown to
                                    // GetTradeCurrTypeByCode, the product search ends here with
                                    // t_Remove still false. The quote is then dropped even though
                                    // its pair is listed as tradable.
                                    if (t_BuyCurr == null || t_SellCurr == null)
                                    {
                                        break;
                                    }
                                    // Display names join the two currencies as "buy/sell"; for
                                    // example, names A and B give "A/B".
                                    t_Quote.CurrPairCNName = t_BuyCurr.currCNName + "/" + t_SellCurr.currCNName;
                                    t_Quote.CurrPairENName = t_BuyCurr.currENName + "/" + t_SellCurr.currENName;

                                    t_Quote.CurrentProduct = CurrentProduct;

                                    t_Quote.tradeCurrType = t_BuyCurr.currENName;
                                    // The buy tip uses the product's buy limit and step followed
                                    // by the buy currency's Chinese name, and the sell tip uses
                                    // the sell limit and step with the sell currency's name. A buy
                                    // limit of 100 and step of 10 put 100 and 10 into the buy tip.
                                    t_Quote.InputAmtBuyTipMsg = "最低金额：" + t_Product.limit_ins_buy + t_BuyCurr.currCNName + "，最小递增：" + t_Product.step_ins_buy + t_BuyCurr.currCNName;
                                    t_Quote.InputAmtSellTipMsg = "最低金额：" + t_Product.limit_ins_sell + t_SellCurr.currCNName + "，最小递增：" + t_Product.step_ins_sell + t_SellCurr.currCNName;

                                    t_Quote.CashSigns = ForexValues.CashSigns;
                                    
                                    // 交易区追加交易时间、买入/卖出保留小数位数的赋值
                                    t_Quote.TradeTime = t_Product.tradeTime;
                                    int t_BuyProPre = 0;
                                    // sswr is parsed as an integer precision. When it is not
                                    // numeric, the existing precision values are left unchanged.
                                    // The buy precision also serves as Trade_ProPre.
                                    if (int.TryParse(t_BuyCurr.sswr, out t_BuyProPre))
                                    {
                                        t_Quote.Buy_ProPre = t_BuyProPre;
                                        t_Quote.Trade_ProPre = t_BuyProPre;
                                    }
                                    int t_SellProPre = 0;
                                    if (int.TryParse(t_SellCurr.sswr, out t_SellProPre))
                                    {
                                        t_Quote.Sell_ProPre = t_SellProPre;
                                    }

                                    // Here t_Remove true means the quote matched and is kept; the
                                    // break stops at the first matching product.
                                    t_Remove = true;
                                    break;
                                }
                            }
                        }
                        if (!t_Remove)
                        {
                            toRemove.Add(t_Quote);
                        }
                    }
                }
                // Removal waits until after the scan because changing quoteList inside the foreach
                // above would throw InvalidOperationException.
                foreach (Quote q in toRemove)
                {
                    quoteList.Remove(q);
                }
                // 确定划分基本货币 和 交叉货币
                if (BaseQuotes.Count == 0 && CrossQuotes.Count == 0)
                {
                    // This branch runs only while both BaseQuotes and CrossQuotes are empty, so
                    // the first data-bearing response builds every list and later ones go to the
                    // refresh branch. BaseCurrs is a '#'-separated list of "buy|sell" items, such
                    // as "A|B#C|D".
                    string[] baseCurrs = ForexValues.BaseCurrs.Split(new char[] { '#' });
                    foreach (Quote q in quoteList)
                    {
                        // Every filtered quote goes into AllQuotes, whether it is classed as base
                        // or cross.
                        AllQuotes.Add(q);
                        foreach (string item in baseCurrs)
                        {
                            string[] t_BaseCurr = item.Split(new char[] { '|' });
                            // A malformed item (not exactly two parts) is logged once for each
                            // quote it is checked against, and matching continues with the next
                            // item.
                            if (t_BaseCurr.Length == 2)
                            {
                                if (q.BUYCURR == t_BaseCurr[0] && q.SELLCURR == t_BaseCurr[1])
                                {
                                    BaseQuotes.Add(q);
                                    break;
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("基本币种对服务器返回格式有误。值为：" + item);
                            }
                        }
                    }
                    // Cross quotes are the filtered quotes that matched no base pair, so
                    // BaseQuotes and CrossQuotes split quoteList between them.
                    foreach (Quote q in quoteList)
                    {
                        if (!BaseQuotes.Contains(q))
                        {
                            CrossQuotes.Add(q);
                        }
                    }

                    // These are scratch lists: the ordered base list, the ordered cross list, and
                    // notExistsPicOC for quotes the server ordering leaves out.
                    ObservableCollection<Quote> basePicOC = new ObservableCollection<Quote>();
                    ObservableCollection<Quote> crossPicOC = new ObservableCollection<Quote>();
                    ObservableCollection<Quote> notExistsPicOC = new ObservableCollection<Quote>();
                    // PicPricePosition holds "<base order>@<cross order>". Without exactly one
                    // '@', both ordered lists stay empty, and the completion step below appends
                    // all quotes in their list order.
                    string[] picSortArray = PicPricePosition.Split(new char[] { '@' });
                    if (picSortArray.Length == 2)
                    {
                        // 基本币种
                        string[] basePicSortArray = Regex.Split(picSortArray[0], "###", RegexOptions.IgnoreCase);
                        // Each "###"-separated entry is either "id" or "id|flag". For "P1|0###P2",
                        // P1 comes first with IsLock false and P2 second with IsLock unchanged;
                        // any flag other than "0" sets IsLock true. Entries that name no held pair
                        // are skipped.
                        foreach (string basecurr in basePicSortArray)
                        {
                            Quote selectItem = null;
                            foreach (Quote q in BaseQuotes)
                            {
                                if (basecurr.IndexOf('|') > -1)
                                {
                                    // Only the first two parts are read. With "id|" the flag is
                                    // the empty string, which is not "0", so the pair is locked.
                                    string[] isLockArray = basecurr.Split(new char[] { '|' });
                                    if (q.CurrPairId == isLockArray[0])
                                    {
                                        q.IsLock = isLockArray[1] == "0" ? false : true;
                                        selectItem = q;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (q.CurrPairId == basecurr)
                                    {
                                        selectItem = q;
                                        break;
                                    }
                                }
                            }
                            if (selectItem != null)
                            {
                                // The Contains check keeps a pair listed twice in the ordering
                                // from appearing twice in the chart list.
                                if (!basePicOC.Contains(selectItem))
                                {
                                    basePicOC.Add(selectItem);
                                }
                            }
                        }
                        // 交叉币种
                        string[] basePicSortArray1 = Regex.Split(picSortArray[1], "###", RegexOptions.IgnoreCase);
                        // Same parsing as the base ordering, applied to the part after '@' and
                        // matched only against CrossQuotes.
                        foreach (string basecurr in basePicSortArray1)
                        {
                            Quote selectItem = null;
                            foreach (Quote q in CrossQuotes)
                            {
                                if (basecurr.IndexOf('|') > -1)
                                {
                                    string[] isLockArray = basecurr.Split(new char[] { '|' });
                                    if (q.CurrPairId == isLockArray[0])
                                    {
                                        q.IsLock = isLockArray[1] == "0" ? false : true;
                                        selectItem = q;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (q.CurrPairId == basecurr)
                                    {
                                        selectItem = q;
                                        break;
                                    }
                                }
                            }
                            if (selectItem != null)
                            {
                                if (!crossPicOC.Contains(selectItem))
                                {
                                    crossPicOC.Add(selectItem);
                                }
                            }
                        }
                    }
                    // 判断后台传的路图形排序是否只有正常的货币对
                    if (basePicOC.Count < BaseQuotes.Count)
                    {
                        // Base quotes the server ordering did not mention are appended after the
                        // ordered ones, in BaseQuotes order, so every base quote is charted. For
                        // example, three base quotes with ordering "P2" give P2 followed by the
                        // other two.
                        foreach (Quote q in BaseQuotes)
                        {
                            bool toRemove1 = false;
                            foreach (Quote bpq in basePicOC)
                            {
                                if (bpq.CurrPairId == q.CurrPairId)
                                {
                                    toRemove1 = true;
                                }
                            }
                            if (!toRemove1)
                            {
                                notExistsPicOC.Add(q);
                            }
                        }
                        foreach (Quote q in notExistsPicOC)
                        {
                            basePicOC.Add(q);
                        }
                    }
                    // notExistsPicOC is reused as scratch space, so it is cleared before each
                    // fill.
                    notExistsPicOC.Clear();
                    // Same completion step for the cross chart list.
                    if (crossPicOC.Count < CrossQuotes.Count)
                    {
                        foreach (Quote q in CrossQuotes)
                        {
                            bool toRemove1 = false;
                            foreach (Quote cpq in crossPicOC)
                            {
                                if (cpq.CurrPairId == q.CurrPairId)
                                {
                                    toRemove1 = true;
                                }
                            }
                            if (!toRemove1)
                            {
                                notExistsPicOC.Add(q);
                            }
                        }
                        foreach (Quote q in notExistsPicOC)
                        {
                            crossPicOC.Add(q);
                        }
                    }
                    notExistsPicOC.Clear();
                    // 加到图形数据
                    foreach (Quote q in basePicOC)
                    {
                        // The chart collections receive the same Quote instances as BaseQuotes and
                        // CrossQuotes, so later price updates on those objects also reach the
                        // charts.
                        BaseQuotesForPic.Add(q);
                    }
                    foreach (Quote q in crossPicOC)
                    {
                        CrossQuotesForPic.Add(q);
                    }

                    // 全部币种
                    ObservableCollection<Quote> allPicOC = new ObservableCollection<Quote>();
                    notExistsPicOC.Clear();
                    // AllCurrPicPricePosition uses the same "id" or "id|flag" entries separated by
                    // "###", with no '@' part, and is matched against every filtered quote.
                    string[] allCurrPicSortArray = Regex.Split(AllCurrPicPricePosition, "###", RegexOptions.IgnoreCase);
                    foreach (string allCurr in allCurrPicSortArray)
                    {
                        Quote selectItem = null;
                        foreach (Quote q in quoteList)
                        {
                            if (allCurr.IndexOf('|') > -1)
                            {
                                string[] allCurrPicSortArrayDetail = allCurr.Split(new char[] { '|' });
                                if (q.CurrPairId == allCurrPicSortArrayDetail[0])
                                {
                                    q.IsLock = allCurrPicSortArrayDetail[1] == "0" ? false : true;
                                    selectItem = q;
                                    break;
                                }
                            }
                            else
                            {
                                if (q.CurrPairId == allCurr)
                                {
                                    selectItem = q;
                                    break;
                                }
                            }
                        }
                        if (selectItem != null)
                        {
                            if (!allPicOC.Contains(selectItem))
                            {
                                allPicOC.Add(selectItem);
                            }
                        }
                    }
                    notExistsPicOC.Clear();
                    // 判断后台传的路图形排序中自选币种是否有未添加的.
                    if (allPicOC.Count < AllQuotes.Count)
                    {
                        // Unlike the base and cross completion loops, this one stops at the first
                        // match, but the result is the same: quotes the ordering leaves out are
                        // appended in AllQuotes order.
                        foreach (Quote q in AllQuotes)
                        {
                            bool toRemove1 = false;
                            foreach (Quote apoq in allPicOC)
                            {
                                if (apoq.CurrPairId == q.CurrPairId)
                                {
                                    toRemove1 = true;
                                    break;
                                }
                            }
                            if (!toRemove1)
                            {
                                notExistsPicOC.Add(q);
                            }
                        }
                        foreach (Quote q in notExistsPicOC)
                        {
                            allPicOC.Add(q);
                        }
                    }
                    // 加到图形数据
                    foreach (Quote q in allPicOC)
                    {
                        // AllQuotesForPic receives the final combined order.
                        AllQuotesForPic.Add(q);
                    }

                    // 自选币种
                    allPicOC.Clear();
                    notExistsPicOC.Clear();
                    // SelfDefineCurrPairs entries are plain ids separated by "###". No lock flag
                    // is parsed here, so an "id|flag" entry matches nothing.
                    string[] selfDefineCurrSortArray = Regex.Split(SelfDefineCurrPairs, "###", RegexOptions.IgnoreCase);

                    // 清空自选币种集合并添加数据
                    if (SelfDefineQuotes != null && SelfDefineQuotes.Count > 0)
                    {
                        // Both self-defined lists are rebuilt from scratch so their order follows
                        // SelfDefineCurrPairs exactly.
                        SelfDefineQuotes.Clear();
                    }
                    if (SelfDefineQuotesForPic != null && SelfDefineQuotesForPic.Count > 0)
                    {
                        SelfDefineQuotesForPic.Clear();
                    }
                    foreach (string selfDefineCurr in selfDefineCurrSortArray)
                    {
                        foreach (Quote q in AllQuotes)
                        {
                            // Ids not found in AllQuotes are skipped. A matched quote is flagged
                            // IsSelfDefine and added to both lists, so "P3###P1" gives P3 then P1.
                            if (q.CurrPairId == selfDefineCurr)
                            {
                                q.IsSelfDefine = true;
                                // 确定当前顺序
                                SelfDefineQuotes.Add(q);
                                SelfDefineQuotesForPic.Add(q);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // 更新行情
                    foreach (Quote q in quoteList)
                    {

                        // Refresh path: for each incoming quote, the held quote with the same
                        // CurrPairId receives the new names, rise sign, rates, high and low, and
                        // the seven buy and seven sell rate tiers. Incoming quotes with no held
                        // counterpart are not added here.
                        foreach (Quote bbq in BaseQuotes)
                        {
                            if (bbq.CurrPairId == q.CurrPairId)
                            {
                                bbq.CurrPairCNName = q.CurrPairCNName;
                                bbq.CurrPairENName = q.CurrPairENName;
                                bbq.RISESIGN = q.RISESIGN;
                                bbq.CBUYRATE = q.CBUYRATE;
                                bbq.CSELLRATE = q.CSELLRATE;
                                bbq.MIDDLEPRICE = q.MIDDLEPRICE;
                                bbq.maxrate = q.maxrate;
                                bbq.minrate = q.minrate;
                                bbq.fcBuyRate1 = q.fcBuyRate1;
                                bbq.fcBuyRate2 = q.fcBuyRate2;
                                bbq.fcBuyRate3 = q.fcBuyRate3;
                                bbq.fcBuyRate4 = q.fcBuyRate4;
                                bbq.fcBuyRate5 = q.fcBuyRate5;
                                bbq.fcBuyRate6 = q.fcBuyRate6;
                                bbq.fcBuyRate7 = q.fcBuyRate7;

                                bbq.fcSellRate1 = q.fcSellRate1;
                                bbq.fcSellRate2 = q.fcSellRate2;
                                bbq.fcSellRate3 = q.fcSellRate3;
                                bbq.fcSellRate4 = q.fcSellRate4;
                                bbq.fcSellRate5 = q.fcSellRate5;
                                bbq.fcSellRate6 = q.fcSellRate6;
                                bbq.fcSellRate7 = q.fcSellRate7;

                                // buyRate and sellRate are recomputed from the fresh tiers for the
                                // selected preference level; with no level selected they keep
                                // their previous values.
                                if(SelectedPreferLevel != null)
                                {
                                    bbq.buyRate = bbq.GetBuyRate(SelectedPreferLevel.level);
                                    bbq.sellRate = bbq.GetSellRate(SelectedPreferLevel.level);
                                }

                                break;
                            }
                        }

                        // Same copy for cross quotes.
                        foreach (Quote cbq in CrossQuotes)
                        {
                            if (cbq.CurrPairId == q.CurrPairId)
                            {
                                cbq.CurrPairCNName = q.CurrPairCNName;
                                cbq.CurrPairENName = q.CurrPairENName;
                                cbq.RISESIGN = q.RISESIGN;
                                cbq.CBUYRATE = q.CBUYRATE;
                                cbq.CSELLRATE = q.CSELLRATE;
                                cbq.MIDDLEPRICE = q.MIDDLEPRICE;
                                cbq.maxrate = q.maxrate;
                                cbq.minrate = q.minrate;
                                cbq.fcBuyRate1 = q.fcBuyRate1;
                                cbq.fcBuyRate2 = q.fcBuyRate2;
                                cbq.fcBuyRate3 = q.fcBuyRate3;
                                cbq.fcBuyRate4 = q.fcBuyRate4;
                                cbq.fcBuyRate5 = q.fcBuyRate5;
                                cbq.fcBuyRate6 = q.fcBuyRate6;
                                cbq.fcBuyRate7 = q.fcBuyRate7;

                                cbq.fcSellRate1 = q.fcSellRate1;
                                cbq.fcSellRate2 = q.fcSellRate2;
                                cbq.fcSellRate3 = q.fcSellRate3;
                                cbq.fcSellRate4 = q.fcSellRate4;
                                cbq.fcSellRate5 = q.fcSellRate5;
                                cbq.fcSellRate6 = q.fcSellRate6;
                                cbq.fcSellRate7 = q.fcSellRate7;

                                if (SelectedPreferLevel != null)
                                {
                                    cbq.buyRate = cbq.GetBuyRate(SelectedPreferLevel.level);
                                    cbq.sellRate = cbq.GetSellRate(SelectedPreferLevel.level);
                                }

                                break;
                            }
                        }
                        // After the initial build, AllQuotes holds the same objects as BaseQuotes
                        // and CrossQuotes, so this copy writes the same values into an instance
                        // already updated above.
                        foreach (Quote aq in AllQuotes)
                        {
                            if (aq.CurrPairId == q.CurrPairId)
                            {
                                aq.CurrPairCNName = q.CurrPairCNName;
                                aq.CurrPairENName = q.CurrPairENName;
                                aq.RISESIGN = q.RISESIGN;
                                aq.CBUYRATE = q.CBUYRATE;
                                aq.CSELLRATE = q.CSELLRATE;
                                aq.MIDDLEPRICE = q.MIDDLEPRICE;
                                aq.maxrate = q.maxrate;
                                aq.minrate = q.minrate;
                                aq.fcBuyRate1 = q.fcBuyRate1;
                                aq.fcBuyRate2 = q.fcBuyRate2;
                                aq.fcBuyRate3 = q.fcBuyRate3;
                                aq.fcBuyRate4 = q.fcBuyRate4;
                                aq.fcBuyRate5 = q.fcBuyRate5;
                                aq.fcBuyRate6 = q.fcBuyRate6;
                                aq.fcBuyRate7 = q.fcBuyRate7;

                                aq.fcSellRate1 = q.fcSellRate1;
                                aq.fcSellRate2 = q.fcSellRate2;
                                aq.fcSellRate3 = q.fcSellRate3;
                                aq.fcSellRate4 = q.fcSellRate4;
                                aq.fcSellRate5 = q.fcSellRate5;
                                aq.fcSellRate6 = q.fcSellRate6;
                                aq.fcSellRate7 = q.fcSellRate7;

                                if (SelectedPreferLevel != null)
                                {
                                    aq.buyRate = aq.GetBuyRate(SelectedPreferLevel.level);
                                    aq.sellRate = aq.GetSellRate(SelectedPreferLevel.level);
                                }

                                break;
                            }
                        }
                    }
                }
            }
            else if (forexQuoteResponse.TradeFlag == "8")
            {
                //忽略交易区响应为无数据时不再刷行情。  
            }
        }

        /// <summary>
        /// 初始化报价定时器
        /// </summary>
        private void InitQuoteTimer()
        {
            // Each call creates a new timer. Elapsed is raised on a thread-pool thread, so
            // GetQuoteData runs off the UI thread.
            m_QuoteTimer = new System.Timers.Timer();
            if (GlobalValues.TransQuoteDataGetType)
            {
               // QuoteRefreshTimeFromQuotas is used directly as milliseconds, while
               // QuoteRefreshTime below is in seconds: a value of 3 gives 3000 ms.
               m_QuoteTimer.Interval = ForexValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                m_QuoteTimer.Interval =ForexValues.QuoteRefreshTime * 1000;
                
            }
            
            // AutoReset defaults to true, so the handler repeats every interval until
            // StopQuoteTimer is called.
            m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        /// <summary>
        /// 定时器时间到后刷新报价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Passes straight through to GetQuoteData; sender and event arguments are not used.
            GetQuoteData();
        }

        /// <summary>
        /// 停止定时器
        /// </summary>
        public void StopQuoteTimer()
        {
            // Guards against a call before InitQuoteTimer has created the timer. Stop only pauses
            // the timer, which keeps its handler attached.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
            }
        }

        /// <summary>
        /// 将外汇的行情信息设置交易
        /// </summary>
        /// <param name="quote"></param>
        public void SetTradeInfo(Quote quote)
        {
            // Maps the chosen quote onto the trade area's selections by matching currType codes in
            // TradeCurrType. With Trade_Orientation true, BUYCURR becomes the selected buy
            // currency and SELLCURR the selected sell currency; with false they are swapped, so
            // the quote's SELLCURR is the one bought.
            bool isA = false;
            bool isB = false;
            foreach (ForexCurrType item in TradeCurrType)
            {
                ForexCurrType t_CurrType = item;
                if (t_CurrType.currType == quote.BUYCURR)
                {
                    isA = true;
                    if (Trade_Orientation)
                    {
                        Trade_SelectedBuyCurr = t_CurrType;
                    }
                    else
                    {
                        Trade_SelectedSellCurr = t_CurrType;
                    }
                    break;
                }

            }
            foreach (ForexCurrType item in TradeCurrType)
            {
                ForexCurrType t_CurrType = item;
                if (t_CurrType.currType == quote.SELLCURR)
                {
                    isB = true;
                    if (Trade_Orientation)
                    {
                        Trade_SelectedSellCurr = t_CurrType;
                    }
                    else
                    {
                        Trade_SelectedBuyCurr = t_CurrType;
                    }
                    break;
                }
            }

            // The message appears only when neither currency is found. If just one is found, that
            // side is updated and the other keeps its previous selection without any notice.
            if (!isA && !isB)
            {
                WriteRuntimeLog("行情列表选中的交易币种对在交易区币种列表中没有找到。buyCurr=" + quote.BUYCURR + " sellCurr=" + quote.SELLCURR);
                CTSMessageBox.Show("您选择的币种暂时无法交易。");
                return;
            }
        }

        /// <summary>
        /// 按照买卖币种类型查找现汇行情信息
        /// </summary>
        /// <param name="buyCurr">买币种类型</param>
        /// <param name="sellCurr">卖币种类型</param>
        /// <returns></returns>
        public Quote GetForexQuoteByID(ForexCurrType buyCurr, ForexCurrType sellCurr)
        {
            // Looks up a held quote for a currency pair in either direction, so buying B and
            // selling A finds a quote listed as A/B. BaseQuotes are searched before CrossQuotes.
            // Null means no match, which is also the result before the lists are first built.
            foreach (Quote item in BaseQuotes)
            {
                Quote t_Quote = item as Quote;
                if (t_Quote.BUYCURR == buyCurr.currType && t_Quote.SELLCURR == sellCurr.currType)
                {
                    return t_Quote;
                }
                else if (t_Quote.BUYCURR == sellCurr.currType && t_Quote.SELLCURR == buyCurr.currType)
                {
                    return t_Quote;
                }
            }
            foreach (Quote item in CrossQuotes)
            {
                Quote t_Quote = item as Quote;
                if (t_Quote.BUYCURR == buyCurr.currType && t_Quote.SELLCURR == sellCurr.currType)
                {
                    return t_Quote;
                }
                else if (t_Quote.BUYCURR == sellCurr.currType && t_Quote.SELLCURR == buyCurr.currType)
                {
                    return t_Quote;
                }
            }
            return null;
        }


        #region 账户相关

        #region 获得现汇账户信息

        /// <summary>
        /// 从本地变量订阅账户信息
        /// </summary>
        public void GetAccountData()
        {

            // Copies the card number, account number and open date from the shared ForexValues
            // without sending any request.
            Account_CardAcctNo = ForexValues.ForexCard;
            Account_AcctNo = ForexValues.ForexAcctNo;
            OpenDate = ForexValues.OpenDate;
        }


        /// <summary>
        /// 现汇账户余额
        /// </summary>
        /// <returns></returns>
        public List<ForexAccountBalance> GetAccount_Balance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            // With isAsync true, the request runs in a BackgroundWorker and this method returns
            // null at once. The outcome then shows only through GetAccount_Balance_Handle's
            // messages, not through the return value. The synchronous branch returns the handled
            // list.
            if (isAsync)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                // Declared outside the lambdas so the response fetched in DoWork is visible to
                // RunWorkerCompleted.
                ForexAccountResponse forexAccountResponse = null;
                worker.DoWork += (sender, e) =>
                {
                    forexAccountResponse = ForexRequest.ForexAccountRequest("1", isCheckTradeFlag1);
                };
                // RunWorkerCompleted is raised on the synchronization context captured when
                // RunWorkerAsync was called, if there was one; that is where the handler's message
                // boxes are shown.
                worker.RunWorkerCompleted += (sender, e) =>
                {
                    GetAccount_Balance_Handle(isShowMessage, forexAccountResponse, isShowResult);
                };
                worker.RunWorkerAsync();
            }
            else
            {
                // The "1" argument and isCheckTradeFlag1 are passed to ForexAccountRequest
                // unchanged.
                ForexAccountResponse forexAccountResponse = ForexRequest.ForexAccountRequest("1", isCheckTradeFlag1);
                return GetAccount_Balance_Handle(isShowMessage, forexAccountResponse, isShowResult);
            }
            return null;
        }

        /// <summary>
        /// 现汇账户余额 - 结果处理
        /// </summary>
        /// <param name="isShowMessage">是否通过弹框提示报错信息</param>
        /// <param name="forexAccountResponse">返回的数据</param>
        /// <param name="isShowResult">当有数据时是否弹框显示</param>
        /// <returns></returns>
        private List<ForexAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, ForexAccountResponse forexAccountResponse, bool isShowResult)
        {
            // There are three outcomes. Null means network failure and a NetError message.
            // TradeFlag "0" with balances returns them. Any other flag is logged and shows
            // SearchBalanceError. Error dialogs appear only when isShowMessage is true.
            if (forexAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。forexAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (forexAccountResponse.TradeFlag == "0")
            {
                List<ForexAccountBalance> accountBalance = forexAccountResponse.Balances;
                // A "0" response with a null or empty balance list returns null with no log and no
                // message.
                if (accountBalance != null && accountBalance.Count > 0)
                {
                    if (isShowResult)
                    {
                        // 每个币种一行：币种展示信息：可用资金
                        List<string> lines = new List<string>();
                        foreach (ForexAccountBalance b in accountBalance)
                        {
                            // Each line is the display name, or the Chinese name when the display
                            // name is empty, then "：" and the usable amount. A currency shown as X
                            // with 100 available gives "X：100".
                            lines.Add((string.IsNullOrEmpty(b.currTypeDis) ? b.currTypeCN : b.currTypeDis) + "：" + b.usableAmt);
                        }
                        CTSMessageBox.Show(string.Join(Environment.NewLine, lines.ToArray()));
                    }
                    return accountBalance;
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。forexAccountResponse返回TradeFlag不为0。TradeFlag=" + forexAccountResponse.TradeFlag);
                if (isShowMessage)
                {
                    CTSMessageBox.Show(ForexTipMessages.SearchBalanceError);
                }
            }
            return null;
        }


        /// <summary>
        /// 打开余额和明细查询页面
        /// </summary>
        public void GetAccount_Balance()
        {
            // 打开余额和明细查询页面
            m_TransShellModuleService.OpenPoductMenuPage("menuForexAccountBalance", true);
        }
        #endregion

        #region 现汇账户金额转账

        /// <summary>
        /// 账户转账
        /// </summary>
        public void AccountTransfer()
        {
            // 打开页面
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        #endregion

        #region 查询一卡通产品信息

        /// <summary>
        /// 查询一卡通产品信息
        /// </summary>
        /// <returns></returns>
        public List<object> GetProData(bool isShowMessage)
        {
            // Returns either an empty list or exactly three items in a fixed order that callers
            // read by position: the DataTable, the List<CustomDataHeader> and the ProductIcollEx
            // object.
            List<object> returnValue = new List<object>();
            ForexProResponse forexProResponse = ForexRequest.ForexProRequest(isShowMessage);
            if (forexProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。ForexProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else if (forexProResponse.TradeFlag == "0" || forexProResponse.TradeFlag == "8")
            {
                // TradeFlag "8" is parsed like "0" but also stores the server's no-data tip for
                // the view. A null response or any other flag leaves returnValue empty, and other
                // flags are neither logged nor shown.
                if (forexProResponse.TradeFlag == "8")
                {
                    Account_Pro_NoDataTips = forexProResponse.NoDataTips;
                }

                #region 列表数据

                DataTable dataTable = new DataTable();
                List<CustomDataHeader> headerList = new List<CustomDataHeader>();
                ForexPro_ProductIcollEx forexPro_ProductIcollEx = forexProResponse.ProductIcollEx;
                int index = 0;
                // The first entry of ProductIcoll is the header and every later entry is a data
                // row, so index counts entries, not data rows.
                foreach (ForexPro_ProductIcoll item in forexProResponse.ProductIcoll)
                {
                    // 第一条是表头，其他是行
                    if (index == 0)
                    {
                        // 表头
                        string header = item.Data;
                        if (!string.IsNullOrEmpty(header))
                        {
                            // 第一部分 XXXX|XX|XXXXX - columnId|是否进行汇总显示|columnName
                            // 第二部分 XXXX|XX|XXXXX
                            string[] headerArray = header.Split(new char[] { '#' });
                            // Each column is "id|flag|name": "1|1|Name" adds a string column
                            // "Name" with id 1 and isCt true. The flag is converted through an
                            // integer, so any nonzero value means true.
                            foreach (string column in headerArray)
                            {
                                string[] columnArray = column.Split(new char[] { '|' });
                                // Columns are named by the third part, so header names must be
                                // distinct; a repeated name makes Columns.Add throw
                                // DuplicateNameException.
                                dataTable.Columns.Add(new DataColumn(columnArray[2], typeof(string)));

                                int columnId = System.Convert.ToInt32(columnArray[0]);
                                bool isCt = System.Convert.ToBoolean(System.Convert.ToInt32(columnArray[1]));
                                string columnName = columnArray[2];
                                headerList.Add(new CustomDataHeader(columnId, isCt, columnName));
                            }
                        }
                    }
                    else
                    {
                        // 数据行
                        string row = item.Data;
                        // Row values map to columns by position, so "A#B" fills column 0 with "A"
                        // and column 1 with "B". A row with more fields than columns makes the
                        // indexer throw, while a shorter row leaves the remaining columns as
                        // DBNull.
                        string[] rowArray = row.Split(new char[] { '#' });
                        DataRow dataRow = dataTable.NewRow();
                        for (int j = 0; j < rowArray.Length; j++)
                        {
                            dataRow[j] = rowArray[j];
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                    index++;
                }
                returnValue.Add(dataTable);
                returnValue.Add(headerList);
                returnValue.Add(forexPro_ProductIcollEx);
                #endregion
            }
            // Account_Pro is replaced on every call, including failures, where it becomes an empty
            // list.
            Account_Pro = new List<object>(returnValue);
            return returnValue;
        }
        #endregion

        #endregion

    }
}
