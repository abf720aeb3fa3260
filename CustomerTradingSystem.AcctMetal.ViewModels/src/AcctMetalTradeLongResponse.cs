using System.Collections.Generic;
using CustomerTradingSystem.AcctMetal.Models;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    // 本模块的交易信息响应：在Common.ViewModels中同名的类上加上交易品种、资金申领页面等字段，
    // 本命名空间包含视图模型的命名空间，所以视图模型取用的是这个类。
    /// <summary>
    /// 贵金属（定价权代理）交易允许时间范围响应
    /// </summary>
    public class AcctMetalTradeLongResponse : Common.ViewModels.AcctMetalTradeLongResponse
    {
        /// <summary>
        ///资金申领页面
        /// </summary>
        public string FundsApplyPage { get; set; }

        /// <summary>
        ///风险承受能力测试页面
        /// </summary>
        public string RiskTestPage { get; set; }

        /// <summary>
        ///交易大赛交易币种限制（为空或0不限制，1仅人民币，14仅美元）
        /// </summary>
        public string fmtaComInfo_match_trade { get; set; }

        /// <summary>
        ///交易大赛返回页面
        /// </summary>
        public string fmtaComInfo_match_url { get; set; }

        /// <summary>
        ///优惠价格是否需要访问后台获取 0：本地计算 1：访问后台获取
        /// </summary>
        public string isAreaDeRate { get; set; }

        /// <summary>
        ///优惠价格查询页面
        /// </summary>
        public string qurryDeRate { get; set; }

        /// <summary>
        ///交易品种列表
        /// </summary>
        public List<AcctMetalTradeProduct> ProductIcoll { get; set; }
    }

}
