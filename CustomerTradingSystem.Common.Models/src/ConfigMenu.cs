/*
 * Describes a top-level menu group sent by the server: a type such as "system", a visibility flag
 * and its list of ConfigMenuItem entries.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 服务器下发的一级菜单组
    /// </summary>
    public class ConfigMenu
    {
        /// <summary>
        /// 菜单类型，如"system"
        /// </summary>
        public string Type { get; set; }
        public bool Visible { get; set; }
        public List<ConfigMenuItem> MenuItems { get; set; }
    }
}
