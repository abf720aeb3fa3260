/*
 * Data holder carrying only a commission identifier, as a string.
 */
namespace CustomerTradingSystem.AcctFX.Models
{
    public class MyResPro
    {
        public string commissionId { get; set; }
    }
}
