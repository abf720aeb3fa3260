/*
 * Plain record of one held position for a product: currency sign, direction and two quantities.
 * All are strings with no defaults, so any member not set is null.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public class MyPro
    {
        public string productID
        {
            get;
            set;
        }
        public string cashSign
        {
            get;
            set;
        }
        public string direction
        {
            get;
            set;
        }
        public string lastNum
        {
            get;
            set;
        }
        public string usedNum
        {
            get;
            set;
        }
    }
}
