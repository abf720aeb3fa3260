/*
 * Holds process-wide mutable state for foreign-currency trading and the types it is built from.
 * The static ForeignTwoValues fields start as empty strings, empty lists and dictionaries, and
 * DateTime.MinValue, so until something assigns them, readers see these defaults rather than null.
 * The product, currency and commission-type classes are plain string-property records that fill
 * those lists. ForeignTwoTipMessages keeps fixed Chinese user messages, some of which are sentence
 * prefixes that callers finish.
 */
using System.Collections.Generic;
using System;

namespace CustomerTradingSystem.ForeignTwo.Models
{
    public static class ForeignTwoValues
    {
        /// <summary>
        /// 刷新时间
        /// </summary>
        public static int QuoteRefreshTime = 30;
        /// <summary>
        /// Neither refresh field is readonly, unlike QuotePage, so any code can change the interval
        /// at run time. The two numbers carry no unit here and are not interchangeable.
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;

        /// <summary>
        /// 报价URL
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_ForeignTwoQueryRateCSOp";

        #region 服务器相关URL
        //获取数据相关
        public static DateTime TradeDate = DateTime.MinValue;
        /// <summary>
        /// Each page path starts empty, so a caller that builds a request before these are filled
        /// gets a path with no page part.
        /// </summary>
        public static string MyProPage = string.Empty;
        public static string QueryResPage = string.Empty;
        public static string RepealPage = string.Empty;
        public static string MyAcctInfo = string.Empty; //我的账户URL

        //交易相关
        public static string CountPricePath = string.Empty;

        //交易短信
        public static string immTran = string.Empty;//交易短信标志
        /// <summary>
        /// The SMS flags and fee are kept as raw strings, so callers compare or parse them
        /// themselves and must handle the empty default.
        /// </summary>
        public static string comTran = string.Empty;//挂单短信标志
        public static string ForeignSMSfeeAmount = string.Empty; //短信费金额
        public static string FeeName = string.Empty;     //短信费科目名称
        #endregion

        #region 本次会话using的变量
        /// <summary>
        /// 外币交易账户手机号
        /// </summary>
        public static string ForeignTwoMobilePhone = string.Empty;

        /// <summary>
        /// 外币交易账户借记卡号
        /// </summary>
        public static string ForeignTwoCardNum = string.Empty;

        /// <summary>
        /// 外币交易账户账户
        /// </summary>
        public static string ForeignTwoAcctNum = string.Empty;

        /// <summary>
        /// 保证金账户账户
        /// </summary>
        public static string ForeignTwoMarginAcctNum = string.Empty;

        /// <summary>
        /// 外币交易账户开户日期
        /// </summary>
        public static string ForeignTwoAcctOpenDate = string.Empty;


        /// <summary>
        /// Session flags and switches are strings rather than bools, so a test must match the exact
        /// string value stored, and the empty default matches neither a true nor a false value.
        /// </summary>
        public static string isFxBlackList = string.Empty;
        public static string isLoadForeignTwoAcct = string.Empty;
        public static string ForeignTwoTips = string.Empty;
        public static string ForeignOpenPath = string.Empty;
        public static string MyProActive = string.Empty;
        public static string MyResProActive = string.Empty;
        public static string MyRepealActive = string.Empty;

        /// <summary>
        /// ComAllType is the raw string of supported commission types; DicComAllType below is the
        /// keyed form, and nothing here keeps the two in step.
        /// </summary>
        public static string ComAllType = string.Empty;//委托交易支持类型

        /// <summary>
        /// Raw list of validity-period types, paired with DicAllEntrustTime in the same way
        /// ComAllType is paired with DicComAllType.
        /// </summary>
        public static string AllEntrustTime = string.Empty;//所有有效期类型

        public static string ForeignTipsSwitch = string.Empty;//友情提示开关

        #endregion

        #region 货币交易对
        /// <summary>
        /// 货币交易对
        /// </summary>
        public static List<ForeignTwoTradeProduct> ForeignTwoTradeProducts = new List<ForeignTwoTradeProduct>(); 
        #endregion

        #region 币种
        /// <summary>
        /// 从服务器加载下来的币种信息列表
        /// </summary>
        public static List<ForeignTwoCurrType> ForeignTwoCurrTypes = new List<ForeignTwoCurrType>();
        #endregion 币种

        #region 委托交易支持类型
        /// <summary>
        /// The field shares its name with its element type, so inside ForeignTwoValues the bare
        /// name ComTypeIcoll refers to this list.
        /// </summary>
        public static List<ComTypeIcoll> ComTypeIcoll = new List<ComTypeIcoll>();
        #endregion 委托交易可选择类型

        /// <summary>
        /// Dictionary&lt;string,string&gt; throws on Add with a key that is already present, so a
        /// reload must clear it or assign through the indexer.
        /// </summary>
        public static Dictionary<string, string> DicComAllType = new Dictionary<string, string>();//委托交易支持类型

        /// <summary>
        /// Built like DicComAllType, one entry per validity type, and it is subject to the same
        /// duplicate-key rule.
        /// </summary>
        public static Dictionary<string, string> DicAllEntrustTime = new Dictionary<string, string>();//所有有效期类型

    }

    #region 货币交易对
    /// <summary>
    /// 货币交易对
    /// </summary>
    public class ForeignTwoTradeProduct
    {
        /// <summary>
        /// Every field, including limits, steps and trade time, is a string, so amounts must be
        /// parsed before any numeric check such as the minimum-amount and step messages below.
        /// </summary>
        public string procode { get; set; }
        public string currs { get; set; }
        public string prosswr { get; set; }
        public string tradeTime { get; set; }
        public string limit_ins { get; set; }
        public string limit_com { get; set; }
        public string step_ins { get; set; }
        public string step_com { get; set; }
    }
    #endregion

    #region 币种
    /// <summary>
    /// 币种
    /// </summary>
    public class ForeignTwoCurrType
    {
        /// <summary>
        /// The sswr value is a string, so it must be parsed before it is used as a digit count.
        /// </summary>
        public string currType { get; set; }
        public string currCNName { get; set; }
        public string currENName { get; set; }
        public string sswr { get; set; }
    }
    #endregion 币种

    #region 委托交易可选择类型
    /// <summary>
    /// The property names match the DataMember names on ForeignTwoStayType, so the same comType,
    /// comName and entrustTime keys can fill either type.
    /// </summary>
    public class ComTypeIcoll
    {
        public string comType { get; set; }

        public string comName { get; set; }

        public string entrustTime { get; set; }

    }
    #endregion 委托交易支持类型
    #region 下拉列表适配类型
     /// <summary>
     /// 委托类型
     /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ForeignTwoStayType
    {
        /// <summary>
        /// The DataMember names map the serialized keys comType, comName and entrustTime onto
        /// differently named properties. Renaming a property is safe, but changing a Name breaks
        /// the mapping.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "comType")]
        public string StayTypeID { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "comName")]
        public string StayTypeDisplay { get; set; }
        [System.Runtime.Serialization.DataMember(Name = "entrustTime")]
        public string StayTime { get; set; }
    }

    /// <summary>
    /// 时效
    /// </summary>
    public class ForeignTwoStayTime
    {
        /// <summary>
        /// Both values are stored as given, and there is no check for null or empty.
        /// </summary>
        public ForeignTwoStayTime(string id, string display)
        {
            StayTimeID = id;
            StayTimeDisplay = display;
        }
        public string StayTimeID { get; set; }
        public string StayTimeDisplay { get; set; }
    }
    #endregion
    #region 持仓
    /// <summary>
    /// 持仓数据
    /// </summary>
    public class MyPro
    {
        /// <summary>
        /// The codes are strings, so compare cashSign with "0" or "1" and tradeDir with "1" or "2",
        /// not with numbers.
        /// </summary>
        public string currType { get; set; } // 币种代号 CUR-0
        public string cashSign { get; set; } // 钞汇标志  0钞 1汇
        public string amt { get; set; } // 交易金额
        public string tradeDir { get; set; } // 交易方向 1买2卖
    }
    #endregion 持仓

    #region 挂单
    /// <summary>
    /// 挂单数据
    /// </summary>
    public class MyResPro
    {
        /// <summary>
        /// The mode flag is a string code, so it is compared the same way as MyPro.tradeDir.
        /// </summary>
        public string commissionNo { get; set; } // 委托编号
        public string commissionModeFlag { get; set; } // 成交方式 1买入2卖出
    }
    #endregion 挂单

    #region 提示信息
    /// <summary>
    /// All members are static readonly strings, so they are read-only at run time and are meant for
    /// display.
    /// </summary>
    public static class ForeignTwoTipMessages
    {
        #region 持仓

        public static readonly string SearchBalanceError = "查询可用资金失败";//获取持仓申请金额上限error
        public static readonly string SearchRMBproportionError = "查询人民币保证金比例失败";//获取人民币保证金比例error
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";//获取美元保证金比例error
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";
        public static readonly string GetProDataError = "查询持仓数据失败";

        #endregion 持仓

        #region 交易

        public static readonly string Trade_CheckError1 = "请输入有效的交易金额！";
        public static readonly string Trade_CheckError2 = "金额必须为数字！";
        public static readonly string Trade_CheckError3 = "金额不能小于0！";
        /// <summary>
        /// The message ends mid-sentence, so the caller appends the allowed digit count and the
        /// rest of the text.
        /// </summary>
        public static readonly string Trade_CheckError4 = "金额小数点右边的位数不能超过";    // N位请务必全角
        public static readonly string Trade_CheckError5 = "您输入的挂单金额应大于或等于最低交易金额，请重新输入。";
        public static readonly string Trade_CheckError6 = "您输入的挂单金额不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError7 = "金额过大，请重新输入！";
        public static readonly string Trade_CheckError8 = "您的保证金账户和资金账户美元钞可用余额不足，请重新输入！";
        public static readonly string Trade_CheckError9 = "您的余额不足，无法进行交易。";
        public static readonly string Trade_CheckError10 = "请输入有效的获利挂单价格！";
        public static readonly string Trade_CheckError11 = "获利挂单价格必须为数字！";
        public static readonly string Trade_CheckError12 = "输入的获利挂单价格不能小于0！";
        /// <summary>
        /// Same prefix pattern as Trade_CheckError4, but for the take-profit price.
        /// </summary>
        public static readonly string Trade_CheckError13 = "价格小数点右边的位数不能超过";  // N位请务必全角
        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";
        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";
        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";
        public static readonly string Trade_CheckError17 = "输入的止损挂单价格小数点右边的位数不能超过";  // N位请务必全角
        public static readonly string Trade_CheckError18 = "请您输入手机号码！";
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";
        public static readonly string Trade_CheckError20 = "输入的挂单价格整数位不能超过8位！";
        /// <summary>
        /// Trade_CheckError21 and Trade_CheckError22 end at "greater than" and "less than", so the
        /// caller appends the bound price.
        /// </summary>
        public static readonly string Trade_CheckError21 = "挂单价格必须大于";
        public static readonly string Trade_CheckError22 = "挂单价格必须小于";
        /// <summary>
        /// Trade_CheckError23 and Trade_CheckError24 are the direct-trade versions of the
        /// pending-order checks in Trade_CheckError5 and Trade_CheckError6, so pick the pair that
        /// matches the order kind.
        /// </summary>
        public static readonly string Trade_CheckError23 = "您输入的交易金额应大于或等于最低交易金额，请重新输入。";
        public static readonly string Trade_CheckError24 = "您输入的交易金额不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError25 = "您的保证金账户和资金账户美元汇可用余额不足，请重新输入";
        public static readonly string Trade_CheckError26 = "您输入的挂单金额大于最多可交易金额，请重新输入。";    //外币挂单字典F0811（钞）
        public static readonly string Trade_CheckError27 = "您输入的交易金额大于最多可交易金额，请重新输入。";    //外币直接保证金交易字典F0902






        /// <summary>
        /// Generic order failure, kept apart from the timeout message, which tells the user to
        /// check the balance and today's details.
        /// </summary>
        public static readonly string Trade_Error1 = "下单失败";
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";
        public static readonly string Trade_Error3 = "此币种对未开通，请重新选择";

        #endregion 交易

        #region 持仓

        /// <summary>
        /// Shown when closing a position fails.
        /// </summary>
        public static readonly string Pro_Error1 = "平仓失败";

        #endregion 持仓

        #region 挂单

        /// <summary>
        /// Shown when cancelling a pending order fails.
        /// </summary>
        public static readonly string ResPro_Error1 = "撤销挂单失败";

        #endregion 挂单

        #region 钞汇

        /// <summary>
        /// Used when a record has no cash or remittance flag to read.
        /// </summary>
        public static readonly string CashSign_Error1 = "无钞汇标志";

        #endregion 钞汇

        #region 小窗

        /// <summary>
        /// Shown when switching to or from the small window fails.
        /// </summary>
        public static readonly string SmallWindowChange_Error = "小窗切换失败";

        #endregion 小窗
    }
    #endregion 提示信息
}
