/*
 * Quote is a bindable model for one currency-pair quote and the state of a trade entry form. It
 * stores rates as strings and raises INotifyPropertyChanged for most properties. The rate setters
 * turn a null or empty value into "--", and so do buyRate and sellRate. The setters for CBUYRATE,
 * CSELLRATE and the seven level buy and sell rates raise no change event. GetBuyRate and
 * GetSellRate pick a level's rate by a string key from "1" to "7" and fall back to CBUYRATE or
 * CSELLRATE. The rest of the properties hold form state, such as lock, orientation, amount, tip
 * messages and integer values, and each raises its own notification.
 */
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Forex.Models {
    public class Quote : System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Starts empty rather than null, so a binding that reads CurrPairId before it is set gets
        /// an empty string.
        /// </summary>
        private string m_CurrPairId = string.Empty;
        private bool m_IsSelfDefine;
        private bool m_IsShowSelfDefineCb;
        /// <summary>
        /// Stays null until CurrentProduct is assigned, because neither constructor sets it.
        /// </summary>
        private Products m_CurrentProduct;
        private bool m_IsLock = false;

        /// <summary>
        /// No setter runs here, so every field keeps its initializer. The rate strings stay empty
        /// rather than "--", CashSign is "1", TradeOrientation and IsUnTradeTime are true, and
        /// TransAmt and CurrentProduct are null.
        /// </summary>
        public Quote() {
        }

        /// <summary>
        /// Builds a quote from one row of rate strings: the pair's currencies, the change sign, the
        /// base buy, sell and middle rates, the high and low, and seven levels of buy and sell
        /// rates. Parameters share their names with the members, so each assignment needs the
        /// "this." prefix to reach the member and not the parameter.
        /// </summary>
        public Quote(string BUYCURR, string SELLCURR, string RISESIGN, string CBUYRATE, string CSELLRATE, string MIDDLEPRICE, string maxrate, string minrate,
                     string fcBuyRate1, string fcSellRate1,
                     string fcBuyRate2, string fcSellRate2,
                     string fcBuyRate3, string fcSellRate3,
                     string fcBuyRate4, string fcSellRate4,
                     string fcBuyRate5, string fcSellRate5,
                     string fcBuyRate6, string fcSellRate6,
                     string fcBuyRate7, string fcSellRate7) {

            // These assignments go through the property setters, so any null or empty rate
            // argument is stored as "--". For example, passing "" for maxrate makes maxrate read
            // "--". No handler can be attached yet, so the OnPropertyChanged calls made here do
            // nothing.
            this.BUYCURR = BUYCURR;
            this.SELLCURR = SELLCURR;
            this.RISESIGN = RISESIGN;
            this.CBUYRATE = CBUYRATE;
            this.CSELLRATE = CSELLRATE;
            this.MIDDLEPRICE = MIDDLEPRICE;
            this.maxrate = maxrate;
            this.minrate = minrate;

            // Each level rate is stored on its own with the same "--" replacement. The order of
            // these lines does not matter because no setter reads another property.
            this.fcBuyRate1 = fcBuyRate1;
            this.fcBuyRate2 = fcBuyRate2;
            this.fcBuyRate3 = fcBuyRate3;
            this.fcBuyRate4 = fcBuyRate4;
            this.fcBuyRate5 = fcBuyRate5;
            this.fcBuyRate6 = fcBuyRate6;
            this.fcBuyRate7 = fcBuyRate7;

            this.fcSellRate1 = fcSellRate1;
            this.fcSellRate2 = fcSellRate2;
            this.fcSellRate3 = fcSellRate3;
            this.fcSellRate4 = fcSellRate4;
            this.fcSellRate5 = fcSellRate5;
            this.fcSellRate6 = fcSellRate6;
            this.fcSellRate7 = fcSellRate7;

            // Copies BUYCURR as given, with no "--" replacement, and raises a tradeCurrType
            // change. A null BUYCURR gives a null tradeCurrType.
            tradeCurrType = BUYCURR;
        }


        public bool IsSelfDefine {
            get {
                return m_IsSelfDefine;
            }
            set {
                m_IsSelfDefine = value;
                OnPropertyChanged("IsSelfDefine");
            }
        }

        public bool IsShowSelfDefineCb {
            get {
                return m_IsShowSelfDefineCb;
            }
            set {
                m_IsShowSelfDefineCb = value;
                OnPropertyChanged("IsShowSelfDefineCb");
            }
        }

        public string CurrPairId {
            get {
                return m_CurrPairId;
            }
            set {
                m_CurrPairId = value;
                OnPropertyChanged("CurrPairId");
            }
        }

        /// <summary>
        /// These are plain public fields, not properties, so writing them raises no PropertyChanged
        /// and applies no "--" replacement. A null constructor argument stays null.
        /// </summary>
        public string BUYCURR = string.Empty;
        public string SELLCURR = string.Empty;

        string m_CurrPairCNName = string.Empty;
        public string CurrPairCNName {
            get {
                return m_CurrPairCNName;
            }
            set {
                m_CurrPairCNName = value;
                OnPropertyChanged("CurrPairCNName");
            }
        }


        string m_riseSign = string.Empty;
        public string RISESIGN {
            get {
                return m_riseSign;
            }
            set {
                m_riseSign = value;
                OnPropertyChanged("RISESIGN");
            }
        }

        string m_buyRate = string.Empty;
        /// <summary>
        /// Neither constructor sets this rate, so it reads empty until it is first assigned. After
        /// that it is never empty, because an empty or null value becomes "--".
        /// </summary>
        public string buyRate {
            get {
                return m_buyRate;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_buyRate = "--";
                } else {
                    m_buyRate = value;

                }
                OnPropertyChanged("buyRate");
            }
        }

        string m_sellRate = string.Empty;
        /// <summary>
        /// Works like buyRate: it is not set by the constructor, and null or empty input is stored
        /// as "--" before the change event is raised.
        /// </summary>
        public string sellRate {
            get {
                return m_sellRate;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_sellRate = "--";
                } else {
                    m_sellRate = value;

                }
                OnPropertyChanged("sellRate");
            }
        }

        string m_CBUYRATE = string.Empty;
        /// <summary>
        /// Unlike buyRate, this setter raises no PropertyChanged. A view bound to CBUYRATE shows a
        /// new value only when it reads the property again. GetBuyRate returns this value for any
        /// level key it does not match.
        /// </summary>
        public string CBUYRATE {
            get {
                return m_CBUYRATE;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_CBUYRATE = "--";
                } else {
                    m_CBUYRATE = value;

                }
            }
        }


        string m_CSELLRATE = string.Empty;
        /// <summary>
        /// Raises no change event, just like CBUYRATE. GetSellRate returns this value for any level
        /// key it does not match.
        /// </summary>
        public string CSELLRATE {
            get {
                return m_CSELLRATE;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_CSELLRATE = "--";
                } else {
                    m_CSELLRATE = value;

                }
            }
        }

        string m_middPrice = string.Empty;
        /// <summary>
        /// Raises a change event after the "--" replacement, unlike CBUYRATE and CSELLRATE.
        /// </summary>
        public string MIDDLEPRICE {
            get {
                return m_middPrice;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_middPrice = "--";
                } else {
                    m_middPrice = value;

                }
                OnPropertyChanged("MIDDLEPRICE");
            }
        }

        string m_highPrice = string.Empty;
        /// <summary>
        /// Backed by m_highPrice, and minrate below is backed by m_lowPrice. When renaming, keep
        /// the property and its field paired as they are here.
        /// </summary>
        public string maxrate {
            get {
                return m_highPrice;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_highPrice = "--";
                } else {
                    m_highPrice = value;

                }
                OnPropertyChanged("maxrate");
            }
        }

        string m_lowPrice = string.Empty;
        public string minrate {
            get {
                return m_lowPrice;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_lowPrice = "--";
                } else {
                    m_lowPrice = value;

                }
                OnPropertyChanged("minrate");
            }
        }

        string m_fcBuyRate1 = string.Empty;
        /// <summary>
        /// fcBuyRate1 through fcSellRate7 all follow this pattern: null or empty becomes "--", and
        /// no PropertyChanged is raised. They are read through GetBuyRate and GetSellRate by level
        /// number.
        /// </summary>
        public string fcBuyRate1 {
            get {
                return m_fcBuyRate1;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate1 = "--";
                } else {
                    m_fcBuyRate1 = value;

                }
            }
        }

        string m_fcSellRate1 = string.Empty;
        public string fcSellRate1 {
            get {
                return m_fcSellRate1;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate1 = "--";
                } else {
                    m_fcSellRate1 = value;

                }
            }
        }

        string m_fcBuyRate2 = string.Empty;
        public string fcBuyRate2 {
            get {
                return m_fcBuyRate2;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate2 = "--";
                } else {
                    m_fcBuyRate2 = value;

                }
            }
        }

        string m_fcSellRate2 = string.Empty;
        public string fcSellRate2 {
            get {
                return m_fcSellRate2;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate2 = "--";
                } else {
                    m_fcSellRate2 = value;

                }
            }
        }

        string m_fcBuyRate3 = string.Empty;
        public string fcBuyRate3 {
            get {
                return m_fcBuyRate3;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate3 = "--";
                } else {
                    m_fcBuyRate3 = value;

                }
            }
        }

        string m_fcSellRate3 = string.Empty;
        public string fcSellRate3 {
            get {
                return m_fcSellRate3;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate3 = "--";
                } else {
                    m_fcSellRate3 = value;

                }
            }
        }

        string m_fcBuyRate4 = string.Empty;
        public string fcBuyRate4 {
            get {
                return m_fcBuyRate4;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate4 = "--";
                } else {
                    m_fcBuyRate4 = value;

                }
            }
        }

        string m_fcSellRate4 = string.Empty;
        public string fcSellRate4 {
            get {
                return m_fcSellRate4;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate4 = "--";
                } else {
                    m_fcSellRate4 = value;

                }
            }
        }

        string m_fcBuyRate5 = string.Empty;
        public string fcBuyRate5 {
            get {
                return m_fcBuyRate5;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate5 = "--";
                } else {
                    m_fcBuyRate5 = value;

                }
            }
        }

        string m_fcSellRate5 = string.Empty;
        public string fcSellRate5 {
            get {
                return m_fcSellRate5;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate5 = "--";
                } else {
                    m_fcSellRate5 = value;

                }
            }
        }

        string m_fcBuyRate6 = string.Empty;
        public string fcBuyRate6 {
            get {
                return m_fcBuyRate6;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate6 = "--";
                } else {
                    m_fcBuyRate6 = value;

                }
            }
        }

        string m_fcSellRate6 = string.Empty;
        public string fcSellRate6 {
            get {
                return m_fcSellRate6;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate6 = "--";
                } else {
                    m_fcSellRate6 = value;

                }
            }
        }

        string m_fcBuyRate7 = string.Empty;
        public string fcBuyRate7 {
            get {
                return m_fcBuyRate7;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcBuyRate7 = "--";
                } else {
                    m_fcBuyRate7 = value;

                }
            }
        }


        string m_fcSellRate7 = string.Empty;
        public string fcSellRate7 {
            get {
                return m_fcSellRate7;
            }

            set {
                if (string.IsNullOrEmpty(value)) {
                    m_fcSellRate7 = "--";
                } else {
                    m_fcSellRate7 = value;

                }
            }
        }


        /// <summary>
        /// Matches level by ordinal string equality against "1" to "7". For example, "3" returns
        /// fcSellRate3. Any other input, such as null, "0", "8", "01" or " 1", falls through to
        /// CSELLRATE. The result is "--" for a rate that was set empty, and empty for one that was
        /// never set.
        /// </summary>
        public string GetSellRate(string level) {
            if (level == "1") {
                return fcSellRate1;
            } else if (level == "2") {
                return fcSellRate2;
            } else if (level == "3") {
                return fcSellRate3;
            } else if (level == "4") {
                return fcSellRate4;
            } else if (level == "5") {
                return fcSellRate5;
            } else if (level == "6") {
                return fcSellRate6;
            } else if (level == "7") {
                return fcSellRate7;
            }

            return CSELLRATE;
        }

        /// <summary>
        /// The buy-side twin of GetSellRate. "7" returns fcBuyRate7, and anything outside "1" to
        /// "7" returns CBUYRATE. Both methods must be changed together if a level is added.
        /// </summary>
        public string GetBuyRate(string level) {
            if (level == "1") {
                return fcBuyRate1;
            } else if (level == "2") {
                return fcBuyRate2;
            } else if (level == "3") {
                return fcBuyRate3;
            } else if (level == "4") {
                return fcBuyRate4;
            } else if (level == "5") {
                return fcBuyRate5;
            } else if (level == "6") {
                return fcBuyRate6;
            } else if (level == "7") {
                return fcBuyRate7;
            }
            return CBUYRATE;
        }

        public Products CurrentProduct {
            get {
                return m_CurrentProduct;
            }
            set {
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
            }
        }


        string m_CurrPairENName = string.Empty;
        public string CurrPairENName {
            get {
                return m_CurrPairENName;
            }
            set {
                m_CurrPairENName = value;
                OnPropertyChanged("CurrPairENName");
            }
        }

        string m_tradeCurrType = string.Empty;
        public string tradeCurrType {
            get {
                return m_tradeCurrType;
            }
            set {
                m_tradeCurrType = value;
                OnPropertyChanged("tradeCurrType");
            }
        }


        /// <summary>
        /// Defaults to true. Neither constructor changes it.
        /// </summary>
        bool m_TradeOrientation = true;
        public bool TradeOrientation {
            get {
                return m_TradeOrientation;
            }
            set {
                m_TradeOrientation = value;
                OnPropertyChanged("TradeOrientation");
            }
        }


        public bool IsLock {
            get {
                return m_IsLock;
            }
            set {
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }


        /// <summary>
        /// Starts as "1" rather than empty, so it has that value before any assignment. CashSigns
        /// further down is a separate field with its own notification.
        /// </summary>
        string m_CashSign = "1";
        public string CashSign {
            get {
                return m_CashSign;
            }
            set {
                m_CashSign = value;
                OnPropertyChanged("CashSign");
            }
        }

        /// <summary>
        /// Has no initializer, so it reads null until it is assigned. Any string is stored as
        /// given, with no "--" replacement.
        /// </summary>
        string m_TransAmt;
        public string TransAmt {
            get {
                return m_TransAmt;
            }
            set {
                m_TransAmt = value;
                OnPropertyChanged("TransAmt");
            }
        }

        string m_TradeTime = string.Empty;

        public string TradeTime {
            get {
                return m_TradeTime;
            }

            set {
                m_TradeTime = value;
                OnPropertyChanged("TradeTime");
            }
        }

        /// <summary>
        /// Defaults to true, so a new quote reports this flag set until it is cleared.
        /// </summary>
        bool m_IsUnTradeTime = true;
        public bool IsUnTradeTime {
            get {
                return m_IsUnTradeTime;
            }

            set {
                m_IsUnTradeTime = value;
                OnPropertyChanged("IsUnTradeTime");
            }
        }

        string m_InputAmtBuyTipMsg = string.Empty;
        /// <summary>
        /// The buy and sell tip messages are stored as given, and each raises its own change event.
        /// Clearing one does not affect the other.
        /// </summary>
        public string InputAmtBuyTipMsg {
            get {
                return m_InputAmtBuyTipMsg;
            }

            set {
                m_InputAmtBuyTipMsg = value;

                OnPropertyChanged("InputAmtBuyTipMsg");
            }
        }

        string m_InputAmtSellTipMsg = string.Empty;
        public string InputAmtSellTipMsg {
            get {
                return m_InputAmtSellTipMsg;
            }

            set {
                m_InputAmtSellTipMsg = value;

                OnPropertyChanged("InputAmtSellTipMsg");
            }
        }
        /// <summary>
        /// Buy_ProPre, Sell_ProPre and Trade_ProPre start at 0 and store any int, including
        /// negatives, with no range check before notifying.
        /// </summary>
        int m_Buy_ProPre;
        public int Buy_ProPre { 
            get { 
                return m_Buy_ProPre;
            }
            set {
                m_Buy_ProPre = value;

                OnPropertyChanged("Buy_ProPre");
            }
        }
        int m_Sell_ProPre;
        public int Sell_ProPre
        {
            get
            {
                return m_Sell_ProPre;
            }
            set
            {
                m_Sell_ProPre = value;

                OnPropertyChanged("Sell_ProPre");
            }
        }
        int m_Trade_ProPre;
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

        /// <summary>
        /// A separate field from m_CashSign, with an empty default rather than "1". Setting one
        /// never updates the other.
        /// </summary>
        string m_CashSigns = string.Empty;


        public string CashSigns {
            get {
                return m_CashSigns;
            }
            set {
                m_CashSigns = value;

                OnPropertyChanged("CashSigns");
            }
        }

        /// <summary>
        /// Defaults to false and is changed only through its setter.
        /// </summary>
        bool m_IsSmallCall = false;
        public bool IsSmallCall {
            get {
                return m_IsSmallCall;
            }
            set {
                m_IsSmallCall = value;

                OnPropertyChanged("IsSmallCall");
            }
        }

        /// <summary>
        /// Sends the given name as the changed property. The strings passed by the setters must
        /// match the property names exactly, or bound views will not refresh after a rename. When
        /// no handler is attached, it does nothing.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                System.ComponentModel.PropertyChangedEventArgs e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only through OnPropertyChanged, with this instance as the sender.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
