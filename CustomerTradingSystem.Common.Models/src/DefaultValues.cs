/*
 * Holds the client's built-in defaults: server root and servlet paths, outside links, timeouts and
 * retry counts, market codes, window sizes and security switches. ServerRoot and rootCertPubkey
 * are read from appSettings when the class is first used. A missing ServerRoot falls back to the
 * built-in address, and a missing RootCertPublicKeys gives an empty array because empty entries
 * are dropped; "a, b" splits into two keys. ServerRoot is the only field not marked readonly.
 * Timings are in seconds except RequestOverTime, which is in milliseconds, so its 30000 equals the
 * login timeout's 30.
 */
using System;
using System.Configuration;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 系统默认值：服务地址、超时、窗口尺寸等。登录后服务器下发的值存于GlobalValues。
    /// </summary>
    public static class DefaultValues
    {
        #region 服务器地址

        /// <summary>
        /// 服务器地址根路径：配置文件appSettings的ServiceRoot，未配置时用默认地址。
        /// </summary>
        public static string ServerRoot = ConfigurationManager.AppSettings["ServiceRoot"] ?? "https://trade.example";

        /// <summary>
        /// Each path starts with a slash, so it joins directly after a root without a trailing
        /// slash, as the default ServerRoot is written.
        /// </summary>
        public static readonly string StartInfoPath = "/servlet/GetStartInfoServlet";
        public static readonly string LoginCheckService = "/servlet/LoginCheckServlet";
        public static readonly string LoginService = "/servlet/LoginServlet";
        public static readonly string LogoutService = "/servlet/LogoutServlet";
        public static readonly string LoginRandomIdService = "/servlet/GetRandomIdServlet";
        public static readonly string LoginValidateCodeService = "/servlet/GetValidateCodeServlet";
        public static readonly string judgeGrayUserService = "/servlet/JudgeGrayUserServlet";
        /// <summary>
        /// Unlike the other paths this one already carries a query string, so any further parameter
        /// must be added with &amp; rather than ?.
        /// </summary>
        public static readonly string OnLineCustomerService = "/servlet/OnLineCustomerServlet?x=1";
        public static readonly string EntrustTradeHelpService = "/servlet/EntrustTradeHelpServlet";
        public static readonly string queryTipFlagService = "/servlet/QueryTipFlagServlet";
        public static readonly string updateTipFlaService = "/servlet/UpdateTipFlagServlet";
        public static readonly string queryAcctFXTipFlagService = "/servlet/QueryAcctFXTipFlagServlet";
        public static readonly string updateAcctFXTipFlagService = "/servlet/UpdateAcctFXTipFlagServlet";
        public static readonly string QuotaHttpService = "/servlet/QuotaHttpServlet";
        public static readonly string productInfoPath = "/servlet/ProductInfoServlet";
        public static readonly string IEWithoutAddBarUrl = "/servlet/IEWithoutAddBarServlet";
        public static readonly string simulationGameRefreshUrl = "/servlet/SimulationGameRefreshServlet";

        /// <summary>
        /// These are complete URLs on other hosts and are used as they are, not joined to
        /// ServerRoot.
        /// </summary>
        public static readonly string EBankLoginUrl = "https://ebank.example/login";
        public static readonly string EBankRegistUrl = "https://ebank.example/regist";
        public static readonly string ForgetLoginPwdUrl = "https://ebank.example/forgetpassword";
        public static readonly string OBDEVANHomeUrl = "https://www.bank.example";
        public static readonly string ICBCEBankAssistDownloadPage = "http://www.bank.example/网银系统/anzhuang.htm";
        /// <summary>
        /// Verbatim string, so the backslashes are literal separators of a registry subkey path.
        /// </summary>
        public static readonly string ICBCEBankAssistRegPath = @"SOFTWARE\OBDEVANEbankTools\Settings";
        /// <summary>
        /// 启动器相对主程序的路径
        /// </summary>
        public static readonly string StarterPath = @"Starter\CustomerTradingSystem_Starter.exe";

        #endregion

        #region 系统名称与菜单

        public static readonly string SystemTitle = "示例投资终端";
        public static readonly string QuotaShellWindowTitle = "示例投资终端";
        public static readonly string simulationGameMenuKey = "SimulationGame";
        public static readonly string simulationGameAllKey = "SimulationGameAll";
        public static readonly string simulationGamePersonalKey = "SimulationGamePersonal";

        #endregion

        #region 超时与次数

        /// <summary>
        /// 请求超时（毫秒）
        /// </summary>
        public static readonly int RequestOverTime = 30000;
        /// <summary>
        /// 登录请求超时（秒）
        /// </summary>
        public static readonly int RequestOverTimeForLogin = 30;
        /// <summary>
        /// 验证码刷新间隔（秒）
        /// </summary>
        public static readonly int ValidationCodeOverTime = 120;
        /// <summary>
        /// 以下单位为秒，服务器未下发时使用
        /// </summary>
        public static readonly int LockTime = 600;
        /// <summary>
        /// Seconds: 1800 is 30 minutes for guests and 1200 is 20 minutes otherwise. GlobalValues
        /// copies each of these into its own writable field, so values sent by the server replace
        /// the copy while these stay as the fallback.
        /// </summary>
        public static readonly int GuestOverTime = 1800;
        public static readonly int OverTime = 1200;
        public static readonly int HeartbeatTime = 60;
        public static readonly int HeartbeatResendTime = 10;
        /// <summary>
        /// 3600 seconds, one hour.
        /// </summary>
        public static readonly int UpdateTime = 3600;
        public static readonly int LoadingTime = 30;
        public static readonly int QuotaLoadingTime = 30;
        /// <summary>
        /// Guest and pro settings are kept apart but start equal: 3 tries and 5 for frequency.
        /// </summary>
        public static readonly int guestTryConnNum = 3;
        public static readonly int proTryConnNum = 3;
        public static readonly int guestConnFrequency = 5;
        public static readonly int proConnFrequency = 5;

        #endregion

        #region 行情与窗口

        /// <summary>
        /// 行情市场代码
        /// </summary>
        public static readonly int RealGoldMarket = 2;
        /// <summary>
        /// Market codes are plain ints; 2 is RealGoldMarket and 3 is FutureGoldMarket.
        /// </summary>
        public static readonly int FutureGoldMarket = 3;
        public static readonly int QuotaWindowState = 0;
        /// <summary>
        /// The default size of 1280 by 800 is larger than this minimum of 1024 by 700 in both
        /// dimensions, which keeps the pair consistent.
        /// </summary>
        public static readonly double QuotaMinWindowWidth = 1024;
        public static readonly double QuotaMinWindowHeight = 700;
        public static readonly double QuotaWindowWidth = 1280;
        public static readonly double QuotaWindowHeight = 800;
        /// <summary>
        /// 密码控件加密算法默认值
        /// </summary>
        public static readonly int ControlFlag = 0;

        #endregion

        #region 安全

        /// <summary>
        /// 服务器返回报文是否加密
        /// </summary>
        public static readonly bool IsDecryptResponse = true;
        /// <summary>
        /// 是否检查服务器证书
        /// </summary>
        public static readonly bool IsCheckCertificate = true;
        /// <summary>
        /// 信任的根证书公钥（十六进制，EncodedKeyValue.Format(false)的形式）：配置文件appSettings的RootCertPublicKeys，
        /// 多个以逗号分隔，未配置时为空
        /// </summary>
        public static readonly string[] rootCertPubkey = (ConfigurationManager.AppSettings["RootCertPublicKeys"] ?? string.Empty).Split(new[] { ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

        #endregion
    }
}
