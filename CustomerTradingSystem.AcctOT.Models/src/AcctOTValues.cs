/*
 * Holds process-wide settings and session data for this trading area: quote refresh intervals,
 * page paths, account numbers, flags and tip texts. It also keeps lookup lists and maps of
 * products, order types and validity choices. Every member is public static and all but QuotePage
 * are writable. Any assignment changes what every reader sees, and the values last only for the
 * life of the process.
 */
using System;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.Models
{
    public static class AcctOTValues
    {
        /// <summary>
        /// 买入卖出价格刷新时间
        /// </summary>
        public static int QuoteRefreshTime = 30;
        /// <summary>
        /// 买入卖出价格刷新时间(毫秒)
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;
        
        public static readonly string QuotePage = @"/servlet/ICBCINBSReqServlet?dse_operationName=AcctOTQueryRateOp";
        /// <summary>
        /// DateTime.MinValue marks the trade date as not yet known, so readers can compare against
        /// it before using the value.
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;
        /// <summary>
        /// These string fields start as string.Empty rather than null, so they can be compared or
        /// concatenated before any real value arrives.
        /// </summary>
        public static string QueryLimitSwitch = string.Empty;
        public static string QueryLimitSwitchSave = string.Empty;
        public static string QueryLimitPage = string.Empty;
        public static string MyProPage = string.Empty;
        public static string MyResProPage = string.Empty;
        public static string MyRepeal = string.Empty;
        public static string MyAcctOTPage = string.Empty;
        public static string AcctOTTran = string.Empty;
        public static string AcctOTEntrustTran = string.Empty;
        public static string EntrustTime = string.Empty;
        public static string ComAllType = string.Empty;
        public static string Fee = string.Empty;
        public static string FeeName = string.Empty;
        public static string mobileNo = string.Empty;
        public static string AcctOTAcctNo = string.Empty;//外汇宝电子账号
        public static string AcctOTMarginAcctNum = string.Empty;//外汇宝保证金账号
        public static string AcctOTCardAcctNo = string.Empty;//外汇宝绑定的账号
        public static string OpenDate = string.Empty;//外汇宝保证金账户的开户时间
        public static string MyProActive = string.Empty;
        public static string MyResProActive = string.Empty;
        public static string MyRepealActive = string.Empty;
        public static string OpenAcctFlag = string.Empty;
        public static string OpenAcctFlagTips = string.Empty;
        public static string OpenAcctFlagPath = string.Empty;
        public static string GasOpenTips = string.Empty;
        public static string GasOpenPath = string.Empty;
        /// <summary>
        /// The lists and dictionaries are created at class initialisation, so callers can add to
        /// them without a null check. Entries accumulate until something clears or replaces the
        /// collection.
        /// </summary>
        public static List<AcctOTTradeProduct> AcctOTTradeProducts = new List<AcctOTTradeProduct>();
        public static List<ComTypeIcoll> AcctOTComTypeIcoll = new List<ComTypeIcoll>();
        public static List<AcctOTStayType> AcctOTStayTypes = new List<AcctOTStayType>();

        public static Dictionary<string,string> DicComAllType = new Dictionary<string,string>();
        public static Dictionary<string, string> DicAllEntrustTime = new Dictionary<string, string>();

        public static string fmtaComInfo_match_trade = string.Empty;
        public static string FundsApplyPage = string.Empty;

        public static string qurryDeRate = string.Empty;
        /// <summary>
        /// isAreaDeRate is the only string here that starts with a value, "0", instead of an empty
        /// string.
        /// </summary>
        public static string isAreaDeRate = "0";
    }
}
