/*
 * Holds one pending-order validity period as a code plus display text, and ranks these objects by
 * the code's integer value through the non-generic IComparable so lists of them sort numerically.
 * Every code compared must therefore parse as an int.
 */
using System;

namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 贵金属挂单有效期限对象
    /// </summary>
    public class AcctMetalStayTime : IComparable
    {
        public AcctMetalStayTime(string id, string display)
        {
            StayTimeID = id;
            StayTimeDisplay = display;
        }

        /// <summary>
        /// 挂单有效期限Code  标志挂单交易品种的挂单有效期限
        /// 1： 当日有效订单
        ///    2：签约交易有效订单
        ///    3：即时成交否则取消订单
        ///    4：即时全额成交否则取消订单
        ///    5：无时间限制有效订
        /// </summary>
        public string StayTimeID { get; set; }

        /// <summary>
        /// 显示的挂单有效期限名称
        /// </summary>
        public string StayTimeDisplay { get; set; }

        #region IComparable 成员

        /// <summary>
        /// 排序方式
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public int CompareTo(object st)
        {
            // Both codes are parsed as integers, so "10" ranks after "5", unlike string order; a
            // non-numeric code throws, and an argument of another type fails the cast.
            if (int.Parse(this.StayTimeID) > int.Parse(((AcctMetalStayTime)st).StayTimeID))
            {
                return 1;
            }
            else if (int.Parse(this.StayTimeID) < int.Parse(((AcctMetalStayTime)st).StayTimeID))
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        #endregion
    }
}
