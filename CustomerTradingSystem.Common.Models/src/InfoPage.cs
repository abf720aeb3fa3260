/*
 * Links an info page Path to a menu key and a color id, all kept as strings.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 按菜单和配色下发的资讯页面
    /// </summary>
    public class InfoPage
    {
        public string Menukey { get; set; }
        public string Colorid { get; set; }
        public string Path { get; set; }
    }
}
