/*
 * The trade window builds three levels of toggle-button menus from the view model's FirstMenus,
 * SecondMenus and LeftMenus lists, and rebuilds a level whenever the view model raises a property
 * change with that list's name. Clicks, and the automatic opening of a first item, are passed back
 * to the view model's MenuClick with the button's menu level. Two lazily created timers start when
 * the window loses focus and stop when it regains focus, broadcasting a lock or a timeout with
 * trigger type 2 if they run out. Logout types 5 and 6 and the quote shell's close event force the
 * window shut without the confirmation prompt. Closing stops the timers and broadcasts; Closed
 * detaches the static and view-model handlers and has the module dispose the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.TransShell.ViewModels.ViewModels;
using CustomerTradingSystem.TransShell.Views.Services;

namespace CustomerTradingSystem.TransShell.Views.Views
{
    /// <summary>
    /// TransShellWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TransShellWindow : Window
    {
        /// <summary>
        /// 交易端视图模型，窗口创建时由模块服务取得，关闭时释放
        /// </summary>
        private TransShellViewModel m_ViewModel;

        /// <summary>
        /// 失去焦点后的锁屏定时器（触发类型2）
        /// </summary>
        private DispatcherTimer m_ScreenLockTimer_Deactivated = null;

        /// <summary>
        /// 失去焦点后的超时定时器（触发类型2）
        /// </summary>
        private DispatcherTimer m_TimeoutTimer_Deactivated = null;

        /// <summary>
        /// 由退出登录、行情端关闭等强制关闭时不再提示
        /// </summary>
        private bool m_IsForceClose = false;

        /// <summary>
        /// 锁屏前窗口的可见性，解锁时恢复
        /// </summary>
        private Visibility m_VisibilityBeforeLock = Visibility.Visible;

        /// <summary>
        /// 是否已锁屏
        /// </summary>
        private bool m_IsLocked = false;

        /// <summary>
        /// Built by TransShellModuleService.ShowWindow after the view model, so the menus are
        /// filled before the window is shown and a menu page can be opened right after.
        /// </summary>
        public TransShellWindow()
        {
            InitializeComponent();
            Title = DefaultValues.SystemTitle;

            // The module registry entry must be a TransShellModuleService, or this cast throws and
            // the window is never built.
            m_ViewModel = ((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).TransShellViewModel;

            // Closing may still cancel and does the broadcasts; Closed only runs once closing is
            // final and does the detaching.
            Closing += new CancelEventHandler(TransShellWindow_Closing);
            Closed += new EventHandler(TransShellWindow_Closed);
            Activated += new EventHandler(TransShellWindow_Activated);
            Deactivated += new EventHandler(TransShellWindow_Deactivated);

            //退出登录、行情端关闭时关闭交易端
            CommonViewModel.LogoutEvent += new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            CommonViewModel.QuotaShellCloseEvent += new CommonViewModel.QuotaShellCloseHandle(CommonViewModel_QuotaShellCloseEvent);

            // Subscribing before InitMenus lets any menu list change raised while the menus are
            // filled already build the buttons.
            m_ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            m_ViewModel.InitMenus();
        }

        #region 窗口事件

        /// <summary>
        /// 获得焦点：通知行情端交易端处于活动状态，停止失去焦点的计时
        /// </summary>
        private void TransShellWindow_Activated(object sender, EventArgs e)
        {
            CommonViewModel.TransShellWindowActivatedBroadcast();
            // Both timers are null until the first deactivation, so each is checked before Stop.
            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }
            if (m_TimeoutTimer_Deactivated != null)
            {
                m_TimeoutTimer_Deactivated.Stop();
            }
        }

        /// <summary>
        /// 失去焦点：开始锁屏（仅自动锁屏时）和超时计时
        /// </summary>
        private void TransShellWindow_Deactivated(object sender, EventArgs e)
        {
            // Only the lock timer depends on AutoScreenLock; the timeout timer below runs on every
            // deactivation.
            if (GlobalValues.AutoScreenLock)
            {
                if (m_ScreenLockTimer_Deactivated == null)
                {
                    // The timer is created once and reused; Interval is set again on each
                    // deactivation so a changed LockTime is used. With LockTime 300, the lock
                    // broadcast comes 300 seconds after focus is lost unless Activated stops the
                    // timer first.
                    m_ScreenLockTimer_Deactivated = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.LockTime), DispatcherPriority.Normal, new EventHandler(ScreenLockTimer_Deactivated_Tick), this.Dispatcher);
                }
                m_ScreenLockTimer_Deactivated.Interval = TimeSpan.FromSeconds(GlobalValues.LockTime);
                m_ScreenLockTimer_Deactivated.Start();
            }

            if (m_TimeoutTimer_Deactivated == null)
            {
                m_TimeoutTimer_Deactivated = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.OverTime), DispatcherPriority.Normal, new EventHandler(TimeoutTimer_Deactivated_Tick), this.Dispatcher);
            }
            m_TimeoutTimer_Deactivated.Interval = TimeSpan.FromSeconds(GlobalValues.OverTime);
            m_TimeoutTimer_Deactivated.Start();
        }

        /// <summary>
        /// The quote window locks only when every open window has reported (trigger 2 is the
        /// trade window).
        /// </summary>
        private void ScreenLockTimer_Deactivated_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer repeats every Interval, so stopping it first makes the lock
            // broadcast a one-shot until the next deactivation.
            m_ScreenLockTimer_Deactivated.Stop();
            CommonViewModel.LockScreenBroadcast(true, 2);
        }

        private void TimeoutTimer_Deactivated_Tick(object sender, EventArgs e)
        {
            // Stopped first for the same reason: without it the timeout would be broadcast again
            // every OverTime seconds.
            m_TimeoutTimer_Deactivated.Stop();
            CommonViewModel.OverTimeBroadcast(2);
        }

        /// <summary>
        /// 退出登录（行情端转发的类型5、6）时关闭
        /// </summary>
        private void CommonViewModel_LogoutEvent(int logoutType, string tipMessage)
        {
            // Other logout types leave the trade window open.
            if (logoutType == 5 || logoutType == 6)
            {
                ForceClose();
            }
        }

        /// <summary>
        /// 行情端关闭时关闭
        /// </summary>
        private void CommonViewModel_QuotaShellCloseEvent()
        {
            ForceClose();
        }

        private void ForceClose()
        {
            // The flag must be set before Close so that Closing skips the confirmation prompt.
            m_IsForceClose = true;
            Close();
        }

        /// <summary>
        /// 关闭交易端：用户关闭可见窗口时提示确认（用户设置不再提示时除外）
        /// </summary>
        private void TransShellWindow_Closing(object sender, CancelEventArgs e)
        {
            // A hidden window (locked or small window) is only closed by the program.
            if (!m_IsForceClose && IsVisible)
            {
                // Any stored value other than "0", including a missing one, shows the prompt.
                string logOffTradeTip = UserDataUtility.GetUserDataConfig(UserDataUtility.LogOffTradeTipKey);
                if (!"0".Equals(logOffTradeTip))
                {
                    CTSMessageBoxResult result = CTSMessageBox.Show("退出提示", "您即将关闭交易窗口，请确认", "确定", "取消");
                    // Any result other than OK, such as Cancel or closing the box, keeps the
                    // window open and skips the broadcasts below.
                    if (result != CTSMessageBoxResult.OK)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            // Stopping the timers keeps a closing window from broadcasting a lock or timeout.
            StopTimer();
            // The product pages save their quote tile positions and release what they hold.
            CommonViewModel.TransSavePicPositionBroadcast();
            CommonViewModel.TransShellCloseBroadcast();
        }

        /// <summary>
        /// 窗口关闭后释放资源
        /// </summary>
        private void TransShellWindow_Closed(object sender, EventArgs e)
        {
            // The static events would otherwise keep this window alive and calling into it.
            CommonViewModel.LogoutEvent -= new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            CommonViewModel.QuotaShellCloseEvent -= new CommonViewModel.QuotaShellCloseHandle(CommonViewModel_QuotaShellCloseEvent);
            if (m_ViewModel != null)
            {
                // A new delegate for the same target and method compares equal, so this removes
                // the handler added in the constructor.
                m_ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                m_ViewModel = null;
            }
            // Clearing DataContext drops the bindings that still point at the released view model.
            DataContext = null;

            // Disposing runs last, after every handler into this window has been detached.
            ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].DisposeWindow();
        }

        private void StopTimer()
        {
            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }
            if (m_TimeoutTimer_Deactivated != null)
            {
                m_TimeoutTimer_Deactivated.Stop();
            }
        }

        /// <summary>
        /// 视图模型的属性变更事件
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The checks are independent; a FirstMenus change also unchecks the header's system
            // menu before the first level is rebuilt.
            if (e.PropertyName == "FirstMenus")
            {
                Header.UnCheckSystemMenu();
                InitFirstMenus();
            }

            if (e.PropertyName == "SecondMenus")
            {
                InitSecondMenus();
            }

            if (e.PropertyName == "LeftMenus")
            {
                InitLeftMenus();
            }
        }

        #endregion

        #region 菜单

        /// <summary>
        /// 生成菜单按钮，Tag为MenuButton
        /// </summary>
        private ToggleButton CreateMenuButton(int menuLevel, ConfigMenuItem menuItem, string styleKey)
        {
            // The MenuButton in Tag carries the level that btMenu_Click uses to pick which group
            // to uncheck: 1 first level, 2 second level, 3 plain left item, 4 left item inside an
            // expander.
            ToggleButton item = new ToggleButton();
            item.Cursor = Cursors.Hand;
            item.HorizontalAlignment = HorizontalAlignment.Left;
            item.Style = (Style)Application.Current.Resources[styleKey];
            item.Content = menuItem.Title;
            item.Tag = new MenuButton(menuLevel, menuItem);
            item.Click += new RoutedEventHandler(btMenu_Click);
            return item;
        }

        /// <summary>
        /// 初始化一级菜单；只选中传入或当前的一级菜单，不打开页面
        /// </summary>
        private void InitFirstMenus()
        {
            // Clearing first keeps a rebuild from adding buttons twice; a null list leaves the
            // level empty.
            FirstMenuPresenter.Children.Clear();
            if (m_ViewModel.FirstMenus == null)
            {
                return;
            }
            // A preset item wins over the current one; the comparison below is by reference, so
            // the checked item must be the same instance as one in FirstMenus.
            ConfigMenuItem checkedItem = m_ViewModel.m_OpenFirstMenuItem ?? m_ViewModel.m_CurrentFirstMenuItem;
            foreach (ConfigMenuItem cMenuItem in m_ViewModel.FirstMenus)
            {
                if (cMenuItem.Visible)
                {
                    ToggleButton item = CreateMenuButton(1, cMenuItem, "TransShellWindow_FirstMenuToggleButton");
                    item.IsChecked = (cMenuItem == checkedItem);
                    FirstMenuPresenter.Children.Add(item);
                }
            }
        }

        /// <summary>
        /// 初始化二级菜单；没有传入的菜单时选中并打开第一项
        /// </summary>
        private void InitSecondMenus()
        {
            // The first level follows the view model, also when it was chosen from code.
            foreach (ToggleButton tb in FirstMenuPresenter.Children)
            {
                // Menu items are compared by reference against the current first item.
                tb.IsChecked = (((MenuButton)tb.Tag).CMenuItem == m_ViewModel.m_CurrentFirstMenuItem);
            }

            SecondMenuPresenter.Children.Clear();
            // With no preset item, the first visible item is chosen below; for second menus [A
            // hidden, B, C], B is checked.
            ConfigMenuItem secondConfigMenuItem = m_ViewModel.m_OpenSecondMenuItem;
            foreach (ConfigMenuItem cMenuItem in m_ViewModel.SecondMenus)
            {
                if (cMenuItem.Visible)
                {
                    ToggleButton item = CreateMenuButton(2, cMenuItem, "TransShellWindow_SecondMenuToggleButton");
                    if (secondConfigMenuItem == null)
                    {
                        secondConfigMenuItem = cMenuItem;
                    }
                    item.IsChecked = (cMenuItem == secondConfigMenuItem);
                    SecondMenuPresenter.Children.Add(item);
                }
            }

            // Nothing preset: the first item is opened (its children fill the left menu).
            if (m_ViewModel.m_OpenSecondMenuItem == null && m_ViewModel.m_OpenLeftMenuItem == null && secondConfigMenuItem != null)
            {
                m_ViewModel.MenuClick(2, secondConfigMenuItem, false);
            }
        }

        /// <summary>
        /// 初始化左侧菜单；GlobalValues.IsOpenTransFirstLeftMenuItem为true且没有传入的菜单时打开第一项
        /// </summary>
        private void InitLeftMenus()
        {
            // The flag asks for one opening only.
            bool isOpenFirst = GlobalValues.IsOpenTransFirstLeftMenuItem;
            // The flag is cleared before any menu is opened, so a later LeftMenus rebuild only
            // opens a page if a click sets the flag again.
            GlobalValues.IsOpenTransFirstLeftMenuItem = false;

            LeftMenuPresenter.Children.Clear();
            ConfigMenuItem leftConfigMenuItem = m_ViewModel.m_OpenLeftMenuItem;
            // Holds the first visible leaf in display order, whether a plain item (level 3) or an
            // expander child (level 4).
            MenuButton firstMenuButton = null;

            foreach (ConfigMenuItem cMenuItem in m_ViewModel.LeftMenus)
            {
                if (!cMenuItem.Visible)
                {
                    continue;
                }
                // An item with children becomes an expander of level-4 buttons; the click handler
                // relies on this structure.
                if (cMenuItem.MenuItems != null && cMenuItem.MenuItems.Count > 0)
                {
                    Expander expander = new Expander();
                    expander.Cursor = Cursors.Hand;
                    expander.Header = cMenuItem.Title;
                    StackPanel stackPanel = new StackPanel();
                    stackPanel.Orientation = Orientation.Vertical;
                    expander.Content = stackPanel;
                    foreach (ConfigMenuItem subMenuItem in cMenuItem.MenuItems)
                    {
                        if (subMenuItem.Visible)
                        {
                            ToggleButton subToggle = CreateMenuButton(4, subMenuItem, "TransShellWindow_LeftMenuToggleButton");
                            // Only the first visible child across the whole left menu is taken.
                            // For [X with children x1 hidden and x2, Y], it is x2 at level 4, and
                            // with the flag set and no preset, x2 is checked and X expanded.
                            if (firstMenuButton == null)
                            {
                                firstMenuButton = (MenuButton)subToggle.Tag;
                                if (leftConfigMenuItem == null && isOpenFirst)
                                {
                                    leftConfigMenuItem = subMenuItem;
                                }
                            }
                            if (subMenuItem == leftConfigMenuItem)
                            {
                                subToggle.IsChecked = true;
                                expander.IsExpanded = true;
                            }
                            stackPanel.Children.Add(subToggle);
                        }
                    }
                    LeftMenuPresenter.Children.Add(expander);
                }
                else
                {
                    ToggleButton singleToggle = CreateMenuButton(3, cMenuItem, "TransShellWindow_LeftMenuToggleButton");
                    if (firstMenuButton == null)
                    {
                        firstMenuButton = (MenuButton)singleToggle.Tag;
                        if (leftConfigMenuItem == null && isOpenFirst)
                        {
                            leftConfigMenuItem = cMenuItem;
                        }
                    }
                    // Plain items are checked only when they are the preset item or the chosen
                    // first item.
                    singleToggle.IsChecked = (cMenuItem == leftConfigMenuItem);
                    LeftMenuPresenter.Children.Add(singleToggle);
                }
            }

            // Pages opened by key preset the menus (m_Open*), and then open their own target.
            if (isOpenFirst && firstMenuButton != null
                && m_ViewModel.m_OpenFirstMenuItem == null
                && m_ViewModel.m_OpenSecondMenuItem == null
                && m_ViewModel.m_OpenLeftMenuItem == null)
            {
                // The first item is opened only when the flag was set and none of the three preset
                // menu fields is in use.
                m_ViewModel.MenuClick(firstMenuButton.MenuLevel, firstMenuButton.CMenuItem, false);
            }
        }

        /// <summary>
        /// 点击菜单
        /// </summary>
        private void btMenu_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton toggle = (ToggleButton)sender;
            MenuButton menuButton = (MenuButton)toggle.Tag;

            // First- and second-level clicks set the flag so the next left-menu rebuild opens its
            // first page.
            if (menuButton.MenuLevel == 1)
            {
                Header.UnCheckSystemMenu();
                UnCheckFirstMenus();
                // A product menu opens its first page.
                GlobalValues.IsOpenTransFirstLeftMenuItem = true;
            }
            else if (menuButton.MenuLevel == 2)
            {
                foreach (ToggleButton tb in SecondMenuPresenter.Children)
                {
                    tb.IsChecked = false;
                }
                GlobalValues.IsOpenTransFirstLeftMenuItem = true;
            }
            else
            {
                // Level 3 and 4 clicks clear every left leaf, both plain buttons and those in each
                // expander's StackPanel.
                foreach (UIElement element in LeftMenuPresenter.Children)
                {
                    Expander expander = element as Expander;
                    if (expander != null)
                    {
                        foreach (ToggleButton tb in ((StackPanel)expander.Content).Children)
                        {
                            tb.IsChecked = false;
                        }
                    }
                    else
                    {
                        ((ToggleButton)element).IsChecked = false;
                    }
                }
            }

            // Clicking a ToggleButton toggles it, so an already checked button would turn off; it
            // is set checked again after its group is cleared.
            toggle.IsChecked = true;
            m_ViewModel.MenuClick(menuButton.MenuLevel, menuButton.CMenuItem, false);
        }

        /// <summary>
        /// 取消选择一级菜单
        /// </summary>
        public void UnCheckFirstMenus()
        {
            foreach (ToggleButton tb in FirstMenuPresenter.Children)
            {
                tb.IsChecked = false;
            }
        }

        #endregion

        #region 加载、锁屏

        /// <summary>
        /// 显示、隐藏加载遮罩
        /// </summary>
        public void ShowLoading(bool isShow)
        {
            // Collapsed takes the overlay out of layout rather than just hiding it.
            gridLoading.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
            // The hosted browser draws above any WPF element, so it is swapped for a snapshot
            // while the overlay shows.
            TransShell_WebBrowserControl webControl = MainContentPresenter.Content as TransShell_WebBrowserControl;
            if (webControl != null)
            {
                webControl.ShowOverlay(isShow);
            }
        }

        /// <summary>
        /// 锁定、解锁界面：锁定时隐藏窗口，解锁时恢复锁定前的显示状态（大窗口或小窗口）
        /// </summary>
        public void LockScreen(bool isLock)
        {
            if (isLock)
            {
                // A second lock is ignored; otherwise it would record Hidden as the earlier
                // visibility and unlocking would leave the window hidden.
                if (!m_IsLocked)
                {
                    m_IsLocked = true;
                    m_VisibilityBeforeLock = Visibility;
                    Visibility = Visibility.Hidden;
                }
            }
            else
            {
                // Unlocking an unlocked window does nothing, so its visibility is not overwritten
                // with a stale value.
                if (m_IsLocked)
                {
                    m_IsLocked = false;
                    Visibility = m_VisibilityBeforeLock;
                }
            }
        }

        #endregion
    }
}
