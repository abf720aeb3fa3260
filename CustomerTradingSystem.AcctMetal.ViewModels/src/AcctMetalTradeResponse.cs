/*
 * Define the typed replies for quotes, real-time orders, pending orders and cancellations, each
 * filled from server JSON by AcctMetalRequest.Parse. Submit and confirm replies carry ConfirmData,
 * and the real-time order and cancel-confirm replies also carry a SaleTime countdown in seconds
 * with a tip for when it ends. The matching result replies carry TipsMsg in place of confirmation
 * data.
 */
using System.Collections.Generic;
using CustomerTradingSystem.AcctMetal.Models;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    /// <summary>
    /// 行情查询响应
    /// </summary>
    public class AcctMetalQuoteResponse
    {
        /// <summary>
        /// Status strings in the same form as every other reply; an empty or unreadable server
        /// reply gives a null object, not blank fields.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Filled in the same way whether the quotes came over HTTP or from the native quote
        /// component.
        /// </summary>
        public List<Quote> ProductIcoll { get; set; }
    }

    /// <summary>
    /// 实时交易下单响应
    /// </summary>
    public class AcctMetalRealTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// TradeFlag为10时打开的页面
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 锁价时长（秒）
        /// </summary>
        public string SaleTime { get; set; }

        /// <summary>
        /// 锁价结束提示
        /// </summary>
        public string SaleTimeTips { get; set; }

        /// <summary>
        /// 下单确认内容
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 实时交易结果响应
    /// </summary>
    public class AcctMetalRealTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
        /// <summary>
        /// Returned only by the real-time result call; the pending-order and cancel results carry
        /// just TipsMsg.
        /// </summary>
        public string SuccessDataUp { get; set; }
        public string SuccessDataDown { get; set; }
    }

    /// <summary>
    /// 挂单交易下单响应
    /// </summary>
    public class AcctMetalStayTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Returned by AcctMetalStayTradeRequest before AcctMetalStayTradeResultRequest fetches the
        /// outcome; unlike the real-time order, this reply has no SaleTime countdown.
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 挂单交易结果响应
    /// </summary>
    public class AcctMetalStayTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 撤销挂单确认响应
    /// </summary>
    public class AcctMetalRepealResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        /// <summary>
        /// Comes from the QueryResPage call with tranFlag "1", not from RepealPage.
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 确认倒计时（秒）
        /// </summary>
        public string SaleTime { get; set; }

        /// <summary>
        /// 倒计时结束提示
        /// </summary>
        public string SaleTimeTips { get; set; }

        /// <summary>
        /// 撤单确认内容
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 撤销挂单结果响应
    /// </summary>
    public class AcctMetalRepealResultResponse
    {
        /// <summary>
        /// Reply from RepealPage; it is fetched with the TradeFlag check turned off.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
    }
}
