/*
 * Holds one second-level region as a code and name pair; the constructor sets both, and both stay
 * settable afterwards.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 二级地区
    /// </summary>
    public class Area
    {
        public Area(string areaCode, string areaName)
        {
            AreaCode = areaCode;
            AreaName = areaName;
        }

        public string AreaCode { get; set; }
        public string AreaName { get; set; }
    }
}
