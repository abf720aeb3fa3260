/*
 * Data shapes for the replies to the login-phase requests, filled by CommonHelper.JsonDeserialize
 * in LoginRequest: LoginCheckResponse from LoginCheck, LoginResponse from SendRequest and
 * StartInfoResponse from GetStartInfoRequest. Every property is a plain public get/set with no
 * logic, so a value reaches a property only when the reply carries a matching key, and an absent
 * key leaves it null. Nearly every value, including times, counts and flags, is held as a string,
 * so any conversion to numbers or booleans is left to the code that reads them. The two menu and
 * page lists use ConfigMenu and InfoPage from the common models.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Login.ViewModels
{
    /// <summary>
    /// FileMap and FileID come back from LoginCheck and are the values SendRequest takes as its
    /// FileMap and FileID arguments.
    /// </summary>
    public class LoginCheckResponse
    {
        //小的标记图
        public string FileMap { get; set; }

        //大的标记图
        public string FileID { get; set; }
    }

    /// <summary>
    /// Result of SendRequest; ErrorCode and ErrorMsg sit beside the success fields, and SendRequest
    /// returns this object whenever deserialization works, so a non-null LoginResponse does not by
    /// itself show the login succeeded.
    /// </summary>
    public class LoginResponse
    {
        /// <summary>
        /// 交易标志
        /// </summary>
        public string TradeFlag { get; set; }
        /// <summary>
        /// 出错编号
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// 出错消息
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 成功后前往页面
        /// </summary>
        public string ActionPage { get; set; }
        /// <summary>
        /// SessionID
        /// </summary>
        public string Sessionid { get; set; }
        /// <summary>
        /// 是否跳转其他前往页面
        /// </summary>
        public string PageFlag { get; set; }
        /// <summary>
        /// 二次验证页面
        /// </summary>
        public string UnlockPage { get; set; }
        /// <summary>
        /// 是否锁定
        /// </summary>
        public string ScreenLockTime { get; set; }
        /// <summary>
        /// 维护公告
        /// </summary>
        public string DisplayTips { get; set; }
        /// <summary>
        /// 心跳页面
        /// </summary>
        public string HeartbeatPage { get; set; }
        /// <summary>
        /// 心跳时间
        /// </summary>
        public string HeartbeatTime { get; set; }
        /// <summary>
        /// Held as text like HeartbeatTime beside it; whoever reads it parses it and must handle
        /// null when the reply omits the key.
        /// </summary>
        public string HeartbeatReTime { get; set; }
        /// <summary>
        /// 查询更新时间
        /// </summary>
        public string CheckUpdateTime { get; set; }
        /// <summary>
        /// 升级服务器
        /// </summary>
        public string UpdateServer { get; set; }
        /// <summary>
        /// 登录后续请求数据的时候需要传过来做节省验证签名的参数
        /// </summary>
        public string LogKey { get; set; }
        /// <summary>
        /// 失效时间
        /// </summary>
        public string OverTime { get; set; }
        /// <summary>
        /// 转行情页面控制高亮页面的标识
        /// </summary>
        public string AreaChangePage { get; set; }
        /// <summary>
        /// 多个产品的URL地址
        /// </summary>
        public string AreaMsg { get; set; }
        /// <summary>
        /// 最大秒数
        /// </summary>
        public string RepFreLimit { get; set; }
        /// <summary>
        /// 加载时间
        /// </summary>
        public string LoadingTime { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string CusName { get; set; }
        /// <summary>
        /// 菜单项
        /// </summary>
        public List<ConfigMenu> MenuPage { get; set; }
        /// <summary>
        /// 是否需登录提示语
        /// </summary>
        public string NeedTipsMsg { get; set; }
        /// <summary>
        /// 登录提示语
        /// </summary>
        public string TipsMessage { get; set; }
        /// <summary>
        /// 登录提示语
        /// </summary>
        public string NeedTips { get; set; }
        /// <summary>
        /// 登录提示语
        /// </summary>
        public string TipsPage { get; set; }
        /// <summary>
        ///交易行情数据窗口获取行情方式标识 N 静态IFRAME流程
        /// </summary>
        public string TransQuoteDataGetType { get; set; }
        /// <summary>
        /// 客户证件号码明文
        /// </summary>
        public string CisNo { get; set; }
    }

    /// <summary>
    /// Result of GetStartInfoRequest, which posts with no parameters and returns null instead of
    /// this object when the reply is empty or cannot be read.
    /// </summary>
    public class StartInfoResponse
    {
        /// <summary>
        /// QuotaMenus and InfoPages are the only list members here; a reply without them leaves
        /// each null rather than empty, so callers check before iterating.
        /// </summary>
        public List<ConfigMenu> QuotaMenus
        {
            get;
            set;
        }

        public string QuotaHomePageUrl
        {
            get;
            set;
        }

        public string QuotaNewsPageUrl
        {
            get;
            set;
        }

        public string FinanceCalendar
        {
            get;
            set;
        }

        public string QuotaLoadingTime
        {
            get;
            set;
        }

        /// <summary>
        /// Both server lists, this one and QuotaGuestServerList, are single strings, so how entries
        /// inside them are separated is settled by the code that splits them.
        /// </summary>
        public string QuotaUesrServerList
        {
            get;
            set;
        }

        public string ServerTime
        {
            get;
            set;
        }

        public string GuestOverTime
        {
            get;
            set;
        }

        public string PasswordPathData
        {
            get;
            set;
        }

        public string ObligatePathData
        {
            get;
            set;
        }

        public string QuotaGuestServerList
        {
            get;
            set;
        }

        public List<InfoPage> InfoPages
        {
            get;
            set;
        }

        /// <summary>
        /// The four connection counts and frequencies are strings with lowercase names; each name
        /// still has to match its reply key for the value to be filled.
        /// </summary>
        public string guestTryConnNum
        {
            get;
            set;
        }

        public string proTryConnNum
        {
            get;
            set;
        }

        public string guestConnFrequency
        {
            get;
            set;
        }

        public string proConnFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Like the other timing values here, this is text; a caller converting it to a number must
        /// cope with a missing or non-numeric value.
        /// </summary>
        public string RequestOverTimeForLogin
        {
            get;
            set;
        }


        public string ControlFlag
        {
            get;
            set;
        }

        /// <summary>
        /// ControlFlag and AllClickNum are likewise raw strings with no default; a reply that omits
        /// them leaves both null.
        /// </summary>
        public string AllClickNum
        {
            get;
            set;
        }
    }
}
