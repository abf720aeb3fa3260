namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 持仓查询对象
    /// </summary>
    public class MyPro
    {
        #region Public Method

        /// <summary>
        /// 交易品种id
        /// </summary>
        public string productID { get; set; }

        /// <summary>
        /// 钞汇买卖标志
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 1：买入2：卖出
        /// </summary>
        public string direction { get; set; }

        /// <summary>
        /// 剩余金额
        /// </summary>
        public string lastNum { get; set; }

        /// <summary>
        /// 使用额
        /// </summary>
        public string usedNum { get; set; }

        #endregion
    }
}
