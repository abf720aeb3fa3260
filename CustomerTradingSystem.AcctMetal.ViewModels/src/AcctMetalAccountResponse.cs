using System.Collections.Generic;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    /// <summary>
    /// 账户余额查询响应（tranFlag 1：资金账户余额列表；tranFlag 2：担保账户余额）
    /// </summary>
    public class AcctMetalAccountResponse
    {
        /// <summary>
        /// 校验标识
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// 错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 下一步跳转页面
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 资金账户余额列表
        /// </summary>
        public List<AcctMetalAccountBalance> Balances { get; set; }

        /// <summary>
        /// 钞汇标志
        /// </summary>
        public string CashSign { get; set; }

        /// <summary>
        /// 钞汇标志（中文）
        /// </summary>
        public string CashSignCN { get; set; }

        /// <summary>
        /// 担保账户余额单位
        /// </summary>
        public string amtunit { get; set; }

        /// <summary>
        /// 担保账户可用余额
        /// </summary>
        public string avialableBalance { get; set; }

        /// <summary>
        /// 折算买入比例
        /// </summary>
        public string AcGoldShareSaleMarginProportionRMB { get; set; }
    }

    /// <summary>
    /// 资金账户余额
    /// </summary>
    public class AcctMetalAccountBalance
    {
        /// <summary>
        /// 余额
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 币种代码（001人民币，014美元）
        /// </summary>
        public string currType { get; set; }

        /// <summary>
        /// 币种单位（中文）
        /// </summary>
        public string currTypeCN { get; set; }

        /// <summary>
        /// 币种显示名称
        /// </summary>
        public string currTypeDis { get; set; }

        /// <summary>
        /// 钞汇标志（0钞，1汇，2假汇）
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 可用金额
        /// </summary>
        public string usableAmt { get; set; }

        /// <summary>
        /// 资金申领限额
        /// </summary>
        public string varValue { get; set; }
    }

    /// <summary>
    /// 资金申领响应
    /// </summary>
    public class AcctMetalAccountApplyResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 申领成功金额
        /// </summary>
        public string successApplyMoney { get; set; }
    }

    /// <summary>
    /// 成交参考均价响应
    /// </summary>
    public class AcctMetalAvgPriceTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public string Avgprice { get; set; }
    }

    /// <summary>
    /// 优惠明细的一行
    /// </summary>
    public class FavourableTradeAmountDetail
    {
        public string YH_NO { get; set; }
        public string YH_Amt { get; set; }
        public string YH_NAME { get; set; }
    }

    /// <summary>
    /// 优惠价格查询响应
    /// </summary>
    public class AcctMetalFavourableTradeInfoResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }

        /// <summary>
        /// 优惠明细
        /// </summary>
        public List<FavourableTradeAmountDetail> rg { get; set; }

        /// <summary>
        /// 优惠笔数，"0"为无优惠
        /// </summary>
        public string NumDeRate { get; set; }

        /// <summary>
        /// 优惠价格（放大10^9倍）
        /// </summary>
        public string DeRatePrice { get; set; }

        /// <summary>
        /// 是否适用优惠，"1"适用
        /// </summary>
        public string YHFlag { get; set; }
    }

    /// <summary>
    /// 设为默认交易品种响应
    /// </summary>
    public class AcctMetalSetDefaultTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
    }
}
