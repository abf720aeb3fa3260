/*
 * Binds a ConfigMenuItem to the menu level it belongs to; the constructor sets both properties,
 * and both remain settable.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 菜单按钮的数据：菜单级别与菜单项
    /// </summary>
    public class MenuButton
    {
        public MenuButton(int menuLevel, ConfigMenuItem menuItem)
        {
            MenuLevel = menuLevel;
            CMenuItem = menuItem;
        }

        public int MenuLevel { get; set; }
        public ConfigMenuItem CMenuItem { get; set; }
    }
}
