/*
 * Holds shared, changeable static state for the accrual module: two refresh values, a fixed
 * relative quote request path, a trading date, a set of page, account and flag strings, a
 * query-progress marker and the list of tradable products. Apart from the quote path, every field
 * is public and writable, so any code in the process can replace a value or the whole product
 * list. The class adds no locking, so code that changes these fields from more than one thread
 * must arrange its own coordination.
 */
using System;
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.Models
{
    public static class MetalAccrualValues
    {
        /// <summary>
        /// The two refresh values differ greatly in size and no unit is stated here, so check how
        /// callers use each one before changing either.
        /// </summary>
        public static int QuoteRefreshTime = 30;
        public static int QuoteRefreshTimeFromQuotas = 1000;

        /// <summary>
        /// This is the only read-only string field, so the quote request path cannot be reassigned
        /// at run time, unlike the fields below.
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_GoldAccrualQueryPriceCSOp";
        /// <summary>
        /// 交易日期
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;

        /// <summary>
        /// These strings all start empty and stay empty until other code assigns them, so a reader
        /// must handle the empty case.
        /// </summary>
        public static string MyProPage = string.Empty;
        public static string MyProReddem = string.Empty;
        public static string MyProTransFer = string.Empty;
        public static string MyResProPage = string.Empty;
        public static string MyRepeal = string.Empty;
        public static string MyResDetail = string.Empty;
        public static string MyResModify = string.Empty;
        public static string FeeDetail = string.Empty;
        public static string MyAcctDetail = string.Empty;
        public static string PreciousGoldTran = string.Empty;
        public static string PreciousGoldCardAcctNo = string.Empty;
        public static string PreciousGoldAcctNo = string.Empty;
        public static string PreciousGoldOpenDate = string.Empty;
        public static string PreciousGoldUnit = string.Empty;
        public static string MyProActive = string.Empty;
        public static string MyRepealActive = string.Empty;
        /// <summary>
        /// Being a string rather than a bool, this flag accepts any text, and nothing here limits
        /// what it may hold.
        /// </summary>
        public static string IsLegalUser = string.Empty;

        // 0未开始，1正在查询，2查询完毕。
        public static string IsQueryingTotalPrice = "0";

        /// <summary>
        /// 积存交易产品列表
        /// </summary>
        public static List<MetalAccrualTradeProduct> MetalAccrualTradeProducts = new List<MetalAccrualTradeProduct>();
    }
}
