/*
 * Product menu tree handed to the quote engine. ProductMenus holds the top-level list and each
 * ProductMenu nests its own SubMenus. View and Use keep their "ON"/"OFF" and "1"/"0" values as
 * strings.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 交给行情引擎的产品菜单树
    /// </summary>
    public class ProductMenus
    {
        public List<ProductMenu> SubMenus { get; set; }
    }

    /// <summary>
    /// 产品菜单项：View为"ON"/"OFF"，Use为"1"/"0"
    /// </summary>
    public class ProductMenu
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Block { get; set; }
        public string View { get; set; }
        public string Use { get; set; }
        public List<ProductMenu> SubMenus { get; set; }
    }
}
