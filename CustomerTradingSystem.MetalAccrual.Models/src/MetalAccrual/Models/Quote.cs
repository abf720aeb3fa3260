/*
 * A bindable quote for one product on a metal trading screen. It holds the buy, sell, protocol,
 * high and low prices as display strings, plus rise signs, trading state, a transaction amount and
 * tip messages for the input boxes. Every property setter stores its value and then calls
 * OnPropertyChanged with the property's own name, so a data-bound view refreshes that field. The
 * five price setters turn null or empty input into "--", so a missing price shows as a
 * placeholder. The eleven-argument constructor assigns through these same setters, so it gets the
 * same substitution.
 */
using System.ComponentModel;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.MetalAccrual.Models
{
    /// <summary>
    /// 报价实体.
    /// </summary>
    public class Quote : INotifyPropertyChanged
    {
        #region member variable
        /// <summary>
        /// Stays null until CurrentProduct is set, because neither constructor assigns it.
        /// </summary>
        private Products m_CurrentProduct;
        private string m_productName = string.Empty;
        private string m_productID = string.Empty;
        /// <summary>
        /// The price fields start as string.Empty, not "--": the placeholder is only applied inside
        /// the setters, so a Quote built by the empty constructor shows blank prices until each one
        /// is set.
        /// </summary>
        private string m_buyRate = string.Empty;
        private string m_buyRiseSign = string.Empty;
        private string m_highPrice = string.Empty;
        private string m_lowPrice = string.Empty;
        private string m_protocolRate = string.Empty;
        private string m_proRiseSign = string.Empty;
        private string m_sellRate = string.Empty;
        private string m_sellRiseSign = string.Empty;
        private string m_unit = string.Empty;
        private string m_SettleCurrType = string.Empty;
        private bool m_IsLock = false;
        /// <summary>
        /// Unlike the other string fields, this one has no initializer, so TransAmt reads null
        /// until it is first assigned.
        /// </summary>
        private string m_TransAmt;
        private string m_TradeTime = string.Empty;
        private bool m_IsUnTradeTime = false;
        private string m_InputAmtTipMsg = string.Empty;
        private string m_InputQtyTipMsg = string.Empty;
        private string m_InputAmtOrQtyTipMsg = "";
        private string m_InputShareTipMsg = string.Empty;
        /// <summary>
        /// Starts at 0, which by the property's summary is the manual spread input case.
        /// </summary>
        private int m_Trade_ProPre = 0;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its initializer: prices empty, flags false, TransAmt null and
        /// CurrentProduct null.
        /// </summary>
        public Quote()
        {
        }

        /// <summary>
        /// The CurrentProduct, SettleCurrType, flag, amount, time, tip and Trade_ProPre fields keep
        /// their initial values here; only the eleven display values passed in are set.
        /// </summary>
        public Quote(string productName, string productID, string buyRate, string buyRiseSign, string highPrice, string lowPrice, string protocolRate,
            string proRiseSign, string sellRate, string sellRiseSign, string unit)
        {
            // Each assignment goes through a property setter, so null or empty prices become "--"
            // here too. The PropertyChanged calls find no handler yet, because nothing can
            // subscribe before construction ends.
            this.productName = productName;
            this.productID = productID;
            this.buyRate = buyRate;
            this.buyRiseSign = buyRiseSign;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
            this.protocolRate = protocolRate;
            this.proRiseSign = proRiseSign;
            this.sellRate = sellRate;
            this.sellRiseSign = sellRiseSign;
            this.unit = unit;
        }
        #endregion

        #region Property
        /// <summary>
        /// 品种名称.
        /// </summary>
        public string productName
        {
            get
            {
                return m_productName;
            }
            set
            {
                m_productName = value;
                OnPropertyChanged("productName");
            }
        }

        /// <summary>
        /// 品种ID.
        /// </summary>
        public string productID
        {
            get
            {
                return m_productID;
            }
            set
            {
                m_productID = value;
                OnPropertyChanged("productID");
            }
        }

        /// <summary>
        /// 买入报价.
        /// </summary>
        public string buyRate
        {
            get
            {
                return m_buyRate;
            }
            set
            {
                // Example: setting buyRate to null or "" stores "--", so the getter returns "--"
                // rather than the input. A value of "  " is not empty and is stored as given.
                if (string.IsNullOrEmpty(value))
                {
                    m_buyRate = "--";
                }
                else
                {
                    m_buyRate = value;
                }
                // There is no check for an unchanged value, so every assignment raises the event,
                // even one that repeats the current price.
                OnPropertyChanged("buyRate");
            }
        }

        /// <summary>
        /// 买入涨跌标识.
        /// </summary>
        public string buyRiseSign
        {
            get
            {
                return m_buyRiseSign;
            }
            set
            {
                // Rise signs have no placeholder rule; null or empty is stored and shown as given.
                m_buyRiseSign = value;
                OnPropertyChanged("buyRiseSign");
            }
        }

        /// <summary>
        /// 最高价.
        /// </summary>
        public string highPrice
        {
            get
            {
                return m_highPrice;
            }
            set
            {
                // Same rule as buyRate: null or empty becomes "--" before the event is raised.
                if (string.IsNullOrEmpty(value))
                {
                    m_highPrice = "--";
                }
                else
                {
                    m_highPrice = value;
                }
                OnPropertyChanged("highPrice");
            }
        }

        /// <summary>
        /// 最低价.
        /// </summary>
        public string lowPrice
        {
            get
            {
                return m_lowPrice;
            }
            set
            {
                // Same "--" substitution as the other price setters.
                if (string.IsNullOrEmpty(value))
                {
                    m_lowPrice = "--";
                }
                else
                {
                    m_lowPrice = value;
                }
                OnPropertyChanged("lowPrice");
            }
        }

        /// <summary>
        /// 协议价.
        /// </summary>
        public string protocolRate
        {
            get
            {
                return m_protocolRate;
            }
            set
            {
                // Same "--" substitution; proRiseSign is set separately and is not touched here.
                if (string.IsNullOrEmpty(value))
                {
                    m_protocolRate = "--";
                }
                else
                {
                    m_protocolRate = value;
                }
                OnPropertyChanged("protocolRate");
            }
        }

        /// <summary>
        /// 协议价涨跌标识.
        /// </summary>
        public string proRiseSign
        {
            get
            {
                return m_proRiseSign;
            }
            set
            {
                // Stored as given, like the buy and sell signs.
                m_proRiseSign = value;
                OnPropertyChanged("proRiseSign");
            }
        }

        /// <summary>
        /// 卖出报价.
        /// </summary>
        public string sellRate
        {
            get
            {
                return m_sellRate;
            }
            set
            {
                // Same "--" substitution as the other price setters.
                if (string.IsNullOrEmpty(value))
                {
                    m_sellRate = "--";
                }
                else
                {
                    m_sellRate = value;
                }
                OnPropertyChanged("sellRate");
            }
        }

        /// <summary>
        /// 卖出涨跌标识.
        /// </summary>
        public string sellRiseSign
        {
            get
            {
                return m_sellRiseSign;
            }
            set
            {
                // Stored as given, null included.
                m_sellRiseSign = value;
                OnPropertyChanged("sellRiseSign");
            }
        }

        /// <summary>
        /// 单位.
        /// </summary>
        public string unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                // No placeholder for unit; an empty value stays empty.
                m_unit = value;
                OnPropertyChanged("unit");
            }
        }

        /// <summary>
        /// 当前的账户所属品种.
        /// </summary>
        public Products CurrentProduct
        {
            get
            {
                return m_CurrentProduct;
            }
            set
            {
                // Stores the given object and raises the event; a null value is accepted.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
            }
        }

        /// <summary>
        /// 结算类型，如天天盈XAU对应的类型为人民币(XAU交易时，以人民币报价)
        /// </summary>
        public string SettleCurrType
        {
            get
            {
                return m_SettleCurrType;
            }
            set
            {
                // Stored as given, with no check against a fixed set of currency types.
                m_SettleCurrType = value;
                OnPropertyChanged("SettleCurrType");
            }
        }

        /// <summary>
        /// 停止交易
        /// </summary>
        public bool IsLock
        {
            get
            {
                return m_IsLock;
            }
            set
            {
                // Only stores the flag and notifies; nothing in this class blocks trading based on
                // it.
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }

        /// <summary>
        /// 交易金额，用于显示临时输入的交易金额
        /// </summary>
        public string TransAmt
        {
            get
            {
                return m_TransAmt;
            }
            set
            {
                // Null is accepted and stored, matching the field's null start.
                m_TransAmt = value;
                OnPropertyChanged("TransAmt");
            }
        }

        /// <summary>
        /// 交易时间，用于提示价格非当前报价（已闭市），将显示报价的时间
        /// </summary>
        public string TradeTime
        {
            get
            {
                return m_TradeTime;
            }
            set
            {
                // Stored as given, with no date format check.
                m_TradeTime = value;
                OnPropertyChanged("TradeTime");
            }
        }

        /// <summary>
        /// 用于控制布局哪部分显示，true 显示 交易时间和交易状态，false则 显示交易按钮等
        /// </summary>
        public bool IsUnTradeTime
        {
            get
            {
                return m_IsUnTradeTime;
            }
            set
            {
                // Only stores the flag and notifies; switching the layout is left to whatever
                // binds to it.
                m_IsUnTradeTime = value;
                OnPropertyChanged("IsUnTradeTime");
            }
        }

        /// <summary>
        /// 交易金额输入框的背景，显示消息提示
        /// </summary>
        public string InputAmtTipMsg
        {
            get
            {
                return m_InputAmtTipMsg;
            }
            set
            {
                // Empty string clears the tip; the setter applies no placeholder.
                m_InputAmtTipMsg = value;
                OnPropertyChanged("InputAmtTipMsg");
            }
        }

        /// <summary>
        /// 交易 数量 输入框的背景，显示消息提示
        /// </summary>
        public string InputQtyTipMsg
        {
            get
            {
                return m_InputQtyTipMsg;
            }
            set
            {
                // Same as the amount tip: stored as given, then the event is raised.
                m_InputQtyTipMsg = value;
                OnPropertyChanged("InputQtyTipMsg");
            }
        }

        /// <summary>
        /// 在交易 “数量 交易金额” 输入框的背景，显示消息提示
        /// </summary>
        public string InputAmtOrQtyTipMsg
        {
            get
            {
                return m_InputAmtOrQtyTipMsg;
            }
            set
            {
                // Stored as given; setting it does not change the separate amount or quantity
                // tips.
                m_InputAmtOrQtyTipMsg = value;
                OnPropertyChanged("InputAmtOrQtyTipMsg");
            }
        }

        /// <summary>
        /// 股数输入框的背景，显示消息提示
        /// </summary>
        public string InputShareTipMsg
        {
            get
            {
                return m_InputShareTipMsg;
            }
            set
            {
                // Stored as given, with the same notify step as the other tips.
                m_InputShareTipMsg = value;
                OnPropertyChanged("InputShareTipMsg");
            }
        }

        /// <summary>
        /// 是否有比例点差下单标记（当此字段值为0时为手工输入点差）
        /// </summary>
        public int Trade_ProPre
        {
            get
            {
                return m_Trade_ProPre;
            }
            set
            {
                // Any int is accepted; only 0 has a meaning stated in the summary.
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }
        #endregion

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter passes its own name as a string literal, so renaming a property without
        /// changing its literal leaves bound views listening for a name that is never raised.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the call does nothing, which is what happens during
            // construction.
            if (handler != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                // Handlers run at once on the thread that called the setter, in the order they
                // subscribed.
                handler(this, e);
            }
        } 
        #endregion
    }
}
