/*
 * Holds the fixed Chinese prompt texts that the account forex screens show to the user. They cover
 * failed balance, maximum-amount and holdings queries, checks on trade amounts, take-profit and
 * stop-loss prices and mobile numbers, and failed order, close and cancel requests. Being static
 * readonly rather than const, the values are read at run time and are not copied into callers when
 * they compile.
 */
namespace CustomerTradingSystem.AcctFX.Models
{
    /// <summary>
    /// 账户汇市盘端提示语
    /// </summary>
    public static class AcctFXTipMessages
    {
        /// <summary>
        /// 查询可用资金错误提示
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";
        /// <summary>
        /// 最大可交易额错误提示
        /// </summary>
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";
        /// <summary>
        /// 查询我的持仓锁定情况
        /// </summary>
        public static readonly string GetProDataError = "查询持仓数据失败";

        #region 交易检验
        public static readonly string Trade_CheckError1 = "请输入有效的交易金额！";
        public static readonly string Trade_CheckError2 = "金额必须为数字！";
        public static readonly string Trade_CheckError3 = "金额不能小于0！";
        /// <summary>
        /// The text stops where the allowed number of decimal places would follow, so the caller
        /// must append that number; Trade_CheckError13 and Trade_CheckError17 end the same way for
        /// prices.
        /// </summary>
        public static readonly string Trade_CheckError4 = "金额小数点右边的位数不能超过";
        public static readonly string Trade_CheckError5 = "您输入的交易金额应大于或等于最低交易金额，请重新输入。";
        public static readonly string Trade_CheckError6 = "您输入的交易金额不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError7 = "输入金额过长，请重新输入！";
        public static readonly string Trade_CheckError8 = "您输入的交易金额大于最多可交易金额，请重新输入。";
        public static readonly string Trade_CheckError10 = "请输入有效的获利挂单价格！";
        public static readonly string Trade_CheckError11 = "获利挂单价格必须为数字！";
        public static readonly string Trade_CheckError12 = "输入的获利挂单价格不能小于0！";
        public static readonly string Trade_CheckError13 = "价格小数点右边的位数不能超过";
        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";
        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";
        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";
        public static readonly string Trade_CheckError17 = "价格小数点右边的位数不能超过";
        public static readonly string Trade_CheckError18 = "请您输入手机号码！";
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";
        public static readonly string Trade_CheckError20 = "输入的挂单价格长度不能超过8位！";
        /// <summary>
        /// Ends where the bound would follow, so the price limit must be appended when shown;
        /// Trade_CheckError22 is the matching lower-bound text.
        /// </summary>
        public static readonly string Trade_CheckError21 = "挂单价格必须小于";
        public static readonly string Trade_CheckError22 = "挂单价格必须大于";

        /// <summary>
        /// 挂单交易验证
        /// </summary>
        public static readonly string Trade_CheckError23 = "您输入的挂单金额应大于或等于最低交易金额，请重新输入。";
        /// <summary>
        /// With Trade_CheckError23 and Trade_CheckError25, mirrors Trade_CheckError5, 6 and 8 but
        /// names the pending-order amount instead of the trade amount.
        /// </summary>
        public static readonly string Trade_CheckError24 = "您输入的挂单金额不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError25 = "您输入的挂单金额大于最多可交易金额，请重新输入。";
        #endregion

        #region （交易、平仓、挂单）间隔提示
        public static readonly string Trade_Error1 = "下单失败";
        /// <summary>
        /// Reports a timeout rather than a failure and sends the user to the balance or today's
        /// details to see what happened.
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";
        public static readonly string Pro_Error1 = "平仓失败";
        public static readonly string ResPro_Error1 = "撤销挂单失败";
        #endregion

        public static readonly string SmallWindowChange_Error = "小窗切换失败";
    }
}
