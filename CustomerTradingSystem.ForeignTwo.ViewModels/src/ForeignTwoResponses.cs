/*
 * Typed shapes for the JSON replies that ForeignTwoRequest deserializes, one class per request or
 * result step. Every class declares TradeFlag, ErrorCode, ErrorMsg and ActionPage itself, as there
 * is no shared base class, so a change to these fields must be repeated in each. All scalar
 * values, amounts and prices included, are strings that callers parse, as ForeignTwoRules does
 * with TryParse. Position and pending-order lists arrive as raw "#"-joined rows plus an Ex object
 * giving column numbers.
 */
using System.Collections.Generic;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels
{
    /// <summary>
    /// 待交易响应（交易页面数据：各功能地址、币种、货币对、挂单类型等）
    /// </summary>
    public class ForeignTwoTradeLongResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TradeDate { get; set; }
        /// <summary>
        /// MyProPage, CountPricePath, immTran, comTran, QueryResPage and RepealPage share their
        /// names with the ForeignTwoValues paths that ForeignTwoRequest posts to.
        /// </summary>
        public string MyProPage { get; set; }
        public string MyAcctInfo { get; set; }
        public string CountPricePath { get; set; }
        public string immTran { get; set; }
        public string comTran { get; set; }
        public string AllEntrustTime { get; set; }
        public string ForeignSMSfeeAmount { get; set; }
        public string FeeName { get; set; }
        public string ForeignTwoMobilePhone { get; set; }
        public string ForeignTwoCardNum { get; set; }
        public string ForeignTwoAcctNum { get; set; }
        public string ForeignTwoMarginAcctNum { get; set; }
        public string ForeignTwoAcctOpenDate { get; set; }
        public string isFxBlackList { get; set; }
        public string MyProActive { get; set; }
        public string MyResProActive { get; set; }
        public string MyRepealActive { get; set; }
        public string MyResProWait { get; set; }
        public string ComUnite { get; set; }
        public string QueryResPage { get; set; }
        public string RepealPage { get; set; }
        public string ComAllType { get; set; }
        public string refreshTime { get; set; }
        /// <summary>
        /// These three lists hold model types, unlike the string fields around them.
        /// </summary>
        public List<ForeignTwoTradeProduct> ProIcoll { get; set; }
        public List<ForeignTwoCurrType> CurrTypeIcoll { get; set; }
        public List<ComTypeIcoll> ComTypeIcoll { get; set; }
        public string isLoadForeignTwoAcct { get; set; }
        public string ForeignTwoTips { get; set; }
        public string ForeignOpenPath { get; set; }
        public string CashSigns { get; set; }
        public string DefaultBuy { get; set; }
        public string DefaultSell { get; set; }
        public string BaseCurrs { get; set; }
        public string ForeignTipsSwitch { get; set; }
    }

    /// <summary>
    /// 行情响应
    /// </summary>
    public class ForeignTwoQuoteResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Both the quote page and the native quote data are deserialized into this class, so its
        /// field names must fit both sources.
        /// </summary>
        public List<Quote> ProductIcoll { get; set; }
    }

    /// <summary>
    /// 持仓响应：ProductIcoll第一行为列头"序号|是否显示|名称#…"，其后每行为"#"连接的数据
    /// </summary>
    public class ForeignTwoProResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }
        /// <summary>
        /// Rows in order: the first is the header, the rest are data; their Data strings are what
        /// ForeignTwoRules.BuildTable takes.
        /// </summary>
        public List<ForeignTwoPro_ProductIcoll> ProductIcoll { get; set; }
        /// <summary>
        /// Column numbers are held as text; parse them before indexing a row.
        /// </summary>
        public ForeignTwoPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// Wrapper for one raw row string; no parsing happens here.
    /// </summary>
    public class ForeignTwoPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// 持仓各字段所在的列号（MyPro）
    /// </summary>
    public class ForeignTwoPro_ProductIcollEx
    {
        /// <summary>
        /// Each value is a column number as text, locating that field within a data row.
        /// </summary>
        public string currType { get; set; }
        public string cashSign { get; set; }
        public string amt { get; set; }
        public string tradeDir { get; set; }
    }

    /// <summary>
    /// 挂单查询响应
    /// </summary>
    public class ForeignTwoResProResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }
        public string MoreFlag { get; set; }
        public string MorePage { get; set; }
        public List<ForeignTwoResPro_ProductIcoll> ProductIcoll { get; set; }
        public ForeignTwoResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class ForeignTwoResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// 挂单各字段所在的列号（MyResPro）
    /// </summary>
    public class ForeignTwoResPro_ProductIcollEx
    {
        /// <summary>
        /// Column numbers of the two fields that RepealParams sends when cancelling a pending
        /// order.
        /// </summary>
        public string commissionNo { get; set; }
        public string commissionModeFlag { get; set; }
    }

    /// <summary>
    /// 撤销挂单确认信息
    /// </summary>
    public class ForeignTwoRepealResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Returned by the first cancel step; the second step sends only commissionNo and
        /// commissionModeFlag, not this text.
        /// </summary>
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 撤销挂单结果
    /// </summary>
    public class ForeignTwoRepealResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 试算响应：最多可交易金额、持仓均价
    /// </summary>
    public class ForeignTwoCountPriceResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Kept as text; parse before arithmetic such as TotalAmount.
        /// </summary>
        public string maxAmt { get; set; }
        public string avgPrice { get; set; }
    }

    /// <summary>
    /// 实时交易响应（锁价时间及确认信息）
    /// </summary>
    public class ForeignTwoRealTradeResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string SaleTime { get; set; }
        public string SaleTimeTips { get; set; }
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 实时交易结果
    /// </summary>
    public class ForeignTwoRealTradeResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
        public string IsDraw { get; set; }
        public string DrawPath { get; set; }
    }

    /// <summary>
    /// 挂单交易响应（确认信息）
    /// </summary>
    public class ForeignTwoStayTradeResponse
    {
        /// <summary>
        /// Same fields as ForeignTwoRepealResponse; the two differ only by type name.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string ConfirmData { get; set; }
    }

    /// <summary>
    /// 挂单交易结果
    /// </summary>
    public class ForeignTwoStayTradeResultResponse
    {
        /// <summary>
        /// Same fields as ForeignTwoRepealResultResponse.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string TipsMsg { get; set; }
    }
}
