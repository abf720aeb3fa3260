/*
 * Holds the same nine quote fields as Quote, with the same constructor shape, but as plain
 * auto-properties. It raises no change events and does no "--" substitution. Null or empty prices
 * are stored as given, and an unassigned field is null rather than string.Empty.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public class Quote_NoNotify
    {
        public Quote_NoNotify()
        { }
        /// <summary>
        /// Copies every argument unchanged. A null price stays null here, whereas Quote's
        /// constructor would turn it into "--".
        /// </summary>
        public Quote_NoNotify(
            string productName,
            string productID,
            string riseSign,
            string unit,
            string buyRate,
            string sellRate,
            string middPrice,
            string highPrice,
            string lowPrice)
        {
            this.productName = productName;
            this.productID = productID;
            this.riseSign = riseSign;
            this.unit = unit;
            this.buyRate = buyRate;
            this.sellRate = sellRate;
            this.middPrice = middPrice;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
        }
        public string productName { get; set; }
        public string productID { get; set; }
        public string riseSign { get; set; }
        public string unit { get; set; }
        public string buyRate { get; set; }
        public string sellRate { get; set; }
        public string middPrice { get; set; }
        public string highPrice { get; set; }
        public string lowPrice { get; set; }

    }
}
