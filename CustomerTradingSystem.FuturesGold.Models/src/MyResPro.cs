namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 挂单【撤销挂单申请】
    /// </summary>
    public class MyResPro
    {
        /// <summary>
        /// 交易唯一标识
        /// </summary>
        public string SerialNum { get; set; }

        /// <summary>
        /// 交割类型，申请撤销处理中的交割类型取消为9：撤销交割
        /// </summary>
        public string DeliveryType { get; set; }
    }
}
