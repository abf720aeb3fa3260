namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 用于记录当前产品的基本信息
    /// </summary>
    public class FuturesGoldTradeProduct
    {
        /// <summary>
        /// 品种代码
        /// </summary>
        public string prodcode { get; set; }

        /// <summary>
        /// 品种名称
        /// </summary>
        public string prodName { get; set; }

        /// <summary>
        /// 品种标识
        /// </summary>
        public string typeID { get; set; }

        /// <summary>
        /// 每次交易的最小数量
        /// </summary>
        public string singleLow { get; set; }

        /// <summary>
        /// 每次交易的最大数量
        /// </summary>
        public string singleHigh { get; set; }

        /// <summary>
        /// 每次交易的数量调整单位
        /// </summary>
        public string singleNum { get; set; }

        /// <summary>
        /// 基准价格单元的中文名称
        /// </summary>
        public string PRICUNITCN { get; set; }

        /// <summary>
        /// 基准价格单元的名称
        /// </summary>
        public string PRICUNIT { get; set; }

        /// <summary>
        /// 交易单位的说明。用于格式化价格，对暂非人民币和美元的等价物生效。
        /// </summary>
        public string sswr { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public string higlimit { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public string lowlimit { get; set; }

        /// <summary>
        /// 买头保证金比例
        /// </summary>
        public string duotoubaobl { get; set; }

        /// <summary>
        /// 空头保证金比例
        /// </summary>
        public string kongtoubaobl { get; set; }

        /// <summary>
        /// 可调整的浮动点数
        /// </summary>
        public string changeLimit { get; set; }

        /// <summary>
        /// 银行手续费，{"bankfee":"330元/笔"}
        /// </summary>
        public string bankfee { get; set; }

        /// <summary>
        /// 贵金属手续费{"goldfee":"3元/克"},
        /// </summary>
        public string goldfee { get; set; }
    }
}
