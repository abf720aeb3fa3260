/*
 * Holds the state of the account foreign-exchange screen as one part of a partial view model: the
 * pop-up windows, module services, commands, timers and pending resubmission data, plus the
 * properties that WPF bindings read and write. Most properties keep a backing field and call
 * OnPropertyChanged with their own name without comparing old and new values, so every assignment
 * notifies even when nothing changed. Several setters cascade: choosing a trade product, side,
 * trade type, amount or pending-order price reruns rule, price and total calculations in a fixed
 * order. CurrentProduct and isSmallWindowMode push their value into each Quote, and PriceMode and
 * PicPricePosition also record themselves per product in GlobalValues. A few properties have
 * constant getters and exist only to raise a change signal.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.AcctFX.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.ViewModels.ViewModels
{
    /// <summary>
    /// 账户外汇视图模型：字段与界面绑定属性
    /// </summary>
    public partial class AcctFXViewModel : ViewModelBase
    {
        #region 字段

        /// <summary>
        /// 初始化是否成功（模块服务据此显示错误界面）
        /// </summary>
        public bool IsInitSuccess = false;
        /// <summary>
        /// 是否需要先打开服务器页面（如未签约）
        /// </summary>
        public bool IsShowBrowser = false;
        /// <summary>
        /// 需要打开的服务器页面
        /// </summary>
        public string OpenBrowseUrl;
        /// <summary>
        /// 小界面模式下重置时是否切换回默认产品
        /// </summary>
        public bool isSmallModeResetProduct = true;

        /// <summary>
        /// 下单、确认、结果窗口
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// 撤单确认、结果窗口
        /// </summary>
        private CTSEjectWindow m_RepealWindow;
        /// <summary>
        /// 资金申领窗口
        /// </summary>
        private CTSEjectWindow m_AccountApplyWindow;

        /// <summary>
        /// 账户外汇模块
        /// </summary>
        private IModuleService m_AcctFXModuleService;
        /// <summary>
        /// 交易外壳模块
        /// </summary>
        private IModuleService m_TransShellModuleService;

        /// <summary>
        /// Command fields, one per action in their names. None is initialized here, so each stays
        /// null until assigned, and code that reads a field directly must not assume the command
        /// exists.
        /// </summary>
        private RelayCommand m_TradeMaxAmtCommand;
        private RelayCommand m_TradeCommand;
        private RelayCommand m_TradeMaxAmtTextCommand;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeTipCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;
        private RelayCommand m_AccountApply_DoneCommand;
        private RelayCommand m_AccountApply_CancelCommand;
        private RelayCommand m_ResPro_MoreCommand;
        private RelayCommand m_ChangeValidationCodeCommand;
        private RelayCommand m_RefreshValidationCodeCommand;
        private RelayCommand m_TradeVerify_OKCommand;
        private RelayCommand m_TradeVerify_CancelCommand;

        /// <summary>
        /// 行情刷新定时器
        /// </summary>
        private Timer m_QuoteTimer;
        /// <summary>
        /// 实时交易确认锁价倒计时定时器
        /// </summary>
        private Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// 验证码过期定时器
        /// </summary>
        private Timer m_RefreshValidateCodeTimer;
        /// <summary>
        /// 锁价剩余秒数
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain = 0;

        /// <summary>
        /// 订阅行情的产品列表 "A|B|C"
        /// </summary>
        private string m_RegProductList = string.Empty;
        /// <summary>
        /// 是否已订阅行情
        /// </summary>
        private bool m_IsRegQuote = false;
        /// <summary>
        /// 验证码随机标识
        /// </summary>
        private string m_RandomId;

        /// <summary>
        /// 实时交易需先打开页面确认时，保存下单参数以便重新提交（键见 resubmitRealTrade）
        /// </summary>
        private Dictionary<string, string> resubmitParam = null;

        /// <summary>
        /// 验证码输入控件及其宿主（TradeVerify_OKCommand 的参数）
        /// </summary>
        private AxAxInputControl ctrVCode;
        /// <summary>
        /// Lets the Windows Forms ActiveX wrapper ctrVCode sit inside the WPF view. Every ctrVCode
        /// member, its properties included, throws InvalidActiveXStateException until the wrapped
        /// control has been created and AttachInterfaces has stored its interface, so the control
        /// must be live in this host before it is configured or read.
        /// </summary>
        private WindowsFormsHost ctrVCodeHost;

        /// <summary>
        /// 撤单的委托单号
        /// </summary>
        private string m_Repeal_CommissionId = string.Empty;

        #endregion

        #region 产品与报价

        /// <summary>
        /// Backing field read by the product checks in the PriceMode and PicPricePosition setters.
        /// </summary>
        private Products m_CurrentProduct;
        /// <summary>
        /// 当前产品（外汇宝开户/双向）
        /// </summary>
        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            // Stores the product and notifies, then copies it into every Quote currently in
            // Quotes. Quotes added later, or a new collection assigned through Quotes, keep their
            // own value until CurrentProduct is assigned again. If Quotes has been set to null,
            // the loop throws NullReferenceException after the field has already changed.
            set
            {
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
                foreach (Quote quote in Quotes)
                {
                    quote.CurrentProduct = value;
                }
            }
        }

        /// <summary>
        /// Starts as "1", the tile mode, until PriceMode is assigned.
        /// </summary>
        private string m_PriceMode = "1";
        /// <summary>
        /// 报价模式："0"列表，"1"图块；按产品记入运行数据
        /// </summary>
        public string PriceMode
        {
            get { return m_PriceMode; }
            set
            {
                // Only these two products have their choice recorded, under the key
                // CurrentProduct.ToString(); for any other product only the local field changes.
                // Example: with CurrentProduct AcctFXDouble, assigning "0" writes "0" under that
                // product's key first, then updates the field, then notifies.
                if (CurrentProduct == Products.AcctFXBuySend || CurrentProduct == Products.AcctFXDouble)
                {
                    GlobalValues.RunPriceMode[CurrentProduct.ToString()] = value;
                }
                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        private string m_PicPricePosition = string.Empty;
        /// <summary>
        /// 图块顺序："id|1###id"，|1表示锁定；按产品记入运行数据
        /// </summary>
        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                // Same per-product rule as PriceMode: the layout string goes into
                // GlobalValues.RunPicPricePosition only for AcctFXBuySend and AcctFXDouble, and is
                // written there before the local field is updated.
                if (CurrentProduct == Products.AcctFXBuySend || CurrentProduct == Products.AcctFXDouble)
                {
                    GlobalValues.RunPicPricePosition[CurrentProduct.ToString()] = value;
                }
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }

        private bool m_isSmallWindowMode = false;
        /// <summary>
        /// 是否小窗模式（同时告知各报价图块）
        /// </summary>
        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
            // Copies the flag into IsSmallCall of every Quote now in Quotes. Unlike the properties
            // around it, this setter raises no PropertyChanged, so only the quotes learn of the
            // change.
            set
            {
                m_isSmallWindowMode = value;
                foreach (Quote quote in Quotes)
                {
                    quote.IsSmallCall = value;
                }
            }
        }

        /// <summary>
        /// Created empty at construction, so the loops in the CurrentProduct and isSmallWindowMode
        /// setters run harmlessly, doing nothing, before any quote is loaded.
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        /// <summary>
        /// 报价列表（列表与图块共用）
        /// </summary>
        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            // Replacing the collection notifies the view but hands neither CurrentProduct nor the
            // small-window flag to the new quotes.
            set { m_Quotes = value; OnPropertyChanged("Quotes"); }
        }

        private Quote m_Quote_SelectedProduct;
        /// <summary>
        /// 报价列表中选中的报价：选中即设为交易产品
        /// </summary>
        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            // Trade_TransAmtFocus is raised on every assignment, even null. SetTradeInfo runs
            // before the field is stored, so while it runs Quote_SelectedProduct still returns the
            // previous quote. A null value skips SetTradeInfo but still clears the selection and
            // notifies.
            set
            {
                Trade_TransAmtFocus = true;
                if (value != null)
                {
                    SetTradeInfo(value);
                }
                m_Quote_SelectedProduct = value;
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }

        /// <summary>
        /// Hidden until something sets it to Visible.
        /// </summary>
        private Visibility m_IsShowQuote = Visibility.Collapsed;
        public Visibility IsShowQuote
        {
            get { return m_IsShowQuote; }
            set { m_IsShowQuote = value; OnPropertyChanged("IsShowQuote"); }
        }

        /// <summary>
        /// Changing the list in place with Add or Remove raises no notification, since
        /// List&lt;T&gt; has none; only assigning a new list through the setter tells the view.
        /// </summary>
        private List<string> m_PicInputField = new List<string>();
        /// <summary>
        /// 图块中已输入金额的产品
        /// </summary>
        public List<string> PicInputField
        {
            get { return m_PicInputField; }
            set { m_PicInputField = value; OnPropertyChanged("PicInputField"); }
        }

        /// <summary>
        /// Kept as text; any arithmetic with it needs the caller to parse it first.
        /// </summary>
        private string m_AcctFXUnit = string.Empty;
        /// <summary>
        /// 最小交易单位（最大可交易额的换算系数）
        /// </summary>
        public string AcctFXUnit
        {
            get { return m_AcctFXUnit; }
            set { m_AcctFXUnit = value; OnPropertyChanged("AcctFXUnit"); }
        }

        private string m_AcctFXTradeTimeErrorMsg = string.Empty;
        /// <summary>
        /// 非交易时间提示
        /// </summary>
        public string AcctFXTradeTimeErrorMsg
        {
            get { return m_AcctFXTradeTimeErrorMsg; }
            set { m_AcctFXTradeTimeErrorMsg = value; OnPropertyChanged("AcctFXTradeTimeErrorMsg"); }
        }

        #endregion

        #region 下单

        /// <summary>
        /// DefaultProductPosition is an index into this list.
        /// </summary>
        private List<AcctFXTradeProduct> m_TradeProducts;
        public List<AcctFXTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set { m_TradeProducts = value; OnPropertyChanged("TradeProducts"); }
        }

        private AcctFXTradeProduct m_Trade_SelectedProduct;
        /// <summary>
        /// 交易产品：换产品时更新数量规则、挂单类型、实时价格和下单区的显示
        /// </summary>
        public AcctFXTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            // The field is stored first so that Trade_SetProductRule, InitStayType,
            // RealtimeTrade_GetTradePrice and CheckTradeTime see the new product through
            // Trade_SelectedProduct. For null all four are skipped, so the previous rules, price
            // and stay types stay in place, and IsDefaultProduct is not re-notified, so a binding
            // on it keeps its last value.
            set
            {
                m_Trade_SelectedProduct = value;
                if (value != null)
                {
                    Trade_SetProductRule();
                    InitStayType(value.productID);
                    // Assigned through the property rather than the field, so the new price raises
                    // its own notification.
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(value);
                    CheckTradeTime(value.TradeTime);
                }
                OnPropertyChanged("Trade_SelectedProduct");
                if (value != null)
                {
                    OnPropertyChanged("IsDefaultProduct");
                }
            }
        }

        /// <summary>
        /// Starts as true, real-time trading.
        /// </summary>
        private bool m_TradeType = true;
        /// <summary>
        /// 实时交易：true / 挂单交易：false
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            // Only Trade_SetProductRule reruns. Unlike Trade_Orientation, switching between
            // real-time and pending mode recomputes neither price nor any total; those wait for
            // the next amount or price assignment.
            set { m_TradeType = value; Trade_SetProductRule(); OnPropertyChanged("TradeType"); }
        }

        /// <summary>
        /// Starts as true, buying.
        /// </summary>
        private bool m_Trade_Orientation = true;
        /// <summary>
        /// 买入：true / 卖出：false
        /// </summary>
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set
            {
                // Order matters: store the side, redo the rules, then, if a product is chosen,
                // fetch the price again and only after that recompute the real-time total with the
                // current amount, so the total uses the price just fetched. In pending mode the HL
                // and ZS totals are not recomputed here.
                m_Trade_Orientation = value;
                Trade_SetProductRule();
                if (Trade_SelectedProduct != null)
                {
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                    if (TradeType)
                    {
                        RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                    }
                }
                OnPropertyChanged("Trade_Orientation");
            }
        }

        private string m_Trade_TransAmt = string.Empty;
        /// <summary>
        /// 交易金额：实时交易计算保证金，挂单交易计算两个挂单价的金额
        /// </summary>
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            set
            {
                // The amount is stored first, then TradeType picks the path. Real time: one total
                // from this amount. Pending: both the take-profit (HL) and stop-loss (ZS) totals,
                // each with its current pending price. Example: pending mode, amount "1000", HL
                // "6.50", ZS empty calls both calculators, the ZS one with the empty string.
                m_Trade_TransAmt = value;
                if (TradeType)
                {
                    RealtimeTrade_CalculateTotalPrice(value);
                }
                else
                {
                    StayTrade_CalculateTotalPriceHL(value, Trade_StayTransPrice_HL);
                    StayTrade_CalculateTotalPriceZS(value, Trade_StayTransPrice_ZS);
                }
                OnPropertyChanged("Trade_TransAmt");
            }
        }

        /// <summary>
        /// Kept as text like the other amounts; its visibility flag below starts Visible.
        /// </summary>
        private string m_Trade_MaxTradeAmt = string.Empty;
        public string Trade_MaxTradeAmt
        {
            get { return m_Trade_MaxTradeAmt; }
            set { m_Trade_MaxTradeAmt = value; OnPropertyChanged("Trade_MaxTradeAmt"); }
        }

        private Visibility m_Trade_MaxTradeAmtVisibility = Visibility.Visible;
        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set { m_Trade_MaxTradeAmtVisibility = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility"); }
        }

        private string m_Trade_MinAmt = string.Empty;
        /// <summary>
        /// 最低交易金额（随产品、方向和交易方式）
        /// </summary>
        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set { m_Trade_MinAmt = value; OnPropertyChanged("Trade_MinAmt"); }
        }

        private string m_Trade_Step = string.Empty;
        /// <summary>
        /// 最小递增金额（随产品、方向和交易方式）
        /// </summary>
        public string Trade_Step
        {
            get { return m_Trade_Step; }
            set { m_Trade_Step = value; OnPropertyChanged("Trade_Step"); }
        }

        /// <summary>
        /// Both precisions start at 0 decimal places until a product sets them.
        /// </summary>
        private int m_Trade_ProPre = 0;
        /// <summary>
        /// 交易金额小数位数
        /// </summary>
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set { m_Trade_ProPre = value; OnPropertyChanged("Trade_ProPre"); }
        }

        private int m_Trade_CurrPre = 0;
        /// <summary>
        /// 价格小数位数
        /// </summary>
        public int Trade_CurrPre
        {
            get { return m_Trade_CurrPre; }
            set { m_Trade_CurrPre = value; OnPropertyChanged("Trade_CurrPre"); }
        }

        /// <summary>
        /// Empty until a real-time total has been calculated; its currency-name part starts
        /// Collapsed.
        /// </summary>
        private string m_Trade_TotalPrice = string.Empty;
        public string Trade_TotalPrice
        {
            get { return m_Trade_TotalPrice; }
            set { m_Trade_TotalPrice = value; OnPropertyChanged("Trade_TotalPrice"); }
        }

        private Visibility m_Trade_CurrNameVisibility = Visibility.Collapsed;
        public Visibility Trade_CurrNameVisibility
        {
            get { return m_Trade_CurrNameVisibility; }
            set { m_Trade_CurrNameVisibility = value; OnPropertyChanged("Trade_CurrNameVisibility"); }
        }

        /// <summary>
        /// Empty at first; both the Trade_SelectedProduct and Trade_Orientation setters refill it
        /// for the chosen product.
        /// </summary>
        private string m_RealTimeTrade_TradePrice = string.Empty;
        /// <summary>
        /// 实时交易价格
        /// </summary>
        public string RealTimeTrade_TradePrice
        {
            get { return m_RealTimeTrade_TradePrice; }
            set { m_RealTimeTrade_TradePrice = value; OnPropertyChanged("RealTimeTrade_TradePrice"); }
        }

        /// <summary>
        /// The setter does not compare values, so assigning true while the flag is already true
        /// still raises PropertyChanged; the same value can therefore be sent again as a repeated
        /// request.
        /// </summary>
        private bool m_Trade_TransAmtFocus = false;
        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            set { m_Trade_TransAmtFocus = value; OnPropertyChanged("Trade_TransAmtFocus"); }
        }

        private bool m_Trade_TransAmt_ControlIsFocus = false;
        public bool Trade_TransAmt_ControlIsFocus
        {
            get { return m_Trade_TransAmt_ControlIsFocus; }
            set { m_Trade_TransAmt_ControlIsFocus = value; OnPropertyChanged("Trade_TransAmt_ControlIsFocus"); }
        }

        /// <summary>
        /// Like the focus flags, each assignment notifies, so the view hears it even when the value
        /// repeats.
        /// </summary>
        private bool m_Trade_Reset = false;
        public bool Trade_Reset
        {
            get { return m_Trade_Reset; }
            set { m_Trade_Reset = value; OnPropertyChanged("Trade_Reset"); }
        }

        private bool m_Trade_ResetWithoutTradeStay = false;
        public bool Trade_ResetWithoutTradeStay
        {
            get { return m_Trade_ResetWithoutTradeStay; }
            set { m_Trade_ResetWithoutTradeStay = value; OnPropertyChanged("Trade_ResetWithoutTradeStay"); }
        }

        private Visibility m_Trade_IsTradeShow = Visibility.Visible;
        /// <summary>
        /// 交易时间内显示下单区域
        /// </summary>
        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set { m_Trade_IsTradeShow = value; OnPropertyChanged("Trade_IsTradeShow"); }
        }

        /// <summary>
        /// False until set.
        /// </summary>
        private bool m_IsQuickTrade = false;
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set { m_IsQuickTrade = value; OnPropertyChanged("IsQuickTrade"); }
        }

        /// <summary>
        /// An index, not a product ID; 0 points at the first entry of TradeProducts.
        /// </summary>
        private int m_DefaultProductPosition = 0;
        /// <summary>
        /// 默认产品在 TradeProducts 中的位置
        /// </summary>
        public int DefaultProductPosition
        {
            get { return m_DefaultProductPosition; }
            set { m_DefaultProductPosition = value; OnPropertyChanged("DefaultProductPosition"); }
        }

        /// <summary>
        /// 当前交易产品是否为默认产品（界面按此名监听）
        /// </summary>
        public bool IsDefaultProduct
        {
            // True only when a product is chosen and its defaultFlag is exactly the string "1" by
            // ordinal comparison; "0", "01", an empty string or null all give false.
            get { return Trade_SelectedProduct != null && Trade_SelectedProduct.defaultFlag == "1"; }
            // The assigned value is ignored: assignment only re-notifies, and readers always get
            // the computed result. The Trade_SelectedProduct setter raises the same notification
            // itself for non-null products.
            set { OnPropertyChanged("IsDefaultProduct"); }
        }

        private string m_Trade_CostPrice = string.Empty;
        /// <summary>
        /// 成本价
        /// </summary>
        public string Trade_CostPrice
        {
            get { return m_Trade_CostPrice; }
            set { m_Trade_CostPrice = value; OnPropertyChanged("Trade_CostPrice"); }
        }

        private Visibility m_Trade_CostPriceVisibility = Visibility.Visible;
        /// <summary>
        /// 成本价查询入口（查询后隐藏，显示结果）
        /// </summary>
        public Visibility Trade_CostPriceVisibility
        {
            get { return m_Trade_CostPriceVisibility; }
            set { m_Trade_CostPriceVisibility = value; OnPropertyChanged("Trade_CostPriceVisibility"); }
        }

        /// <summary>
        /// Enabled until something turns it off.
        /// </summary>
        private bool m_QueryLimitEnable = true;
        public bool QueryLimitEnable
        {
            get { return m_QueryLimitEnable; }
            set { m_QueryLimitEnable = value; OnPropertyChanged("QueryLimitEnable"); }
        }

        /// <summary>
        /// Both tooltips start with the same text but are separate fields, so each can be changed
        /// without touching the other.
        /// </summary>
        private string m_QueryLimitToolTip = "我行对所有客户买卖账户外汇的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
        public string QueryLimitToolTip
        {
            get { return m_QueryLimitToolTip; }
            set { m_QueryLimitToolTip = value; OnPropertyChanged("QueryLimitToolTip"); }
        }

        private string m_QueryLimitToolTip2 = "我行对所有客户买卖账户外汇的总交易净额设定上、下限。总交易净额达到上、下限时，您将不能进行新开仓操作，平仓操作不受影响。";
        public string QueryLimitToolTip2
        {
            get { return m_QueryLimitToolTip2; }
            set { m_QueryLimitToolTip2 = value; OnPropertyChanged("QueryLimitToolTip2"); }
        }

        #endregion

        #region 优惠价格

        /// <summary>
        /// Starts at Default, before any favourable-price status is set.
        /// </summary>
        private E_FavourablePriceQueryStatus m_FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.Default;
        public E_FavourablePriceQueryStatus FavourablePriceQueryStatus
        {
            get { return m_FavourablePriceQueryStatus; }
            set { m_FavourablePriceQueryStatus = value; OnPropertyChanged("FavourablePriceQueryStatus"); }
        }

        /// <summary>
        /// Favourable price, amount and detail start empty; the result, detail and currency-name
        /// parts each have their own visibility, all Collapsed at first.
        /// </summary>
        private string m_RealTimeTrade_FavourableTradePrice = string.Empty;
        public string RealTimeTrade_FavourableTradePrice
        {
            get { return m_RealTimeTrade_FavourableTradePrice; }
            set { m_RealTimeTrade_FavourableTradePrice = value; OnPropertyChanged("RealTimeTrade_FavourableTradePrice"); }
        }

        private string m_Trade_FavourableTradeAmount = string.Empty;
        public string Trade_FavourableTradeAmount
        {
            get { return m_Trade_FavourableTradeAmount; }
            set { m_Trade_FavourableTradeAmount = value; OnPropertyChanged("Trade_FavourableTradeAmount"); }
        }

        private string m_Trade_FavourableAmountDetail = string.Empty;
        public string Trade_FavourableAmountDetail
        {
            get { return m_Trade_FavourableAmountDetail; }
            set { m_Trade_FavourableAmountDetail = value; OnPropertyChanged("Trade_FavourableAmountDetail"); }
        }

        private Visibility m_Trade_FaCurrNameVisibility = Visibility.Collapsed;
        public Visibility Trade_FaCurrNameVisibility
        {
            get { return m_Trade_FaCurrNameVisibility; }
            set { m_Trade_FaCurrNameVisibility = value; OnPropertyChanged("Trade_FaCurrNameVisibility"); }
        }

        /// <summary>
        /// The result and detail panels are switched separately, so showing one leaves the other as
        /// it was.
        /// </summary>
        private Visibility m_Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
        public Visibility Trade_FavourableTradePrice_Result_Visibility
        {
            get { return m_Trade_FavourableTradePrice_Result_Visibility; }
            set { m_Trade_FavourableTradePrice_Result_Visibility = value; OnPropertyChanged("Trade_FavourableTradePrice_Result_Visibility"); }
        }

        private Visibility m_Trade_FavourableAmountDetail_Visibility = Visibility.Collapsed;
        public Visibility Trade_FavourableAmountDetail_Visibility
        {
            get { return m_Trade_FavourableAmountDetail_Visibility; }
            set { m_Trade_FavourableAmountDetail_Visibility = value; OnPropertyChanged("Trade_FavourableAmountDetail_Visibility"); }
        }

        #endregion

        #region 挂单

        /// <summary>
        /// Filled for the chosen product; the Trade_SelectedProduct setter calls InitStayType with
        /// its productID.
        /// </summary>
        private List<AcctFXStayType> m_StayTrade_StayType;
        public List<AcctFXStayType> StayTrade_StayType
        {
            get { return m_StayTrade_StayType; }
            set { m_StayTrade_StayType = value; OnPropertyChanged("StayTrade_StayType"); }
        }

        private AcctFXStayType m_StayTrade_SelectedStayType;
        /// <summary>
        /// 挂单类型：换类型时按其有效期重建有效期列表
        /// </summary>
        public AcctFXStayType StayTrade_SelectedStayType
        {
            get { return m_StayTrade_SelectedStayType; }
            set
            {
                // Stores the type, then rebuilds the validity list from its StayTime. Null skips
                // the rebuild, so StayTrade_StayTime keeps the previous type's list while the
                // selection is empty.
                m_StayTrade_SelectedStayType = value;
                if (value != null)
                {
                    InitStayTime(value.StayTime);
                }
                OnPropertyChanged("StayTrade_SelectedStayType");
            }
        }

        /// <summary>
        /// Assigning a new list does not clear StayTrade_SelectedStayTime, which can still point at
        /// an entry of the old list.
        /// </summary>
        private List<AcctFXStayTime> m_StayTrade_StayTime;
        public List<AcctFXStayTime> StayTrade_StayTime
        {
            get { return m_StayTrade_StayTime; }
            set { m_StayTrade_StayTime = value; OnPropertyChanged("StayTrade_StayTime"); }
        }

        private AcctFXStayTime m_StayTrade_SelectedStayTime;
        public AcctFXStayTime StayTrade_SelectedStayTime
        {
            get { return m_StayTrade_SelectedStayTime; }
            set { m_StayTrade_SelectedStayTime = value; OnPropertyChanged("StayTrade_SelectedStayTime"); }
        }

        private string m_Trade_StayTransPrice_HL = string.Empty;
        /// <summary>
        /// 获利挂单价格
        /// </summary>
        public string Trade_StayTransPrice_HL
        {
            get { return m_Trade_StayTransPrice_HL; }
            set
            {
                // Stores the price first, then recomputes only the take-profit total with the
                // current Trade_TransAmt. Unlike the amount setter this runs whatever TradeType
                // is, so a price entered in real-time mode still updates StayTrade_TotalPriceHL.
                m_Trade_StayTransPrice_HL = value;
                StayTrade_CalculateTotalPriceHL(Trade_TransAmt, value);
                OnPropertyChanged("Trade_StayTransPrice_HL");
            }
        }

        private string m_Trade_StayTransPrice_ZS = string.Empty;
        /// <summary>
        /// 止损挂单价格
        /// </summary>
        public string Trade_StayTransPrice_ZS
        {
            get { return m_Trade_StayTransPrice_ZS; }
            set
            {
                // Mirror of the take-profit setter for the stop-loss price; only
                // StayTrade_TotalPriceZS is recomputed.
                m_Trade_StayTransPrice_ZS = value;
                StayTrade_CalculateTotalPriceZS(Trade_TransAmt, value);
                OnPropertyChanged("Trade_StayTransPrice_ZS");
            }
        }

        /// <summary>
        /// Take-profit and stop-loss totals are kept apart, each with its own currency-name
        /// visibility, both Collapsed at first.
        /// </summary>
        private string m_StayTrade_TotalPriceHL = string.Empty;
        public string StayTrade_TotalPriceHL
        {
            get { return m_StayTrade_TotalPriceHL; }
            set { m_StayTrade_TotalPriceHL = value; OnPropertyChanged("StayTrade_TotalPriceHL"); }
        }

        private string m_StayTrade_TotalPriceZS = string.Empty;
        public string StayTrade_TotalPriceZS
        {
            get { return m_StayTrade_TotalPriceZS; }
            set { m_StayTrade_TotalPriceZS = value; OnPropertyChanged("StayTrade_TotalPriceZS"); }
        }

        private Visibility m_StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
        public Visibility StayTrade_CurrNameVisibilityHL
        {
            get { return m_StayTrade_CurrNameVisibilityHL; }
            set { m_StayTrade_CurrNameVisibilityHL = value; OnPropertyChanged("StayTrade_CurrNameVisibilityHL"); }
        }

        private Visibility m_StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
        public Visibility StayTrade_CurrNameVisibilityZS
        {
            get { return m_StayTrade_CurrNameVisibilityZS; }
            set { m_StayTrade_CurrNameVisibilityZS = value; OnPropertyChanged("StayTrade_CurrNameVisibilityZS"); }
        }

        /// <summary>
        /// Focus flags for the two pending-price boxes; each assignment notifies even when the
        /// value is unchanged.
        /// </summary>
        private bool m_StayTrade_StayTransPriceHLFocus = false;
        public bool StayTrade_StayTransPriceHLFocus
        {
            get { return m_StayTrade_StayTransPriceHLFocus; }
            set { m_StayTrade_StayTransPriceHLFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLFocus"); }
        }

        private bool m_StayTrade_StayTransPriceZSFocus = false;
        public bool StayTrade_StayTransPriceZSFocus
        {
            get { return m_StayTrade_StayTransPriceZSFocus; }
            set { m_StayTrade_StayTransPriceZSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceZSFocus"); }
        }

        /// <summary>
        /// Starts checked (true).
        /// </summary>
        private bool m_StayTrade_SMSConfirm = true;
        /// <summary>
        /// 是否短信通知
        /// </summary>
        public bool StayTrade_SMSConfirm
        {
            get { return m_StayTrade_SMSConfirm; }
            set { m_StayTrade_SMSConfirm = value; OnPropertyChanged("StayTrade_SMSConfirm"); }
        }

        /// <summary>
        /// Text bound to the mobile box; RealStayTrade_MobileNo keeps the full number separately.
        /// </summary>
        private string m_StayTrade_MobileNo = string.Empty;
        public string StayTrade_MobileNo
        {
            get { return m_StayTrade_MobileNo; }
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

        private string m_RealStayTrade_MobileNo = string.Empty;
        /// <summary>
        /// 上次挂单成功时输入的完整手机号（界面显示的是掩码）
        /// </summary>
        public string RealStayTrade_MobileNo
        {
            get { return m_RealStayTrade_MobileNo; }
            set { m_RealStayTrade_MobileNo = value; OnPropertyChanged("RealStayTrade_MobileNo"); }
        }

        private bool m_StayTrade_MobileNoFocus = false;
        public bool StayTrade_MobileNoFocus
        {
            get { return m_StayTrade_MobileNoFocus; }
            set { m_StayTrade_MobileNoFocus = value; OnPropertyChanged("StayTrade_MobileNoFocus"); }
        }

        /// <summary>
        /// Fee amount and fee name are separate strings, both empty at first.
        /// </summary>
        private string m_StayTrade_SMSFee = string.Empty;
        public string StayTrade_SMSFee
        {
            get { return m_StayTrade_SMSFee; }
            set { m_StayTrade_SMSFee = value; OnPropertyChanged("StayTrade_SMSFee"); }
        }

        private string m_StayTrade_SMSFeeName = string.Empty;
        public string StayTrade_SMSFeeName
        {
            get { return m_StayTrade_SMSFeeName; }
            set { m_StayTrade_SMSFeeName = value; OnPropertyChanged("StayTrade_SMSFeeName"); }
        }

        /// <summary>
        /// 挂单已提交并打开确认窗口（报价图块据此关闭其挂单输入窗口）
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            // The getter is constant and the setter ignores its value, so any assignment works as
            // a one-shot signal that listeners receive as PropertyChanged with the value still
            // true.
            get { return true; }
            set { OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        #endregion

        #region 确认与结果

        private string m_Trade_Confirm = string.Empty;
        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        /// <summary>
        /// False by default.
        /// </summary>
        private bool m_Trade_IsLockPrice = false;
        public bool Trade_IsLockPrice
        {
            get { return m_Trade_IsLockPrice; }
            set { m_Trade_IsLockPrice = value; OnPropertyChanged("Trade_IsLockPrice"); }
        }

        /// <summary>
        /// Whole-number lock time, 0 until set.
        /// </summary>
        private int m_Trade_LockTime = 0;
        public int Trade_LockTime
        {
            get { return m_Trade_LockTime; }
            set { m_Trade_LockTime = value; OnPropertyChanged("Trade_LockTime"); }
        }

        private string m_Trade_LockTimeTips = string.Empty;
        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set { m_Trade_LockTimeTips = value; OnPropertyChanged("Trade_LockTimeTips"); }
        }

        /// <summary>
        /// Display text; the seconds counter is the private int m_TradeConfirm_LockTimeRemain, a
        /// different field with a similar name.
        /// </summary>
        private string m_Trade_LockTimeRemain = string.Empty;
        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            set { m_Trade_LockTimeRemain = value; OnPropertyChanged("Trade_LockTimeRemain"); }
        }

        /// <summary>
        /// Starts false; the tip message and the two success data texts below start empty.
        /// </summary>
        private bool m_Trade_IsSuccess = false;
        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            set { m_Trade_IsSuccess = value; OnPropertyChanged("Trade_IsSuccess"); }
        }

        private string m_Trade_ResultTipMsg = string.Empty;
        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set { m_Trade_ResultTipMsg = value; OnPropertyChanged("Trade_ResultTipMsg"); }
        }

        private string m_Trade_ResultSuccessDataUp = string.Empty;
        public string Trade_ResultSuccessDataUp
        {
            get { return m_Trade_ResultSuccessDataUp; }
            set { m_Trade_ResultSuccessDataUp = value; OnPropertyChanged("Trade_ResultSuccessDataUp"); }
        }

        private string m_Trade_ResultSuccessDataDown = string.Empty;
        public string Trade_ResultSuccessDataDown
        {
            get { return m_Trade_ResultSuccessDataDown; }
            set { m_Trade_ResultSuccessDataDown = value; OnPropertyChanged("Trade_ResultSuccessDataDown"); }
        }

        private bool m_Trade_VerifyInputOK = false;
        /// <summary>
        /// 验证码窗口是否以确定关闭
        /// </summary>
        public bool Trade_VerifyInputOK
        {
            get { return m_Trade_VerifyInputOK; }
            set { m_Trade_VerifyInputOK = value; OnPropertyChanged("Trade_VerifyInputOK"); }
        }

        /// <summary>
        /// Assigning a new stream swaps the reference and notifies; the view reads the image from
        /// whatever stream is current.
        /// </summary>
        private MemoryStream m_ValidationCodeImage;
        public MemoryStream ValidationCodeImage
        {
            get { return m_ValidationCodeImage; }
            set { m_ValidationCodeImage = value; OnPropertyChanged("ValidationCodeImage"); }
        }

        /// <summary>
        /// Visible by default.
        /// </summary>
        private Visibility m_ValidationCodeImageVisiblity = Visibility.Visible;
        public Visibility ValidationCodeImageVisiblity
        {
            get { return m_ValidationCodeImageVisiblity; }
            set { m_ValidationCodeImageVisiblity = value; OnPropertyChanged("ValidationCodeImageVisiblity"); }
        }

        #endregion

        #region 撤单

        private string m_Pro_Repeal_Confirm = string.Empty;
        public string Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set { m_Pro_Repeal_Confirm = value; OnPropertyChanged("Pro_Repeal_Confirm"); }
        }

        /// <summary>
        /// Starts false; the tip message holds the result text for the cancellation window.
        /// </summary>
        private bool m_Pro_Repeal_IsSuccess = false;
        public bool Pro_Repeal_IsSuccess
        {
            get { return m_Pro_Repeal_IsSuccess; }
            set { m_Pro_Repeal_IsSuccess = value; OnPropertyChanged("Pro_Repeal_IsSuccess"); }
        }

        private string m_Pro_Repeal_ResultTipMsg = string.Empty;
        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set { m_Pro_Repeal_ResultTipMsg = value; OnPropertyChanged("Pro_Repeal_ResultTipMsg"); }
        }

        /// <summary>
        /// Kept as text; the "more" link visibility below starts Collapsed.
        /// </summary>
        private string m_ResPro_MorePage = string.Empty;
        /// <summary>
        /// 挂单查询“更多”的菜单页
        /// </summary>
        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set { m_ResPro_MorePage = value; OnPropertyChanged("ResPro_MorePage"); }
        }

        private Visibility m_ResPro_MoreFlag = Visibility.Collapsed;
        /// <summary>
        /// 挂单查询有下页时显示“更多”
        /// </summary>
        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set { m_ResPro_MoreFlag = value; OnPropertyChanged("ResPro_MoreFlag"); }
        }

        #endregion

        #region 账户

        /// <summary>
        /// Starts at 1, the account view.
        /// </summary>
        private int m_Search_ChangeItem = 1;
        /// <summary>
        /// 查询区切换：1账户，2持仓，3挂单
        /// </summary>
        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            set { m_Search_ChangeItem = value; OnPropertyChanged("Search_ChangeItem"); }
        }

        private string m_Account_Balance = string.Empty;
        public string Account_Balance
        {
            get { return m_Account_Balance; }
            set { m_Account_Balance = value; OnPropertyChanged("Account_Balance"); }
        }

        private Visibility m_Account_BalanceVisibility = Visibility.Visible;
        /// <summary>
        /// 可用资金“查询”链接（重新显示时清空旧余额）
        /// </summary>
        public Visibility Account_BalanceVisibility
        {
            get { return m_Account_BalanceVisibility; }
            set
            {
                // Showing the query link again first clears Account_Balance, which notifies on its
                // own, then updates the visibility; hiding the link leaves the balance as it is.
                // Example: with "1000.00" shown, setting Visible makes the balance "" and raises
                // both notifications, balance first.
                if (value == Visibility.Visible)
                {
                    Account_Balance = "";
                }
                m_Account_BalanceVisibility = value;
                OnPropertyChanged("Account_BalanceVisibility");
            }
        }

        /// <summary>
        /// 资金变动通知（界面按此名监听后重新查询余额）
        /// </summary>
        public bool Account_BalanceChanged
        {
            // Constant true: the setter ignores its value and only notifies, so any assignment
            // acts as a signal.
            get { return true; }
            set { OnPropertyChanged("Account_BalanceChanged"); }
        }

        private string m_Account_MarginAcctNum = string.Empty;
        public string Account_MarginAcctNum
        {
            get { return m_Account_MarginAcctNum; }
            set { m_Account_MarginAcctNum = value; OnPropertyChanged("Account_MarginAcctNum"); }
        }

        /// <summary>
        /// Display text only; Account_GuaraBalanceShow below controls the matching link and starts
        /// Visible.
        /// </summary>
        private string m_RMBAccount_GuaraBalanceForShow = string.Empty;
        /// <summary>
        /// 保证金账户余额（显示）
        /// </summary>
        public string RMBAccount_GuaraBalanceForShow
        {
            get { return m_RMBAccount_GuaraBalanceForShow; }
            set { m_RMBAccount_GuaraBalanceForShow = value; OnPropertyChanged("RMBAccount_GuaraBalanceForShow"); }
        }

        private Visibility m_Account_GuaraBalanceShow = Visibility.Visible;
        /// <summary>
        /// 保证金余额“查询”链接
        /// </summary>
        public Visibility Account_GuaraBalanceShow
        {
            get { return m_Account_GuaraBalanceShow; }
            set { m_Account_GuaraBalanceShow = value; OnPropertyChanged("Account_GuaraBalanceShow"); }
        }

        private string m_Account_RMBproportion = string.Empty;
        public string Account_RMBproportion
        {
            get { return m_Account_RMBproportion; }
            set { m_Account_RMBproportion = value; OnPropertyChanged("Account_RMBproportion"); }
        }

        /// <summary>
        /// Readers must check for null before using Count or indexing, and must check for an empty
        /// list before reading its three entries, since both states are stored here.
        /// </summary>
        private List<object> m_Account_Pro;
        /// <summary>
        /// 最近一次持仓查询结果：[表, 列头, 列索引]；空表示查询失败，null表示未查询
        /// </summary>
        public List<object> Account_Pro
        {
            get { return m_Account_Pro; }
            set { m_Account_Pro = value; OnPropertyChanged("Account_Pro"); }
        }

        /// <summary>
        /// False by default.
        /// </summary>
        private bool m_Account_Pro_IsPC = false;
        /// <summary>
        /// 正在用持仓（平仓）填写下单内容
        /// </summary>
        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }

        /// <summary>
        /// Fields of the fund-application view, all text and empty at first.
        /// </summary>
        private string m_SearchAccountApplyView_Amount = string.Empty;
        public string SearchAccountApplyView_Amount
        {
            get { return m_SearchAccountApplyView_Amount; }
            set { m_SearchAccountApplyView_Amount = value; OnPropertyChanged("SearchAccountApplyView_Amount"); }
        }

        private string m_SearchAccountApplyView_CurrencyType = string.Empty;
        public string SearchAccountApplyView_CurrencyType
        {
            get { return m_SearchAccountApplyView_CurrencyType; }
            set { m_SearchAccountApplyView_CurrencyType = value; OnPropertyChanged("SearchAccountApplyView_CurrencyType"); }
        }

        private string m_SearchAccountApplyView_PromptInfo = string.Empty;
        public string SearchAccountApplyView_PromptInfo
        {
            get { return m_SearchAccountApplyView_PromptInfo; }
            set { m_SearchAccountApplyView_PromptInfo = value; OnPropertyChanged("SearchAccountApplyView_PromptInfo"); }
        }

        private string m_SearchAccountApplyView_Unit = string.Empty;
        public string SearchAccountApplyView_Unit
        {
            get { return m_SearchAccountApplyView_Unit; }
            set { m_SearchAccountApplyView_Unit = value; OnPropertyChanged("SearchAccountApplyView_Unit"); }
        }

        private string m_SearchAccountApplyLimitInfo = string.Empty;
        public string SearchAccountApplyLimitInfo
        {
            get { return m_SearchAccountApplyLimitInfo; }
            set { m_SearchAccountApplyLimitInfo = value; OnPropertyChanged("SearchAccountApplyLimitInfo"); }
        }

        #endregion
    }
}
