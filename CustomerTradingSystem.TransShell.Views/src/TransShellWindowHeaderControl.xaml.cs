/*
 * Builds the trading-shell header: the greeting with the customer name, the auto-lock box, the
 * area selector, a row of system-menu toggle buttons, and the lock, logout, back-to-quotes and
 * settings buttons. The view model and the trading window both come from the TransShellModule
 * entry in ModuleManager.ModuleDic. Changes to the view model's SystemMenus, OpenSystemMenuKey and
 * SelectedArea properties drive menu building, opening a menu by key, and area resync. A static
 * SwitchSimulationEvent subscription closes the trading window on a simulation switch, and
 * Unloaded removes the handlers added here and in Loaded. The area combo box is kept on
 * GlobalValues.CurrentArea: any differing selection is reset to it.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.TransShell.Views.Services;
using CustomerTradingSystem.TransShell.ViewModels.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomerTradingSystem.TransShell.Views.Views
{
    /// <summary>
    /// TransShellWindowHeaderControl.xaml 的交互逻辑
    /// </summary>
    public partial class TransShellWindowHeaderControl : UserControl
    {
        public TransShellWindowHeaderControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TransShellWindowHeaderControl_Loaded);
            // Unloaded undoes the subscriptions made in this constructor and in Loaded.
            this.Unloaded += new RoutedEventHandler(TransShellWindowHeaderControl_Unloaded);

            // The view model is fetched from the module registry, so the TransShellModule module must
            // already be registered when this control is built.
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);

            // Static event: until Unloaded removes this handler, the event keeps this control
            // reachable and the handler keeps running even after the control leaves the tree.
            CommonViewModel.SwitchSimulationEvent += new CommonViewModel.SwitchSimulationHandle(CommonViewModel_SwitchSimulationEvent);
        }

        #region 属性
        /// <summary>
        /// 视图模型
        /// </summary>
        private TransShellViewModel ViewModel
        {
            get
            {
                // Looked up on every access. The dictionary indexer throws KeyNotFoundException if
                // the module is not registered, and the casts assume the entry is a
                // TransShellModuleService.
                return (TransShellViewModel)((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).TransShellViewModel;
            }
        }

        private TransShellWindow TransShellWindowInstance
        {
            get 
            {
                // Same lookup as ViewModel, returning the module's trading window; the menu and
                // simulation-switch handlers act on it.
                return (TransShellWindow)((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).TransShellWindow;
            }
        }
        #endregion

        #region 事件处理
        #region 窗口事件
        /// <summary>
        /// 窗口的卸载事件
        /// </summary>
        void TransShellWindowHeaderControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // A fresh delegate removes the earlier one because delegates compare equal by
                // target and method.
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            }

            // Removing this handler lets the next Loaded add it again without it running twice per
            // change.
            cbAreas.SelectionChanged -= cbAreas_SelectionChanged;
            CommonViewModel.SwitchSimulationEvent -= CommonViewModel_SwitchSimulationEvent;
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        void TransShellWindowHeaderControl_Loaded(object sender, RoutedEventArgs e)
        {
            string customerName = GlobalValues.CustomerName;
            if (!string.IsNullOrEmpty(customerName))
            {
                spLoginedUser.Visibility = Visibility.Visible;                
                // Names longer than ten characters are cut: a 13-character name shows its first 10
                // characters followed by "...", while the tooltip keeps the full name.
                tbLoginedUser.Text = customerName.Length <= 10?customerName:customerName.Substring(0,10)+"...";
                SolidColorBrush scb = new SolidColorBrush();
                // Blue text marks the simulation interface and red text the real one.
                if (GlobalValues.IsSimulationInterface)
                {
                    scb.Color = Color.FromRgb(52, 152, 219);
                }
                else
                {
                    scb.Color = Color.FromRgb(177, 63, 63);
                }
                tbLoginedUser.Foreground = scb;
                spLoginedUser.ToolTip = tbLoginedUserHello.Text + GlobalValues.CustomerName;
            }
            else
            {
                spLoginedUser.Visibility = Visibility.Collapsed;
            }

            cbAutoLock.Content = "自动锁屏";
            // Tooltip takes the lock delay in seconds from GlobalValues.LockTime.
            cbAutoLock.ToolTip = GlobalValues.LockTime + "秒后自动锁屏";

            //打开默认交易地区
            if (cbAreas != null && ViewModel != null && GlobalValues.CurrentArea != null)
            {
                // Preselects the area whose AreaCode equals CurrentArea's. The loop does not
                // break, so if several areas share the code, the last one is selected.
                for (int i = 0; i < ViewModel.Areas.Count; i++)
                {
                    if (ViewModel.Areas[i].AreaCode.Equals(GlobalValues.CurrentArea.AreaCode))
                    {
                        cbAreas.SelectedIndex = i;
                    }
                }
            }

            // Subscribed only after the preselection above, so setting SelectedIndex during Loaded
            // does not run cbAreas_SelectionChanged.
            cbAreas.SelectionChanged += cbAreas_SelectionChanged;
        }

        #endregion

        #region 控件事件

        /// <summary>
        /// 切换地区下拉框的SelectionChanged事件
        /// </summary>        
        private void cbAreas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When the selected value's string differs from CurrentArea.AreaCode, the selection is
            // moved back to the matching area. For example, with current code "A" and the user
            // picking "B", SelectedIndex returns to the index of "A". That change raises this
            // handler again, but the values then match and nothing happens.
            if (cbAreas != null && ViewModel != null && GlobalValues.CurrentArea != null && cbAreas.SelectedValue != null && cbAreas.SelectedValue.ToString() != GlobalValues.CurrentArea.AreaCode)
            {
                for (int i = 0; i < ViewModel.Areas.Count; i++)
                {
                    if (ViewModel.Areas[i].AreaCode.Equals(GlobalValues.CurrentArea.AreaCode))
                    {
                        cbAreas.SelectedIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// 视图模型的属性变更事件
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The three property names are checked independently; any other name is ignored.
            if (e.PropertyName == "SystemMenus")
            {
                InitSystemMenus();
            }

            if (e.PropertyName == "OpenSystemMenuKey")
            {
                // Opening by key goes through OpenSystemMenuPage, which finds either the button
                // for that key or the button whose menu contains it.
                OpenSystemMenuPage(ViewModel.OpenSystemMenuKey);
            }

            // Same resync as cbAreas_SelectionChanged, run when the view model reports a
            // SelectedArea change while the combo box disagrees with CurrentArea.
            if (e.PropertyName == "SelectedArea" && cbAreas != null && ViewModel != null && GlobalValues.CurrentArea != null && cbAreas.SelectedValue != null && cbAreas.SelectedValue.ToString() != GlobalValues.CurrentArea.AreaCode)
            {
                for (int i = 0; i < ViewModel.Areas.Count; i++)
                {
                    if (ViewModel.Areas[i].AreaCode.Equals(GlobalValues.CurrentArea.AreaCode))
                    {
                        cbAreas.SelectedIndex = i;
                    }
                }
            }
        }

        #endregion
        #endregion

        #region 系统菜单方法
        /// <summary>
        /// 显示系统菜单
        /// </summary>
        public void InitSystemMenus()
        {
            // j counts the buttons added in this call, so only the first one has no left margin
            // and later ones sit 5 units apart.
            int j = 1;
            foreach (ConfigMenuItem item in ViewModel.SystemMenus)
            {
                // Hidden items get no button, so the positions of spMenus children can differ from
                // the positions in SystemMenus.
                if (item.Visible)
                {
                    ToggleButton btSystemMenu = new ToggleButton();
                    // The simulation-switch item gets the blue style; every other item uses the
                    // header menu style.
                    if (item.Key == "switchSimulationInterface")
                    {
                        btSystemMenu.Style = (Style)Application.Current.Resources["NormalBlueToggleButton"];
                    }
                    else
                    {
                        btSystemMenu.Style = (Style)Application.Current.Resources["TransShellWindow_SystemMenuToggleButton"];
                    }

                    btSystemMenu.Content = item.Title;
                    // Level 0 and the item are stored in Tag; btSystemMenu_Click and
                    // OpenSystemMenuPage read the item back from it.
                    btSystemMenu.Tag = new MenuButton(0, item);
                    btSystemMenu.Click += new RoutedEventHandler(btSystemMenu_Click);
                    if (j != 1)
                    {
                        btSystemMenu.Margin = new Thickness(5, 0, 0, 0);
                    }

                    spMenus.Children.Add(btSystemMenu);
                    j += 1;
                }
            }            
        }

        /// <summary>
        /// 点击系统菜单时，处理系统菜单的点击事件
        /// </summary>
        public void OpenSystemMenuPage(string menuKey)
        {
            bool isMenuLive = false;//菜单是否存活
            // The typed foreach casts each child to ToggleButton and throws InvalidCastException
            // on any other child; InitSystemMenus adds only ToggleButtons.
            foreach (ToggleButton ctlMenu in spMenus.Children)
            {
                MenuButton menuButton = ctlMenu.Tag as MenuButton; 
                // A direct key match simulates a click on that button and stops the search.
                if (menuButton.CMenuItem.Key == menuKey)
                {
                    this.btSystemMenu_Click(ctlMenu, null);
                    isMenuLive = true;
                    break;
                }
                else
                {
                    // Otherwise the key may belong to an item nested under this button. The menu
                    // list for the current mode is searched for its first menu of type "system",
                    // and this search is repeated for each button that does not match directly.
                    List<ConfigMenu> menuList = GlobalValues.IsSimulationInterface ? GlobalValues.SLTransMenus : GlobalValues.TransMenus;
                    ConfigMenu dbMenu = null;
                    foreach (ConfigMenu aMenu in menuList)
                    {
                        if (aMenu.Type == "system")
                        {
                            dbMenu = aMenu;
                            break;
                        }
                    }
                    if (null != dbMenu)
                    {
                        if (null != dbMenu.MenuItems)
                        {
                            // Element 0 of the result is cast to a dictionary whose entry keyed 1
                            // is taken as the top-level item. Element 2 is cast to the item that
                            // is opened in the left menu.
                            List<object> ret = (List<object>)ViewModel.FindMenuItem(dbMenu, null, menuKey, 0, new Dictionary<int, ConfigMenuItem>());
                            if (null != ret)
                            {
                                Dictionary<int, ConfigMenuItem> openDict = (Dictionary<int, ConfigMenuItem>)ret[0];
                                if (openDict.Count >= 1)
                                {
                                    ViewModel.m_OpenFirstMenuItem = openDict[1];
                                    // Only when that top-level item is this button's item is the
                                    // button clicked, the left menu built from it, and the target
                                    // item opened with MenuClick at level 3.
                                    if (menuButton.CMenuItem.Key == ViewModel.m_OpenFirstMenuItem.Key)
                                    {
                                        this.btSystemMenu_Click(ctlMenu, null);
                                        ViewModel.m_OpenLeftMenuItem = (ConfigMenuItem)ret[2];
                                        ViewModel.InitLeftMenus(openDict[1]);
                                        ViewModel.m_CurrentLeftMenuItem = ViewModel.m_OpenLeftMenuItem;
                                        ViewModel.MenuClick(3, (ConfigMenuItem)ret[2], false);
                                        isMenuLive = true;
                                        // The m_Open fields are reset to null once the target page
                                        // has been opened.
                                        ViewModel.m_OpenFirstMenuItem = null;
                                        ViewModel.m_OpenSecondMenuItem = null;
                                        ViewModel.m_OpenLeftMenuItem = null;
                                        break;
                                    }
                                }
                            }
                        }                        
                    }
                }
            }            
        }

        /// <summary>
        /// 系统菜单按钮的点击事件
        /// </summary>
        private void btSystemMenu_Click(object sender, RoutedEventArgs e)
        {
            // sender must be a ToggleButton whose Tag is a MenuButton. OpenSystemMenuPage calls
            // this method directly with null event arguments, which are never read.
            ToggleButton btSystemMenu = sender as ToggleButton;
            MenuButton menuButton = (MenuButton)btSystemMenu.Tag;
            // Radio-like behaviour: all buttons are unchecked first, then the clicked one is
            // checked.
            foreach (UIElement ctlMenu in spMenus.Children)
            {
                ToggleButton otherToggle = (ToggleButton)ctlMenu;
                otherToggle.IsChecked = false;
            }
            btSystemMenu.IsChecked = true;
            
            // The security item opens a modal dialog instead of a page.
            if (menuButton.CMenuItem.Key == "menuSecuritySetting")
            {
                Security = new CTSEjectWindow();
                Security.Title = "安全设置";
                Security.DataContext = this;
                Security.Topmost = false;
                Security.IsShowCloseButton = Visibility.Visible;
                // On close, the content and DataContext are dropped. The closure reads the
                // Security field, so it acts on whichever dialog the field holds at that moment.
                Security.CloseEvent += new CTSEjectWindow.CloseHandler(delegate
                {
                    if (Security != null)
                    {
                        Security.ContentPresenter.Content = null;
                        Security.DataContext = null;
                    }
                }
                );

                // The control comes from the module's ShowView and is handed the dialog so that
                // its links can close it.
                SecurityControl ctlSecurity = (SecurityControl)((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).ShowView(ViewNames.SecuritySetting);
                //设置弹出框
                ctlSecurity.parentWindows = Security;
                Security.ContentPresenter.Content = ctlSecurity;
                // ShowDialog blocks until the dialog closes; the button is then unchecked because
                // no page was opened for it.
                Security.ShowDialog();
                btSystemMenu.IsChecked = false;
            }
            else if (menuButton.CMenuItem.Key == "switchSimulationInterface")
            {
                // Leaving simulation: both simulation flags are cleared before switch type 2 is
                // broadcast.
                GlobalValues.IsSimulationInterface = false;
                GlobalValues.IsSimulationGame = false;
                CommonViewModel.SwitchSimulationBroadcast(2, string.Empty);//切换到用户界面
            }
            else
            {
                // Other items open as pages. The trading window's first-level menus are unchecked,
                // and the view model opens the item at the level stored in Tag, which is 0 for
                // these buttons.
                TransShellWindowInstance.UnCheckFirstMenus();
                GlobalValues.IsOpenTransFirstLeftMenuItem = true;
                ViewModel.MenuClick(menuButton.MenuLevel, menuButton.CMenuItem, false);
                
            }
        }

        /// <summary>
        /// 模拟、真实交易切换之后
        /// </summary>
        void CommonViewModel_SwitchSimulationEvent(int switchType, string tipMessage)
        {
            // The log-off tip setting is saved, then set to "0" while the trading window closes,
            // then restored. Code that reads the key during Close sees "0", and the user's stored
            // value is unchanged afterwards.
            string logOffTradeTip = UserDataUtility.GetUserDataConfig(UserDataUtility.LogOffTradeTipKey);
            UserDataUtility.SaveUserDataConfig(UserDataUtility.LogOffTradeTipKey, "0");

            TransShellWindowInstance.Close();

            UserDataUtility.SaveUserDataConfig(UserDataUtility.LogOffTradeTipKey, logOffTradeTip);
        }

        /// <summary>
        /// 其它菜单为非点击状态
        /// </summary>
        public void UnCheckSystemMenu()
        {
            foreach (UIElement ctlMenu in spMenus.Children)
            {
                ToggleButton menu = (ToggleButton)ctlMenu;
                menu.IsChecked = false;
            }
        }

        #endregion

        #region 锁定屏幕
        /// <summary>
        /// 锁定按钮的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLockScreen_Click(object sender, RoutedEventArgs e)
        {
            // The header does not lock the screen itself; it broadcasts the request through
            // CommonViewModel.
            CommonViewModel.LockScreenBroadcast(true, 4);
        }
        #endregion

        #region 注销登录
        /// <summary>
        /// 注销登录按钮的Click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            //不显示提示消息时直接退出
            string value = UserDataUtility.GetUserDataConfig(UserDataUtility.LoginOutTipKey);
            // A stored "0" under LoginOutTipKey skips the confirmation and logs out with code 1. A
            // missing, empty or different value shows the prompt, and only OK logs out, with code
            // 2.
            if (!string.IsNullOrEmpty(value) && value.Equals("0"))
            {
                //退出登录
                CommonViewModel.LogoutBroadcast(1, string.Empty);
                return;
            }
            
            CTSMessageBoxResult ctsMessageBoxResult = CTSMessageBox.ShowLoginout("退出登录提示", "您即将退出登录示例投资终端，请确认", "确定", "取消");
            if (ctsMessageBoxResult == CTSMessageBoxResult.OK)
            {
                //退出登录
                CommonViewModel.LogoutBroadcast(2, string.Empty);
            }
        }
        #endregion

        #region 回到主站

        /// <summary>
        /// 回到主站
        /// </summary>
        private void btnBackToHQ_Click(object sender, RoutedEventArgs e)
        {
            // Throws KeyNotFoundException if the quote shell module is not registered.
            IModuleService moduleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];

            Window hQWindow = moduleService.GetMainWindow();            
            if (hQWindow != null)
            {
                // A hidden or inactive quote window is set back to Normal state before it is
                // focused; a visible, active one is only focused.
                if (hQWindow.Visibility != Visibility.Visible || !hQWindow.IsActive)
                {
                    hQWindow.WindowState = WindowState.Normal;
                }

                hQWindow.Focus();
            }            
        }
        #endregion

        #region 安全设置
        /// <summary>
        /// 交易界面 设置
        ///</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettingInTransWindow_Click(object sender, RoutedEventArgs e)
        {
            // Opens the settings context menu below the settings button; nothing happens when
            // setMenu is null.
            if (setMenu != null)
            {
                setMenu.Visibility = Visibility.Visible;
                setMenu.PlacementTarget = btnSettingInTransWindow;
                setMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                setMenu.IsOpen = true;
            }
            
        }

        /// <summary>
        /// 弹出"安全设置"
        /// </summary>
        private void menuSafeSetting_Click(object sender, RoutedEventArgs e)
        {            
            //安全设置
            Security = new CTSEjectWindow();
            // Same dialog setup as the menuSecuritySetting branch of btSystemMenu_Click, except
            // there is no title and no toggle to reset afterwards.
            Security.DataContext = this;
            Security.Topmost = false;
            Security.IsShowCloseButton = Visibility.Visible;
            Security.CloseEvent += new CTSEjectWindow.CloseHandler(delegate
            {
                if (Security != null)
                {
                    Security.ContentPresenter.Content = null;
                    Security.DataContext = null;
                }
            }
            );

            SecurityControl ctlSecurity = (SecurityControl)((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).ShowView(ViewNames.SecuritySetting);
            //设置弹出框
            ctlSecurity.parentWindows = Security;
            Security.ContentPresenter.Content = ctlSecurity;
            Security.ShowDialog();
        }

        ///<summary>
        /// 交易界面 设置
        ///</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettingInTransWindow_MouseClick(object sender, MouseButtonEventArgs e)
        {            
            if (setMenu != null)
            {
                // Hidden keeps the menu's layout space while making it invisible; a null setMenu
                // is ignored.
                setMenu.Visibility = Visibility.Hidden;
            }            
        }

        //安全设置
        private CTSEjectWindow Security;


        #endregion

        
    }
}
