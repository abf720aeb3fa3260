/*
 * Builds form parameters for the ForeignTwo server pages, posts them through RequestHelper and
 * turns each JSON reply into a typed response from ForeignTwoResponses. Trades run in two steps: a
 * first request returns confirm data, then a result request sends only tranFlag "1" to the same
 * page; cancelling instead sends its confirm step to QueryResPage with tranFlag "1" and its result
 * step to RepealPage. Quotes come either from a server page or from the native quote library.
 * Every empty reply or unparseable JSON ends as null through Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels
{
    /// <summary>
    /// 人民币双向宝接口请求类。各请求在应答为空或解析失败时返回null
    /// </summary>
    public class ForeignTwoRequest
    {
        /// <summary>
        /// 请求交易页面数据（各功能地址、币种、货币对、挂单类型等）
        /// </summary>
        public static ForeignTwoTradeLongResponse ForeignTwoTradeLongRequest()
        {
            // Unlike the other requests, the page path here comes from GlobalValues rather than
            // ForeignTwoValues.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.ForeignTwoPage, true, true);
            return Deserialize<ForeignTwoTradeLongResponse>(postResult);
        }

        /// <summary>
        /// 请求行情
        /// </summary>
        public static ForeignTwoQuoteResponse ForeignTwoQuoteRequest()
        {
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.QuotePage, true, true);
            return Deserialize<ForeignTwoQuoteResponse>(postResult);
        }

        /// <summary>
        /// 从报价系统取行情
        /// </summary>
        /// <param name="productList">"|"分隔的货币对代码</param>
        public static ForeignTwoQuoteResponse ForeignTwoQuoteRequestFromQuotas(string productList)
        {
            // Starts empty so a failed native call falls through to Deserialize and yields null.
            string postResult = string.Empty;
            // 市场类型为空时取"W2"，与订阅行情时一致
            string subCode = GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType;
            // Passed by ref for the native call to fill.
            IntPtr pcharProductData = (IntPtr)0;
            // Only a zero result code counts as success; any other code leaves postResult empty.
            int nResult = NativeMethods.Quote_GetPriceData(subCode, productList, 0, ref pcharProductData);
            if (nResult == 0)
            {
                // The string is copied into managed memory before the native buffer is freed, so
                // these two lines must stay in this order.
                string priceData = Marshal.PtrToStringAnsi(pcharProductData);
                Marshal.FreeCoTaskMem(pcharProductData);
                postResult = priceData;
            }
            return Deserialize<ForeignTwoQuoteResponse>(postResult);
        }

        /// <summary>
        /// 请求持仓
        /// </summary>
        /// <param name="isCheckTradeFlag1">页面响应数据是否进行TradeFlag==1检查</param>
        public static ForeignTwoProResponse ForeignTwoProRequest(bool isCheckTradeFlag1)
        {
            // isCheckTradeFlag1 is passed straight through as the last RequestHelper flag, where
            // the other first-step requests pass true.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.MyProPage, true, isCheckTradeFlag1);
            return Deserialize<ForeignTwoProResponse>(postResult);
        }

        /// <summary>
        /// 挂单查询
        /// </summary>
        public static ForeignTwoResProResponse ForeignTwoResProRequest()
        {
            // tranFlag "0" selects the query on this page; the cancel-confirm call sends "1" to
            // the same page.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.QueryResPage, ResProParams(), true, true);
            return Deserialize<ForeignTwoResProResponse>(postResult);
        }

        /// <summary>
        /// 撤销挂单（取撤单确认信息）：与挂单查询同一页面，以tranFlag "1"区分
        /// </summary>
        public static ForeignTwoRepealResponse ForeignTwoRepealRequest(string commissionNo, string commissionModeFlag)
        {
            // RepealParams builds a fresh dictionary, so adding tranFlag here does not affect the
            // result step, which sends the same two fields without it.
            Dictionary<string, string> dic = RepealParams(commissionNo, commissionModeFlag);
            dic.Add("tranFlag", "1");
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.QueryResPage, dic, true, true);
            return Deserialize<ForeignTwoRepealResponse>(postResult);
        }

        /// <summary>
        /// 撤销挂单确认（结果）
        /// </summary>
        public static ForeignTwoRepealResultResponse ForeignTwoRepealResultRequest(string commissionNo, string commissionModeFlag)
        {
            // The result step posts to RepealPage instead of QueryResPage and, like the other
            // result requests, passes false as the last RequestHelper flag.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.RepealPage, RepealParams(commissionNo, commissionModeFlag), true, false);
            return Deserialize<ForeignTwoRepealResultResponse>(postResult);
        }

        /// <summary>
        /// 试算：tranFlag "1"最多可交易金额，"2"持仓均价
        /// </summary>
        public static ForeignTwoCountPriceResponse ForeignTwoCountPriceRequest(string tranFlag, string currType, string cashSign, string tradeDir)
        {
            // Values are sent as given; nothing here checks tranFlag against the two values in the
            // summary.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", tranFlag);
            dic.Add("currType", currType);
            dic.Add("cashSign", cashSign);
            dic.Add("tradeDir", tradeDir);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.CountPricePath, dic, true, true);
            return Deserialize<ForeignTwoCountPriceResponse>(postResult);
        }

        /// <summary>
        /// 实时交易
        /// </summary>
        public static ForeignTwoRealTradeResponse ForeignTwoRealTradeRequest(string currType, string cashSign, string tradeDir, string transAmt,
            string verifyCode, string randomId, string tradePrice, bool reSubmit)
        {
            Dictionary<string, string> dic = RealTradeParams(currType, cashSign, tradeDir, transAmt, verifyCode, randomId, tradePrice, reSubmit);
            // The matching result call later posts only tranFlag "1" to immTran, so no trade
            // fields are sent twice.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.immTran, dic, true, true);
            return Deserialize<ForeignTwoRealTradeResponse>(postResult);
        }

        /// <summary>
        /// 实时交易确认（结果）：同一页面，tranFlag "1"
        /// </summary>
        public static ForeignTwoRealTradeResultResponse ForeignTwoRealTradeResultRequest()
        {
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.immTran, ResultParams(), true, false);
            return Deserialize<ForeignTwoRealTradeResultResponse>(postResult);
        }

        /// <summary>
        /// 挂单交易
        /// </summary>
        public static ForeignTwoStayTradeResponse ForeignTwoStayTradeRequest(string currType, string cashSign, string tradeDir, string transAmt,
            string comType, string profitPrice, string stoplossPrice, string entrustTime, string isSMSConfirm, string mobileNo)
        {
            Dictionary<string, string> dic = StayTradeParams(currType, cashSign, tradeDir, transAmt, comType, profitPrice, stoplossPrice, entrustTime, isSMSConfirm, mobileNo);
            // All ten order fields go to comTran as passed, empty profit or stop-loss prices
            // included.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.comTran, dic, true, true);
            return Deserialize<ForeignTwoStayTradeResponse>(postResult);
        }

        /// <summary>
        /// 挂单交易确认（结果）：同一页面，tranFlag "1"
        /// </summary>
        public static ForeignTwoStayTradeResultResponse ForeignTwoStayTradeResultRequest()
        {
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForeignTwoValues.comTran, ResultParams(), true, false);
            return Deserialize<ForeignTwoStayTradeResultResponse>(postResult);
        }

        #region 请求参数

        /// <summary>
        /// 实时交易参数。验证码控件给出"&amp;"连接的name=value串，只上送其中verifyCode的值；
        /// reSubmit只在重新提交时上送"1"
        /// </summary>
        public static Dictionary<string, string> RealTradeParams(string currType, string cashSign, string tradeDir, string transAmt,
            string verifyCode, string randomId, string tradePrice, bool reSubmit)
        {
            // Each key is added once, so Dictionary.Add cannot meet a duplicate key here.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("currType", currType);
            dic.Add("cashSign", cashSign);
            dic.Add("tradeDir", tradeDir);
            dic.Add("transAmt", transAmt);
            dic.Add("tradePrice", tradePrice);
            // When reSubmit is false the key is left out entirely rather than sent as "0".
            if (reSubmit)
            {
                dic.Add("reSubmit", "1");
            }
            // Stays empty when verifyCode is null, empty or has no verifyCode entry, and is still
            // sent.
            string realVerifyCode = string.Empty;
            if (!string.IsNullOrEmpty(verifyCode))
            {
                // Example: for "a=1&verifyCode=AB12&x=y" the loop stops at the second item and
                // sends "AB12"; only the first match is used.
                foreach (string item in verifyCode.Split('&'))
                {
                    int index = item.IndexOf('=');
                    // index > 0 skips items without '=' and items with an empty name such as "=x";
                    // the value keeps any later '=' characters.
                    if (index > 0 && item.Substring(0, index) == "verifyCode")
                    {
                        realVerifyCode = item.Substring(index + 1);
                        break;
                    }
                }
            }
            dic.Add("verifyCode", realVerifyCode);
            dic.Add("randomId", randomId);
            return dic;
        }

        /// <summary>
        /// 挂单交易参数：获利价profitPrice、止损价stoplossPrice（未用的为空串）
        /// </summary>
        public static Dictionary<string, string> StayTradeParams(string currType, string cashSign, string tradeDir, string transAmt,
            string comType, string profitPrice, string stoplossPrice, string entrustTime, string isSMSConfirm, string mobileNo)
        {
            // All ten keys are always present, even when a value is null or empty.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("currType", currType);
            dic.Add("cashSign", cashSign);
            dic.Add("tradeDir", tradeDir);
            dic.Add("transAmt", transAmt);
            dic.Add("comType", comType);
            dic.Add("profitPrice", profitPrice);
            dic.Add("stoplossPrice", stoplossPrice);
            dic.Add("entrustTime", entrustTime);
            dic.Add("isSMSConfirm", isSMSConfirm);
            dic.Add("mobileNo", mobileNo);
            return dic;
        }

        /// <summary>
        /// 撤单参数：委托编号与成交方式
        /// </summary>
        public static Dictionary<string, string> RepealParams(string commissionNo, string commissionModeFlag)
        {
            // Shared by both cancel steps, so they always send the same commission fields.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("commissionNo", commissionNo);
            dic.Add("commissionModeFlag", commissionModeFlag);
            return dic;
        }

        /// <summary>
        /// Used only by the pending-order query.
        /// </summary>
        private static Dictionary<string, string> ResProParams()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", "0");
            return dic;
        }

        /// <summary>
        /// Shared by both result requests; only the page path tells them apart.
        /// </summary>
        private static Dictionary<string, string> ResultParams()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", "1");
            return dic;
        }

        #endregion

        /// <summary>
        /// 空应答或解析失败时返回null
        /// </summary>
        private static T Deserialize<T>(string postResult) where T : class
        {
            // Null or empty replies, a failed native quote call included, return null without
            // parsing.
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            // Any exception from CommonHelper.JsonDeserialize becomes null, so callers get the
            // same null for a parse error as for an empty reply.
            try
            {
                return CommonHelper.JsonDeserialize<T>(postResult);
            }
            catch
            {
                return null;
            }
        }
    }
}
