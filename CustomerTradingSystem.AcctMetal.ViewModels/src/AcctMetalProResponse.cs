/*
 * Holds the parsed replies of the holdings query and the pending-order query, which
 * AcctMetalRequest.Parse fills from server JSON. Each reply pairs a list of raw row strings with
 * an Ex object whose string properties give the column index of each key field, so readers find
 * values by index rather than by a fixed layout. The pending-order reply adds paging fields and
 * the column indexes of the order id and order mode that the cancellation requests send back.
 */
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    /// <summary>
    /// 持仓查询响应：ProductIcoll第一项为列定义（"序号|是否显示|列名"以"#"分隔），其后每项为一行数据
    /// </summary>
    public class AcctMetalProResponse
    {
        /// <summary>
        /// Status code; AcctMetalProRequest lets its caller choose whether RequestHelper requires
        /// this to be 1.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }

        /// <summary>
        /// 无数据提示（TradeFlag为8时）
        /// </summary>
        public string NoDataTips { get; set; }

        /// <summary>
        /// Rows stay as raw strings and nothing in this class splits them, so a change in column
        /// order reaches readers only through ProductIcollEx.
        /// </summary>
        public List<AcctMetalPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// 各字段所在的列序号
        /// </summary>
        public AcctMetalPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    /// <summary>
    /// Wraps one row so that each element of the JSON array maps to an object with a single Data
    /// member.
    /// </summary>
    public class AcctMetalPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// 持仓数据各字段所在的列序号
    /// </summary>
    public class AcctMetalPro_ProductIcollEx
    {
        /// <summary>
        /// 品种代码所在列
        /// </summary>
        public string prodcode { get; set; }

        /// <summary>
        /// 钞汇标志所在列
        /// </summary>
        public string cashsign { get; set; }

        /// <summary>
        /// 实际持仓数量所在列
        /// </summary>
        public string actualbalance { get; set; }

        /// <summary>
        /// 可用持仓数量所在列
        /// </summary>
        public string avibalance { get; set; }
    }

    /// <summary>
    /// 挂单查询响应，数据格式同持仓查询
    /// </summary>
    public class AcctMetalResProResponse
    {
        /// <summary>
        /// Same status fields, with the same meaning, as in AcctMetalProResponse.
        /// </summary>
        public string TradeFlag { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string ActionPage { get; set; }
        public string NoDataTips { get; set; }

        /// <summary>
        /// "1"时显示查看更多
        /// </summary>
        public string MoreFlag { get; set; }

        /// <summary>
        /// 查看更多页面
        /// </summary>
        public string MorePage { get; set; }

        /// <summary>
        /// Same row layout as the holdings list.
        /// </summary>
        public List<AcctMetalResPro_ProductIcoll> ProductIcoll { get; set; }

        /// <summary>
        /// Its commissionId and commissionMode indexes select the values passed to
        /// AcctMetalRepealRequest and AcctMetalRepealResultRequest.
        /// </summary>
        public AcctMetalResPro_ProductIcollEx ProductIcollEx { get; set; }
    }

    public class AcctMetalResPro_ProductIcoll
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// 挂单数据各字段所在的列序号
    /// </summary>
    public class AcctMetalResPro_ProductIcollEx
    {
        /// <summary>
        /// 挂单编号所在列
        /// </summary>
        public string commissionId { get; set; }

        /// <summary>
        /// 挂单状态所在列
        /// </summary>
        public string commissionMode { get; set; }
    }
}
