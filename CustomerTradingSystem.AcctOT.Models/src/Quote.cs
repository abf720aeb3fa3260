/*
 * Provides a bindable quote row for one product. Each property setter stores its value and raises
 * PropertyChanged with that property's name, so a bound view refreshes field by field. Besides the
 * prices, the row carries trading state such as the selected product, lock and trade-time flags,
 * an amount, input tip text and a decimal count. The five price setters replace null or empty
 * input with "--" so that a missing price shows a placeholder. All notifications pass through one
 * helper, which does nothing while no handler is attached.
 */
using System.ComponentModel;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.AcctOT.Models
{
    public class Quote:INotifyPropertyChanged
    {
        public Quote()
        { }
        /// <summary>
        /// Assigns through the properties, so missing prices become "--". PropertyChanged is also
        /// raised for each field, but no handler can be attached yet during construction, so
        /// nothing is notified.
        /// </summary>
        public Quote(
            string productName,
            string productID,
            string riseSign,
            string unit,
            string buyRate,
            string sellRate,
            string middPrice,
            string highPrice,
            string lowPrice)
        {
            this.productName = productName;
            this.productID = productID;
            this.riseSign = riseSign;
            this.unit = unit;
            this.buyRate = buyRate;
            this.sellRate = sellRate;
            this.middPrice = middPrice;
            this.highPrice = highPrice;
            this.lowPrice = lowPrice;
        }
        private string m_productName = string.Empty;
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
        private string m_productID = string.Empty;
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
        private string m_riseSign = string.Empty;
        public string riseSign
        {
            get
            {
                return m_riseSign;
            }
            set
            {
                m_riseSign = value;
                OnPropertyChanged("riseSign");
            }

        }
        private string m_unit = string.Empty;
        public string unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                m_unit = value;
                OnPropertyChanged("unit");
            }

        }
        /// <summary>
        /// Price backing fields start as string.Empty. A quote made with the parameterless
        /// constructor therefore returns "" for each price, not "--", until that price is set.
        /// </summary>
        private string m_buyRate = string.Empty;
        public string buyRate
        {
            get
            {
                return m_buyRate;
            }
            set
            {
                // Example: setting buyRate to null or "" stores "--", and the getter returns "--".
                // Any other text, including whitespace such as " ", is stored as given. sellRate,
                // middPrice, highPrice and lowPrice follow the same rule.
                if (string.IsNullOrEmpty(value))
                {
                    m_buyRate = "--";
                }
                else
                {
                    m_buyRate = value;
                }
                OnPropertyChanged("buyRate");
            }
        }
        private string m_sellRate = string.Empty;
        public string sellRate
        {
            get
            {
                return m_sellRate;
            }
            set
            {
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
        private string m_middPrice = string.Empty;
        public string middPrice
        {
            get
            {
                return m_middPrice;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_middPrice = "--";
                }
                else
                {
                    m_middPrice = value;
                }
                OnPropertyChanged("middPrice");
            }
        }
        private string m_highPrice = string.Empty;
        public string highPrice
        {
            get
            {
                return m_highPrice;
            }
            set
            {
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
        private string m_lowPrice = string.Empty;
        public string lowPrice
        {
            get
            {
                return m_lowPrice;
            }
            set
            {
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
        /// CurrentProduct has no default and stays null until assigned.
        /// </summary>
        private Products m_CurrentProduct;
        public Products CurrentProduct
        {
            get
            {
                return m_CurrentProduct;
            }
            set
            {
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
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
                OnPropertyChanged("SettleCurrType");
            }
        }
        private bool m_IsLock = false;
        public bool IsLock
        {
            get
            {
                return m_IsLock;
            }
            set
            {
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }
        private bool m_CashSign = false;
        public bool CashSign
        {
            get
            {
                return m_CashSign;
            }
            set
            {
                m_CashSign = value;
                OnPropertyChanged("CashSign");
            }
        }
        /// <summary>
        /// TransAmt is the only string property here whose backing field starts as null rather than
        /// string.Empty.
        /// </summary>
        private string m_TransAmt;
        public string TransAmt
        {
            get
            {
                return m_TransAmt;
            }
            set
            {
                 m_TransAmt = value;
                OnPropertyChanged("TransAmt");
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
                OnPropertyChanged("TradeTime");
            }
        }
        /// <summary>
        /// Starts true, so a new quote counts as outside trading time until something sets it to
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
                OnPropertyChanged("IsUnTradeTime");
            }
        }
        private string m_InputAmtTipMsg = string.Empty;
        public string InputAmtTipMsg
        {
            get
            {
                return m_InputAmtTipMsg;
            }
            set
            {
                m_InputAmtTipMsg = value;
                OnPropertyChanged("InputAmtTipMsg");
            }
        }
        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        private int m_Trade_ProPre;
        public int Trade_ProPre
        {
            get
            {
                return m_Trade_ProPre;
            }
            set
            {
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }
        private bool m_IsSmallCall = false;
        public bool IsSmallCall
        {
            get
            {
                return m_IsSmallCall;
            }
            set
            {
                m_IsSmallCall = value;
                OnPropertyChanged("IsSmallCall");
            }
        }
        /// <summary>
        /// QueryLimitEnable and QueryLimitHistory use plain setters that raise no PropertyChanged.
        /// A bound view is not told when either of them changes.
        /// </summary>
        private bool queryLimitEnable=true;

        public bool QueryLimitEnable
        {
            get { return queryLimitEnable; }
            set { queryLimitEnable = value; }
        }
        private string queryLimitHistory;

        public string QueryLimitHistory
        {
            get { return queryLimitHistory; }
            set { queryLimitHistory = value; }
        }
    
        /// <summary>
        /// The handler is copied to a local first, so a handler removed between the null check and
        /// the call cannot leave a null delegate to invoke. Every setter calls this even when the
        /// new value equals the old one, so subscribers also get notified when nothing changed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handle = PropertyChanged;
            if (handle != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                handle(this, e);
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
