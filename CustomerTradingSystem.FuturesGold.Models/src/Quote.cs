/*
 * Holds one product's real-time quote as text fields behind properties and raises PropertyChanged
 * on every property write, so anything bound to an instance sees each update. Most market-data
 * setters (prices, five bid and ask levels with their lots, volume, turnover, limits, time) store
 * "--" in place of a null or empty value. The identity, change-value and trade-control members
 * store what they are given. The parameterless constructor leaves every text field at its initial
 * value. The full constructor sends each argument through the matching setter, so the same "--"
 * rule applies. All notifications go through the private OnPropertyChanged helper.
 */
using CustomerTradingSystem.Common.Models;
using System.ComponentModel;

namespace CustomerTradingSystem.FuturesGold.Models
{
    /// <summary>
    /// 实时报价表
    /// </summary>
    public class Quote : INotifyPropertyChanged
    {
        /// <summary>
        /// 产品名称
        /// </summary>
        private string m_instname = string.Empty;

        /// <summary>
        /// 产品代码
        /// </summary>
        private string m_prodcode = string.Empty;

        /// <summary>
        /// 中间价
        /// </summary>
        private string m_midprice = string.Empty;

        /// <summary>
        /// 涨跌值
        /// </summary>
        private string m_updownValue = string.Empty;

        /// <summary>
        /// 涨跌幅
        /// </summary>
        private string m_updown = string.Empty;

        /// <summary>
        /// 交易量
        /// </summary>
        private string m_volume = string.Empty;

        /// <summary>
        /// 当前产品
        /// </summary>
        private CustomerTradingSystem.Common.Models.Products m_CurrentProduct;

        /// <summary>
        /// 开盘价
        /// </summary>
        private string m_openprice = string.Empty;

        /// <summary>
        /// 昨收
        /// </summary>
        private string m_lstclose = string.Empty;

        /// <summary>
        /// 最高
        /// </summary>
        private string m_highprice = string.Empty;

        /// <summary>
        /// 最低
        /// </summary>
        private string m_lowprice = string.Empty;

        /// <summary>
        /// 交易时间
        /// </summary>
        private string m_quotaTime = string.Empty;

        /// <summary>
        /// 波动买价1
        /// </summary>
        private string m_bid1 = string.Empty;

        /// <summary>
        /// 波动买价2
        /// </summary>
        private string m_bid2 = string.Empty;

        /// <summary>
        /// 波动买价3
        /// </summary>
        private string m_bid3 = string.Empty;

        /// <summary>
        /// 波动买价4
        /// </summary>
        private string m_bid4 = string.Empty;

        /// <summary>
        /// 波动买价5
        /// </summary>
        private string m_bid5 = string.Empty;

        /// <summary>
        /// 波动卖价1
        /// </summary>
        private string m_ask1 = string.Empty;

        /// <summary>
        /// 波动卖价2
        /// </summary>
        private string m_ask2 = string.Empty;

        /// <summary>
        /// 波动卖价3
        /// </summary>
        private string m_ask3 = string.Empty;

        /// <summary>
        /// 波动卖价4
        /// </summary>
        private string m_ask4 = string.Empty;

        /// <summary>
        /// 波动卖价5
        /// </summary>
        private string m_ask5 = string.Empty;

        /// <summary>
        /// 买量1
        /// </summary>
        private string m_bidlot1 = string.Empty;

        /// <summary>
        /// 买量2
        /// </summary>
        private string m_bidlot2 = string.Empty;

        /// <summary>
        /// 买量3
        /// </summary>
        private string m_bidlot3 = string.Empty;

        /// <summary>
        /// 买量4
        /// </summary>
        private string m_bidlot4 = string.Empty;

        /// <summary>
        /// 买量5
        /// </summary>
        private string m_bidlot5 = string.Empty;

        /// <summary>
        /// 卖量1
        /// </summary>
        private string m_asklot1 = string.Empty;

        /// <summary>
        /// 卖量2
        /// </summary>
        private string m_asklot2 = string.Empty;

        /// <summary>
        /// 卖量3
        /// </summary>
        private string m_asklot3 = string.Empty;

        /// <summary>
        /// 卖量4
        /// </summary>
        private string m_asklot4 = string.Empty;

        /// <summary>
        /// 卖量5
        /// </summary>
        private string m_asklot5 = string.Empty;

        /// <summary>
        /// 昨结算价
        /// </summary>
        private string m_yscloseprice = string.Empty;

        /// <summary>
        /// 昨收盘价
        /// </summary>
        private string m_ystotprice = string.Empty;

        /// <summary>
        /// 成交额
        /// </summary>
        private string m_turnover = string.Empty;

        /// <summary>
        /// 最近成交量
        /// </summary>
        private string m_posi = string.Empty;

        /// <summary>
        /// 平均价格
        /// </summary>
        private string m_AVERAGE = string.Empty;

        /// <summary>
        /// 涨停价
        /// </summary>
        private string m_higlimit = string.Empty;

        /// <summary>
        /// 跌停价
        /// </summary>
        private string m_lowlimit = string.Empty;

        /// <summary>
        /// 是否停止报价
        /// </summary>
        private bool m_IsLock;

        /// <summary>
        /// 每笔交易额
        /// </summary>
        private string m_TransAmt;

        /// <summary>
        /// 当前所选产品的故障提示语
        /// </summary>
        private string m_InputAmtTipMsg = string.Empty;

        /// <summary>
        /// 控制交易小数位数
        /// </summary>
        private int m_Trade_ProPre;

        /// <summary>
        /// 初始化实时报价表构造函数
        /// </summary>
        public Quote()
        {
        }

        /// <summary>
        /// 初始化实时报价表构造函数
        /// </summary>
        /// <param name="prodcode">产品代码</param>
        /// <param name="instname">产品名称</param>
        /// <param name="midprice">中间价</param>
        /// <param name="updownValue">涨跌值</param>
        /// <param name="updown">涨跌幅</param>
        /// <param name="volume">交易量</param>
        /// <param name="openprice">开盘价</param>
        /// <param name="lstclose">昨收</param>
        /// <param name="highprice">最高</param>
        /// <param name="lowprice">最低</param>
        /// <param name="quotaTime">交易时间</param>
        /// <param name="bid1">波动买价1</param>
        /// <param name="ask1">波动卖价1</param>
        /// <param name="bid2">波动买价2</param>
        /// <param name="ask2">波动卖价2</param>
        /// <param name="bid3">波动买价3</param>
        /// <param name="ask3">波动卖价3</param>
        /// <param name="bid4">波动买价4</param>
        /// <param name="ask4">波动卖价4</param>
        /// <param name="bid5">波动买价5</param>
        /// <param name="ask5">波动卖价5</param>
        /// <param name="yscloseprice">昨结算价</param>
        /// <param name="ystotprice">昨收盘价</param>
        /// <param name="turnover">成交额</param>
        /// <param name="posi">最近成交量</param>
        /// <param name="AVERAGE">平均价格</param>
        /// <param name="higlimit">涨停价</param>
        /// <param name="lowlimit">跌停价</param>
        public Quote(string prodcode, string instname, string midprice, string updownValue, string updown, string volume
            , string openprice, string lstclose, string highprice, string lowprice, string quotaTime, string bid1
            , string ask1, string bid2, string ask2, string bid3, string ask3, string bid4, string ask4, string bid5
            , string ask5, string yscloseprice, string ystotprice, string turnover, string posi, string AVERAGE
            , string higlimit, string lowlimit)
        {
            // Each assignment goes through the property setter rather than the backing field, so
            // the "--" substitution applies here as well: passing null or "" for midprice gives
            // "--", while prodcode, instname and updownValue keep null or "" as given. During
            // construction no handler can be attached yet, so the events raised here reach no one.
            this.prodcode = prodcode;
            // instname has no "--" substitution, so a null argument leaves instname returning
            // null, unlike the price fields.
            this.instname = instname;
            this.midprice = midprice;
            // updownValue is stored as given; an empty argument stays empty, while the updown
            // argument on the next line becomes "--" when empty.
            this.updownValue = updownValue;
            this.updown = updown;
            this.volume = volume;
            this.openprice = openprice;
            this.lstclose = lstclose;
            this.highprice = highprice;
            this.lowprice = lowprice;
            this.quotaTime = quotaTime;
            this.bid1 = bid1;
            this.ask1 = ask1;
            this.bid2 = bid2;
            this.ask2 = ask2;
            this.bid3 = bid3;
            this.ask3 = ask3;
            this.bid4 = bid4;
            this.ask4 = ask4;
            this.bid5 = bid5;
            this.ask5 = ask5;
            // No constructor parameter carries lot sizes, so these ten lines read each lot
            // property and write it back through its setter. On a new instance the backing field
            // is string.Empty, so the setter stores "--" for bidlot1 through asklot5.
            this.bidlot1 = bidlot1;
            this.asklot1 = asklot1;
            this.bidlot2 = bidlot2;
            this.asklot2 = asklot2;
            this.bidlot3 = bidlot3;
            this.asklot3 = asklot3;
            this.bidlot4 = bidlot4;
            this.asklot4 = asklot4;
            this.bidlot5 = bidlot5;
            this.asklot5 = asklot5;
            // From here the remaining arguments again map one-to-one onto parameters and pass
            // through the "--" substitution.
            this.yscloseprice = yscloseprice;
            this.ystotprice = ystotprice;
            this.turnover = turnover;
            this.posi = posi;
            this.AVERAGE = AVERAGE;
            // higlimit and lowlimit become "--" when the server sends no limit, so a caller that
            // compares an entered price against them must allow for that text as well as numbers.
            this.higlimit = higlimit;
            this.lowlimit = lowlimit;
        }

        /// <summary>
        /// 属性产品名称的get、set
        /// </summary>
        public string instname
        {
            // Returns the stored name unchanged; on an instance built with the parameterless
            // constructor this is string.Empty until first set.
            get
            {
                return m_instname;
            }

            // Stores the value without substitution, so null and "" pass through, then raises the
            // change event named "instname".
            set
            {
                m_instname = value;
                OnPropertyChanged("instname");
            }
        }

        /// <summary>
        /// 属性产品代码的get、set
        /// </summary>
        public string prodcode
        {
            get
            {
                return m_prodcode;
            }

            // prodcode is written without checks; an empty code stays empty and is not replaced
            // with "--".
            set
            {
                m_prodcode = value;
                // The string given to OnPropertyChanged must match the property name exactly, or
                // bound views will not refresh this value.
                OnPropertyChanged("prodcode");
            }
        }

        /// <summary>
        /// 属性中间价的get、set
        /// </summary>
        public string midprice
        {
            get
            {
                return m_midprice;
            }

            // The event is raised on every write, even when the new value equals the old one,
            // because no comparison is made.
            set
            {
                // IsNullOrEmpty catches only null and ""; a value of " " is not empty and is
                // stored as " ", so whitespace from the feed shows as blank rather than "--".
                if (string.IsNullOrEmpty(value))
                {
                    // "--" is what a reader then gets back from the getter, so any numeric parse
                    // of midprice must allow for this text instead of a number.
                    m_midprice = "--";
                }
                else
                {
                    m_midprice = value;
                }

                // Raised after the field is updated, so a handler that reads midprice sees the new
                // value or "--".
                OnPropertyChanged("midprice");
            }
        }

        /// <summary>
        /// 属性涨跌值的get、set
        /// </summary>
        public string updownValue
        {
            get
            {
                return m_updownValue;
            }

            // Unlike updown, the change value is stored as given, so null or "" arrive at bound
            // views unchanged.
            set
            {
                m_updownValue = value;
                OnPropertyChanged("updownValue");
            }
        }

        /// <summary>
        /// 属性涨跌幅的get、set
        /// </summary>
        public string updown
        {
            get
            {
                return m_updown;
            }

            set
            {
                // Example: a feed row with an empty change ratio sets updown to "", which is
                // stored as "--"; a value "1.25%" is stored as "1.25%".
                if (string.IsNullOrEmpty(value))
                {
                    m_updown = "--";
                }
                else
                {
                    m_updown = value;
                }

                OnPropertyChanged("updown");
            }
        }

        /// <summary>
        /// 属性交易量的get、set
        /// </summary>
        public string volume
        {
            get
            {
                return m_volume;
            }

            set
            {
                // Volume follows the same rule: empty or null becomes "--", any other text,
                // including "0", is kept as is.
                if (string.IsNullOrEmpty(value))
                {
                    m_volume = "--";
                }
                else
                {
                    m_volume = value;
                }

                OnPropertyChanged("volume");
            }
        }

        /// <summary>
        /// 属性开盘价的get、set
        /// </summary>
        public string openprice
        {
            get
            {
                return m_openprice;
            }

            set
            {
                // openprice on a parameterless instance stays string.Empty until first written,
                // since only the setter applies the "--" rule.
                if (string.IsNullOrEmpty(value))
                {
                    m_openprice = "--";
                }
                else
                {
                    m_openprice = value;
                }

                OnPropertyChanged("openprice");
            }
        }

        /// <summary>
        /// 属性昨收的get、set
        /// </summary>
        public string lstclose
        {
            get
            {
                return m_lstclose;
            }

            set
            {
                // lstclose applies the same empty-to-"--" rule as the other price fields before
                // raising its event.
                if (string.IsNullOrEmpty(value))
                {
                    m_lstclose = "--";
                }
                else
                {
                    m_lstclose = value;
                }

                OnPropertyChanged("lstclose");
            }
        }

        /// <summary>
        /// 属性最高的get、set
        /// </summary>
        public string highprice
        {
            get
            {
                return m_highprice;
            }

            set
            {
                // highprice with null becomes "--"; the getter never returns null once this setter
                // has run.
                if (string.IsNullOrEmpty(value))
                {
                    m_highprice = "--";
                }
                else
                {
                    m_highprice = value;
                }

                OnPropertyChanged("highprice");
            }
        }

        /// <summary>
        /// 属性最低的get、set
        /// </summary>
        public string lowprice
        {
            get
            {
                return m_lowprice;
            }

            set
            {
                // lowprice follows the same rule; a reader cannot tell "--" set from an empty feed
                // apart from "--" sent by the server.
                if (string.IsNullOrEmpty(value))
                {
                    m_lowprice = "--";
                }
                else
                {
                    m_lowprice = value;
                }

                OnPropertyChanged("lowprice");
            }
        }

        /// <summary>
        /// 属性交易时间的get、set
        /// </summary>
        public string quotaTime
        {
            get
            {
                return m_quotaTime;
            }

            set
            {
                // quotaTime is stored as text with no date parsing, so whatever format the caller
                // passes is what bound views show.
                if (string.IsNullOrEmpty(value))
                {
                    m_quotaTime = "--";
                }
                else
                {
                    m_quotaTime = value;
                }

                OnPropertyChanged("quotaTime");
            }
        }

        /// <summary>
        /// 属性波动买价1的get、set
        /// </summary>
        public string bid1
        {
            get
            {
                return m_bid1;
            }

            set
            {
                // The five bid levels share this pattern; each level has its own field and event
                // name, so setting bid1 notifies only "bid1".
                if (string.IsNullOrEmpty(value))
                {
                    m_bid1 = "--";
                }
                else
                {
                    m_bid1 = value;
                }

                OnPropertyChanged("bid1");
            }
        }

        /// <summary>
        /// 属性波动买价2的get、set
        /// </summary>
        public string bid2
        {
            get
            {
                return m_bid2;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid2 = "--";
                }
                else
                {
                    m_bid2 = value;
                }

                OnPropertyChanged("bid2");
            }
        }

        /// <summary>
        /// 属性波动买价3的get、set
        /// </summary>
        public string bid3
        {
            get
            {
                return m_bid3;
            }

            set
            {
                // bid3 on construction receives the bid3 argument, so an omitted level given as ""
                // shows "--".
                if (string.IsNullOrEmpty(value))
                {
                    m_bid3 = "--";
                }
                else
                {
                    m_bid3 = value;
                }

                OnPropertyChanged("bid3");
            }
        }

        /// <summary>
        /// 属性波动买价4的get、set
        /// </summary>
        public string bid4
        {
            get
            {
                return m_bid4;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid4 = "--";
                }
                else
                {
                    m_bid4 = value;
                }

                OnPropertyChanged("bid4");
            }
        }

        /// <summary>
        /// 属性波动买价5的get、set
        /// </summary>
        public string bid5
        {
            get
            {
                return m_bid5;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid5 = "--";
                }
                else
                {
                    m_bid5 = value;
                }

                OnPropertyChanged("bid5");
            }
        }

        /// <summary>
        /// 属性波动卖价1的get、set
        /// </summary>
        public string ask1
        {
            get
            {
                return m_ask1;
            }

            set
            {
                // ask1 pairs with bid1 in the constructor's argument order, which alternates bid
                // and ask for levels 1 to 5.
                if (string.IsNullOrEmpty(value))
                {
                    m_ask1 = "--";
                }
                else
                {
                    m_ask1 = value;
                }

                OnPropertyChanged("ask1");
            }
        }

        /// <summary>
        /// 属性波动卖价2的get、set
        /// </summary>
        public string ask2
        {
            get
            {
                return m_ask2;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask2 = "--";
                }
                else
                {
                    m_ask2 = value;
                }

                OnPropertyChanged("ask2");
            }
        }

        /// <summary>
        /// 属性波动卖价3的get、set
        /// </summary>
        public string ask3
        {
            get
            {
                return m_ask3;
            }

            set
            {
                // ask3 stores "--" for null or empty input and then raises "ask3".
                if (string.IsNullOrEmpty(value))
                {
                    m_ask3 = "--";
                }
                else
                {
                    m_ask3 = value;
                }

                OnPropertyChanged("ask3");
            }
        }

        /// <summary>
        /// 属性波动卖价4的get、set
        /// </summary>
        public string ask4
        {
            get
            {
                return m_ask4;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask4 = "--";
                }
                else
                {
                    m_ask4 = value;
                }

                OnPropertyChanged("ask4");
            }
        }

        /// <summary>
        /// 属性波动卖价5的get、set
        /// </summary>
        public string ask5
        {
            get
            {
                return m_ask5;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask5 = "--";
                }
                else
                {
                    m_ask5 = value;
                }

                OnPropertyChanged("ask5");
            }
        }

        /// <summary>
        /// 属性买量1的get、set
        /// </summary>
        public string bidlot1
        {
            get
            {
                return m_bidlot1;
            }

            set
            {
                // Lot fields only change away from "--" when a caller sets them after
                // construction, since the full constructor has no lot arguments.
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot1 = "--";
                }
                else
                {
                    m_bidlot1 = value;
                }

                OnPropertyChanged("bidlot1");
            }
        }

        /// <summary>
        /// 属性买量2的get、set
        /// </summary>
        public string bidlot2
        {
            get
            {
                return m_bidlot2;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot2 = "--";
                }
                else
                {
                    m_bidlot2 = value;
                }

                OnPropertyChanged("bidlot2");
            }
        }

        /// <summary>
        /// 属性买量3的get、set
        /// </summary>
        public string bidlot3
        {
            get
            {
                return m_bidlot3;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot3 = "--";
                }
                else
                {
                    m_bidlot3 = value;
                }

                OnPropertyChanged("bidlot3");
            }
        }

        /// <summary>
        /// 属性买量4的get、set
        /// </summary>
        public string bidlot4
        {
            get
            {
                return m_bidlot4;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot4 = "--";
                }
                else
                {
                    m_bidlot4 = value;
                }

                OnPropertyChanged("bidlot4");
            }
        }

        /// <summary>
        /// 属性买量5的get、set
        /// </summary>
        public string bidlot5
        {
            get
            {
                return m_bidlot5;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot5 = "--";
                }
                else
                {
                    m_bidlot5 = value;
                }

                OnPropertyChanged("bidlot5");
            }
        }

        /// <summary>
        /// 属性卖量1的get、set
        /// </summary>
        public string asklot1
        {
            get
            {
                return m_asklot1;
            }

            set
            {
                // asklot1 follows the same substitution and single-name notification as bidlot1.
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot1 = "--";
                }
                else
                {
                    m_asklot1 = value;
                }

                OnPropertyChanged("asklot1");
            }
        }

        /// <summary>
        /// 属性卖量2的get、set
        /// </summary>
        public string asklot2
        {
            get
            {
                return m_asklot2;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot2 = "--";
                }
                else
                {
                    m_asklot2 = value;
                }

                OnPropertyChanged("asklot2");
            }
        }

        /// <summary>
        /// 属性卖量3的get、set
        /// </summary>
        public string asklot3
        {
            get
            {
                return m_asklot3;
            }

            set
            {
                // asklot3 with "" or null input is stored as "--" before its event is raised.
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot3 = "--";
                }
                else
                {
                    m_asklot3 = value;
                }

                OnPropertyChanged("asklot3");
            }
        }

        /// <summary>
        /// 属性卖量4的get、set
        /// </summary>
        public string asklot4
        {
            get
            {
                return m_asklot4;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot4 = "--";
                }
                else
                {
                    m_asklot4 = value;
                }

                OnPropertyChanged("asklot4");
            }
        }

        /// <summary>
        /// 属性卖量5的get、set
        /// </summary>
        public string asklot5
        {
            get
            {
                return m_asklot5;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot5 = "--";
                }
                else
                {
                    m_asklot5 = value;
                }

                OnPropertyChanged("asklot5");
            }
        }

        /// <summary>
        /// 属性昨结算价的get、set
        /// </summary>
        public string yscloseprice
        {
            get
            {
                return m_yscloseprice;
            }

            set
            {
                // yscloseprice and ystotprice are separate fields with separate events even though
                // both hold a previous-day price.
                if (string.IsNullOrEmpty(value))
                {
                    m_yscloseprice = "--";
                }
                else
                {
                    m_yscloseprice = value;
                }

                OnPropertyChanged("yscloseprice");
            }
        }

        /// <summary>
        /// 属性昨收盘价的get、set
        /// </summary>
        public string ystotprice
        {
            get
            {
                return m_ystotprice;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ystotprice = "--";
                }
                else
                {
                    m_ystotprice = value;
                }

                OnPropertyChanged("ystotprice");
            }
        }

        /// <summary>
        /// 属性成交额的get、set
        /// </summary>
        public string turnover
        {
            get
            {
                return m_turnover;
            }

            set
            {
                // turnover is kept as text; no number formatting or rounding is done here.
                if (string.IsNullOrEmpty(value))
                {
                    m_turnover = "--";
                }
                else
                {
                    m_turnover = value;
                }

                OnPropertyChanged("turnover");
            }
        }

        /// <summary>
        /// 属性最近成交量的get、set
        /// </summary>
        public string posi
        {
            get
            {
                return m_posi;
            }

            set
            {
                // posi stores "--" for empty input, matching the other quote fields.
                if (string.IsNullOrEmpty(value))
                {
                    m_posi = "--";
                }
                else
                {
                    m_posi = value;
                }

                OnPropertyChanged("posi");
            }
        }

        /// <summary>
        /// 属性平均价格的get、set
        /// </summary>
        public string AVERAGE
        {
            get
            {
                return m_AVERAGE;
            }

            set
            {
                // AVERAGE keeps its upper-case name in the event string, so bindings must use
                // "AVERAGE" with the same casing.
                if (string.IsNullOrEmpty(value))
                {
                    m_AVERAGE = "--";
                }
                else
                {
                    m_AVERAGE = value;
                }

                OnPropertyChanged("AVERAGE");
            }
        }

        /// <summary>
        /// 属性涨停价的get、set
        /// </summary>
        public string higlimit
        {
            get
            {
                return m_higlimit;
            }

            set
            {
                // An empty upper limit is stored as "--", so price-limit checks against higlimit
                // need a numeric value to compare with.
                if (string.IsNullOrEmpty(value))
                {
                    m_higlimit = "--";
                }
                else
                {
                    m_higlimit = value;
                }

                OnPropertyChanged("higlimit");
            }
        }

        /// <summary>
        /// 属性跌停价的get、set
        /// </summary>
        public string lowlimit
        {
            get
            {
                return m_lowlimit;
            }

            set
            {
                // lowlimit uses the same rule; both limits read "--" until the feed supplies
                // numbers.
                if (string.IsNullOrEmpty(value))
                {
                    m_lowlimit = "--";
                }
                else
                {
                    m_lowlimit = value;
                }

                OnPropertyChanged("lowlimit");
            }
        }

        /// <summary>
        /// 属性当前产品的get、set
        /// </summary>
        public CustomerTradingSystem.Common.Models.Products CurrentProduct
        {
            get
            {
                return m_CurrentProduct;
            }

            // CurrentProduct is a reference and may be set to null; the getter then returns null
            // and the event is still raised.
            set
            {
                // The product object is stored as given, so changes made to that object elsewhere
                // are seen through this property.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
            }
        }

        /// <summary>
        /// 属性是否停止报价的get、set
        /// </summary>
        public bool IsLock
        {
            get
            {
                return m_IsLock;
            }

            // IsLock starts false, since its backing field has no initializer, and changes only
            // when a caller sets it.
            set
            {
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }

        /// <summary>
        /// 属性每笔交易额的get、set
        /// </summary>
        public string TransAmt
        {
            get
            {
                // m_TransAmt has no initializer, so this returns null, not string.Empty, until
                // TransAmt is first set.
                return m_TransAmt;
            }

            set
            {
                // No "--" substitution is done for TransAmt, so null or "" are kept as given.
                m_TransAmt = value;
                OnPropertyChanged("TransAmt");
            }
        }

        /// <summary>
        /// 当前所选产品的故障提示语的get、set
        /// </summary>
        public string InputAmtTipMsg
        {
            get
            {
                return m_InputAmtTipMsg;
            }

            // The tip text is stored as given and may be set to string.Empty to clear a message
            // shown for the product.
            set
            {
                m_InputAmtTipMsg = value;
                OnPropertyChanged("InputAmtTipMsg");
            }
        }

        /// <summary>
        /// 控制交易小数位数的get、set
        /// </summary>
        public int Trade_ProPre
        {
            get
            {
                // Starts at 0 because the int field has no initializer; callers that format prices
                // with this count get no decimal places until it is set.
                return m_Trade_ProPre;
            }

            set
            {
                // Any int is accepted, including negative values; no range check is done here.
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }

        /// <summary>
        /// 属性改变时进行触发
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the event to a local first means the null check and the call use the same
            // delegate, even if a handler is removed between them on another thread.
            var propertyChanged = PropertyChanged;
            // With no subscribers the event is null and nothing is raised, which is the case
            // during construction.
            if (propertyChanged != null)
            {
                // A new args object is made for each call, carrying only the property name passed
                // in.
                var e = new PropertyChangedEventArgs(propertyName);
                // Handlers run in the caller's thread, before the setter returns.
                propertyChanged(this, e);
            }
        }

        /// <summary>
        /// 属性改变的触发
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
