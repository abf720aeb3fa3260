/*
 * Links one product, by productID, to one order type and its validity time. Each field holds a
 * single value, so a product with several order types needs one entry per type, as in the
 * AcctOTComTypeIcoll list of AcctOTValues.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public class ComTypeIcoll
    {
        /// <summary>
        /// 产品标识(人行产品代码)
        /// </summary>
        public string productID
        {
            get;
            set;
        }
        /// <summary>
        /// 挂单类型
        /// </summary>
        public string comType
        {
            get;
            set;
        }
        /// <summary>
        /// 挂单有效时间
        /// </summary>
        public string entrustTime
        {
            get;
            set;
        }
    }
}
