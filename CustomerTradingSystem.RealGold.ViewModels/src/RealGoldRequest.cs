/*
 * Static wrappers for the gold-trading endpoints. Each builds a URL from DefaultValues.ServerRoot
 * plus a page path, posts it through RequestHelper.PostWebRequest (some calls add form fields),
 * and deserializes the JSON reply into the matching response type. An empty reply or any
 * deserialization exception yields null, so callers must null-check every result. Quotes can also
 * come from the native NativeMethods.Quote_GetPriceData instead of HTTP. The confirmation calls
 * for cancelling, instant trading and pending-order trading pass false as the last PostWebRequest
 * argument, where the matching first-step calls pass true.
 */
using System;
using System.Collections.Generic;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

using CustomerTradingSystem.RealGold.Models;

namespace CustomerTradingSystem.RealGold.ViewModels
{
    /// <summary>
    /// 黄金交易的请求类
    /// </summary>
    public class RealGoldRequest
    {
        /// <summary>
        /// RealGoldTradeLong接口
        /// </summary>
        public static RealGoldTradeLongResponse RealGoldTradeLongRequest()
        {
            // Unlike the other methods, the page path here comes from GlobalValues rather than
            // RealGoldValues, and no form fields are sent.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.RealGoldPage, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            // The bare catch turns malformed JSON into null as well, so a caller cannot tell a bad
            // payload from an empty reply.
            try
            {
                return CommonHelper.JsonDeserialize<RealGoldTradeLongResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金行情接口
        /// </summary>
        public static RealGoldQuoteResponse RealGoldQuoteRequest()
        {
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.QuotePage, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldQuoteResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金行情接口
        /// </summary>
        public static RealGoldQuoteResponse RealGoldQuoteRequestFromQuotas(string productList, int quoteType)
        {
            string dataRetrurn = string.Empty;

            // Only an empty string falls back to "G3". A null MarketType is passed through
            // unchanged.
            string marketType = GlobalValues.MarketType == "" ? "G3" : GlobalValues.MarketType;
            IntPtr returnData = new IntPtr();
            // returnData is filled by the native call through the ref pointer. It is read only
            // when the return code is 0.
            int returnDataCode = NativeMethods.Quote_GetPriceData(marketType, productList, quoteType, ref returnData);

            if (returnDataCode == 0)
            {
                // PtrToStringAnsi copies the text into a managed string before the buffer is
                // freed, so these two lines must stay in this order. Reading after FreeCoTaskMem
                // would touch released memory.
                string returnValue = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(returnData);
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(returnData);
                dataRetrurn = returnValue;
            }

            // A nonzero return code leaves dataRetrurn empty, which makes the method return null
            // without attempting to parse.
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldQuoteResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金我的账户接口
        /// </summary>
        public static RealGoldAccountResponse RealGoldAccountRequest(string tranFlag, bool isCheckTradeFlag1, string currType, string cashSign)
        {
            // isCheckTradeFlag1 is forwarded as the last PostWebRequest argument; the other three
            // parameters are not sent.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.MyAcctBalancePath, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldAccountResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金账户接口
        /// </summary>
        public static RealGoldAccountResponse RealGoldAccount_BalanceRequest(string tranFlag, bool isCheckTradeFlag1, string currType, string cashSign)
        {
            // Posts to MyAcctInfo and parses the reply into the same RealGoldAccountResponse type
            // used for MyAcctBalancePath.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.MyAcctInfo, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldAccountResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金持仓接口
        /// </summary>
        public static RealGoldProResponse RealGoldProRequest(bool isCheckTradeFlag1)
        {
            // The caller's flag replaces the constant true that most other queries pass.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.MyProPage, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldProResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金在途页面接口
        /// </summary>
        public static RealGoldResProResponse RealGoldResProRequest()
        {
            // The in-transit query posts tranFlag "0" to QueryResPage.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("tranFlag", "0");
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.QueryResPage, paramters, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldResProResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金撤单接口
        /// </summary>
        /// <param name="delCommissionId">撤销的委托编号</param>
        public static RealGoldRepealResponse RealGoldRepealRequest(string delCommissionId)
        {
            // The first cancel step sends tranFlag "1" with the commission id to RepealPage. The
            // confirmation step below posts to the same page without a tranFlag.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("tranFlag", "1");
            paramters.Add("delCommissionId", delCommissionId);
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.RepealPage, paramters, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldRepealResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金撤单确认接口
        /// </summary>
        public static RealGoldRepealResultResponse RealGoldRepealResultRequest(string commissionId, string safeInfo, string randomId)
        {
            // Both ids are added before safeInfo is parsed, and safeInfo can only add the keys
            // tmpPayPass and verifyCode.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("delCommissionId", commissionId);
            paramters.Add("randomId", randomId);

            if (!string.IsNullOrEmpty(safeInfo))
            {
                // safeInfo is split on '&'. Empty segments, such as those produced by "&&" or a
                // trailing '&', are skipped.
                var array = safeInfo.Split(new char[] { '&' });
                foreach (var a in array)
                {
                    if (!string.IsNullOrEmpty(a))
                    {
                        // The key is the text before the first '='. For example,
                        // "tmpPayPass=abc&verifyCode=1234&x=9" adds tmpPayPass "abc" and
                        // verifyCode "1234", and drops x.
                        var key = a.Substring(0, a.IndexOf('='));
                        if (key == "tmpPayPass" || key == "verifyCode")
                        {
                            // Everything after the first '=' is kept, so "verifyCode=a=b" yields
                            // the value "a=b".
                            var value = a.Substring(a.IndexOf('=') + 1);
                            paramters.Add(key, value);
                        }
                    }
                }
            }

            // The cancel confirmation passes false as the last argument, unlike the first cancel
            // step.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.RepealPage, paramters, true, false);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldRepealResultResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金即时交易接口
        /// </summary>
        public static RealGoldRealTradeResponse RealGoldRealTradeRequest(string transOrientation, string transCurrType, string transProductID, string transAmt)
        {
            // The instant-trade first step sends tranFlag "0" with direction, currency, product
            // and amount, all as given by the caller.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("tranFlag", "0");
            paramters.Add("transOrientation", transOrientation);
            paramters.Add("transCurrType", transCurrType);
            paramters.Add("transProductID", transProductID);
            paramters.Add("transAmt", transAmt);
            // The instant trade and both pending-order steps post to the same comTran page. Only
            // the fields sent tell them apart.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.comTran, paramters, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldRealTradeResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金即时交易的确认接口
        /// </summary>
        public static RealGoldRealTradeResultResponse RealGoldRealTradeResultRequest()
        {
            // The instant-trade confirmation sends only tranFlag "1"; no randomId or safeInfo is
            // included.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("tranFlag", "1");
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.comTran, paramters, true, false);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldRealTradeResultResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金挂单交易接口
        /// </summary>
        public static RealGoldStayTradeResponse RealGoldStayTradeRequest(string saleFlag, string tranType, string goldbuyPrice,
            string goldbuyNum, string goldcontractNo, string prodcode, string messRemind, string mobileNum)
        {
            // The pending-order first step sends no tranFlag. All eight caller strings are posted
            // as given.
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("saleFlag", saleFlag);
            paramters.Add("tranType", tranType);
            paramters.Add("goldbuyPrice", goldbuyPrice);
            paramters.Add("goldbuyNum", goldbuyNum);
            paramters.Add("goldcontractNo", goldcontractNo);
            paramters.Add("prodcode", prodcode);
            paramters.Add("messRemind", messRemind);
            paramters.Add("mobileNum", mobileNum);
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.comTran, paramters, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldStayTradeResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金挂单交易的确认按钮接口
        /// </summary>
        public static RealGoldStayTradeResultResponse RealGoldStayTradeResultRequest(string safeInfo, string randomId)
        {
            // The pending-order confirmation filters safeInfo with the same rules as the cancel
            // confirmation, then sends tranFlag "1".
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("tranFlag", "1");

            if (!string.IsNullOrEmpty(safeInfo))
            {
                var array = safeInfo.Split(new char[] { '&' });
                foreach (var a in array)
                {
                    if (!string.IsNullOrEmpty(a))
                    {
                        var key = a.Substring(0, a.IndexOf('='));
                        if (key == "tmpPayPass" || key == "verifyCode")
                        {
                            var value = a.Substring(a.IndexOf('=') + 1);
                            paramters.Add(key, value);
                        }
                    }
                }
            }

            // randomId is added after the safeInfo fields. Because parsing admits only tmpPayPass
            // and verifyCode, it cannot collide with them.
            paramters.Add("randomId", randomId);
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.comTran, paramters, true, false);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldStayTradeResultResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金设置默认交易品种
        /// </summary>
        /// <param name="productID">产品编号</param>
        public static RealGoldSetDefaultTradeResultResponse RealGoldSetDefaultTradeResultRequest(string productID)
        {
            Dictionary<string, string> paramters = new Dictionary<string, string>();
            paramters.Add("productID", productID);
            // Unlike the other confirmation-style methods, setting the default product passes true
            // as the last argument.
            string dataRetrurn = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + RealGoldValues.MakeDefaultPath, paramters, true, true);
            if (string.IsNullOrEmpty(dataRetrurn))
                return null;

            try
            {
                return CommonHelper.JsonDeserialize<RealGoldSetDefaultTradeResultResponse>(dataRetrurn);
            }
            catch
            {
                return null;
            }
        }
    }
}
