namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// Response for the real trade confirmation step. ConfirmData is a single string, unlike the
    /// list used in the cancellation confirmation.
    /// </summary>
    public class AcctOTRealTradeResponse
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
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// Result of a real trade. The up and down success counts are strings; parse them before adding
    /// them up, and allow for empty values.
    /// </summary>
    public class AcctOTRealTradeResultResponse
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


        /// <summary>
        /// 交易结果上行成功数量
        /// </summary>
        public string SuccessDataUp { get; set; }

        /// <summary>
        /// 交易结果下行成功数量
        /// </summary>
        public string SuccessDataDown { get; set; }
    }
}
