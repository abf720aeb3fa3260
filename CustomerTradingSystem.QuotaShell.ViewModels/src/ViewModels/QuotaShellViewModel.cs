/*
 * Drives the quote-side main window: menus, page switching, area selection, the server clock and
 * the login heartbeat. The constructor takes the quota shell, trade shell and login services from
 * ModuleManager.ModuleDic, starts a one-second clock timer and subscribes to four CommonViewModel
 * broadcasts. InitMenus fills the system and first-level menus from GlobalValues.QuotaMenus or
 * SLQuotaMenus. Clicks go through MenuClick, which either opens the next menu level or calls
 * GotoPage to show a view in MainContent, hand off to the trade shell, or load a server URL.
 * OpenPoductMenuPage finds an item by key with FindMenuItem and replays the clicks level by level.
 * DisposeViewModel stops both timers and removes the four handlers the constructor added.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using System;

using System.Text;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Interop;
using System.Collections.Generic;
using System.Windows.Threading;

using CustomerTradingSystem.Common.Views.Views;
using System.Timers;

namespace CustomerTradingSystem.QuotaShell.ViewModels.ViewModels
{
    /// <summary>
    /// 整个行情端的主窗体展示的数据逻辑处理ViewModel
    /// </summary>
    public class QuotaShellViewModel : ViewModelBase
    {
        #region 功能方法

        #region 构造函数

        /// <summary>
        /// 行情端模块服务
        /// </summary>
        private readonly IModuleService m_QuotaShellModuleService;

        /// <summary>
        /// 交易端模块服务
        /// </summary>
        private readonly IModuleService m_TransShellModuleService;

        /// <summary>
        /// 登入模块服务
        /// </summary>
        private readonly IModuleService m_LoginModuleService;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuotaShellViewModel()
        {
            // The three lookups use the dictionary indexer, so construction throws
            // KeyNotFoundException unless ModuleManager already holds entries for the quota shell,
            // trade shell and login module names. The services are kept in readonly fields and
            // used for the life of the view model.
            m_QuotaShellModuleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // The handlers added below are removed in DisposeViewModel with delegates built from
            // the same instance methods. Those removals match the ones added here, so the view
            // model stops receiving broadcasts after disposal.
            m_LoginModuleService = ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()];
            //初始化服务器时间，使用异步方式获取当前服务器时间
            UpdateServerTime();
            //注册登入成功事件
            CommonViewModel.LoginedEvent += new CommonViewModel.LoginedHandle(CommonViewModel_LoginedEvent);
            //注册退出事件
            CommonViewModel.LogoutEvent += new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            //注册地区修改返回事件
            CommonViewModel.AreaChangedEvent += new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);
            //广播控件切换地区请求事件
            CommonViewModel.AreaChangeRequestEvent += new CommonViewModel.AreaChangeRequestHandle(CommonViewModel_AreaChangeRequestEvent);
        }

        #endregion

        #region 收到广播地区修改返回消息

        /// <summary>
        /// 收到广播地区修改返回消息
        /// </summary>
        /// <param name="area"></param>
        void CommonViewModel_AreaChangedEvent(Area area)
        {
            // Handles the result broadcast that CommonViewModel_AreaChangeRequestEvent sends after
            // the server accepts a change. That handler sets GlobalValues.CurrentArea before
            // broadcasting, so the SelectedArea setter reached from here sees matching codes. It
            // therefore stores the area without sending a second request. A null area is ignored.
            if (area != null)
            {
                // The code comparison skips the setter when the combo already shows this area, so
                // no redundant PropertyChanged is raised.
                if (SelectedArea.AreaCode != area.AreaCode)
                {
                    SelectedArea = area;
                }
            }
        }

        #endregion

        #region 收到广播地区修改请求

        /// <summary>
        /// 收到广播地区修改请求
        /// </summary>
        /// <param name="area"></param>
        void CommonViewModel_AreaChangeRequestEvent(Area area)
        {
            // Handles the request broadcast that the SelectedArea setter sends when the user picks
            // an area other than GlobalValues.CurrentArea. The setter does not store the pick, so
            // nothing changes locally until this handler gets a reply from the server and commits
            // it.
            if (area != null)
            {
                // The check is against the committed global area, not the combo, so a request for
                // the area already in force does nothing.
                if (GlobalValues.CurrentArea.AreaCode != area.AreaCode)
                {
                    // The request returns its response directly, so the calling thread waits for
                    // it. A null response is taken as a timeout or network failure.
                    AreaChangeResponse areaChangeResponse = QuotaShellRequest.AreaChangeRequest(area.AreaCode);
                    if (areaChangeResponse == null)
                    {
                        // On failure the handler logs, shows the network error message and returns
                        // with CurrentArea unchanged. The combo keeps its previous selection
                        // because the setter never stored the rejected pick.
                        WriteRuntimeLog("修改[SelectedArea]异常。areaChangeResponse为null，超时或网络异常。");
                        CTSMessageBox.Show(TipMessages.NetError);
                        return;
                    }
                    else
                    {
                        // Only the TradeFlag value "0" commits the change; any other value leaves
                        // all area state as it was. The order below matters: CurrentArea is set
                        // first, then the native side is told through NativeMethods.AreaChanged,
                        // and only then is the result broadcast, which lets the AreaChangedEvent
                        // handler update the combo without looping.
                        if (areaChangeResponse.TradeFlag == "0")
                        {
                            GlobalValues.CurrentArea = area;
                            NativeMethods.AreaChanged(area.AreaCode);
                            CommonViewModel.AreaChangedBroadcast(area);
                        }
                    }
                }
            }
        }

        #endregion

        #region 广播控件退出成功

        /// <summary>
        /// 广播控件退出成功
        /// </summary>
        /// <param name="logoutType"></param>
        /// <param name="tipMessage"></param>
        void CommonViewModel_LogoutEvent(int logoutType, string tipMessage)
        {
            // On logout the heartbeat timer is stopped but kept, so InitHeartbeatTimer can restart
            // the same instance at the next login. The area selector is hidden until login shows
            // it again.
            StopHeartbeatTimer();
            ShowSelectArea = Visibility.Collapsed;
        }

        #endregion

        #region 收到广播登入登出成功

        /// <summary>
        /// 收到广播登入登出成功
        /// </summary>
        void CommonViewModel_LoginedEvent()
        {
            // The handler acts only when GlobalValues.IsLogined equals LoginType.Logined. Any
            // other state leaves the timer and area selector untouched.
            if (GlobalValues.IsLogined == LoginType.Logined)
            {
                // The area selector is made visible before InitAreas runs. InitAreas collapses it
                // again when GlobalValues.AreaList is empty or yields no valid entries.
                InitHeartbeatTimer();
                ShowSelectArea = Visibility.Visible;
                InitAreas();
            }
        }

        #endregion

        #endregion

        #region 数据属性

        #region 系统登入成功标记

        /// <summary>
        /// 系统登入成功标记
        /// </summary>
        private bool m_IsLogined = false;
        /// <summary>
        /// 系统登入成功标记
        /// </summary>
        public bool IsLogined
        {
            get { return m_IsLogined; }
            set
            {
                // Like the other setters in this class, this one raises PropertyChanged on every
                // assignment, even when the new value equals the old one.
                m_IsLogined = value;
                base.OnPropertyChanged("IsLogined");
            }
        }

        #endregion

        #region 显示访问量

        /// <summary>
        /// The text is built once, when the view model is created, from the value of
        /// GlobalValues.AllClickNum at that moment. Later changes to the global are not reflected
        /// unless the setter is called.
        /// </summary>
        private string m_allClickNum = "访问量：" + GlobalValues.AllClickNum;

        public string AllClickNum {
            get
            {
                // The global is checked on every read, so the property returns an empty string
                // whenever GlobalValues.AllClickNum is null or empty at read time. Otherwise it
                // returns the stored text.
                if (string.IsNullOrEmpty(GlobalValues.AllClickNum)) {
                    return string.Empty;
                }
                return m_allClickNum;
            }
            set 
            {
                m_allClickNum = value;
                base.OnPropertyChanged("AllClickNum");            
            }
        
        }

        #endregion 

        #region 系统时间

        /// <summary>
        /// 服务器时间
        /// </summary>
        private string m_ServerTime = string.Empty;

        /// <summary>
        /// 服务器时间
        /// </summary>
        public string ServerTime
        {
            // Written once a second by the DispatcherTimer started in UpdateServerTime. It holds
            // the formatted text, not a DateTime.
            get { return m_ServerTime; }
            set
            {
                m_ServerTime = value;
                base.OnPropertyChanged("ServerTime");
            }
        }

        #endregion

        #region 选中元素显示状态属性

        #region 二级菜单图片显示状态

        /// <summary>
        /// 菜单是否可见
        /// </summary>
        private bool m_ShowSystemMenu = true;
        /// <summary>
        /// 菜单是否可见
        /// </summary>
        public bool ShowSystemMenu
        {
            // Starts visible; InitSystemMenus turns it off when the config has no usable system
            // menu.
            get { return m_ShowSystemMenu; }
            set
            {
                m_ShowSystemMenu = value;
                base.OnPropertyChanged("ShowSystemMenu");
            }
        }

        /// <summary>
        /// 菜单是否可见
        /// </summary>
        private bool m_ShowFirstMenu = true;
        /// <summary>
        /// 菜单是否可见
        /// </summary>
        public bool ShowFirstMenu
        {
            // Starts visible; InitFirstMenus hides it, together with the second and left levels,
            // when the product menu is missing, hidden or empty.
            get { return m_ShowFirstMenu; }
            set
            {
                m_ShowFirstMenu = value;
                base.OnPropertyChanged("ShowFirstMenu");
            }
        }

        /// <summary>
        /// 菜单是否可见
        /// </summary>
        private bool m_ShowSecondMenu = false;
        /// <summary>
        /// 菜单是否可见
        /// </summary>
        public bool ShowSecondMenu
        {
            // Starts hidden; InitSecondMenus shows it only when a clicked first-level item has at
            // least one child.
            get { return m_ShowSecondMenu; }
            set
            {
                m_ShowSecondMenu = value;
                base.OnPropertyChanged("ShowSecondMenu");
            }
        }

        /// <summary>
        /// 菜单是否可见
        /// </summary>
        private bool m_ShowLeftMenu = false;
        /// <summary>
        /// 菜单是否可见
        /// </summary>
        public bool ShowLeftMenu
        {
            // Starts hidden; InitLeftMenus shows it only for a system or second-level item that
            // has at least one child.
            get { return m_ShowLeftMenu; }
            set
            {
                m_ShowLeftMenu = value;
                base.OnPropertyChanged("ShowLeftMenu");
            }
        }

        #endregion

        #region 设置系统级菜单项

        private List<ConfigMenuItem> m_SystemMenus;

        public List<ConfigMenuItem> SystemMenus
        {
            // Assigned the config entry's own MenuItems list. SecondMenus, by contrast, receives a
            // copied list.
            get { return m_SystemMenus; }
            set
            {
                m_SystemMenus = value;
                base.OnPropertyChanged("SystemMenus");
            }
        }

        #endregion

        #region 设置一级菜单项

        private List<ConfigMenuItem> m_FirstMenus;

        public List<ConfigMenuItem> FirstMenus
        {
            get { return m_FirstMenus; }
            set
            {
                m_FirstMenus = value;
                base.OnPropertyChanged("FirstMenus");
            }
        } 

        #endregion

        #region 设置二级菜单项

        private List<ConfigMenuItem> m_SecondMenus;

        public List<ConfigMenuItem> SecondMenus
        {
            // InitSecondMenus always assigns a new List built from the clicked item's children, so
            // each first-level click gives this property a fresh reference.
            get { return m_SecondMenus; }
            set
            {
                m_SecondMenus = value;
                base.OnPropertyChanged("SecondMenus");
            }
        } 

        #endregion

        #region 设置左菜单项

        /// <summary>
        /// 菜单数据源
        /// </summary>
        private List<ConfigMenuItem> m_LeftMenus;

        /// <summary>
        /// 菜单数据源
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

        #endregion

        #endregion

        #region 页面展示

        #region 主窗体中主展示区域

        /// <summary>
        /// Holds the view shown in the main area. Many GotoPage branches and the page handlers
        /// assign it; DisposeViewModel clears it.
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
                // Any non-null assignment first calls ShowUpdateContent(false). That call runs
                // before the field is replaced, so it makes the previous MainContent visible again
                // and clears UpdateContent. Assigning null skips it and leaves an update prompt in
                // place.
                if (value != null)
                {
                    ShowUpdateContent(false);
                }
                m_MainContent = value;
                base.OnPropertyChanged("MainContent");
            }
        }

        #endregion

        #region 主窗体中的更新区域

        private UserControl m_UpdateContent;
        /// <summary>
        /// 主窗体中的更新区域
        /// </summary>
        public UserControl UpdateContent
        {
            get { return m_UpdateContent; }
            set
            {
                // Set only through ShowUpdateContent: to a new UpdateTipControl when an update is
                // needed, and to null otherwise.
                m_UpdateContent = value;
                base.OnPropertyChanged("UpdateContent");
            }
        }

        #endregion

        #endregion

        #region 锁屏状态数据处理

        /// <summary>
        /// 系统是否需要自动锁屏
        /// </summary>
        private bool m_AutoScreenLock = false;

        /// <summary>
        /// 系统是否需要自动锁屏
        /// </summary>
        public bool AutoScreenLock
        {
            get
            {
                return m_AutoScreenLock;
            }
            set
            {
                // The global is written before the local field, so other code reading
                // GlobalValues.AutoScreenLock sees the new value by the time the change
                // notification fires.
                GlobalValues.AutoScreenLock = value;
                m_AutoScreenLock = value;

                base.OnPropertyChanged("AutoScreenLock");
            }
        }

        /// <summary>
        /// 系统当前是否屏幕锁定
        /// </summary>
        private bool m_IsScreenLocked = false;
        /// <summary>
        /// 系统当前是否屏幕锁定
        /// </summary>
        public bool IsScreenLocked
        {
            get { return m_IsScreenLocked; }
            set
            {
                // A plain notified flag; this class never writes it itself.
                m_IsScreenLocked = value;
                base.OnPropertyChanged("IsScreenLocked");
            }
        }

        #endregion

        #region 需要展示的弹出框

        /// <summary>
        /// 因为在同一时间只允许弹出一个对话框，因此需要传输一个状态

        /// 用户是否超时，如果超时，则展示此提示框
        /// </summary>
        private bool m_IsOverTime = false;
        /// <summary>
        /// 用户是否超时，如果超时，则展示此提示框
        /// </summary>
        public bool IsOverTime
        {
            get { return m_IsOverTime; }
            set
            {
                // This and the neighbouring dialog flags are plain notified properties; this class
                // only exposes them and never sets them.
                m_IsOverTime = value;
                base.OnPropertyChanged("IsOverTime");
            }
        }

        /// <summary>
        /// 用户登出时，是否是正常的请求
        /// 确定弹出提示框的时候
        /// 注意：此项只有在登出的时候有效
        /// </summary>
        private bool m_IsLogoutNormal = false;
        /// <summary>
        /// 用户登出时，是否是正常的请求
        /// 确定弹出提示框的时候
        /// 注意：此项只有在登出的时候有效
        /// </summary>
        public bool IsLogoutNormal
        {
            get { return m_IsLogoutNormal; }
            set
            {
                m_IsLogoutNormal = value;
                base.OnPropertyChanged("IsLogoutNormal");
            }
        }

        /// <summary>
        /// 初始化更新程序并退出：是为true，否则为false
        /// 在退出战之前弹出的对化框
        /// </summary>
        private bool m_IsExitWithUpdate = false;
        /// <summary>
        /// 初始化更新程序并退出：是为true，否则为false
        /// 在退出战之前弹出的对化框
        /// </summary>
        public bool IsExitWithUpdate
        {
            get { return m_IsExitWithUpdate; }
            set
            {
                m_IsExitWithUpdate = value;
                base.OnPropertyChanged("IsExitWithUpdate");
            }
        }

        #region 行情客户端启动存在问题
        //行情客户端启动存在问题

        private bool m_IsStartSuccess = true;
        /// <summary>
        /// Starts true; this class never changes it.
        /// </summary>
        public bool IsStartSuccess
        {
            get
            {
                return m_IsStartSuccess;
            }

            set
            {

                m_IsStartSuccess = value;
                base.OnPropertyChanged("IsStartSuccess");
            }
        }

        #endregion
        #endregion

        #region 交易端是否已经启动

        public bool IsTransShellWindowShow
        {
            get
            {
                // Returns true whenever the trade shell module has a main window object, whether
                // or not that window is visible. PageHandler_Trade checks getWindowVisiblity
                // separately to tell the two cases apart.
                Window win = m_TransShellModuleService.GetMainWindow();
                if (win != null)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion    

        #region 页面间跳转属性

        #region 传入的需要打开的一级页面

        /// <summary>
        /// 传入的需要打开的一级页面
        /// </summary>
        public ConfigMenuItem m_OpenFirstMenuItem = null;

        #endregion

        #region 传入的需要打开的二级页面

        /// <summary>
        /// 传入的需要打开的二级页面
        /// </summary>
        public ConfigMenuItem m_OpenSecondMenuItem = null;

        #endregion

        #region 传入的需要打开的三级页面

        /// <summary>
        /// 传入的需要打开的三级页面
        /// </summary>
        public ConfigMenuItem m_OpenLeftMenuItem = null;

        #endregion

        /// <summary>
        /// 传入的需要打开配置菜单
        /// </summary>
        private string m_OpenSystemMenuKey;

        /// <summary>
        /// 传入的需要打开配置菜单
        /// </summary>
        public string OpenSystemMenuKey
        {
            // OpenSystemMenuPage only stores the key here and raises the notification. Nothing in
            // this class acts on the key beyond that.
            get { return m_OpenSystemMenuKey; }
            set
            {
                m_OpenSystemMenuKey = value;
                base.OnPropertyChanged("OpenSystemMenuKey");
            }
        }

        #endregion

        #region 选择地区集合

        /// <summary>
        /// Replaced with a new list by InitAreas after each login that yields at least one valid
        /// area.
        /// </summary>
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
        /// <summary>
        /// 当前地区
        /// </summary>
        private Area m_SelectedArea;
        /// <summary>
        /// 当前地区
        /// </summary>
        public Area SelectedArea
        {
            // The setter has three paths. Example: the combo shows A and CurrentArea is A; the
            // user picks B. The codes differ, so a request broadcast is sent and the field keeps
            // A. Once the server accepts, CurrentArea becomes B and the result handler assigns B
            // again; the codes now match and differ from A, so B is stored.
            get { return m_SelectedArea; }
            set
            {
                // When either the current selection or the new value is null, such as on the first
                // assignment from InitAreas, the value is stored directly. No server request is
                // sent and CurrentArea is not touched.
                if (m_SelectedArea != null && value != null)
                {
                    // A pick that differs from the committed global area is only broadcast as a
                    // request. The field is not changed and no PropertyChanged is raised here.
                    if (GlobalValues.CurrentArea.AreaCode != value.AreaCode)
                    {
                        CommonViewModel.AreaChangeRequestBroadcast(value);
                    }
                    else
                    {
                        // The pick already matches the committed area, so it is stored locally.
                        // This is the path taken when the accepted result comes back through
                        // CommonViewModel_AreaChangedEvent.
                        if (m_SelectedArea.AreaCode != value.AreaCode)
                        {
                            m_SelectedArea = value;
                            GlobalValues.CurrentArea = value;
                            base.OnPropertyChanged("SelectedArea");                     
                        }                        
                    }
                }
                else
                {
                    m_SelectedArea = value;
                    base.OnPropertyChanged("SelectedArea");
                }
            }
        }

        #endregion

        #region 选择地区是否可见

        /// <summary>
        /// Starts collapsed. Login shows the selector, and logout or an empty area list collapses
        /// it.
        /// </summary>
        private Visibility m_ShowSelectArea = Visibility.Collapsed;
        /// <summary>
        /// 选择地区是否可见
        /// </summary>
        public Visibility ShowSelectArea
        {
            get { return m_ShowSelectArea; }
            set
            {
                m_ShowSelectArea = value;
                base.OnPropertyChanged("ShowSelectArea");
            }
        }

        #endregion

        #endregion

        #region 公共数据处理方法

        /// <summary>
        /// 初始化所有菜单
        /// </summary>
        public void InitMenus()
        {
            // The public m_IsInitingMenu field is true only while the two init calls below run. If
            // either call throws, it is not reset.
            m_IsInitingMenu = true;
            #region 初始系统菜单

            // System menus are filled before the first-level menus. Second-level and left menus
            // are filled later, when items are clicked.
            InitSystemMenus();

            #endregion

            #region 初始化一级菜单

            InitFirstMenus();

            #endregion

            m_IsInitingMenu = false;
        }

        #region 初始化菜单数据

        #region 初始化系统级菜单

        /// <summary>
        /// 初始化系统级菜单
        /// </summary>
        private void InitSystemMenus()
        {
            List<ConfigMenu> quotaMenus;
            // The simulation interface uses GlobalValues.SLQuotaMenus, and the normal interface
            // uses GlobalValues.QuotaMenus. InitFirstMenus and OpenPoductMenuPage make the same
            // choice.
            if (GlobalValues.IsSimulationInterface)
            {
                quotaMenus = GlobalValues.SLQuotaMenus;
            }
            else
            {
                quotaMenus = GlobalValues.QuotaMenus;
            }
            ConfigMenu configMenu = null;
            // The first entry whose Type is "system" is used, and any later entries of that type
            // are ignored.
            foreach (ConfigMenu tempMenu in quotaMenus)
            {
                if (tempMenu.Type == "system")
                {
                    configMenu = tempMenu;
                    break;
                }
            }

            // The system menu is shown only when such an entry exists, is Visible and has at least
            // one item. In every other case ShowSystemMenu is set to false.
            if (configMenu != null)
            {
                if (!configMenu.Visible)
                {
                    ShowSystemMenu = false;
                    return;
                }
                else
                {
                    List<ConfigMenuItem> items = configMenu.MenuItems;
                    if (items.Count > 0)
                    {
                        ShowSystemMenu = true;
                        // Hiding the menu does not clear SystemMenus, so a list from an earlier
                        // call stays in the property.
                        SystemMenus = items;
                    }
                    else
                    {
                        ShowSystemMenu = false;
                    }
                }
            }
            else
            {
                ShowSystemMenu = false;
            }
        }

        #endregion

        #region 初始化一级菜单

        /// <summary>
        /// 初始化一级菜单
        /// </summary>
        private void InitFirstMenus()
        {
            List<ConfigMenu> quotaMenus;
            if (GlobalValues.IsSimulationInterface)
            {
                quotaMenus = GlobalValues.SLQuotaMenus;
            }
            else
            {
                quotaMenus = GlobalValues.QuotaMenus;
            }
            ConfigMenu configMenu = null;
            foreach (ConfigMenu tempMenu in quotaMenus)
            {
                // The first entry with Type "product" is used. OpenPoductMenuPage searches the
                // same entry by key.
                if (tempMenu.Type == "product")
                {
                    configMenu = tempMenu;
                    break;
                }
            }

            if (configMenu != null)
            {
                // Second-level and left menus are reached only through the product menu, so hiding
                // it hides all three rows.
                if (!configMenu.Visible)
                {
                    ShowFirstMenu = false;
                    ShowSecondMenu = false;
                    ShowLeftMenu = false;
                    return;
                }
                else
                {
                    List<ConfigMenuItem> items = configMenu.MenuItems;
                    if (items.Count > 0)
                    {
                        ShowFirstMenu = true;
                        // FirstMenus holds the config list itself. The second and left rows are
                        // not reset here and keep whatever an earlier click showed.
                        FirstMenus = items;
                    }
                    else
                    {
                        ShowFirstMenu = false;
                        ShowSecondMenu = false;
                        ShowLeftMenu = false;
                    }
                }
            }
            else
            {
                ShowFirstMenu = false;
                ShowSecondMenu = false;
                ShowLeftMenu = false;
            }
        }

        #endregion

        #region 初始化二级菜单

        /// <summary>
        /// 初始化二级菜单
        /// </summary>
        public void InitSecondMenus(ConfigMenuItem firstMenu)
        {
            // The second row is shown only for a non-null item with a non-empty child list. In
            // every other case only ShowSecondMenu is turned off; LeftMenus and its visibility
            // stay as they were.
            if (firstMenu != null)
            {
                if (firstMenu.MenuItems != null)
                {
                    List<ConfigMenuItem> items = firstMenu.MenuItems;
                    if (items.Count > 0)
                    {
                        ShowSecondMenu = true;
                        SecondMenus = new List<ConfigMenuItem>(items);

                    }
                    else
                    {
                        ShowSecondMenu = false;
                    }
                }
                else
                {
                    ShowSecondMenu = false;
                }
            }
            else
            {
                ShowSecondMenu = false;
            }
        }

        #endregion

        #region 初始化左侧菜单

        /// <summary>
        /// 初始化左二级菜单
        /// </summary>
        public void InitLeftMenus(ConfigMenuItem secondMenu)
        {
            // Called for system items that have children and for second-level items that have
            // children, so both kinds of item share the left panel. A null item or an item without
            // children only hides the left menu.
            if (secondMenu != null)
            {
                if (secondMenu.MenuItems != null)
                {
                    List<ConfigMenuItem> items = secondMenu.MenuItems;
                    if (items.Count > 0)
                    {
                        ShowLeftMenu = true;
                        LeftMenus = items;
                    }
                    else
                    {
                        ShowLeftMenu = false;
                    }
                }
                else
                {
                    ShowLeftMenu = false;
                }
            }
            else
            {
                ShowLeftMenu = false;
            }
        }

        #endregion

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
        /// 是否正在初始化菜单项
        /// </summary>
        public bool m_IsInitingMenu = false;

        /// <summary>
        /// 菜单处理方法，应对菜单单击操作
        /// </summary>
        /// <param name="menuLevel">菜单层级</param>
        /// <param name="menu">菜单项</param>
        /// <param name="isControlRepeat">是否忽略重复点击</param>
        public void MenuClick(int menuLevel, ConfigMenuItem menu, bool isControlRepeat)
        {
            #region 系统级菜单

            // Dispatch is by level: 0 is system, 1 is first, 2 is second, and every other value,
            // including the 3 and 4 passed from OpenPoductMenuPage, goes to the last branch. With
            // isControlRepeat true, a click on the same item instance as the current one returns
            // early. Example: clicking a first-level item twice does nothing the second time.
            if (menuLevel == 0)
            {
                if (isControlRepeat)
                {
                    if (m_CurrentSystemMenuItem == menu)
                    {
                        return;
                    }
                }
                m_CurrentSystemMenuItem = menu;
                // A system item with children hides the second row and shows its children in the
                // left menu. A system item without children opens its page directly.
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    ShowSecondMenu = false;
                    InitLeftMenus(menu);
                }
                else
                {   
                    GotoPage(menu);
                }
            }
            #endregion

            #region 一级菜单

            else if (menuLevel == 1)
            {
                //模拟产品
                if (menu.Key.Equals("menuGoldProduct"))
                {
                    // This reset runs before the repeat check, so even an ignored repeat click on
                    // this item clears GlobalValues.IsSimulationGame.
                    GlobalValues.IsSimulationGame = false;
                }

                if (isControlRepeat)
                {
                    if (m_CurrentFirstMenuItem == menu)
                    {
                        return;
                    }
                }
                // Choosing a first-level item clears the system selection. The current
                // second-level and left items are left as they were.
                m_CurrentFirstMenuItem = menu;
                m_CurrentSystemMenuItem = null;
                // m_OpenFirstMenuItem is set only while OpenPoductMenuPage replays clicks. Raising
                // FirstMenus here makes bindings re-read the list, even though the list reference
                // has not changed.
                if (m_OpenFirstMenuItem != null)
                {
                    base.OnPropertyChanged("FirstMenus");
                }
                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    InitSecondMenus(menu);
                }
                else
                {
                    GotoPage(menu);
                }
            }
            #endregion

            #region 二级菜单

            else if (menuLevel == 2)
            {
                if (isControlRepeat)
                {
                    if (m_CurrentSecondMenuItem == menu)
                    {
                        return;
                    }
                }
                // The second-level current item is recorded before its children or its page are
                // opened. Product, my-optional and information pages read
                // m_CurrentSecondMenuItem.Key, so it must be set first.
                m_CurrentSecondMenuItem = menu;

                if (menu.MenuItems != null && menu.MenuItems.Count > 0)
                {
                    InitLeftMenus(menu);
                }
                else
                {
                    GotoPage(menu);
                }
            }
            #endregion

            #region 三级菜单

            else
            {
                // Level 3 and deeper items always open a page, even when they have children of
                // their own.
                if (isControlRepeat)
                {
                    if (m_CurrentLeftMenuItem == menu)
                    {
                        return;
                    }
                }
                m_CurrentLeftMenuItem = menu;

                GotoPage(menu);
            }
            #endregion
        }

        #region 根据菜单Key打开对应的产品菜单

        /// <summary>
        /// 根据菜单Key打开对应的产品菜单
        /// </summary>
        public void OpenPoductMenuPage(string menuKey, bool isLoadPage)
        {
            // On the simulation interface without a login, the two simulation game keys open the
            // login window with show type 5 and skip navigation.
            if (GlobalValues.IsSimulationInterface && GlobalValues.IsLogined != LoginType.Logined)
            {
                if (menuKey.Equals(DefaultValues.simulationGameAllKey) || menuKey.Equals(DefaultValues.simulationGamePersonalKey))
                {
                    ShowLogin(true, 5, menuKey, string.Empty, true, string.Empty);
                    return;
                }
            }

            // The top-level menu list is copied into a new List before it is searched. The nested
            // MenuItems lists are still the config's own.
            List<ConfigMenu> quotaMenus = new List<ConfigMenu>((GlobalValues.IsSimulationInterface ? GlobalValues.SLQuotaMenus : GlobalValues.QuotaMenus));
            ConfigMenu Product = null;
            bool isSelect = false;
            foreach (ConfigMenu tempMenu in quotaMenus)
            {
                if (tempMenu.Type == "product")
                {
                    Product = tempMenu;
                    break;
                }
            }

            if (Product != null && Product.MenuItems != null)
            {
                // FindMenuItem returns {menuTree, level, item}, and level counts down from the
                // product's direct children, which are level 1. Example: for product → A → B → C
                // with C's key, the result is level 3 with tree {1: A, 2: B}. A null result makes
                // the method do nothing.
                List<Object> target = FindMenuItem(Product, null, menuKey, 0, new Dictionary<int, ConfigMenuItem>());
                int menuLevel = 0;
                // target[1] is a boxed int, so the ToString and TryParse round trip gives back the
                // level.
                if (target != null && int.TryParse(target[1].ToString(), out menuLevel))
                {
                    // A first-level hit is clicked with repeat control off. m_OpenFirstMenuItem is
                    // set only for the duration of that click, which makes MenuClick re-announce
                    // FirstMenus.
                    if (menuLevel == 1)
                    {
                        m_OpenFirstMenuItem = (ConfigMenuItem)target[2];

                        MenuClick(menuLevel, (ConfigMenuItem)target[2], false);
                        isSelect = true;
                        //清空查找状态
                        m_OpenFirstMenuItem = null;
                        m_OpenSecondMenuItem = null;
                        m_OpenLeftMenuItem = null;
                    }
                    else
                    {
                        if (target[0] != null)
                        {
                            Dictionary<int, ConfigMenuItem> menuTree = (Dictionary<int, ConfigMenuItem>)target[0];
                            // For a second-level hit, menuTree[1] is the parent first-level item.
                            // The target is recorded as the current second item before the parent
                            // click, so a page opened by that click through GotoPage already sees
                            // it.
                            if (menuLevel == 2)
                            {
                                if (menuTree.Count >= 1)
                                {
                                    m_OpenFirstMenuItem = menuTree[1];
                                    m_OpenSecondMenuItem = (ConfigMenuItem)target[2];
                                    m_CurrentSecondMenuItem = (ConfigMenuItem)target[2];

                                    MenuClick(1, menuTree[1], false);
                                    // With isLoadPage false, the target is selected but not
                                    // opened. Any update prompt is cleared, and then shown again
                                    // if the target needs a newer version.
                                    if (isLoadPage)
                                    {
                                        MenuClick(menuLevel, (ConfigMenuItem)target[2], false);
                                    }
                                    else
                                    {
                                        ShowUpdateContent(false);
                                        if (!string.IsNullOrEmpty(m_OpenSecondMenuItem.NeedVersion) && CommonHelper.IsNeedUpdate(m_OpenSecondMenuItem.NeedVersion))
                                        {
                                            PageHandler_NeedUpdate();
                                        }
                                    }
                                    isSelect = true;
                                    //清空查找状态
                                    m_OpenFirstMenuItem = null;
                                    m_OpenSecondMenuItem = null;
                                    m_OpenLeftMenuItem = null;
                                }
                            }
                            else if (menuLevel == 3)
                            {
                                // A third-level hit needs both ancestors in the tree. The parents
                                // are clicked top-down so that the second row and then the left
                                // menu are populated before the target itself is handled.
                                if (menuTree.Count >= 2)
                                {
                                    ConfigMenuItem leftMenuItem = (ConfigMenuItem)target[2];
                                    if (leftMenuItem != null)
                                    {
                                        if (leftMenuItem.MenuItems != null && leftMenuItem.MenuItems.Count > 0)
                                        {
                                            // When the target has children, the first child is
                                            // marked as the left item to open. An item with an
                                            // empty child list uses the target itself.
                                            m_OpenLeftMenuItem = leftMenuItem.MenuItems[0];
                                        }
                                        else
                                        {
                                            m_OpenLeftMenuItem = (ConfigMenuItem)target[2];
                                        }
                                        m_OpenFirstMenuItem = menuTree[1];
                                        m_OpenSecondMenuItem = menuTree[2];

                                        MenuClick(1, menuTree[1], false);
                                        MenuClick(2, menuTree[2], false);

                                        if (isLoadPage)
                                        {
                                            // This click takes MenuClick's last branch, so it
                                            // calls GotoPage on the target even when the target
                                            // has children.
                                            MenuClick(menuLevel, (ConfigMenuItem)target[2], false);
                                        }
                                        else
                                        {
                                            m_CurrentLeftMenuItem = (ConfigMenuItem)target[2];
                                            ShowUpdateContent(false);
                                            if (!string.IsNullOrEmpty(m_CurrentLeftMenuItem.NeedVersion) && CommonHelper.IsNeedUpdate(m_CurrentLeftMenuItem.NeedVersion))
                                            {
                                                PageHandler_NeedUpdate();
                                            }
                                        }
                                        isSelect = true;
                                        //清空查找状态
                                        m_OpenFirstMenuItem = null;
                                        m_OpenSecondMenuItem = null;
                                        m_OpenLeftMenuItem = null;
                                    }
                                }
                            }
                            else if (menuLevel == 4)
                            {
                                // A fourth-level hit clicks only the two top ancestors. The left
                                // menu therefore shows menuTree[2]'s children, which contain the
                                // target's parent, while the target itself is opened or
                                // version-checked.
                                if (menuTree.Count >= 3)
                                {
                                    m_OpenFirstMenuItem = menuTree[1];
                                    m_OpenSecondMenuItem = menuTree[2];
                                    m_OpenLeftMenuItem = (ConfigMenuItem)target[2];

                                    MenuClick(1, menuTree[1], false);
                                    MenuClick(2, menuTree[2], false);

                                    if (isLoadPage)
                                    {
                                        MenuClick(menuLevel, (ConfigMenuItem)target[2], false);
                                    }
                                    else
                                    {
                                        m_CurrentLeftMenuItem = (ConfigMenuItem)target[2];
                                        ShowUpdateContent(false);
                                        if (!string.IsNullOrEmpty(m_CurrentLeftMenuItem.NeedVersion) && CommonHelper.IsNeedUpdate(m_CurrentLeftMenuItem.NeedVersion))
                                        {
                                            PageHandler_NeedUpdate();
                                        }
                                    }
                                    isSelect = true;
                                    //清空查找状态
                                    m_OpenFirstMenuItem = null;
                                    m_OpenSecondMenuItem = null;
                                    m_OpenLeftMenuItem = null;
                                }
                            }


                        }
                    }
                }
            }

        }

        #endregion

        #region 根据菜单Key打开对应的配置菜单

        /// <summary>
        ///  根据菜单Key打开对应的配置菜单
        /// </summary>
        public void OpenSystemMenuPage(string menuKey)
        {
            // Only stores the key in OpenSystemMenuKey, which raises its change notification. No
            // page is opened by this class.
            OpenSystemMenuKey = menuKey;
        }

        #endregion

        #region 根据Key查询对应的菜单

        /// <summary>
        /// 根据Key查询对应的菜单
        /// 传入的参数：
        ///     0：菜单树
        ///     1：菜单层级，此层级是从下往上数  
        ///     2：菜单对象
        /// </summary>
        private List<Object> FindMenuItem(ConfigMenu Product, ConfigMenuItem menu, string menuKey, int menuLevel, Dictionary<int, ConfigMenuItem> menuTree)
        {

            // Each non-top call records its node under its level before searching the node's
            // children. The dictionary is shared and never pruned, so entries at or below the
            // returned level can be left over from branches searched earlier. Callers read only
            // the levels above the hit.
            if (menuLevel > 0)
            {
                if (!menuTree.ContainsKey(menuLevel))
                {
                    menuTree.Add(menuLevel, menu);
                }
                else
                {
                    menuTree[menuLevel] = menu;
                }
            }

            // The top call searches Product.MenuItems, and deeper calls search menu.MenuItems.
            // Each item's key is compared before its children are searched, so the first match in
            // depth-first order wins. Example: a matching grandchild of the first item wins over a
            // matching second item.
            if (menuLevel == 0)
            {
                menuLevel++;
                foreach (ConfigMenuItem item in Product.MenuItems)
                {
                    if (item.Key == menuKey)
                    {
                        return new List<Object>() { menuTree, menuLevel, item };
                    }
                    else
                    {
                        if (item.MenuItems != null)
                        {
                            List<Object> tempItem = FindMenuItem(null, item, menuKey, menuLevel, menuTree);
                            if (tempItem != null)
                            {
                                return tempItem;
                            }
                        }
                    }
                }
            }
            else
            {
                menuLevel++;
                if (menu.MenuItems != null)
                {
                    foreach (ConfigMenuItem item in menu.MenuItems)
                    {
                        if (item.Key == menuKey)
                        {
                            return new List<Object>() { menuTree, menuLevel, item };
                        }
                        else
                        {
                            if (item.MenuItems != null)
                            {
                                List<Object> tempItem = FindMenuItem(null, item, menuKey, menuLevel, menuTree);
                                if (tempItem != null)
                                {
                                    return tempItem;
                                }
                            }
                        }
                    }
                }
            }

            // Returned when no item in the searched subtree matches. A nested null lets the
            // caller's loop go on to the next sibling.
            return null;
        }

        #endregion

        #region 页面跳转

        #region 页面跳转处理

        /// <summary>
        /// 页面跳转处理
        /// </summary>
        /// <param name="menu">点击的具体菜单项</param>
        private void GotoPage(ConfigMenuItem menu)
        {
            // The version gate comes first. An item whose NeedVersion requires an update shows the
            // update prompt, which hides MainContent, and returns before any page or trade window
            // is opened.
            if (!string.IsNullOrEmpty(menu.NeedVersion) && CommonHelper.IsNeedUpdate(menu.NeedVersion))
            {
                PageHandler_NeedUpdate();
                return;
            }

            // ActionType selects between a local handler chosen by key, a server page loaded from
            // a URL, and a fallback that clears the main area.
            if (menu.ActionType == "local")
            {
                #region 当点击模拟首张订单进入交易端后，直接跳转到首张订单页面
                // On the simulation interface, the trade item under the simulation game
                // first-level menu goes straight to the trade shell. It returns before the browser
                // reset and the news switch below.
                if (GlobalValues.IsSimulationInterface && menu.Key == "menuTrade")
                {
                    if (m_CurrentFirstMenuItem != null && m_CurrentFirstMenuItem.Key.Equals(DefaultValues.simulationGameMenuKey))
                    {
                        PageHandler_Trade(string.Empty);
                        return;
                    }
                }
                #endregion
                // The server page browser is reset to an empty URL before any local page is shown.
                // The returned control is not used here.
                m_QuotaShellModuleService.ShowWebBrowser(ViewNames.ServerPage, string.Empty);

                switch (menu.Key)
                {
                    case "menuTrade":
                        // Without a current second-level item, the trade shell opens with an empty
                        // key, which makes PageHandler_Trade set IsOpenTransFirstLeftMenuItem.
                        if (m_CurrentSecondMenuItem != null)
                        {
                            UI_GraphParam graphParam = new UI_GraphParam();
                            // The native graph parameters give the commodity currently shown, and
                            // its market decides which trade page to open.
                            NativeMethods.GetGraphParam(ref graphParam);

                            UI_CommodityIdent ident = graphParam.commodity;
                            // For my-optional, the two gold markets map to fixed trade keys. Any
                            // other market is converted from its data block id to a frame menu id
                            // written into a 50-character buffer.
                            if (m_CurrentSecondMenuItem.Key == "menuMyOptional")
                            {
                                if (ident.wMarket == DefaultValues.RealGoldMarket)
                                {
                                    PageHandler_Trade("menuRealGoldTrade");
                                }
                                else if (ident.wMarket == DefaultValues.FutureGoldMarket)
                                {
                                    PageHandler_Trade("menuFuturesGoldTrade");
                                }
                                else
                                {
                                    int dataBlockId = NativeMethods.GetCommodityBlockId(ref ident);
                                    StringBuilder strMenuId = new StringBuilder(50);
                                    NativeMethods.DataBlockId2FrameMenuId(dataBlockId, strMenuId);
                                    PageHandler_Trade(strMenuId.ToString());
                                }
                            }
                            else
                            {
                                // Second-level keys containing "menuInfo" open the trade shell
                                // with an empty key. Other keys use the gold market mapping and
                                // fall back to the second-level key itself.
                                if (!m_CurrentSecondMenuItem.Key.Contains("menuInfo"))
                                {
                                    if (ident.wMarket == DefaultValues.RealGoldMarket)
                                    {
                                        PageHandler_Trade("menuRealGoldTrade");
                                    }
                                    else if (ident.wMarket == DefaultValues.FutureGoldMarket)
                                    {
                                        PageHandler_Trade("menuFuturesGoldTrade");
                                    }
                                    else
                                    {
                                        PageHandler_Trade(m_CurrentSecondMenuItem.Key);
                                    }
                                }
                                else
                                {
                                    PageHandler_Trade(string.Empty);
                                }
                            }
                        }
                        else
                        {
                            PageHandler_Trade(string.Empty);
                        }
                        break;
                    case "menuAccountManagement":
                        PageHandler_AccountManagement(menu.Key);
                        break;
                    case "menuCommonTools":
                        PageHandler_CommonTools();
                        break;
                    #region 产品类
                    // Every product key below shows the Win32 host keyed by
                    // m_CurrentSecondMenuItem.Key, not by the clicked item's key.
                    case "menuAcctOTBuySendTrade":
                        //menuAcctOTBuySendTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctOTSendBuyTrade":
                        //menuAcctOTSendBuyTrade    
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctAgriBuySendTrade":
                        //menuAcctAgriBuySendTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctAgriSendBuyTrade":
                        //menuAcctAgriSendBuyTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctBaseGoldBuySendTrade":
                        //menuAcctBaseGoldBuySendTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctBaseGoldSendBuyTrade":
                        //menuAcctBaseGoldSendBuyTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuMetalBuySendTrade":
                        //menuMetalBuySendTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuMetalSendBuyTrade":
                        //menuMetalSendBuyTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuActiveAccrual":
                        //menuActiveAccrual                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuRealGoldTrade":
                        //menuRealGoldTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctFXTrade":
                        //menuAcctFXTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuAcctFXSendBuyTrade":
                        //menuAcctFXSendBuyTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuForexTrade":
                        //menuForexTrade                 
                        PageHandler_TradeProduct();
                        break;
                    case "menuFXTwoTrade":
                        //menuFXTwoTrade                 
                        PageHandler_TradeProduct();
                        break;
                    #endregion
                    #region 我的自选
                    case "menuMyOptional1":
                    case "menuMyOptional2":
                        PageHandler_MyOptional();
                        break;
                    #endregion
                    #region 资讯
                    // All information keys pass the literal text "url" to the handler. The clicked
                    // key is then saved so GetLastInfoMenuKey can return it later.
                    case "menuInfoGold":
                    case "menuInfoExchange":
                    case "menuInfoFutures":
                    case "menuInfoBonds":
                    case "menuInfoMoney":
                    case "menuInfoFund":
                    case "menuInfoStock":
                    case "menuInfoSafety":
                    case "menuInfoOBDEVANMarket":
                        PageHandler_Information("url");
                        SaveLastInfoMenuKey(menu.Key);
                        break;
                    #endregion
                    // Unknown local keys clear the main area. Because the value is null, the
                    // MainContent setter leaves any update prompt in place.
                    default: MainContent = null; break;
                }
                // Runs for every local key that reaches the switch. The broadcast URL comes from
                // GlobalValues.QuotaNewsPageUrl and does not depend on the key.
                SwitchRoolNews(menu.Key);
            }
            else if (menu.ActionType == "server")
            {
                if (!string.IsNullOrEmpty(menu.Action))
                {
                    string redirectUrl = string.Empty;
                    // A redirect entry is used only once: it is removed on use, so the next click
                    // on the same item loads menu.Action. On a miss, TryGetValue sets redirectUrl
                    // to null, which the IsNullOrEmpty check below covers.
                    if (GlobalValues.SimMenuActionRedirect.TryGetValue(menu.Key, out redirectUrl))
                    {
                        #region 模拟金账户的登录转发

                        GlobalValues.SimMenuActionRedirect.Remove(menu.Key);
                        #endregion
                    }
                    else
                    {
                        // Without a redirect and without a login, the all-games simulation item is
                        // sent to a product page through the quota shell service instead of
                        // loading its Action URL.
                        if (GlobalValues.IsLogined != LoginType.Logined)
                        {
                            if (menu.Key.Equals(DefaultValues.simulationGameAllKey))
                            {
                                // The service is looked up by the same module name used for
                                // m_QuotaShellModuleService. The true argument asks for the page
                                // to load, not just for the menu to be selected.
                                ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()].OpenPoductMenuPage("menuMetalBuySendTrade", true);
                                return;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(redirectUrl))
                    {
                        redirectUrl = menu.Action;
                    }

                    // The URL is either the one-time redirect or the item's own Action.
                    PageHandler_ServerPage(redirectUrl);
                }
                else
                {
                    // A server item without an Action resets the browser, logs the key and clears
                    // the main area.
                    m_QuotaShellModuleService.ShowWebBrowser(ViewNames.ServerPage, string.Empty);
                    WriteRuntimeLog("调用方法[GotoPage]，点击" + menu.Key + "，Action地址为空");
                    MainContent = null;
                }
            }
            else
            {
                // Any ActionType other than "local" or "server" is handled the same way as a
                // missing Action, with its own log text.
                m_QuotaShellModuleService.ShowWebBrowser(ViewNames.ServerPage, string.Empty);
                WriteRuntimeLog("调用方法[GotoPage]，点击" + menu.Key + "，ActionType的类型异常");
                MainContent = null;
            }
        }

        #endregion

        #region 记录保存上一次打开的资讯页签

        /// <summary>
        /// 获取上一次打开的资讯页签
        /// </summary>
        /// <returns></returns>
        public string GetLastInfoMenuKey()
        {
            // Reads the key that SaveLastInfoMenuKey stores under UserDataUtility.LastInfoMenuKey.
            return UserDataUtility.GetUserDataConfig(UserDataUtility.LastInfoMenuKey);
        }

        /// <summary>
        /// 记录保存上一次打开的资讯页签
        /// </summary>
        /// <param name="menukey"></param>
        public void SaveLastInfoMenuKey(string menukey)
        {
            UserDataUtility.SaveUserDataConfig(UserDataUtility.LastInfoMenuKey, menukey);
        }

        #endregion

        #region 初始化细节

        /// <summary>
        /// 初始化WIN32空间类对象
        /// </summary>
        public void InitWin32Control()
        {
            // Shows the Win32 host with empty key and URL arguments. The MainContent setter clears
            // any update prompt because the view is non-null.
            MainContent = m_QuotaShellModuleService.ShowView(ViewNames.QuotaWin32Host, string.Empty, string.Empty);
        }

        #region 需要升级

        /// <summary>
        /// 需要升级
        /// </summary>
        private void PageHandler_NeedUpdate()
        {
            // Shows the update tip in place of the main view. GotoPage and OpenPoductMenuPage call
            // it when an item's NeedVersion requires an update.
            ShowUpdateContent(true);
        }

        /// <summary>
        /// 主窗体 是否展示版本更新信息 
        /// </summary>
        /// <param name="isShow">是否展示</param>
        private void ShowUpdateContent(bool isShow)
        {
            // Showing creates a new UpdateTipControl each time, and hiding sets UpdateContent to
            // null. Either way MainContent is kept; only its visibility changes.
            if (isShow)
            {
                if (MainContent != null)
                {
                    // Hidden keeps the control's layout space while it is invisible, unlike
                    // Collapsed. Hiding and showing the prompt therefore does not resize the main
                    // area.
                    MainContent.Visibility = Visibility.Hidden;
                }
                UpdateContent = new UpdateTipControl(true);
            }
            else
            {
                if (MainContent != null)
                {
                    MainContent.Visibility = Visibility.Visible;
                }
                UpdateContent = null;
            }
        }

        #endregion

        #region 交易页面

        /// <summary>
        /// 交易页面
        /// menuKey菜单权限Key
        /// </summary>
        public void PageHandler_Trade(string menuKey)
        {
            #region 强制转交易端去打开指定页面
            // The flag is set before the login check, so it stays set even when the call stops at
            // the login window.
            if (string.IsNullOrEmpty(menuKey) || menuKey.Equals("menuMyOptional1") || menuKey.Equals("menuMyOptional2"))
            {
                GlobalValues.IsOpenTransFirstLeftMenuItem = true;
            }
            // Without a login, the login window opens with show type 2 and the menu key, and
            // navigation stops.
            if (GlobalValues.IsLogined != LoginType.Logined)
            {
                ShowLogin(true, 2, menuKey, string.Empty, true, string.Empty);
                return;
            }

            // If the trade window exists and is visible, it is brought to the front. If it exists
            // but is hidden while a small window is open, the small window is closed by broadcast
            // and the main window is shown. If no window exists, one is created, and a failure
            // shows a message. In every case the trade shell is then asked to open the menu key.
            Window win = m_TransShellModuleService.GetMainWindow();
            if (win != null)
            {
                #region 交易端主界面已经显示
                if (m_TransShellModuleService.getWindowVisiblity() == Visibility.Visible)
                {
                    // The window's HWND comes from WindowInteropHelper and is passed to
                    // CommonHelper.HandleRunningInstance.
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                }
                #endregion
                #region 交易端小窗口已经启动
                else
                {
                    if (GlobalValues.TransSmallWindow != null)
                    {
                        CommonViewModel.TransCloseSmallWindowBroadcast();
                        m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                    }
                }
                #endregion
            }
            else
            {
                if (!m_TransShellModuleService.ShowWindow(false))
                {
                    CTSMessageBox.Show("打开交易端页面出错");
                }
            }
            #endregion

            m_TransShellModuleService.OpenPoductMenuPage(menuKey, true);
        }

        /// <summary>
        /// Quick trade opens the login window with show type 4 when no one is logged in, passing
        /// the product, direction and price along.
        /// </summary>
        public void PageHandler_QuickTrade(string menuKey, string productId, bool orientation, string priceShow)
        {
            if (GlobalValues.IsLogined != LoginType.Logined)
            {
                ShowLogin(true, 4, menuKey, productId, orientation, priceShow);
                return;
            }
            // GlobalValues.isQuickTransDone gates the call: it is cleared on entry, so further
            // quick trades are ignored until it is set back to true.
            if (GlobalValues.isQuickTransDone)
            {
                GlobalValues.isQuickTransDone = false;
                bool isTransShellOpen = true;
                Window win = m_TransShellModuleService.GetMainWindow();
                // When the trade window does not exist yet, it is created and then collapsed, and
                // the broadcast is told the shell was not open.
                if (win == null)
                {
                    isTransShellOpen = false;
                    if (!m_TransShellModuleService.ShowWindow(false))
                    {
                        CTSMessageBox.Show("打开交易端页面出错");
                    }
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
                }
                else
                {
                    #region 交易端主界面已经显示
                    if (m_TransShellModuleService.getWindowVisiblity() == Visibility.Visible)
                    {
                        CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                    }
                    #endregion
                    #region 交易端小窗口已经启动
                    else
                    {
                        // When the main trade window exists but is hidden, the small window, if
                        // any, shows its overlay instead of the main window being raised.
                        CTSSmallWindow smallWindow = (CTSSmallWindow)m_TransShellModuleService.GetSmallWindow();
                        if (smallWindow != null)
                        {
                            smallWindow.ShowOverlay(true);
                        }
                    }
                    #endregion
                }
                // The broadcast carries whether the trade shell was already open, in addition to
                // the trade details.
                CommonViewModel.QuickTradeBroadcast(menuKey, productId, isTransShellOpen, orientation, priceShow);
            }


        }


        #endregion

        #region 账户管理、资料修改、下单、查询、自动归档、历史订单

        /// <summary>
        /// 账户管理、资料修改、下单、查询、自动归档、历史订单
        /// </summary>
        private void PageHandler_AccountManagement(string menuKey)
        {
            // Uses login show type 3. Unlike PageHandler_Trade, a hidden main window is always
            // shown, without checking GlobalValues.TransSmallWindow. The menu key goes to
            // OpenSystemMenuPage rather than OpenPoductMenuPage.
            if (GlobalValues.IsLogined != LoginType.Logined)
            {
                ShowLogin(true, 3, menuKey, string.Empty, true, string.Empty);
                return;
            }

            Window win = m_TransShellModuleService.GetMainWindow();
            if (win != null)
            {
                #region 交易端主界面已经显示
                if (m_TransShellModuleService.getWindowVisiblity() == Visibility.Visible)
                {
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                }
                #endregion
                #region 交易端小窗口已经启动
                else
                {
                    CommonViewModel.TransCloseSmallWindowBroadcast();
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(win).Handle);
                }
                #endregion
            }
            else
            {
                if (!m_TransShellModuleService.ShowWindow(false))
                {
                    CTSMessageBox.Show("打开交易端页面出错");
                }
            }
            #endregion

            m_TransShellModuleService.OpenSystemMenuPage(menuKey);
        }

        #endregion
        
        #region 常用工具

        /// <summary>
        /// 常用工具
        /// </summary>
        public CTSEjectWindow toolsWindow;

        /// <summary>
        /// 常用工具
        /// </summary>
        private UserControl commonTools;

        /// <summary>
        /// 常用工具
        /// </summary>
        public void PageHandler_CommonTools()
        {
            // commonTools is non-null only while the tools dialog is open, so a second call does
            // nothing until the close handler clears it.
            if (commonTools == null)
            {
                toolsWindow = new CTSEjectWindow();
                toolsWindow.Owner = m_QuotaShellModuleService.GetMainWindow();
                toolsWindow.ShowInTaskbar = false;
                toolsWindow.Topmost = true;
                toolsWindow.CloseEvent += new CTSEjectWindow.CloseHandler(toolsWindow_CloseEvent);
                commonTools = m_QuotaShellModuleService.ShowView(ViewNames.CommonTools);
                toolsWindow.Title = "常用工具";
                toolsWindow.Width = commonTools.Width;
                toolsWindow.Height = commonTools.Height;
                toolsWindow.ContentPresenter.Content = commonTools;
                // ShowDialog is modal and does not return until the tools window closes. The
                // window is owned by the quote main window and kept topmost.
                toolsWindow.ShowDialog();
            }
        }

        void toolsWindow_CloseEvent()
        {

            // Clearing commonTools lets the next call build a new window and view. toolsWindow
            // itself keeps pointing at the closed window.
            if (toolsWindow != null)
            {
                toolsWindow.DataContext = null;
                commonTools = null;
            }
        }

        #endregion
        

        #region 产品类

        /// <summary>
        /// 产品类
        /// </summary>
        private void PageHandler_TradeProduct()
        {
            // The page is chosen by the current second-level key, so it depends on which
            // second-level item MenuClick recorded.
            MainContent = m_QuotaShellModuleService.ShowView(ViewNames.QuotaWin32Host, m_CurrentSecondMenuItem.Key, "");
        }

        #endregion

        #region 行情资讯

        /// <summary>
        /// 行情资讯
        /// </summary>
        public void PageHandler_Information(string url)
        {
            // Uses the current second-level key together with the given URL text.
            MainContent = m_QuotaShellModuleService.ShowView(ViewNames.QuotaWin32Host, m_CurrentSecondMenuItem.Key, url);
        }

        #endregion

        #region 首页公告

        /// <summary>
        /// 首页公告
        /// </summary>
        public void PageHandler_Home(string url)
        {
            // Uses the fixed key "Home" and then triggers the news broadcast.
            MainContent = m_QuotaShellModuleService.ShowView(ViewNames.QuotaWin32Host, "Home", url);
            SwitchRoolNews("Home");
        }

        #endregion

        #region 我的自选

        /// <summary>
        /// 我的自选
        /// </summary>
        private void PageHandler_MyOptional()
        {
            MainContent = m_QuotaShellModuleService.ShowView(ViewNames.QuotaWin32Host, m_CurrentSecondMenuItem.Key, "");
        }

        #endregion

        #region 打开其它连接页面

        /// <summary>
        /// 打开其它连接页面
        /// </summary>
        public void PageHandler_ServerPage(string url)
        {
            // Assigning null first raises a notification with no content before the new browser is
            // set. The non-null assignment then clears UpdateContent through the setter; there is
            // no previous view left to make visible.
            MainContent = null;
            MainContent = m_QuotaShellModuleService.ShowWebBrowser(ViewNames.ServerPage, url);
        }

        #endregion

        #region  显示资讯信息

        /// <summary>
        /// 根据主菜单的key展示资讯信息
        /// </summary>
        /// <param name="menuKey"></param>
        private void SwitchRoolNews(string menuKey)
        {
            // Broadcasts only when the configured news URL is non-empty; otherwise nothing
            // happens.
            string newsUrl = GlobalValues.QuotaNewsPageUrl;
            if (!string.IsNullOrEmpty(newsUrl))
            {
                CommonViewModel.SwitchRoolNewsBroadcast(newsUrl);
            }
        }

        #endregion

        #endregion

        #endregion

        #region 选择地区

        /// <summary>
        /// 初始化地区
        /// </summary>
        private void InitAreas()
        {
            // GlobalValues.AreaList is split on '|' into entries and each entry on '-' into two
            // fields. Example: "A1-North|B2-South||C3" gives two areas; the empty entry is
            // skipped, and "C3" is logged and skipped. An entry with more than one '-' is also
            // logged and skipped.
            List<Area> areas = new List<Area>();
            if (!string.IsNullOrEmpty(GlobalValues.AreaList))
            {
                string[] allArea = GlobalValues.AreaList.Split('|');
                foreach (string temp in allArea)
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

                if (areas.Count > 0)
                {
                    Areas = new List<Area>(areas);
                    // The first parsed area becomes the global current area only when none is set
                    // yet. Otherwise the existing global area object is selected.
                    if (GlobalValues.CurrentArea == null)
                    {
                        GlobalValues.CurrentArea = Areas[0];
                        // CurrentArea is set before SelectedArea, so if a selection already exists
                        // the setter sees matching codes and stores the area without sending a
                        // request.
                        SelectedArea = Areas[0];
                    }
                    else
                    {
                        SelectedArea = GlobalValues.CurrentArea;
                    }
                }
                else
                {
                    ShowSelectArea = Visibility.Collapsed;
                }
            }
            else
            {
                ShowSelectArea = Visibility.Collapsed;
            }
        }

        #endregion

        #region 自动获取服务器时间

        /// <summary>
        /// 服务器时间刷新定时器
        /// </summary>
        DispatcherTimer m_ServerTimeTimer;

        /// <summary>
        /// 更新服务器时间
        /// </summary>
        private void UpdateServerTime()
        {
            // The DispatcherTimer ticks on the dispatcher of the creating thread, once a second
            // from construction until DisposeViewModel stops it. Each tick formats
            // GlobalValues.ServerTime into ServerTime.
            m_ServerTimeTimer = new DispatcherTimer();
            m_ServerTimeTimer.Interval = new TimeSpan(0, 0, 1);
            m_ServerTimeTimer.Tick += new EventHandler((e, m) =>
            {
                ServerTime = GlobalValues.ServerTime.ToString("yyyy-MM-dd HH:mm:ss");
            });
            m_ServerTimeTimer.Start();
        }

        #endregion


        #endregion

        #region 方法、公共代码段

        #region 关闭窗口

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseWindow()
        {
            // Delegates closing to the quota shell module service; this view model keeps no window
            // state of its own.
            m_QuotaShellModuleService.CloseWindow();
        }

        #endregion

        #region 清理引用，释放资源

        /// <summary>
        /// 清理引用，释放资源
        /// </summary>
        public void CleanReference()
        {
            // Delegates cleanup to the quota shell module service. The timers and event handlers
            // are released only by DisposeViewModel.
            m_QuotaShellModuleService.CleanReference();
        }

        #endregion

        #region 登入窗体控制

        /// <summary>
        /// 显示登入界面
        /// </summary>
        /// <param name="showType">展示类型</param>
        /// 1：启动之后弹出；参数：无
        /// 2：点击交易弹出；参数：TradeMenuKey为点击的菜单
        /// 3：账户管理弹出；参数：TradeMenuKey为点击的菜单
        /// 4：快速交易弹出；参数：TradeMenuKey为点击的菜单，
        /// productId表示产品Key，orientation表示交易方向为true，否则为false
        /// 5：模拟产品未登录；参数：TradeMenuKey为点击的菜单
        public void ShowLogin(bool isShowDialog, int showType, string tradeMenuKey, string productId, bool orientation, string priceShow)
        {
            // The loading window is shown without blocking and is also stored in
            // GlobalValues.LoginLoadingWindow. That lets other code close it while the login
            // window is up.
            CTSLoadingWindow loadWindow = new CTSLoadingWindow();
            loadWindow.Owner = m_QuotaShellModuleService.GetMainWindow();
            GlobalValues.LoginLoadingWindow = loadWindow;
            loadWindow.Show();

            m_LoginModuleService.ShowLoginWindow(isShowDialog, showType, tradeMenuKey, productId, orientation, priceShow);

            // Other code may already have closed and cleared the shared loading window, so it is
            // closed here only if it is still set.
            if (GlobalValues.LoginLoadingWindow != null)
            {
                GlobalValues.LoginLoadingWindow.Close();
                GlobalValues.LoginLoadingWindow = null;
            }
        }

        #endregion

        #region 记录运行日志及错误信息信息

        /// <summary>
        /// 记录运行日志及错误信息信息
        /// </summary>
        /// <param name="msg"></param>
        private void WriteRuntimeLog(string msg)
        {
            // Adds a class prefix so entries from this view model can be told apart in the runtime
            // log.
            LogHelper.WriteRuntimeLog("[QuotaShellViewModel] " + msg);
        }

        #endregion

        #region 更新轻权服务心跳时间

        /// <summary>
        /// 更新轻权服务心跳时间定时器
        /// </summary>
        private Timer m_HeartbeatTimer;

        /// <summary>
        /// APP调用心跳方法的次数
        /// </summary>
        private int m_HeartbeatSendTime = 0;

        /// <summary>
        /// 调用心跳方法重试3次，如果3次都未成功，则进行提示
        /// </summary>
        private bool m_IsHeartbeatOverTimeMessageShow = false;

        /// <summary>
        /// The timer and its Elapsed handler are created once and reused across logins, and each
        /// call restarts the timer. The interval is HeartbeatTime seconds converted to
        /// milliseconds; for example, 30 gives 30000. A System.Timers.Timer throws
        /// ArgumentException if the interval is zero or less.
        /// </summary>
        private void InitHeartbeatTimer()
        {
            if (m_HeartbeatTimer == null)
            {
                m_HeartbeatTimer = new Timer();
                m_HeartbeatTimer.Elapsed += new ElapsedEventHandler(m_HeartbeatTimer_Elapsed);
            }
            m_HeartbeatTimer.Interval = GlobalValues.HeartbeatTime * 1000;
            m_HeartbeatTimer.Start();
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, not the UI thread. A null response counts as a
        /// failure and switches to the resend interval, for example 5 seconds giving 5000 ms. A "0"
        /// response resets the failure state and syncs the server time. Any other TradeFlag is
        /// logged, and "3" also stops the timer.
        /// </summary>
        private void m_HeartbeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            HeartbeatResponse heartbeatResponse = CommonRequest.HeartbeatRequest();
            if (heartbeatResponse == null)
            {
                WriteRuntimeLog("调用方法[m_HeartbeatTimer_Elapsed]异常，调用心跳失败。heartbeatResponse为null，超时或网络异常。当前调用次数：" + m_HeartbeatSendTime.ToString());
                m_HeartbeatSendTime++;
                m_HeartbeatTimer.Interval = GlobalValues.HeartbeatResendTime * 1000;
            }
            else
            {
                // Any non-null response resets the failure count, even one with a TradeFlag other
                // than "0".
                m_HeartbeatSendTime = 0;
                if (heartbeatResponse.TradeFlag == "0")
                {
                    m_IsHeartbeatOverTimeMessageShow = false;
                    DateTime serverTime;
                    if (!DateTime.TryParse(heartbeatResponse.ServerTime, out serverTime))
                    {
                        WriteRuntimeLog("调用方法[m_HeartbeatTimer_Elapsed]异常，心跳返回的系统时间有误。返回值为：" + heartbeatResponse.ServerTime + "。当前调用次数：" + m_HeartbeatSendTime.ToString());
                    }
                    else
                    {
                        GlobalValues.AsyncServerTime(serverTime);
                    }
                    // TryParse writes straight into the global field and sets it to 0 on failure,
                    // which the next line replaces with DefaultValues.HeartbeatTime.
                    if (!int.TryParse(heartbeatResponse.HeartbeatTime, out GlobalValues.HeartbeatTime))
                    {
                        GlobalValues.HeartbeatTime = DefaultValues.HeartbeatTime;
                    }
                    // A "0" response always restores the normal interval, replacing a resend
                    // interval set by earlier failures.
                    m_HeartbeatTimer.Interval = GlobalValues.HeartbeatTime * 1000;
                }
                else
                {
                    if (heartbeatResponse.TradeFlag == "3")
                    {
                        StopHeartbeatTimer();
                    }

                    WriteRuntimeLog("调用方法[m_HeartbeatTimer_Elapsed]异常，调用心跳失败。ErrorCode："
                        + heartbeatResponse.ErrorCode + ",ErrorMsg："
                        + heartbeatResponse.ErrorMsg + "。当前调用次数：" + m_HeartbeatSendTime.ToString());
                }
            }

            // The count must equal exactly 3. Example: three null responses in a row reach 3 and
            // trigger the log and message; a fourth makes 4 and is silent. Only a non-null
            // response resets the count. The shown flag is cleared only by a "0" response, so at
            // most one message appears per outage.
            if (m_HeartbeatSendTime == 3)
            {
                WriteRuntimeLog("调用方法[m_HeartbeatTimer_Elapsed]异常，调用心跳失败。");
                if (!m_IsHeartbeatOverTimeMessageShow)
                {
                    m_IsHeartbeatOverTimeMessageShow = true;
                    // BeginInvoke moves the message box onto the UI dispatcher because this
                    // handler runs off the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CTSMessageBox.Show(TipMessages.NetError);
                    }));
                }
            }
        }

        /// <summary>
        /// Stopping keeps the timer, the failure count and the shown flag. A later
        /// InitHeartbeatTimer resumes with them unchanged.
        /// </summary>
        public void StopHeartbeatTimer()
        {
            if (m_HeartbeatTimer != null)
            {
                m_HeartbeatTimer.Stop();
            }
        }

        #endregion

        #region 释放资源

        /// <summary>
        /// 释放资源
        /// </summary>
        public void DisposeViewModel()
        {
            // The Elapsed handler is removed with a new delegate for the same method, which
            // matches the one added. Setting the field to null makes a later InitHeartbeatTimer
            // build a fresh timer.
            if (m_HeartbeatTimer != null)
            {
                m_HeartbeatTimer.Stop();
                m_HeartbeatTimer.Elapsed -= new ElapsedEventHandler(m_HeartbeatTimer_Elapsed);
                m_HeartbeatTimer = null;
            }
            if (m_ServerTimeTimer != null)
            {
                m_ServerTimeTimer.Stop();
                m_ServerTimeTimer = null;
            }
            // MainContent's DataContext is cleared before the property is set to null, so the view
            // drops its binding source before the property notification.
            if (MainContent != null)
            {
                MainContent.DataContext = null;
                MainContent = null;
            }
            // These four removals mirror the subscriptions made in the constructor, so the view
            // model stops reacting to login, logout and area broadcasts.
            CommonViewModel.LoginedEvent -= new CommonViewModel.LoginedHandle(CommonViewModel_LoginedEvent);
            CommonViewModel.LogoutEvent -= new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            CommonViewModel.AreaChangedEvent -= new CommonViewModel.AreaChangedHandle(CommonViewModel_AreaChangedEvent);
            CommonViewModel.AreaChangeRequestEvent -= new CommonViewModel.AreaChangeRequestHandle(CommonViewModel_AreaChangeRequestEvent);

        }
        #endregion

        #endregion

        #region 测试数据处理

        /// <summary>
        /// Writes a fixed LockTime into GlobalValues; InitTestData is its only caller in this
        /// class.
        /// </summary>
        private void InitGlobalData()
        {
            GlobalValues.LockTime = 10;
        }

        private void InitTestData()
        {
            InitGlobalData();
        }

        private static Action s_TestAction;

        #endregion
    }
}
