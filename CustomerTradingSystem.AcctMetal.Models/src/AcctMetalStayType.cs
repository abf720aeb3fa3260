namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 贵金属挂单交易有效类型对象
    /// </summary>
    public class AcctMetalStayType
    {
        /// <summary>
        /// Both values are stored as given, with no check against the listed codes.
        /// </summary>
        public AcctMetalStayType(string id, string display)
        {
            StayTypeID = id;
            StayTypeDisplay = display;
        }

        /// <summary>
        /// 挂单有效方式类型Code  标志挂单交易品种的挂单有效期限
        /// 1： 当日有效订单
        ///    2：签约交易有效订单
        ///    3：即时成交否则取消订单
        ///    4：即时全额成交否则取消订单
        ///    5：无时间限制有效订
        /// </summary>
        public string StayTypeID { get; set; }

        /// <summary>
        /// 显示的挂单有效方式名称
        /// </summary>
        public string StayTypeDisplay { get; set; }
    }
}
