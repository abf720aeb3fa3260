/*
 * Gives each client page a name in one enum, grouped by business area: T+D accounts, position
 * accrual, precious metal accounts, RMB two-way, forex, and the spot and international futures
 * gold markets. Most areas list a trade or send page, then confirm, result, repeal confirm and
 * repeal result pages.
 */
using System.Windows;

namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 客户端各页面的名称
    /// </summary>
    public enum ViewNames
    {

        /// <summary>
        /// No member has an explicit value, so the numbers follow declaration order from zero:
        /// ServerPage is 0, PasswordChange is 1, and AcctOT_BuySend is 6.
        /// </summary>
        ServerPage,//服务器页面
        PasswordChange,//密码修改页面
        VertifyMessageChange,//校验短信更改
        SecuritySetting,//安全设置页面
        QuotaWin32Host,//行情
        CommonTools,//通用客户端工具暂时放到外贸程序中
        //T+D账户
        AcctOT_BuySend,//开户购汇
        AcctOT_SendBuy,//开户结汇
        AcctAGRI_BuySend,
        AcctAGRI_SendBuy,
        AcctPRI_BuySend,
        AcctPRI_SendBuy,
        AcctOT_TradeConfirm,
        AcctOT_TradeResult,
        AcctOT_TradeFavourableResult,
        AcctOT_RepealConfirm,
        AcctOT_RepealResult,
        AcctOT_SearchAccountApply,
        //持仓累计
        MetalAccrual_Active,
        /// <summary>
        /// Inserting a member here or anywhere above shifts the value of every later member by one.
        /// </summary>
        MetalAccrual_TradeConfirm,//持仓累计
        MetalAccrual_TradeResult,//持仓累计
        MetalAccrual_RepealConfirm,//持仓累计
        MetalAccrual_RepealResult,//持仓累计
        //贵金属开户
        AcctMetal_BuySend,
        AcctMetal_SendBuy,
        AcctMetal_TradeConfirm,
        AcctMetal_TradeResult,
        AcctMetal_TradeFavourableResult,
        AcctMetal_RepealConfirm,
        AcctMetal_RepealResult,
        AcctMetal_SearchAccountApply,
        //RMB双向宝
        ForeignTwo_Trade,
        ForeignTwo_TradeConfirm,
        ForeignTwo_TradeResult,
        ForeignTwo_RepealConfirm,
        ForeignTwo_RepealResult,
        ForeignTwo_VerifyInput,
        //外汇开户
        AcctFX_SearchAccountApply,
        //外汇直接交易
        Forex_Trade,
        Forex_TradeConfirm,
        Forex_TradeResult,
        Forex_RepealConfirm,
        Forex_RepealResult,
        Forex_VerifyInput,
        //外汇宝开户
        AcctFX_Trade,
        AcctFX_TradeDouble,
        AcctFX_TradeConfirm,
        AcctFX_TradeResult,
        AcctFX_TradeFavourableResult,
        AcctFX_RepealConfirm,
        AcctFX_RepealResult,
        AcctFX_VerifyInput,
        //现货市场
        RealGold_Trade,
        RealGold_TradeConfirm,
        RealGold_TradeResult,
        RealGold_RepealConfirm,
        RealGold_RepealResult,
        //国际期市市场
        FuturesGold_Trade,
        FuturesGold_TradeConfirm,
        FuturesGold_TradeConfirm_FS,
        FuturesGold_TradeResult,
        FuturesGold_RepealConfirm,
        FuturesGold_RepealResult,
        /// <summary>
        /// FuturesGold_UpLimitResult, the member after this one, is declared last and so has the
        /// highest value.
        /// </summary>
        FuturesGold_UpLimitConfirm,
        FuturesGold_UpLimitResult
    }
}
