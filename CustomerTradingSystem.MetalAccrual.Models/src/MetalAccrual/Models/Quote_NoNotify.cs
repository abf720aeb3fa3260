/*
 * Plain carriers for account data: a quote row with buy, sell, high, low and protocol prices plus
 * rise signs, a fixed-term accrual agreement, and a holding with frozen and available gram
 * amounts, average cost and fineness details. Every property is a string, so callers must parse
 * the values before comparing or computing with them.
 */
namespace CustomerTradingSystem.MetalAccrual.Models
{
    /// <summary>
    /// 报价信息实体
    /// </summary>
    public class Quote_NoNotify
    {
        /// <summary>
        /// Lets a caller create an empty quote and set its properties one by one; until they are
        /// set, all of them stay null.
        /// </summary>
        public Quote_NoNotify() { }

        /// <summary>
        /// All eleven parameters are strings, so passing two arguments in swapped order, for
        /// example buy and sell rates, still compiles and silently stores the wrong values.
        /// </summary>
        public Quote_NoNotify(string productName, string productID, string buyRate,
            string buyRiseSign, string highPrice, string lowPrice, string protocolRate,
            string proRiseSign, string sellRate, string sellRiseSign, string unit)
        {
            this.productName = productName;
            this.productID = productID;
            this.buyRate = buyRate;
            this.buyRiseSign = buyRiseSign;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
            this.protocolRate = protocolRate;
            this.proRiseSign = proRiseSign;
            this.sellRate = sellRate;
            this.sellRiseSign = sellRiseSign;
            this.unit = unit;
        }

        public string productName { get; set; }

        public string productID { get; set; }

        public string buyRate { get; set; }

        public string buyRiseSign { get; set; }

        public string highPrice { get; set; }

        public string lowPrice { get; set; }

        public string protocolRate { get; set; }

        public string proRiseSign { get; set; }

        public string sellRate { get; set; }

        public string sellRiseSign { get; set; }

        public string unit { get; set; }
    }

    /// <summary>
    /// 定期积存实体
    /// </summary>
    public class MyResPro
    {
        /// <summary>
        /// Spelled productId here, while the quote and holding types use productID, so code that
        /// matches properties by exact name must allow for both spellings.
        /// </summary>
        public string productId { get; set; }

        public string AgreementId { get; set; }

        public string Number { get; set; }
    }

    /// <summary>
    /// 持仓实体
    /// </summary>
    public class MyPro
    {
        /// <summary>
        /// 产品标识
        /// </summary>
        public string productID { get; set; }

        /// <summary>
        /// 冻结积存量（克）
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 存量（克）
        /// </summary>
        public string activeBalance { get; set; }

        /// <summary>
        /// 平均成本
        /// </summary>
        public string avePrice { get; set; }

        /// <summary>
        /// 是否允许转让（0：不允许转让克数 1：允许转让克数）
        /// </summary>
        public string isTransfer { get; set; }

        /// <summary>
        /// 成色
        /// </summary>
        public string goldTypeNo { get; set; }

        /// <summary>
        /// 各成色重量
        /// </summary>
        public string goldbalanceinfo { get; set; }
    }
}
