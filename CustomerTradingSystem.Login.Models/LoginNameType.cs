namespace CustomerTradingSystem.Login.Models
{
    /// <summary>
    /// 登录名类型：决定记住的登录名如何以*遮盖显示
    /// </summary>
    public enum LoginNameType
    {
        /// <summary>
        /// 登录ID
        /// </summary>
        ID,
        /// <summary>
        /// 手机号
        /// </summary>
        PhoneNo,
        /// <summary>
        /// 卡（账）号
        /// </summary>
        CardAcctNo
    }
}
