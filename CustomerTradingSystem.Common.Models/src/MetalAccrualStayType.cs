/*
 * Two small holders pair an identifier with display text for a stay option, one for the manner of
 * continuing and one for the period, and each constructor fills both properties, which callers can
 * still reassign later.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 续存方式实体类
    /// </summary>
    public class MetalAccrualStayType
    {
        /// <summary>
        /// Neither constructor checks its arguments, so a null or empty id or display is stored
        /// exactly as given.
        /// </summary>
        public MetalAccrualStayType(string id, string display)
        {
            StayTypeID = id;
            StayTypeDisplay = display;
        }

        public string StayTypeID { get; set; }

        public string StayTypeDisplay { get; set; }
    }

    /// <summary>
    /// 续存周期实体类
    /// </summary>
    public class MetalAccrualStayTime
    {
        public MetalAccrualStayTime(string id, string display)
        {
            StayTimeID = id;
            StayTimeDisplay = display;
        }
        
        public string StayTimeID { get; set; }

        public string StayTimeDisplay { get; set; }
    }
}
