/*
 * Describes one tradable product as a flat record. It holds identifiers, trading and settlement
 * currencies, decimal places, minimum amounts and trade units for two trade kinds, state and
 * trading hours. Every member is a string with no default, including the counts and amounts. Any
 * arithmetic on them needs a parse first and has to cope with null, empty or malformed text.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public class AcctOTTradeProduct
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
        /// 产品名称
        /// </summary>
        public string productName
        {
            get;
            set;
        }
        /// <summary>
        /// 产品交易币种
        /// </summary>
        public string proCurrType
        {
            get;
            set;
        }
        /// <summary>
        /// 结算币种
        /// </summary>
        public string settleCurrType
        {
            get;
            set;
        }
        /// <summary>
        /// 币种名称(产品交易)
        /// </summary>
        public string currName
        {
            get;
            set;
        }
        /// <summary>
        /// 币种符号(产品交易)
        /// </summary>
        public string currSign
        {
            get;
            set;
        }
        /// <summary>
        /// 结算币种小数位
        /// </summary>
        public string settleCurrPre
        {
            get;
            set;
        }
        /// <summary>
        /// 产品交易币种小数位
        /// </summary>
        public string currPre
        {
            get;
            set;
        }
        /// <summary>
        /// 数量小数格式化
        /// </summary>
        public string proPre
        {
            get;
            set;
        }
        /// <summary>
        /// 即时交易的最低交易量
        /// </summary>
        public string limit_ins
        {
            // The minimum amounts limit_ins and limit_com are kept apart, and so are the units
            // step_ins and step_com. A check has to pick the pair that matches the trade kind,
            // instant or confirmed.
            get;
            set;
        }
        /// <summary>
        /// 交易确认的最低交易量
        /// </summary>
        public string limit_com
        {
            get;
            set;
        }
        /// <summary>
        /// 即时交易的交易单位
        /// </summary>
        public string step_ins
        {
            get;
            set;
        }
        /// <summary>
        /// 交易确认的交易单位
        /// </summary>
        public string step_com
        {
            get;
            set;
        }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string proState
        {
            get;
            set;
        }
        /// <summary>
        /// 交易时段
        /// </summary>
        public string tradeTime
        {
            get;
            set;
        }
        /// <summary>
        /// CONDITIONTYPE1, CONDITIONTYPE2, ISCONTINUOUS, ADJUSTDATE, OilUnit and ISGas carry no
        /// documentation here. Like the other members they are plain text and stay null until
        /// assigned.
        /// </summary>
        public string CONDITIONTYPE1
        {
            get;
            set;
        }
        public string CONDITIONTYPE2
        {
            get;
            set;
        }
        public string ISCONTINUOUS
        {
            get;
            set;
        }
        public string ADJUSTDATE
        {
            get;
            set;
        }
        public string OilUnit
        {
            get;
            set;
        }
        public string ISGas
        {
            get;
            set;
        }
        /// <summary>
        /// 产品交易币种(fxpd_cervany_tag)
        /// </summary>
        public string tradeCurr
        {
            // Both tradeCurr and proCurrType are documented as the product's trading currency, but
            // they are independent fields. Nothing in this class keeps them in step.
            get;
            set;
        }
    }
}
