/*
 * Holds the fields sent to the gray-user check and its reply flag; queryGrayRequest fills
 * GrayBeanIn, posts it as JSON, and reads back GrayBeanOut.
 */
namespace CustomerTradingSystem.Login.ViewModels
{
    /// <summary>
    /// 是否是灰度用户
    /// </summary>
    public class GrayBeanIn
    {
        public string mac { get; set; }
        public string cino { get; set; }
        public string zoneNo { get; set; }
    }
    /// <summary>
    /// 是否是灰度用户
    /// </summary>
    public class GrayBeanOut
    {
        public string isGray
        {
            set;
            get;
        }
    }
}
