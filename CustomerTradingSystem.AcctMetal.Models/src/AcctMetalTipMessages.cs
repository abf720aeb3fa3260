namespace CustomerTradingSystem.AcctMetal.Models
{
	/// <summary>
	/// 账户贵金属系统提示信息
	/// </summary>
    public static class AcctMetalTipMessages
    {
        /// <summary>
        /// 查询可用额
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";

        /// <summary>
        /// 查询人民币保证金信息
        /// </summary>
        public static readonly string SearchRMBproportionError = "查询人民币保证金比例失败";

        /// <summary>
        /// 查询美元保证金信息
        /// </summary>
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";

        /// <summary>
        /// 获取最多可交易数量
        /// </summary>
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";

        /// <summary>
        /// 获取持仓信息
        /// </summary>
        public static readonly string GetProDataError = "查询持仓数据失败";

        /// <summary>
        /// 交易前台验证错误信息 请输入交易数量！ 
        /// </summary>
        public static readonly string Trade_CheckError1 = "请您输入有效的交易数量！";
        /// <summary>
        /// 交易前台验证错误信息 交易数量必须为数字！
        /// </summary>
        public static readonly string Trade_CheckError2 = "交易数量必须为数字！";
        /// <summary>
        /// 交易前台验证错误信息 输入的交易数量不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError3 = "输入的交易数量不能小于0！";
        /// <summary>
        /// 交易前台验证错误信息 输入的交易数量小数点面的位数不能超过8
        /// </summary>
        public static readonly string Trade_CheckError4 = "输入的交易数量小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证错误信息 交易数量太小  最小交易份额为份额名称 basicSign
        /// </summary>
        public static readonly string Trade_CheckError5 = "您输入的交易数量应大于或等于最低交易数量，请重新输入。";
        /// <summary>
        /// 交易前台验证错误信息 您输入的交易数量不符合最小交易单位的要求，请重新输入。
        /// 
        /// </summary>
        public static readonly string Trade_CheckError6 = "您输入的交易数量不符合最小交易单位的要求，请重新输入。";
        /// <summary>
        /// 交易前台验证错误信息 交易数量太大
        /// </summary>
        public static readonly string Trade_CheckError7 = "交易数量过大，请重新输入！";

        /// <summary>
        /// 交易前台验证-余额不足1
        /// </summary>
        public static readonly string Trade_CheckError8 = "您的余额不足，无法进行交易。";
        /// <summary>
        /// 交易前台验证-余额不足2
        /// </summary>
        public static readonly string Trade_CheckError9 = "您的余额不足，无法进行交易。";
        /// <summary>
        /// 交易前台验证 请输入有效的获利挂单价格
        /// </summary>
        public static readonly string Trade_CheckError10 = "请输入有效的获利挂单价格！";
        /// <summary>
        /// 交易前台验证 获利挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError11 = "获利挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 输入的获利挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError12 = "输入的获利挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的获利挂单价格小数点面的位数不能超过
        /// </summary>
        public static readonly string Trade_CheckError13 = "输入的获利挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 请输入有效的止损挂单价格
        /// </summary>
        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";
        /// <summary>
        /// 交易前台验证 止损挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 输入的止损挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的止损挂单价格小数点面的位数不能超过
        /// </summary>
        public static readonly string Trade_CheckError17 = "输入的止损挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 手机号不能为空
        /// </summary>
        public static readonly string Trade_CheckError18 = "请您输入手机号码！";
        /// <summary>
        /// 交易前台验证 手机号格式不对
        /// </summary>
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";

        /// <summary>
        /// 交易前台验证 追加获利挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError20 = "追加获利挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 请输入有效的追加获利挂单价格
        /// </summary>
        public static readonly string Trade_CheckError21 = "请输入有效的追加获利挂单价格！";
        /// <summary>
        /// 交易前台验证 输入的追加获利挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError22 = "输入的追加获利挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的追加获利挂单价格小数点面的位数不能超过8
        /// </summary>
        public static readonly string Trade_CheckError23 = "输入的追加获利挂单价格小数点右边的位数不能超过";

        /// <summary>
        /// 交易前台验证 追加止损挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError24 = "追加止损挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 请输入有效的追加止损挂单价格
        /// </summary>
        public static readonly string Trade_CheckError25 = "请输入有效的追加止损挂单价格！";
        /// <summary>
        /// 交易前台验证 输入的追加止损挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError26 = "输入的追加止损挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的追加止损挂单价格小数点面的位数不能超过
        /// </summary>
        public static readonly string Trade_CheckError27 = "输入的追加止损挂单价格小数点右边的位数不能超过";

        /// <summary>
        /// 交易前台验证 首笔挂单价格必须为数字！
        /// </summary> 
        public static readonly string Trade_CheckError28 = "请输入有效的首笔挂单价格！";
        /// <summary>
        /// 交易前台验证 次笔挂单价格必须为数字！
        /// </summary> 
        public static readonly string Trade_CheckError29 = "请输入有效的次笔挂单价格！";
        /// <summary>
        /// 交易前台验证 首笔挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError30 = "首笔挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 次笔挂单价格必须为数字！ 
        /// </summary>
        public static readonly string Trade_CheckError31 = "次笔挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 输入的首笔挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError32 = "输入的首笔挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的次笔挂单价格不能小于0！
        /// </summary>
        public static readonly string Trade_CheckError33 = "输入的次笔挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的首笔挂单价格小数点面的位数不能超过8
        /// </summary>
        public static readonly string Trade_CheckError34 = "输入的首笔挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 输入的次笔挂单价格小数点面的位数不能超过8
        /// </summary>
        public static readonly string Trade_CheckError35 = "输入的次笔挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 输入的双向挂单次笔挂单价格应大于首笔挂单价格
        /// </summary>
        public static readonly string Trade_CheckError36 = "您输入的次笔挂单价格应大于首笔挂单价格！";
        /// <summary>
        /// 交易前台验证 输入的双向挂单次笔挂单价格应小于首笔挂单价格
        /// </summary>
        public static readonly string Trade_CheckError37 = "您输入的次笔挂单价格应小于首笔挂单价格！";
        /// <summary>
        /// 输入的双向挂单首笔挂单价格不能和当前价格相同
        /// </summary>
        public static readonly string Trade_CheckError38 = "输入的首笔挂单价格应不等于当前价格！";
        /// <summary>
        /// 交易前台验证 交易数量大于最多可交易数量
        /// </summary>
        public static readonly string Trade_CheckError39 = "您输入的交易数量大于最多可交易数量，请重新输入。";
        /// <summary>
        /// 交易前台验证 请输入有效的触发价格
        /// </summary>
        public static readonly string Trade_CheckError40 = "请输入有效的触发价格！";
        /// <summary>
        /// 交易前台验证 请输入有效的挂单价格
        /// </summary>
        public static readonly string Trade_CheckError41 = "请输入有效的挂单价格！";
        /// <summary>
        /// 交易前台验证 触发价格必须为数字
        /// </summary>
        public static readonly string Trade_CheckError42 = "触发价格必须为数字！";
        /// <summary>
        /// 交易前台验证 挂单价格必须为数字
        /// </summary>
        public static readonly string Trade_CheckError43 = "挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 输入的触发价格不能小于0
        /// </summary>
        public static readonly string Trade_CheckError44 = "输入的触发价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的挂单价格不能小于0
        /// </summary>
        public static readonly string Trade_CheckError45 = "输入的挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的触发价格格式不对，小数点右面的只能有有规定的位数。
        /// </summary>
        public static readonly string Trade_CheckError46 = "输入的触发价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 输入的挂单价格格式不对，小数点右面的只能有有规定的位数。
        /// </summary> 
        public static readonly string Trade_CheckError47 = "输入的挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 输入的触发价格不能与当前价格相同
        /// </summary>
        public static readonly string Trade_CheckError48 = "您输入的触发价格与当前行情相同，请重新输入！";
        /// <summary>
        /// 交易前台验证 输入的挂单价格不能与触发价格相同
        /// </summary>
        public static readonly string Trade_CheckError49 = "您输入的挂单价格不能和触发价格相同，请重新输入！";
        /// <summary>
        /// 交易前台验证 已选择的挂单种类不能再选
        /// </summary>
        public static readonly string Trade_CheckError50 = "您已选择此挂单品种，请重新选择！";
        /// <summary>
        /// 交易前台验证 需要按顺序选择挂单品种
        /// </summary>
        public static readonly string Trade_CheckError51 = "请按顺序依次选择挂单品种！";
        /// <summary>
        /// 交易前台验证 请输入有效的挂单价格
        /// </summary>
        public static readonly string Trade_CheckError52 = "请输入有效的挂单价格！";
        /// <summary>
        /// 交易前台验证 挂单价格必须为数字
        /// </summary>
        public static readonly string Trade_CheckError53 = "挂单价格必须为数字！";
        /// <summary>
        /// 交易前台验证 输入的挂单价格不能小于0
        /// </summary>
        public static readonly string Trade_CheckError54 = "输入的挂单价格不能小于0！";
        /// <summary>
        /// 交易前台验证 输入的触发价格格式不对，小数点右面的只能有有规定的位数。
        /// </summary> 
        public static readonly string Trade_CheckError55 = "输入的挂单价格小数点右边的位数不能超过";
        /// <summary>
        /// 交易前台验证 输入的挂单价格不能与触发价格相同
        /// </summary> 
        public static readonly string Trade_CheckError56 = "您未选择任何挂单品种，请选择！";
        /// <summary>
        /// 交易前台验证 挂单账户贵金属未选择任何交易品种
        /// </summary> 
        public static readonly string Trade_CheckError57 = "您必须选择两个及以上交易品种进行交易。";
        /// <summary>
        /// 交易前台验证 挂单账户贵金属未选择任何交易品种
        /// </summary>
        public static readonly string Trade_CheckError58 = "请您选择双向挂单追加方向！";
        /// <summary>
        /// 交易前台验证  交易金额过大
        /// </summary>
        public static readonly string Trade_CheckError59 = "您";
        /// <summary>
        /// 交易前台验证  交易金额过大
        /// </summary>
        public static readonly string Trade_CheckError60 = "的交易金额过大，请重新输入挂单数量和挂单价格。";
        /// <summary>
        /// 交易前台验证  份额不足
        /// </summary>
        public static readonly string Trade_CheckError61 = "您的";
        /// <summary>
        /// 交易前台验证  份额不足
        /// </summary>
        public static readonly string Trade_CheckError62 = "份额不足，请重新输入挂单数量。";
        /// <summary>
        /// 交易前台验证  变金属暂不支持挂单
        /// </summary>
        public static readonly string Trade_CheckError63 = "您选择的";
        /// <summary>
        /// 交易前台验证  变金属暂不支持挂单
        /// </summary>
        public static readonly string Trade_CheckError64 = "贵金属暂不支持此挂单交易，请重新选择。";
        /// <summary>
        /// 交易前台验证 交易数量太小  最小交易份额为份额名称 basicSign
        /// </summary>
        public static readonly string Trade_CheckError65 = "您输入的交易数量应大于最低交易数量，请重新输入。";

        /// <summary>
        /// 账户贵金属交易后台错误信息
        /// </summary>
        public static readonly string Trade_Error1 = "下单失败";
        /// <summary>
        /// 账户贵金属交易读超时错误信息
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";
        /// <summary>
        /// 账户贵金属平仓后台错误信息
        /// </summary>
        public static readonly string Pro_Error1 = "平仓失败";
        /// <summary>
        /// 账户贵金属持仓页面撤销挂单后台错误信息
        /// </summary>
        public static readonly string ResPro_Error1 = "撤销挂单失败";

        /// <summary>
        /// 账户贵金属报文返回时无钞汇标识为空
        /// </summary>
        public static readonly string CashSign_Error1 = "无钞汇标志";

        /// <summary>
        /// 切换到账户贵金属交易页面时，必须要在窗口初始化之后才能切换
        /// </summary>
        public static readonly string TradeTime_Error1 = "对不起，该交易品种当前为非交易时间";
        /// <summary>
        /// 切换到账户贵金属交易页面时，小窗切换失败的提示信息
        /// </summary>
        public static readonly string SmallWindowChange_Error = "小窗切换失败";
    } 
}
