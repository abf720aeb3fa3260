/*
 * Holds one currency-pair quote and its trading state as a bindable model that notifies listeners
 * whenever any property is set. Every setter writes its backing field and then calls
 * OnPropertyChanged with the property's name, which raises PropertyChanged only if something has
 * subscribed. The seven rate setters turn a null or empty input into "--", so a bound view shows a
 * placeholder instead of a blank. The other string setters store whatever they are given, null
 * included. The eight-argument constructor routes its values through these same setters, so the
 * substitution applies there too.
 */
namespace CustomerTradingSystem.ForeignTwo.Models
{
	/// <summary>
	/// 报价信息实体类
	/// </summary>
	public class Quote : System.ComponentModel.INotifyPropertyChanged
	{
		#region 属性字段

		/// <summary>
		/// Backing fields start at string.Empty, not "--". The placeholder only appears once a rate
		/// setter runs, so a Quote built with the parameterless constructor reports empty rates
		/// until they are assigned.
		/// </summary>
		private string m_procode = string.Empty;
		private string m_CurrPairCNName = string.Empty;
		private string m_CurrPairENName = string.Empty;
		private string m_buyCurr1 = string.Empty;
		private string m_sellCurr1 = string.Empty;
		private string m_riseSign = string.Empty;
		private string m_cBuyRate = string.Empty;
		private string m_cSellRate = string.Empty;
		private string m_CustomerBuyRate = string.Empty;
		private string m_CustomerSellRate = string.Empty;
		private string m_middlePrice = string.Empty;
		private string m_maxMidPrice = string.Empty;
		private string m_minMidPrice = string.Empty;
		private CustomerTradingSystem.Common.Models.Products m_CurrentProduct ;//当前产品
		private string m_tradeCurrType = string.Empty;
		private bool m_TradeOrientation = true;//交易方向标志
		private bool m_IsLock = false;
		private string m_CashSign = "1";//现钞现汇标志
		/// <summary>
		/// This is the only string field with no initializer, so TransAmt reads null until it is
		/// set, while its siblings read as empty.
		/// </summary>
		private string m_TransAmt;
		/// <summary>
		/// The field defaults to 0, and the Trade_ProPre setter accepts any int, negative included,
		/// with no range check.
		/// </summary>
		private int m_Trade_ProPre =0;//交易保证金比例
		private string m_TradeTime = string.Empty;//可交易时间段
		/// <summary>
		/// It starts true, so a fresh Quote counts as outside trading time until a caller sets it
		/// to false.
		/// </summary>
		private bool m_IsUnTradeTime = true;//当前产品是否是非交易时间段
		private string m_InputAmtBuyTipMsg = string.Empty;//买币种输入提示信息
		private string m_InputAmtSellTipMsg = string.Empty;//卖币种输入提示信息
		private string m_CashSigns = string.Empty;
		private bool m_IsSmallCall = false;//确认窗口是否 为最小化还原之后
	

		#endregion
	
		#region 属性信息

		/// <summary>
		/// 货币对代码
		/// </summary>
		public string Procode
		{
			get
			{
				return this.m_procode;
			}
			set
			{
				this.m_procode = value;
				this.OnPropertyChanged("Procode");
			}
		}
		/// <summary>
		/// 币对名称（中文）
		/// </summary>
		public string CurrPairCNName
		{
			get
			{
				return this.m_CurrPairCNName;
			}
			set
			{
				this.m_CurrPairCNName = value;
				this.OnPropertyChanged("CurrPairCNName");
			}
		}
		/// <summary>
		/// 币对名称（英文）
		/// </summary>
		public string CurrPairENName
		{
			get
			{
				return this.m_CurrPairENName;
			}
			set
			{
				this.m_CurrPairENName = value;
				this.OnPropertyChanged("CurrPairENName");
			}
		}
		/// <summary>
		/// 报价主动方币种（买币种）
		/// </summary>
		public string buyCurr1
		{
			get
			{
				return this.m_buyCurr1;
			}
			set
			{
				this.m_buyCurr1 = value;
				this.OnPropertyChanged("buyCurr1");
			}
		}

		/// <summary>
		/// 报价主动方币种（卖币种）
		/// </summary>
		public string sellCurr1
		{
			get
			{
				return this.m_sellCurr1;
			}
			set
			{
				this.m_sellCurr1 = value;
				this.OnPropertyChanged("sellCurr1");
			}
		}
	
		/// <summary>
		/// 涨跌标志
		/// </summary>
		public string riseSign
		{
			get
			{
				return this.m_riseSign;
			}
			set
			{
				this.m_riseSign = value;
				this.OnPropertyChanged("riseSign");
			}
		}
	
		/// <summary>
		/// 客户买入价
		/// </summary>
		public string cBuyRate
		{
			get
			{
				return this.m_cBuyRate;
			}
			set
			{
                // Null and empty both map to "--". A string of spaces is not empty, so it is
                // stored as given.
                if (string.IsNullOrEmpty(value))
                {
                    this.m_cBuyRate = "--";
                }
                else
                {
                    this.m_cBuyRate = value;
                }
				// The event is raised after the field is written, so a handler reading cBuyRate
				// sees the substituted value. The setter does not compare against the old value,
				// so assigning the same rate again still notifies.
				this.OnPropertyChanged("cBuyRate");
			}
		}
	
		/// <summary>
		/// 客户卖出价
		/// </summary>
		public string cSellRate
		{
			get
			{
				return this.m_cSellRate;
			}
			set
			{
                if (string.IsNullOrEmpty(value))
                {
                    this.m_cSellRate = "--";
                }
                else
                {
                    this.m_cSellRate = value;
                }
				this.OnPropertyChanged("cSellRate");
			}
		}
        /// <summary>
        /// 客户买入价 -展示使用的值
        /// </summary>
        public string CustomerBuyRate
        {
            get
            {
                return this.m_CustomerBuyRate;
            }
            set
            {
                // This uses the same substitution as cBuyRate: setting CustomerBuyRate to "" makes
                // the getter return "--".
                if (string.IsNullOrEmpty(value))
                {
                    this.m_CustomerBuyRate = "--";
                }
                else
                {
                    this.m_CustomerBuyRate = value;
                }
                this.OnPropertyChanged("CustomerBuyRate");
            }
        }

        /// <summary>
        /// 客户卖出价 -展示使用的值
        /// </summary>
        public string CustomerSellRate
        {
            get
            {
                return this.m_CustomerSellRate;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    this.m_CustomerSellRate = "--";
                }
                else
                {
                    this.m_CustomerSellRate = value;
                }
                this.OnPropertyChanged("CustomerSellRate");
            }
        }
		/// <summary>
		/// 参考价
		/// </summary>
		public string middlePrice
		{
			get
			{
				return this.m_middlePrice;
			}
			set
			{
                // middlePrice, maxMidPrice and minMidPrice are stored as text, and no check keeps
                // the minimum at or below the maximum.
                if (string.IsNullOrEmpty(value))
                {
                    this.m_middlePrice = "--";
                }
                else
                {
                    this.m_middlePrice = value;
                }
				this.OnPropertyChanged("middlePrice");
			}
		}
	
		/// <summary>
		/// 最高价
		/// </summary>
		public string maxMidPrice
		{
			get
			{
				return this.m_maxMidPrice;
			}
			set
			{
                if (string.IsNullOrEmpty(value))
                {
                    this.m_maxMidPrice = "--";
                }
                else
                {
                    this.m_maxMidPrice = value;
                }
				this.OnPropertyChanged("maxMidPrice");
			}
		}
	

		/// <summary>
		/// 最低价 
		/// </summary>
		public string minMidPrice
		{
			get
			{
				return this.m_minMidPrice;
			}
			set
			{
                 if (string.IsNullOrEmpty(value))
                {
                    this.m_minMidPrice = "--";
                }
                else
                {
                    this.m_minMidPrice = value;
                }
				this.OnPropertyChanged("minMidPrice");
			}
		}
		/// <summary>
		/// 产品信息
		/// </summary>
		public CustomerTradingSystem.Common.Models.Products CurrentProduct
		{
			get
			{
				return this.m_CurrentProduct;
			}
			set
			{
				this.m_CurrentProduct = value;
				this.OnPropertyChanged("CurrentProduct");
			}
		}
		/// <summary>
		/// 交易币种
		/// </summary>
		public string tradeCurrType
		{
			get
			{
				return this.m_tradeCurrType;
			}
			set
			{
				this.m_tradeCurrType = value;
				this.OnPropertyChanged("tradeCurrType");
			}
		}
		/// <summary>
		/// 交易方向
		/// </summary>
		public bool TradeOrientation
		{
			get
			{
				return this.m_TradeOrientation;
			}
			set
			{
				this.m_TradeOrientation = value;
				this.OnPropertyChanged("TradeOrientation");
			}
		}

		/// <summary>
		/// This is a plain flag with notification, and nothing inside this class reads it.
		/// </summary>
		public bool IsLock
		{
			get
			{
				return this.m_IsLock;
			}
			set
			{
				this.m_IsLock = value;
				this.OnPropertyChanged("IsLock");
			}
		}
		/// <summary>
		/// 钞汇类型
		/// </summary>
		public string CashSign
		{
			get
			{
				return this.m_CashSign;
			}
			set
			{
				this.m_CashSign = value;
				this.OnPropertyChanged("CashSign");
			}
		}
		public string TransAmt
		{
			get
			{
				return this.m_TransAmt;
			}
			set
			{
				this.m_TransAmt = value;
				this.OnPropertyChanged("TransAmt");
			}
		}

		public string TradeTime
		{
			get
			{
				return this.m_TradeTime;
			}
			set
			{
				this.m_TradeTime = value;
				this.OnPropertyChanged("TradeTime");
			}
		}
		public bool IsUnTradeTime
		{
			get
			{
				return this.m_IsUnTradeTime;
			}
			set
			{
				this.m_IsUnTradeTime = value;
				this.OnPropertyChanged("IsUnTradeTime");
			}
		}

		public string InputAmtBuyTipMsg
		{
			get
			{
				return this.m_InputAmtBuyTipMsg;
			}
			set
			{
				this.m_InputAmtBuyTipMsg = value;
				this.OnPropertyChanged("InputAmtBuyTipMsg");
			}
		}

		public string InputAmtSellTipMsg
		{
			get
			{
				return this.m_InputAmtSellTipMsg;
			}
			set
			{
				this.m_InputAmtSellTipMsg = value;
				this.OnPropertyChanged("InputAmtSellTipMsg");
			}
		}

		/// <summary>
		/// 交易保证金比例
		/// </summary>
		public int Trade_ProPre
		{
			get
			{
				return this.m_Trade_ProPre;
			}
			set
			{
				this.m_Trade_ProPre = value;
				this.OnPropertyChanged("Trade_ProPre");
			}
		}

		public string CashSigns
		{
			get
			{
				return this.m_CashSigns;
			}
			set
			{
				this.m_CashSigns = value;
				this.OnPropertyChanged("CashSigns");
			}
		}

		/// <summary>
		/// 确认窗口是否 为 最小化还原之后
		/// </summary>
		public bool IsSmallCall
		{
			get
			{
				return this.m_IsSmallCall;
			}
			set
			{
				this.m_IsSmallCall = value;
				this.OnPropertyChanged("IsSmallCall");
			}
		}
		#endregion

		#region 公用方法

		/// <summary>
		/// This constructor leaves every field at its initializer value.
		/// </summary>
		public Quote()
		{
		}
		/// <summary>
		/// The parameters share the property names, so the this. prefix is what selects the
		/// property; without it each parameter would be assigned to itself. For example, new
		/// Quote("USD", "CNY", "r", null, "6.5", "", "x", "y") leaves cBuyRate and middlePrice at
		/// "--", cSellRate at "6.5", and riseSign at "r".
		/// </summary>
		public Quote(string buyCurr1, string sellCurr1, string riseSign, string cBuyRate, string cSellRate, string middlePrice, string maxMidPrice, string minMidPrice)
		{
			// These setters do call OnPropertyChanged, but no handler can be attached before the
			// constructor returns, so nothing is notified here.
			this.buyCurr1 = buyCurr1;
			this.sellCurr1 = sellCurr1;
			this.riseSign = riseSign;
			this.cBuyRate = cBuyRate;
			this.cSellRate = cSellRate;
			this.middlePrice = middlePrice;
			this.maxMidPrice = maxMidPrice;
			this.minMidPrice = minMidPrice;
		}

		#endregion

		#region INotifyPropertyChanged 成员

		/// <summary>
		/// Each setter raises this event with its property name as a string literal. Bindings match
		/// by name, so renaming a property also requires changing that literal in its setter.
		/// </summary>
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local first means a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
			// With no subscribers, no event args are allocated and the setter only stores the
			// value.
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
