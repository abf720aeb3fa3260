using System;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// Shared mutable session state: every field is a plain static, so any screen can overwrite it
    /// and all screens see the latest value.
    /// </summary>
    public static class AcctMetalValues
    {
        /// <summary>
        /// 主界面行情品种刷新时间
        /// </summary>
        public static int QuoteRefreshTime = 30;

        /// <summary>
        /// 从右侧行情列表获取其他品种行情的刷新时间
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;

        /// <summary>
        /// 行情查询页面（主界面行情和右侧行情）
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_GoldQueryPriceCSOp";

        /// <summary>
        /// 交易日期
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;

        /// <summary>
        /// 设为立即交易窗口为默认页面的页面
        /// </summary>
        public static string MakeDefaultPage = string.Empty;

        /// <summary>
        /// 杠杆交易持仓页面
        /// </summary>
        public static string MyProPage = string.Empty;

        /// <summary>
        /// 账户贵金属页面
        /// </summary>
        public static string MyAcctGoldPage = string.Empty;

        /// <summary>
        /// 账户贵金属行情查询页面
        /// </summary>
        public static string MyGoldPricePage = string.Empty;

        //使用参数赋值
        /// <summary>
        /// 交易页面
        /// </summary>
        public static string AcctGoldTran = string.Empty;

        /// <summary>
        /// 杠杆交易挂单页面
        /// </summary>
        public static string AcctGoldEntrustTran = string.Empty;

        /// <summary>
        /// 手续费百分比
        /// </summary>
        public static string Fee = string.Empty;
        /// <summary>
        /// 手续费收取方式名称
        /// </summary>
        public static string FeeName = string.Empty;
        /// <summary>
        /// 手机号码
        /// </summary>
        public static string MobileNo = string.Empty;
        /// <summary>
        /// 借记卡
        /// </summary>
        public static string AcctGoldCard = string.Empty;
        /// <summary>
        /// 借记卡 卡号+钱包号
        /// </summary>
        public static string AcctGoldCardAcctNo = string.Empty;


        /// <summary>
        /// 贵金账号
        /// </summary>
        public static string AcctGoldAcctNo = string.Empty;
        /// <summary>
        /// 保证金账号
        /// </summary>
        public static string AcctGoldMarginAcctNum = string.Empty;
        /// <summary>
        /// 持仓查询状态（持仓已生效数据）
        /// </summary>
        public static string MyProActive = string.Empty;

        /// <summary>
        /// 现货开立日期，取登录时候返回的账户信息中的openDate，开立日期小于读取行情表结果集的相关账期时间时，拿前一账期的报价作为当日开盘价。
        /// </summary>
        public static string OpenDate = string.Empty;
        /// <summary>
        /// 现货交易状态（挂单）
        /// </summary>
        public static string MyResProActive = string.Empty;

        /// <summary>
        /// 现货交易状态（挂单）
        /// </summary>
        public static string MyRepealActive = string.Empty;
        /// <summary>
        /// 挂单待生效数据
        /// </summary>
        public static string MyResProWait = string.Empty;
        /// <summary>
        /// 双向挂单交易的组合单品种名称
        /// </summary>
        public static string ComUnite = string.Empty;
        /// <summary>
        /// 挂单查询已完成数据
        /// </summary>
        public static string QueryResPage = string.Empty;
        /// <summary>
        /// 撤销挂单页面(挂单待生效）
        /// </summary>
        public static string RepealPage = string.Empty;


        /// <summary>
        /// 账户贵金属产品是否允许实时买入的标志位 0表示不允许 1表示允许
        /// </summary>
        public static string isimmebuy = string.Empty;
        /// <summary>
        /// 账户贵金属产品是否允许实时卖出的标志位 0表示不允许 1表示允许
        /// </summary>
        public static string isimmesell = string.Empty;
        /// <summary>
        /// 账户贵金属产品是否允许挂单买入的标志位 0表示不允许 1表示允许
        /// </summary>
        public static string iscommbuy = string.Empty;
        /// <summary>
        /// 账户贵金属产品是否允许挂单卖出的标志位 0表示不允许 1表示允许
        /// </summary>
        public static string iscommsell = string.Empty;
        /// <summary>
        /// 账户贵金属是否开立的标示 T代表已经开立 F代表未开立
        /// </summary>
        public static string investAcctStat = string.Empty;
        /// <summary>
        /// 签订[贵金属账户业务总协议]提示语
        /// </summary>
        public static string SignAgreementTips = string.Empty;
        /// <summary>
        /// 签订[贵金属账户业务总协议]页面
        /// </summary>
        public static string SignAgreementPage = string.Empty;
        /// <summary>
        /// 交易策略类型（开仓：01平仓：02获利挂单：06止损挂单：07首笔挂单：08次笔挂单：09追加获利挂单：10追加止损挂单：11实时锁定：12挂单锁定：15双向开仓：16双向平仓：17）
        /// </summary>
        public static string ComAllType = string.Empty;
        /// <summary>
        /// 标志当前选择的交易种类是否是无钞汇交易品种 值为1时 是无钞汇交易品种 调用快速下单窗口 其他值 先交钱买钞汇 调用原下单窗口
        /// </summary>
        public static string cashSign_S = string.Empty;
        /// <summary>
        /// 交易品种列表
        /// </summary>
        public static List<AcctMetalTradeProduct> AcctMetalTradeProducts = new List<AcctMetalTradeProduct>();

        /// <summary>
        /// 交易交易日期对应关系信息
        /// </summary>
        public static string fmtaComInfo_match_trade = string.Empty;
        /// <summary>
        /// 申请基金页面
        /// </summary>
        public static string FundsApplyPage = string.Empty;

        /// <summary>
        /// 杠杆交易的提交时间
        /// </summary>
        public static string qurryDeRate = string.Empty;

        /// <summary>
        /// 杠杆交易界面如果变汇率是否需要查询汇率 0：本地计算 1：访问后台获取
        /// </summary>
        public static string isAreaDeRate = "0";

        /// <summary>
        /// 风险承受能力测试页面地址
        /// </summary>
        public static string RiskTestPage = string.Empty;

        /// <summary>
        /// 绑定事件
        /// </summary>
        public static bool isBindEvent = false;
    }
}
