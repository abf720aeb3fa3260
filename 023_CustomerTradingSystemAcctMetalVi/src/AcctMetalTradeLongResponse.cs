using System.Collections.Generic;
using CustomerTradingSystem.AcctMetal.Models;

namespace CustomerTradingSystem.AcctMetal.ViewModels
{
    // 本模块的交易信息响应：Common.ViewModels中同名的类没有交易品种、资金申领页面等字段，
    // 本命名空间包含视图模型的命名空间，所以视图模型取用的是这个类。
    /// <summary>
    /// 贵金属（定价权代理）交易允许时间范围响应
    /// </summary>
    public class AcctMetalTradeLongResponse
    {
        /// <summary>
        ///校验标识
        /// </summary>
        public string TradeFlag { get; set; }

        /// <summary>
        ///错误码
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        ///错误提示
        /// </summary>
        public string ErrorMsg { get; set; }

        /// <summary>
        ///下一步跳转逻辑
        /// </summary>
        public string ActionPage { get; set; }

        /// <summary>
        ///交易系统日期
        /// </summary>
        public string TradeDate { get; set; }

        /// <summary>
        ///复投逻辑
        /// </summary>
        public string MakeDefaultPage { get; set; }

        /// <summary>
        ///我的产品（贵金属）页面 
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///贵重金属账户信息页面
        /// </summary>
        public string MyAcctGoldPage { get; set; }

        /// <summary>
        ///行情页面
        /// </summary>
        public string MyGoldPricePage { get; set; }

        /// <summary>
        ///账户金交易当前是否允许判断标志
        /// </summary>
        public string AcctGoldTran { get; set; }

        /// <summary>
        ///账户金交易是否能修改挂单判断标志
        /// </summary>
        public string AcctGoldEntrustTran { get; set; }

        /// <summary>
        ///短信服务费
        /// </summary>
        public string Fee { get; set; }

        /// <summary>
        ///短信服务费名称
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        ///签约手机号
        /// </summary>
        public string MobileNo { get; set; }
        /// <summary>
        /// 签约卡号
        /// </summary>
        public string AcctGoldCard { get; set; }
        /// <summary>
        ///卡协议账号
        /// </summary>
        public string AcctGoldCardAcctNo { get; set; }

        /// <summary>
        ///复利账户账号
        /// </summary>
        public string AcctGoldAcctNo { get; set; }

        /// <summary>
        ///账户金保证金账号
        /// </summary>
        public string AcctGoldMarginAcctNum { get; set; }

        /// <summary>
        ///单笔交易最大限额(克)
        /// </summary>
        public string MyProActive { get; set; }

        /// <summary>
        ///开户日期
        /// </summary>
        public string OpenDate { get; set; }

        /// <summary>
        ///修改挂单有效状态
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///撤销挂单有效状态
        /// </summary>
        public string MyRepealActive { get; set; }
        /// <summary>
        ///查询挂单有效状态
        /// </summary>
        public string MyResProWait { get; set; }

        /// <summary>
        ///查询挂单_协议支付单位
        /// </summary>
        public string ComUnite { get; set; }

        /// <summary>
        ///查询挂单_协议支付全称
        /// </summary>
        public string ComAllType { get; set; }

        /// <summary>
        ///查询挂单界面
        /// </summary>
        public string QueryResPage { get; set; }

        /// <summary>
        ///撤销挂单界面
        /// </summary>
        public string RepealPage { get; set; }

        /// <summary>
        ///自动更新时间
        /// </summary>
        public string RenovateInterval { get; set; }

        /// <summary>
        ///投资者账户状态判定标志
        /// </summary>
        public string investAcctStat { get; set; }

        /// <summary>
        ///签约协议提示
        /// </summary>
        public string SignAgreementTips { get; set; }

        /// <summary>
        ///签约协议签章页面
        /// </summary>
        public string SignAgreementPage { get; set; }

        /// <summary>
        ///是否开通手机盾（1：已开通，0：未开通）
        /// </summary>
        public string cashSign_S { get; set; }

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
