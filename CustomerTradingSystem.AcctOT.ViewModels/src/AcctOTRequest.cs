/*
 * Wraps each account, quote and trade call of this module in a static method. Each method builds a
 * form dictionary, posts it with RequestHelper to DefaultValues.ServerRoot plus a page path, and
 * deserializes the JSON reply into the matching response type with CommonHelper.JsonDeserialize.
 * Every method returns null both when the reply is null or empty and when deserialization throws,
 * so a caller gets one failure signal with no cause attached. The quote-from-component method
 * reads its JSON from a native call instead of HTTP. Several pages are shared by two methods that
 * differ only in the tranFlag they send: "0" to submit or query, "1" for the follow-up.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// 贵金属请求数据类
    /// </summary>
    public class AcctOTRequest
    {
        #region 查询

        /// <summary>
        /// 账户设置开通权限查询请求方法；
        /// </summary>
        public static AcctOTTradeLongResponse AcctOTTradeLongRequest()
        {
            // The two booleans are passed through unchanged. The second is the argument that
            // AcctOTAccountRequest exposes as isCheckTradeFlag1, and it is fixed to true here.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.AcctOTPage, true, true);

            // Any null or empty reply is treated the same way and produces null without attempting
            // to parse.
            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    // A reply that does not fit this response type throws inside JsonDeserialize.
                    // The bare catch turns that into null as well, so a parse error cannot be told
                    // apart from an empty reply.
                    AcctOTTradeLongResponse tradeLongResponse = CommonHelper.JsonDeserialize<AcctOTTradeLongResponse>(jsonString);
                    return tradeLongResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 账户设置开通权限查询请求方法；
        /// 模拟专用
        /// </summary>
        public static AcctOTTradeLongResponse AcctOTTradeLongRequestForSimGame()
        {
            // Posts to the same page as AcctOTTradeLongRequest, but through the simulation-game
            // variant of the request helper. The null and parse rules are identical.
            string jsonString = RequestHelper.PostWebRequestForSimGame(DefaultValues.ServerRoot + GlobalValues.AcctOTPage, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTTradeLongResponse tradeLongResponse = CommonHelper.JsonDeserialize<AcctOTTradeLongResponse>(jsonString);
                    return tradeLongResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 行情请求方法；
        /// </summary>
        public static AcctOTQuoteResponse AcctOTQuoteRequest()
        {
            // Fetches quotes over HTTP, unlike AcctOTQuoteRequestFromQuotas, which takes them from
            // the native quote component.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.QuotePage, true, true);

            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTQuoteResponse quoteResponse = CommonHelper.JsonDeserialize<AcctOTQuoteResponse>(jsonString);
                    return quoteResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 从报价组件请求行情数据
        /// </summary>
        /// <param name="productList"></param>
        /// <param name="quoteType"></param>
        /// <returns></returns>
        public static AcctOTQuoteResponse AcctOTQuoteRequestFromQuotas(string productList, int quoteType)
        {
            string jsonString = string.Empty;

            // Only an exactly empty GlobalValues.MarketType falls back to the market id "O1". Any
            // other value, including one made only of spaces, is passed as it is.
            string marketId = GlobalValues.MarketType == "" ? "O1" : GlobalValues.MarketType;

            // new IntPtr() is the zero pointer. It goes to the native call by ref and is read back
            // only when that call returns 0.
            IntPtr QuoteData = new IntPtr();

            // A return code of 0 is the only one treated as success. Any other code leaves
            // jsonString empty, which leads to null below.
            int dataOp = NativeMethods.Quote_GetPriceData(marketId, productList, quoteType, ref QuoteData);

            if (dataOp == 0)
            {
                // The ANSI text is copied into a managed string before the buffer is released;
                // swapping these two lines would read freed memory. FreeCoTaskMem requires that
                // the buffer came from the COM task allocator.
                string jsonString2 = Marshal.PtrToStringAnsi(QuoteData);
                Marshal.FreeCoTaskMem(QuoteData);
                jsonString = jsonString2;
            }

            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTQuoteResponse quoteResponse = CommonHelper.JsonDeserialize<AcctOTQuoteResponse>(jsonString);
                    return quoteResponse;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// 账户信息查询请求方法；
        /// </summary>
        /// <param name="tranFlag">0-保证金账户查询，1-浮动盈亏查询，2-平仓盈亏查询。</param>
        /// <param name="isCheckTradeFlag1">返回结果tradeflag是否检查为1</param>
        /// <param name="currType">账户币种</param>
        /// <param name="cashSign">账户类型，提货即0，积存即1</param>
        /// <returns></returns>
        public static AcctOTAccountResponse AcctOTAccountRequest(string tranFlag, bool isCheckTradeFlag1, string currType, string cashSign)
        {
            // tranFlag selects the kind of account query. isCheckTradeFlag1 is forwarded as the
            // last PostWebRequest argument, where most methods here pass a fixed true.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", tranFlag);
            data.Add("currType", currType);
            data.Add("cashSign", cashSign);

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.MyAcctOTPage, data, true, isCheckTradeFlag1);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTAccountResponse accountResponse = CommonHelper.JsonDeserialize<AcctOTAccountResponse>(jsonString);
                    return accountResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 资金申请方法；
        /// </summary>
        /// <param name="currType">币种</param>
        /// <param name="amount">金额</param>
        /// <returns></returns>
        public static AcctOTAccountApplyResponse AcctOTAccountApplyRequest(string currType, string amount)
        {
            // The currency goes under the key accCcy, not currType as in the account query. The
            // amount is sent as the caller's text, with no parsing here.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("accCcy", currType);
            data.Add("amount", amount);

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.FundsApplyPage, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTAccountApplyResponse accountApplyResponse = CommonHelper.JsonDeserialize<AcctOTAccountApplyResponse>(jsonString);
                    return accountApplyResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 交易优惠信息
        /// </summary>
        /// <param name="busiType">业务类型(0即时交易,1挂单交易)</param>
        /// <param name="transOrientation">交易方向(0买涨1买跌)</param>
        /// <param name="transCurrType">交易币种001</param>
        /// <param name="transProductID">交易产品</param>
        /// <param name="transAmt">交易量</param>
        /// <param name="cashSign">账户类型0提货,1积存</param>
        /// <param name="AcgoldTrademode">（1：现价交易模式;2：挂价交易模式;3积点规则）</param>
        /// <returns></returns>
        public static AcctOTFavourableTradeInfoResponse AcctOTFavourableTradeInfoRequest(string busiType, string transOrientation, string transCurrType, string transProductID, string transAmt, string cashSign, string AcgoldTrademode)
        {
            // When the rate page path is null or empty, no request is made and null is returned.
            // That is the same value a failed call returns, so callers cannot tell an unset path
            // from a failed request.
            if (String.IsNullOrEmpty(AcctOTValues.qurryDeRate))
            {
                return null;
            }
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Keys are sent exactly as spelled: BusiType with a capital B here, but busiType in
            // AcctOTQueryLimitRequest.
            data.Add("BusiType", busiType);
            data.Add("transOrientation", transOrientation);
            data.Add("transCurrType", transCurrType);
            data.Add("transProductID", transProductID);
            data.Add("transAmt", transAmt);
            data.Add("cashSign", cashSign);
            data.Add("AcgoldTrademode", AcgoldTrademode);

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.qurryDeRate, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTFavourableTradeInfoResponse accountResponse = CommonHelper.JsonDeserialize<AcctOTFavourableTradeInfoResponse>(jsonString);
                    return accountResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 委托、交易上下限查询
        /// </summary>
        /// <param name="busiType">业务类型(0即时交易,1挂单交易,2拿货交易)</param>
        /// <param name="tradFlag">匿名:是否需要登录校验:0需要校验登陆，1无需校验登陆信息</param>
        /// <returns></returns>
        public static AcctOTQueryLimitResponse AcctOTQueryLimitRequest(string busiType, string tradFlag)
        {
            // tradFlag is forwarded as given; this method does not check it against the values
            // listed in its parameter notes.
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("busiType", busiType);
            data.Add("tradFlag", tradFlag);

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.QueryLimitPage, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTQueryLimitResponse limitResponse = CommonHelper.JsonDeserialize<AcctOTQueryLimitResponse>(jsonString);
                    return limitResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 商品费和质押商品查询请求方法;
        /// </summary>
        /// <param name="isCheckTradeFlag1">返回结果tradeflag是否检查为1</param>
        public static AcctOTProResponse AcctOTProRequest(bool isCheckTradeFlag1)
        {
            // isCheckTradeFlag1 is forwarded as the last argument, and the request carries no form
            // data.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.MyProPage, true, isCheckTradeFlag1);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTProResponse proResponse = CommonHelper.JsonDeserialize<AcctOTProResponse>(jsonString);
                    return proResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 参考成交价格查询请求方法；
        /// </summary>
        public static AcctOTResProResponse AcctOTResProRequest()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // tranFlag "0" on MyResProPage is this query. AcctOTRepealRequest posts tranFlag "1"
            // plus a commission id to the same page, and the two methods differ only in those
            // fields and the response type they parse.
            data.Add("tranFlag", "0");

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.MyResProPage, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTResProResponse resProResponse = CommonHelper.JsonDeserialize<AcctOTResProResponse>(jsonString);
                    return resProResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 委托交易查询请求方法；
        /// </summary>
        public static AcctOTRepealResponse AcctOTRepealRequest(string commissionId)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", "1");
            data.Add("commissionId", commissionId);

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.MyResProPage, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTRepealResponse repealResponse = CommonHelper.JsonDeserialize<AcctOTRepealResponse>(jsonString);
                    return repealResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 委托交易撤销结果查询；
        /// </summary>
        public static AcctOTRepealResultResponse AcctOTRepealResultRequest(string commissionId)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("commissionId", commissionId);

            // The last argument is false here, as in the real-time and pending trade result
            // queries, whereas the submitting calls pass true.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.MyRepeal, data, true, false);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTRepealResultResponse repealResultResponse = CommonHelper.JsonDeserialize<AcctOTRepealResultResponse>(jsonString);
                    return repealResultResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        #endregion

        #region 交易
        /// <summary>
        /// 即时交易请求方法；
        /// </summary>
        /// <param name="busiType">业务类型</param>
        /// <param name="transOrientation">买卖方向</param>
        /// <param name="transCurrType">币种</param>
        /// <param name="transProductID">交易大宗行情产品</param>
        /// <param name="transAmt">交易数量</param>
        /// <param name="cashSign">交易账户类型</param>
        /// <param name="tradePrice">交易参数</param>
        /// <param name="resubmit">是否允许重复提交</param>
        public static AcctOTRealTradeResponse AcctOTRealTradeRequest(string busiType, string transOrientation,
                string transCurrType, string transProductID, string transAmt, string cashSign, string tradePrice, bool resubmit = false)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // tranFlag "0" submits the trade to AcctOTTran. AcctOTRealTradeResultRequest later
            // posts tranFlag "1" to the same page to fetch the outcome.
            data.Add("tranFlag", "0");
            data.Add("transOrientation", transOrientation);
            data.Add("transCurrType", transCurrType);
            data.Add("transProductID", transProductID);
            data.Add("transAmt", transAmt);
            data.Add("cashSign", cashSign);
            data.Add("tradePrice", tradePrice);
            data.Add("BusiType", busiType);
            // reSubmit is added only when resubmit is true. Otherwise the key is absent rather
            // than sent with another value.
            if (resubmit)
            {
                data.Add("reSubmit", "1");
            }
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.AcctOTTran, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTRealTradeResponse realTradeResponse = CommonHelper.JsonDeserialize<AcctOTRealTradeResponse>(jsonString);
                    return realTradeResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 即时交易交易结果请求方法；
        /// </summary>
        public static AcctOTRealTradeResultResponse AcctOTRealTradeResultRequest()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("tranFlag", "1");
            // Carries only tranFlag "1", with no trade identifier, and passes false as the last
            // argument, like the other result queries.
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.AcctOTTran, data, true, false);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTRealTradeResultResponse realTradeResultResponse = CommonHelper.JsonDeserialize<AcctOTRealTradeResultResponse>(jsonString);
                    return realTradeResultResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 挂单交易请求方法；
        /// </summary>
        /// <param name="transOrientation">买卖方向</param>
        /// <param name="currType1">币种</param>
        /// <param name="entrustType">委托类型</param>
        /// <param name="transProductID">交易大宗行情产品</param>
        /// <param name="validPeriod">委托有效期</param>
        /// <param name="isSMSConfirm">短信开关</param>
        /// <param name="mobileNo">手机号</param>
        /// <param name="profitPrice">止盈价</param>
        /// <param name="stoplossPrice">止损价</param>  
        /// <param name="transAmt">交易数量</param>
        /// <param name="cashSign">交易账户类型</param>
        public static AcctOTStayTradeResponse AcctOTStayTradeRequest(string transOrientation, string currType1, string entrustType, string transProductID, string validPeriod,
                string isSMSConfirm, string mobileNo, string profitPrice, string stoplossPrice, string transAmt, string cashSign)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // tranFlag "0" submits the pending order to AcctOTEntrustTran. All eleven caller
            // values are added to the form as given, so an unused profit or stop-loss price still
            // appears under its key. The currency key here is currType1.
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
            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.AcctOTEntrustTran, data, true, true);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTStayTradeResponse stayTradeResponse = CommonHelper.JsonDeserialize<AcctOTStayTradeResponse>(jsonString);
                    return stayTradeResponse;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 挂单交易结果请求方法；
        /// </summary>
        public static AcctOTStayTradeResultResponse AcctOTStayTradeResultRequest()
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Pairs with AcctOTStayTradeRequest: it uses the same page, tranFlag "1", and false as
            // the last argument.
            data.Add("tranFlag", "1");

            string jsonString = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + AcctOTValues.AcctOTEntrustTran, data, true, false);

            if (String.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            else
            {
                try
                {
                    AcctOTStayTradeResultResponse stayTradeResultResponse = CommonHelper.JsonDeserialize<AcctOTStayTradeResultResponse>(jsonString);
                    return stayTradeResultResponse;
                }
                catch
                {
                    return null;
                }
            }
        }
        #endregion
    }


}
