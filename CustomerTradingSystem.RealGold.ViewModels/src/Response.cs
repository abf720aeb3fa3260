using System.Collections.Generic;

namespace CustomerTradingSystem.RealGold.ViewModels
{
    /// <summary>
    /// RealGoldAccountResponse的回复类
    /// </summary>
    public class RealGoldAccountResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 交易账户信息
        /// </summary>
        public List<RealGoldAccountBalance> Balances { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string CurrName { get; set; }

        /// <summary>
        /// 可用金额中文（仅显示）
        /// </summary>
        public string CashSignCN { get; set; }

        /// <summary>
        /// 可用金额，币种金额
        /// </summary>
        public string CashSign { get; set; }

        /// <summary>
        /// 质押商品
        /// </summary>
        public string GuaraPro { get; set; }

        /// <summary>
        /// 质押余额
        /// </summary>
        public string GuaraBalance { get; set; }
    }

    /// <summary>
    /// bases
    /// </summary>
    public class RealGoldAccountBalance
    {
        /// <summary>
        /// 余额
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 交易币种
        /// </summary>
        public string currType { get; set; }

        /// <summary>
        /// 交易币种中文
        /// </summary>
        public string currTypeCN { get; set; }

        /// <summary>
        /// 可用金额，币种金额
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string currTypeDis { get; set; }

        /// <summary>
        /// 可用额度
        /// </summary>
        public string usableAmt { get; set; }
    }

    /// <summary>
    /// RealGoldProRequest的回复类
    /// </summary>
    public class RealGoldProResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 无数据提示-隔夜黄金
        /// </summary>
        public string NoDataTips { get; set; }

        /// <summary>
        /// 每种黄金持仓资产
        /// </summary>
        public string AllMoney { get; set; }

        /// <summary>
        /// 交易账户信息
        /// </summary>
        public List<RealGoldPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// 交易账户总信息
        /// </summary>
        public RealGoldPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// bases
    /// </summary>
    public class RealGoldPro_ProductIcoll
    {
        /// <summary>
        /// 第一行的数据对象数组
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// bases
    /// </summary>
    public class RealGoldPro_ProductIcollEx
    {
        /// <summary>
        /// 开通中财登机构存管
        /// </summary>
        public string INSTID { get; set; }

        /// <summary>
        /// 可查看持仓（包含之前已申请提货的商品)
        /// </summary>
        public string AVLSTORG { get; set; }

        /// <summary>
        /// 是否有交易，当发送1后，才可交易 
        /// </summary>
        public string tradeFlag { get; set; }

        /// <summary>
        /// 交易时段标识 0非交易时段 1交易时段 2盘前 3休市
        /// </summary>
        public string ExtractGoldParam { get; set; }
    }

    /// <summary>
    /// RealGoldResProRequest的回复类
    /// </summary>
    public class RealGoldResProResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 无数据提示-隔夜黄金
        /// </summary>
        public string NoDataTips { get; set; }

        /// <summary>
        /// 更多标识
        /// </summary>
        public string MoreFlag { get; set; }

        /// <summary>
        /// 更多页面
        /// </summary>
        public string MorePage { get; set; }

        /// <summary>
        /// 交易账户信息
        /// </summary>
        public List<RealGoldResPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// 交易账户总信息
        /// </summary>
        public RealGoldResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// bases
    /// </summary>
    public class RealGoldResPro_ProductIcoll
    {
        /// <summary>
        /// 第一行的数据对象数组
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// bases
    /// </summary>
    public class RealGoldResPro_ProductIcollEx
    {
        /// <summary>
        /// 可查看持仓（包含之前已申请提货的商品)
        /// </summary>
        public string commissionNum { get; set; }
    }

    /// <summary>
    /// RealGoldRepealRequest的回复类
    /// </summary>
    public class RealGoldRepealResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 交易信息
        /// </summary>
        public string PassFlag { get; set; }

        /// <summary>
        /// 确认信息
        /// </summary>
        public string ConfirmData { get; set; }
    }


    /// <summary>
    /// RealGoldRepealResultRequest的回复类
    /// </summary>
    public class RealGoldRepealResultResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// RealGoldTradeLongRequest的回复类
    /// </summary>
    public class RealGoldTradeLongResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 黄金持仓
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        /// 账户资金
        /// </summary>
        public string MyAcctInfo { get; set; }

        /// <summary>
        /// 黄金账户
        /// </summary>
        public string MyAcctBalancePath { get; set; }

        /// <summary>
        /// 设置默认交易品种地址
        /// </summary>
        public string MakeDefaultPath { get; set; }

        /// <summary>
        /// 黄金取消链接地址
        /// </summary>
        public string ExtractGoldPath { get; set; }

        /// <summary>
        /// 黄金交易链接地址
        /// </summary>
        public string comTran { get; set; }

        /// <summary>
        /// 管理费
        /// </summary>
        public string messFee { get; set; }

        /// <summary>
        /// 管理费
        /// </summary>
        public string FeeName { get; set; }
        
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobilenum { get; set; }

        /// <summary>
        /// 储蓄卡号
        /// </summary>
        public string cardNum { get; set; }

        /// <summary>
        /// 黄金账户
        /// </summary>
        public string goldNum { get; set; }

        /// <summary>
        /// 黄金账户
        /// </summary>
        public string goldACC { get; set; }

        /// <summary>
        /// 黄金账户
        /// </summary>
        public string acctNum { get; set; }

        /// <summary>
        /// 我的在途激活标识
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        /// 我的己撤激活标识
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        /// 在途
        /// </summary>
        public string QueryResPage { get; set; }

        /// <summary>
        /// 己撤
        /// </summary>
        public string RepealPage { get; set; }

        /// <summary>
        /// 刷新时间
        /// </summary>
        public string refreshTime { get; set; }

        /// <summary>
        /// 默认品种
        /// </summary>
        public string RealGoldDefaultType { get; set; }

        /// <summary>
        /// 更改限额的连接
        /// </summary>
        public string ChangeLimitTips { get; set; }

        /// <summary>
        /// 当天黄金合约是否已过期标志（1：已过期，0：未过期）
        /// </summary>
        public string isShowProtocolExpiredTips { get; set; }

        /// <summary>
        /// 弹窗提示内容
        /// </summary>
        public string ProtocolExpiredTips { get; set; }

        /// <summary>
        /// 当天黄金（未变风险测评）合约是否已过期标志（1：已过期，0：未过期）
        /// </summary>
        public string isShowRiskExpiredTips { get; set; }

        /// <summary>
        /// 弹窗提示内容(未变风险测评)
        /// </summary>
        public string RiskExpiredTips { get; set; }

        /// <summary>
        /// 交易账户信息
        /// </summary>
        public List<CustomerTradingSystem.RealGold.Models.RealGoldTradeProduct> ProductIcoll { get; set; }
    }

    /// <summary>
    /// RealGoldRealTradeRequest的回复类
    /// </summary>
    public class RealGoldRealTradeResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 交易随机码
        /// </summary>
        public string SaleTime { get; set; }

        /// <summary>
        /// 交易随机码
        /// </summary>
        public string SaleTimeTips { get; set; }

        /// <summary>
        /// 交易确认数据
        /// </summary>
        public List<Common.Models.DynamicDisplay> ConfirmData { get; set; }
    }

    /// <summary>
    /// RealGoldRealTradeResultRequest的回复类
    /// </summary>
    public class RealGoldRealTradeResultResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// RealGoldStayTradeRequest的回复类
    /// </summary>
    public class RealGoldStayTradeResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 挂单数据确认
        /// </summary>
        public string ConfirmData { get; set; }

        /// <summary>
        /// 挂单密码标识
        /// </summary>
        public string PassFlag { get; set; }
    }

    /// <summary>
    /// RealGoldStayTradeResultRequest的回复类
    /// </summary>
    public class RealGoldStayTradeResultResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// RealGoldSetDefaultTradeResultRequest的回复类
    /// </summary>
    public class RealGoldSetDefaultTradeResultResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }
    }

    /// <summary>
    /// RealGoldQuoteRequest的回复类
    /// </summary>
    public class RealGoldQuoteResponse
    {
        /// <summary>
        /// 交易标识/成功:1 失败:0
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误代码，大于等于0为正常
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转地址
        /// </summary>
        public string ActionPage { get; set; }
        
        /// <summary>
        /// 产品数组
        /// </summary>
        public List<CustomerTradingSystem.RealGold.Models.Quote> ProductIcoll { get; set; }
    }
}
