/*
 * Wraps each account precious-metal server call in a static method that collects form fields in a
 * dictionary, posts them through RequestHelper to DefaultValues.ServerRoot plus a page path, and
 * hands the reply to Parse. Quotes can also come from the native quote component instead of HTTP.
 * Trades and cancellations take two calls on a shared page: a tranFlag "0" call submits or lists,
 * then a tranFlag "1" call confirms or fetches the result, so callers must keep that order. The
 * result calls pass false as the last argument, which turns off the TradeFlag-equals-1 check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    /// <summary>
    /// 账户贵金属请求数据类：每个方法向 DefaultValues.ServerRoot + 页面 发送请求并解析返回的JSON，
    /// 返回为空或无法解析时返回null。
    /// </summary>
    public class AcctMetalRequest
    {
        #region 查询

        /// <summary>
        /// 账户贵金属交易信息（交易品种、各功能页面等）查询
        /// </summary>
        public static AcctMetalTradeLongResponse AcctMetalTradeLongRequest()
        {
            // Sends no form fields; the page path is taken from GlobalValues rather than from
            // AcctMetalValues.
            return Parse<AcctMetalTradeLongResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.AcctMetalPage, true, true));
        }

        /// <summary>
        /// 账户贵金属交易信息查询（模拟大赛专用）
        /// </summary>
        public static AcctMetalTradeLongResponse AcctMetalTradeLongRequestForSimGame()
        {
            // Differs from AcctMetalTradeLongRequest only in calling PostWebRequestForSimGame for
            // the same page.
            return Parse<AcctMetalTradeLongResponse>(RequestHelper.PostWebRequestForSimGame(DefaultValues.ServerRoot + GlobalValues.AcctMetalPage, true, true));
        }

        /// <summary>
        /// 行情查询
        /// </summary>
        /// <param name="proType">产品类型（1买卖配送，2其他）</param>
        public static AcctMetalQuoteResponse AcctMetalQuoteRequest(string proType)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("proType", proType);
            // proType is the only field sent and selects which product group's quotes the server
            // returns.
            return Parse<AcctMetalQuoteResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.QuotePage, data, true, true));
        }

        /// <summary>
        /// 从报价组件请求行情数据
        /// </summary>
        /// <param name="productList">以"|"分隔的品种代码</param>
        /// <param name="quoteType">行情类型</param>
        public static AcctMetalQuoteResponse AcctMetalQuoteRequestFromQuotas(string productList, int quoteType)
        {
            // Stays empty when the native call fails, so Parse returns null exactly as it does for
            // an empty HTTP reply.
            string jsonString = string.Empty;
            // MarketType为空时使用市场"G1"
            string marketId = GlobalValues.MarketType == "" ? "G1" : GlobalValues.MarketType;
            // Starts as a zero pointer; on success the native call sets it to a buffer that holds
            // the JSON text.
            IntPtr quoteData = new IntPtr();
            // A return code of 0 means success; any other code skips both reading and freeing the
            // pointer.
            if (NativeMethods.Quote_GetPriceData(marketId, productList, quoteType, ref quoteData) == 0)
            {
                // The text is copied into a managed string first, because the buffer can no longer
                // be used after it is freed on the next line.
                jsonString = Marshal.PtrToStringAnsi(quoteData);
                // The buffer is released through the COM task allocator, so the native side must
                // have allocated it that way.
                Marshal.FreeCoTaskMem(quoteData);
            }
            return Parse<AcctMetalQuoteResponse>(jsonString);
        }

        /// <summary>
        /// 账户余额查询
        /// </summary>
        /// <param name="tranFlag">1-资金账户余额，2-担保账户余额</param>
        /// <param name="isCheckTradeFlag1">返回结果tradeflag是否检查为1</param>
        /// <param name="currType">币种</param>
        /// <param name="cashSign">钞汇标志</param>
        public static AcctMetalAccountResponse AcctMetalAccountRequest(string tranFlag, bool isCheckTradeFlag1, string currType, string cashSign)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", tranFlag);
            data.Add("currType", currType);
            data.Add("cashSign", cashSign);
            // The last argument forwards isCheckTradeFlag1; tranFlag decides whether Balances or
            // the guarantee-account fields of the reply are filled.
            return Parse<AcctMetalAccountResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.MyAcctGoldPage, data, true, isCheckTradeFlag1));
        }

        /// <summary>
        /// 资金申领
        /// </summary>
        /// <param name="currType">币种</param>
        /// <param name="amount">金额（以分为单位）</param>
        public static AcctMetalAccountApplyResponse AcctMetalAccountApplyRequest(string currType, string amount)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // The server field is named accCcy even though the parameter is named currType.
            data.Add("accCcy", currType);
            // Sent unchanged, so the caller must already have converted the value to fen; for
            // example 12.34 yuan is sent as "1234".
            data.Add("amount", amount);
            return Parse<AcctMetalAccountApplyResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.FundsApplyPage, data, true, true));
        }

        /// <summary>
        /// 成交参考均价查询
        /// </summary>
        public static AcctMetalAvgPriceTradeResultResponse AcctMetalAvgPriceTradeResultRequest(string productID, string cashSign)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("transProductID", productID);
            data.Add("cashSign", cashSign);
            return Parse<AcctMetalAvgPriceTradeResultResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.MyGoldPricePage, data, true, true));
        }

        /// <summary>
        /// 交易优惠信息查询；优惠查询页面未下发时不发送请求，返回null
        /// </summary>
        /// <param name="transOrientation">买卖方向（1买，2卖）</param>
        /// <param name="transCurrType">币种</param>
        /// <param name="transProductID">品种代码</param>
        /// <param name="transAmt">交易数量</param>
        /// <param name="cashSign">钞汇标志</param>
        /// <param name="proType">产品类型（1买卖配送，2其他）</param>
        public static AcctMetalFavourableTradeInfoResponse AcctMetalFavourableTradeInfoRequest(string transOrientation, string transCurrType, string transProductID, string transAmt, string cashSign, string proType)
        {
            // The same value is the page path posted to below, so when it is empty there is
            // nowhere to send; callers get the same null as for a failed parse.
            if (string.IsNullOrEmpty(AcctMetalValues.qurryDeRate))
            {
                return null;
            }
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("transOrientation", transOrientation);
            data.Add("transCurrType", transCurrType);
            data.Add("transProductID", transProductID);
            data.Add("transAmt", transAmt);
            data.Add("cashSign", cashSign);
            // On this page proType is sent under the key AcgoldTrademode.
            data.Add("AcgoldTrademode", proType);
            return Parse<AcctMetalFavourableTradeInfoResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.qurryDeRate, data, true, true));
        }

        /// <summary>
        /// 持仓查询
        /// </summary>
        /// <param name="isCheckTradeFlag1">返回结果tradeflag是否检查为1</param>
        public static AcctMetalProResponse AcctMetalProRequest(bool isCheckTradeFlag1)
        {
            // Sends no form fields; the caller decides whether a TradeFlag other than 1 is
            // accepted.
            return Parse<AcctMetalProResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.MyProPage, true, isCheckTradeFlag1));
        }

        /// <summary>
        /// 挂单查询
        /// </summary>
        /// <param name="queryOrderType">挂单类型，"0"或空为全部</param>
        public static AcctMetalResProResponse AcctMetalResProRequest(string queryOrderType)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // 同一页面：tranFlag "0"为挂单列表，"1"为撤单确认
            data.Add("tranFlag", "0");
            data.Add("queryOrderType", queryOrderType);
            // Posts to QueryResPage, the same page that AcctMetalRepealRequest calls with tranFlag
            // "1".
            return Parse<AcctMetalResProResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.QueryResPage, data, true, true));
        }

        /// <summary>
        /// 撤销挂单确认
        /// </summary>
        public static AcctMetalRepealResponse AcctMetalRepealRequest(string commissionId)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // With tranFlag "1" the list page returns the cancel confirmation, whose reply carries
            // a SaleTime countdown.
            data.Add("tranFlag", "1");
            data.Add("commissionId", commissionId);
            return Parse<AcctMetalRepealResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.QueryResPage, data, true, true));
        }

        /// <summary>
        /// 撤销挂单结果
        /// </summary>
        public static AcctMetalRepealResultResponse AcctMetalRepealResultRequest(string commissionId, string commissionMode)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("commissionId", commissionId);
            data.Add("commissionMode", commissionMode);
            // Goes to RepealPage with the TradeFlag-equals-1 check turned off, as the other result
            // calls do.
            return Parse<AcctMetalRepealResultResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.RepealPage, data, true, false));
        }

        /// <summary>
        /// 设为默认交易品种
        /// </summary>
        public static AcctMetalSetDefaultTradeResultResponse AcctMetalSetDefaultTradeResultRequest(string productID)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("transProductID", productID);
            // Only the product id is sent, and the reply holds nothing but status fields.
            return Parse<AcctMetalSetDefaultTradeResultResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.MakeDefaultPage, data, true, true));
        }

        #endregion

        #region 交易

        /// <summary>
        /// 实时交易下单
        /// </summary>
        /// <param name="transOrientation">买卖方向（1买，2卖）</param>
        /// <param name="transCurrType">币种</param>
        /// <param name="transProductID">品种代码</param>
        /// <param name="transAmt">交易数量（按tradePre放大）</param>
        /// <param name="cashSign">钞汇标志</param>
        /// <param name="tradePrice">交易价格（放大100倍）</param>
        /// <param name="resubmit">是否为重新提交</param>
        public static AcctMetalRealTradeResponse AcctMetalRealTradeRequest(string transOrientation, string transCurrType, string transProductID,
            string transAmt, string cashSign, string tradePrice, bool resubmit)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // tranFlag "0" submits the order; AcctMetalRealTradeResultRequest later posts tranFlag
            // "1" to the same page to get the outcome.
            data.Add("tranFlag", "0");
            data.Add("transOrientation", transOrientation);
            data.Add("transCurrType", transCurrType);
            data.Add("transProductID", transProductID);
            data.Add("transAmt", transAmt);
            data.Add("cashSign", cashSign);
            // Scaled by 100 as the parameter doc states; for example a price of 385.12 is sent as
            // "38512".
            data.Add("tradePrice", tradePrice);
            // reSubmit只在重新提交时发送
            if (resubmit)
            {
                // When resubmit is false the key is left out entirely rather than sent as "0".
                data.Add("reSubmit", "1");
            }
            return Parse<AcctMetalRealTradeResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.AcctGoldTran, data, true, true));
        }

        /// <summary>
        /// 实时交易结果（同一页面，tranFlag "1"）
        /// </summary>
        public static AcctMetalRealTradeResultResponse AcctMetalRealTradeResultRequest()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", "1");
            // Sends only tranFlag and no order data, so it depends on the submission made earlier
            // to AcctGoldTran; the TradeFlag check is off.
            return Parse<AcctMetalRealTradeResultResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.AcctGoldTran, data, true, false));
        }

        /// <summary>
        /// 挂单交易下单；与挂单类型无关的字段以空串发送
        /// </summary>
        public static AcctMetalStayTradeResponse AcctMetalStayTradeRequest(string transOrientation, string currType1, string entrustType, string transProductID,
            string validPeriod, string isSMSConfirm, string mobileNo, string profitPrice, string stoplossPrice, string transAmt, string cashSign,
            string directionSelection, string profitPriceAdd, string stoplossPriceAdd,
            string price_ydd1, string price_ydd2, string price_ydd3, string price_ydd4,
            string productID_ydd1, string productID_ydd2, string productID_ydd3, string productID_ydd4,
            string transAmt_ydd1, string transAmt_ydd2, string transAmt_ydd3, string transAmt_ydd4)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so after this flag each of the 26
            // parameters appears exactly once under its own name.
            data.Add("tranFlag", "0");
            data.Add("transOrientation", transOrientation);
            data.Add("entrustType", entrustType);
            data.Add("currType1", currType1);
            data.Add("transProductID", transProductID);
            data.Add("validPeriod", validPeriod);
            data.Add("isSMSConfirm", isSMSConfirm);
            data.Add("mobileNo", mobileNo);
            data.Add("profitPrice", profitPrice);
            data.Add("stoplossPrice", stoplossPrice);
            data.Add("transAmt", transAmt);
            data.Add("cashSign", cashSign);
            data.Add("directionSelection", directionSelection);
            data.Add("profitPriceAdd", profitPriceAdd);
            data.Add("stoplossPriceAdd", stoplossPriceAdd);
            // The four numbered _ydd slots for price, product and amount are always sent, used or
            // not.
            data.Add("price_ydd1", price_ydd1);
            data.Add("price_ydd2", price_ydd2);
            data.Add("price_ydd3", price_ydd3);
            data.Add("price_ydd4", price_ydd4);
            data.Add("productID_ydd1", productID_ydd1);
            data.Add("productID_ydd2", productID_ydd2);
            data.Add("productID_ydd3", productID_ydd3);
            data.Add("productID_ydd4", productID_ydd4);
            data.Add("transAmt_ydd1", transAmt_ydd1);
            data.Add("transAmt_ydd2", transAmt_ydd2);
            data.Add("transAmt_ydd3", transAmt_ydd3);
            data.Add("transAmt_ydd4", transAmt_ydd4);
            return Parse<AcctMetalStayTradeResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.AcctGoldEntrustTran, data, true, true));
        }

        /// <summary>
        /// 挂单交易结果（同一页面，tranFlag "1"）
        /// </summary>
        public static AcctMetalStayTradeResultResponse AcctMetalStayTradeResultRequest()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", "1");
            // Like the real-time result call, this sends only tranFlag "1" and skips the TradeFlag
            // check.
            return Parse<AcctMetalStayTradeResultResponse>(RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctMetalValues.AcctGoldEntrustTran, data, true, false));
        }

        #endregion

        /// <summary>
        /// 解析返回的JSON；为空或无法解析时返回null
        /// </summary>
        private static T Parse<T>(string jsonString) where T : class
        {
            // Null or empty replies, including a failed native quote read, return null without an
            // attempt to deserialize.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<T>(jsonString);
            }
            catch
            {
                // Every exception thrown by JsonDeserialize is swallowed, so malformed JSON also
                // yields null and the cause is not passed on.
                return null;
            }
        }
    }
}
