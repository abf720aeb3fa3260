namespace CustomerTradingSystem.QuotaShell.ViewModels
{
    public class AreaChangeResponse
    {
        /// <summary>
        /// 机构切换成功与否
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
        /// Carried as on the unlock reply; nothing here reads it.
        /// </summary>
        public string ActionPage { get; set; }
    }
}
