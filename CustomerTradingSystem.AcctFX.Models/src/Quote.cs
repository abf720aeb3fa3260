/*
 * Holds one quote's display strings and the trading-panel state around it (lock, amount, trade
 * time, tip messages) for data binding. Nearly every property setter stores its value and then
 * calls the shared OnPropertyChanged helper with the property's name, which raises PropertyChanged
 * to any subscribers. The five price setters replace null or empty input with "--" before storing
 * it. QueryLimitEnable and QueryLimitHistory are plain properties that raise no notification. A
 * subscriber only hears changes made after it attaches, because no earlier event is replayed.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.ComponentModel;

namespace CustomerTradingSystem.AcctFX.Models
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views refresh when a property is assigned.
    /// Setters do not compare old and new values, so assigning the same value again still raises
    /// the event.
    /// </summary>
    public class Quote : INotifyPropertyChanged
    {
       
        #region
        /// <summary>
        /// Backing field for CurrentProduct. It stays null until a caller assigns the property.
        /// </summary>
        private Products m_CurrentProduct;
        private bool m_IsLock;

        public bool IsLock
        {
            get { return m_IsLock; }
            set
            {
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }

        /// <summary>
        /// Stored as text rather than a number, so no parsing or range check happens here. Any
        /// string, including null, is accepted and announced.
        /// </summary>
        private String m_TransAmt;
        public String TransAmt
        {
            get { return m_TransAmt; }
            set
            {
                m_TransAmt = value;
                OnPropertyChanged("TransAmt");
            }
        }

        /// <summary>
        /// Backing fields for Trade_ProPre and IsSmallCall, whose properties are declared further
        /// down. They start at their defaults, 0 and false.
        /// </summary>
        private int m_Trade_ProPre;
        private bool m_IsSmallCall;
        #endregion

        /// <summary>
        /// Leaves every string field at its initializer. The quote fields hold string.Empty rather
        /// than "--" here, because no setter runs.
        /// </summary>
        public Quote()
        {

        }
        /// <summary>
        /// Assigns through the properties rather than the fields, so each price argument goes
        /// through the "--" substitution. For example, passing "" as buyRate and null as sellRate
        /// stores "--" for both. The object is not yet reachable by any subscriber while this runs,
        /// so the events raised here reach no one.
        /// </summary>
        public Quote(String proName, String proID, String riseSign,
              String currType, String buyRate, String sellRate, String middPrice,
              String highPrice, String lowPrice)
        {

            this.proName = proName;
            this.proID = proID;
            this.riseSign = riseSign;
            this.currType = currType;
            this.buyRate = buyRate;
            this.sellRate = sellRate;
            this.middPrice = middPrice;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
        }
        #region quoteInfo
        private string m_proName = string.Empty;
        /// <summary>
        /// 币对名称:  GBP/USD
        /// </summary>
        public string proName
        {
            get { return m_proName; }
            set
            {
                m_proName = value;
                this.OnPropertyChanged("proName");
            }
        }

        private string m_proID = string.Empty;
        /// <summary>
        /// 产品id
        /// </summary>
        public string proID
        {
            get
            {
                return m_proID;
            }
            set
            {
                m_proID = value;
                this.OnPropertyChanged("proID");
            }
        }

        /// <summary>
        /// The value is stored exactly as given; nothing here checks that it is "1" or "0".
        /// </summary>
        private string m_riseSign = string.Empty;
        /// <summary>
        /// 上升标记，1-上升，0-下降
        /// </summary>
        public string riseSign
        {
            get
            {
                return m_riseSign;
            }
            set
            {
                m_riseSign = value;
                this.OnPropertyChanged("riseSign");
            }
        }

        private string m_currType = string.Empty;
        /// <summary>
        /// 币种
        /// </summary>
        public string currType
        {
            get
            {
                return m_currType;
            }
            set
            {
                m_currType = value;
                this.OnPropertyChanged("currType");
            }
        }

        private string m_buyRate = string.Empty;
        /// <summary>
        /// 买价
        /// </summary>
        public string buyRate
        {
            get { return m_buyRate; }
            set
            {
                // IsNullOrEmpty treats null and "" alike, so both become "--". Whitespace such as
                // " " is not caught and is stored unchanged. The same rule is repeated in
                // sellRate, middPrice, highPrice and lowPrice.
                if (String.IsNullOrEmpty(value))
                {
                    m_buyRate = "--";
                }
                else
                {
                    m_buyRate = value;
                }
                this.OnPropertyChanged("buyRate");
            }
        }

        private string m_sellRate = string.Empty;
        /// <summary>
        /// 卖价
        /// </summary>
        public string sellRate
        {
            get { return m_sellRate; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_sellRate = "--";
                }
                else
                {
                    m_sellRate = value;
                }
                this.OnPropertyChanged("sellRate");
            }
        }

        private string m_middPrice = string.Empty;
        /// <summary>
        /// 参考价
        /// </summary>
        public string middPrice
        {
            get { return m_middPrice; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_middPrice = "--";
                }
                else
                {
                    m_middPrice = value;
                }
                this.OnPropertyChanged("middPrice");
            }
        }

        private string m_highPrice = string.Empty;
        /// <summary>
        /// 日内高
        /// </summary>
        public string highPrice
        {
            get { return m_highPrice; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_highPrice = "--";
                }
                else
                {
                    m_highPrice = value;
                }
                this.OnPropertyChanged("highPrice");
            }
        }

        private string m_lowPrice = string.Empty;
        /// <summary>
        /// 日内低
        /// </summary>
        public string lowPrice
        {
            get { return m_lowPrice; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_lowPrice = "--";
                }
                else {
                    m_lowPrice = value;
                }
                this.OnPropertyChanged("lowPrice");
            }
        }

        #endregion
        #region new add
        /// <summary>
        /// Only reassigning this reference raises CurrentProduct. Changes made inside the
        /// referenced Products object are not announced from here.
        /// </summary>
        public Products CurrentProduct
        {
            get
            {
                return m_CurrentProduct;
            }
            set
            {
                m_CurrentProduct = value;
                this.OnPropertyChanged("CurrentProduct");
            }
        }
        private string m_SettleCurrType = string.Empty;

        public string SettleCurrType
        {
            get
            {
                return m_SettleCurrType;
            }
            set
            {
                m_SettleCurrType = value;
                this.OnPropertyChanged("SettleCurrType");
            }
        }
        private string m_TradeTime = string.Empty;
        public string TradeTime
        {
            get
            {
                return m_TradeTime;
            }
            set
            {
                m_TradeTime = value;
                this.OnPropertyChanged("TradeTime");
            }
        }

        /// <summary>
        /// Defaults to true, so a newly created quote reports this state until a caller sets it to
        /// false.
        /// </summary>
        private bool m_IsUnTradeTime = true;
        public bool IsUnTradeTime
        {
            get
            {
                return m_IsUnTradeTime;
            }
            set
            {
                m_IsUnTradeTime = value;
                this.OnPropertyChanged("IsUnTradeTime");
            }
        }

        /// <summary>
        /// The buy and sell tip texts are independent fields. Setting one neither changes nor
        /// announces the other.
        /// </summary>
        private string m_InputAmtTipMsg_Buy = string.Empty;
        public string InputAmtTipMsg_Buy
        {
            get
            {
                return m_InputAmtTipMsg_Buy;
            }
            set
            {
                m_InputAmtTipMsg_Buy = value;
                this.OnPropertyChanged("InputAmtTipMsg_Buy");
            }
        }

        private string m_InputAmtTipMsg_Sell = string.Empty;
        public string InputAmtTipMsg_Sell
        {
            get
            {
                return m_InputAmtTipMsg_Sell;
            }
            set
            {
                m_InputAmtTipMsg_Sell = value;
                this.OnPropertyChanged("InputAmtTipMsg_Sell");
            }
        }
        /// <summary>
        /// Plain int with no range check; any value, including negatives, is stored and announced.
        /// </summary>
        public int Trade_ProPre
        {
            get
            {
                return m_Trade_ProPre;
            }
            set
            {
                m_Trade_ProPre = value;
                this.OnPropertyChanged("Trade_ProPre");
            }
        }

        public bool IsSmallCall
        {
            get
            {
                return m_IsSmallCall;
            }
            set
            {
                m_IsSmallCall = value;
                this.OnPropertyChanged("IsSmallCall");
            }
        }

        /// <summary>
        /// Unlike the other properties, this one and QueryLimitHistory assign their fields without
        /// calling OnPropertyChanged, so a bound view is not told when they change. This one starts
        /// as true.
        /// </summary>
        private Boolean queryLimitEnable=true;
        public Boolean QueryLimitEnable
        {
            get { return queryLimitEnable; }
            set { queryLimitEnable = value; }
        }
        /// <summary>
        /// Starts as null, not string.Empty like the other string fields.
        /// </summary>
        private String queryLimitHistory;
        public String QueryLimitHistory {
            get { return queryLimitHistory; }
            set { queryLimitHistory = value; }
        }

        #endregion new add
        #region INotifyPropertyChanged ≥…‘±

        /// <summary>
        /// Raised once per setter call, with the property's name passed as a string literal. If a
        /// property is renamed without updating its literal, bindings keep listening for a name
        /// that is never sent.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the null check and the call then cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The sender is this instance, so a listener shared across several quotes can tell
                // which one changed.
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
