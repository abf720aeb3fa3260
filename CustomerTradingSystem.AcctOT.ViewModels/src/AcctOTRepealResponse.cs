using CustomerTradingSystem.Common.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// Response for the cancellation confirmation step. ConfirmData is a typed list of display
    /// items, while the trade confirmations carry ConfirmData as a plain string.
    /// </summary>
    public class AcctOTRepealResponse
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
        /// 营业时间
        /// </summary>
        public string SaleTime { get; set; }

        /// <summary>
        /// 营业时间提示
        /// </summary>
        public string SaleTimeTips { get; set; }

        /// <summary>
        ///动态输出字段
        /// </summary>
        public List<DynamicDisplay> ConfirmData { get; set; }
    }

    /// <summary>
    /// Response after a cancellation is submitted. TipsMsg holds the text to show; success or
    /// failure is carried by ErrorCode and TradeFlag.
    /// </summary>
    public class AcctOTRepealResultResponse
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
}
