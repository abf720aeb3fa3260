/*
 * Holds the fixed Chinese text shown to users when forex queries, trade input checks, order
 * placement, position closing, order cancelling or the small-window switch fail. Every member is a
 * public static readonly string, so each value is set once when the type is first initialised and
 * cannot be reassigned afterwards. Unlike const values, readonly fields are read at run time
 * rather than copied into calling assemblies, so changing a text here takes effect without
 * recompiling callers. Several entries are sentence fragments that only read as a full message
 * once other text is joined to them.
 */
namespace CustomerTradingSystem.Forex.Models
{
    public static class ForexTipMessages
    {
        /// <summary>
        /// 查询资金余额失败
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";
        /// <summary>
        /// 查询参考价格失败
        /// </summary>
        public static readonly string SearchPriceError = "查询参考价格失败";
        /// <summary>
        /// These query-failure texts follow the same short "query ... failed" pattern as the two
        /// documented entries above, and each is an independent field.
        /// </summary>
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";
        public static readonly string CurrTypeSameError = "买入币种不能与卖出币种相同";
        public static readonly string GetMaxAmtError = "获取最多可卖失败";
        public static readonly string GetProDataError = "查询持仓数据失败";
       

        //外汇交易校验
        public static readonly string Trade_CheckError1 = "请输入有效的交易金额！";
        public static readonly string Trade_CheckError2 = "金额必须为数字！";
        public static readonly string Trade_CheckError3 = "金额不能小于0！";
        /// <summary>
        /// Ends at "cannot exceed", and the trailing note says a digit count is appended. For
        /// example, appending 2 makes the text end in "不能超过2". The same pattern holds for
        /// Trade_CheckError13, 23, 27, 34, 35, 46, 47 and 55.
        /// </summary>
        public static readonly string Trade_CheckError4 = "金额小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError5 = "金额过大，请重新输入！";
        public static readonly string Trade_CheckError6 = "您输入的交易数量不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError7 = "交易数量过大，请重新输入！";
        public static readonly string Trade_CheckError8 = "您的卖出币种余额不足，请重新输入卖出金额！";
        public static readonly string Trade_CheckError9 = "您的余额不足，无法进行交易。";

        public static readonly string Trade_CheckError10 = "请输入有效的获利挂单价格！";
        public static readonly string Trade_CheckError11 = "获利挂单价格必须为数字！";
        public static readonly string Trade_CheckError12 = "输入的获利挂单价格不能小于0！";
        public static readonly string Trade_CheckError13 = "价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";
        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";
        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";

        public static readonly string Trade_CheckError18 = "请您输入手机号码！";
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";

        public static readonly string Trade_CheckError20 = "追加获利挂单价格必须为数字！";
        public static readonly string Trade_CheckError21 = "请输入有效的追加获利挂单价格！";
        public static readonly string Trade_CheckError22 = "输入的追加获利挂单价格不能小于0！";
        public static readonly string Trade_CheckError23 = "输入的追加获利挂单价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError24 = "追加止损挂单价格必须为数字！";
        public static readonly string Trade_CheckError25 = "请输入有效的追加止损挂单价格！";
        public static readonly string Trade_CheckError26 = "输入的追加止损挂单价格不能小于0！";
        public static readonly string Trade_CheckError27 = "输入的追加止损挂单价格小数点右边的位数不能超过";//+小数点位数

        public static readonly string Trade_CheckError28 = "请输入有效的首笔挂单价格！";
        public static readonly string Trade_CheckError29 = "请输入有效的次笔挂单价格！";
        public static readonly string Trade_CheckError30 = "首笔挂单价格必须为数字！";
        public static readonly string Trade_CheckError31 = "次笔挂单价格必须为数字！";
        public static readonly string Trade_CheckError32 = "输入的首笔挂单价格不能小于0！";
        public static readonly string Trade_CheckError33 = "输入的次笔挂单价格不能小于0！";
        public static readonly string Trade_CheckError34 = "输入的首笔挂单价格小数点右边的位数不能超过";//+小数点位数
        /// <summary>
        /// Together with Trade_CheckError59, this states the price format: at most 8 characters and
        /// at most four decimal places. The sample 1.2345 is 6 characters long, so it satisfies
        /// both.
        /// </summary>
        public static readonly string Trade_CheckError35 = "输入的次笔挂单价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError36 = "您输入的挂单价格与当前价格相同，请重新输入！";
        public static readonly string Trade_CheckError37 = "输入的次笔挂单价格应大于首笔挂单价格！";
        public static readonly string Trade_CheckError38 = "输入的首笔挂单价格应不等于当前价格！";

        public static readonly string Trade_CheckError39 = "您输入的交易数量大于最多可交易数量，请重新输入。";

        public static readonly string Trade_CheckError40 = "请输入有效的触发价格！";
        public static readonly string Trade_CheckError41 = "请输入有效的挂单价格！";
        public static readonly string Trade_CheckError42 = "触发价格必须为数字！";
        /// <summary>
        /// States the reverse of the ordering in Trade_CheckError37: here the second price must be
        /// below the first rather than above it.
        /// </summary>
        public static readonly string Trade_CheckError43 = "挂单价格必须为数字！";
        public static readonly string Trade_CheckError44 = "输入的触发价格不能小于0！";
        public static readonly string Trade_CheckError45 = "输入的挂单价格不能小于0！";
        public static readonly string Trade_CheckError46 = "输入的触发价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError47 = "输入的挂单价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError48 = "您输入的触发价格与当前价格相同，请重新输入！";
        public static readonly string Trade_CheckError49 = "您输入的挂单价格与触发价格相同，请重新输入！";

        public static readonly string Trade_CheckError50 = "您已选择此挂单品种，请重新选择！";

        public static readonly string Trade_CheckError51 = "您尚未选择挂单成交优先级较高的交易币种，请选择！";
        public static readonly string Trade_CheckError52 = "请输入有效的挂单价格！";
        public static readonly string Trade_CheckError53 = "挂单价格必须为数字！";
        public static readonly string Trade_CheckError54 = "输入的挂单价格不能小于0！";
        public static readonly string Trade_CheckError55 = "输入的挂单价格小数点右边的位数不能超过";//+小数点位数
        public static readonly string Trade_CheckError56 = "您未选择任何挂单品种，请选择！";
        public static readonly string Trade_CheckError57 = "您必须选择两个及以上交易品种进行交易。";
        public static readonly string Trade_CheckError58 = "挂单价格长度不能超过8，请重输！";
        public static readonly string Trade_CheckError59 = "挂单价格最多输入至小数点后第四位，如1.2345。";

        public static readonly string Trade_CheckError60 = "请输入正确金额！";
        /// <summary>
        /// Holds only the opening words of a sentence whose ending is in Trade_CheckError62. On its
        /// own it does not form a complete message, so the two are joined with other text in
        /// between.
        /// </summary>
        public static readonly string Trade_CheckError61 = "您的";
        public static readonly string Trade_CheckError62 = "余额不足，请重新输入挂单卖出金额！";
        public static readonly string Trade_CheckError63 = "请选择币种！";
        public static readonly string Trade_CheckError64 = "请输入金额！";
        public static readonly string Trade_CheckError65 = "本币种金额输入格式有误！请按如下格式输入，例：123.45。";
        public static readonly string Trade_CheckError66 = "您输入的交易金额应大于或等于最低交易金额，请重新输入。";
        public static readonly string Trade_CheckError67 = "您输入的交易金额不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError68 = "输入的次笔挂单价格应小于首笔挂单价格！";
        //外汇交易错误信息
        public static readonly string Trade_Error1 = "下单失败";
        /// <summary>
        /// Unlike Trade_Error1, this does not simply report failure; it asks the user to resubmit
        /// and to check the balance or today's details.
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";
        public static readonly string Trade_Error3 = "此币种对未开通，请重新选择";


        //平仓
        public static readonly string Pro_Error1 = "平仓失败";

        //撤单
        public static readonly string ResPro_Error1 = "撤销挂单失败";




        //小窗口切换消息
        public static readonly string SmallWindowChange_Error = "小窗切换失败";
    }
}
