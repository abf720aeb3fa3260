/*
 * Holds the state of the two-way trading view: backing fields, bindable properties that raise
 * OnPropertyChanged, and the constructor. The constructor restores price mode and tile order from
 * run-wide GlobalValues dictionaries or the user config, looks up the module services and loads
 * the trading data when init succeeds. Several setters cascade. Choosing a currency selects its
 * product, rechecks trading time, invalidates queried amounts and refreshes the live price.
 * Choosing a pending-order type rebuilds its validity list, and setting a query visibility back to
 * Visible clears the queried value. The trade partial reads and writes these properties while
 * submitting and confirming orders.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.ForeignTwo.Models;

namespace CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels
{
    /// <summary>
    /// 人民币双向宝ViewModel：字段、构造与属性
    /// </summary>
    public partial class ForeignTwoViewModel : ViewModelBase
    {
        #region 成员变量

        /// <summary>
        /// Set by the constructor from InitForeignTwoInfo's result; false means currencies, quotes
        /// and pending-order types were not loaded.
        /// </summary>
        public bool IsInitSuccess;/*是否初始化成功*/
        /// <summary>
        /// Reset to false before InitForeignTwoInfo runs; when that call turns it on, the remaining
        /// loading is skipped.
        /// </summary>
        public bool IsShowBrowser;
        /// <summary>
        /// Holds the page from the last real-time response with flag "10"; it is passed to the
        /// browser window service.
        /// </summary>
        public string OpenBrowseUrl;
        /// <summary>
        /// 图块中已输入金额的货币对代码
        /// </summary>
        public List<string> PicInputField = new List<string>();

        /// <summary>
        /// Builds the verify, confirm and result views shown inside trade windows.
        /// </summary>
        private IModuleService m_ForeignTwoModuleService;
        /// <summary>
        /// Opens the browser window used for web verification.
        /// </summary>
        private IModuleService m_TransShellModuleService;
        /// <summary>
        /// One reference shared by the verification, confirmation and result dialogs; each new
        /// dialog replaces it and CloseTradeWindow acts on the last one opened.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        private CTSEjectWindow m_RepealWindow;
        private Timer m_QuoteTimer;
        /// <summary>
        /// Created lazily by InitLockPriceTimer and reused across confirmations; stopped on
        /// confirm, on window close or when the count reaches zero.
        /// </summary>
        private Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// Seconds left on the locked price; only the timer callback counts it down.
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain;
        /// <summary>
        /// Stopped when the verify dialog closes or its code is accepted.
        /// </summary>
        private Timer m_RefreshValidateCodeTimer;
        private string m_RegProductList = string.Empty;
        private bool m_IsRegQuote;
        /// <summary>
        /// Seeds the code input control and is sent with each real-time request, as an empty string
        /// when null.
        /// </summary>
        private string m_RandomId;
        /// <summary>
        /// Set when the verify dialog is confirmed and read afterwards by RealTimeTrade to produce
        /// the verify code.
        /// </summary>
        private AxAxInputControl ctrVCode;
        private WindowsFormsHost ctrVCodeHost;
        /// <summary>
        /// 实时交易需网页验证（TradeFlag "10"）时保存的参数，验证后重新提交
        /// </summary>
        private Dictionary<string, string> resubmitParam;
        private MyResPro m_Repeal;

        private Products m_CurrentProduct;
        /// <summary>
        /// "0" is the mode used when neither the run settings nor the user config hold one.
        /// </summary>
        private string m_PriceMode = "0";
        private string m_PicPricePosition = string.Empty;
        private bool m_isSmallWindowMode;
        /// <summary>
        /// Starts as real-time trading.
        /// </summary>
        private bool m_TradeType = true;
        private bool m_TradeRegionTradeType = true;
        private bool m_IsQuickTrade;
        /// <summary>
        /// Replaced wholesale through the Quotes setter; item changes are reported by the
        /// collection itself.
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();
        private List<ForeignTwoCurrType> m_TradeCurrType = new List<ForeignTwoCurrType>();
        private ForeignTwoCurrType m_Trade_SelectedCurr;
        private ForeignTwoTradeProduct m_Trade_SelectedProduct;
        private string m_CashSigns = string.Empty;
        /// <summary>
        /// Default cash sign "1".
        /// </summary>
        private string m_Trade_CashSign = "1";
        /// <summary>
        /// Raw user text; parsed only when an order is submitted.
        /// </summary>
        private string m_Trade_TransAmt = string.Empty;
        private bool m_Trade_TransAmtFocus;
        /// <summary>
        /// Default direction is buy.
        /// </summary>
        private bool m_Trade_Orientation = true;
        private bool m_Trade_IsSuccess;
        private Visibility m_Trade_IsTradeShow = Visibility.Visible;
        private bool m_Trade_Reset;
        private bool m_Trade_ResetWithoutTradeStay;
        private string m_Trade_MaxTradeAmt = string.Empty;
        /// <summary>
        /// Visible is the "not queried" state; the queried values start empty to match.
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility = Visibility.Visible;
        private string m_Trade_TradeAvgPrice = string.Empty;
        private Visibility m_Trade_TradeAvgPriceVisibility = Visibility.Visible;
        private string m_Trade_StayTransPrice_HL = string.Empty;
        private string m_Trade_StayTransPrice_ZS = string.Empty;
        private string m_Trade_TotalAmount = string.Empty;
        private string m_StayTrade_TotalPriceHL = string.Empty;
        private string m_StayTrade_TotalPriceZS = string.Empty;
        private string m_RealTimeTrade_TradePrice = string.Empty;
        private string m_Trade_Confirm = string.Empty;
        private bool m_Trade_IsLockPrice;
        private int m_Trade_LockTime;
        private string m_Trade_LockTimeTips = string.Empty;
        private string m_Trade_LockTimeRemain = string.Empty;
        private string m_Trade_ResultTipMsg = string.Empty;
        private bool m_Trade_VerifyInputOK;
        private Stream m_ValidationCodeImage;
        private Visibility m_ValidationCodeImageVisiblity = Visibility.Visible;
        private List<ForeignTwoStayType> m_StayTrade_StayType;
        private ForeignTwoStayType m_StayTrade_SelectedStayType;
        private List<ForeignTwoStayTime> m_StayTrade_StayTime;
        private ForeignTwoStayTime m_StayTrade_SelectedStayTime;
        /// <summary>
        /// SMS notice is on by default, so a pending order needs a mobile number unless the box is
        /// unticked.
        /// </summary>
        private bool m_StayTrade_SMSConfirm = true;
        private string m_StayTrade_MobileNo = string.Empty;
        /// <summary>
        /// Full number behind the mask; set only after a successful pending order with a valid
        /// number.
        /// </summary>
        private string m_RealStayTrade_MobileNo = string.Empty;
        private string m_StayTrade_SMSFee = string.Empty;
        private string m_StayTrade_SMSFeeName = string.Empty;
        private bool m_StayTrade_MobileNoFocus;
        private bool m_StayTrade_StayTransPriceHLFocus;
        private bool m_StayTrade_StayTransPriceZSFocus;
        private bool m_StayTrade_IsConfirmClick;
        private List<object> m_Account_Pro;
        private bool m_Account_Pro_IsPC;
        private string m_Account_Pro_NoDataTips = string.Empty;
        private Visibility m_ResPro_MoreFlag = Visibility.Collapsed;
        private string m_ResPro_MorePage = string.Empty;
        private string m_ResPro_NoDataTips = string.Empty;
        private string m_Pro_Repeal_Confirm = string.Empty;
        private bool m_Pro_Repeal_IsSuccess;
        private string m_Pro_Repeal_ResultTipMsg = string.Empty;
        /// <summary>
        /// Starts at 1; successful trades set 2 or 3 to switch the search area.
        /// </summary>
        private int m_Search_ChangeItem = 1;

        #endregion

        #region 构造

        /// <summary>
        /// 报价模式与图块顺序先取本次运行已有的设置，没有时取用户配置；随后初始化交易信息、报价和挂单类型
        /// </summary>
        public ForeignTwoViewModel()
        {
            // The product key is the string the run-wide dictionaries use, so every instance for
            // this product in one run shares its price mode and tile order.
            string productKey = Products.ForeignTwo.ToString();
            CurrentProduct = Products.ForeignTwo;
            // A mode already chosen this run wins. Otherwise the user config is read, with "0"
            // when it is empty, saved back and mirrored into SavedPriceMode; the PriceMode setter
            // also records it in RunPriceMode, so the next instance in this run takes this first
            // branch.
            if (GlobalValues.RunPriceMode.ContainsKey(productKey))
            {
                PriceMode = GlobalValues.RunPriceMode[productKey];
            }
            else
            {
                string savedPriceMode = UserDataUtility.GetUserDataConfig(UserDataUtility.ForeignTwoPriceModeKey);
                PriceMode = string.IsNullOrEmpty(savedPriceMode) ? m_PriceMode : savedPriceMode;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ForeignTwoPriceModeKey, PriceMode);
                if (GlobalValues.SavedPriceMode.ContainsKey(productKey))
                {
                    GlobalValues.SavedPriceMode[productKey] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(productKey, PriceMode);
                }
            }
            // 本次运行还没有图块顺序时只读入用户配置，图块界面首次加载时保存
            if (GlobalValues.RunPicPricePosition.ContainsKey(productKey))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[productKey];
            }
            else
            {
                // The field is set directly, bypassing the setter, so RunPicPricePosition gets no
                // entry here; a null config becomes an empty string.
                m_PicPricePosition = UserDataUtility.GetUserDataConfig(UserDataUtility.ForeignTwoPicPricePositionKey) ?? string.Empty;
            }

            // Both services are looked up by module name at construction and kept for the life of
            // the view model.
            m_ForeignTwoModuleService = ModuleManager.ModuleDic[ModuleName.ForeignTwo.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            IsShowBrowser = false;

            // A failed init leaves IsInitSuccess false and loads nothing; when init asks for the
            // browser, IsInitSuccess is still true but currencies, quotes and pending-order types
            // are not loaded.
            if (InitForeignTwoInfo())
            {
                IsInitSuccess = true;
                if (!IsShowBrowser)
                {
                    InitTradeCurrType();
                    InitQuoteData();
                    InitStayType();
                }
            }
            else
            {
                IsInitSuccess = false;
            }
        }

        #endregion

        #region 显示状态

        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set { m_CurrentProduct = value; OnPropertyChanged("CurrentProduct"); }
        }

        /// <summary>
        /// 报价模式："0"列表，"1"图块；同时记入本次运行的设置
        /// </summary>
        public string PriceMode
        {
            get { return m_PriceMode; }
            set
            {
                string productKey = Products.ForeignTwo.ToString();
                // Every assignment, even of the same value, updates or adds the run-wide entry, so
                // the choice outlasts this instance for the rest of the run; checking ContainsKey
                // first avoids the duplicate-key exception Add would throw.
                if (GlobalValues.RunPriceMode.ContainsKey(productKey))
                {
                    GlobalValues.RunPriceMode[productKey] = value;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(productKey, value);
                }
                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        /// <summary>
        /// 图块顺序"代码|1###代码"（|1表示锁定）；同时记入本次运行的设置
        /// </summary>
        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                string productKey = Products.ForeignTwo.ToString();
                // Same run-wide recording as PriceMode; e.g. "A|1###B" keeps tile A locked ahead
                // of B.
                if (GlobalValues.RunPicPricePosition.ContainsKey(productKey))
                {
                    GlobalValues.RunPicPricePosition[productKey] = value;
                }
                else
                {
                    GlobalValues.RunPicPricePosition.Add(productKey, value);
                }
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }

        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
            set { m_isSmallWindowMode = value; OnPropertyChanged("isSmallWindowMode"); }
        }

        /// <summary>
        /// 交易类型：true实时交易，false挂单交易；最低金额与递增单位随之取实时或挂单的值
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            set
            {
                m_TradeType = value;
                // Trade_MinAmt and Trade_Step are computed from TradeType, so their notifications
                // are raised here too.
                OnPropertyChanged("TradeType");
                OnPropertyChanged("Trade_MinAmt");
                OnPropertyChanged("Trade_Step");
            }
        }

        /// <summary>
        /// 交易区的交易类型（true：实时）
        /// </summary>
        public bool TradeRegionTradeType
        {
            get { return m_TradeRegionTradeType; }
            set { m_TradeRegionTradeType = value; OnPropertyChanged("TradeRegionTradeType"); }
        }

        /// <summary>
        /// 是否一键交易
        /// </summary>
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set { m_IsQuickTrade = value; OnPropertyChanged("IsQuickTrade"); }
        }

        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            set { m_Search_ChangeItem = value; OnPropertyChanged("Search_ChangeItem"); }
        }

        #endregion

        #region 报价

        /// <summary>
        /// 列表报价
        /// </summary>
        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            set { m_Quotes = value; OnPropertyChanged("Quotes"); }
        }

        /// <summary>
        /// 图块报价（按图块顺序）
        /// </summary>
        public ObservableCollection<Quote> QuotesForPic
        {
            get { return m_QuotesForPic; }
            set { m_QuotesForPic = value; OnPropertyChanged("QuotesForPic"); }
        }

        /// <summary>
        /// 可交易的币种（各货币对的交易币种）
        /// </summary>
        public List<ForeignTwoCurrType> TradeCurrType
        {
            get { return m_TradeCurrType; }
            set { m_TradeCurrType = value; OnPropertyChanged("TradeCurrType"); }
        }

        /// <summary>
        /// 当前用于交易的报价方式(钞汇)列表"0|1"
        /// </summary>
        public string CashSigns
        {
            get { return m_CashSigns; }
            set { m_CashSigns = value; OnPropertyChanged("CashSigns"); }
        }

        #endregion

        #region 交易输入

        /// <summary>
        /// 交易币种：同时选中其货币对并按其交易时间显示交易区；换币种后已查询的最多可交易金额和均价作废
        /// </summary>
        public ForeignTwoCurrType Trade_SelectedCurr
        {
            get { return m_Trade_SelectedCurr; }
            set
            {
                // The new value is compared with the previous one before assignment; assigning the
                // same currency keeps queried values, while a different one hides them and clears
                // them through the visibility setters.
                bool isChanged = m_Trade_SelectedCurr != value;
                m_Trade_SelectedCurr = value;
                OnPropertyChanged("Trade_SelectedCurr");
                // A null currency leaves Trade_SelectedProduct as it was.
                if (value != null)
                {
                    // The product follows the currency's code; when none matches, the trading-time
                    // check is skipped.
                    Trade_SelectedProduct = GetTradeProductByCode(value.currType);
                    if (Trade_SelectedProduct != null)
                    {
                        CheckTradeTime(Trade_SelectedProduct.tradeTime);
                    }
                }
                if (isChanged)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    Trade_TradeAvgPriceVisibility = Visibility.Visible;
                }
                // The displayed live price is refreshed on every assignment, including null.
                RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(value);
            }
        }

        /// <summary>
        /// 交易货币对
        /// </summary>
        public ForeignTwoTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            set
            {
                m_Trade_SelectedProduct = value;
                OnPropertyChanged("Trade_SelectedProduct");
                // The limits read the product, so their notifications go out with it.
                OnPropertyChanged("Trade_MinAmt");
                OnPropertyChanged("Trade_Step");
            }
        }

        /// <summary>
        /// 最低交易金额：实时交易limit_ins，挂单limit_com
        /// </summary>
        public string Trade_MinAmt
        {
            get
            {
                // Empty with no product; e.g. with TradeType true the real-time minimum limit_ins
                // is returned, otherwise limit_com.
                if (Trade_SelectedProduct == null)
                {
                    return string.Empty;
                }
                return TradeType ? Trade_SelectedProduct.limit_ins : Trade_SelectedProduct.limit_com;
            }
        }

        /// <summary>
        /// 最小递增单位：实时交易step_ins，挂单step_com
        /// </summary>
        public string Trade_Step
        {
            get
            {
                if (Trade_SelectedProduct == null)
                {
                    return string.Empty;
                }
                return TradeType ? Trade_SelectedProduct.step_ins : Trade_SelectedProduct.step_com;
            }
        }

        /// <summary>
        /// 钞汇标志："0"钞，"1"汇
        /// </summary>
        public string Trade_CashSign
        {
            get { return m_Trade_CashSign; }
            set { m_Trade_CashSign = value; OnPropertyChanged("Trade_CashSign"); }
        }

        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            // Raw text; the amount is validated and scaled only in Trade.
            set { m_Trade_TransAmt = value; OnPropertyChanged("Trade_TransAmt"); }
        }

        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            set { m_Trade_TransAmtFocus = value; OnPropertyChanged("Trade_TransAmtFocus"); }
        }

        /// <summary>
        /// 交易方向：true买入，false卖出；换方向后已查询的最多可交易金额和均价作废
        /// </summary>
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set
            {
                // Same invalidation rule as a currency change; the price is refreshed because it
                // follows the trading direction.
                bool isChanged = m_Trade_Orientation != value;
                m_Trade_Orientation = value;
                OnPropertyChanged("Trade_Orientation");
                if (isChanged)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Visible;
                    Trade_TradeAvgPriceVisibility = Visibility.Visible;
                }
                RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedCurr);
            }
        }

        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            // Set by TradeResult and read by OnTradeResult_Done to decide whether to reset the
            // trade area.
            set { m_Trade_IsSuccess = value; OnPropertyChanged("Trade_IsSuccess"); }
        }

        /// <summary>
        /// 交易时间内显示交易区（CheckTradeTime设置）
        /// </summary>
        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set { m_Trade_IsTradeShow = value; OnPropertyChanged("Trade_IsTradeShow"); }
        }

        /// <summary>
        /// 交易区复位通知（true时同时复位交易币种）
        /// </summary>
        public bool Trade_Reset
        {
            get { return m_Trade_Reset; }
            // OnTradeResult_Done raises it as false after a successful trade.
            set { m_Trade_Reset = value; OnPropertyChanged("Trade_Reset"); }
        }

        /// <summary>
        /// 交易区复位通知，不复位挂单类型
        /// </summary>
        public bool Trade_ResetWithoutTradeStay
        {
            get { return m_Trade_ResetWithoutTradeStay; }
            set { m_Trade_ResetWithoutTradeStay = value; OnPropertyChanged("Trade_ResetWithoutTradeStay"); }
        }

        /// <summary>
        /// 最多可交易金额（查询后Trade_MaxTradeAmtVisibility为Collapsed）
        /// </summary>
        public string Trade_MaxTradeAmt
        {
            get { return m_Trade_MaxTradeAmt; }
            set { m_Trade_MaxTradeAmt = value; OnPropertyChanged("Trade_MaxTradeAmt"); }
        }

        /// <summary>
        /// Visible：显示"最多可交易"查询链接（金额作废并清空）；Collapsed：显示查询到的金额
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set
            {
                m_Trade_MaxTradeAmtVisibility = value;
                // Clearing on Visible keeps a stale amount from being used: Trade enforces the cap
                // only while this is Collapsed. The amount's notification goes out before this
                // property's own.
                if (value == Visibility.Visible)
                {
                    Trade_MaxTradeAmt = string.Empty;
                }
                OnPropertyChanged("Trade_MaxTradeAmtVisibility");
            }
        }

        /// <summary>
        /// 持仓均价（查询后Trade_TradeAvgPriceVisibility为Collapsed）
        /// </summary>
        public string Trade_TradeAvgPrice
        {
            get { return m_Trade_TradeAvgPrice; }
            set { m_Trade_TradeAvgPrice = value; OnPropertyChanged("Trade_TradeAvgPrice"); }
        }

        /// <summary>
        /// Visible：显示"均价"查询链接（均价作废并清空）；Collapsed：显示查询到的均价
        /// </summary>
        public Visibility Trade_TradeAvgPriceVisibility
        {
            get { return m_Trade_TradeAvgPriceVisibility; }
            set
            {
                m_Trade_TradeAvgPriceVisibility = value;
                // Same rule for the average price, which starts empty again whenever currency or
                // direction changes.
                if (value == Visibility.Visible)
                {
                    Trade_TradeAvgPrice = string.Empty;
                }
                OnPropertyChanged("Trade_TradeAvgPriceVisibility");
            }
        }

        /// <summary>
        /// 获利挂单价格
        /// </summary>
        public string Trade_StayTransPrice_HL
        {
            get { return m_Trade_StayTransPrice_HL; }
            set { m_Trade_StayTransPrice_HL = value; OnPropertyChanged("Trade_StayTransPrice_HL"); }
        }

        /// <summary>
        /// 止损挂单价格
        /// </summary>
        public string Trade_StayTransPrice_ZS
        {
            get { return m_Trade_StayTransPrice_ZS; }
            set { m_Trade_StayTransPrice_ZS = value; OnPropertyChanged("Trade_StayTransPrice_ZS"); }
        }

        /// <summary>
        /// 挂单金额（获利或止损单）
        /// </summary>
        public string Trade_TotalAmount
        {
            get { return m_Trade_TotalAmount; }
            set { m_Trade_TotalAmount = value; OnPropertyChanged("Trade_TotalAmount"); }
        }

        /// <summary>
        /// 双向挂单的获利挂单金额
        /// </summary>
        public string StayTrade_TotalPriceHL
        {
            get { return m_StayTrade_TotalPriceHL; }
            set { m_StayTrade_TotalPriceHL = value; OnPropertyChanged("StayTrade_TotalPriceHL"); }
        }

        /// <summary>
        /// 双向挂单的止损挂单金额
        /// </summary>
        public string StayTrade_TotalPriceZS
        {
            get { return m_StayTrade_TotalPriceZS; }
            set { m_StayTrade_TotalPriceZS = value; OnPropertyChanged("StayTrade_TotalPriceZS"); }
        }

        /// <summary>
        /// 当前币种按交易方向的实时价格
        /// </summary>
        public string RealTimeTrade_TradePrice
        {
            get { return m_RealTimeTrade_TradePrice; }
            set { m_RealTimeTrade_TradePrice = value; OnPropertyChanged("RealTimeTrade_TradePrice"); }
        }

        #endregion

        #region 交易确认与结果

        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            // Confirmation text from the last successful real-time or pending submission.
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        /// <summary>
        /// 实时交易锁价（挂单不锁价）
        /// </summary>
        public bool Trade_IsLockPrice
        {
            // The trade code sets it true for real-time confirmations and false for pending ones.
            get { return m_Trade_IsLockPrice; }
            set { m_Trade_IsLockPrice = value; OnPropertyChanged("Trade_IsLockPrice"); }
        }

        /// <summary>
        /// 锁价秒数
        /// </summary>
        public int Trade_LockTime
        {
            // Filled from the response's SaleTime before InitLockPriceTimer copies it into the
            // countdown.
            get { return m_Trade_LockTime; }
            set { m_Trade_LockTime = value; OnPropertyChanged("Trade_LockTime"); }
        }

        /// <summary>
        /// 锁价到时的提示
        /// </summary>
        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set { m_Trade_LockTimeTips = value; OnPropertyChanged("Trade_LockTimeTips"); }
        }

        /// <summary>
        /// 锁价剩余时间"00:ss"
        /// </summary>
        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            // Written from the timer thread on each tick as well as from the UI thread.
            set { m_Trade_LockTimeRemain = value; OnPropertyChanged("Trade_LockTimeRemain"); }
        }

        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set { m_Trade_ResultTipMsg = value; OnPropertyChanged("Trade_ResultTipMsg"); }
        }

        /// <summary>
        /// 验证码输入已确认（窗口关闭时置为false）
        /// </summary>
        public bool Trade_VerifyInputOK
        {
            // RealTimeTrade reads this after the verify dialog returns; the close handler clears
            // it and OnTradeVerify_OK sets it after closing.
            get { return m_Trade_VerifyInputOK; }
            set { m_Trade_VerifyInputOK = value; OnPropertyChanged("Trade_VerifyInputOK"); }
        }

        public Stream ValidationCodeImage
        {
            get { return m_ValidationCodeImage; }
            set { m_ValidationCodeImage = value; OnPropertyChanged("ValidationCodeImage"); }
        }

        public Visibility ValidationCodeImageVisiblity
        {
            get { return m_ValidationCodeImageVisiblity; }
            set { m_ValidationCodeImageVisiblity = value; OnPropertyChanged("ValidationCodeImageVisiblity"); }
        }

        #endregion

        #region 挂单

        /// <summary>
        /// 挂单类型："1"获利，"2"止损，"3"双向
        /// </summary>
        public List<ForeignTwoStayType> StayTrade_StayType
        {
            get { return m_StayTrade_StayType; }
            set { m_StayTrade_StayType = value; OnPropertyChanged("StayTrade_StayType"); }
        }

        /// <summary>
        /// 选中的挂单类型：有效期列表随之换成该类型的有效期
        /// </summary>
        public ForeignTwoStayType StayTrade_SelectedStayType
        {
            get { return m_StayTrade_SelectedStayType; }
            set
            {
                m_StayTrade_SelectedStayType = value;
                OnPropertyChanged("StayTrade_SelectedStayType");
                // Setting null keeps the previous validity list; otherwise the list is rebuilt
                // from the type's StayTime data and its first entry is selected, or none when the
                // list is empty.
                if (value != null)
                {
                    StayTrade_StayTime = InitStayTime(value.StayTime);
                    StayTrade_SelectedStayTime = StayTrade_StayTime.Count > 0 ? StayTrade_StayTime[0] : null;
                }
            }
        }

        public List<ForeignTwoStayTime> StayTrade_StayTime
        {
            get { return m_StayTrade_StayTime; }
            set { m_StayTrade_StayTime = value; OnPropertyChanged("StayTrade_StayTime"); }
        }

        public ForeignTwoStayTime StayTrade_SelectedStayTime
        {
            get { return m_StayTrade_SelectedStayTime; }
            // Its StayTimeID is sent as the entrust time; null sends an empty value.
            set { m_StayTrade_SelectedStayTime = value; OnPropertyChanged("StayTrade_SelectedStayTime"); }
        }

        /// <summary>
        /// 是否短信通知
        /// </summary>
        public bool StayTrade_SMSConfirm
        {
            get { return m_StayTrade_SMSConfirm; }
            set { m_StayTrade_SMSConfirm = value; OnPropertyChanged("StayTrade_SMSConfirm"); }
        }

        public string StayTrade_MobileNo
        {
            get { return m_StayTrade_MobileNo; }
            // Compared with the mask in ForeignTwoValues.ForeignTwoMobilePhone to decide which
            // number StayTrade sends.
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

        /// <summary>
        /// 上次挂单成功时输入的完整手机号（界面上显示为掩码）
        /// </summary>
        public string RealStayTrade_MobileNo
        {
            // StayTrade sends this instead of the field while the field still holds the mask.
            get { return m_RealStayTrade_MobileNo; }
            set { m_RealStayTrade_MobileNo = value; OnPropertyChanged("RealStayTrade_MobileNo"); }
        }

        public string StayTrade_SMSFee
        {
            get { return m_StayTrade_SMSFee; }
            set { m_StayTrade_SMSFee = value; OnPropertyChanged("StayTrade_SMSFee"); }
        }

        public string StayTrade_SMSFeeName
        {
            get { return m_StayTrade_SMSFeeName; }
            set { m_StayTrade_SMSFeeName = value; OnPropertyChanged("StayTrade_SMSFeeName"); }
        }

        public bool StayTrade_MobileNoFocus
        {
            get { return m_StayTrade_MobileNoFocus; }
            set { m_StayTrade_MobileNoFocus = value; OnPropertyChanged("StayTrade_MobileNoFocus"); }
        }

        public bool StayTrade_StayTransPriceHLFocus
        {
            get { return m_StayTrade_StayTransPriceHLFocus; }
            set { m_StayTrade_StayTransPriceHLFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLFocus"); }
        }

        public bool StayTrade_StayTransPriceZSFocus
        {
            get { return m_StayTrade_StayTransPriceZSFocus; }
            set { m_StayTrade_StayTransPriceZSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceZSFocus"); }
        }

        /// <summary>
        /// 挂单已提交、确认窗口打开时通知（图块的挂单弹窗据此关闭）
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            get { return m_StayTrade_IsConfirmClick; }
            // StayTrade sets it true just before showing the pending-order confirm dialog.
            set { m_StayTrade_IsConfirmClick = value; OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        #endregion

        #region 查询

        /// <summary>
        /// 最近一次持仓查询的结果（[0]DataTable，[1]列头，[2]列号）
        /// </summary>
        public List<object> Account_Pro
        {
            get { return m_Account_Pro; }
            // OnTradeResult_Done sets this to null after a successful real-time order.
            set { m_Account_Pro = value; OnPropertyChanged("Account_Pro"); }
        }

        /// <summary>
        /// 交易区的内容是否由持仓平仓带入（配对）
        /// </summary>
        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }

        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set { m_Account_Pro_NoDataTips = value; OnPropertyChanged("Account_Pro_NoDataTips"); }
        }

        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set { m_ResPro_MoreFlag = value; OnPropertyChanged("ResPro_MoreFlag"); }
        }

        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set { m_ResPro_MorePage = value; OnPropertyChanged("ResPro_MorePage"); }
        }

        public string ResPro_NoDataTips
        {
            get { return m_ResPro_NoDataTips; }
            set { m_ResPro_NoDataTips = value; OnPropertyChanged("ResPro_NoDataTips"); }
        }

        public string Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set { m_Pro_Repeal_Confirm = value; OnPropertyChanged("Pro_Repeal_Confirm"); }
        }

        public bool Pro_Repeal_IsSuccess
        {
            get { return m_Pro_Repeal_IsSuccess; }
            set { m_Pro_Repeal_IsSuccess = value; OnPropertyChanged("Pro_Repeal_IsSuccess"); }
        }

        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set { m_Pro_Repeal_ResultTipMsg = value; OnPropertyChanged("Pro_Repeal_ResultTipMsg"); }
        }

        /// <summary>
        /// 借记卡号
        /// </summary>
        public string Account_CardNum
        {
            // Account values read straight from ForeignTwoValues on each get and raise no change
            // notification.
            get { return ForeignTwoValues.ForeignTwoCardNum; }
        }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string Account_AcctNum
        {
            get { return ForeignTwoValues.ForeignTwoAcctNum; }
        }

        /// <summary>
        /// 保证金账户
        /// </summary>
        public string Account_MarginAcctNum
        {
            get { return ForeignTwoValues.ForeignTwoMarginAcctNum; }
        }

        /// <summary>
        /// 开户日期
        /// </summary>
        public string OpenDate
        {
            get { return ForeignTwoValues.ForeignTwoAcctOpenDate; }
        }

        #endregion
    }
}
