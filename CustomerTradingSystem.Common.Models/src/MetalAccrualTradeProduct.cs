/*
 * Describes one accrual trade product. Every field is text, including the currencies, precisions,
 * minimum amounts, steps, quantities, state, trading time and current price, so any code that
 * compares or computes with these values must parse them first and decide what to do with empty or
 * malformed text.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 积存交易产品
    /// </summary>
    public class MetalAccrualTradeProduct
    {
        public string productID { get; set; }

        public string productName { get; set; }

        public string proCurrType { get; set; }

        public string settleCurrType { get; set; }

        public string currName { get; set; }

        public string currSign { get; set; }

        public string settleCurrPre { get; set; }

        public string currPre { get; set; }

        public string proPre { get; set; }

        /// <summary>
        /// The minimums and steps are kept as strings, and nothing here checks that they are
        /// numeric or that a step is above zero.
        /// </summary>
        public string buyMinAmt { get; set; }

        public string buyStep { get; set; }

        public string sellMinAmt { get; set; }

        public string sellStep { get; set; }

        public string buyMinQty { get; set; }

        public string buyStepQty { get; set; }

        public string proState { get; set; }

        public string tradeTime { get; set; }

        public string currentPrice { get; set; }

        /// <summary>
        /// This property is cased differently from the others, so code that matches property names
        /// by exact text must use this spelling.
        /// </summary>
        public string ActiveAmtMingm { get; set; }
    }
}
