/*
 * Drives the trade shell's main window. It builds the area list from GlobalValues.AreaList,
 * refreshes the server time every second, holds four menu levels and turns menu clicks into pages
 * shown in MainContent. MenuClick fills the next menu level or calls GotoPage, which gets the view
 * from a product module service or from the shell's own service after closing the previous product
 * module. OpenPoductMenuPage and the quick-trade handler find a page by key with FindMenuItem and
 * replay the clicks from the first level down. Three static CommonViewModel events are subscribed
 * in the constructor; DisposeViewModel releases them, stops the timer and closes the page and the
 * small window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.TransShell.ViewModels.ViewModels
{
    /// <summary>
    /// 交易端主窗体展示的数据逻辑处理ViewModel
    /// </summary>
    public class TransShellViewModel : ViewModelBase
    {
        #region 构造函数

        /// <summary>
        /// 交易端模块服务
        /// </summary>
        private readonly IModuleService m_TransShellModuleService;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TransShellViewModel()
        {
            // Built by TransShellModuleService.ShowWindow, so the trade module is registered by then.
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // Areas are filled and the current area selected before the event handlers below are
            // attached.
            InitAreas();
            // The handlers attached next sit on static events, so the publisher keeps this view
            // model reachable until DisposeViewModel removes them.
            UpdateServerTime();
            //行情端切换地区成功
            CommonViewModel.AreaChangedEvent += new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);
            //行情端一键交易
            CommonViewModel.QuickTradeEvent += new CommonViewModel.QuickTradeHandle(CommonViewModel_QuickTradeEvent);
            //自动锁屏开关变化
            CommonViewModel.AutoLockScreenChangeEvent += new CommonViewModel.AutoLockScreenChangeHandle(CommonViewModel_AutoLockScreenChangeEvent);
        }

        #endregion

        #region 小窗口

        /// <summary>
        /// 一键交易的小窗口，由产品页面创建后通过模块服务设置
        /// </summary>
        public CTSSmallWindow m_SmallWindow = null;

        private bool m_IsSmallWindow = false;
        /// <summary>
        /// 交易端是否以小窗口方式显示
        /// </summary>
        public bool IsSmallWindow
        {
            get { return m_IsSmallWindow; }
            set
            {
                // m_SmallWindow must be assigned before this is set to true: the setter publishes
                // the window held at that moment, so a window stored afterwards does not reach
                // GlobalValues.TransSmallWindow until the next set.
                m_IsSmallWindow = value;
                // The quote window reads GlobalValues.TransSmallWindow to know that the small
                // window is open (lock/timeout consensus, trade page requests).
                GlobalValues.TransSmallWindow = value ? m_SmallWindow : null;
                base.OnPropertyChanged("IsSmallWindow");
            }
        }

        #endregion

        #region 地区

        private List<Area> m_Areas;
        /// <summary>
        /// 地区集合
        /// </summary>
        public List<Area> Areas
        {
            get { return m_Areas; }
            set
            {
                m_Areas = value;
                base.OnPropertyChanged("Areas");
            }
        }

        private Area m_SelectedArea;
        /// <summary>
        /// 当前地区；交易端不切换地区，界面始终显示行情端的当前地区
        /// </summary>
        public Area SelectedArea
        {
            get { return m_SelectedArea; }
            set
            {
                // Normally set only through SelectCurrentArea, which assigns an item from Areas,
                // so the selection is one of the listed instances.
                m_SelectedArea = value;
                base.OnPropertyChanged("SelectedArea");
            }
        }

        /// <summary>
        /// 初始化地区，格式为：id1-name1|id2-name2|……
        /// </summary>
        private void InitAreas()
        {
            // Example: "A1-North|A2-South||B3" yields two areas, skips the empty segment silently
            // and logs "B3"; a name that itself contains '-' splits into three parts and is logged
            // and dropped as well.
            List<Area> areas = new List<Area>();
            if (!string.IsNullOrEmpty(GlobalValues.AreaList))
            {
                foreach (string temp in GlobalValues.AreaList.Split('|'))
                {
                    if (!string.IsNullOrEmpty(temp))
                    {
                        string[] tempArea = temp.Split('-');
                        if (tempArea.Length == 2)
                        {
                            areas.Add(new Area(tempArea[0], tempArea[1]));
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[InitAreas]，返回的地区信息格式不正确。areainfo为：" + temp);
                        }
                    }
                }
            }
            // Areas is always replaced, with an empty list when AreaList is null or empty, so it
            // is never null after construction.
            Areas = areas;
            // Selects the entry whose code matches the quote side's current area.
            SelectCurrentArea(GlobalValues.CurrentArea);
        }

        /// <summary>
        /// 选中与指定地区代码相同的地区
        /// </summary>
        private void SelectCurrentArea(Area area)
        {
            // Matching uses AreaCode only and stops at the first hit; a null area, a null list or
            // a code not in the list leaves the previous selection unchanged.
            if (area != null && Areas != null)
            {
                foreach (Area temp in Areas)
                {
                    if (temp.AreaCode == area.AreaCode)
                    {
                        SelectedArea = temp;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 收到广播地区修改返回消息
        /// </summary>
        void CommonViewModel_AreaChangedEvent(Area area)
        {
            SelectCurrentArea(area);
        }

        #endregion

        #region 自动锁屏

        /// <summary>
        /// 系统是否需要自动锁屏；修改时广播给行情端，由行情端保存并控制锁屏
        /// </summary>
        public bool AutoScreenLock
        {
            // Nothing is stored in this view model; the value lives only in GlobalValues.
            get { return GlobalValues.AutoScreenLock; }
            set
            {
                // The setter stores nothing: it broadcasts to the quote side, and the new value
                // appears only after GlobalValues changes and the change event below raises
                // AutoScreenLock. Setting the value it already has does nothing.
                if (GlobalValues.AutoScreenLock != value)
                {
                    CommonViewModel.AutoLockScreenChangeBroadcast(value);
                }
            }
        }

        void CommonViewModel_AutoLockScreenChangeEvent(bool isLock)
        {
            // The isLock argument is ignored; the notification makes bindings re-read the getter,
            // which returns GlobalValues.AutoScreenLock.
            base.OnPropertyChanged("AutoScreenLock");
        }

        #endregion

        #region 系统时间

        private string m_ServerTime = string.Empty;
        /// <summary>
        /// 服务器时间，显示在窗口尾
        /// </summary>
        public string ServerTime
        {
            get { return m_ServerTime; }
            set
            {
                m_ServerTime = value;
                base.OnPropertyChanged("ServerTime");
            }
        }

        /// <summary>
        /// 服务器时间刷新定时器
        /// </summary>
        private DispatcherTimer m_ServerTimeTimer;

        /// <summary>
        /// 每秒刷新服务器时间；GlobalValues.ServerTime由行情端心跳同步
        /// </summary>
        private void UpdateServerTime()
        {
            // Created on the constructor's thread, so Tick runs on that thread's dispatcher;
            // ServerTime stays empty for the first second, until the first tick.
            m_ServerTimeTimer = new DispatcherTimer();
            m_ServerTimeTimer.Interval = new TimeSpan(0, 0, 1);
            m_ServerTimeTimer.Tick += new EventHandler((s, e) =>
            {
                // The tick only copies the shared value in 24-hour "yyyy-MM-dd HH:mm:ss" form and
                // never advances the time itself.
                ServerTime = GlobalValues.ServerTime.ToString("yyyy-MM-dd HH:mm:ss");
            });
            m_ServerTimeTimer.Start();
        }

        #endregion

        #region 菜单数据

        private List<ConfigMenuItem> m_SystemMenus;
        /// <summary>
        /// 系统级菜单项
        /// </summary>
        public List<ConfigMenuItem> SystemMenus
        {
            get { return m_SystemMenus; }
            set
            {
                m_SystemMenus = value;
                base.OnPropertyChanged("SystemMenus");
            }
        }

        private List<ConfigMenuItem> m_FirstMenus;
        /// <summary>
        /// 一级菜单项
        /// </summary>
        public List<ConfigMenuItem> FirstMenus
        {
            get { return m_FirstMenus; }
            set
            {
                m_FirstMenus = value;
                base.OnPropertyChanged("FirstMenus");
            }
        }

        private List<ConfigMenuItem> m_SecondMenus;
        /// <summary>
        /// 二级菜单项
        /// </summary>
        public List<ConfigMenuItem> SecondMenus
        {
            get { return m_SecondMenus; }
            set
            {
                m_SecondMenus = value;
                base.OnPropertyChanged("SecondMenus");
            }
        }

        private List<ConfigMenuItem> m_LeftMenus;
        /// <summary>
        /// 左侧菜单项
        /// </summary>
        public List<ConfigMenuItem> LeftMenus
        {
            get { return m_LeftMenus; }
            set
            {
                m_LeftMenus = value;
                base.OnPropertyChanged("LeftMenus");
            }
        }

        private bool m_ShowSecondMenu = false;
        /// <summary>
        /// 二级菜单是否可见
        /// </summary>
        public bool ShowSecondMenu
        {
            get { return m_ShowSecondMenu; }
            set
            {
                m_ShowSecondMenu = value;
                base.OnPropertyChanged("ShowSecondMenu");
            }
        }

        private bool m_ShowLeftMenu = false;
        /// <summary>
        /// 左侧菜单是否可见
        /// </summary>
        public bool ShowLeftMenu
        {
            get { return m_ShowLeftMenu; }
            set
            {
                m_ShowLeftMenu = value;
                base.OnPropertyChanged("ShowLeftMenu");
            }
        }

        #endregion

        #region 页面间跳转属性

        /// <summary>
        /// 传入的需要打开的一级页面
        /// </summary>
        public ConfigMenuItem m_OpenFirstMenuItem = null;

        /// <summary>
        /// 传入的需要打开的二级页面
        /// </summary>
        public ConfigMenuItem m_OpenSecondMenuItem = null;

        /// <summary>
        /// 传入的需要打开的左侧菜单页面
        /// </summary>
        public ConfigMenuItem m_OpenLeftMenuItem = null;

        private string m_OpenSystemMenuKey;
        /// <summary>
        /// 传入的需要打开的系统菜单，由窗口头处理
        /// </summary>
        public string OpenSystemMenuKey
        {
            get { return m_OpenSystemMenuKey; }
            set
            {
                m_OpenSystemMenuKey = value;
                base.OnPropertyChanged("OpenSystemMenuKey");
            }
        }

        #endregion

        #region 主窗体中主展示区域

        /// <summary>
        /// Replaced, not modified: every page change assigns a new control or null, and the
        /// navigation methods set null first to force a rebind.
        /// </summary>
        private UserControl m_MainContent;
        /// <summary>
        /// 主窗体中主展示区域
        /// </summary>
        public UserControl MainContent
        {
            get { return m_MainContent; }
            set
            {
                m_MainContent = value;
                base.OnPropertyChanged("MainContent");
            }
        }

        /// <summary>
        /// 主展示区域当前页面所属的产品模块服务
        /// </summary>
        private IModuleService m_CurrentModuleService = null;

        /// <summary>
        /// 主展示区域当前页面的菜单Key
        /// </summary>
        private string m_CurrentPageKey = null;

        #endregion

        #region 初始化菜单

        /// <summary>
        /// 是否正在初始化菜单项
        /// </summary>
        public bool m_IsInitingMenu = false;

        /// <summary>
        /// 当前使用的交易菜单（模拟界面使用模拟菜单）
        /// </summary>
        private ConfigMenu GetTransMenu(string type)
        {
            // In simulation mode the SL list is searched instead; a null list gives a null result.
            List<ConfigMenu> transMenus = GlobalValues.IsSimulationInterface ? GlobalValues.SLTransMenus : GlobalValues.TransMenus;
            if (transMenus != null)
            {
                foreach (ConfigMenu tempMenu in transMenus)
                {
                    // The first menu whose Type matches exactly, with case counting, is returned.
                    if (tempMenu.Type == type)
                    {
                        return tempMenu;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 初始化系统菜单和一级菜单
        /// </summary>
        public void InitMenus()
        {
            // Public and true only while this method runs, so code reacting to the SystemMenus and
            // FirstMenus notifications raised here can tell they come from initialisation.
            m_IsInitingMenu = true;

            ConfigMenu systemMenu = GetTransMenu("system");
            // A missing, hidden or item-less menu leaves the previous SystemMenus value in place
            // rather than clearing it; FirstMenus below follows the same rule.
            if (systemMenu != null && systemMenu.Visible && systemMenu.MenuItems != null)
            {
                SystemMenus = systemMenu.MenuItems;
            }

            ConfigMenu productMenu = GetTransMenu("product");
            if (productMenu != null && productMenu.Visible && productMenu.MenuItems != null)
            {
                FirstMenus = productMenu.MenuItems;
            }

            m_IsInitingMenu = false;
        }

        /// <summary>
        /// 初始化二级菜单
        /// </summary>
        public void InitSecondMenus(ConfigMenuItem firstMenu)
        {
            // A null or childless item hides the bar but keeps the old SecondMenus list.
            if (firstMenu != null && firstMenu.MenuItems != null && firstMenu.MenuItems.Count > 0)
            {
                ShowSecondMenu = true;
                // A copy is bound, so adding or removing entries in SecondMenus leaves
                // firstMenu.MenuItems unchanged.
                SecondMenus = new List<ConfigMenuItem>(firstMenu.MenuItems);
            }
            else
            {
                ShowSecondMenu = false;
            }
        }

        /// <summary>
        /// 初始化左侧菜单
        /// </summary>
        public void InitLeftMenus(ConfigMenuItem parentMenu)
        {
            if (parentMenu != null && parentMenu.MenuItems != null && parentMenu.MenuItems.Count > 0)
            {
                ShowLeftMenu = true;
                // Unlike the second level, the item's own list is bound directly, without a copy.
                LeftMenus = parentMenu.MenuItems;
            }
            else
            {
                ShowLeftMenu = false;
            }
        }

        #endregion

        #region 菜单单击事件响应处理

        /// <summary>
        /// 系统级菜单当前选中项
        /// </summary>
        private ConfigMenuItem m_CurrentSystemMenuItem = null;

        /// <summary>
        /// 一级菜单当前选中项
        /// </summary>
        public ConfigMenuItem m_CurrentFirstMenuItem = null;

        /// <summary>
        /// 二级菜单当前选中项
        /// </summary>
        public ConfigMenuItem m_CurrentSecondMenuItem = null;

        /// <summary>
        /// 左侧菜单当前选中项
        /// </summary>
        public ConfigMenuItem m_CurrentLeftMenuItem = null;

        /// <summary>
        /// 菜单处理方法：0 系统菜单，1 一级菜单，2 二级菜单，其它为左侧菜单
        /// </summary>
        /// <param name="menuLevel">菜单层级</param>
        /// <param name="menu">菜单项</param>
        /// <param name="isControlRepeat">是否忽略重复点击</param>
        public void MenuClick(int menuLevel, ConfigMenuItem menu, bool isControlRepeat)
        {
            // Every branch dereferences menu, so it must not be null; isControlRepeat compares by
            // reference, so an equal but distinct item counts as a new click.
            if (menuLevel == 0)
            {
                if (isControlRepeat && m_CurrentSystemMenuItem == menu)
                {
                    return;
                }
                // A system click keeps the first-level selection, while a first-level click clears
                // the system selection.
                m_CurrentSystemMenuItem = menu;
                // A system item with children shows them in the left menu instead of the second
                // level bar.
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    // A system item without children goes straight to its page and leaves
                    // ShowSecondMenu and ShowLeftMenu unchanged.
                    ShowSecondMenu = false;
                    InitLeftMenus(menu);
                }
                else
                {
                    GotoPage(menu);
                }
            }
            else if (menuLevel == 1)
            {
                if (isControlRepeat && m_CurrentFirstMenuItem == menu)
                {
                    return;
                }
                m_CurrentFirstMenuItem = menu;
                m_CurrentSystemMenuItem = null;
                // Raised again so the window checks the first level item chosen from code.
                if (m_OpenFirstMenuItem != null)
                {
                    base.OnPropertyChanged("FirstMenus");
                }
                // With children, only the second-level bar is filled and no page opens until a
                // deeper item is clicked.
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    InitSecondMenus(menu);
                }
                else
                {
                    ShowSecondMenu = false;
                    ShowLeftMenu = false;
                    GotoPage(menu);
                }
            }
            else if (menuLevel == 2)
            {
                if (isControlRepeat && m_CurrentSecondMenuItem == menu)
                {
                    return;
                }
                m_CurrentSecondMenuItem = menu;
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    InitLeftMenus(menu);
                }
                else
                {
                    ShowLeftMenu = false;
                    GotoPage(menu);
                }
            }
            else
            {
                // Levels 3 and above, and any negative level, end here; a left item opens its page
                // even if it has children of its own.
                if (isControlRepeat && m_CurrentLeftMenuItem == menu)
                {
                    return;
                }
                m_CurrentLeftMenuItem = menu;
                GotoPage(menu);
            }
        }

        #endregion

        #region 根据菜单Key打开对应的产品菜单

        /// <summary>
        /// 根据菜单Key打开对应的产品菜单；isLoadPage为false时只选中菜单，不加载页面
        /// </summary>
        public void OpenPoductMenuPage(string menuKey, bool isLoadPage)
        {
            // Without a product menu there is nothing to search, and no fallback page opens
            // either.
            ConfigMenu productMenu = GetTransMenu("product");
            if (productMenu == null || productMenu.MenuItems == null)
            {
                return;
            }

            List<object> target = null;
            if (!string.IsNullOrEmpty(menuKey))
            {
                // A fresh dictionary for each search, because FindMenuItem writes the ancestors
                // into it.
                target = FindMenuItem(productMenu, null, menuKey, 0, new Dictionary<int, ConfigMenuItem>());
            }

            if (target == null)
            {
                // No page named by the key (empty, or a quote-only key such as "my optional"):
                // when asked for, the first product menu opens and the window then opens its first
                // left item.
                if (GlobalValues.IsOpenTransFirstLeftMenuItem && isLoadPage)
                {
                    foreach (ConfigMenuItem item in productMenu.MenuItems)
                    {
                        if (item.Visible)
                        {
                            MenuClick(1, item, false);
                            break;
                        }
                    }
                }
                return;
            }

            // Example: a key found at product → A → B → C returns menuTree {1: A, 2: B}, level 3
            // and item C; the deepest branch below fills the second bar from A and the left menu
            // from B, then opens C.
            int menuLevel = (int)target[1];
            ConfigMenuItem targetItem = (ConfigMenuItem)target[2];
            Dictionary<int, ConfigMenuItem> menuTree = (Dictionary<int, ConfigMenuItem>)target[0];

            if (menuLevel == 1)
            {
                // Setting m_OpenFirstMenuItem makes MenuClick raise FirstMenus again, so the
                // window marks this item.
                m_OpenFirstMenuItem = targetItem;
                MenuClick(1, targetItem, false);
            }
            else if (menuLevel == 2)
            {
                m_OpenFirstMenuItem = menuTree[1];
                m_OpenSecondMenuItem = targetItem;
                // Set before the first-level click so the second-level item is already current
                // when the bar is filled from menuTree[1]; with isLoadPage false this is the only
                // second-level selection made.
                m_CurrentSecondMenuItem = targetItem;
                MenuClick(1, menuTree[1], false);
                if (isLoadPage)
                {
                    MenuClick(2, targetItem, false);
                }
            }
            else
            {
                // Level 3 and deeper: the first and second level ancestors fill the menus, then
                // the target is opened as a left menu item.
                m_OpenFirstMenuItem = menuTree[1];
                m_OpenSecondMenuItem = menuTree[2];
                // A target with children is opened with its first child checked.
                m_OpenLeftMenuItem = (targetItem.MenuItems != null && targetItem.MenuItems.Count > 0) ? targetItem.MenuItems[0] : targetItem;
                // With isControlRepeat false, these clicks run even when the same items are
                // already current, so both bars are refilled every time.
                MenuClick(1, menuTree[1], false);
                MenuClick(2, menuTree[2], false);
                if (isLoadPage)
                {
                    MenuClick(menuLevel, targetItem, false);
                }
                else
                {
                    // Without loading, the target is only recorded as current; a later click on it
                    // with isControlRepeat true is then skipped as a repeat.
                    m_CurrentLeftMenuItem = targetItem;
                }
            }

            //清空查找状态
            m_OpenFirstMenuItem = null;
            // The open markers exist only for the clicks above; once cleared, a later user click
            // on the first level no longer raises FirstMenus again.
            m_OpenSecondMenuItem = null;
            m_OpenLeftMenuItem = null;
        }

        #endregion

        #region 根据菜单Key打开对应的系统菜单

        /// <summary>
        /// 根据菜单Key打开对应的系统菜单，由窗口头响应OpenSystemMenuKey
        /// </summary>
        public void OpenSystemMenuPage(string menuKey)
        {
            // Only stores the key and raises the notification; opening the page is left to
            // whatever listens to OpenSystemMenuKey.
            OpenSystemMenuKey = menuKey;
        }

        #endregion

        #region 根据Key查询对应的菜单

        /// <summary>
        /// 根据Key查询对应的菜单
        /// 返回：
        ///     0：菜单树（层级 → 上级菜单）
        ///     1：菜单层级
        ///     2：菜单对象
        /// 未找到时返回null
        /// </summary>
        public List<object> FindMenuItem(ConfigMenu configMenu, ConfigMenuItem menu, string menuKey, int menuLevel, Dictionary<int, ConfigMenuItem> menuTree)
        {
            // Records the ancestor at each depth; entries are overwritten as the search walks on,
            // so on a match keys 1 up to its level minus 1 hold its ancestors.
            if (menuLevel > 0)
            {
                // Example of leftovers: after a walk through X → Y → Z finds nothing, searching A
                // → B → C overwrites keys 1 and 2 with A and B but keeps 3: Z; callers read only
                // keys below the match level.
                menuTree[menuLevel] = menu;
            }

            // At depth 0 the items come from configMenu and menu is null; deeper calls pass
            // configMenu as null and read menu.MenuItems.
            List<ConfigMenuItem> items = menuLevel == 0 ? configMenu.MenuItems : menu.MenuItems;
            // After the increment, menuLevel is the level of the items examined here: top-level
            // product items are level 1.
            menuLevel++;
            if (items != null)
            {
                foreach (ConfigMenuItem item in items)
                {
                    // Depth-first, with each parent checked before its children: the first
                    // matching Key in that order wins, so a duplicate key later in the tree is
                    // never reached.
                    if (item.Key == menuKey)
                    {
                        return new List<object>() { menuTree, menuLevel, item };
                    }
                    // An item with an empty but non-null list still recurses, writing menuTree and
                    // returning null.
                    if (item.MenuItems != null)
                    {
                        List<object> tempItem = FindMenuItem(null, item, menuKey, menuLevel, menuTree);
                        if (tempItem != null)
                        {
                            return tempItem;
                        }
                    }
                }
            }

            return null;
        }

        #endregion

        #region 页面跳转

        /// <summary>
        /// 页面跳转处理
        /// </summary>
        /// <param name="menu">点击的具体菜单项</param>
        private void GotoPage(ConfigMenuItem menu)
        {
            // Recorded before dispatch, even when the key turns out to have no page; the
            // quick-trade handler compares against it.
            m_CurrentPageKey = menu.Key;
            // ActionType is compared exactly: "local" maps a known key to a module and view,
            // "server" with a non-empty Action opens that address, and anything else clears the
            // page.
            if (menu.ActionType == "local")
            {
                switch (menu.Key)
                {
                    #region 产品类
                    // Several keys share one module, with ACCTOT serving six of them, and differ
                    // only in the view requested.
                    case "menuAcctOTBuySendTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctOT_BuySend);
                        break;
                    case "menuAcctOTSendBuyTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctOT_SendBuy);
                        break;
                    case "menuAcctAgriBuySendTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctAGRI_BuySend);
                        break;
                    case "menuAcctAgriSendBuyTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctAGRI_SendBuy);
                        break;
                    case "menuAcctBaseGoldBuySendTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctPRI_BuySend);
                        break;
                    case "menuAcctBaseGoldSendBuyTrade":
                        PageHandler_Product(ModuleName.ACCTOT, ViewNames.AcctPRI_SendBuy);
                        break;
                    case "menuMetalBuySendTrade":
                        PageHandler_Product(ModuleName.ACCTMETAL, ViewNames.AcctMetal_BuySend);
                        break;
                    case "menuMetalSendBuyTrade":
                        PageHandler_Product(ModuleName.ACCTMETAL, ViewNames.AcctMetal_SendBuy);
                        break;
                    case "menuActiveAccrual":
                        PageHandler_Product(ModuleName.MetalAccrual, ViewNames.MetalAccrual_Active);
                        break;
                    case "menuRealGoldTrade":
                        PageHandler_Product(ModuleName.REALGOLD, ViewNames.RealGold_Trade);
                        break;
                    case "menuAcctFXTrade":
                        PageHandler_Product(ModuleName.ACCTFX, ViewNames.AcctFX_Trade);
                        break;
                    case "menuAcctFXSendBuyTrade":
                        PageHandler_Product(ModuleName.ACCTFX, ViewNames.AcctFX_TradeDouble);
                        break;
                    case "menuForexTrade":
                        PageHandler_Product(ModuleName.FOREX, ViewNames.Forex_Trade);
                        break;
                    case "menuFXTwoTrade":
                        PageHandler_Product(ModuleName.ForeignTwo, ViewNames.ForeignTwo_Trade);
                        break;
                    case "menuFuturesGoldTrade":
                        PageHandler_Product(ModuleName.FUTURESGOLD, ViewNames.FuturesGold_Trade);
                        break;
                    #endregion
                    default:
                        WriteRuntimeLog("调用方法[GotoPage]，点击" + menu.Key + "，没有对应的本地页面");
                        // The previous product module is closed and the area emptied, so an
                        // unmapped key never leaves the old page on screen.
                        CloseModuleView();
                        MainContent = null;
                        break;
                }
            }
            else if (menu.ActionType == "server" && !string.IsNullOrEmpty(menu.Action))
            {
                // A server page is shown even when the key also appears in the local switch;
                // ActionType alone decides.
                PageHandler_ServerPage(menu.Action);
            }
            else
            {
                WriteRuntimeLog("调用方法[GotoPage]，点击" + menu.Key + "，Action地址为空或ActionType的类型异常");
                CloseModuleView();
                MainContent = null;
            }
        }

        /// <summary>
        /// 产品页面：由产品模块服务的ShowView生成
        /// </summary>
        private void PageHandler_Product(ModuleName module, ViewNames view)
        {
            // The previous page's module is closed first: ShowView replaces the module's view
            // model, so closing afterwards would dispose the new one.
            CloseModuleView();

            // Looked up when the page opens, as a product module may be registered after this
            // view model is built.
            IModuleService moduleService;
            // Looked up with TryGetValue, so a missing module is logged instead of throwing.
            if (!ModuleManager.ModuleDic.TryGetValue(module.ToString(), out moduleService))
            {
                WriteRuntimeLog("调用方法[PageHandler_Product]，模块" + module.ToString() + "未注册");
                // The previous module was already closed above, so a failed lookup leaves an empty
                // area with no module recorded.
                MainContent = null;
                return;
            }

            // Recorded only after a successful lookup, so the next navigation or DisposeViewModel
            // closes exactly this module.
            m_CurrentModuleService = moduleService;
            // Setting null first rebinds even when the module returns the shared web browser
            // control that is already shown.
            MainContent = null;
            MainContent = moduleService.ShowView(view);
        }

        /// <summary>
        /// 打开服务器页面
        /// </summary>
        public void PageHandler_ServerPage(string url)
        {
            // After this call m_CurrentModuleService is null, so the server page belongs to no
            // product module and the next navigation has nothing to close.
            CloseModuleView();
            // Setting null first makes the shared browser control reload even when it is
            // already shown.
            MainContent = null;
            // The shell's own module service builds the browser view for the given address.
            MainContent = m_TransShellModuleService.ShowWebBrowser(ViewNames.ServerPage, url);
        }

        /// <summary>
        /// 关闭当前页面所属的产品模块视图
        /// </summary>
        private void CloseModuleView()
        {
            if (m_CurrentModuleService != null)
            {
                // The field is cleared before CloseView runs, so a call that re-enters this method
                // during CloseView finds nothing left to close.
                IModuleService moduleService = m_CurrentModuleService;
                m_CurrentModuleService = null;
                moduleService.CloseView();
            }
        }

        #endregion

        #region 一键交易

        /// <summary>
        /// 行情端一键交易：打开菜单对应的产品页面，页面加载后转发给产品页面
        /// </summary>
        void CommonViewModel_QuickTradeEvent(string menuKey, string productId, bool isOpened, bool orientation, string priceShow)
        {
            // A different key, or an empty area, reopens the page through OpenPoductMenuPage; when
            // the page for the key is already shown it is reused and only the broadcast below is
            // sent.
            if (menuKey != m_CurrentPageKey || MainContent == null)
            {
                OpenPoductMenuPage(menuKey, true);
            }
            // The product page subscribes in its constructor and reads its view model on Loaded,
            // so the broadcast waits until a new page has been loaded.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                // Sent even when OpenPoductMenuPage found no page for menuKey.
                CommonViewModel.TransQuickTradeBroadcast(productId, isOpened, orientation, priceShow);
            }));
        }

        #endregion

        #region 释放资源

        /// <summary>
        /// 释放资源
        /// </summary>
        public void DisposeViewModel()
        {
            // A new delegate built from the same method on this instance equals the one added in
            // the constructor, so each removal detaches it; left attached, the static events would
            // keep calling this view model.
            CommonViewModel.AreaChangedEvent -= new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);
            CommonViewModel.QuickTradeEvent -= new CommonViewModel.QuickTradeHandle(CommonViewModel_QuickTradeEvent);
            CommonViewModel.AutoLockScreenChangeEvent -= new CommonViewModel.AutoLockScreenChangeHandle(CommonViewModel_AutoLockScreenChangeEvent);

            // Stopping the timer ends the ticks that write ServerTime; the field is cleared as
            // well.
            if (m_ServerTimeTimer != null)
            {
                m_ServerTimeTimer.Stop();
                m_ServerTimeTimer = null;
            }

            // The product module is closed before its view is released from MainContent.
            CloseModuleView();
            if (MainContent != null)
            {
                // Clearing the page's DataContext before dropping it removes the page's link to
                // its view model.
                MainContent.DataContext = null;
                MainContent = null;
            }

            // The small window belongs to the trade window: it goes with it.
            if (m_SmallWindow != null)
            {
                m_SmallWindow.Close();
                m_SmallWindow = null;
            }
            // Cleared even when no small window was held, so the quote side no longer sees one.
            GlobalValues.TransSmallWindow = null;
        }

        #endregion

        #region 记录运行日志

        private void WriteRuntimeLog(string msg)
        {
            // The class prefix marks this view model's entries in the shared runtime log.
            LogHelper.WriteRuntimeLog("[TransShellViewModel] " + msg);
        }

        #endregion
    }
}
