/*
 * Pairs an integer type number with a display name; the constructor sets both, and both can be
 * reassigned afterwards.
 */
namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public class Apply_Type
    {
        public Apply_Type(int num, string name)
        {
            this.type_name = name;
            this.type_num = num;
        }

        public int type_num
        {
            get;
            set;
        }

        public string type_name
        {
            get;
            set;
        }
    }
}
