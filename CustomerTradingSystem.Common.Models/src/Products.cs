namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 交易产品：名称作为报价方式、点差线位置等运行数据的Key。
    /// </summary>
    public enum Products
    {
        /// <summary>
        /// Underlying values run from 0 to 14 in declaration order. The names serve as keys, so
        /// renaming a member changes its key.
        /// </summary>
        AcctOTBuySend,//账户原油开户购汇
        AcctOTSendBuy,//账户原油开户结汇
        AcctAgricultureBuySend,//账户农产品
        AcctAgricultureSendBuy,
        AcctPriMetalBuySend,//账户贵金属
        AcctPriMetalSendBuy,
        AcctMetalBuySend,//贵金属（定价权代理）
        AcctMetalSendBuy,
        AcctFXBuySend,//外汇宝开户
        AcctFXDouble,//外汇宝双向
        ForeignTwo,//人民币双向宝
        Forex,//外汇直接交易
        REALGOLD,//现货市场
        FuturesGold,//国际期市市场
        MetalAccrual//贵金属积存
    }
}
