using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace CustomerTradingSystem.AcctFX.Models
{
    /// <summary>
    /// Process-wide state shared by every form; fields are mutable statics with no locking, so they
    /// are written and read on the UI thread.
    /// </summary>
    public static class AcctFXValues
    {
        #region 局部静态变量
        /// <summary>
        /// 行情刷新时间
        /// </summary>
        public static int QuoteRefreshTime = 30;
        /// <summary>
        /// 行情刷新时间(行情页)
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;
        #endregion

        #region 账户汇市全局变量
        #region 路径
        /// <summary>
        /// 行情路径
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_AcctFXQueryRateCSOp";
        /// <summary>
        /// 风险控制查询路径
        /// </summary>
        public static string QueryLimitSwitch = string.Empty;
        /// <summary>
        /// Paths are empty until loaded from the server at login; a request built before then has
        /// no path.
        /// </summary>
        public static string QueryLimitSwitchSave = string.Empty;
        public static string QueryLimitPage = string.Empty;
        /// <summary>
        /// 汇市查询我的持仓
        /// </summary>
        public static string MyProPage = string.Empty;
        /// <summary>
        /// 取账户信息
        /// </summary>
        public static string MyAcctInfo = string.Empty;
        /// <summary>
        /// Second account-info path kept alongside MyAcctInfo; both start empty.
        /// </summary>
        public static string MyAcctInfoDw = string.Empty;
        /// <summary>
        /// 计算价格
        /// </summary>
        public static string CountPricePath = string.Empty;
        /// <summary>
        /// 设默认开关
        /// </summary>
        public static string MakeDefaultPath = string.Empty;
        /// <summary>
        /// 银行需重新取值的字段
        /// </summary>
        public static string immTran = string.Empty;//当前账户币种的取值
        /// <summary>
        /// Like immTran, this holds a value for the current account's currency and must be refilled
        /// when the account changes.
        /// </summary>
        public static string comTran = string.Empty;//当前账户币种的取值
        public static string acctFxSMSfeeAmount = string.Empty;
        public static string FeeName = string.Empty;
        public static string mobileNum = string.Empty;
        #region 当前账户信息
        /// <summary>
        /// 当前账户的常用借记卡号
        /// </summary>
        public static string AcctFxCardAcctNo = string.Empty;
        /// <summary>
        /// 当前账户
        /// </summary>
        public static string AcctFxAcctNo = string.Empty;
        /// <summary>
        /// 当前账户的保证金主账号
        /// </summary>
        public static string AcctFxMarginAcctNum = string.Empty;
        /// <summary>
        /// 当前账户开户日期
        /// </summary>
        public static string AcctFxOpenDate = string.Empty;
        /// <summary>
        /// 当前账户是否黑名单
        /// </summary>
        public static string isAcctFxBlacklist = string.Empty;
        #endregion

        /// <summary>
        /// 我的持仓
        /// </summary>
        public static string MyProActive = string.Empty;
        /// <summary>
        /// 已持仓查询
        /// </summary>
        public static string MyResProActive = string.Empty;
        /// <summary>
        /// 我的挂单
        /// </summary>
        public static string MyRepealActive = string.Empty;

        /// <summary>
        /// 挂单路径
        /// </summary>
        public static string QueryResPage = string.Empty;
        /// <summary>
        /// 撤单路径
        /// </summary>
        public static string RepealPage = string.Empty;
        #endregion

        #region 交易时间
        /// <summary>
        /// 交易日期
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;
        /// <summary>
        /// 查询汇市交易时间提示信息
        /// </summary>
        public static string acctFXTradeTimeErrorMsg = string.Empty;
        #endregion
        #region 汇市交易产品定义
        /// <summary>
        /// 最小交易单位--暂用
        /// </summary>
        public static string AcctFXUnit = "100";
        /// <summary>
        /// 账户汇市所有挂单类型
        /// </summary>
        public static string ComAllType = string.Empty;
        /// <summary>
        /// 账户汇市所有挂单时间
        /// </summary>
        public static string AllEntrustTime = string.Empty;
        /// <summary>
        /// Open-account flag, its tip text and its path start empty and are filled together.
        /// </summary>
        public static string OpenAcctFlag = string.Empty;
        public static string OpenAcctFlagTips = string.Empty;
        public static string OpenAcctFlagPath = string.Empty;
        /// <summary>
        /// 账户汇市币种信息
        /// </summary>
        public static List<AcctFXTradeProduct> AcctFXTradeProducts = new List<AcctFXTradeProduct>();
        /// <summary>
        /// 账户汇市产品所有挂单信息
        /// </summary>
        public static List<ComTypeIcoll> AcctFXComTypeIcoll = new List<ComTypeIcoll>();
        /// <summary>
        /// 账户汇市所有挂单类型和类型
        /// </summary>
        public static List<AcctFXStayType> AcctFXStayTypes = new List<AcctFXStayType>();
        /// <summary>
        /// 账户汇市所有挂单类型字典
        /// </summary>
        public static Dictionary<string, string> DicComAllType = new Dictionary<string, string>();
        /// <summary>
        /// 账户汇市所有挂单时间字典
        /// </summary>
        public static Dictionary<string, string> DicAllEntrustTime = new Dictionary<string, string>();
        /// <summary>
        /// 币种交易对下挂单明细
        /// </summary>
        public static string fmtaComInfo_match_trade = string.Empty;
        #endregion
        #region 账户汇市资金调拨
        /// <summary>
        /// 汇与资金调拨路径
        /// </summary>
        public static string FundsApplyPage = string.Empty;
        #endregion
        #region 账户汇市额度调整
        /// <summary>
        /// 查询单位扣率
        /// </summary>
        public static string qurryDeRate = string.Empty;
        /// <summary>
        /// 是否开通扣率下浮
        /// </summary>
        public static string isAreaDeRate = "0";
        #endregion
        /// <summary>
        /// 风险测评
        /// </summary>
        public static string RiskTestPage = string.Empty;
       

        #region 交易快捷键绑定
        /// <summary>
        /// 快捷键绑定提示
        /// </summary>
        public static bool isBindEvent = false;
        #endregion
        #endregion
    }
    /// <summary>
    /// 账户汇市交易产品实体
    /// </summary>
    public class AcctFXTradeProduct
    {
        /// <summary>
        /// 币种ID
        /// </summary>
        public string productID { get; set; }
        /// <summary>
        /// 币种名称
        /// </summary>
        public string productName { get; set; }
        /// <summary>
        /// 是否为默认选择的币种
        /// </summary>
        public string defaultFlag { get; set; }
        /// <summary>
        /// 投资币种类型  0-外钞，1-本外币。银行设置外钞为其他交易币种
        /// </summary>
        public string investCurrType { get; set; }
        //投资币种种类名称，本外币/外钞
        public string investCurrTypeName { get; set; }
        /// <summary>
        /// 敞口
        /// </summary>
        public string sswr { get; set; }
        /// <summary>
        /// 产品敞口
        /// </summary>
        public string prosswr { get; set; }
        /// <summary>
        /// 交易币种
        /// </summary>
        public string tradeCurr { get; set; }
        /// <summary>
        /// 币种单位
        /// </summary>
        public string currunit { get; set; }
        /// <summary>
        /// 获取时间股
        /// </summary>
        public string TradeTime { get; set; }
        /// <summary>
        /// 即时买入最小交易额
        /// </summary>
        public string minAmt_imme_buy { get; set; }
        /// <summary>
        /// 即时买入最小交易计量额
        /// </summary>
        public string step_imme_buy { get; set; }
        /// <summary>
        /// 即时卖出最小交易额
        /// </summary>
        public string minAmt_imme_sell { get; set; }
        /// <summary>
        /// 即时卖出最小交易计量额
        /// </summary>
        public string step_imme_sell { get; set; }
        /// <summary>
        /// 委托买入最小交易额
        /// </summary>
        public string minAmt_entrust_buy { get; set; }
        /// <summary>
        /// 委托买入最小交易计量额
        /// </summary>
        public string step_entrust_buy { get; set; }
        /// <summary>
        /// 委托卖出最小交易额
        /// </summary>
        public string minAmt_entrust_sell { get; set; }
        /// <summary>
        /// 委托卖出最小交易计量额
        /// </summary>
        public string step_entrust_sell { get; set; }
        /// <summary>
        /// 活动期间标志
        /// </summary>
        public string spc_time_flag { get; set; }
    }

    /// <summary>
    /// 币种/所有挂单类型实体
    /// </summary>
    public class ComTypeIcoll
    {
        /// <summary>
        /// 币种编号
        /// </summary>
        public string productID { get; set; }
        /// <summary>
        /// 币种挂单类型
        /// </summary>
        public string comType { get; set; }
        /// <summary>
        /// 挂单时间
        /// </summary>
        public string entrustTime { get; set; }
    }

    //所有挂单类型
    [DataContract]
    public class AcctFXStayType
    {
        /// <summary>
        /// 类型Id
        /// </summary>
        [DataMember(Name = "comType")]
        public string StayTypeID { get; set; }
        /// <summary>
        /// 类型名
        /// </summary>
        [DataMember(Name = "comName")]
        public string StayTypeDisplay { get; set; }
        /// <summary>
        /// 挂单有效时间
        /// </summary>
        [DataMember(Name = "entrustTime")]
        public string StayTime { get; set; }
    }

    //所有挂单时间
    public class AcctFXStayTime
    {
        /// <summary>
        /// Pairs a time id with its display text for list binding; neither value is checked here.
        /// </summary>
        public AcctFXStayTime(string id, string display)
        {
            StayTimeID = id;
            StayTimeDisplay = display;
        }
        /// <summary>
        /// 时间Id
        /// </summary>
        public string StayTimeID { get; set; }
        /// <summary>
        /// 时间名
        /// </summary>
        public string StayTimeDisplay { get; set; }
    }
}
