namespace CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels
{
    /// <summary>
    /// 累积生息交易方式
    /// </summary>
    public enum E_AccrualType
    {
        /// <summary>
        /// 按金额交易
        /// </summary>
        ByAmount = 0,
        /// <summary>
        /// 按克交易
        /// </summary>
        ByQty = 1
    }

}
