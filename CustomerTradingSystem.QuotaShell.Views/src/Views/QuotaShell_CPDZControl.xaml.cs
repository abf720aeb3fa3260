/*
 * Shows the user-configurable quota menus as a checkable tree and saves which of them the user
 * hides. The constructor walks the view model's first-level menus recursively into TreeModel
 * nodes, and keys already in GlobalValues.QuotaUserMenuUnDisplayConfigs start unchecked. Save
 * turns the unchecked node ids into that global set and into a joined string. Only when the string
 * differs from the stored user config does it persist the string, rebuild the menus, send the
 * shell home and notify native code. The reset button checks every node again.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using CustomerTradingSystem.QuotaShell.Views.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShell_CPDZControl.xaml 的交互逻辑
    /// </summary>
    public partial class QuotaShell_CPDZControl : UserControl
    {
        public QuotaShell_CPDZControl()
        {
            InitializeComponent();

            // Runs from the constructor, so the quota shell module must already be registered in
            // ModuleManager when this control is created.
            InitMenuData();
        }

        private IList<TreeModel> treeList;

        private void InitMenuData()
        {
            List<ConfigMenuItem> fMenus = ViewModel.FirstMenus;
            treeList = new List<TreeModel>();
            LoadMenus(null, fMenus);
            tvMenus.ItemsSourceData = treeList;
        }

        private void LoadMenus(TreeModel treeParent, List<ConfigMenuItem> lstCMI)
        {
            if (lstCMI != null)
            {
                TreeModel tm;
                foreach (ConfigMenuItem cmi in lstCMI)
                {
                    // A hidden or non-configurable item is skipped together with its whole
                    // subtree, because the recursive call below happens only inside this branch.
                    if (cmi.Visible && cmi.IsCanUserConfig)
                    {
                        tm = new TreeModel();
                        tm.Id = cmi.Key;
                        tm.Name = cmi.Title;
                        tm.IsExpanded = true;
                        tm.IsChecked = true;

                        if (GlobalValues.QuotaUserMenuUnDisplayConfigs.Contains(cmi.Key))
                        {
                            tm.IsChecked = false;
                        }

                        // A null parent marks a top-level node, which goes straight into treeList.
                        tm.Parent = treeParent;
                        if (treeParent != null)
                        {
                            treeParent.Children.Add(tm);
                        }
                        else
                        {
                            treeList.Add(tm);
                        }

                        LoadMenus(tm, cmi.MenuItems);
                    }
                }
            }
        }

        private QuotaShellViewModel ViewModel
        {
            get
            {
                return (QuotaShellViewModel)((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellViewModel;
            }
        }


        private QuotaShellWindow QuotaShellWindowInstance
        {
            get
            {
                return (QuotaShellWindow)((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellWindow;
            }
        }



        public bool Save()
        {
            IList<TreeModel> checkedItems = this.tvMenus.CheckedItemsIgnoreRelation();
            //右侧初始标签至少要有一个  -- QS客户端禁止全部取消刷新模块。
            if (checkedItems.Count == 0)
            {
                CTSMessageBox.Show("勾选版块不能为空！");
                return false;
            }
            // The global set is rebuilt from the tree on every save that gets past the empty
            // check, even when the stored string turns out to be unchanged below.
            GlobalValues.QuotaUserMenuUnDisplayConfigs.Clear();

            string newConfigKeys = string.Empty;
            IList<TreeModel> unCheckedItems = this.tvMenus.UnCheckedItemsIgnoreRelation();
            if (unCheckedItems.Count > 0)
            {
                int index=0;
                foreach (TreeModel unCheckedItem in unCheckedItems)
                {
                    index++;
                    GlobalValues.QuotaUserMenuUnDisplayConfigs.Add(unCheckedItem.Id);
                    if (index == 1)
                    {
                        newConfigKeys = unCheckedItem.Id;
                    }
                    else
                    {
                        // Ids are joined with ###, so unchecked ids A, B and C give A###B###C, and
                        // with none unchecked the string stays empty.
                        newConfigKeys = newConfigKeys + "###" + unCheckedItem.Id;
                    }
                }
            }
            string configKeys=UserDataUtility.GetUserDataConfig(UserDataUtility.QuotaMenuKey);

            // When the new string matches the stored value there is nothing to persist, so the
            // menus are not reloaded and no native notification is sent.
            if (newConfigKeys == configKeys)
            {
                return true;
            }

            UserDataUtility.SaveUserDataConfig(UserDataUtility.QuotaMenuKey, newConfigKeys);

            // Runs only after the new string has been persisted. The view model's menus are then
            // rebuilt, and the header's home handler is invoked directly with null arguments.
            GlobalValues.QuotaMenus = MenuHelper.LoadUserMenuConfigs(GlobalValues.QuotaMenus);

            ViewModel.InitMenus();
            QuotaShellWindowInstance.Header.btnHome_Click(null,null);

            //菜单改变通知通讯部分，以便数据同步
            NativeMethods.FrameMenuChanged(MenuHelper.GetQuotaMenuXml());
            return true;
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            tvMenus.CheckedAllMenu();
        }
    }
}
