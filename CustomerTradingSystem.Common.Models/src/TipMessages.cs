namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 公共提示语
    /// </summary>
    public static class TipMessages
    {
        /// <summary>
        /// 网络异常
        /// </summary>
        public static readonly string NetError = "网络连接异常，请检查网络设置，或稍后重试。";

        /// <summary>
        /// 网络异常，需要重新启动
        /// </summary>
        public static readonly string NetErrorWithRestart = "网络连接异常，请重新启动本软件。";

        /// <summary>
        /// 网络异常，锁屏
        /// </summary>
        public static readonly string NetErrorWithLockScreen = "网络连接异常，请解锁后重试。";

        /// <summary>
        /// 行情连接数已达上限
        /// </summary>
        public static readonly string QuotaMaxConnectedError = "行情连接数已达上限，请稍后重新登录。";

        /// <summary>
        /// 行情初始化失败
        /// </summary>
        public static readonly string InitGraphAndDataError = "行情初始化失败，请重新启动本软件。";
    }
}
