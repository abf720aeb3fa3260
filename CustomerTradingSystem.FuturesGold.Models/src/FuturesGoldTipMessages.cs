namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 贵金属提示语
    /// </summary>
    public static class FuturesGoldTipMessages
    {
        /// <summary>
        /// 查询可用资金失败
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";

        /// <summary>
        /// 查询人民币保证金比例失败
        /// </summary>
        public static readonly string SearchRMBproportionError = "查询人民币保证金比例失败";

        /// <summary>
        /// 查询美元保证金比例失败
        /// </summary>
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";

        /// <summary>
        /// 获取最多可交易数量失败
        /// </summary>
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";

        /// <summary>
        /// 查询持仓数据失败
        /// </summary>
        public static readonly string GetProDataError = "查询持仓数据失败";

        /// <summary>
        /// 查询持仓均价失败
        /// </summary>
        public static readonly string GetTradeAvgPriceError = "查询持仓均价失败";

        /// <summary>
        /// 请输入有效的交易数量
        /// </summary>
        public static readonly string Trade_CheckError1 = "请输入有效的交易数量！";

        /// <summary>
        /// 数量必须为数字
        /// </summary>
        public static readonly string Trade_CheckError2 = "数量必须为数字！";

        /// <summary>
        /// 数量不能小于0
        /// </summary>
        public static readonly string Trade_CheckError3 = "数量不能小于0！";

        /// <summary>
        /// 委托数量应为整数
        /// </summary>
        public static readonly string Trade_CheckError4 = "您输入的委托数量应为整数！";

        /// <summary>
        /// 交易数量过大
        /// </summary>
        public static readonly string Trade_CheckError5 = "交易数量过大，请重新输入！";

        /// <summary>
        /// 委托数量大于最多可交易数量
        /// </summary>
        public static readonly string Trade_CheckError6 = "您输入的委托数量大于最多可交易数量，请重新输入。";

        /// <summary>
        /// 您输入的委托数量应大于或等于最低委托数量，请重新输入
        /// </summary>
        public static readonly string Trade_CheckError7 = "您输入的委托数量应大于或等于最低委托数量，请重新输入。";

        /// <summary>
        /// 您输入的委托数量无效
        /// </summary>
        public static readonly string Trade_CheckError8 = "您输入的委托数量无效";

        /// <summary>
        /// 可用持仓量为0，无法进行平仓
        /// </summary>
        public static readonly string Trade_CheckError9 = "可用持仓量为0，无法进行平仓！";

        /// <summary>
        /// 可用持仓量为0，无法进行反手
        /// </summary>
        public static readonly string Trade_CheckError29 = "可用持仓量为0，无法进行反手！";

        /// <summary>
        /// 您的反向开仓数量小于当前持仓数量，是否继续进行反手操作？
        /// </summary>
        public static readonly string Trade_CheckError30 = "您的反向开仓数量小于当前持仓数量，是否继续进行反手操作？";

        /// <summary>
        /// 请输入有效的委托价格！
        /// </summary>
        public static readonly string Trade_CheckError10 = "请输入有效的委托价格！";

        /// <summary>
        /// 委托价格必须为数字！
        /// </summary>
        public static readonly string Trade_CheckError11 = "委托价格必须为数字！";

        /// <summary>
        /// 输入的委托价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError12 = "输入的委托价格不能小于0！";

        /// <summary>
        /// 小数位数错误
        /// </summary>
        public static readonly string Trade_CheckError13 = "价格小数点右边的位数不能超过";

        /// <summary>
        /// 报价超出涨跌停限制，请重新输入！
        /// </summary>
        public static readonly string Trade_CheckError14 = "报价超出涨跌停限制，请重新输入！";

        /// <summary>
        /// 请您输入手机号码！
        /// </summary>
        public static readonly string Trade_CheckError18 = "请您输入手机号码！";

        /// <summary>
        /// 请您输入正确的手机号码！
        /// </summary>
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";

        /// <summary>
        /// 交易失败提示语
        /// </summary>
        public static readonly string Trade_Error1 = "下单失败";

        /// <summary>
        /// 交易等待超时提示语
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";

        /// <summary>
        /// 请选择有效的委托价格进行交易
        /// </summary>
        public static readonly string Trade_Error3 = "请选择有效的委托价格进行交易";

        /// <summary>
        /// 平仓失败
        /// </summary>
        public static readonly string Pro_Error1 = "平仓失败";

        /// <summary>
        /// 不能进行交割提示语
        /// </summary>
        public static readonly string Pro_Error2 = "当前品种无法进行交割";

        /// <summary>
        /// 撤销挂单提示语
        /// </summary>
        public static readonly string ResPro_Error1 = "撤销挂单失败";

        /// <summary>
        /// 临时限额提示语
        /// </summary>
        public static readonly string UpLimitPro_Error1 = "调高临时限额失败";

        /// <summary>
        /// 小窗切换失败
        /// </summary>
        public static readonly string SmallWindowChange_Error = "小窗切换失败";
    }
}
