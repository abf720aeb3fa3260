namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 挂单查询对象
    /// </summary>
    public class MyResPro
    {
        #region Public Method

        /// <summary>
        /// 合同号
        /// </summary>
        public string commissionId { get; set; }

        /// <summary>
        /// 挂单状态（8表示订单未生效 0表示订单尚未成交 1表示部分成交 除0和1的表示交易结束 2表示已成交 3表示已取消）
        /// </summary>
        public string commissionMode { get; set; }

        #endregion
    }
}
