/*
 * A plain data holder for one quote row: product name and code, rise flag, unit, and the buy,
 * sell, latest reference, daily high and low prices, all kept as strings with no parsing or
 * checking. The parameterless constructor leaves every property null so they can be set one by
 * one, while the nine-argument constructor copies each argument into the property of the same
 * name.
 */
using System;

namespace CustomerTradingSystem.AcctMetal.Models
{
    /// <summary>
    /// 主页面无钞汇行情列表实体类
    /// </summary>
    public class Quote_NoNotify
    {
        public Quote_NoNotify() { }

        /// <summary>
        /// Arguments map by position, and every parameter is a string, so swapping buyRate and
        /// sellRate at a call site still compiles without warning.
        /// </summary>
        public Quote_NoNotify(string productName, string productID, string riseSign, string unit
                               , string buyRate, string sellRate, string middPrice, string highPrice, string lowPrice)
        {
            this.productName = productName;
            this.productID = productID;
            this.riseSign = riseSign;
            this.unit = unit;

            // Prices are stored as the text given, so they keep whatever digits and format the
            // caller passes.
            this.buyRate = buyRate;
            this.sellRate = sellRate;
            this.middPrice = middPrice;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
        }

        /// <summary>
        /// 品名
        /// </summary>
        public String productName
        {
            get;
            set;
        }

        /// <summary>
        /// 品种代码（Code）
        /// </summary>
        public String productID
        {
            get;
            set;
        }

        /// <summary>
        /// 涨跌标志
        /// </summary>
        public String riseSign
        {
            get;
            set;
        }

        /// <summary>
        /// 单位
        /// </summary>
        public String unit
        {
            get;
            set;
        }

        /// <summary>
        /// 买入价
        /// </summary>
        public String buyRate
        {
            get;
            set;
        }

        /// <summary>
        /// 卖出价
        /// </summary>
        public String sellRate
        {
            get;
            set;
        }

        /// <summary>
        /// 最新参考价
        /// </summary>
        public String middPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 当日最高价
        /// </summary>
        public String highPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 当日最低价
        /// </summary>
        public String lowPrice
        {
            get;
            set;
        }
    }
}
