using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// Response listing the customer's own products. The list can be empty, and NoDataTips then
    /// holds the text to show.
    /// </summary>
    public class AcctOTProResponse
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
        /// Each entry wraps a single Data string; no structure is imposed on it here.
        /// </summary>
        public List<AcctOTPro_ProductIcoll> ProductIcoll { get; set; }

       
        /// <summary>
        /// A single object that sits beside the list and is not one of its entries; it may be null
        /// when the list is empty.
        /// </summary>
        public AcctOTPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class AcctOTPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    public class AcctOTPro_ProductIcollEx
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public string productID { get; set; }

        /// <summary>
        /// 买价
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 交易方向
        /// </summary>
        public string direction { get; set; }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public string lastNum { get; set; }

        /// <summary>
        /// 已使用数量
        /// </summary>
        public string usedNum { get; set; }
    }
}
