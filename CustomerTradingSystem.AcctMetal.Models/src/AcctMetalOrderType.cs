namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 账户贵金属交易方式对象
    /// </summary>
    public class AcctMetalOrderType
    {
        /// <summary>
        /// The ID is stored unchecked, so any code outside 1 and 9 is kept as is.
        /// </summary>
        public AcctMetalOrderType(string id, string display)
        {
            AcctMetalOrderTypeID = id;
            AcctMetalOrderTypeDisplay = display;
        }

        /// <summary>
        /// 账户贵金属交易方式Code (1现货交易 9实时交易)
        /// </summary>
        public string AcctMetalOrderTypeID { get; set; }


        /// <summary>
        /// 显示的账户贵金属交易方式名称
        /// </summary>
        public string AcctMetalOrderTypeDisplay { get; set; }
    }
}
