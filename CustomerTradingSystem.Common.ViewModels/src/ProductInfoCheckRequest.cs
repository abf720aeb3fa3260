using System.Web;
using CustomerTradingSystem.Common.Models;
using System.Windows.Media.Effects;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// Each method posts to DefaultValues.ServerRoot plus a product-specific page and deserializes
    /// the JSON reply. Every method returns null for an empty reply or for JSON that fails to
    /// deserialize, so callers must check for null before reading flags.
    /// </summary>
    public class ProductInfoCheckRequest
    {
        #region 贵金属（定价权代理）交易允许时间范围

        /// <summary>
        /// 贵金属（定价权代理）交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static AcctMetalTradeLongResponse AcctMetalTradeLongRequest()
        {
            string url = DefaultValues.ServerRoot + GlobalValues.AcctMetalPage;
            // The call sends no body. Both boolean arguments are false in every request in this
            // class.
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                // Deserialization failures are swallowed here and become null, the same result as
                // an empty reply.
                return CommonHelper.JsonDeserialize<AcctMetalTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region 账户原油交易允许时间范围

        /// <summary>
        /// 账户原油交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static AcctOTTradeLongResponse AcctOTTradeLongRequest()
        {
            // Same pattern as AcctMetalTradeLongRequest, with the crude oil page and response
            // type.
            string url = DefaultValues.ServerRoot + GlobalValues.AcctOTPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctOTTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 贵金属积存交易允许时间

        /// <summary>
        /// 贵金属积存交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static MetalAccrualTradeLongResponse MetalAccrualTradeLongRequest()
        {
            // Same pattern, with the accrual page and response type.
            string url = DefaultValues.ServerRoot + GlobalValues.MetalAccrualPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<MetalAccrualTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 账户现货白银交易允许时间范围

        /// <summary>
        /// 账户现货白银交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static ForexTradeLongResponse ForexTradeLongRequest()
        {
            // Same pattern, with the ForexPage address and ForexTradeLongResponse.
            string url = DefaultValues.ServerRoot + GlobalValues.ForexPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<ForexTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 账户国际油价交易允许时间范围

        /// <summary>
        /// 账户国际油价交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static ForeignTwoTradeLongResponse ForeignTwoTradeLongRequest()
        {
            // Same pattern, with the ForeignTwoPage address and ForeignTwoTradeLongResponse.
            string url = DefaultValues.ServerRoot + GlobalValues.ForeignTwoPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<ForeignTwoTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 账户外汇交易允许时间范围

        /// <summary>
        /// 账户外汇交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static AcctFXTradeLongResponse AcctFXTradeLongRequest()
        {
            // Same pattern, with the foreign exchange page and response type.
            string url = DefaultValues.ServerRoot + GlobalValues.AcctFXPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<AcctFXTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 实物金交易允许时间范围

        /// <summary>
        /// 实物金交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static RealGoldTradeLongResponse RealGoldTradeLongRequest()
        {
            // Same pattern, with the physical gold page and response type.
            string url = DefaultValues.ServerRoot + GlobalValues.RealGoldPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<RealGoldTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region 期货金交易允许时间范围

        /// <summary>
        /// 期货金交易允许时间范围请求
        /// </summary>
        /// <returns></returns>
        public static FuturesGoldTradeLongResponse FuturesGoldTradeLongRequest()
        {
            // Same pattern, with the futures gold page and response type.
            string url = DefaultValues.ServerRoot + GlobalValues.FuturesGoldPage;
            string data = RequestHelper.PostWebRequest(url, false, false);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            try
            {
                return CommonHelper.JsonDeserialize<FuturesGoldTradeLongResponse>(data);
            }
            catch
            {
                return null;
            }
        }

        #endregion


    }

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
    }

    /// <summary>
    /// 账户原油交易允许时间范围响应
    /// </summary>
    public class AcctOTTradeLongResponse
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
        ///我的产品（原油）页面
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///新增挂单页面
        /// </summary>
        public string MyResProPage { get; set; }

        /// <summary>
        ///撤销挂单页面
        /// </summary>
        public string MyRepeal { get; set; }

        /// <summary>
        ///我的账户页面
        /// </summary>
        public string MyAcctOTPage { get; set; }

        /// <summary>
        ///账户原油交易当前是否允许判断标志
        /// </summary>
        public string AcctOTTran { get; set; }

        /// <summary>
        ///账户原油挂单判断标志
        /// </summary>
        public string AcctOTEntrustTran { get; set; }

        /// <summary>
        ///校验时间
        /// </summary>
        public string EntrustTime { get; set; }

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
        public string mobileNo { get; set; }

        /// <summary>
        ///签约卡号
        /// </summary>
        public string AcctOTCardAcctNo { get; set; }
        /// <summary>
        ///卡协议账号
        /// </summary>
        public string AcctOTAcctNo { get; set; }

        /// <summary>
        ///复利账户卡协议账号
        /// </summary>
        public string AcctOTMarginAcctNum { get; set; }

        /// <summary>
        ///桶
        /// </summary>
        public string OilUnit { get; set; }

        /// <summary>
        ///有效交易时间 ”我的产品（原油）页面 ”新增挂单“按钮
        /// </summary>
        public string MyProActive { get; set; }

        /// <summary>
        ///新增挂单有效交易时间 “新增挂单页面”查询挂单“按钮
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///撤销挂单有效交易时间 “撤销挂单页面”撤销挂单“按钮
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        ///下次校验时间
        /// </summary>
        public string RenovateInterval { get; set; }
    }

    /// <summary>
    /// 贵金属积存交易允许时间范围响应
    /// </summary>
    public class MetalAccrualTradeLongResponse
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
        ///我的产品（贵金属积存）页面
        /// </summary>
        public string MyProPage { get; set; }
        /// <summary>
        ///我的产品（贵金属积存）页面中，赎回按钮
        /// </summary>
        public string MyProReddem { get; set; }
        /// <summary>
        ///我的产品（贵金属积存）页面中，转让按钮
        /// </summary>
        public string MyProTransFer { get; set; }
        /// <summary>
        ///新增挂单页面
        /// </summary>
        public string MyResProPage { get; set; }
        /// <summary>
        ///挂单详情页面
        /// </summary>
        public string MyRepeal { get; set; }
        /// <summary>
        ///挂单详情页面
        /// </summary>
        public string MyResDetail { get; set; }
        /// <summary>
        ///挂单详情页面
        /// </summary>
        public string MyResModify { get; set; }
        /// <summary>
        ///挂单详情页面
        /// </summary>
        public string FeeDetail { get; set; }
        /// <summary>
        ///挂单详情页面
        /// </summary>
        public string MyAcctDetail { get; set; }
        /// <summary>
        ///贵金属积存交易当前是否允许判断标志
        /// </summary>
        public string PreciousGoldTran { get; set; }
        /// <summary>
        ///贵金属积存协议账号
        /// </summary>
        public string PreciousGoldCardAcctNo { get; set; }
        /// <summary>
        ///贵金属积存卡号
        /// </summary>
        public string PreciousGoldAcctNo { get; set; }
        /// <summary>
        ///贵金属积存开户日期
        /// </summary>
        public string PreciousGoldOpenDate { get; set; }
        /// <summary>
        ///贵金属积存重量单位
        /// </summary>
        public string PreciousGoldUnit { get; set; }
        /// <summary>
        ///是否合法签约用户
        /// </summary>
        public string IsLegalUser { get; set; }
        /// <summary>
        ///我的产品（贵金属积存）页面,新建单按钮
        /// </summary>
        public string MyProActive { get; set; }
        /// <summary>
        ///撤销挂单页面,撤销单按钮
        /// </summary>
        public string MyRepealActive { get; set; }
        /// <summary>
        ///下次校验时间
        /// </summary>
        public string RenovateInterval { get; set; }
        /// <summary>
        ///贵金属积存交易产品列表（积存金模块读取）
        /// </summary>
        public System.Collections.Generic.List<MetalAccrualTradeProduct> ProductIcoll { get; set; }
    }

    /// <summary>
    /// 账户现货白银交易允许时间范围响应
    /// </summary>
    public class ForexTradeLongResponse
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
        ///开通白银的账户
        /// </summary>
        public string AcctGoldAcctNo { get; set; }

        /// <summary>
        ///白银保证金账号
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
    }

    /// <summary>
    /// 账户国际油价交易允许时间范围响应
    /// </summary>
    public class ForeignTwoTradeLongResponse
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
        ///我的产品（原油）页面
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///新增挂单页面
        /// </summary>
        public string MyResProPage { get; set; }

        /// <summary>
        ///撤销挂单页面
        /// </summary>
        public string MyRepeal { get; set; }

        /// <summary>
        ///我的账户页面
        /// </summary>
        public string MyAcctOTPage { get; set; }

        /// <summary>
        ///账户原油交易当前是否允许判断标志
        /// </summary>
        public string AcctOTTran { get; set; }

        /// <summary>
        ///账户原油挂单判断标志
        /// </summary>
        public string AcctOTEntrustTran { get; set; }

        /// <summary>
        ///校验时间
        /// </summary>
        public string EntrustTime { get; set; }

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
        public string mobileNo { get; set; }

        /// <summary>
        ///签约卡号
        /// </summary>
        public string AcctOTCardAcctNo { get; set; }

        /// <summary>
        ///卡协议账号
        /// </summary>
        public string AcctOTAcctNo { get; set; }
        /// <summary>
        ///复利账户卡协议账号
        /// </summary>
        public string AcctOTMarginAcctNum { get; set; }

        /// <summary>
        ///桶
        /// </summary>
        public string OilUnit { get; set; }

        /// <summary>
        ///有效交易时间 ”我的产品（原油）页面 ”新增挂单“按钮
        /// </summary>
        public string MyProActive { get; set; }

        /// <summary>
        ///新增挂单有效交易时间 “新增挂单页面”查询挂单“按钮
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///撤销挂单有效交易时间 “撤销挂单页面”撤销挂单“按钮
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        ///下次校验时间
        /// </summary>
        public string RenovateInterval { get; set; }
    }

    /// <summary>
    /// 账户外汇交易允许时间范围响应
    /// </summary>
    public class AcctFXTradeLongResponse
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
        ///我的产品 页面
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///我的账户信息 页面
        /// </summary>
        public string MyAcctInfo { get; set; }

        /// <summary>
        ///行情走势图 页面
        /// </summary>
        public string CountPricePath { get; set; }

        /// <summary>
        ///默认买入 页面
        /// </summary>
        public string MakeDefaultPath { get; set; }

        /// <summary>
        ///即时交易的交易时间判断  0 为可交易
        /// </summary>
        public string immTran { get; set; }

        /// <summary>
        ///挂单交易的交易时间判断  0 为可交易
        /// </summary>
        public string comTran { get; set; }

        /// <summary>
        ///短信费用
        /// </summary>
        public string acctFxSMSfeeAmount { get; set; }

        /// <summary>
        ///短信费用 名称
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        ///手机号
        /// </summary>
        public string mobileNum { get; set; }

        /// <summary>
        ///卡号
        /// </summary>
        public string AcctFxCardAcctNo { get; set; }

        /// <summary>
        ///账号
        /// </summary>
        public string AcctFxAcctNo { get; set; }

        /// <summary>
        ///开户日期
        /// </summary>
        public string AcctFxOpenDate { get; set; }

        /// <summary>
        ///是否为黑名单
        /// </summary>
        public string isAcctFxBlacklist { get; set; }

        /// <summary>
        ///购买价格系数
        /// </summary>
        public string MyProActive { get; set; }

        /// <summary>
        ///修改挂单有效交易时间
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///撤销挂单有效交易时间
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        ///查询挂单允许时间范围
        /// </summary>
        public string QueryResPage { get; set; }

        /// <summary>
        ///撤销挂单允许范围
        /// </summary>
        public string RepealPage { get; set; }

        /// <summary>
        ///行情刷新时间
        /// </summary>
        public string refreshTime { get; set; }

        /// <summary>
        ///系统交易日期
        /// </summary>
        public string TradeDate { get; set; }

        /// <summary>
        ///账户外汇交易允许时间范围错误信息
        /// </summary>
        public string acctFXTradeTimeErrorMsg { get; set; }

        /// <summary>
        ///重量单位  盎司
        /// </summary>
        public string AcctFXUnit { get; set; }

        /// <summary>
        /// 支付单位
        /// </summary>
        public string ComAllType { get; set; }

        /// <summary>
        ///可交易时间
        /// </summary>
        public string AllEntrustTime { get; set; }
   
    }

    /// <summary>
    /// 实物金交易允许时间范围响应
    /// </summary>
    public class RealGoldTradeLongResponse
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
        ///我的产品 页面
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///我的账户信息 页面
        /// </summary>
        public string MyAcctInfo { get; set; }

        /// <summary>
        ///默认买入 页面
        /// </summary>
        public string MakeDefaultPath { get; set; }

        /// <summary>
        ///提金规则页面
        /// </summary>
        public string ExtractGoldPath { get; set; }

        /// <summary>
        ///挂单交易的交易时间判断  0 为可交易
        /// </summary>
        public string comTran { get; set; }

        /// <summary>
        ///短信费用
        /// </summary>
        public string messFee { get; set; }

        /// <summary>
        ///短信费用 名称
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        ///手机号
        /// </summary>
        public string mobilenum { get; set; }

        /// <summary>
        ///卡号
        /// </summary>
        public string cardNum { get; set; }

        /// <summary>
        ///卡协议账号
        /// </summary>
        public string goldNum { get; set; }

        /// <summary>
        ///实物金账户账号
        /// </summary>
        public string goldACC { get; set; }

        /// <summary>
        ///交易账户账号
        /// </summary>
        public string acctNum { get; set; }

        /// <summary>
        ///购买价格系数
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///修改挂单有效交易时间
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        ///查询挂单允许时间范围
        /// </summary>
        public string QueryResPage { get; set; }

        /// <summary>
        ///撤销挂单允许范围
        /// </summary>
        public string RepealPage { get; set; }

        /// <summary>
        ///行情刷新时间
        /// </summary>
        public string refreshTime { get; set; }

        /// <summary>
        ///实物金默认类型
        /// </summary>
        public string RealGoldDefaultType { get; set; }

    }

    /// <summary>
    /// 期货金交易允许时间范围响应
    /// </summary>
    public class FuturesGoldTradeLongResponse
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
        ///我的产品 页面
        /// </summary>
        public string MyProPage { get; set; }

        /// <summary>
        ///我的账户信息 页面
        /// </summary>
        public string MyAcctInfo { get; set; }

        /// <summary>
        ///我的实物金账户信息 页面
        /// </summary>
        public string MyRealGoldInfo { get; set; }

        /// <summary>
        ///默认买入页面
        /// </summary>
        public string MakeDefaultPath { get; set; }

        /// <summary>
        ///挂单交易的交易时间判断  0 为可交易
        /// </summary>
        public string comTran { get; set; }

        /// <summary>
        ///申请限量金条页面
        /// </summary>
        public string ApplyLimitPath { get; set; }

        /// <summary>
        ///短信费用
        /// </summary>
        public string messFee { get; set; }

        /// <summary>
        ///短信费用 名称
        /// </summary>
        public string FeeName { get; set; }

        /// <summary>
        ///手机号
        /// </summary>
        public string mobilenum { get; set; }

        /// <summary>
        ///卡号
        /// </summary>
        public string cardNum { get; set; }

        /// <summary>
        ///卡协议账号
        /// </summary>
        public string goldNum { get; set; }

        /// <summary>
        ///实物金账户账号
        /// </summary>
        public string goldACC { get; set; }

        /// <summary>
        ///交易账户账号
        /// </summary>
        public string acctNum { get; set; }

        /// <summary>
        ///购买价格系数
        /// </summary>
        public string MyResProActive { get; set; }

        /// <summary>
        ///修改挂单有效交易时间
        /// </summary>
        public string MyRepealActive { get; set; }

        /// <summary>
        ///查询挂单允许时间范围
        /// </summary>
        public string QueryResPage { get; set; }

        /// <summary>
        ///撤销挂单允许范围
        /// </summary>
        public string RepealPage { get; set; }

        /// <summary>
        ///行情刷新时间
        /// </summary>
        public string refreshTime { get; set; }

        /// <summary>
        ///是否欠费
        /// </summary>
        public string isOwe { get; set; }



        /// <summary>
        ///欠费信息
        /// </summary>
        public string isOweTips { get; set; }

        /// <summary>
        ///期货金默认类型
        /// </summary>
        public string FuturesGoldDefaultType { get; set; }

        /// <summary>
        ///解锁进度条
        /// </summary>
        public string JGPage { get; set; }
        /// <summary>
        ///解锁详情
        /// </summary>
        public string UpLimitPage { get; set; }
        /// <summary>
        ///交易申请详情
        /// </summary>
        public string MyFutureGoldPage { get; set; }
    }
}
