/*
 * Response model for a product query: the shared status fields plus a no-data tip, two More
 * strings, a list of rows that each hold one Data string, and a single extra object holding a
 * 委托编号.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    public class AcctOTResProResponse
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
        /// 无数据提示
        /// </summary>
        public string NoDataTips { get; set; }


        /// <summary>
        /// Plain string like every field here; this class never reads or checks it.
        /// </summary>
        public string MoreFlag { get; set; }

        public string MorePage { get; set; }


        /// <summary>
        /// Stays null unless assigned, since no initializer creates the list.
        /// </summary>
        public List<AcctOTResPro_ProductIcoll> ProductIcoll { get; set; }


        public AcctOTResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class AcctOTResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// Only one per response, unlike the ProductIcoll list.
    /// </summary>
    public class AcctOTResPro_ProductIcollEx
    {
        /// <summary>
        /// 委托编号
        /// </summary>
        public string commissionId { get; set; }
    }
}
