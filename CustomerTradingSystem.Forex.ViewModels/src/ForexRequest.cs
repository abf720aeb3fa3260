/*
 * Wraps each Forex server call in a static method. Each method builds a form dictionary and posts
 * it through RequestHelper.PostWebRequest to DefaultValues.ServerRoot plus a page path, and
 * Deserialize turns the reply text into a response object. Quotes can also be read from the native
 * quote library instead of over HTTP. An empty or unparsable reply yields null rather than an
 * exception, so callers test for null before reading TradeFlag. Orders and cancellations are
 * two-step: a first call returns confirmation data, and a second call (tranFlag "1", or
 * RepealPage) commits.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Forex.Models;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CustomerTradingSystem.Forex.ViewModels
{
    /// <summary>
    /// 外汇直接交易接口请求类
    /// </summary>
    public class ForexRequest
    {
        /// <summary>
        /// 请求交易页面数据（各功能地址、币种、产品、挂单类型等）
        /// </summary>
        public static ForexTradeLongResponse ForexTradeLongRequest()
        {
            // No form fields are sent. The page path comes from GlobalValues, while the other
            // methods here take theirs from ForexValues.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.ForexPage, true, true);
            return Deserialize<ForexTradeLongResponse>(postResult);
        }

        /// <summary>
        /// 请求行情
        /// </summary>
        public static ForexQuoteResponse ForexQuoteRequest()
        {
            // Sends no form fields, just like the trading-page request.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.QuotePage, true, true);
            return Deserialize<ForexQuoteResponse>(postResult);
        }

        /// <summary>
        /// 从报价系统取行情
        /// </summary>
        /// <param name="productList">"|"分隔的产品代码</param>
        public static ForexQuoteResponse ForexQuoteRequestFromQuotas(string productList)
        {
            // This stays empty unless the native call succeeds with text, so any failed read
            // reaches Deserialize as empty and returns null.
            string postResult = string.Empty;
            // 市场类型为空时取"W2"，与订阅行情时一致
            string subCode = GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType;
            // Output buffer that the native library fills. It is released below with
            // FreeCoTaskMem, so the library has to allocate it with the COM task allocator.
            IntPtr pcharProductData = (IntPtr)0;
            // A return of 0 is treated as success. Any other value skips reading the buffer, and
            // the buffer is not freed.
            int nResult = NativeMethods.Quote_GetPriceData(subCode, productList, 0, ref pcharProductData);
            if (nResult == 0)
            {
                // The ANSI text is copied into a managed string first, because the buffer is freed
                // on the next line.
                string priceData = Marshal.PtrToStringAnsi(pcharProductData);
                Marshal.FreeCoTaskMem(pcharProductData);
                if (!string.IsNullOrEmpty(priceData))
                {
                    postResult = priceData;
                }
            }
            return Deserialize<ForexQuoteResponse>(postResult);
        }

        /// <summary>
        /// 请求账户资金
        /// </summary>
        /// <param name="tranFlag">查询标志</param>
        /// <param name="isCheckTradeFlag1">页面响应数据是否进行TradeFlag==1检查</param>
        public static ForexAccountResponse ForexAccountRequest(string tranFlag, bool isCheckTradeFlag1)
        {
            // tranFlag is the only form field. isCheckTradeFlag1 is forwarded as the last
            // PostWebRequest argument.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", tranFlag);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.MyAcctInfoPage, dic, true, isCheckTradeFlag1);
            return Deserialize<ForexAccountResponse>(postResult);
        }

        /// <summary>
        /// 请求持仓（各币种余额）
        /// </summary>
        /// <param name="isShowMessage">TradeFlag为1时是否弹出服务器的提示</param>
        public static ForexProResponse ForexProRequest(bool isShowMessage)
        {
            // No form fields are sent. isShowMessage goes in the last argument position.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.MyProPage, true, isShowMessage);
            return Deserialize<ForexProResponse>(postResult);
        }

        /// <summary>
        /// 试算可买入金额
        /// </summary>
        /// <param name="tradeMode">"0"实时交易，"1"挂单交易</param>
        /// <param name="comType">挂单类型（实时交易为空）</param>
        /// <param name="buyCurr">买入币种</param>
        /// <param name="sellCurr">卖出币种</param>
        /// <param name="cashSign">钞汇标志</param>
        /// <param name="transAmt">卖出金额（按卖出币种小数位放大的整数）</param>
        /// <param name="stayPrice">挂单价格（放大10^4的整数，实时交易为空）</param>
        public static ForexTradePriceResultResponse ForexTradePriceResultRequest(string tradeMode, string comType, string buyCurr, string sellCurr, string cashSign, string transAmt, string stayPrice)
        {
            // All seven fields are always added, empty strings included, so the server receives
            // the same field set for realtime and pending trial calculations.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tradeMode", tradeMode);
            dic.Add("comType", comType);
            dic.Add("buyCurr", buyCurr);
            dic.Add("sellCurr", sellCurr);
            dic.Add("cashSign", cashSign);
            dic.Add("transAmt", transAmt);
            dic.Add("stayPrice", stayPrice);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.CountPricePage, dic, true, true);
            return Deserialize<ForexTradePriceResultResponse>(postResult);
        }

        /// <summary>
        /// 实时交易请求
        /// </summary>
        /// <param name="verifyCode">验证码控件的"&amp;"连接的name=value串，只上送其中的verifyCode</param>
        /// <param name="reSubmit">是否为重新提交</param>
        public static ForexRealTradeResponse ForexRealTradeRequest(string buyCurr, string sellCurr, string cashSign, string transAmt,
            string verifyCode, string randomId, string tradePrice, bool reSubmit)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("buyCurr", buyCurr);
            dic.Add("sellCurr", sellCurr);
            dic.Add("cashSign", cashSign);
            dic.Add("transAmt", transAmt);
            dic.Add("tradePrice", tradePrice);
            // The reSubmit field is added only for a resubmission. A first submission leaves it
            // out entirely instead of sending "0".
            if (reSubmit)
            {
                dic.Add("reSubmit", "1");
            }
            // Only the value after '=' of the item named verifyCode is sent. For example,
            // "a=1&verifyCode=AB12" sends "AB12". With no such item, an empty value is sent.
            string realVerifyCode = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(verifyCode))
                {
                    // An item without '=' makes IndexOf return -1, and Substring then throws. The
                    // empty catch ends the search, and the empty value is sent.
                    foreach (string item in verifyCode.Split('&'))
                    {
                        // Exact, case-sensitive comparison of the part before the first '='.
                        if (!string.IsNullOrEmpty(item) && item.Substring(0, item.IndexOf('=')) == "verifyCode")
                        {
                            realVerifyCode = item.Substring(item.IndexOf('=') + 1);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            // randomId goes with verifyCode so the server can match the code to the image it
            // issued for that id.
            dic.Add("verifyCode", realVerifyCode);
            dic.Add("randomId", randomId);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.immTran, dic, true, true);
            return Deserialize<ForexRealTradeResponse>(postResult);
        }

        /// <summary>
        /// 实时交易确认（结果）请求
        /// </summary>
        public static ForexRealTradeResultResponse ForexRealTradeResultRequest()
        {
            // Commit step of a realtime trade. tranFlag "1" is posted to the same immTran page,
            // and no trade fields are resent.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", "1");
            // The last argument is false here, while the first step passes true.
            // ForexAccountRequest documents that argument as the TradeFlag==1 check.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.immTran, dic, true, false);
            return Deserialize<ForexRealTradeResultResponse>(postResult);
        }

        /// <summary>
        /// 挂单交易请求（参数依次对应ForexViewModel.Trade中的调用）
        /// </summary>
        public static ForexStayTradeResponse ForexStayTradeRequest(string buyCurr, string sellCurr, string cashSign, string transAmt,
            string comType, string priceA, string priceB, string entrustTime, string isSMSConfirm, string mobileNo,
            string entrustAddDirFlag, string addBuyCurr, string addSellCurr, string addPriceA, string addPriceB, string addEntrustTime,
            string reserved1, string reserved2, string reserved3, string entrustDirFlag,
            string priceYDD1, string priceYDD2, string priceYDD3, string priceYDD4, string priceYDD5, string priceYDD6,
            string transAmtYDD1, string transAmtYDD2, string transAmtYDD3, string transAmtYDD4, string transAmtYDD5, string transAmtYDD6,
            string bcdTransCurrType1, string bcdTransCurrType2, string bcdTransCurrType3, string bcdTransCurrType4, string bcdTransCurrType5, string bcdTransCurrType6,
            string entrustTotalAmt)
        {
            // Every parameter becomes a form field under its own name. Empty strings are sent as
            // they are, so unused order types still post all fields.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("buyCurr", buyCurr);
            dic.Add("sellCurr", sellCurr);
            dic.Add("cashSign", cashSign);
            dic.Add("transAmt", transAmt);
            dic.Add("comType", comType);
            dic.Add("priceA", priceA);
            dic.Add("priceB", priceB);
            dic.Add("entrustTime", entrustTime);
            dic.Add("isSMSConfirm", isSMSConfirm);
            dic.Add("mobileNo", mobileNo);
            dic.Add("entrustAddDirFlag", entrustAddDirFlag);
            dic.Add("addBuyCurr", addBuyCurr);
            dic.Add("addSellCurr", addSellCurr);
            dic.Add("addPriceA", addPriceA);
            dic.Add("addPriceB", addPriceB);
            dic.Add("addEntrustTime", addEntrustTime);
            dic.Add("reserved1", reserved1);
            dic.Add("reserved2", reserved2);
            dic.Add("reserved3", reserved3);
            dic.Add("entrustDirFlag", entrustDirFlag);
            // The six one-to-many rows are flattened into numbered fields. For example, i=0 adds
            // priceYDD1, transAmtYDD1 and bcdTransCurrType1. All keys are distinct, so
            // Dictionary.Add does not throw.
            string[] prices = { priceYDD1, priceYDD2, priceYDD3, priceYDD4, priceYDD5, priceYDD6 };
            string[] amts = { transAmtYDD1, transAmtYDD2, transAmtYDD3, transAmtYDD4, transAmtYDD5, transAmtYDD6 };
            string[] currs = { bcdTransCurrType1, bcdTransCurrType2, bcdTransCurrType3, bcdTransCurrType4, bcdTransCurrType5, bcdTransCurrType6 };
            for (int i = 0; i < 6; i++)
            {
                dic.Add("priceYDD" + (i + 1), prices[i]);
                dic.Add("transAmtYDD" + (i + 1), amts[i]);
                dic.Add("bcdTransCurrType" + (i + 1), currs[i]);
            }
            dic.Add("entrustTotalAmt", entrustTotalAmt);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.comTran, dic, true, true);
            return Deserialize<ForexStayTradeResponse>(postResult);
        }

        /// <summary>
        /// 挂单交易确认（结果）请求
        /// </summary>
        public static ForexStayTradeResultResponse ForexStayTradeResultRequest()
        {
            // Commit step of a pending order: tranFlag "1" on the comTran page, with no order
            // fields resent.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", "1");
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.comTran, dic, true, false);
            return Deserialize<ForexStayTradeResultResponse>(postResult);
        }

        /// <summary>
        /// 挂单查询请求
        /// </summary>
        /// <param name="orderType">挂单种类："0"获利/止损/双向，"4"循环，"6"一对多，"7"触发</param>
        public static ForexResProResponse ForexResProRequest(string orderType)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // tranFlag "0" lists orders on QueryResPage. The same page with tranFlag "1" serves
            // the cancel confirmation in ForexRepealRequest.
            dic.Add("tranFlag", "0");
            dic.Add("orderType", orderType);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.QueryResPage, dic, true, true);
            return Deserialize<ForexResProResponse>(postResult);
        }

        /// <summary>
        /// 撤销挂单请求（取撤单确认信息）
        /// </summary>
        /// <param name="serialNum">挂单序号</param>
        /// <param name="strustNo">委托号，没有时为"-1"</param>
        public static ForexRepealResponse ForexRepealRequest(string serialNum, string strustNo)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // tranFlag "1" asks QueryResPage for the cancellation confirmation of the given order,
            // not for a list.
            dic.Add("tranFlag", "1");
            dic.Add("serialNum", serialNum);
            dic.Add("strustNo", strustNo);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.QueryResPage, dic, true, true);
            return Deserialize<ForexRepealResponse>(postResult);
        }

        /// <summary>
        /// 撤销挂单确认（结果）请求
        /// </summary>
        public static ForexRepealResultResponse ForexRepealResultRequest(string serialNum, string strustNo)
        {
            // No tranFlag is sent. This posts to RepealPage rather than QueryResPage and returns
            // the final cancel outcome.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("serialNum", serialNum);
            dic.Add("strustNo", strustNo);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + ForexValues.RepealPage, dic, true, false);
            return Deserialize<ForexRepealResultResponse>(postResult);
        }

        /// <summary>
        /// 空应答或解析失败时返回null
        /// </summary>
        private static T Deserialize<T>(string postResult) where T : class
        {
            // Empty text from a failed post or native read is handled like an unparsable reply.
            // Both give null.
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                // Any exception from JsonDeserialize is swallowed, so callers cannot tell
                // malformed JSON from a network failure. Both arrive as null.
                return CommonHelper.JsonDeserialize<T>(postResult);
            }
            catch
            {
                return null;
            }
        }
    }
}
