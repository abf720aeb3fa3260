using CustomerTradingSystem.FuturesGold.Models;

namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 持仓列表的结构
    /// </summary>
    public class MyPro
    {
        /// <summary>
        /// 持仓单标识
        /// </summary>
        public string typeID { get; set; }
        /// <summary>
        /// 首次买入委托最多可成交的数量
        /// </summary>
        public string firstBuyUseful { get; set; }
        /// <summary>
        /// 首次卖出委托最多可成交的数量
        /// </summary>
        public string firstSellUseful { get; set; }
        /// <summary>
        /// 建仓价格
        /// </summary>
        public string openPositionPrice { get; set; }
        /// <summary>
        /// 平仓价格
        /// </summary>
        public string closePositionPrice { get; set; }
    }
}
