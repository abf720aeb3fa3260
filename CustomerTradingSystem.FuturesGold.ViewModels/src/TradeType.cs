namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    /// <summary>
    /// 交易方向（Trade_Orientation的取值）：十位1为买、2为卖，个位0为开仓、1为平仓
    /// </summary>
    public enum TradeType
    {
        /// <summary>
        /// 买入开仓
        /// </summary>
        Long_Trade = 10,

        /// <summary>
        /// 买入平仓
        /// </summary>
        Short_Trade = 11,

        /// <summary>
        /// 卖出开仓
        /// </summary>
        LimitLong_AddTrade = 20,

        /// <summary>
        /// 卖出平仓
        /// </summary>
        LimitSell_SubTrade = 21
    }

    /// <summary>
    /// 持仓列表中点击的区域（PositionOrientation_OnClickSection的取值），即平仓的交易方向
    /// </summary>
    public enum Trade_Orientation
    {
        /// <summary>
        /// 未选择
        /// </summary>
        None = 0,

        /// <summary>
        /// 买入平仓（空头持仓）
        /// </summary>
        BuyIn = 11,

        /// <summary>
        /// 卖出平仓（多头持仓）
        /// </summary>
        SellOut = 21
    }
}
