namespace CustomerTradingSystem.QuotaShell.ViewModels
{
    /// <summary>
    /// Server reply to an unlock; every field arrives as a string, so flags are compared as text
    /// such as "0".
    /// </summary>
    public class UnlockResponse
    {
        /// <summary>
        /// 解锁成功与否（0：成功，1：失败，2：密码认证失败，3：被挤掉线，4：有单账户多客户，5：余额不足）
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 挤掉线的终端是否是P端
        /// </summary>
        public string ActionPage { get; set; }
    }
}
