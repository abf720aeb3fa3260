/*
 * Wraps the server calls behind the FX margin trading screens as static methods that share one
 * pattern. Each builds an optional form dictionary, posts it to DefaultValues.ServerRoot plus a
 * page path held in GlobalValues or AcctFXValues through RequestHelper, and deserializes the JSON
 * reply into the matching response class with CommonHelper.JsonDeserialize. Each method returns
 * null when the reply is empty or cannot be deserialized, so callers must check for null before
 * reading TradeFlag or ErrorMsg. Paths are read from static fields at call time, so those fields
 * need values before these methods run. AcctFXQuoteRequestFromQuotas reads a native quote library
 * instead of posting, and two trade submissions each have a companion that posts tranFlag "1" to
 * the same page.
 */
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CustomerTradingSystem.AcctFX.ViewModels
{
    /// <summary>
    /// 在线交易接口请求类
    /// </summary>
    public class AcctFXRequest
    {
        /// <summary>
        /// 请求长行情数据
        /// </summary>
        /// <returns>返回请求结果</returns>
        public static AcctFXTradeLongResponse AcctFXTradeLongRequest()
        {
            // The two strings are joined exactly as they are, with no separator added between
            // them; this request sends no form fields.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.AcctFXPage, true, true);
            // Null and empty replies both end here, and a deserialization failure below also gives
            // null, so callers cannot tell a failed post from a bad payload.
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                // The bare catch swallows any deserialization exception, so malformed JSON yields
                // null instead of propagating.
                return CommonHelper.JsonDeserialize<AcctFXTradeLongResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求模拟游戏长行情数据
        /// </summary>
        /// <returns></returns>
        public static AcctFXTradeLongResponse AcctFXTradeLongRequestForSimGame()
        {
            // Same flow as AcctFXTradeLongRequest, but the simulated-game request reaches the same
            // AcctFXPage path through PostWebRequestForSimGame.
            string result = RequestHelper.PostWebRequestForSimGame(DefaultValues.ServerRoot
                + GlobalValues.AcctFXPage, true, true);
            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXTradeLongResponse>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求行情
        /// </summary>
        /// <returns>返回行情</returns>
        public static AcctFXQuoteResponse AcctFXQuoteRequest()
        {
            // The path comes from AcctFXValues.QuotePage rather than GlobalValues, and the reply
            // is read as AcctFXQuoteResponse, whose ProductIcoll holds Quote items.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.QuotePage, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXQuoteResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求行情
        /// </summary>
        /// <returns>返回行情</returns>
        public static AcctFXQuoteResponse AcctFXQuoteRequestFromQuotas(string productList, int quoteType)
        {
            string postResult = string.Empty;
            // Only an empty MarketType falls back to "W1"; a null MarketType fails the == "" test
            // and is passed on as null.
            string subCode = GlobalValues.MarketType == "" ? "W1" : GlobalValues.MarketType;
            IntPtr pcharProductData;
            // The pointer starts at zero and is passed by ref so that Quote_GetPriceData can write
            // the address of the string it allocates.
            pcharProductData = (IntPtr)0;
            int nResult = NativeMethods.Quote_GetPriceData(subCode, productList, quoteType,
                ref pcharProductData);
            // A nonzero return code is treated as failure; the output pointer is then neither read
            // nor freed, and the method ends up returning null.
            if (nResult == 0)
            {
                // PtrToStringAnsi copies the native text up to its terminating null into a managed
                // string, decoded with the system ANSI code page, before the native buffer is
                // released.
                string priceData = Marshal.PtrToStringAnsi(pcharProductData);
                // The buffer is freed with FreeCoTaskMem, so the native side has to allocate it
                // with the COM task allocator; priceData was already copied on the line above, so
                // it stays valid after the free.
                Marshal.FreeCoTaskMem(pcharProductData);
                if (!string.IsNullOrEmpty(priceData))
                {
                    postResult = priceData;
                }
                else
                {
                    postResult = string.Empty;
                }
            }
            else
            {
                postResult = string.Empty;
            }
            // From here on the quote JSON is handled like an HTTP reply: empty text or a
            // deserialization error gives null.
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXQuoteResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求账户资金
        /// </summary>
        /// <param name="isCheckTradeFlag1">页面响应数据是否进行TradeFlag==1检查</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXAccountResponse AcctFXAccountRequest(bool isCheckTradeFlag1, bool isDouble)
        {
            string actionPage = string.Empty;
            // isDouble picks the dual-account page MyAcctInfoDw instead of MyAcctInfo; both
            // replies are read into the same AcctFXAccountResponse type.
            if (isDouble)
            {
                actionPage = AcctFXValues.MyAcctInfoDw;
            }
            else
            {
                actionPage = AcctFXValues.MyAcctInfo;
            }

            // isCheckTradeFlag1 is forwarded as the last argument, where most other requests here
            // pass a fixed true.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + actionPage, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXAccountResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求普通账户申请保证金
        /// </summary>
        /// <param name="currType">币种</param>
        /// <param name="amount">金额</param>
        /// <returns></returns>
        public static AcctFXAccountApplyResponse AcctFXAccountApplyRequest(string currType, string amount)
        {
            // The form keys are fixed literals, and currType and amount are added as received,
            // with no validation or formatting here.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("accCcy", currType);
            dic.Add("amount", amount);

            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.FundsApplyPage, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXAccountApplyResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求最优汇率或者优惠汇率
        /// </summary>
        /// <returns></returns>
        public static AcctFXFavourableTradeInfoResponse AcctFXFavourableTradeInfoRequest(string transOrientation, string transCurrType, string transProductID, string transAmt, string cashSign, string AcgoldTrademode)
        {
            // Skips the network call entirely when no best-rate path is configured. It returns
            // null just like a failed request, so a null here does not by itself mean the server
            // refused.
            if (string.IsNullOrEmpty(AcctFXValues.qurryDeRate))
            {
                return null;
            }
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // BusiType is always "11" for this request; the remaining six fields come from the
            // caller unchanged.
            dic.Add("BusiType", "11");
            dic.Add("transOrientation", transOrientation);
            dic.Add("transCurrType", transCurrType);
            dic.Add("transProductID", transProductID);
            dic.Add("transAmt", transAmt);
            dic.Add("cashSign", cashSign);
            dic.Add("AcgoldTrademode", AcgoldTrademode);

            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.qurryDeRate, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXFavourableTradeInfoResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 交易标准计算价位（止损/止盈）
        /// </summary>
        /// <param name="transProductID">产品标识</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXCountPriceResponse AcctFXCountPriceRequest(string transProductID)
        {
            // Only the product id is sent; the computed stop-loss or take-profit price comes back
            // in AcctFXCountPriceResponse.costPrice.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("transProductID", transProductID);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.CountPricePath, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXCountPriceResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求杠杆倍数
        /// </summary>
        /// <param name="tradFlag">交易标志</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXQueryLimitResponse AcctFXQueryLimitRequest(string tradFlag)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // This request spells the key busiType with a lowercase b, while the favourable-rate
            // request uses BusiType; each sends the fixed value "11" under its own spelling.
            dic.Add("busiType", "11");
            dic.Add("tradFlag", tradFlag);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.QueryLimitPage, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXQueryLimitResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求我的持仓方向
        /// </summary>
        /// <param name="isCheckTradeFlag1">页面响应数据是否进行TradeFlag==1检查</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXProResponse AcctFXProRequest(bool isCheckTradeFlag1)
        {
            // Posts no form data, and isCheckTradeFlag1 is passed through as the last argument, as
            // in AcctFXAccountRequest.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.MyProPage, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXProResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 请求我已经委托且能够冲销的订单列表
        /// </summary>
        /// <returns>返回请求结果</returns>
        public static AcctFXResProResponse AcctFXResProRequest()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // tranFlag "0" on QueryResPage requests the order list. AcctFXRepealRequest posts to
            // the same page with tranFlag "1" plus a commissionId, the field exposed by
            // AcctFXResPro_ProductIcollEx.
            dic.Add("tranFlag", "0");
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.QueryResPage, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXResProResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 冲销委托单请求
        /// </summary>
        /// <param name="commissionId">委托单号</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXRepealResponse AcctFXRepealRequest(string commissionId)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Same page as the listing call, told apart only by tranFlag "1" and the commissionId;
            // the reply is read for ConfirmData rather than a list.
            dic.Add("tranFlag", "1");
            dic.Add("commissionId", commissionId);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.QueryResPage, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXRepealResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 冲销委托单结果
        /// </summary>
        /// <param name="commissionId">委托单号</param>
        /// <param name="tradeMode">委托单交易模式</param>
        /// <returns></returns>
        public static AcctFXRepealResultResponse AcctFXRepealResultRequest(string commissionId, string tradeMode)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("commissionId", commissionId);
            dic.Add("tradeMode", tradeMode);
            // This repeal step posts to RepealPage with false as the last argument, unlike the
            // true used by the listing and repeal-submission calls.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.RepealPage, dic, true, false);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXRepealResultResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 实时交易请求
        /// </summary>
        /// <param name="transOrientation">1,多仓 -1.空仓</param>
        /// <param name="transCurrType">产品类型  "RMB, ""JPY"</param>
        /// <param name="transProductID">产品id</param>
        /// <param name="transAmt">交易批数</param>
        /// <param name="transCurrUnit">交易单位 JPY/批， RMB/美元等：盎司</param>
        /// <param name="verifyCode">验证码</param>
        /// <param name="randomId">手机验证标识</param>
        /// <param name="tradePrice">交易价</param>
        /// <returns>返回请求结果</returns>
        public static AcctFXRealTradeResponse AcctFXRealTradeRequest(string transOrientation,
            string transCurrType, string transProductID, string transAmt, string transCurrUnit,
            string verifyCode, string randomId, string tradePrice, bool resubmit = false)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("transOrientation", transOrientation);
            dic.Add("transCurrType", transCurrType);
            dic.Add("transProductID", transProductID);
            dic.Add("transAmt", transAmt);
            dic.Add("transCurrUnit", transCurrUnit);
            dic.Add("tradePrice", tradePrice);
            // The reSubmit key is added only when resubmit is true; otherwise it is absent from
            // the form rather than sent as "0".
            if (resubmit)
            {
                dic.Add("reSubmit", "1");
            }
            #region 处理验证码
            // verifyCode arrives as name=value pairs joined by '&', and only the value of the pair
            // named verifyCode is posted. For "a=1&verifyCode=5821&b=2" the split gives three
            // items: "a" is skipped, "verifyCode" matches, and the loop stops with realVerfyCode
            // set to "5821".
            string realVerfyCode = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(verifyCode))
                {
                    // Split keeps empty entries, so a leading, trailing or doubled '&' produces
                    // empty items, which the IsNullOrEmpty check below skips.
                    var temps = verifyCode.Split('&');
                    foreach (var item in temps)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            // An item with no '=' makes IndexOf return -1, and Substring(0, -1)
                            // throws. The empty catch then ends the whole loop, so any verifyCode
                            // pair after such an item is never reached and an empty code is
                            // posted.
                            string name = item.Substring(0, item.IndexOf('='));
                            // Everything after the first '=' is the value, so "verifyCode=a=b"
                            // yields "a=b", and "verifyCode=" yields an empty value.
                            string value = item.Substring(item.IndexOf('=') + 1);
                            if (name == "verifyCode")
                            {
                                // Because of the break, the first matching pair wins and later
                                // duplicates are ignored.
                                realVerfyCode = value;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // The key is always present and is left empty when no pair matched or when verifyCode
            // was null or empty.
            dic.Add("verifyCode", realVerfyCode);
            #endregion
            // randomId is added as received, without the parsing applied to the verification code.
            dic.Add("randomId", randomId);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.immTran, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXRealTradeResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 实时交易结果请求
        /// </summary>
        /// <returns></returns>
        public static AcctFXRealTradeResultResponse AcctFXRealTradeResultRequest()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Sends only tranFlag "1" to the same immTran page the trade was submitted to, with no
            // product or order fields, and with false instead of true as the last argument.
            dic.Add("tranFlag", "1");
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.immTran, dic, true, false);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXRealTradeResultResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 即时交易请求
        /// </summary>
        /// <param name="transOrientation">1,买多仓 -1 卖空仓</param>
        /// <param name="currType1">产品类型  "RMB, ""JPY"</param>
        /// <param name="entrustType">委托类型</param>
        /// <param name="transProductID">产品id</param>
        /// <param name="validPeriod">有效期</param>
        /// <param name="isSMSConfirm"></param>
        /// <param name="mobileNo">手机号</param>
        /// <param name="profitPrice">止盈价</param>
        /// <param name="stoplossPrice">止损价</param>
        /// <param name="transAmt">交易批数</param>
        /// <param name="transCurrUnit">交易单位 JPY/批， RMB/美元等：盎司</param>
        /// <returns></returns>
        public static AcctFXStayTradeResponse AcctFXStayTradeRequest(string transOrientation, string currType1,
            string entrustType, string transProductID, string validPeriod, string isSMSConfirm, string mobileNo,
            string profitPrice, string stoplossPrice, string transAmt, string transCurrUnit)
        {
            // All eleven fields are posted as given and none is parsed or checked here; mobileNo
            // and isSMSConfirm travel in the same form as the price limits.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("transOrientation", transOrientation);
            dic.Add("entrustType", entrustType);
            dic.Add("currType1", currType1);
            dic.Add("transProductID", transProductID);
            dic.Add("validPeriod", validPeriod);
            dic.Add("isSMSConfirm", isSMSConfirm);
            dic.Add("mobileNo", mobileNo);
            dic.Add("profitPrice", profitPrice);
            dic.Add("stoplossPrice", stoplossPrice);
            dic.Add("transAmt", transAmt);
            dic.Add("transCurrUnit", transCurrUnit);

            // comTran is shared with AcctFXStayTradeResultRequest, which mirrors the real-time
            // pair: the submission passes true, and the result fetch sends tranFlag "1" with
            // false.
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.comTran, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXStayTradeResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 即时交易结果请求
        /// </summary>
        /// <returns></returns>
        public static AcctFXStayTradeResultResponse AcctFXStayTradeResultRequest()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("tranFlag", "1");
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.comTran, dic, true, false);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXStayTradeResultResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 设置默认交易产品请求结果
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        public static AcctFXSetDefaultTradeResultResponse AcctFXSetDefaultTradeResultRequest(string productID)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The parameter productID is sent under the key transProductID, the same key the other
            // product requests in this class use.
            dic.Add("transProductID", productID);
            string postResult = RequestHelper.PostWebRequest(DefaultValues.ServerRoot
                + AcctFXValues.MakeDefaultPath, dic, true, true);
            if (string.IsNullOrEmpty(postResult))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXSetDefaultTradeResultResponse>(postResult);
            }
            catch
            {
                return null;
            }
        }
    }
}
