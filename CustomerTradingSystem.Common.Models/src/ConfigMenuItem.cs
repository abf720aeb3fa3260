/*
 * Describes one menu entry sent by the server, whose MenuItems list holds child entries of the
 * same type, so menus form a tree of any depth. NeedVersion is compared with the client version by
 * CommonHelper.IsNeedUpdate, so it must be a form System.Version accepts, such as 2.1.0.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 服务器下发的菜单项，可多级嵌套
    /// </summary>
    public class ConfigMenuItem
    {
        public string Key { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// 需要的客户端版本，高于当前版本时提示升级
        /// </summary>
        public string NeedVersion { get; set; }
        /// <summary>
        /// 动作类型，如"local"
        /// </summary>
        public string ActionType { get; set; }
        public string Action { get; set; }
        public string FlagList { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// 客户设置的显示状态，由客户端设置
        /// </summary>
        public bool UserVisible { get; set; }
        public bool IsCanUserConfig { get; set; }
        /// <summary>
        /// Has no initializer, so it is null unless assigned; code walking the tree meets null as
        /// well as empty lists at leaf entries.
        /// </summary>
        public List<ConfigMenuItem> MenuItems { get; set; }
    }
}
