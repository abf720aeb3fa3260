using CustomerTradingSystem.AcctOT.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
  
    /// <summary>
    /// Response for the pending trade confirmation step. It carries the standard status fields and
    /// the confirmation text.
    /// </summary>
    public class AcctOTStayTradeResponse
    {     

        /// <summary>
        /// 是否交易中1，0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 有错误的页面
        /// </summary>
        public string ActionPage { get; set; }


        /// <summary>
        /// 确认页面信息
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// Result of a pending trade submission. The message text is in TipsMsg and the outcome is read
    /// from ErrorCode.
    /// </summary>
    public class AcctOTStayTradeResultResponse
    {
        /// <summary>
        /// 是否交易中1，0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 有错误的页面
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// Quote list response. It reuses the ProductIcoll name, but here the entries are Quote items
    /// rather than products.
    /// </summary>
    public class AcctOTQuoteResponse
    {
        /// <summary>
        /// 是否交易中1，0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 有错误的页面
        /// </summary>
        public string ActionPage { get; set; }


        /// <summary>
        /// 行情列表
        /// </summary>
        public List<Quote> ProductIcoll { get; set; }
    }
}
