/*
 * Names the views a quote window can show. UnShow comes first, so it is value 0 and is what an
 * unassigned field of this type holds.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 行情窗口中的视图
    /// </summary>
    public enum QuotaViewNames
    {
        UnShow,
        Home,
        Colligate,
        Report,
        Real,
        KLine,
        Tick,
        Multi,
        TradeWeek,
        PriceSetKLineTrend,
        CloudSince,
        SSHQ,
        LiveNews,
        Information,
        CommonTools,
        MyOptional,
        MyRealOptional,
        MyKLineOptional,
        MyMulti,
        MyBKJ,
        MyIndexView,
        MyRankView,
        MySelfStockView
    }
}
