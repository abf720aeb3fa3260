/*
 * Holds the fixed user-facing texts for balance, margin-ratio, maximum-amount and position query
 * failures, for trade-input validation, and for order, close and cancel failures. The fields are
 * static readonly, so each text is set once when the class is initialised and cannot be reassigned
 * afterwards.
 */
namespace CustomerTradingSystem.AcctOT.Models
{
    public static class AcctOTTipMessages
    {
        public static readonly string SearchBalanceError = "查询可用资金失败";
        public static readonly string SearchRMBproportionError = "查询人民币保证金比例失败";
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";
        public static readonly string GetProDataError = "查询持仓数据失败";

        #region 交易验证

        public static readonly string Trade_CheckError1 = "请您输入有效的交易数量！";

        public static readonly string Trade_CheckError2 = "交易数量必须为数字！";

        public static readonly string Trade_CheckError3 = "输入的交易数量不能小于0！";

        /// <summary>
        /// The text stops at "cannot exceed" with no number, so it is only the start of a sentence
        /// and a decimal-place count has to follow it. Trade_CheckError13 and Trade_CheckError17
        /// end the same way.
        /// </summary>
        public static readonly string Trade_CheckError4 = "输入的交易数量小数点右边的位数不能超过";

        public static readonly string Trade_CheckError5 = "您输入的交易数量应大于或等于最低交易数量，请重新输入。";

        public static readonly string Trade_CheckError6 = "您输入的交易数量不符合最小交易单位的要求，请重新输入。";

        public static readonly string Trade_CheckError7 = "交易数量过大，请重新输入！";

        /// <summary>
        /// Holds exactly the same text as Trade_CheckError9. The two are still separate fields, so
        /// either one can be reworded without touching the other.
        /// </summary>
        public static readonly string Trade_CheckError8 = "您的余额不足，无法进行交易。";

        public static readonly string Trade_CheckError9 = "您的余额不足，无法进行交易。";

        public static readonly string Trade_CheckError10 = "请输入有效的获利挂单价格！";

        public static readonly string Trade_CheckError11 = "获利挂单价格必须为数字！";

        public static readonly string Trade_CheckError12 = "输入的获利挂单价格不能小于0！";

        public static readonly string Trade_CheckError13 = "输入的获利挂单价格小数点右边的位数不能超过";

        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";

        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";

        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";

        public static readonly string Trade_CheckError17 = "输入的止损挂单价格小数点右边的位数不能超过";

        public static readonly string Trade_CheckError18 = "请您输入手机号码！";

        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";

        public static readonly string Trade_Error1 = "下单失败";
        /// <summary>
        /// Unlike Trade_Error1, this timeout text asks the user to resubmit and to check their
        /// balance or today's details.
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";

        public static readonly string Pro_Error1 = "平仓失败";
        public static readonly string ResPro_Error1 = "撤销挂单失败";

        public static readonly string SmallWindowChange_Error = "小窗切换失败";

        #endregion
    }
}
