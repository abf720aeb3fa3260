/*
 * Pairs a help entry Id with its intro text. GlobalValues.EntrustTradeHelpIntros keeps the same
 * pairs as an Id to Intro dictionary.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 帮助指导中心下单说明
    /// </summary>
    public class EntrustHelpIntro
    {
        public string Id { get; set; }
        public string Intro { get; set; }
    }
}
