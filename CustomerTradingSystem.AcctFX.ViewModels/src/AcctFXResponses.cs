using CustomerTradingSystem.AcctFX.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctFX.ViewModels
{
    /// <summary>
    /// 在线交易页面请求结果(外汇保证金账户)
    /// </summary>
    public class AcctFXAccountResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 账户资金列表
        /// </summary>
        public List<AcctFXAccountBalance> Balances { get; set; }

        /// <summary>
        /// 默认基准户名称
        /// </summary>
        public string CurrName { get; set; }

        /// <summary>
        /// 现钞标识（中文）
        /// </summary>
        public string CashSignCN { get; set; }

        /// <summary>
        /// 现钞标识
        /// </summary>
        public string CashSign { get; set; }

        /// <summary>
        /// 维持比例产品（日文）
        /// </summary>
        public string GuaraPro { get; set; }

        /// <summary>
        /// 保证金专用余额
        /// </summary>
        public string GuaraBalance { get; set; }
    }

    /// <summary>
    /// 账户资金项
    /// </summary>
    public class AcctFXAccountBalance
    {
        /// <summary>
        /// 账户余额
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 账户币种
        /// </summary>
        public string currType { get; set; }

        /// <summary>
        /// 账户币种
        /// </summary>
        public string currTypeCN { get; set; }

        /// <summary>
        /// 现钞标志
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 账户币种显示
        /// </summary>
        public string currTypeDis { get; set; }

        /// <summary>
        /// 当前可用区间
        /// </summary>
        public string usableAmt { get; set; }

        /// <summary>
        /// 资金量
        /// </summary>
        public string varValue { get; set; }
    }

    /// <summary>
    /// 账户资金申请结果
    /// </summary>
    public class AcctFXAccountApplyResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 成功的保证金金额
        /// </summary>
        public string successApplyMoney { get; set; }
    }

    /// <summary>
    /// 账户优惠交易信息
    /// </summary>
    public class FavourableTradeAmountDetail
    {
        /// <summary>
        /// 优惠机构番号
        /// </summary>
        public string YH_NO { get; set; }

        /// <summary>
        /// 进行优惠的行内提供的汇率（基于金额）
        /// </summary>
        public string YH_Amt { get; set; }

        /// <summary>
        /// 优惠机构名称
        /// </summary>
        public string YH_NAME { get; set; }
    }

    /// <summary>
    /// 账户优惠交易信息
    /// </summary>
    public class AcctFXFavourableTradeInfoResponse
    {
        /// <summary>
        /// 优惠明细列表
        /// </summary>
        public List<FavourableTradeAmountDetail> rg;

        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string transCurrType { get; set; }

        /// <summary>
        /// 想要交易的总额度
        /// </summary>
        public string totalAmt { get; set; }

        /// <summary>
        /// 优惠汇率内容
        /// </summary>
        public string DeRateTerms { get; set; }

        /// <summary>
        /// 有效时间截止日时间戳
        /// </summary>
        public string timeStamp { get; set; }

        /// <summary>
        /// 讯问优惠汇率的使用顺序
        /// </summary>
        public string NumDeRate { get; set; }

        /// <summary>
        /// 优惠前行内汇率
        /// </summary>
        public string DeRatePrice { get; set; }

        /// <summary>
        /// 是否使用优惠汇率
        /// </summary>
        public string YHFlag { get; set; }
    }

    /// <summary>
    /// 杠杆倍数请求结果
    /// </summary>
    public class AcctFXQueryLimitResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 维持用比例(%)
        /// </summary>
        public string percentageUsed { get; set; }
    }

    /// <summary>
    /// 账户外汇产品查询结果
    /// </summary>
    public class AcctFXProResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        ///  无外汇产品提示
        /// </summary>
        public string NoDataTips { get; set; }

        /// <summary>
        /// 持仓折算总额
        /// </summary>
        public string refPriceRMBtotal { get; set; }

        /// <summary>
        /// 损益总额
        /// </summary>
        public string profitLossRMBtotal { get; set; }

        /// <summary>
        /// 持仓详情
        /// </summary>
        public List<AcctFXPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// 持仓详情
        /// </summary>
        public AcctFXPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// 账户外汇产品查询结果明细
    /// </summary>
    public class AcctFXPro_ProductIcoll
    {
        /// <summary>
        /// Each entry holds its data as one string, passed on without further parsing here.
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// 账户外汇产品查询结果明细，点击展示
    /// </summary>
    public class AcctFXPro_ProductIcollEx
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 持仓方向
        /// </summary>
        public string transOrientation { get; set; }

        /// <summary>
        /// 可卖
        /// </summary>
        public string useableNum { get; set; }

        /// <summary>
        /// 参考单价
        /// </summary>
        public string refPrice { get; set; }

        /// <summary>
        /// 损益
        /// </summary>
        public string profit { get; set; }
    }

    /// <summary>
    /// 我的委托列表查询、冲销委托清单查询
    /// </summary>
    public class AcctFXResProResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 无数据提示
        /// </summary>
        public string NoDataTips { get; set; }

        /// <summary>
        /// 是否有下页
        /// </summary>
        public string MoreFlag { get; set; }

        /// <summary>
        /// 下页数据
        /// </summary>
        public string MorePage { get; set; }

        /// <summary>
        /// 委托列表项
        /// </summary>
        public List<AcctFXResPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// 点击产品查看详情数据
        /// </summary>
        public AcctFXResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// 委托列表项
    /// </summary>
    public class AcctFXResPro_ProductIcoll
    {
        /// <summary>
        /// Each entry holds its data as one string, like the holdings list entries.
        /// </summary>
        public string Data { get; set; }
    }
    /// <summary>
    /// 点击产品查看详情数据
    /// </summary>
    public class AcctFXResPro_ProductIcollEx
    {
        /// <summary>
        /// 委托单号
        /// </summary>
        public string commissionId { get; set; }
    }

    /// <summary>
    /// 冲销委托订单响应
    /// </summary>
    public class AcctFXRepealResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 确认数据
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    ///  冲销委托订单结果反馈
    /// </summary>
    public class AcctFXRepealResultResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 在线交易长行情数据：Common.ViewModels.AcctFXTradeLongResponse 的字段之外，本模块另读的字段
    /// </summary>
    public class AcctFXTradeLongResponse : CustomerTradingSystem.Common.ViewModels.AcctFXTradeLongResponse
    {
        /// <summary>
        /// 杠杆倍数开关
        /// </summary>
        public string QueryLimitSwitch { get; set; }

        /// <summary>
        /// 杠杆倍数跳转地址
        /// </summary>
        public string QueryLimitPage { get; set; }

        /// <summary>
        /// 双账户账户资金
        /// </summary>
        public string MyAcctInfoDw { get; set; }

        /// <summary>
        /// 保证金专用账户(日文)
        /// </summary>
        public string AcctFxMarginNo { get; set; }

        /// <summary>
        /// 能否交易Flag
        /// </summary>
        public string OpenAcctFlag { get; set; }


        /// <summary>
        /// 提示信息
        /// </summary>
        public string OpenAcctFlagTips { get; set; }

        
        /// <summary>
        /// Address used together with OpenAcctFlag and OpenAcctFlagTips.
        /// </summary>
        public string OpenAcctFlagPath { get; set; }

        /// <summary>
        /// Risk test page address, delivered with the other page addresses in this reply.
        /// </summary>
        public string RiskTestPage { get; set; }


        /// <summary>
        /// 行情产品列表
        /// </summary>
        public List<AcctFXTradeProduct> ProductIcoll { get; set; }

        /// <summary>
        /// 产品的委托类型
        /// </summary>
        public List<ComTypeIcoll> ComTypeIcoll { get; set; }

        /// <summary>
        /// 第一信销的对应的工作日和交易型态
        /// </summary>
        public string fmtaComInfo_match_trade { get; set; }

        /// <summary>
        /// 第一信销的对应的工作 URl
        /// </summary>
        public string fmtaComInfo_match_url { get; set; }

        /// <summary>
        /// 资金申请页面
        /// </summary>
        public string FundsApplyPage { get; set; }

        /// <summary>
        /// 最优汇率请求地址
        /// </summary>
        public string qurryDeRate { get; set; }

        /// <summary>
        /// 优惠汇率提示说明
        /// </summary>
        public string isAreaDeRate { get; set; }
    }

    /// <summary>
    /// 交易标准计算价位（止损/止盈）
    /// </summary>
    public class AcctFXCountPriceResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }
        /// <summary>
        /// 跳转
        /// </summary>
        public string ActionPage { get; set; }
        /// <summary>
        /// 交易价格
        /// </summary>
        public string costPrice { get; set; }
    }

    /// <summary>
    /// 实时交易响应
    /// </summary>
    public class AcctFXRealTradeResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public string SaleTime { get; set; }

        /// <summary>
        /// 交易时间提示
        /// </summary>
        public string SaleTimeTips { get; set; }

        /// <summary>
        /// 确认数据
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 实时交易结果
    /// </summary>
    public class AcctFXRealTradeResultResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 成功信息
        /// </summary>
        public string TipsMsg { get; set; }

        /// <summary>
        /// 震荡区（上）
        /// </summary>
        public string SuccessDataUp { get; set; }

        /// <summary>
        /// 震荡区（下）
        /// </summary>
        public string SuccessDataDown { get; set; }
    }

    /// <summary>
    /// 即时交易响应
    /// </summary>
    public class AcctFXStayTradeResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 确认信息
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 即时交易结果响应
    /// </summary>
    public class AcctFXStayTradeResultResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 成功信息
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 设置默认交易产品响应
    /// </summary>
    public class AcctFXSetDefaultTradeResultResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }
    }

    /// <summary>
    /// Quote reply, filled either from the quote page or from the native price data; both sources
    /// must produce JSON with these field names, and any field missing from the JSON stays null.
    /// </summary>
    public class AcctFXQuoteResponse
    {
        /// <summary>
        /// 交易返回标志
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 页面跳转
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 行情产品列表
        /// </summary>
        public List<Quote> ProductIcoll { get; set; }
    }
}
