using CustomerTradingSystem.AcctOT.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.AcctOT.ViewModels
{
    /// <summary>
    /// Settings for the main trading page. The Y/N, switch and interval values all arrive as
    /// strings, so each consumer must convert them and handle null itself.
    /// </summary>
    public class AcctOTTradeLongResponse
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
        /// 交易日期
        /// </summary>
        public string TradeDate { get; set; }

        /// <summary>
        /// 是否显示账户限额
        /// </summary>
        public string QueryLimitSwitch { get; set; }


        /// <summary>
        /// 账户限额
        /// </summary>
        public string QueryLimitPage { get; set; }


        /// <summary>
        /// 我的产品
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        /// 在售产品
        /// </summary>
        public string MyResProPage { get; set; }

        /// <summary>
        /// 我的撤单
        /// </summary>
        public string MyRepeal { get; set; }

        /// <summary>
        /// 账户业务页面
        /// </summary>
        public string MyAcctOTPage { get; set; }


        /// <summary>
        /// 账户业务是否显示
        /// </summary>
        public string AcctOTTran { get; set; }


        /// <summary>
        /// 账户委托是否显示
        /// </summary>
        public string AcctOTEntrustTran { get; set; }

        /// <summary>
        /// 委托交易到期时间
        /// </summary>
        public string EntrustTime { get; set; }



        /// <summary>
        /// 文案显示费用
        /// </summary>
        public string Fee { get; set; }
        /// <summary>
        /// 账户费用名称
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string mobileNo { get; set; }

        /// <summary>
        /// 卡账户
        /// </summary>
        public string AcctOTCardAcctNo { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public string AcctOTAcctNo { get; set; }


        /// <summary>
        /// 保证金账号
        /// </summary>
        public string AcctOTMarginAcctNum { get; set; }


        /// <summary>
        /// 开户时间
        /// </summary>
        public string OpenDate { get; set; }

        /// <summary>
        /// 控制我的产品显示
        /// </summary>
        public string MyProActive { get; set; }

        /// <summary>
        /// 控制我的在售产品显示
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        /// 控制我的撤单显示
        /// </summary>
        public string MyRepealActive { get; set; }


        /// <summary>
        /// 短时长轮询间隔时间
        /// </summary>
        public string RenovateInterval { get; set; }


        /// <summary>
        /// 客户端显示贵金属种类
        /// 0，仅显示持仓中的大类
        /// 1，根据静态文件配置显示现货金和白银
        /// </summary>
        public string ComAllType { get; set; }


        /// <summary>
        /// 开户标识，Y：开立；N：未开立
        /// </summary>
        public string OpenAcctFlag { get; set; }

        /// <summary>
        /// 开户提示文本
        /// </summary>
        public string OpenAcctFlagTips { get; set; }

        /// <summary>
        /// 开户跳转页面
        /// </summary>
        public string OpenAcctFlagPath { get; set; }

        /// <summary>
        /// 贵金额页面开户提示文本
        /// </summary>
        public string GasOpenTips { get; set; }

        /// <summary>
        /// 贵金额页面开户跳转页面
        /// </summary>
        public string GasOpenPath { get; set; }


        /// <summary>
        /// 贵金属种类
        /// </summary>
        public List<ComTypeIcoll> ComTypeIcoll { get; set; }



        /// <summary>
        /// 交易产品集合
        /// </summary>
        public List<AcctOTTradeProduct> ProductIcoll { get; set; }


        /// <summary>
        /// Spelling is kept as it stands because the name must match the incoming key.
        /// </summary>
        public string qurryDeRate { get; set; }

        /// <summary>
        /// Switch value carried as a string; its meaning is not defined in this class.
        /// </summary>
        public string isAreaDeRate { get; set; }


        /// <summary>
        /// Page target for fund applications, alongside the other page fields.
        /// </summary>
        public string FundsApplyPage { get; set; }

        /// <summary>
        /// This and the next field are a pair: the first is a flag and the second is a target link,
        /// both as strings.
        /// </summary>
        public string fmtaComInfo_match_trade { get; set; }
        public string fmtaComInfo_match_url { get; set; }
    }
}
