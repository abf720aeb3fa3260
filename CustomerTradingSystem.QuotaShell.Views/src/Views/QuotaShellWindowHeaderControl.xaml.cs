/*
 * Code-behind for the header bar of the quote shell window. It builds the top-level menu buttons
 * from the shell view model, mirrors the login state in the guest/user label, keeps the area combo
 * box pinned to GlobalValues.CurrentArea, and switches between the normal and simulation
 * interfaces. The view model, the Win32 view model and the main window are not stored but are
 * looked up through ModuleManager.ModuleDic on each access. View-model changes arrive by property
 * name in ViewModel_PropertyChanged and fan out to InitSystemMenus, OpenSystemMenuPage and the
 * area reset. A simulation switch flips a global flag and broadcasts it, and
 * CommonViewModel_SwitchSimulationEvent then restyles the header and informs the native frame.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.QuotaShell.Views.Services;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShellWindowHeaderControl.xaml 的交互逻辑
    /// </summary>
    public partial class QuotaShellWindowHeaderControl : System.Windows.Controls.UserControl
    {
        #region 字段
        /// <summary>
        /// 锁定定时器
        /// </summary>
        DispatcherTimer m_LockTimer;

        /// <summary>
        /// 标识是否已被点击
        /// </summary>
        bool isClicked = false;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public QuotaShellWindowHeaderControl()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(QuotaShellWindowHeaderControl_Loaded);
            Unloaded += new RoutedEventHandler(QuotaShellWindowHeaderControl_Unloaded);
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            // SwitchSimulationEvent is a static event, so it holds a reference to this control
            // until the Unloaded handler removes it.
            CommonViewModel.SwitchSimulationEvent += new CommonViewModel.SwitchSimulationHandle(CommonViewModel_SwitchSimulationEvent);
        }
        #endregion

        #region private methods
        /// <summary>
        /// 事件解绑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void QuotaShellWindowHeaderControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Removing a newly created delegate works because delegates compare equal when
                // they wrap the same method on the same target.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            }
            cbAreas.SelectionChanged -= new SelectionChangedEventHandler(cbAreas_SelectionChanged);
            CommonViewModel.SwitchSimulationEvent -= new CommonViewModel.SwitchSimulationHandle(CommonViewModel_SwitchSimulationEvent);
        }

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void QuotaShellWindowHeaderControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The control starts in the guest state; ViewModel_PropertyChanged replaces these
            // texts once IsLogined changes.
            this.gridAutoLock.ToolTip = "登录后可使用锁屏功能";
            this.cbAutoLock.Content = "自动锁屏";

            tbLoginedUser.Text = "游客";//设置为游客。

            //登录文本的颜色设置，红色和蓝色。
            SolidColorBrush colorBrush = new SolidColorBrush();
            // Blue in the simulation interface, red otherwise;
            // CommonViewModel_SwitchSimulationEvent repeats the same choice when the interface is
            // switched.
            if (GlobalValues.IsSimulationInterface)
            {
                colorBrush.Color = Color.FromRgb(0X34, 0X98, 0XDB);
            }
            else
            {
                colorBrush.Color = Color.FromRgb(0XB1, 0X3F, 0X3F);
            }
            this.tbLoginedUser.Foreground = colorBrush;//设置文本的颜色。

            spLoginedUser.ToolTip = tbLoginedUserHello.Text + "游客";
            // Attached here and detached on Unloaded, so each load/unload pair adds and removes
            // exactly one handler.
            cbAreas.SelectionChanged += new SelectionChangedEventHandler(cbAreas_SelectionChanged);

            InitLockTimer();
        }

        /// <summary>
        /// Keeps the combo box pinned to GlobalValues.CurrentArea: if the user picks another area,
        /// the selection is moved back to the index of the current area. Setting SelectedIndex
        /// raises SelectionChanged again. On that nested call the codes match, so no further reset
        /// happens and only the tooltip is set.
        /// </summary>
        void cbAreas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbAreas != null && ViewModel != null)
            {
                if (cbAreas.SelectedValue != null)
                {
                    if ((cbAreas.SelectedValue as Area).AreaCode != GlobalValues.CurrentArea.AreaCode)
                    {
                        // The loop does not stop at the first match, so if several areas share the
                        // code the last one is selected; if none match, the user's choice stays.
                        for (int i = 0; i < this.ViewModel.Areas.Count; i++)
                        {
                            if (ViewModel.Areas[i].AreaCode.Equals(GlobalValues.CurrentArea.AreaCode))
                            {
                                cbAreas.SelectedIndex = i;
                            }
                        }
                    }
                    // Runs after any reset, so the tooltip names the area that ends up selected.
                    cbAreas.ToolTip = (cbAreas.SelectedValue as Area).AreaName;
                }
            }
        }

        /// <summary>
        /// 在线客服防重复点击定时器
        /// </summary>
        void InitLockTimer()
        {
            // One-shot 10-second timer: the Tick handler clears isClicked and stops itself, which
            // reopens btnOnlineService_Click for another request.
            m_LockTimer = new DispatcherTimer();
            m_LockTimer.Interval = new TimeSpan(0, 0, 10);
            m_LockTimer.Tick += (s, e) =>
            {
                isClicked = false;
                 m_LockTimer.Stop();
            };
            // Not started here; btnOnlineService_Click starts it after opening the page.
            m_LockTimer.Stop();
        }

        /// <summary>
        /// 属性数据绑定变更事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // 根据菜单创建动态菜单
            if (e.PropertyName == "SystemMenus")
            {
                // Rebuilds the whole button row each time SystemMenus is raised. Property names
                // are matched as plain strings, so a rename in the view model silently stops these
                // branches.
                InitSystemMenus();
            }
            
            // 登录状态变更
            if (e.PropertyName == "IsLogined")
            {
                if (ViewModel.IsLogined)
                {
                    this.gridAutoLock.ToolTip = string.Empty;
                    // Shows the lock delay taken from GlobalValues.LockTime; for example, 300
                    // gives "300秒后自动锁屏".
                    this.cbAutoLock.ToolTip = GlobalValues.LockTime + "秒后自动锁屏";
                    string showCustomerName = GlobalValues.CustomerName;
                    // 如果登录用户名不为空，显示欢迎信息
                    if (!string.IsNullOrEmpty(showCustomerName))
                    {
                        spLoginedUser.Visibility = Visibility.Visible;
                        // Names longer than 10 characters are cut and marked: a 12-character name
                        // shows its first 10 characters plus "...", while the tooltip below
                        // carries the full name.
                        tbLoginedUser.Text = showCustomerName.Length <= 10 ? showCustomerName : showCustomerName.Substring(0, 10) + "...";
                        spLoginedUser.ToolTip = (tbLoginedUserHello.Text + GlobalValues.CustomerName);
                    }
                    else
                    {
                        // When a user is logged in but has no customer name, the whole greeting
                        // panel is hidden instead of showing a blank name.
                        spLoginedUser.Visibility = Visibility.Collapsed;
                    }
                    
                }
                else
                {
                    // Logging out restores the same guest texts as the Loaded handler but keeps
                    // the current foreground colour.
                    this.gridAutoLock.ToolTip = "登录后可使用锁屏功能";
                    spLoginedUser.Visibility = Visibility.Visible;
                    tbLoginedUser.Text = "游客";
                    spLoginedUser.ToolTip = (tbLoginedUserHello.Text + "游客");
                }
            }

            // 打开菜单
            if (e.PropertyName == "OpenSystemMenuKey")
            {
                // Lets the view model open a menu by key; OpenSystemMenuPage clicks the matching
                // button.
                OpenSystemMenuPage(ViewModel.OpenSystemMenuKey);
            }

            // 切换地区反馈
            if (e.PropertyName == "SelectedArea")
            {
                // Same snap-back as cbAreas_SelectionChanged, but guarded against a null
                // CurrentArea. The tooltip is updated by the SelectionChanged handler that the
                // index change triggers, when that handler is attached.
                if (cbAreas != null && ViewModel != null && GlobalValues.CurrentArea != null)
                {
                    if (cbAreas.SelectedValue != null)
                    {
                        if ((cbAreas.SelectedValue as Area).AreaCode != GlobalValues.CurrentArea.AreaCode)
                        {
                            for (int i = 0; i < this.ViewModel.Areas.Count; i++)
                            {
                                if (ViewModel.Areas[i].AreaCode.Equals(GlobalValues.CurrentArea.AreaCode))
                                {
                                    cbAreas.SelectedIndex = i;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取视图模型
        /// </summary>
        QuotaShellViewModel ViewModel
        {
            // Resolved through the module dictionary on every access rather than cached, so each
            // use performs a lookup and a cast to QuotaShellModuleService; Win32ViewModel and
            // QuotaShellWindowInstance below work the same way.
            get { return ((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellViewModel; }
        }

        /// <summary>
        /// 交易视图模型
        /// </summary>
        Win32ViewModel Win32ViewModel
        {
            get { return ((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).Win32ViewModel; }
        }

        /// <summary>
        /// 获取行情主窗口
        /// </summary>
        QuotaShellWindow QuotaShellWindowInstance
        {
            get { return ((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellWindow; }
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 动态创建界面菜单
        /// </summary>
        public void InitSystemMenus()
        {
            // 清除子菜单
            this.spMenus.Children.Clear();

            // Counts only the buttons actually added, so the first visible item gets no left
            // margin and every later one gets 5 units, even when hidden items come before it.
            int index = 1;
            foreach (ConfigMenuItem menuItem in ViewModel.SystemMenus)
            {
                // An item is shown only if both the configuration flag and the per-user flag are
                // set.
                if (menuItem.Visible && menuItem.UserVisible)
                {
                    ToggleButton parentSubMenu = new ToggleButton();//创建一级Button。
                    //切换界面菜单为蓝色；交易菜单在模拟界面时为蓝色。
                    if (menuItem.Key == "switchSimulationInterface" || (menuItem.Key == "menuTrade" && GlobalValues.IsSimulationInterface))
                    {
                        // The interface-switch button is always blue, and the trade menu turns
                        // blue only in the simulation interface; every other button stays red.
                        parentSubMenu.Style = Application.Current.Resources["NormalBlueToggleButton"] as Style;//蓝色Style。
                    }
                    else
                    {
                        parentSubMenu.Style = Application.Current.Resources["NormalRedToggleButton"] as Style;//红色Style。
                    }
                    parentSubMenu.Content = menuItem.Title;
                    // Level 0 marks a first-level menu. btSystemMenu_Click reads this MenuButton
                    // back from Tag and passes its level and item on.
                    MenuButton mb = new MenuButton(0, menuItem);
                    parentSubMenu.Tag = mb;
                    parentSubMenu.Click += new RoutedEventHandler(btSystemMenu_Click);
                    if(index!=1)
                    {
                        parentSubMenu.Margin = new Thickness(5, 0, 0, 0);
                    }
                    spMenus.Children.Add(parentSubMenu);
                    ++index;
                }
            }
        }

        /// <summary>
        /// 外部打开菜单页面
        /// </summary>
        /// <param name="menuKey"></param>
        public void OpenSystemMenuPage(string menuKey)
        {
            // 点击一级菜单
            foreach (ToggleButton subMenu in spMenus.Children)
            {
                // InitSystemMenus fills spMenus with ToggleButtons that carry a MenuButton in Tag.
                // If no key matches, nothing happens; if several buttons share the key, each one
                // is clicked.
                MenuButton mb = subMenu.Tag as MenuButton;
                if (mb.CMenuItem.Key == menuKey)
                {
                    // The handler is invoked directly with null event args, since
                    // btSystemMenu_Click uses only the sender.
                    btSystemMenu_Click(subMenu,null);
                }
            }
        }
        #endregion

        #region 事件及公共方法
        /// <summary>
        /// 点击菜单调用交易WinForm方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btSystemMenu_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            MenuButton mb = (MenuButton)tb.Tag;

            // 设置全部菜单为未选中状态
            foreach (ToggleButton item in this.spMenus.Children)
            {
                // Clears every first-level button, the clicked one included, so this handler
                // leaves none of them checked.
                item.IsChecked = false;
            }

            // 切换界面功能特殊处理下。
            if (mb.CMenuItem.Key == "switchSimulationInterface")
            {
                // The simulation switch is handled locally and never reaches ViewModel.MenuClick.
                CheckSwitchSimulationMenu();
                return;
            }

            ViewModel.MenuClick(mb.MenuLevel, mb.CMenuItem, false);
        }

        /// <summary>
        /// 取消菜单状态
        /// </summary>
        public void UnCheckSystemMenu()
        {
            // 设置全部菜单为未选中状态
            foreach (ToggleButton item in this.spMenus.Children)
            {
                item.IsChecked = false;
            }
            // Unlike btSystemMenu_Click, this also clears the home button.
            this.btnHome.IsChecked = false;
        }

        /// <summary>
        /// 返回首页
        /// </summary>
        public void CheckHomeMenu()
        {
            // Reuses the click handler with null arguments, which it does not read.
            btnHome_Click(null, null);
        }

        /// <summary>
        /// 检测是否切换模拟交易菜单
        /// </summary>
        public void CheckSwitchSimulationMenu()
        {
            // Set before the broadcast so that listeners see the new mode;
            // CommonViewModel_SwitchSimulationEvent here reads it for colours, styles and the
            // native parameter.
            GlobalValues.IsSimulationInterface = !GlobalValues.IsSimulationInterface;
            // Switching in either direction also leaves simulation-game mode.
            GlobalValues.IsSimulationGame = false;

            CommonViewModel.SwitchSimulationBroadcast(0, string.Empty);
        }

        /// <summary>
        /// 切换模拟响应。
        /// </summary>
        private void CommonViewModel_SwitchSimulationEvent(int switchType, string tipMessage)
        {
            // switchType and tipMessage are ignored; everything below depends only on
            // GlobalValues.IsSimulationInterface.
            this.ViewModel.InitMenus();

            SolidColorBrush colorBrush = new SolidColorBrush();
            if (GlobalValues.IsSimulationInterface)
            {
                colorBrush.Color = Color.FromRgb(0X34, 0X98, 0XDB);
                btnHome.Style = Application.Current.Resources["NormalBlueToggleButton"] as Style;
            }
            else
            {
                colorBrush.Color = Color.FromRgb(0XB1, 0X3F, 0X3F);
                // In normal mode the home button gets the shell's own style rather than
                // NormalRedToggleButton, which the red menu buttons use.
                btnHome.Style = Application.Current.Resources["QuotaShellWindow_SystemMenuToggleButton"] as Style;
            }
            this.tbLoginedUser.Foreground = colorBrush;//文本颜色切换。

            // Goes through the main window's Header instance rather than this one, returning the
            // shell to the home page for the new mode.
            QuotaShellWindowInstance.Header.btnHome_Click(null, null);//首页面。

            //切换主菜单。
            NativeMethods.FrameMenuChanged(MenuHelper.GetQuotaMenuXml());

            //切换系统参数。
            string sysPara = "isSimulationInterface=" + (GlobalValues.IsSimulationInterface ? "1" : "0");
            // The native side receives "isSimulationInterface=1" or "isSimulationInterface=0". A
            // non-zero return is only logged, and the switch continues regardless.
            int result = NativeMethods.SysParamChanged(sysPara);
            if (result != 0)
            {
                LogHelper.WriteRuntimeLog("[QuotaShellWindowHeaderControl::CommonViewModel_SwitchSimulationEvent] 调用方法[NativeMethods.SysParamChanged]异常，返回值为" + result + "。");
            }

            if (GlobalValues.IsSimulationInterface)
            {
                // Only entering simulation shows a message; leaving it is silent.
                CustomerTradingSystem.Common.Views.Views.CTSMessageBox.Show("欢迎您进入模拟交易！"); 
            }
            
            //处理切换。
            GlobalValues.IsSimulationGameTrade = false;
            // All simulation-game state is cleared before the trade-status broadcast below, so its
            // listeners find it already reset.
            GlobalValues.simulationGameId = "";
            GlobalValues.simulationGameName = "";
            GlobalValues.simulationGameCurType = "";
            GlobalValues.SimutaTypeClickStr = "";

            CommonViewModel.SimulationGameTradeStatusBoradcast(true);
        }

        /// <summary>
        /// 一键锁屏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLockScreen_Click(object sender, RoutedEventArgs e)
        {
            CommonViewModel.LockScreenBroadcast(true, 4);
        }

        /// <summary>
        /// 常用工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuCommonTools_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PageHandler_CommonTools();
        }

        /// <summary>
        ///  调用皮肤设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuSkinSet_Click(object sender, RoutedEventArgs e)
        {
            IntPtr handle = new WindowInteropHelper(QuotaShellWindowInstance).Handle;
            int result = NativeMethods.SelectColorScheme(handle);
            // Only a zero result counts as a chosen scheme. WPF listeners are then told through
            // SkinChangedBroadcast and the native side through ColorSchemeChanged; any other
            // result changes nothing.
            if (result == 0)
            {
                CommonViewModel.SkinChangedBroadcast();
                NativeMethods.ColorSchemeChanged(string.Empty);
            }
        }

        /// <summary>
        /// 在线客服
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOnlineService_Click(object sender, RoutedEventArgs e)
        {
            // isClicked blocks repeat clicks for 10 seconds after a page has been opened; the
            // timer from InitLockTimer clears it.
            if (!isClicked)
            {
                string randomtNum = CommonRequest.GetRandomId();
                // An empty id is treated as a network error and returns before the timer starts,
                // so the user may retry at once.
                if (string.IsNullOrEmpty(randomtNum))
                {
                    CustomerTradingSystem.Common.Views.Views.CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                string transactionName = DefaultValues.SystemTitle;
                // The menu titles are appended only when both are set: system title plus first
                // menu A and second menu B gives "<title>-A-B"; otherwise the bare system title is
                // sent.
                if (ViewModel.m_CurrentFirstMenuItem != null && ViewModel.m_CurrentSecondMenuItem != null)
                {
                    transactionName += "-" + ViewModel.m_CurrentFirstMenuItem.Title + "-" + ViewModel.m_CurrentSecondMenuItem.Title;
                }
                // Encoded with the GBK code page, so Chinese titles arrive as GBK percent-escapes
                // rather than UTF-8 ones.
                transactionName = System.Web.HttpUtility.UrlEncode(transactionName, Encoding.GetEncoding("gbk"));
                // PageId is pre-incremented, so the shared counter advances and each opening sends
                // a new id: a counter at 7 sends 8 and stays at 8.
                string url = DefaultValues.ServerRoot + DefaultValues.OnLineCustomerService + "&dse_sessionId=" + GlobalValues.SessionId + "&TradeVersion=" + GlobalValues.Version + "&dse_pageId=" + (++GlobalValues.PageId) + "&transactionName=" + transactionName;
                CommonHelper.OpenPageWithIEWithoutToolBar(url);
                // Started only after the page has been opened, so the 10-second block counts from
                // a successful open.
                m_LockTimer.Start();
                isClicked = true;
            }
        }

        /// <summary>
        /// 点击退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            // A stored value of exactly "0" skips the confirmation and broadcasts logout with code
            // 1; any other value, or none, shows the dialog.
            string logoutTip = UserDataUtility.GetUserDataConfig(UserDataUtility.LoginOutTipKey);
            if (!string.IsNullOrEmpty(logoutTip) && logoutTip.Equals("0"))
            {
                CommonViewModel.LogoutBroadcast(1, string.Empty);
                return;
            }

            // 如果不记得
            var msg = CustomerTradingSystem.Common.Views.Views.CTSMessageBox.ShowLoginout("退出登录提示", "您即将退出登录示例交易平台，请确认", "确定", "取消");

            switch (msg)
            {
                // Only OK logs out, with code 2; cancelling or closing the dialog leaves the
                // session as it is.
                case CTSMessageBoxResult.OK:
                    // 如果确认，通知退出-交易函数
                    CommonViewModel.LogoutBroadcast(2, string.Empty);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 在线设置点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettingInQuotaWindow_Click(object sender, RoutedEventArgs e)
        {
            // Items are matched by their Header text, so renaming either entry in the XAML stops
            // this enabling and disabling.
            foreach (MenuItem item in setMenu.Items)
            {
                //锁屏排他的功能控件
                if (item.Header.Equals("立即锁屏"))
                {
                    // Lock screen and online service are enabled only while logged in, and this
                    // state is recomputed every time the menu opens.
                    item.IsEnabled = ViewModel.IsLogined;
                }
                //当前客服排他的功能控件
                if (item.Header.Equals("在线客服"))
                {
                    item.IsEnabled = ViewModel.IsLogined;
                }
            }

            if (setMenu != null)
            {
                // Made Visible again because btnSettingInQuotaWindow_MouseClick sets it to Hidden.
                setMenu.Visibility = Visibility.Visible;
                setMenu.PlacementTarget = sender as UIElement;
                setMenu.Placement = PlacementMode.Bottom;
                setMenu.IsOpen = true;                        
            }
        }
        /// <summary>
        /// ContextMenu右键点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSettingInQuotaWindow_MouseClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (setMenu != null)
            {
                // Hidden rather than closed; the next click on the settings button makes it
                // Visible before reopening.
                setMenu.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 返回到首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnHome_Click(object sender, RoutedEventArgs e)
        {
            // With all three current menu items cleared, btnOnlineService_Click afterwards sends
            // only the system title.
            ViewModel.m_CurrentFirstMenuItem = null;
            ViewModel.m_CurrentSecondMenuItem = null;
            ViewModel.m_CurrentLeftMenuItem = null;
            btnHome.IsChecked = true;
            // The visit count is refreshed only when a value exists and the window has that text
            // block.
            if (!string.IsNullOrEmpty(GlobalValues.AllClickNum) && QuotaShellWindowInstance.tb_allClickNum != null)
            {
                QuotaShellWindowInstance.tb_allClickNum.Text = "访问量：" + GlobalValues.AllClickNum;
            }
            QuotaShellWindowInstance.UnCheckFirstMenus();
            QuotaShellWindowInstance.UnCheckSecondMenus();
            ViewModel.ShowSecondMenu = false;
            if (Win32ViewModel != null)
            {
                // UnShow is one of the views for which QuotaViewsLeftVisiblityConverter returns
                // Collapsed, and neither KX converter returns Visible for it.
                Win32ViewModel.CurrentView = QuotaViewNames.UnShow;
            }

            // 请求带参数的URL都需要带参数重新请求
            ViewModel.PageHandler_Home(GlobalValues.QuotaHomePageUrl);
        }

        /// <summary>
        /// 弹出登录页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.ShowLogin(true, 1, string.Empty, string.Empty, true, string.Empty);
            }
        }
        #endregion
    }
}
