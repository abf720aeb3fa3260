/*
 * Holds the client's mutable run-time state as static fields that the modules share: login and
 * session data, service URLs, timings, menus, price modes, connection and simulation flags. The
 * timing fields start as copies of DefaultValues and are overwritten by values the server sends
 * after login. Window-typed data lives in the private WindowValues class, and only forwarding
 * properties expose it. Server time is kept as an offset from the local clock that AsyncServerTime
 * sets. None of the fields are synchronized, so reads and writes take effect in whatever order the
 * callers run them.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 全局运行数据：登录后写入，各模块读取。
    /// </summary>
    public static class GlobalValues
    {
        #region 登录与会话

        /// <summary>
        /// 登录状态：0-未登录；1-游客；2-网银客户
        /// </summary>
        public static int IsLogined = 0;
        public static string LoginedName = string.Empty;
        public static string LoginedNameWithCover = string.Empty;
        public static string CustomerName = string.Empty;
        public static string CustomerCISNO = string.Empty;
        public static string SessionId = string.Empty;
        /// <summary>
        /// 每次请求前加一
        /// </summary>
        public static int PageId = 0;
        /// <summary>
        /// 客户端版本
        /// </summary>
        public static string Version = string.Empty;
        /// <summary>
        /// 日志加密的Key、IV，由启动参数传入
        /// </summary>
        public static string LogKey = string.Empty;
        public static string LogIV = string.Empty;
        /// <summary>
        /// 市场类型，为空时按产品取默认值
        /// </summary>
        public static string MarketType = string.Empty;
        public static string RiskStatus = string.Empty;
        public static string AcctFXRiskStatus = string.Empty;
        /// <summary>
        /// 灰度客户："1"为灰度
        /// </summary>
        public static string IsGray = string.Empty;
        /// <summary>
        /// 密码控件加密算法
        /// </summary>
        public static int ControlFlag = 0;
        /// <summary>
        /// 登录前的加载窗口
        /// </summary>
        public static Window LoginLoadingWindow
        {
            // Only forwards to WindowValues; the field itself lives in the nested class.
            get { return WindowValues.LoginLoadingWindow; }
            set { WindowValues.LoginLoadingWindow = value; }
        }

        #endregion

        #region 服务地址

        /// <summary>
        /// Each of these starts empty and stays empty until assigned, so an empty string means no
        /// value has been received yet.
        /// </summary>
        public static string HeartbeatUrl = string.Empty;
        public static string UnLockUrl = string.Empty;
        public static string AreaChangeUrl = string.Empty;
        public static string UpdateUrl = string.Empty;
        public static string QuotaHomePageUrl = string.Empty;
        public static string QuotaNewsPageUrl = string.Empty;
        public static string FinanceCalendar = string.Empty;
        public static string ObligatePathData = string.Empty;
        public static string PasswordPathData = string.Empty;
        /// <summary>
        /// 行情服务器列表，格式：ip:port|ip:port
        /// </summary>
        public static string QuotaGuestServerList = string.Empty;
        /// <summary>
        /// Uses the same ip:port|ip:port format as QuotaGuestServerList, kept separately for
        /// logged-in users.
        /// </summary>
        public static string QuotaUserServerList = string.Empty;

        /// <summary>
        /// 各产品交易请求页面
        /// </summary>
        public static string AcctMetalPage = "/servlet/TradeServlet?dse_operationName=AcctMetalTradeOp";
        /// <summary>
        /// Relative trade paths that carry the operation name in the query string. Unlike the
        /// DefaultValues paths these are not readonly, so they can be replaced at run time.
        /// </summary>
        public static string AcctOTPage = "/servlet/TradeServlet?dse_operationName=AcctOTTradeOp";
        public static string MetalAccrualPage = "/servlet/TradeServlet?dse_operationName=MetalAccrualTradeOp";
        public static string ForexPage = "/servlet/TradeServlet?dse_operationName=ForexTradeOp";
        public static string ForeignTwoPage = "/servlet/TradeServlet?dse_operationName=ForeignTwoTradeOp";
        public static string AcctFXPage = "/servlet/TradeServlet?dse_operationName=AcctFXTradeOp";
        public static string RealGoldPage = "/servlet/TradeServlet?dse_operationName=RealGoldTradeOp";
        public static string FuturesGoldPage = "/servlet/TradeServlet?dse_operationName=FuturesGoldTradeOp";

        #endregion

        #region 时间参数（秒）

        /// <summary>
        /// Each field is seeded from DefaultValues when GlobalValues is first used. A later
        /// assignment changes only this copy, so DefaultValues keeps the fallback.
        /// </summary>
        public static int LockTime = DefaultValues.LockTime;
        public static int GuestOverTime = DefaultValues.GuestOverTime;
        public static int OverTime = DefaultValues.OverTime;
        public static int HeartbeatTime = DefaultValues.HeartbeatTime;
        public static int HeartbeatResendTime = DefaultValues.HeartbeatResendTime;
        public static int UpdateTime = DefaultValues.UpdateTime;
        public static int LoadingTime = DefaultValues.LoadingTime;
        public static int QuotaLoadingTime = DefaultValues.QuotaLoadingTime;
        public static int RequestOverTimeForLogin = DefaultValues.RequestOverTimeForLogin;
        public static int guestTryConnNum = DefaultValues.guestTryConnNum;
        public static int proTryConnNum = DefaultValues.proTryConnNum;
        public static int guestConnFrequency = DefaultValues.guestConnFrequency;
        public static int proConnFrequency = DefaultValues.proConnFrequency;
        /// <summary>
        /// 行情刷新间隔
        /// </summary>
        public static string RenovateIntervalFromQuotas = string.Empty;

        #endregion

        #region 菜单与地区

        /// <summary>
        /// Each list starts empty rather than null, so enumerating it before server data arrives
        /// yields no items instead of throwing.
        /// </summary>
        public static List<ConfigMenu> QuotaMenus = new List<ConfigMenu>();
        public static List<ConfigMenu> SLQuotaMenus = new List<ConfigMenu>();
        public static List<ConfigMenu> TransMenus = new List<ConfigMenu>();
        public static List<ConfigMenu> SLTransMenus = new List<ConfigMenu>();
        /// <summary>
        /// 客户设置为不显示的行情菜单Key
        /// </summary>
        public static List<string> QuotaUserMenuUnDisplayConfigs = new List<string>();
        public static List<InfoPage> InfoPages = new List<InfoPage>();
        public static Dictionary<string, string> SimMenuActionRedirect = new Dictionary<string, string>();
        /// <summary>
        /// 地区列表，格式：code-name|code-name|
        /// </summary>
        public static string AreaList = string.Empty;
        /// <summary>
        /// Has no initializer, so it is null until an area is assigned.
        /// </summary>
        public static Area CurrentArea;
        public static bool isAreaDeRate = false;
        /// <summary>
        /// 点击频率限制，格式：a|b|c
        /// </summary>
        public static string RepClickLimit = string.Empty;
        public static string AllClickNum = string.Empty;
        public static bool IsOpenTransFirstLeftMenuItem = false;
        /// <summary>
        /// 帮助指导中心下单说明：Id -> Intro
        /// </summary>
        public static Dictionary<string, string> EntrustTradeHelpIntros = new Dictionary<string, string>();

        #endregion

        #region 报价方式与窗口

        /// <summary>
        /// 运行中与已保存的报价方式、点差线位置，Key为Products的名称
        /// </summary>
        public static Dictionary<string, string> RunPriceMode = new Dictionary<string, string>();
        /// <summary>
        /// Paired with RunPriceMode: the Run dictionaries hold the values in use and the Saved ones
        /// the stored values. Keys are Products names such as "Forex".
        /// </summary>
        public static Dictionary<string, string> SavedPriceMode = new Dictionary<string, string>();
        public static Dictionary<string, string> RunPicPricePosition = new Dictionary<string, string>();
        public static Dictionary<string, string> SavedPicPricePosition = new Dictionary<string, string>();
        /// <summary>
        /// true-交易行情由交易请求获取；false-由行情引擎获取
        /// </summary>
        public static bool TransQuoteDataGetType = true;
        /// <summary>
        /// true-无进行中的快捷交易，可开始下一笔
        /// </summary>
        public static bool isQuickTransDone = true;
        /// <summary>
        /// Forwards to the field in WindowValues, like LoginLoadingWindow.
        /// </summary>
        public static Window TransSmallWindow
        {
            get { return WindowValues.TransSmallWindow; }
            set { WindowValues.TransSmallWindow = value; }
        }
        /// <summary>
        /// 打开中的CTS窗口，强制退出时全部关闭
        /// </summary>
        public static List<Window> OpenedWindow
        {
            // Get-only: callers add and remove windows on the returned list, which is always the
            // single instance created in WindowValues.
            get { return WindowValues.OpenedWindow; }
        }
        /// <summary>
        /// 交易窗口退出方式：0..3
        /// </summary>
        public static int TransWindowQuitFlag = 0;
        public static bool IsOverTimeMessageBoxShowing = false;
        public static bool AutoScreenLock = false;
        public static int IsInitGraphAndData = 0;

        #endregion

        #region 行情连接状态

        /// <summary>
        /// 行情连接状态，取值见QuotaNetStatusType；3-超过最大连接数
        /// </summary>
        public static int QuotaNetStatus = QuotaNetStatusType.DisConnected;

        /// <summary>
        /// Plain int constants rather than an enum, so QuotaNetStatus can also hold 3, which its
        /// comment reserves for too many connections.
        /// </summary>
        public static class QuotaNetStatusType
        {
            public const int DisConnected = 0;
            public const int Connected = 1;
            public const int DisConnectedWithError = 2;
        }

        #endregion

        #region 模拟交易

        public static bool IsSimulationInterface = false;
        public static bool IsSimulationGame = false;
        public static bool IsSimulationGameTrade = false;
        public static string simulationGameId = string.Empty;
        public static string simulationGameName = string.Empty;
        public static string simulationGameCurType = string.Empty;
        public static string returnSimulationGameUrl = string.Empty;
        public static string SimutaTypeClickStr = string.Empty;
        public static string FreignTipsLog = string.Empty;

        #endregion

        /// <summary>
        /// 窗口类型的全局数据单独存放，GlobalValues本身不含界面类型的字段
        /// </summary>
        private static class WindowValues
        {
            /// <summary>
            /// Kept in a private nested class so GlobalValues' own fields hold no UI types; only
            /// the forwarding properties reach these.
            /// </summary>
            internal static Window LoginLoadingWindow;
            internal static Window TransSmallWindow;
            /// <summary>
            /// Created once when the type is initialized; OpenedWindow hands out this same list.
            /// </summary>
            internal static List<Window> OpenedWindow = new List<Window>();
        }

        #region 服务器时间

        /// <summary>
        /// 服务器时间与本机时间的差
        /// </summary>
        private static TimeSpan m_ServerTimeOffset = TimeSpan.Zero;

        /// <summary>
        /// 服务器时间：按最近一次同步的差值随本机时钟走
        /// </summary>
        public static DateTime ServerTime
        {
            // Adds the stored offset to the local clock. For example, if the server sent 10:00:05
            // when the local time was 10:00:00, the offset is 5 s, so local 10:30:00 reads as
            // 10:30:05. Before any sync the offset is zero and this equals DateTime.Now.
            get { return DateTime.Now + m_ServerTimeOffset; }
        }

        /// <summary>
        /// 同步服务器时间
        /// </summary>
        public static void AsyncServerTime(DateTime serverTime)
        {
            // Stores only the difference, so ServerTime keeps moving with the local clock. Any
            // delay between the server producing the time and this call becomes part of the
            // offset.
            m_ServerTimeOffset = serverTime - DateTime.Now;
        }

        #endregion
    }
}
