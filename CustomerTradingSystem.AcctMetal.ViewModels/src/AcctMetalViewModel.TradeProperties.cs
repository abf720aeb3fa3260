/*
 * Holds the account-metal trade screen's amounts, prices, hold-type choice and visibility flags as
 * change-notifying properties. Most setters just store the value and call OnPropertyChanged with
 * their own name. A few setters go further. FavourablePriceQueryStatus sets three panel flags, and
 * the result flag in turn sets the detail-note flag. The total-price setters round the amount to
 * Trade_SettleCurrPre decimals and pass a scaled value through TradeHelper.CmycurD into the
 * matching capital field. The hold-price setters may reveal a maximum-amount hint and then run the
 * calculation for their hold type. Choosing a hold type runs the matching time setup before it
 * notifies.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
        #region 逾期交易相关属性
        /// <summary>
        /// 交易CN Margin的币种预约交易金额4
        /// </summary>
        public string Trade_TransAmtYDD4
        {
            get
            {
                return m_Trade_TransAmtYDD4;
            }
            set
            {
                // The value is stored and announced before any recalculation. Anything
                // StayTrade_CalculateTotalPriceYDD reads through this property therefore already
                // returns the new amount.
                m_Trade_TransAmtYDD4 = value;
                this.OnPropertyChanged("Trade_TransAmtYDD4");
                // A new amount re-runs the YDD total only when TradeType is false and the selected
                // hold type has ID "6". The null test keeps StayTypeID from being read when no
                // hold type has been chosen yet.
                if (!TradeType && StayTrade_SelectedStayType != null)
                {
                    if (StayTrade_SelectedStayType.StayTypeID == "6")
                    {
                        StayTrade_CalculateTotalPriceYDD();
                    }
                }
            }
        }

        /// <summary>
        /// 基础货币
        /// </summary>
        public Visibility Trade_CurrNameVisibility
        {
            get
            {
                return m_Trade_CurrNameVisibility;
            }
            set
            {
                // A plain wrapper: the view reads this Visibility directly, and nothing else among
                // these properties writes it.
                m_Trade_CurrNameVisibility = value;
                this.OnPropertyChanged("Trade_CurrNameVisibility");
            }
        }
        /// <summary>
        /// 价格货币
        /// </summary>
        public Visibility Trade_FaCurrNameVisibility
        {
            get
            {
                return m_Trade_FaCurrNameVisibility;
            }
            set
            {
                // Paired with Trade_CurrNameVisibility above, and handled in the same way: stored
                // as given and announced, with no derived state.
                m_Trade_FaCurrNameVisibility = value;
                this.OnPropertyChanged("Trade_FaCurrNameVisibility");
            }
        }
        /// <summary>
        /// 交易CN Margin的资金
        /// </summary>
        public string Trade_CapPrice
        {
            get
            {
                return m_Trade_CapPrice;
            }
            // Besides direct assignment, two setters write this value. The
            // Trade_FavourableTradeAmount and Trade_TotalPrice setters store a CmycurD result
            // here. Trade_TotalPrice stores its raw text here when that text cannot be parsed.
            set
            {
                m_Trade_CapPrice = value;
                this.OnPropertyChanged("Trade_CapPrice");
            }
        }
        /// <summary>
        /// 交易HL Margin的资金
        /// </summary>
        public string Trade_CapPriceHL
        {
            get
            {
                return m_Trade_CapPriceHL;
            }
            // Written by the Trade_TotalPriceHL setter, either with the CmycurD result of the
            // scaled total or with the raw text when the total cannot be parsed.
            set
            {
                m_Trade_CapPriceHL = value;
                this.OnPropertyChanged("Trade_CapPriceHL");
            }
        }
        /// <summary>
        /// 交易ZS Margin的资金
        /// </summary>
        public string Trade_CapPriceZS
        {
            get
            {
                return m_Trade_CapPriceZS;
            }
            // Written by the Trade_TotalPriceZS setter in the same two ways as Trade_CapPriceHL:
            // the converted scaled total, or the unparsed text.
            set
            {
                m_Trade_CapPriceZS = value;
                this.OnPropertyChanged("Trade_CapPriceZS");
            }
        }
        /// <summary>
        /// 交易XH Margin的资金
        /// </summary>
        public string Trade_CapPriceXH
        {
            get
            {
                return m_Trade_CapPriceXH;
            }
            // Stores the value and notifies. No setter among these properties derives it, unlike
            // the CN, HL and ZS capital fields.
            set
            {
                m_Trade_CapPriceXH = value;
                this.OnPropertyChanged("Trade_CapPriceXH");
            }
        }
        /// <summary>
        /// 交易CF Margin的资金
        /// </summary>
        public string Trade_CapPriceCF
        {
            get
            {
                return m_Trade_CapPriceCF;
            }
            // Plain store-and-notify, like Trade_CapPriceXH. Among these properties, only direct
            // assignment sets it.
            set
            {
                m_Trade_CapPriceCF = value;
                this.OnPropertyChanged("Trade_CapPriceCF");
            }
        }
        /// <summary>
        /// 交易CN Margin的资金（逾期交易）
        /// </summary>
        public string Trade_CapPriceYDD
        {
            get
            {
                return m_Trade_CapPriceYDD;
            }
            // Kept apart from Trade_CapPrice; none of the total-price setters here write it.
            set
            {
                m_Trade_CapPriceYDD = value;
                this.OnPropertyChanged("Trade_CapPriceYDD");
            }
        }

        /// <summary>
        /// 最大可交易金额
        /// </summary>
        public string Trade_MaxTradeAmt
        {
            get
            {
                return m_Trade_MaxTradeAmt;
            }
            // Text shown as the maximum tradable amount. It is stored as given, with no parsing,
            // rounding or grouping.
            set
            {
                m_Trade_MaxTradeAmt = value;
                this.OnPropertyChanged("Trade_MaxTradeAmt");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种最大可交易金额1
        /// </summary>
        public string Trade_MaxTradeAmtYDD1
        {
            get
            {
                return m_Trade_MaxTradeAmtYDD1;
            }
            // The four YDD maximum amounts are independent text slots. Each is stored without
            // formatting, and each has its own Trade_MaxTradeAmtVisibility_YDDn flag further down.
            set
            {
                m_Trade_MaxTradeAmtYDD1 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtYDD1");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种最大可交易金额2
        /// </summary>
        public string Trade_MaxTradeAmtYDD2
        {
            get
            {
                return m_Trade_MaxTradeAmtYDD2;
            }
            set
            {
                m_Trade_MaxTradeAmtYDD2 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtYDD2");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种最大可交易金额3
        /// </summary>
        public string Trade_MaxTradeAmtYDD3
        {
            get
            {
                return m_Trade_MaxTradeAmtYDD3;
            }
            set
            {
                m_Trade_MaxTradeAmtYDD3 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtYDD3");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种最大可交易金额4
        /// 逾期交易时可能需要传入基础货币的最大可交易金额
        /// 因此这里，单独记录一个
        /// </summary>
        public string Trade_MaxTradeAmtYDD4
        {
            get
            {
                return m_Trade_MaxTradeAmtYDD4;
            }
            set
            {
                // Stored apart from slots 1 to 3, so a base-currency maximum can be kept here
                // without disturbing the other values.
                m_Trade_MaxTradeAmtYDD4 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtYDD4");
            }
        }
        /// <summary>
        /// 最大可交易金额
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility
        {
            get
            {
                return m_Trade_MaxTradeAmtVisibility;
            }
            // The HL, ZS, XH1 and CF2 hold-price setters make this Visible when their hold-type
            // condition holds. Those setters never collapse it, so hiding it again is left to
            // direct assignment.
            set
            {
                m_Trade_MaxTradeAmtVisibility = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtVisibility");
            }
        }
        /// <summary>
        /// 最大可交易金额1
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility_YDD1
        {
            get
            {
                return m_Trade_MaxTradeAmtVisibility_YDD1;
            }
            // The Trade_StayTransPrice_YDD1 setter makes this Visible. YDD2 to YDD4 follow the
            // same one-to-one pairing with their own price setters. The shared
            // Trade_MaxTradeAmtVisibility is left untouched.
            set
            {
                m_Trade_MaxTradeAmtVisibility_YDD1 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD1");
            }
        }
        /// <summary>
        /// 最大可交易金额2
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility_YDD2
        {
            get
            {
                return m_Trade_MaxTradeAmtVisibility_YDD2;
            }
            set
            {
                m_Trade_MaxTradeAmtVisibility_YDD2 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD2");
            }
        }
        /// <summary>
        /// 最大可交易金额3
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility_YDD3
        {
            get
            {
                return m_Trade_MaxTradeAmtVisibility_YDD3;
            }
            set
            {
                m_Trade_MaxTradeAmtVisibility_YDD3 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD3");
            }
        }
        /// <summary>
        /// 最大可交易金额4
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility_YDD4
        {
            get
            {
                return m_Trade_MaxTradeAmtVisibility_YDD4;
            }
            set
            {
                m_Trade_MaxTradeAmtVisibility_YDD4 = value;
                this.OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD4");
            }
        }

        /// <summary>
        /// 交易金额
        /// </summary>
        public E_FavourablePriceQueryStatus FavourablePriceQueryStatus
        {
            get
            {
                return m_FavourablePriceQueryStatus;
            }
            set
            {
                // The field is stored before the switch. The notification comes only after every
                // dependent flag has been updated, and Trade_TotalPrice reads this same field when
                // it decides whether to touch Trade_CapPrice.
                m_FavourablePriceQueryStatus = value;

                switch (m_FavourablePriceQueryStatus)
                {
                    // NoData hides all three parts of the favourable-price area: panel, link and
                    // result.
                    case E_FavourablePriceQueryStatus.NoData:
                        Trade_FavourableTradePrice_Panel_Visibility = Visibility.Collapsed;
                        Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
                        Trade_FavourableTradePrice_Link_Visibility = Visibility.Collapsed;

                        break;
                    // CanLink shows the panel with only the link. Setting the result to Collapsed
                    // also collapses the detail note through that property's setter.
                    case E_FavourablePriceQueryStatus.CanLink:
                        Trade_FavourableTradePrice_Panel_Visibility = Visibility.Visible;
                        Trade_FavourableTradePrice_Link_Visibility = Visibility.Visible;
                        Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
                        break;
                    // OverTime and Other leave the panel flag as it was. OverTime offers the link
                    // again and hides the result; Other hides both.
                    case E_FavourablePriceQueryStatus.OverTime:
                        Trade_FavourableTradePrice_Link_Visibility = Visibility.Visible;
                        Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
                        break;
                    // Link swaps the link for the result. The detail note becomes visible too if
                    // Trade_FavourableAmountDetail is non-empty at this moment. While the status
                    // stays Link, Trade_TotalPrice no longer overwrites Trade_CapPrice.
                    case E_FavourablePriceQueryStatus.Link:
                        Trade_FavourableTradePrice_Link_Visibility = Visibility.Collapsed;
                        Trade_FavourableTradePrice_Result_Visibility = Visibility.Visible;
                        break;
                    case E_FavourablePriceQueryStatus.Other:
                        Trade_FavourableTradePrice_Link_Visibility = Visibility.Collapsed;
                        Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
                        break;
                    // Any other enum value changes no flag, but the status is still stored and
                    // announced.
                    default:
                        break;
                }

                this.OnPropertyChanged("FavourablePriceQueryStatus");
            }
        }
        /// <summary>
        /// 交易金额，有数据时，是否显示
        /// </summary>
        public Visibility Trade_FavourableTradePrice_Panel_Visibility
        {
            get
            {
                return m_Trade_FavourableTradePrice_Panel_Visibility;
            }
            set
            {
                // Changed only by the NoData and CanLink cases of FavourablePriceQueryStatus, or
                // by direct assignment.
                m_Trade_FavourableTradePrice_Panel_Visibility = value;
                this.OnPropertyChanged("Trade_FavourableTradePrice_Panel_Visibility");
            }
        }
        /// <summary>
        /// 交易金额，链接的 参考交易金额 的显示
        /// </summary>
        public Visibility Trade_FavourableTradePrice_Link_Visibility
        {
            get
            {
                return m_Trade_FavourableTradePrice_Link_Visibility;
            }
            set
            {
                // Every case of FavourablePriceQueryStatus except the default writes this flag, so
                // the last status set decides it.
                m_Trade_FavourableTradePrice_Link_Visibility = value;
                this.OnPropertyChanged("Trade_FavourableTradePrice_Link_Visibility");
            }
        }
        /// <summary>
        /// 交易金额，得到的 报价的显示
        /// </summary>
        public Visibility Trade_FavourableTradePrice_Result_Visibility
        {
            get
            {
                return m_Trade_FavourableTradePrice_Result_Visibility;
            }
            set
            {
                // The detail-note flag is derived here, and only when this flag is assigned. It is
                // Visible only when the result is Visible and Trade_FavourableAmountDetail is
                // non-empty. Setting the detail text later does not re-derive it, so the text must
                // be in place before the status moves to Link for the note to show.
                m_Trade_FavourableTradePrice_Result_Visibility = value;

                if (m_Trade_FavourableTradePrice_Result_Visibility == Visibility.Visible && !string.IsNullOrEmpty(Trade_FavourableAmountDetail))
                {
                    Trade_FavourableAmountDetail_Visibility = Visibility.Visible;
                }
                else
                {
                    Trade_FavourableAmountDetail_Visibility = Visibility.Collapsed;
                }
                this.OnPropertyChanged("Trade_FavourableTradePrice_Result_Visibility");
            }
        }
        /// <summary>
        /// 交易金额，相关备注的显示
        /// </summary>
        public Visibility Trade_FavourableAmountDetail_Visibility
        {
            get
            {
                return m_Trade_FavourableAmountDetail_Visibility;
            }
            set
            {
                // Normally driven by Trade_FavourableTradePrice_Result_Visibility. A direct
                // assignment holds only until that flag is set again.
                m_Trade_FavourableAmountDetail_Visibility = value;
                this.OnPropertyChanged("Trade_FavourableAmountDetail_Visibility");
            }
        }
        /// <summary>
        /// 交易即期金额
        /// </summary>
        public string RealTimeTrade_FavourableTradePrice
        {
            get
            {
                return m_RealTimeTrade_FavourableTradePrice;
            }
            set
            {
                // Stored as given. Unlike Trade_FavourableTradeAmount, it is not reformatted and
                // not copied into Trade_CapPrice.
                m_RealTimeTrade_FavourableTradePrice = value;
                this.OnPropertyChanged("RealTimeTrade_FavourableTradePrice");
            }
        }
        /// <summary>
        /// 交易金额 参考交易金额
        /// </summary>
        public string Trade_FavourableTradeAmount
        {
            get { return m_Trade_FavourableTradeAmount; }
            set
            {
                double tempDouble = 0d;
                // Parsable input is rounded and grouped to Trade_SettleCurrPre decimals using the
                // "n" format. For example, 1234.5 with precision 2 becomes "1,234.50", and with
                // precision 0 it becomes a whole number.
                if (double.TryParse(value, out tempDouble))
                {
                    m_Trade_FavourableTradeAmount = string.Format("{0:n" + Trade_SettleCurrPre + "}", tempDouble);

                    double trade_capPrice = 0d;
                    // The formatted text is parsed back, so the scaled value uses the rounded
                    // amount. double.TryParse accepts it because its default style allows the
                    // current culture's thousands separators. With "1,234.50" and precision 2 the
                    // product is 123450, and its string goes through TradeHelper.CmycurD into
                    // Trade_CapPrice.
                    if (double.TryParse(m_Trade_FavourableTradeAmount, out trade_capPrice))
                    {
                        Trade_CapPrice = TradeHelper.CmycurD((trade_capPrice * Math.Pow(10, Trade_SettleCurrPre)).ToString());
                    }
                }
                else
                {
                    // Unparsable text, including null or empty, is stored unchanged and
                    // Trade_CapPrice is left alone. The Trade_TotalPrice setter differs: it copies
                    // raw text into Trade_CapPrice.
                    m_Trade_FavourableTradeAmount = value;
                }
                this.OnPropertyChanged("Trade_FavourableTradeAmount");
            }
        }
        /// <summary>
        /// 交易金额 相关备注
        /// </summary>
        public string Trade_FavourableAmountDetail
        {
            get
            {
                return m_Trade_FavourableAmountDetail;
            }
            set
            {
                // Only the text is stored. Its note flag is worked out again only when
                // Trade_FavourableTradePrice_Result_Visibility is next assigned.
                m_Trade_FavourableAmountDetail = value;
                this.OnPropertyChanged("Trade_FavourableAmountDetail");
            }
        }

        /// <summary>
        /// 交易CN Margin的币种平均价格显示标识
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility
        {
            get
            {
                return m_Trade_TradeAvgPriceVisibility;
            }
            set
            {
                // Plain flag for the single-currency average price. It does not affect the four
                // YDD average-price flags that follow.
                m_Trade_TradeAvgPriceVisibility = value;
                this.OnPropertyChanged("Trade_TradeAvgPriceVisibility");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种平均价格1显示标识（逾期交易）
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility_YDD1
        {
            get
            {
                return m_Trade_TradeAvgPriceVisibility_YDD1;
            }
            set
            {
                // The four YDD average-price flags are independent of each other. Among these
                // properties, only direct assignment sets them.
                m_Trade_TradeAvgPriceVisibility_YDD1 = value;
                this.OnPropertyChanged("Trade_TradeAvgPriceVisibility_YDD1");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种平均价格2显示标识
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility_YDD2
        {
            get
            {
                return m_Trade_TradeAvgPriceVisibility_YDD2;
            }
            set
            {
                m_Trade_TradeAvgPriceVisibility_YDD2 = value;
                this.OnPropertyChanged("Trade_TradeAvgPriceVisibility_YDD2");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种平均价格3显示标识
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility_YDD3
        {
            get
            {
                return m_Trade_TradeAvgPriceVisibility_YDD3;
            }
            set
            {
                m_Trade_TradeAvgPriceVisibility_YDD3 = value;
                this.OnPropertyChanged("Trade_TradeAvgPriceVisibility_YDD3");
            }
        }
        /// <summary>
        /// 交易CN Margin的币种平均价格4显示标识
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility_YDD4
        {
            get
            {
                return m_Trade_TradeAvgPriceVisibility_YDD4;
            }
            set
            {
                m_Trade_TradeAvgPriceVisibility_YDD4 = value;
                this.OnPropertyChanged("Trade_TradeAvgPriceVisibility_YDD4");
            }
        }

        /// <summary>
        /// YDD focus
        /// </summary>
        public bool Trade_TransAmtFocus
        {
            get
            {
                return m_Trade_TransAmtFocus;
            }
            set
            {
                // Notifies on every assignment, even when the value does not change. Setting it to
                // true again therefore still raises PropertyChanged.
                m_Trade_TransAmtFocus = value;
                this.OnPropertyChanged("Trade_TransAmtFocus");
            }
        }
        /// <summary>
        /// 交易金额
        /// </summary>
        public bool Trade_TransAmt_ControlIsFocus
        {
            get
            {
                return m_Trade_TransAmt_ControlIsFocus;
            }
            set
            {
                // No change notification is raised. Bindings are not told when code assigns this
                // flag; it only records the state for code that reads the property.
                m_Trade_TransAmt_ControlIsFocus = value;
            }
        }
        public bool Trade_TransAmtFocusYDD1
        {
            get
            {
                return m_Trade_TransAmtFocusYDD1;
            }
            set
            {
                // YDD1 to YDD4 focus flags use the same store-and-notify pattern as
                // Trade_TransAmtFocus. Each one notifies even when set to the value it already
                // holds.
                m_Trade_TransAmtFocusYDD1 = value;
                this.OnPropertyChanged("Trade_TransAmtFocusYDD1");
            }
        }
        public bool Trade_TransAmtFocusYDD2
        {
            get
            {
                return m_Trade_TransAmtFocusYDD2;
            }
            set
            {
                m_Trade_TransAmtFocusYDD2 = value;
                this.OnPropertyChanged("Trade_TransAmtFocusYDD2");
            }
        }
        public bool Trade_TransAmtFocusYDD3
        {
            get
            {
                return m_Trade_TransAmtFocusYDD3;
            }
            set
            {
                m_Trade_TransAmtFocusYDD3 = value;
                this.OnPropertyChanged("Trade_TransAmtFocusYDD3");
            }
        }
        public bool Trade_TransAmtFocusYDD4
        {
            get
            {
                return m_Trade_TransAmtFocusYDD4;
            }
            set
            {
                m_Trade_TransAmtFocusYDD4 = value;
                this.OnPropertyChanged("Trade_TransAmtFocusYDD4");
            }
        }

        /// <summary>
        /// 交易的价格，如果是实时交易，充值价格
        /// </summary>
        public string RealTimeTrade_TradePrice
        {
            get
            {
                return m_RealTimeTrade_TradePrice;
            }
            set
            {
                // Stored as given with no parsing; the YDD prices below are separate slots.
                m_RealTimeTrade_TradePrice = value;
                this.OnPropertyChanged("RealTimeTrade_TradePrice");
            }
        }
        /// <summary>
        /// 逾期交易的价格，即期或者做远期需要用到这个
        /// </summary>
        public string RealTimeTrade_TradePrice_YDD1
        {
            get
            {
                return m_RealTimeTrade_TradePrice_YDD1;
            }
            set
            {
                // Slot 1 of four independent YDD real-time prices. None of the setters here
                // derives them from each other.
                m_RealTimeTrade_TradePrice_YDD1 = value;
                this.OnPropertyChanged("RealTimeTrade_TradePrice_YDD1");
            }
        }
        public string RealTimeTrade_TradePrice_YDD2
        {
            get
            {
                return m_RealTimeTrade_TradePrice_YDD2;
            }
            set
            {
                m_RealTimeTrade_TradePrice_YDD2 = value;
                this.OnPropertyChanged("RealTimeTrade_TradePrice_YDD2");
            }
        }
        public string RealTimeTrade_TradePrice_YDD3
        {
            get
            {
                return m_RealTimeTrade_TradePrice_YDD3;
            }
            set
            {
                m_RealTimeTrade_TradePrice_YDD3 = value;
                this.OnPropertyChanged("RealTimeTrade_TradePrice_YDD3");
            }
        }
        public string RealTimeTrade_TradePrice_YDD4
        {
            get
            {
                return m_RealTimeTrade_TradePrice_YDD4;
            }
            set
            {
                m_RealTimeTrade_TradePrice_YDD4 = value;
                this.OnPropertyChanged("RealTimeTrade_TradePrice_YDD4");
            }
        }
        
        /// <summary>
        /// 交易交易总价（CN Margin的折算金额）
        /// </summary>
        public string Trade_TotalPrice
        {
            get
            {
                return m_Trade_TotalPrice;
            }
            set
            {
                // Parsable input is reformatted to Trade_SettleCurrPre decimals. For example,
                // "2000" with precision 2 becomes "2,000.00" in a culture that groups with commas.
                double tempDouble = 0d;
                if (double.TryParse(value, out tempDouble))
                {
                    m_Trade_TotalPrice = string.Format("{0:n" + Trade_SettleCurrPre + "}", tempDouble);

                    // While the status is Link, Trade_CapPrice is left as it is, so a value
                    // written by Trade_FavourableTradeAmount survives. In any other status the
                    // rounded total is scaled and converted: 2000.00 times 100 gives 200000, which
                    // goes to TradeHelper.CmycurD.
                    if (FavourablePriceQueryStatus != E_FavourablePriceQueryStatus.Link)
                    {
                        double trade_capPrice = 0d;
                        if (double.TryParse(m_Trade_TotalPrice, out trade_capPrice))
                        {
                            Trade_CapPrice = TradeHelper.CmycurD((trade_capPrice * Math.Pow(10, Trade_SettleCurrPre)).ToString());
                        }
                    }
                }
                else
                {
                    // Unparsable text is stored as is. Outside the Link status it is also copied,
                    // without conversion, into Trade_CapPrice.
                    m_Trade_TotalPrice = value;
                    if (FavourablePriceQueryStatus != E_FavourablePriceQueryStatus.Link)
                    {
                        Trade_CapPrice = value;
                    }
                }
                this.OnPropertyChanged("Trade_TotalPrice");
            }
        }
        /// <summary>
        /// 输入交易金额是否能成功交易并提示信息（CN Margin的折算金额）
        /// </summary>
        public bool Trade_Reset
        {
            get
            {
                return m_Trade_Reset;
            }
            set
            {
                // Stored and announced with no side effects; nothing among these properties reads
                // it.
                m_Trade_Reset = value;
                this.OnPropertyChanged("Trade_Reset");
            }
        }
        /// <summary>
        /// 输入交易金额是否能成功交易并提示信息（CN Margin的折算金额），与交易暂存无关的内容
        /// </summary>
        public bool Trade_ResetWithoutTradeStay
        {
            get
            {
                return m_Trade_ResetWithoutTradeStay;
            }
            set
            {
                // The StayTrade_SelectedStayType setter clears this to false on every selection,
                // including a null one.
                m_Trade_ResetWithoutTradeStay = value;
                this.OnPropertyChanged("Trade_ResetWithoutTradeStay");
            }
        }
        /// <summary>
        /// Margin的暂存类型
        /// </summary>
        public List<AcctMetalStayType> StayTrade_StayType
        {
            get
            {
                return m_StayTrade_StayType;
            }
            set
            {
                // Replacing the list notifies once. Adding to or removing from the same List
                // instance raises nothing, because List<T> does not report item changes.
                m_StayTrade_StayType = value;
                this.OnPropertyChanged("StayTrade_StayType");
            }
        }
        /// <summary>
        /// 选择Margin的暂存类型
        /// </summary>
        public AcctMetalStayType StayTrade_SelectedStayType
        {
            get
            {
                return m_StayTrade_SelectedStayType;
            }
            set
            {
                // The reset comes first, so every selection clears this flag before anything else
                // runs, including a null selection that returns early.
                Trade_ResetWithoutTradeStay = false;
                m_StayTrade_SelectedStayType = value;
                // A null hold type only raises the change notification. Hold type "6" takes the
                // YDD time setup and all other types take the regular one.
                if (value == null)
                {
                    this.OnPropertyChanged("StayTrade_SelectedStayType");
                    return;
                }
                if (value.StayTypeID == "6")
                {
                    InitStayTimeYDD();
                }
                else
                {
                    InitStayTime();
                }
                // The cash-sign marker is hidden for hold type "6" and for products whose
                // tradeCurr is "001"; every other case shows it. Trade_SelectedProduct is read
                // here, so it must be set before any hold type other than "6" is chosen.
                if (value.StayTypeID == "6")
                {
                    Trade_CashSignVisibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    if (Trade_SelectedProduct.tradeCurr == "001")
                    {
                        Trade_CashSignVisibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        Trade_CashSignVisibility = System.Windows.Visibility.Visible;
                    }
                }
                // Notified last, after the time setup and the cash-sign update have run.
                this.OnPropertyChanged("StayTrade_SelectedStayType");
            }
        }
        /// <summary>
        /// 交易HL Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_HL
        {
            get
            {
                return m_Trade_StayTransPrice_HL;
            }
            set
            {
                // With no hold type selected, the price is only stored: no flag changes and no
                // total calculation.
                if (StayTrade_SelectedStayType != null)
                {
                    // The maximum amount is only considered for product AcctMetalBuySend when
                    // Trade_Orientation is true, or for AcctMetalSendBuy when it is false.
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                       (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        // Hold type "1" is the one tied to this price. The hint stays hidden only
                        // if it is already collapsed and the new and old prices parse to the same
                        // number. Any other case shows it, including unparsable input or a first
                        // value. For example, old "3.5" and new "3.50" keep it collapsed; old
                        // "3.5" and new "3.6" show it.
                        if (StayTrade_SelectedStayType.StayTypeID == "1")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_HL, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    // This runs for any selected hold type, whatever the product or direction. It
                    // gets the new price as an argument because m_Trade_StayTransPrice_HL still
                    // holds the old one until after this call.
                    StayTrade_CalculateTotalPriceHL(Trade_TransAmt, value);
                }
                m_Trade_StayTransPrice_HL = value;
                this.OnPropertyChanged("Trade_StayTransPrice_HL");
            }
        }

        /// <summary>
        /// 交易ZS Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_ZS
        {
            get
            {
                return m_Trade_StayTransPrice_ZS;
            }
            set
            {
                // Same sequence as the HL price, applied to hold types "2" and "3" and compared
                // against the previous ZS price. StayTrade_CalculateTotalPriceZS then gets the
                // incoming value.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                      (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "2" || StayTrade_SelectedStayType.StayTypeID == "3")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_ZS, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    StayTrade_CalculateTotalPriceZS(Trade_TransAmt, value);
                }
                m_Trade_StayTransPrice_ZS = value;
                this.OnPropertyChanged("Trade_StayTransPrice_ZS");
            }
        }
        /// <summary>
        /// 交易HL Add Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_HL_Add
        {
            get
            {
                return m_Trade_StayTransPrice_HL_Add;
            }
            set
            {
                // Stored without any flag check or total calculation, unlike
                // Trade_StayTransPrice_HL.
                m_Trade_StayTransPrice_HL_Add = value;
                this.OnPropertyChanged("Trade_StayTransPrice_HL_Add");
            }
        }
        /// <summary>
        /// 交易ZS Add Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_ZS_Add
        {
            get
            {
                return m_Trade_StayTransPrice_ZS_Add;
            }
            set
            {
                // Plain store-and-notify. Only Trade_StayTransPrice_ZS triggers the ZS
                // calculation.
                m_Trade_StayTransPrice_ZS_Add = value;
                this.OnPropertyChanged("Trade_StayTransPrice_ZS_Add");
            }
        }
        /// <summary>
        /// 交易XH1 Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_XH1
        {
            get
            {
                return m_Trade_StayTransPrice_XH1;
            }
            set
            {
                // Follows the HL pattern for hold type "4": it compares against the previous XH1
                // price and may show the shared hint. It then calls
                // StayTrade_CalculateTotalPriceXH with the new value before storing it.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                      (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "4")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_XH1, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    StayTrade_CalculateTotalPriceXH(Trade_TransAmt, value);
                }
                m_Trade_StayTransPrice_XH1 = value;
                this.OnPropertyChanged("Trade_StayTransPrice_XH1");
            }
        }
        /// <summary>
        /// 交易XH2 Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_XH2
        {
            get
            {
                return m_Trade_StayTransPrice_XH2;
            }
            set
            {
                // A plain store; among the XH prices, only XH1 triggers the XH calculation.
                m_Trade_StayTransPrice_XH2 = value;
                this.OnPropertyChanged("Trade_StayTransPrice_XH2");
            }
        }
        /// <summary>
        /// 交易CF1 Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_CF1
        {
            get
            {
                return m_Trade_StayTransPrice_CF1;
            }
            set
            {
                // A plain store; among the CF prices, only CF2 triggers the CF calculation.
                m_Trade_StayTransPrice_CF1 = value;
                this.OnPropertyChanged("Trade_StayTransPrice_CF1");
            }
        }
        /// <summary>
        /// 交易CF2 Margin的币种暂存询价价格
        /// </summary>
        public string Trade_StayTransPrice_CF2
        {
            get
            {
                return m_Trade_StayTransPrice_CF2;
            }
            set
            {
                // Also keyed to hold type "4", like XH1, so with that type either price can show
                // the shared maximum-amount hint. The total goes to
                // StayTrade_CalculateTotalPriceCF with the incoming value.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                      (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "4")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_CF2, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    StayTrade_CalculateTotalPriceCF(Trade_TransAmt, value);
                }
                m_Trade_StayTransPrice_CF2 = value;
                this.OnPropertyChanged("Trade_StayTransPrice_CF2");
            }
        }

        /// <summary>
        /// 将交易CN Margin的币种暂存询价价格询价1
        /// </summary>
        public string Trade_StayTransPrice_YDD1
        {
            get
            {
                return m_Trade_StayTransPrice_YDD1;
            }
            set
            {
                // Hold type "6" prices compare against their own slot and show only
                // Trade_MaxTradeAmtVisibility_YDD1, never the shared hint.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                       (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility_YDD1 == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_YDD1, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility_YDD1 = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
                // Unlike the HL, ZS, XH and CF setters, the field is written before the
                // calculation runs, because StayTrade_CalculateTotalPriceYDD takes no argument.
                // The recalculation also runs when no hold type is selected.
                m_Trade_StayTransPrice_YDD1 = value;
                StayTrade_CalculateTotalPriceYDD();

                this.OnPropertyChanged("Trade_StayTransPrice_YDD1");
            }
        }
        /// <summary>
        /// 将交易CN Margin的币种暂存询价价格询价2
        /// </summary>
        public string Trade_StayTransPrice_YDD2
        {
            get
            {
                return m_Trade_StayTransPrice_YDD2;
            }
            set
            {
                // Same as YDD1, but tied to slot 2 and its own maximum-amount flag.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                       (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility_YDD2 == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_YDD2, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility_YDD2 = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
                // Storing before the parameterless recalculation means the new slot-2 price can
                // only reach it through the updated field or property.
                m_Trade_StayTransPrice_YDD2 = value;
                StayTrade_CalculateTotalPriceYDD();

                this.OnPropertyChanged("Trade_StayTransPrice_YDD2");
            }
        }
        /// <summary>
        /// 将交易CN Margin的币种暂存询价价格询价3
        /// </summary>
        public string Trade_StayTransPrice_YDD3
        {
            get
            {
                return m_Trade_StayTransPrice_YDD3;
            }
            set
            {
                // Same as YDD1, but tied to slot 3 and Trade_MaxTradeAmtVisibility_YDD3.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                       (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility_YDD3 == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_YDD3, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility_YDD3 = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
                m_Trade_StayTransPrice_YDD3 = value;
                StayTrade_CalculateTotalPriceYDD();

                this.OnPropertyChanged("Trade_StayTransPrice_YDD3");
            }
        }
        /// <summary>
        /// 将交易CN Margin的币种暂存询价价格询价4
        /// </summary>
        public string Trade_StayTransPrice_YDD4
        {
            get
            {
                return m_Trade_StayTransPrice_YDD4;
            }
            set
            {
                // Same as YDD1, but tied to slot 4 and Trade_MaxTradeAmtVisibility_YDD4.
                if (StayTrade_SelectedStayType != null)
                {
                    if ((CurrentProduct == Products.AcctMetalBuySend && Trade_Orientation) ||
                       (CurrentProduct == Products.AcctMetalSendBuy && !Trade_Orientation))
                    {
                        if (StayTrade_SelectedStayType.StayTypeID == "6")
                        {
                            bool isSame = true;
                            if (Trade_MaxTradeAmtVisibility_YDD4 == System.Windows.Visibility.Collapsed)
                            {
                                double newValue, oldValue;
                                if (double.TryParse(value, out newValue))
                                {
                                    if (double.TryParse(m_Trade_StayTransPrice_YDD4, out oldValue))
                                    {
                                        if (oldValue == newValue)
                                        {
                                            isSame = false;
                                        }
                                    }
                                }
                            }
                            if (isSame)
                            {
                                Trade_MaxTradeAmtVisibility_YDD4 = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                }
                // Here too the field is written first, then the YDD total is recalculated
                // unconditionally.
                m_Trade_StayTransPrice_YDD4 = value;
                StayTrade_CalculateTotalPriceYDD();

                this.OnPropertyChanged("Trade_StayTransPrice_YDD4");
            }
        }
        
        /// <summary>
        /// 交易的折算后的金额，点击无货交易折算金额 触发(CN Margin的折算金额)
        /// </summary>
        public string Trade_TotalPriceHL
        {
            get
            {
                return m_Trade_TotalPriceHL;
            }
            set
            {
                // Same formatting as Trade_TotalPrice, but no favourable-price status is checked,
                // so Trade_CapPriceHL is always updated. For example, "12.5" at precision 2 gives
                // "12.50" and a scaled 1250 for CmycurD.
                double tempDouble = 0d;
                if (double.TryParse(value, out tempDouble))
                {
                    m_Trade_TotalPriceHL = string.Format("{0:n" + Trade_SettleCurrPre + "}", tempDouble);

                    double trade_capPrice = 0d;
                    if (double.TryParse(m_Trade_TotalPriceHL, out trade_capPrice))
                    {
                        Trade_CapPriceHL = TradeHelper.CmycurD((trade_capPrice * Math.Pow(10, Trade_SettleCurrPre)).ToString());
                    }
                }
                else
                {
                    // Unparsable text is copied unchanged into both the total and
                    // Trade_CapPriceHL.
                    m_Trade_TotalPriceHL = value;
                    Trade_CapPriceHL = value;
                }
                this.OnPropertyChanged("Trade_TotalPriceHL");
            }
        }
        /// <summary>
        /// 交易的折算后的金额，点击无货交易折算金额 触发(CN Margin的折算金额)
        /// </summary>
        public string Trade_TotalPriceZS
        {
            get
            {
                return m_Trade_TotalPriceZS;
            }
            set
            {
                // Mirrors Trade_TotalPriceHL but writes Trade_CapPriceZS. With precision 0, "7.6"
                // becomes "8", and the scale factor 10^0 = 1 leaves 8.
                double tempDouble = 0d;
                if (double.TryParse(value, out tempDouble))
                {
                    m_Trade_TotalPriceZS = string.Format("{0:n" + Trade_SettleCurrPre + "}", tempDouble);

                    double trade_capPrice = 0d;
                    if (double.TryParse(m_Trade_TotalPriceZS, out trade_capPrice))
                    {
                        Trade_CapPriceZS = TradeHelper.CmycurD((trade_capPrice * Math.Pow(10, Trade_SettleCurrPre)).ToString());
                    }
                }
                else
                {
                    // Unparsable input goes unchanged into both fields, as in the HL version.
                    m_Trade_TotalPriceZS = value;
                    Trade_CapPriceZS = value;
                }
                this.OnPropertyChanged("Trade_TotalPriceZS");
            }
        }
        #endregion
    }
}
