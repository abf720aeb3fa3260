/*
 * Identifies one pending order by its commission id alone.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public class MyResPro
    {
        public string commissionId
        {
            get;
            set;
        }
    }
}
