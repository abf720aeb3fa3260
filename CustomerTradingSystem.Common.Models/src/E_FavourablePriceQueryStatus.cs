/*
 * Lists the statuses of a favourable-price query. No numbers are assigned, so None is 0 and each
 * later member is one higher.
 */
namespace CustomerTradingSystem.Common.Models
{
    /// <summary>
    /// 优惠价格查询状态
    /// </summary>
    public enum E_FavourablePriceQueryStatus
    {
        None,
        Default,
        Unkown,
        NoData,
        NoDeRate,
        Link,
        CanLink,
        CanDeRateOrder,
        HaveDeRateQueryed,
        Other,
        OverTime,
        PriceError,
        PriceNoFavourable,
        PriceReaday,
        QueryFailed
    }
}
