/*
 * Plain data classes that the JSON replies of ForexRequest are deserialized into. Each reply class
 * here carries TradeFlag, ErrorCode, ErrorMsg and ActionPage beside its own payload. Callers treat
 * TradeFlag "0" as success. Table-like replies send rows as '#'-joined strings in ProductIcoll,
 * plus a ProductIcollEx object giving the column numbers of key fields. CustomDataHeader keeps one
 * parsed header column for display.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.Forex.ViewModels
{
    //账户资金响应
    public class ForexAccountResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// 各币种资金列表
        /// </summary>
        public List<ForexAccountBalance> Balances { get; set; }
    }

    /// <summary>
    /// 单币种资金
    /// </summary>
    public class ForexAccountBalance
    {
        public string balance { get; set; }//币种总资金
        public string currType { get; set; }//币种代码
        public string currTypeCN { get; set; }//币种中文名
        public string cashSign { get; set; }//钞汇标志
        public string currTypeDis { get; set; }//币种展示信息
        public string usableAmt { get; set; }//可用资金
    }

    //持仓（各币种余额）响应
    public class ForexProResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }//无数据时的提示
        /// <summary>
        /// 第一条为表头"列号|是否汇总|列名#…"，其余为"#"分隔的数据行
        /// </summary>
        public List<ForexPro_ProductIcoll> ProductIcoll { get; set; }
        /// <summary>
        /// Column numbers arrive as strings. GetProAmt parses each one with int.TryParse and
        /// returns -1 if any is not a number or lies beyond the row's width.
        /// </summary>
        public ForexPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class ForexPro_ProductIcoll
    {
        /// <summary>
        /// One '#'-joined row. In the list, the first entry is the header row rather than data.
        /// </summary>
        public string Data { get; set; }
    }

    /// <summary>
    /// 持仓数据行中各字段所在的列号（对应MyPro）
    /// </summary>
    public class ForexPro_ProductIcollEx
    {
        public string currType { get; set; }
        public string cashSign { get; set; }
        public string amt { get; set; }
    }

    //挂单查询响应
    public class ForexResProResponse
    {
        /// <summary>
        /// GetResProData accepts "0" and "8" here. With "8" it shows NoDataTips as the empty-result
        /// message, and any other value gives an empty result.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }
        /// <summary>
        /// Compared with "1" in GetResProData, which then shows the "more" link that opens MorePage
        /// through the shell module.
        /// </summary>
        public string MoreFlag { get; set; }//等于1时显示"更多"
        public string MorePage { get; set; }
        /// <summary>
        /// Same layout as the holdings reply: the first entry is the header "number|show
        /// flag|name#…", and the rest are data rows.
        /// </summary>
        public List<ForexResPro_ProductIcoll> ProductIcoll { get; set; }
        public ForexResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class ForexResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// 挂单数据行中各字段所在的列号（对应MyResPro）
    /// </summary>
    public class ForexResPro_ProductIcollEx
    {
        /// <summary>
        /// Column numbers of the serial number and entrust number within a data row, as text.
        /// </summary>
        public string serialNum { get; set; }
        public string strustNo { get; set; }
    }

    //撤单确认响应
    public class ForexRepealResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Shown in the cancel confirmation window through Pro_Repeal_Confirm.
        /// </summary>
        public string ConfirmData { get; set; }
    }

    //撤单结果响应
    public class ForexRepealResultResponse
    {
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        /// <summary>
        /// Shown as the result message when TradeFlag is "0". A failure shows ErrorCode and
        /// ErrorMsg instead.
        /// </summary>
        public string TipsMsg { get; set; }
    }

    /// <summary>
    /// 自定义数据列头
    /// </summary>
    public class CustomDataHeader
    {
        /// <summary>
        /// GetResProData builds this from each header column "number|flag|name". The flag goes
        /// through Convert.ToInt32 and then Convert.ToBoolean, so "0" gives false and any other
        /// integer gives true.
        /// </summary>
        public CustomDataHeader(int index, bool isShow, string name)
        {
            Index = index;
            IsShow = isShow;
            Name = name;
        }

        /// <summary>
        /// 序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }
}
