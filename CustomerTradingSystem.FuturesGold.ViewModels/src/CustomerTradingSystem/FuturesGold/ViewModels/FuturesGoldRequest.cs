/*
 * Sends the requests behind the gold buy-up/buy-down trading screens and turns each JSON reply
 * into one of the typed response classes declared below. Most methods follow the same path: build
 * a string dictionary of form fields, post it to DefaultValues.ServerRoot plus a path from
 * FuturesGoldValues or GlobalValues, return null on an empty reply, deserialize with
 * CommonHelper.JsonDeserialize, and return null if that throws. The one exception is
 * FuturesGoldQuoteRequestFromQuotas, which reads quotes from a native call instead of HTTP.
 * Cancelling an application and submitting a trade each span two calls that post to the same path
 * (RepealPage or comTran): the first reply carries PassFlag and ConfirmData, and the result
 * request then posts tmpPayPass/verifyCode from safeInfo together with randomId. Two methods
 * return integer status codes, worked out by inspecting the raw reply text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.FuturesGold.Models;

namespace CustomerTradingSystem.FuturesGold.ViewModels
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state besides the static settings
    /// they read (ServerRoot, MarketType and the path constants) and may be made in any order.
    /// </summary>
    public class FuturesGoldRequest
    {
        /// <summary>
        /// 黄金买涨跌交易页面请求
        /// </summary>
        public static FuturesGoldTradeLongResponse FuturesGoldTradeLongRequest()
        {
            // Uses the overload without a parameter dictionary, so nothing but the URL and the two
            // flags goes to the server.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.FuturesGoldPage, true, true);
            // A null or empty reply gives the same null result as a malformed one, so the caller
            // cannot tell a missing reply from an unparsable one.
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldTradeLongResponse response = CommonHelper.JsonDeserialize<FuturesGoldTradeLongResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌设置默认期货品种请求
        /// </summary>
        public static FuturesGoldSetDefaultTradeResultResponse FuturesGoldSetDefaultTradeResultRequest(string prodcode)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The server field is named productID even though the argument is called prodcode;
            // changing the key would change what the server receives.
            parameters.Add("productID", prodcode);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MakeDefaultPath, parameters, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldSetDefaultTradeResultResponse response = CommonHelper.JsonDeserialize<FuturesGoldSetDefaultTradeResultResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌试算页面请求
        /// </summary>
        public static FuturesGoldCountPriceResponse FuturesGoldCountPriceRequest(string prodcode, string TranFlag)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // prodcode and TranFlag are posted under exactly these key names to the MyRealGoldInfo
            // path.
            parameters.Add("prodcode", prodcode);
            parameters.Add("TranFlag", TranFlag);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MyRealGoldInfo, parameters, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldCountPriceResponse response = CommonHelper.JsonDeserialize<FuturesGoldCountPriceResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌报价行情请求
        /// </summary>
        public static FuturesGoldQuoteResponse FuturesGoldQuoteRequest()
        {
            // Fetches quotes over HTTP; FuturesGoldQuoteRequestFromQuotas below fills the same
            // response type from the native quote source.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.QuotePage, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldQuoteResponse response = CommonHelper.JsonDeserialize<FuturesGoldQuoteResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 通过行情中心获取黄金买涨跌报价行情请求
        /// </summary>
        public static FuturesGoldQuoteResponse FuturesGoldQuoteRequestFromQuotas(string productList, int quoteType)
        {
            // Stays empty unless the native call succeeds, and the empty check below then turns
            // that into a null result.
            string responseJson = string.Empty;

            // Only an empty string switches to the fixed default market code; a null MarketType is
            // not equal to "" and is passed on as it is.
            string marketType = (GlobalValues.MarketType == "") ? "G4" : GlobalValues.MarketType;
            // Starts as a zero pointer; Quote_GetPriceData receives it by ref and is expected to
            // point it at the reply text.
            IntPtr strPtr = new IntPtr();
            // Only a return value of 0 is taken as success; for any other value the pointer is
            // neither read nor freed.
            int ret = NativeMethods.Quote_GetPriceData(marketType, productList, quoteType, ref strPtr);

            if (ret == 0) {
                // Copies the null-terminated ANSI text into a managed string, which has to happen
                // before the buffer is freed on the next line.
                string strTemp = Marshal.PtrToStringAnsi(strPtr);
                // FreeCoTaskMem releases memory from the COM task allocator, so the native side
                // must have allocated the buffer that way.
                Marshal.FreeCoTaskMem(strPtr);
                responseJson = strTemp;
            }

            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                // The native reply is parsed into the same FuturesGoldQuoteResponse shape as the
                // HTTP quote request.
                FuturesGoldQuoteResponse response = CommonHelper.JsonDeserialize<FuturesGoldQuoteResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌账户资金页面请求
        /// </summary>
        public static FuturesGoldAccountResponse FuturesGoldAccountRequest(string tranFlag, bool isCheckTradeFlag1)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("tranFlag", tranFlag);
            // Unlike most methods here, the last flag is not fixed to true: the caller's
            // isCheckTradeFlag1 is passed through as is.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MyAcctBalancePath, parameters, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldAccountResponse response = CommonHelper.JsonDeserialize<FuturesGoldAccountResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 账户查看 --请求行情资金数据
        /// </summary>
        public static FuturesGoldAccountResponse FuturesGoldAccount_BalanceRequest(string tranFlag, bool isCheckTradeFlag1)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("tranFlag", tranFlag);
            // Same form fields and flags as FuturesGoldAccountRequest, but posted to MyAcctInfo
            // instead of MyAcctBalancePath; both replies are read as FuturesGoldAccountResponse.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MyAcctInfo, parameters, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldAccountResponse response = CommonHelper.JsonDeserialize<FuturesGoldAccountResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌产品信息页面请求
        /// </summary>
        public static FuturesGoldMaxTradeAmtResponse FuturesGoldMaxTradeAmtRequest(string productID, string productName, string applyType, string tranType, string buyOrSell, string openOrDraw, string tradePrice, string trigPrice)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Keys are the server's short names: instid takes productName, apptype applyType,
            // trantype tranType, bsflag buyOrSell, offsetfl openOrDraw, price tradePrice and
            // trigprc trigPrice.
            parameters.Add("instid", productName);
            parameters.Add("apptype", applyType);
            parameters.Add("trantype", tranType);
            parameters.Add("bsflag", buyOrSell);
            parameters.Add("offsetfl", openOrDraw);
            parameters.Add("price", tradePrice);
            parameters.Add("trigprc", trigPrice);
            // The last flag is false here, unlike the page and account requests.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MaxOrderHandsInfo, parameters, true, false);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldMaxTradeAmtResponse response = CommonHelper.JsonDeserialize<FuturesGoldMaxTradeAmtResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 黄金买涨跌持仓页面请求
        /// </summary>
        public static FuturesGoldProResponse FuturesGoldProRequest(bool isCheckTradeFlag1)
        {
            // Posts no parameters; only isCheckTradeFlag1 varies between calls.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.MyProPage, true, isCheckTradeFlag1);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldProResponse response = CommonHelper.JsonDeserialize<FuturesGoldProResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 申请查看请求
        /// </summary>
        public static FuturesGoldResProResponse FuturesGoldResProRequest(string appType)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // tranFlag is fixed to "0" for viewing applications, whereas both cancel requests send
            // "1" to RepealPage.
            parameters.Add("tranFlag", "0");
            parameters.Add("appType", appType);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.QueryResPage, parameters, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldResProResponse response = CommonHelper.JsonDeserialize<FuturesGoldResProResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 申请撤销请求
        /// </summary>
        public static FuturesGoldRepealResponse FuturesGoldRepealRequest(string SerialNum, string appType)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("tranFlag", "1");
            parameters.Add("SerialNum", SerialNum);
            parameters.Add("appType", appType);
            // processFlag "0" marks a single cancellation; FuturesGoldRepealRequestInBatch sends
            // "1" to the same RepealPage path.
            parameters.Add("processFlag", "0");
            // The reply is expected to carry PassFlag and ConfirmData, which the caller needs
            // before it calls FuturesGoldRepealResultRequest.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.RepealPage, parameters, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldRepealResponse response = CommonHelper.JsonDeserialize<FuturesGoldRepealResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 用于批量撤销修改的申请撤销请求
        /// 0：众乐通或黄金流程处理有误
        /// 1：需要交易密码
        /// 2：不需要交易密码
        /// -1：未知结果
        /// </summary>
        public static int FuturesGoldRepealRequestInBatch(string SerialNum, string appType,out string response)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("tranFlag", "1");
            parameters.Add("SerialNum", SerialNum);
            parameters.Add("appType", appType);
            parameters.Add("processFlag", "1");
            // Posts through PostWebRequestWithoutMessageBox rather than PostWebRequest, with the
            // same URL and flags as the single cancellation.
            string responseJson = RequestHelper.PostWebRequestWithoutMessageBox(DefaultValues.ServerRoot + FuturesGoldValues.RepealPage, parameters, true, true);
            // The raw reply goes back through the out parameter even when it is empty, so the
            // caller can parse it itself.
            response = responseJson;
            // int.MinValue is only a placeholder; every branch below overwrites it, so it is never
            // returned.
            int result = int.MinValue;

            if (string.IsNullOrEmpty(responseJson))
            {
                result = -1;
            }
            else
            {
                // This is a plain substring match on the exact serialized text, with no whitespace
                // and a quoted value. For example, {"TradeFlag":"1","PassFlag":"1"} gives 1,
                // {"PassFlag":"0"} gives 2, and a reply with no matching PassFlag text, such as
                // {"PassFlag": "1"} with a space, gives 0.
                if (responseJson.Contains("\"PassFlag\":\"1\"")) 
                {
                    result = 1;
                }
                else if (responseJson.Contains("\"PassFlag\":\"0\""))
                {
                    result = 2;
                }
                else {
                    result = 0;
                }
            }
            return result;
        }


        /// <summary>
        /// 申请撤销结果页请求
        /// </summary>
        public static FuturesGoldRepealResultResponse FuturesGoldRepealResultRequest(string SerialNum, string safeInfo, string randomId, string appType)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("SerialNum", SerialNum);
            parameters.Add("randomId", randomId);
            parameters.Add("appType", appType);
            // safeInfo is read as query-string text such as "tmpPayPass=abc&x=1&verifyCode=9".
            // Only tmpPayPass and verifyCode are copied into the form, so that example adds two
            // fields and drops x.
            string[] itemList;
            if (!string.IsNullOrEmpty(safeInfo)) {
                itemList = safeInfo.Split('&');
                foreach (string item in itemList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        // A non-empty item with no '=' makes IndexOf return -1 and Substring throw
                        // ArgumentOutOfRangeException, which is outside the try block and reaches
                        // the caller.
                        string key = item.Substring(0, item.IndexOf('='));
                        if (key == "tmpPayPass" || key == "verifyCode")
                        {
                            // The value is everything after the first '=' and is not URL-decoded,
                            // so "verifyCode=a=b" posts "a=b".
                            string value = item.Substring(item.IndexOf('=') + 1);
                            // Dictionary.Add throws if the same key appears twice in safeInfo, and
                            // this is not caught here either.
                            parameters.Add(key, value);
                        }
                    }
                }
            }
            // Posts to the same RepealPage path as the first cancel step, with the last flag set
            // to false.
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.RepealPage, parameters, true, false);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldRepealResultResponse response = CommonHelper.JsonDeserialize<FuturesGoldRepealResultResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 控制弹窗请求
        /// </summary>
        public static FuturesGoldUpLimitResultResponse FuturesGoldUpLimitResultRequest(string heyuedaima)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // The contract code is posted under the key heyuedaima to ApplyLimitPath.
            parameters.Add("heyuedaima", heyuedaima);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.ApplyLimitPath, parameters, true, false);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldUpLimitResultResponse response = CommonHelper.JsonDeserialize<FuturesGoldUpLimitResultResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the first step of a trade to comTran; the reply's PassFlag and ConfirmData feed
        /// FuturesGoldStayTradeResultRequest. trigPrc is posted under the key "trigerPrc", and the
        /// server field name has to be kept as written.
        /// </summary>
        public static FuturesGoldStayTradeResponse FuturesGoldStayTradeRequest(string prodcode, string buyOrSell, string openOrDraw, string commissionRate, string transCountS, string messRemind, string mobileNum, string moneycanused, string appType, string operationFlag, string trigPrc)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("prodcode", prodcode);
            parameters.Add("buyOrSell", buyOrSell);
            parameters.Add("openOrDraw", openOrDraw);
            parameters.Add("commissionRate", commissionRate);
            parameters.Add("transCountS", transCountS);
            parameters.Add("messRemind", messRemind);
            parameters.Add("mobileNum", mobileNum);
            parameters.Add("moneycanused", moneycanused);
            parameters.Add("appType", appType);
            parameters.Add("operationFlag", operationFlag);
            parameters.Add("trigerPrc", trigPrc);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.comTran, parameters, true, true);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldStayTradeResponse response = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 操作请求
        /// 0：请求无返回或解析失败
        /// 1：正常
        /// 2：需要输入交易密码时未返回需要密码标志
        /// </summary>
        public static int FuturesGoldStayTradeRequestForFast(string prodcode, string tranType, string buyOrSell, string openOrDraw, string commissionRate, string transCountS, string messRemind, string mobileNum, string moneycanused, string appType, string operationFlag, string trigPrc, ref ReturnForFast response, ref FuturesGoldStayTradeResultResponse futuresGoldStayTradeResultResponse, ref FuturesGoldStayTradeResponse futuresGoldStayTradeResponse)
        {
            // Same form as FuturesGoldStayTradeRequest with one added field, tranType.
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("prodcode", prodcode);
            parameters.Add("tranType", tranType);
            parameters.Add("buyOrSell", buyOrSell);
            parameters.Add("openOrDraw", openOrDraw);
            parameters.Add("commissionRate", commissionRate);
            parameters.Add("transCountS", transCountS);
            parameters.Add("messRemind", messRemind);
            parameters.Add("mobileNum", mobileNum);
            parameters.Add("moneycanused", moneycanused);
            parameters.Add("appType", appType);
            parameters.Add("operationFlag", operationFlag);
            parameters.Add("trigerPrc", trigPrc);
            // response, futuresGoldStayTradeResultResponse and futuresGoldStayTradeResponse must
            // all be non-null instances, because they are written to and never replaced. The raw
            // reply is kept in response.responseJson whatever the outcome.
            response.responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.comTran, parameters, true, true);
            if (string.IsNullOrEmpty(response.responseJson))
            {
                return 0;
            }
            // Chooses how to parse the reply. If the text contains "PassFlag" anywhere, or
            // operationFlag is "1", it is read as the confirm-step shape; otherwise it is read as
            // the final result shape.
            if (response.responseJson.Contains("PassFlag") || operationFlag == "1")
            {
                // Set to "1" whatever the server sent, so it records which branch ran; the
                // server's own value goes to futuresGoldStayTradeResponse.PassFlag.
                response.PassFlag = "1";
                try
                {
                    FuturesGoldStayTradeResponse tradeResponse = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResponse>(response.responseJson);
                    // Fields are copied onto the caller's object so that its reference sees them;
                    // futuresGoldStayTradeResultResponse is left untouched in this branch.
                    futuresGoldStayTradeResponse.ActionPage = tradeResponse.ActionPage;
                    futuresGoldStayTradeResponse.ConfirmData = tradeResponse.ConfirmData;
                    futuresGoldStayTradeResponse.ErrorCode = tradeResponse.ErrorCode;
                    futuresGoldStayTradeResponse.ErrorMsg = tradeResponse.ErrorMsg;
                    futuresGoldStayTradeResponse.PassFlag = tradeResponse.PassFlag;
                    futuresGoldStayTradeResponse.TradeFlag = tradeResponse.TradeFlag;
                    // For example, with operationFlag "2" and a server PassFlag of "0", the method
                    // returns 2; with operationFlag "1" and the same reply, it returns 1.
                    if (operationFlag == "2" && futuresGoldStayTradeResponse.PassFlag != "1")
                    {
                        return 2;
                    }
                    return 1;
                }
                catch
                {
                    // response.PassFlag has already been set to "1" before parsing, so after a 0
                    // result it still shows this branch and responseJson holds the unparsed text.
                    return 0;
                }
            }
            else
            {
                // "0" here means the result object was filled instead of the confirm object.
                response.PassFlag = "0";
                try
                {
                    // Only futuresGoldStayTradeResultResponse is filled in this branch, and
                    // futuresGoldStayTradeResponse keeps whatever the caller passed in.
                    FuturesGoldStayTradeResultResponse resultResponse = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResultResponse>(response.responseJson);
                    futuresGoldStayTradeResultResponse.ActionPage = resultResponse.ActionPage;
                    futuresGoldStayTradeResultResponse.ErrorCode = resultResponse.ErrorCode;
                    futuresGoldStayTradeResultResponse.ErrorMsg = resultResponse.ErrorMsg;
                    futuresGoldStayTradeResultResponse.TipsMsg = resultResponse.TipsMsg;
                    futuresGoldStayTradeResultResponse.TradeFlag = resultResponse.TradeFlag;
                    return 1;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Second step of a trade, posted to the same comTran path as the first: tranFlag "1", then
        /// the password and verify fields from safeInfo, then randomId, with the last flag set to
        /// false.
        /// </summary>
        public static FuturesGoldStayTradeResultResponse FuturesGoldStayTradeResultRequest(string safeInfo, string randomId)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("tranFlag", "1");
            string[] itemList;
            if (!string.IsNullOrEmpty(safeInfo))
            {
                itemList = safeInfo.Split('&');
                // Parsed as in FuturesGoldRepealResultRequest: only tmpPayPass and verifyCode are
                // kept, an item without '=' throws, and a repeated key throws on Add.
                foreach (string item in itemList)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string key = item.Substring(0, item.IndexOf('='));
                        if (key == "tmpPayPass" || key == "verifyCode")
                        {
                            string value = item.Substring(item.IndexOf('=') + 1);
                            parameters.Add(key, value);
                        }
                    }
                }
            }
            // Added after the safeInfo loop; no collision is possible because that loop keeps only
            // tmpPayPass and verifyCode.
            parameters.Add("randomId", randomId);
            string responseJson = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + FuturesGoldValues.comTran, parameters, true, false);
            if (string.IsNullOrEmpty(responseJson))
            {
                return null;
            }
            try
            {
                FuturesGoldStayTradeResultResponse response = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResultResponse>(responseJson);
                return response;
            }
            catch
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 黄金买涨跌账户资金信息返回包封装
    /// </summary>
    public class FuturesGoldAccountResponse
    {
        /// <summary>
        /// Every field is a string, amounts and flags included, so callers parse numbers
        /// themselves.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// One entry per currency; the top-level CurrName and cash fields sit beside this list
        /// rather than inside it.
        /// </summary>
        public List<FuturesGoldAccountBalance> Balances { get; set; }//返回多个币种资金信息
        public string CurrName { get; set; }
        public string CashSignCN { get; set; }
        public string CashSign { get; set; }
        public string GuaraPro { get; set; }
        public string GuaraBalance { get; set; }
    }

    /// <summary>
    /// 获取多币种资金信息
    /// </summary>
    public class FuturesGoldAccountBalance
    {
        public string balance { get; set; }//币种总资金
        public string currType { get; set; }//币种代码
        public string currTypeCN { get; set; }//币种中文名
        public string cashSign { get; set; }
        public string currTypeDis { get; set; }//币种展示中文信息
        /// <summary>
        /// Kept as a string, like balance, and not parsed here.
        /// </summary>
        public string usableAmt { get; set; }//可用资金
    }

    /// <summary>
    /// 黄金买涨跌获取手数 价格 手续费回包信息封装
    /// </summary>
    public class FuturesGoldMaxTradeAmtResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// The hand count, fee and spread fee all arrive as strings and are not parsed here.
        /// </summary>
        public string maxhand { get; set; }//可开手数
        public string amount { get; set; }//手数
        public string gfee { get; set; }//手续费
        public string bfee { get; set; }//点差费
    }

    /// <summary>
    /// 持仓 回包封装
    /// </summary>
    public class FuturesGoldProResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }//当前持仓个数为0 则需要展示该字段
        public string FirstBuyAll { get; set; }
        public string FirstBuyFreezeAll { get; set; }
        public string FirstBuyFreezeSellAll { get; set; }
        public string FirstSellAll { get; set; }
        public string FirstSellFreezeAll { get; set; }
        public string FirstSellFreezeBuyAll { get; set; }
        /// <summary>
        /// Each position row is carried as a single Data string, which is not parsed here.
        /// </summary>
        public List<FuturesGoldPro_ProductIcoll> ProductIcoll { get; set; }
        /// <summary>
        /// One summary object, not a list, sitting beside the ProductIcoll rows.
        /// </summary>
        public FuturesGoldPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class FuturesGoldPro_ProductIcoll
    {
        /// <summary>
        /// Raw row text; its inner format is not defined here.
        /// </summary>
        public string Data { get; set; }
    }

    public class FuturesGoldPro_ProductIcollEx
    {
        public string heyuedaima { get; set;}
        public string firstBuyUseful { get; set;}//可购买 进入交易页面需要取第一个为可购买
        public string firstSellUseful { get; set;}//可售卖 进入交易页面需要取第一个为可售卖
        public string tradeFlag { get; set;}//为1时候需要弹出bubble框
        public string JGFlag { get; set;}//0 显示成交持仓 1显示市场估计 用以判断持仓列表页面是买入价 还是市场估价
        public string FirstBuy { get; set;}//买开每个合同号下该字段用于手数加总
        public string FirstBuyFreeze { get; set;}//买冻每个合同号下该字段用于手数加总
        public string FirstBuyFreezeSell { get; set;}
        public string FirstSell { get; set;}
        public string FirstSellFreeze { get; set;}
        public string FirstSellFreezeBuy { get; set;}
        public string FirstBuyProfit { get; set;}//买开持仓平仓盈亏
        public string FirstSellProfit { get; set;}
        public string FirstBuyAverage { get; set;}//买开持仓
        public string FirstSellAverage { get; set;}
    }

    /// <summary>
    /// 控制弹窗回包封装
    /// </summary>
    public class FuturesGoldUpLimitResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string Msg { get; set; }
    }

    /// <summary>
    /// 申请查看回包封装
    /// </summary>
    public class FuturesGoldResProResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }
        public string MoreFlag { get; set; } //需要展示点击加载更多请求//等于1需要做加载更多的请求
        public string MorePage { get; set; }
        /// <summary>
        /// Each application row arrives as one Data string, as in FuturesGoldProResponse.
        /// </summary>
        public List<FuturesGoldResPro_ProductIcoll> ProductIcoll { get; set; }
        public FuturesGoldResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class FuturesGoldResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    public class FuturesGoldResPro_ProductIcollEx
    {
        /// <summary>
        /// Kept as a string, so a caller checking it against 0 compares or parses text.
        /// </summary>
        public string DeliveryNum { get; set; }//DeliveryNum不为0弹窗
        public string DeliveryType { get; set; }
    }

    /// <summary>
    /// 申请撤销请求回包封装
    /// </summary>
    public class FuturesGoldRepealResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string PassFlag { get; set; }
        /// <summary>
        /// Returned by the first cancel step alongside PassFlag; FuturesGoldRepealResultRequest
        /// does not post it back itself.
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 申请撤销结果页请求回包封装
    /// </summary>
    public class FuturesGoldRepealResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// The only field beyond the common four that the cancel result reply adds.
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 黄金买涨跌页面信息返回包封装
    /// </summary>
    public class FuturesGoldTradeLongResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string MyProPage { get; set; }//持仓URL
        public string MyAcctInfo { get; set; }//账户资金URL
        public string MyAcctBalancePath { get; set; }//账户资金URL
        public string MaxOrderHandsInfo { get; set; }//获取手数-点差费-手续费URL
        public string MyRealGoldInfo { get; set; }//试算URL
        public string MakeDefaultPath { get; set; }//设置默认期货品种URL
        public string comTran { get; set; }//提交交易URL
        public string ApplyLimitPath { get; set; }//获取限制信息
        public string messFee { get; set; }//手机短信费用
        public string FeeName { get; set; }//手机短信费用科目名称
        public string mobilenum { get; set; }//手机号码
        public string cardNum { get; set; }//卡号
        public string goldNum { get; set; }//黄金账户
        public string goldACC { get; set; }//黄金账户
        public string acctNum { get; set; }//黄金账户
        public string MyResProActive { get; set; }//申请查看URL
        public string MyRepealActive { get; set; }//申请撤销URL
        public string QueryResPage { get; set; }//申请查看URL
        public string RepealPage { get; set; }//挂单撤销URL
        public string refreshTime { get; set; }//灯光闪烁时间控制
        public string positionProfitRefreshTime { get; set; }//持仓盈亏刷新时间
        public string isOwe { get; set; }
        public string isOweTips { get; set; }
        public string FuturesGoldDefaultType { get; set; }//默认展示买涨跌默认显示的品种合约号
        public string JGPage { get; set; }//持仓页面是买入价 还是市场估计时候区分页面
        public string UpLimitPage { get; set; }//控制弹窗请求
        public string MyFutureGoldPage { get; set; }//跳转到买涨跌页设置默认登录从中传入该请求 最初始传入交易页面的URL
        public string ChangeLimitTips { get; set; }//成交限制弹窗中展示内容
        public string isShowProtocolExpiredTips { get; set; }
        public string ProtocolExpiredTips { get; set; }
        public string isShowRiskExpiredTips { get; set; }
        public string RiskExpiredTips { get; set; }
        /// <summary>
        /// The type is fully qualified from the Models namespace, which is also imported at the
        /// top.
        /// </summary>
        public List<CustomerTradingSystem.FuturesGold.Models.FuturesGoldTradeProduct> ProductIcoll { get; set; }//可交易品种列表
    }

    /// <summary>
    /// 黄金买涨跌设置默认期货品种回包封装
    /// </summary>
    public class FuturesGoldSetDefaultTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
    }

    /// <summary>
    /// 黄金买涨跌试算回包封装
    /// </summary>
    public class FuturesGoldCountPriceResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string  Result1 { get; set; }//试算结果
        /// <summary>
        /// Read as a string like Result1; any flag comparison on it is text-based.
        /// </summary>
        public string Result2 { get; set; }//试算后保证金/结果一返回0时 此处为flag 发请求到当前页 取结果二
    }

    /// <summary>
    /// 提交交易页面回包封装
    /// </summary>
    public class FuturesGoldStayTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string PassFlag { get; set; }//是否需要输入交易密码 0不需要输入交易密码 1需要输入交易密码
        /// <summary>
        /// Filled by the confirm-step branch of FuturesGoldStayTradeRequestForFast together with
        /// PassFlag.
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 交易结果页请求回包封装
    /// </summary>
    public class FuturesGoldStayTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Filled by the result branch of FuturesGoldStayTradeRequestForFast and by
        /// FuturesGoldStayTradeResultRequest.
        /// </summary>
        public string TipsMsg { get; set; }//黄金交易提交结果页面返回
    }

    /// <summary>
    /// Filled by FuturesGoldStayTradeRequestForFast. There, PassFlag is "1" when the confirm-step
    /// object was filled and "0" when the result object was filled, whatever value the server sent.
    /// </summary>
    public class ReturnForFast
    {
        //是否需要输入交易密码 0不需要输入交易密码 1需要输入交易密码
        public string PassFlag { get; set; }
        /// <summary>
        /// Raw reply text, set before any parsing, so it is present even when the method returns 0.
        /// </summary>
        public string responseJson { get; set; }
    }

    /// <summary>
    /// 行情报价回包封装
    /// </summary>
    public class FuturesGoldQuoteResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// The same list shape is filled by both the HTTP quote request and the native quote
        /// source.
        /// </summary>
        public List<CustomerTradingSystem.FuturesGold.Models.Quote> ProductIcoll { get; set; }
    }
}
