using System.Collections.Generic;

namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 定义全局变量
    /// </summary>
    public static class FuturesGoldValues
    {
        /// <summary>
        /// 实时行情更新时间
        /// </summary>
        public static int QuoteRefreshTime = 30;

        /// <summary>
        /// 实时行情更新时间（从服务器获取）
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;

        /// <summary>
        /// 账户盈亏刷新时间
        /// </summary>
        public static int ProfitRefreshTime = 5;

        /// <summary>
        /// 获取实时行情接口
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_RealGoldGetMarketCSOp&TranFlag=2";

        /// <summary>
        /// 当前选中的持仓单数据
        /// </summary>
        public static string MyProPage = string.Empty;

        /// <summary>
        /// 账户信息（账户可用、持仓金额等）
        /// </summary>
        public static string MyAcctInfo = string.Empty;

        /// <summary>
        /// 账户余额
        /// </summary>
        public static string MyAcctBalancePath = string.Empty;

        /// <summary>
        /// 获取最多可交易数量接口
        /// </summary>
        public static string MaxOrderHandsInfo = string.Empty;

        /// <summary>
        /// 交易账户信息
        /// </summary>
        public static string MyRealGoldInfo = string.Empty;

        /// <summary>
        /// 回收或提取含税
        /// </summary>
        public static string MakeDefaultPath = string.Empty;

        /// <summary>
        /// 委托控制
        /// </summary>
        public static string comTran = string.Empty;

        /// <summary>
        /// 申请临时日投资额度
        /// </summary>
        public static string ApplyLimitPath = string.Empty;

        /// <summary>
        /// 交易手续费
        /// </summary>
        public static string messFee = string.Empty;

        /// <summary>
        /// 用户贵金属交易名称
        /// </summary>
        public static string FeeName = string.Empty;

        /// <summary>
        /// 选中的手机号
        /// </summary>
        public static string mobilenum = string.Empty;

        /// <summary>
        /// 绑定贵金属账户的信用卡
        /// </summary>
        public static string cardNum = string.Empty;

        /// <summary>
        /// 贵金属账户
        /// </summary>
        public static string goldNum = string.Empty;

        /// <summary>
        /// 贵金属账户
        /// </summary>
        public static string goldACC = string.Empty;

        /// <summary>
        /// 银行账号
        /// </summary>
        public static string acctNum = string.Empty;

        /// <summary>
        /// 当前挂单信息
        /// </summary>
        public static string MyResProActive = string.Empty;

        /// <summary>
        /// 当前撤单信息
        /// </summary>
        public static string MyRepealActive = string.Empty;

        /// <summary>
        /// 手工撤销挂单申请
        /// </summary>
        public static string QueryResPage = string.Empty;

        /// <summary>
        /// 手工撤销挂单申请
        /// </summary>
        public static string RepealPage = string.Empty;

        /// <summary>
        /// 行情刷新时间
        /// </summary>
        public static string refreshTime = string.Empty;

        /// <summary>
        /// 持仓盈亏刷新时间
        /// </summary>
        public static string positionProfitRefreshTime = "5";

        /// <summary>
        /// 判断账户是否存在透支
        /// </summary>
        public static string isOwe = string.Empty;

        /// <summary>
        /// 账户透支提示
        /// </summary>
        public static string isOweTips = string.Empty;

        /// <summary>
        /// 默认交易的品种
        /// </summary>
        public static string FuturesGoldDefaultType = string.Empty;

        /// <summary>
        /// 质押
        /// </summary>
        public static string JGPage = string.Empty;

        /// <summary>
        /// 账户详情
        /// </summary>
        public static string MyFutureGoldPage = string.Empty;

        /// <summary>
        /// 修改额度提示
        /// </summary>
        public static string ChangeLimitTips = string.Empty;

        /// <summary>
        /// 用户是否需要弹出协议到期提示框
        /// 0：不提示
        /// 1：提示
        /// </summary>
        public static string isShowProtocolExpiredTips = "0";

        /// <summary>
        /// 协议到期提示内容
        /// </summary>
        public static string ProtocolExpiredTips = "";

        /// <summary>
        /// 用户是否需要弹出风险提示框
        /// 0：不提示
        /// 1：提示
        /// </summary>
        public static string isShowRiskExpiredTips = "0";

        /// <summary>
        /// 风险提示内容
        /// 为XML类型
        /// </summary>
        public static string RiskExpiredTips = "";

        /// <summary>
        /// 品种信息
        /// </summary>
        public static List<FuturesGoldTradeProduct> FuturesGoldTradeProducts = new List<FuturesGoldTradeProduct>();
    }
}
