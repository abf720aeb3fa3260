namespace CustomerTradingSystem.QuotaShell.ViewModels.ViewModels
{
    /// <summary>
    /// 登录状态（GlobalValues.IsLogined 的取值：0 行情未启动，1 游客，2 已登录）
    /// </summary>
    public static class LoginType
    {
        /// <summary>
        /// 用户已登录
        /// </summary>
        public const int Logined = 2;
    }
}
