/*
 * Holds static helpers that fetch metal accrual data and deserialize each JSON reply into one of
 * the response classes declared below. Every helper follows the same path: get a string reply,
 * return null if it is empty, otherwise deserialize it and return null if deserialization throws.
 * Most helpers post to DefaultValues.ServerRoot plus a page constant, with an optional parameter
 * dictionary. One helper reads quotes from a native library instead. Buying and redeeming each
 * take two calls to the same page, first with tranFlag "0" and then with "1"; nothing here
 * enforces that order, so callers must keep it.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.MetalAccrual.Models;

namespace CustomerTradingSystem.MetalAccrual.ViewModels
{
    public class MetalAccrualRequest
    {
        /// <summary>
        /// Sends no parameter dictionary and builds its URL from GlobalValues.MetalAccrualPage, not
        /// from a MetalAccrualValues constant like the other helpers.
        /// </summary>
        public static MetalAccrualTradeLongResponse MetalAccrualTradeLongRequest()
        {
            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + GlobalValues.MetalAccrualPage, true, true);

            // An empty or null reply gives null, the same as a malformed one, so callers cannot
            // tell a failed post from bad JSON.
            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            // The bare catch turns any deserialization exception into null and records nothing
            // about the cause.
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualTradeLongResponse>(result);
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Gets quotes over HTTP from MetalAccrualValues.QuotePage;
        /// MetalAccrualQuoteRequestFromQuotas fills the same response type from the native quote
        /// library.
        /// </summary>
        public static MetalAccrualQuoteResponse MetalAccrualQuoteRequest()
        {
            string result = RequestHelper.PostWebRequest(
                     DefaultValues.ServerRoot + Common.Models.MetalAccrualValues.QuotePage, true, true);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualQuoteResponse>(result);
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Gets quotes from NativeMethods.Quote_GetPriceData rather than the server; productList is
        /// passed through to it unchanged.
        /// </summary>
        public static MetalAccrualQuoteResponse MetalAccrualQuoteRequestFromQuotas(String productList)
        {
            // Starts empty so that a nonzero native result code falls through to the empty check
            // and returns null.
            string result = string.Empty;
            // Only an empty string falls back to "G2"; a null MarketType does not equal "" and is
            // passed on as null.
            String MarketType = GlobalValues.MarketType == "" ? "G2" : GlobalValues.MarketType;
            IntPtr outPtr = IntPtr.Zero;
            // The native call writes a pointer into outPtr through ref; that pointer is read only
            // when the call returns 0.
            int resultcode = NativeMethods.Quote_GetPriceData(MarketType, productList, 0, ref outPtr);
            if (resultcode == 0)
            {
                // The ANSI text is copied into a managed string before the buffer is freed, so the
                // read must stay ahead of the free.
                string str = Marshal.PtrToStringAnsi(outPtr);
                // The buffer is released with FreeCoTaskMem, so the native side must allocate it
                // with the COM task allocator.
                Marshal.FreeCoTaskMem(outPtr);
                result = str;
            }
            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualQuoteResponse>(result);
            }
            catch
            {
                return null;
            }

        }

        //我的账户
        public static MetalAccrualAccountResponse MetalAccrualAccountRequest(string tranFlag, string AmountUp, string prodCode, bool isCheckTradeFlag1, string AccrualType)
        {
            // The request carries four fields: tranFlag, AmountUp and prodCode go out under their
            // own names, and AccrualType goes out under the key jcType.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("tranFlag", tranFlag);
            parm.Add("AmountUp", AmountUp);
            parm.Add("prodCode", prodCode);
            parm.Add("jcType", AccrualType);

            // Unlike the parameterless helpers, this one forwards the caller's isCheckTradeFlag1
            // as the last PostWebRequest argument.
            string result = RequestHelper.PostWebRequest(
                     DefaultValues.ServerRoot + MetalAccrualValues.MyAcctDetail, parm, true, isCheckTradeFlag1);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualAccountResponse>(result);
            }
            catch
            {
                return null;
            }

        }



        /// <summary>
        /// Gets the holdings page reply with no parameters; the result arrives as a list of
        /// ProductIcoll entries, each holding one Data string, plus a single ProductIcollEx.
        /// </summary>
        public static MetalAccrualProResponse MetalAccrualProRequest()
        {
            string result = RequestHelper.PostWebRequest(
                     DefaultValues.ServerRoot + MetalAccrualValues.MyProPage, true, true);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualProResponse>(result);
            }
            catch
            {
                return null;
            }


        }

        /// <summary>
        /// Same pattern as MetalAccrualProRequest, but it reads MyResProPage into a reply that also
        /// carries MoreFlag and MorePage.
        /// </summary>
        public static MetalAccrualResProResponse MetalAccrualResProRequest()
        {
            string result = RequestHelper.PostWebRequest(
                    DefaultValues.ServerRoot + MetalAccrualValues.MyResProPage, true, true);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualResProResponse>(result);
            }
            catch
            {
                return null;
            }
        }


        //撤单申请
        public static MetalAccrualRepealResultResponse MetalAccrualRepealResultRequest(string prodCode)
        {
            // Only prodCode is sent, and the last PostWebRequest argument is false.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("prodCode", prodCode);

            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + MetalAccrualValues.MyRepeal, parm, true, false);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualRepealResultResponse>(result);
            }
            catch
            {
                return null;
            }

        }

        //交易申请
        public static MetalAccrualRealTradeResponse MetalAccrualRealTradeRequest(string prodCode, string AmountUp, string SaleCode, string AccrualType)
        {
            // This is the application step of a purchase. The confirmation step,
            // MetalAccrualRealTradeResultRequest, posts to the same PreciousGoldTran page carrying
            // only tranFlag.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            // A hard-coded "0" marks this call as the application; the confirmation sends "1".
            parm.Add("tranFlag", "0");
            parm.Add("prodCode", prodCode);
            parm.Add("AmountUp", AmountUp);
            parm.Add("SaleCode", SaleCode);
            parm.Add("jcType", AccrualType);

            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + MetalAccrualValues.PreciousGoldTran, parm, true, true);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualRealTradeResponse>(result);
            }
            catch
            {
                return null;
            }


        }

        //交易确认
        public static MetalAccrualRealTradeResultResponse MetalAccrualRealTradeResultRequest()
        {
            // The confirmation sends no product, amount or sale code, only tranFlag "1". Its last
            // PostWebRequest argument is false, where the application passes true.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("tranFlag", "1");

            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + MetalAccrualValues.PreciousGoldTran, parm, true, false);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualRealTradeResultResponse>(result);
            }
            catch
            {
                return null;
            }


        }


        //赎回申请
        public static MetalAccrualReddemTradeResponse MetalAccrualReddemTradeRequest(string prodCode, string tranFlag, string AmountUp)
        {
            // This is the application step of a redemption, posted to MyProReddem with tranFlag
            // "0", prodCode and AmountUp.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("tranFlag", "0");
            parm.Add("prodCode", prodCode);
            parm.Add("AmountUp", AmountUp);

            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + MetalAccrualValues.MyProReddem, parm, true, true);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualReddemTradeResponse>(result);
            }
            catch
            {
                return null;
            }


        }

        //赎回确认
        public static MetalAccrualReddemTradeResultResponse MetalAccrualReddemTradeResultRequest()
        {
            // This is the redemption confirmation: tranFlag "1" to the same MyProReddem page, with
            // no product or amount, and false as the last PostWebRequest argument.
            Dictionary<string, string> parm = new Dictionary<string, string>();
            parm.Add("tranFlag", "1");

            string result = RequestHelper.PostWebRequest(DefaultValues.ServerRoot + MetalAccrualValues.MyProReddem, parm, true, false);

            if (string.IsNullOrEmpty(result))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualReddemTradeResultResponse>(result);
            }
            catch
            {
                return null;
            }


        }
    }


    /// <summary>
    /// Reply to the account request. Besides the status fields it carries a per-currency Balances
    /// list and scalar values for average price, quantity and trade amount, all as strings.
    /// </summary>
    public class MetalAccrualAccountResponse
    {
        public string TradeFlag { get; set; }//return 1
        public string ErrorCode { get; set; }//return 1
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// 余额列表（返回多个币种余额）
        /// </summary>
        public List<MetalAccrualAccountBalance> Balances { get; set; }
        public string CurrName { get; set; }

        public string AVGPrice { get; set; }
        public string Qty { get; set; }
        public string tradeAmount { get; set; }

    }

    /// <summary>
    /// One balance entry. Amounts such as balance and usableAmt stay strings, so callers must parse
    /// them before doing any arithmetic.
    /// </summary>
    public class MetalAccrualAccountBalance
    {

        public string balance { get; set; }

        public string currType { get; set; }

        public string currTypeCN { get; set; }

        public string cashSign { get; set; }

        public string currTypeDis { get; set; }

        public string usableAmt { get; set; }

    }


    /// <summary>
    /// Reply to MetalAccrualProRequest; when there is no data, NoDataTips is a field for the reply
    /// to carry a message to show.
    /// </summary>
    public class MetalAccrualProResponse
    {
        public string TradeFlag { get; set; }//return 1
        public string ErrorCode { get; set; }//return 1
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }
        public List<MetalAccrualPro_ProductIcoll> ProductIcoll { get; set; }
        public MetalAccrualPro_ProductIcollEx ProductIcollEx { get; set; }

    }




    /// <summary>
    /// Each list item wraps a single Data string and nothing else.
    /// </summary>
    public class MetalAccrualPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// Extra product-level values that come with the holdings list, all kept as strings, including
    /// the isTransfer flag.
    /// </summary>
    public class MetalAccrualPro_ProductIcollEx
    {
        /// <summary>
        /// 险种代码
        /// </summary>
        public string prodCode { get; set; }
        /// <summary>
        /// 账户值
        /// </summary>
        public string Balance { get; set; }
        /// <summary>
        /// 现金红利的总值 
        /// </summary>
        public string AVLSTORG { get; set; }
        /// <summary>
        /// 累积生息账户的总值  
        /// </summary>
        public string AVGPRICE { get; set; }
        /// <summary>
        /// 可转入标识位：0-不可以 1-可以
        /// </summary>
        public string isTransfer { get; set; }
        //物理金总卖出费率
        public string goldTypeNo { get; set; }
        //物理金买入1-5手续费率
        public string goldbalanceinfo { get; set; }
    }

    /// <summary>
    /// Has the same four status fields as the other replies and no payload.
    /// </summary>
    public class MetalAccrualProTransferResponse
    {
        public string TradeFlag { get; set; }//return 1

        public string ErrorCode { get; set; }//return 1

        public string ErrorMsg { get; set; }

        public string ActionPage { get; set; }

    }

    /// <summary>
    /// Reply to MetalAccrualResProRequest. MoreFlag and MorePage hold paging information alongside
    /// the ProductIcoll list.
    /// </summary>
    public class MetalAccrualResProResponse
    {
        public string TradeFlag { get; set; }//return 1

        public string ErrorCode { get; set; }//return 1

        public string ErrorMsg { get; set; }

        public string ActionPage { get; set; }

        public string NoDataTips { get; set; }

        public string MoreFlag { get; set; }

        public string MorePage { get; set; }

        public List<MetalAccrualResPro_ProductIcoll> ProductIcoll { get; set; }
        public MetalAccrualResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class MetalAccrualResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// The product code and agreement id come with a menulist string, kept as raw text.
    /// </summary>
    public class MetalAccrualResPro_ProductIcollEx
    {
        /// <summary>
        /// 险种代码
        /// </summary>
        public string prodCode { get; set; }
        /// <summary>
        /// 保单号
        /// </summary>
        public string AgreementId { get; set; }

        public string menulist { get; set; }
    }

    /// <summary>
    /// Same shape as MetalAccrualRepealResultResponse; the revocation request in this class
    /// deserializes into that result type, not this one.
    /// </summary>
    public class MetalAccrualRepealResponse
    {
        public string TradeFlag { get; set; }//return 1
        public string ErrorCode { get; set; }//return 1
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }

    }

    /// <summary>
    /// Type filled by MetalAccrualRepealResultRequest; TipsMsg holds the message text from the
    /// reply.
    /// </summary>
    public class MetalAccrualRepealResultResponse
    {
        public string TradeFlag { get; set; }//return 1
        public string ErrorCode { get; set; }//return 1
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }

    }
    // The entry-page reply (MetalAccrualTradeLongRequest) is Common.ViewModels.MetalAccrualTradeLongResponse, one copy for both callers.

    public class MetalAccrualRealTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// 预计交收日，
        /// </summary>
        public string SaleTime { get; set; }
        /// <summary>
        /// 提示，“预计交收日以X月X日15:00点交易确认结果可查。”
        /// </summary>
        public string SaleTimeTips { get; set; }
        /// <summary>
        /// 购买确认内容
        /// </summary>
        public string ConfirmData { get; set; }

    }

    /// <summary>
    /// Reply to the purchase confirmation. IsDraw separates success from the high-risk prompt, and
    /// DrawPath gives where to go after a successful purchase.
    /// </summary>
    public class MetalAccrualRealTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }

        /// <summary>
        /// 是否购买成功（1-成功；0-高风险提示）
        /// </summary>
        public string IsDraw { get; set; }
        /// <summary>
        /// 购买成功后跳转路径
        /// </summary>
        public string DrawPath { get; set; }

    }


    /// <summary>
    /// Reply to the redemption application, with the same fields as the purchase application reply
    /// MetalAccrualRealTradeResponse.
    /// </summary>
    public class MetalAccrualReddemTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// 预计交收日，
        /// </summary>
        public string SaleTime { get; set; }
        /// <summary>
        /// 提示，“预计交收日以X月X日15:00点交易确认结果可查。”
        /// </summary>
        public string SaleTimeTips { get; set; }
        /// <summary>
        /// 购买确认内容
        /// </summary>
        public string ConfirmData { get; set; }

    }


    /// <summary>
    /// Reply to the redemption confirmation; unlike the purchase result it has no IsDraw or
    /// DrawPath.
    /// </summary>
    public class MetalAccrualReddemTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }

    }


    /// <summary>
    /// Both quote helpers fill this type, the HTTP one and the native-library one, so the JSON from
    /// both sources must share one layout.
    /// </summary>
    public class MetalAccrualQuoteResponse
    {
        public string TradeFlag { get; set; }//return 1

        public string ErrorCode { get; set; }//return 1

        public string ErrorMsg { get; set; }

        public string ActionPage { get; set; }

        /// <summary>
        /// The type is fully qualified to Models.Quote, so no other type named Quote that is in
        /// scope can be picked up by mistake.
        /// </summary>
        public List<CustomerTradingSystem.MetalAccrual.Models.Quote> ProductIcoll { get; set; }
    }
}
