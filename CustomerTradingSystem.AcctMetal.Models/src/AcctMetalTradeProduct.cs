namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 交易品种对象
    /// </summary>
    public class AcctMetalTradeProduct
    {
        /// <summary>
        ///贵金属商品代码
        /// </summary>
        public string productID { get; set; }

        /// <summary>
        /// 贵金属品种名称
        /// </summary>
        public string productName { get; set; }

        /// <summary>
        /// 交易页面默认交易品种标志 0-是 1-否
        /// </summary>
        public string defaultFlag { get; set; }

        /// <summary>
        /// 份额单位(克/盎司)
        /// </summary>
        public string transunits { get; set; }

        /// <summary>
        /// 标示是否涉及风险评估限制0：无风险评估要求 1：有风险评估要求
        /// </summary>
        public string investFlag { get; set; }

        /// <summary>
        /// 贵金属品名开放状态
        /// </summary>
        public string metalOpenFlag { get; set; }

        /// <summary>
        /// 15:00至21:00时单边保证金比率
        /// </summary>
        public string sswr { get; set; }

        /// <summary>
        /// 交易币种 
        /// </summary>
        public string tradeCurr { get; set; }

        /// <summary>
        /// 交易单位
        ///  交 易币种为 1美元 2欧元 3日元 4英镑,则交易单位为 30000
        ///  交易币种为 1USD时，则交易单位为 30000
        ///  交易币种为 2EUR时，则交易单位为 30000
        ///  交易币种为 3JPY时，则交易单位为 3000000
        ///  交易币种为 4GBP时，则交易单位为 20000
        ///  交易币种为 5 人民币,则交易单位为 100
        ///  交易货币种为 7 澳元时，则交易单位为 20000
        ///  交易币种为CNJPY时，则交易单位为 50000000
        ///  交易币种为 HKDUSD时，则交易单位为 50000
        ///  交易币种为 发改委1，则交易单位为 1000
        ///  交易币种为 迷你黄金，则交易单位为1000
        ///  交易币种为 迷你白银，则交易但为5000
        ///  金伊美，加元，则交易单位为 30000
        /// </summary>
        public string tradeUnit { get; set; }

        /// <summary>
        /// 交易品种价格小数点后保留位数
        /// </summary>
        public string tradePre { get; set; }

        /// <summary>
        /// 交易币种小数点后保留位数
        /// </summary>
        public string currPre { get; set; }

        /// <summary>
        /// 产品买入一口份额数
        /// </summary>
        public string quotabuy { get; set; }

        /// <summary>
        /// 产品买入一口包含份额数
        /// </summary>
        public string minunitbuy { get; set; }

        /// <summary>
        /// 产品买入一口份额数（无钞汇）
        /// </summary>
        public string quotabuy_c { get; set; }

        /// <summary>
        /// 产品买入一口包含份额数（无钞汇）
        /// </summary>
        public string minunitbuy_c { get; set; }

        /// <summary>
        /// 产品卖出一口份额数
        /// </summary>
        public string quotasell { get; set; }

        /// <summary>
        /// 产品卖出一口包含份额数
        /// </summary>
        public string minunitsell { get; set; }

        /// <summary>
        /// 产品卖出一口份额数（无钞汇）
        /// </summary>
        public string quotasell_c { get; set; }

        /// <summary>
        /// 产品卖出一口包含份额数（无钞汇）
        /// </summary>
        public string minunitsell_c { get; set; }

        /// <summary>
        /// 交易生效时间标志
        /// 0立即交易 1签约交易
        /// </summary>
        public string tradeTime { get; set; }

        /// <summary>
        /// -买卖份额单位(克/盎司)
        /// </summary>
        public string comType { get; set; }

        /// <summary>
        /// 加挂单类型标志(0没有1有)
        /// </summary>
        public string addFlag { get; set; }

        /// <summary>
        /// 加挂单类型(0盈损1) 
        /// </summary>
        public string addRule { get; set; }

        /// <summary>
        /// 挂单交易品种的挂单有效期限
        /// 1： 当日有效订单
        ///    2：签约交易有效订单
        ///    3：即时成交否则取消订单
        ///    4：即时全额成交否则取消订单
        ///    5：无时间限制有效订单
        /// </summary>
        public string entrustTime { get; set; }

        /// <summary>
        /// 无钞汇交易品种标志：  ‘0’ 普通 ‘1’ 无钞汇 ‘2’ 双向 ‘3’ 双向无钞汇 ‘4’ 杠杆 ‘5’ 杠杆无钞汇
        /// </summary>
        public string cashSigns { get; set; }

        /// <summary>
        /// 是否允许实时买入标志（0 不允许 1 允许）
        /// </summary>
        public string isimmebuy { get; set; }

        /// <summary>
        /// 是否允许实时卖出标志（0 不允许 1 允许）
        /// </summary>
        public string isimmesell { get; set; }

        /// <summary>
        /// 是否允许挂单买入标志（0 不允许 1 允许）
        /// </summary>
        public string iscommbuy { get; set; }

        /// <summary>
        /// 是否允许挂单卖出标志（0 不允许 1 允许）
        /// </summary>
        public string iscommsell { get; set; }

        /// <summary>
        /// 品名交易时间段 形式是开始时间@结束时间@交易星期
        /// </summary>
        public string CONDITIONTYPE1 { get; set; }

        /// <summary>
        /// 品名交易时间段 形式是开始时间@结束时间@交易星期
        /// </summary>
        public string CONDITIONTYPE2 { get; set; }

        /// <summary>
        /// 品名交易时间段 形式是开始时间@结束时间@交易星期
        /// </summary>
        public string CONDITIONTYPE3 { get; set; }

        /// <summary>
        /// 品名交易时间段 形式是开始时间@结束时间@交易星期
        /// </summary>
        public string CONDITIONTYPE4 { get; set; }
    }
 }
