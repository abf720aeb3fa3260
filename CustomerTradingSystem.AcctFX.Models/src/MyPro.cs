/*
 * Data holder for a product's trade direction, usable quantity, reference price and profit, all as
 * strings.
 */
namespace CustomerTradingSystem.AcctFX.Models
{
    public class MyPro
    {
        public string productId { get; set; }
        public string transOrientation { get; set; }
        public string useableNum { get; set; }
        public string refPrice { get; set; }
        public string profit { get; set; }
    }
}
