/*
 * Collects fixed user-facing texts for the accrual screens: balance and holding lookup failures,
 * pre-order input checks for a share quantity and for a money amount, and failure notices for
 * trading, redemption, transfer and fixed-term plan operations. The share checks numbered 1 to 9
 * and the amount checks numbered 11 to 19 run in parallel: check n and check n+10 cover the same
 * rule, one for quantity and one for money. All fields are read-only statics, so the texts cannot
 * be changed at run time.
 */
namespace CustomerTradingSystem.MetalAccrual.Models
{
    /// <summary>
    /// 积存金系统提示信息
    /// </summary>
    public static class MetalAccrualTipMessages
    {
        #region 获取余额和份额及持仓
        /// <summary>
        /// 查询可用资金失败
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";

        /// <summary>
        /// 查询可用资金失败
        /// </summary>
        public static readonly string GetAccountBalanceError = "查询可用资金失败";

        /// <summary>
        /// 获取积存份额失败
        /// </summary>
        public static readonly string GetAccrualShareError = "获取积存份额失败";

        /// <summary>
        /// 查询持仓数据失败
        /// </summary>
        public static readonly string GetProDataError = "查询持仓数据失败";
        #endregion 获取余额

        #region 交易页校验信息
        /// <summary>
        /// 下单前校验
        /// </summary>
        public static readonly string Trade_CheckError1 = "请输入有效的交易份额！";
        /// <summary>
        /// Number 10 is skipped, which keeps each share check n aligned with the amount check n+10.
        /// </summary>
        public static readonly string Trade_CheckError2 = "份额必须为数字！";
        public static readonly string Trade_CheckError3 = "份额不能小于或等于0！";
        /// <summary>
        /// The text stops after "cannot exceed", so it is a prefix, and the allowed number of
        /// decimal places has to be joined after it before it is shown.
        /// </summary>
        public static readonly string Trade_CheckError4 = "输入的份额小数点右边的位数不能超过";
        /// <summary>
        /// Messages 5, 6 and 8 concern redemption and cover the minimum, the step and the available
        /// balance; their amount counterparts 15, 16 and 18 cover the same rules for purchase.
        /// </summary>
        public static readonly string Trade_CheckError5 = "对不起，您输入的赎回份额无效，输入的赎回份额应大于或者等于最少赎回克数，请重新输入。";
        /// <summary>
        /// The rule stated here: with a minimum of 1 gram and a step of 0.5, an input of 2.5 passes
        /// because 1.5 is three steps, while 2.2 fails because 1.2 is not a whole number of steps.
        /// </summary>
        public static readonly string Trade_CheckError6 = "对不起，您输入的赎回份额无效，输入的赎回份额与最少赎回克数之差必须是克数级差的整数倍，请重新输入。";
        public static readonly string Trade_CheckError7 = "输入份额过大，请重新输入！";
        public static readonly string Trade_CheckError8 = "对不起，您的积存账户余额不足，请重新输入赎回份额。";
        public static readonly string Trade_CheckError9 = "输入的份额不能有空格！";

        /// <summary>
        /// Same order as the share checks: empty, non-numeric, zero or negative, too many decimals,
        /// below minimum, off-step, too large, over balance, contains spaces.
        /// </summary>
        public static readonly string Trade_CheckError11 = "请输入有效的交易金额！";
        public static readonly string Trade_CheckError12 = "输入金额必须为数字！";
        public static readonly string Trade_CheckError13 = "输入的金额不能小于或等于0！";
        /// <summary>
        /// Like message 4, this is a prefix that needs the decimal-place limit appended after it.
        /// </summary>
        public static readonly string Trade_CheckError14 = "输入的金额小数点右边的位数不能超过";
        public static readonly string Trade_CheckError15 = "对不起，您输入的购买金额无效，输入的积存金额应大于或等于最小业务单位，请重新输入。";
        public static readonly string Trade_CheckError16 = "对不起，您输入的购买金额无效，输入的积存金额与最小金额之差必须是金额级差的整数倍，请重新输入。";
        public static readonly string Trade_CheckError17 = "输入金额过大，请重新输入！";
        public static readonly string Trade_CheckError18 = "对不起，您的余额不足，请重新输入购买金额。";
        public static readonly string Trade_CheckError19 = "输入的金额不能有空格！";

        /// <summary>
        /// 营销代码校验
        /// </summary>
        public static readonly string Trade_CheckError20 = "营销代码中包含非法字符或者长度不为9位或10位！";
        #endregion 交易页校验信息

        #region 积存金系统错误信息
        /// <summary>
        /// The remaining texts report failed operations rather than bad input.
        /// </summary>
        public static readonly string SmallWindowChange_Error = "小窗切换失败";
        public static readonly string Trade_Error1 = "下单失败";
        /// <summary>
        /// Unlike the other failure texts, this one tells the user to check their balance or
        /// today's details, because a timed-out order may still have gone through.
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";
        public static readonly string Pro_Error1 = "赎回失败";
        public static readonly string Transfer_Error = "份额转让失败";
        public static readonly string ResPro_Error1 = "查看定期积存失败";
        public static readonly string ResPro_Error2 = "修改定期积存失败";
        public static readonly string ResPro_Error3 = "终止定期积存失败";


        #endregion 积存金系统错误信息
    }
}
