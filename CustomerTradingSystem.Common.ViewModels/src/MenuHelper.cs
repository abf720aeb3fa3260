/*
 * Prepares menu trees for display. LoadUserMenuConfigs and InitUserMenuItems walk menu items
 * recursively and set UserVisible in place, hiding keys listed in
 * GlobalValues.QuotaUserMenuUnDisplayConfigs. GetQuotaMenuXml takes the product menus from the
 * quota shell module, turns them recursively into ProductMenu nodes, and serializes them to XML.
 * In the XML, View reflects UserVisible and Use reflects Visible plus a version check.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels.Services;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class MenuHelper
    {
        public static List<ConfigMenu> LoadUserMenuConfigs(List<ConfigMenu> serverMenus)
        {
            // serverMenus must be non-null; only top-level menus with children are processed.
            foreach(ConfigMenu menu in serverMenus)
            {
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    // The list is mutated in place and the same instance comes back, so the
                    // reassignment does not replace the list.
                    menu.MenuItems = InitUserMenuItems(menu.MenuItems);
                }
            }

            return serverMenus;
        }

        public static List<ConfigMenuItem> InitUserMenuItems(List<ConfigMenuItem> menuItems)
        {
            foreach (ConfigMenuItem menuItem in menuItems)
            {
                // 客户不显示
                menuItem.UserVisible = true;
                // The flag is reset to true first so that an item whose key has left the config
                // becomes visible again on a later call. For example, key A listed in the config →
                // false, unlisted → true.
                if (GlobalValues.QuotaUserMenuUnDisplayConfigs.Contains(menuItem.Key))
                {
                    menuItem.UserVisible = false;
                }
                // 递归
                if (menuItem.MenuItems != null && menuItem.MenuItems.Count > 0)
                {
                    menuItem.MenuItems = InitUserMenuItems(menuItem.MenuItems);
                }
            }

            return menuItems;
        }

        public static string GetQuotaMenuXml()
        {
            // The module is looked up by the enum member's name string.
            IModuleService quotaShell = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];

            List<ConfigMenuItem> productMenus = quotaShell.QuotaProductMenus();

            List<ProductMenu> subMenus = new List<ProductMenu>();
            // A null product list gives an empty string; an empty list still serializes a
            // ProductMenus with no children.
            if (productMenus != null)
            {
                InitMenuXml(subMenus, productMenus);

                ProductMenus menus = new ProductMenus();
                menus.SubMenus = subMenus;

                string menuXml = CommonHelper.SerializeToXml<ProductMenus>(menus);

                return menuXml;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Appends to subMenus in place. A null menus list adds nothing, which is what ends the
        /// recursion at leaves.
        /// </summary>
        private static void InitMenuXml(List<ProductMenu> subMenus, List<ConfigMenuItem> menus)
        {
            if (menus != null)
            {
                foreach (ConfigMenuItem menu in menus)
                {
                    List<ProductMenu> childSubMenus = new List<ProductMenu>();
                    ProductMenu subMenu = new ProductMenu();

                    subMenu.Id = menu.Key;
                    subMenu.Name = menu.Title;
                    subMenu.Block = menu.FlagList;
                    if (menu.UserVisible)
                    {
                        // 有权限
                        subMenu.View = "ON";
                    }
                    else
                    {
                        // 没权限
                        subMenu.View = "OFF";
                    }

                    // Visible false → "0". Visible true with no NeedVersion → "1". Visible true
                    // and IsNeedUpdate(NeedVersion) true → "0", otherwise "1".
                    if (menu.Visible)
                    {
                        subMenu.Use = "1";

                        #region 是否提示升级
                        if (!string.IsNullOrEmpty(menu.NeedVersion))
                        {
                            if (CommonHelper.IsNeedUpdate(menu.NeedVersion))
                            {
                                subMenu.Use = "0";
                            }
                            else
                            {
                                subMenu.Use = "1";
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        subMenu.Use = "0";
                    }

                    // Recursion runs for every item; a null MenuItems just leaves childSubMenus
                    // empty.
                    InitMenuXml(childSubMenus, menu.MenuItems);

                    // Leaves keep ProductMenu's default SubMenus rather than an empty list.
                    if (childSubMenus.Count > 0)
                    {
                        subMenu.SubMenus = childSubMenus;
                    }

                    // The parent is added after its children are built, keeping the input order.
                    subMenus.Add(subMenu);
                }
            }
        }
    }
}
