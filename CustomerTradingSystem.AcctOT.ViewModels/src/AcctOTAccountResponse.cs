using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// Response for the account balance query. Every field is a string, so flags, codes and amounts
    /// arrive as text and any parsing or comparison happens in the caller.
    /// </summary>
    public class AcctOTAccountResponse
    {
        /// <summary>
        /// 是否交易中1，0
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
        /// 有错误的页面
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        /// 账户信息1
        /// </summary>
        public List<AcctOTAccountBalance> Balances { get; set; }

        #region 账户信息2
        /// <summary> 
        /// 账户类型中文名
        /// </summary>
        public string CurrName { get; set; }

        /// <summary> 
        /// 货币符号（中文）
        /// </summary>
        public string CashSignCN { get; set; }

        /// <summary>
        /// 货币符号（英文） 
        /// </summary>
        public string CashSign { get; set; }

        /// <summary>
        /// 担保来源中文名
        /// </summary>
        public string GuaraPro { get; set;}

        /// <summary>
        /// 担保金余额
        /// </summary>
        public string GuaraBalance { get; set; }
        #endregion
    }

    /// <summary>
    /// One entry of the Balances list. Lower-case member names differ from the response's own
    /// fields, so a binder keyed on exact names must use these spellings.
    /// </summary>
    public class AcctOTAccountBalance
    {
        /// <summary>
        /// 余额 
        /// </summary>
        public string balance { get; set; }

        /// <summary>
        /// 币种，英文
        /// </summary>
        public string currType { get; set; }

        /// <summary>
        /// 币种，中文
        /// </summary>
        public string currTypeCN { get; set; }


        /// <summary>
        /// 账号显示
        /// </summary>
        public string cashSign { get; set; }

        /// <summary>
        /// 账号种类
        /// </summary>
        public string currTypeDis { get; set; }


        /// <summary>
        /// Kept as text like balance; no range or unit is shown, so treat an empty or null value as
        /// unknown rather than zero.
        /// </summary>
        public string usableAmt { get; set; }

        /// <summary>
        /// Carried without a documented meaning; leave the name as is, since renaming it changes
        /// the binding key.
        /// </summary>
        public string varValue { get; set; }
    }

    /// <summary>
    /// Response for a fund application. Only the amount that succeeded is returned, as a string,
    /// and it is not checked against any requested amount here.
    /// </summary>
    public class AcctOTAccountApplyResponse
    {
        /// <summary>
        /// 是否交易中1，0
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
        /// 申请成功金额
        /// </summary>
        public string successApplyMoney { get; set; }
    }

    /// <summary>
    /// One discount line in the rg list, holding a number, an amount and a name, all as strings.
    /// </summary>
    public class FavourableTradeAmountDetail
    {
        /// <summary>
        /// Upper-case names with underscores are kept as they stand so they match the incoming
        /// keys.
        /// </summary>
        public string YH_NO { get; set; }
        public string YH_Amt { get; set; }
        public string YH_NAME { get; set; }
    }

    /// <summary>
    /// Response for the discount trade query. YHFlag of Y marks that a discount applies; the other
    /// values are only meaningful alongside it.
    /// </summary>
    public class AcctOTFavourableTradeInfoResponse
    {
        /// <summary>
        /// 是否交易中1，0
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
        /// A public field, not a property, unlike every other member here; binders that only look
        /// at properties will skip it and leave it null.
        /// </summary>
        public List<FavourableTradeAmountDetail> rg;

        /// <summary>
        /// 优惠交易金额币种
        /// </summary>
        public string transCurrType { get; set; }

        /// <summary>
        /// 优惠交易合计金额
        /// </summary>
        public string totalAmt { get; set; }

        /// <summary>
        /// 优惠条件
        /// </summary>
        public string DeRateTerms { get; set; }

        /// <summary>
        /// 查询时间
        /// </summary>
        public string timeStamp { get; set; }

        /// <summary>
        /// 优惠笔数
        /// </summary>
        public string NumDeRate { get; set; }

        /// <summary>
        /// 优惠价格
        /// </summary>
        public string DeRatePrice { get; set; }

        /// <summary>
        /// 优惠标识，Y：有优惠
        /// </summary>
        public string YHFlag { get; set; }     
    }

    /// <summary>
    /// Response for the account limit query. percentageUsed is a string, so the caller parses it
    /// and must allow for empty or non-numeric text.
    /// </summary>
    public class AcctOTQueryLimitResponse
    {
        /// <summary>
        /// 是否交易中1，0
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
        /// 有错误的页面
        /// </summary>
        public string ActionPage { get; set; }


        /// <summary>
        /// 账户限额百分比
        /// </summary>
        public string percentageUsed { get; set; }     
    }
}
