/*
 * Core of the Forex view model. At construction it loads trading setup, exposes quotes, trade form
 * and query state as change-notifying properties, and runs the order flows through ForexRequest.
 * An order goes through OnTrade, Trade, TradeResult in a modal CTSEjectWindow, and
 * OnTradeResult_Done; cancelling goes through ResPro_Repeal, RepealResult and OnRepealResult_Done.
 * Many setters cascade: picking currencies recomputes the product, limits and price, and
 * one-to-many rows recompute their limits and the frozen total. Three System.Timers timers
 * (quotes, price-lock countdown, code expiry) fire off the UI thread. DisposeViewModel stops them
 * and cancels the quote subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Forex.Models;

namespace CustomerTradingSystem.Forex.ViewModels.ViewModels
{
    /// <summary>
    /// 外汇直接交易视图模型：字段、属性、构造、命令及其响应
    /// </summary>
    public partial class ForexViewModel : ViewModelBase
    {
        #region 成员变量

        /// <summary>
        /// Set by the constructor from InitForexInfo's result. When false, none of the currency,
        /// quote, stay-type or one-to-many setup runs.
        /// </summary>
        public bool IsInitSuccess;/*是否初始化成功*/
        /// <summary>
        /// Reset to false just before InitForexInfo. If it is true afterwards, construction still
        /// counts as successful, but trade and quote setup is skipped.
        /// </summary>
        public bool IsShowBrowser;/*是否显示开户页面*/
        public string OpenBrowseUrl;

        /// <summary>
        /// Forex module service. ShowView on it produces the confirm and result views placed into
        /// the modal windows.
        /// </summary>
        public IModuleService m_ForexModuleService;
        private IModuleService m_TransShellModuleService;

        /// <summary>
        /// Modal trade window whose content moves from the confirmation view to the result view.
        /// CloseTradeWindow clears its content and DataContext before closing it.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// Modal cancel window created by ResPro_Repeal. RepealResult swaps its content to the
        /// result view, and CloseRepealWindow clears and closes it.
        /// </summary>
        private CTSEjectWindow m_RepealWindow;

        private System.Timers.Timer m_QuoteTimer;
        /// <summary>
        /// One-second countdown for the locked price. It is created once and restarted for each
        /// confirmation, so its Elapsed handler is attached only once.
        /// </summary>
        private System.Timers.Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// Seconds left on the lock. The timer thread decrements it and formats it into
        /// Trade_LockTimeRemain.
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain;
        /// <summary>
        /// Expiry timer for the code image. It has to exist before CreateNewValidationCode, which
        /// restarts it without a null check.
        /// </summary>
        private System.Timers.Timer m_RefreshValidateCodeTimer;

        /// <summary>
        /// Product list sent with the native quote subscription. DisposeViewModel passes the same
        /// list to Quote_Register to end it.
        /// </summary>
        private string m_RegProductList = string.Empty;
        /// <summary>
        /// True while a quote subscription is active. DisposeViewModel clears it, so ending the
        /// subscription is sent only once.
        /// </summary>
        private bool m_IsRegQuote;

        /// <summary>
        /// Id that keys the current code image and is sent with the code. If a fetch of a new id
        /// fails, the previous id is kept.
        /// </summary>
        private string m_RandomId = string.Empty;
        /// <summary>
        /// Taken from the command parameter in OnTradeVerify_OK, so the entered code can still be
        /// read after the verify window closes.
        /// </summary>
        private AxAxInputControl ctrVCode;
        private WindowsFormsHost ctrVCodeHost;

        /// <summary>
        /// 实时交易需网页验证（TradeFlag为"10"）时保存的交易参数，验证后重新提交
        /// </summary>
        private Dictionary<string, string> resubmitParam;

        /// <summary>
        /// Order picked for cancellation. RepealResult reuses its serial and entrust numbers for
        /// the commit after confirmation.
        /// </summary>
        private MyResPro m_RepealResPro;

        public bool isSmallModeResetProduct = true;
        /// <summary>
        /// 输入了金额的图块（币种对ID）
        /// </summary>
        public List<string> PicInputField = new List<string>();

        /// <summary>
        /// 挂单查询界面选中的挂单种类
        /// </summary>
        public string oderTypeSelected = string.Empty;
        /// <summary>
        /// 最近一次下单的挂单类型，挂单成功后转为查询种类写入oderTypeSelected
        /// </summary>
        public string oderTypeSelectedTemp = string.Empty;

        /// <summary>
        /// Each quote set has a list copy and a tile copy (ForPic), so the tile view can keep its
        /// own order. The Quotes and QuotesForPic getters choose one by PriceType.
        /// </summary>
        private ObservableCollection<Quote> m_BaseQuotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_CrossQuotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_AllQuotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_SelfDefineQuotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_BaseQuotesForPic = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_CrossQuotesForPic = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_AllQuotesForPic = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_SelfDefineQuotesForPic = new ObservableCollection<Quote>();

        /// <summary>
        /// Defaults used when nothing is saved: PriceMode "0" (list) and PriceType "0" (base
        /// pairs).
        /// </summary>
        private string m_PriceMode = "0";
        private string m_PriceType = "0";
        private string m_PicPricePosition = string.Empty;
        private string m_AllCurrPicPricePosition = string.Empty;
        private string m_SelfDefineCurrPairs = string.Empty;
        private string m_QuotaZoneHeight = string.Empty;
        /// <summary>
        /// true for realtime and false for pending. It also decides whether RefreshTradeLimit takes
        /// the ins or the com limits.
        /// </summary>
        private bool m_TradeType = true;
        private bool m_Trade_Orientation = true;
        private Quote m_Quote_SelectedProduct;
        private ForexCurrType m_SelectedPreferCurrtype;
        private ForexPreferential m_SelectedPreferLevel;
        private ForexCurrType m_Trade_SelectedBuyCurr;
        private ForexCurrType m_Trade_SelectedSellCurr;
        private ForexStayType m_StayTrade_SelectedStayType;
        private string m_DrawUrl = string.Empty;
        private ForexCurrType m_Trade_SelectedCurrTypeYDD;
        /// <summary>
        /// One entry per one-to-many row, six rows, at index row-1. Entries stay null until
        /// InitYDDCurrType sets them to the placeholder.
        /// </summary>
        private ForexCurrType[] m_Trade_SelectedCurrTypeYDDs = new ForexCurrType[6];
        /// <summary>
        /// Amounts of the six rows. They start empty rather than null, and
        /// StayTrade_CalculateTotalPriceYDD parses them with double.TryParse.
        /// </summary>
        private string[] m_Trade_TransAmtYDDs = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

        private RelayCommand m_TradeCommand;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;
        private RelayCommand m_DrawCommand;
        private RelayCommand m_TradeVerify_OKCommand;
        private RelayCommand m_TradeVerify_CancelCommand;
        private RelayCommand m_RefreshValidationCodeCommand;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;

        private Products m_CurrentProduct;
        private bool m_isSmallWindowMode;
        private bool m_TradeRegionTradeType = true;
        private bool m_IsQuickTrade;
        private string m_Account_AcctNo = string.Empty;
        private string m_Account_CardAcctNo = string.Empty;
        private string m_OpenDate = string.Empty;
        private string m_Account_Pro_NoDataTips = string.Empty;
        private List<object> m_Account_Pro;
        private bool m_Account_Pro_IsPC;
        private int m_Search_ChangeItem = 1;
        private List<ForexCurrType> m_PreferCurrtype;
        private List<ForexPreferential> m_AllCurrtypePreferLevels;
        private List<ForexPreferential> m_PreferLevels;
        private string m_SelectedPreferMsg = string.Empty;
        private List<ForexCurrType> m_TradeCurrType;
        private List<ForexCurrType> m_TradeCurrTypeYDD;
        private ForexTradeProduct m_Trade_SelectedProduct;
        private string m_Trade_TransAmt = string.Empty;
        private string m_QueryOrderType = string.Empty;
        /// <summary>
        /// Defaults to "1". GetProAmt matches holding rows by this flag, so changing it changes
        /// which balance is found.
        /// </summary>
        private string m_Trade_CashSign = "1";
        private bool m_Trade_TransAmtFocus;
        private bool m_CurrType_Orientation = true;
        /// <summary>
        /// Decimals of the sell currency, 2 until a pair supplies sswr. QueryTradeMaxPrice formats
        /// the amount with it.
        /// </summary>
        private int m_Trade_ProPre = 2;
        /// <summary>
        /// Price decimals, 4 until a product supplies prosswr. CheckStayPrice rejects prices with
        /// more decimals.
        /// </summary>
        private int m_Trade_SettleCurrPre = 4;
        private string m_Trade_MinAmt = string.Empty;
        private string m_Trade_Step = string.Empty;
        private string m_Trade_PreBuyPrice = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility;
        private Visibility m_Trade_IsTradeShow;
        private bool m_Trade_IsSuccess;
        private bool m_Trade_Reset;
        private bool m_Trade_ResetWithoutTradeStay;
        private bool m_Trade_ButtonFocus;
        private bool m_IsTrade_ButtonFocused;
        private string m_Trade_Confirm = string.Empty;
        private bool m_Trade_IsLockPrice;
        private int m_Trade_LockTime;
        private string m_Trade_LockTimeTips = string.Empty;
        private string m_Trade_LockTimeRemain = string.Empty;
        private bool m_Trade_VerifyInputOK;
        private string m_Trade_ResultTipMsg = string.Empty;
        private string m_RealTimeTrade_TradePrice = string.Empty;
        private Stream m_ValidationCodeImage;
        private Visibility m_ValidationCodeImageVisiblity;
        private List<ForexStayType> m_StayTrade_StayType;
        private List<ForexStayTime> m_StayTrade_StayTime;
        private ForexStayTime m_StayTrade_SelectedStayTime;
        private List<ForexStayTime> m_StayTrade_StayTime_Add;
        private ForexStayTime m_StayTrade_SelectedStayTime_Add;
        private bool m_StayTrade_SMSConfirm = true;
        private string m_StayTrade_MobileNo = string.Empty;
        private string m_RealStayTrade_MobileNo = string.Empty;
        private string m_StayTrade_SMSFee = string.Empty;
        private string m_StayTrade_SMSFeeName = string.Empty;
        private bool m_StayTrade_MobileNoFocus;
        private bool m_StayTrade_IsConfirmClick;
        private string m_StayTrade_TotalPriceYDD = string.Empty;
        private string m_Trade_StayTransPrice_HL = string.Empty;
        private string m_Trade_StayTransPrice_ZS = string.Empty;
        private string m_Trade_StayTransPrice_HL_Add = string.Empty;
        private string m_Trade_StayTransPrice_ZS_Add = string.Empty;
        private string m_Trade_StayTransPrice_XH1 = string.Empty;
        private string m_Trade_StayTransPrice_XH2 = string.Empty;
        private string m_Trade_StayTransPrice_CF1 = string.Empty;
        private string m_Trade_StayTransPrice_CF2 = string.Empty;
        private string m_Trade_StayTransPrice_YDD1 = string.Empty;
        private string m_Trade_StayTransPrice_YDD2 = string.Empty;
        private string m_Trade_StayTransPrice_YDD3 = string.Empty;
        private string m_Trade_StayTransPrice_YDD4 = string.Empty;
        private string m_Trade_StayTransPrice_YDD5 = string.Empty;
        private string m_Trade_StayTransPrice_YDD6 = string.Empty;
        private bool m_StayTrade_StayTransPriceHLFocus;
        private bool m_StayTrade_StayTransPriceZSFocus;
        private bool m_StayTrade_StayTransPriceHLAddFocus;
        private bool m_StayTrade_StayTransPriceZSAddFocus;
        private bool m_StayTrade_StayTransPriceXHFocus;
        private bool m_StayTrade_StayTransPriceXHSFocus;
        private bool m_StayTrade_StayTransPriceCFFocus;
        private bool m_StayTrade_StayTransPriceCFSFocus;
        private bool m_StayTrade_StayTransPriceYDDFocus1;
        private bool m_StayTrade_StayTransPriceYDDFocus2;
        private bool m_StayTrade_StayTransPriceYDDFocus3;
        private bool m_StayTrade_StayTransPriceYDDFocus4;
        private bool m_StayTrade_StayTransPriceYDDFocus5;
        private bool m_StayTrade_StayTransPriceYDDFocus6;
        private string m_Trade_MaxTradeAmtYDD = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD_Link;
        private bool m_Trade_TransAmtFocusYDD1;
        private int m_Trade_ProPreYDD1 = 2;
        private string m_Trade_MinAmtYDD1 = string.Empty;
        private string m_Trade_StepYDD1 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD1 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD1;
        private string m_Trade_PreBuyPriceYDD1 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD1;
        private bool m_Trade_TransAmtFocusYDD2;
        private int m_Trade_ProPreYDD2 = 2;
        private string m_Trade_MinAmtYDD2 = string.Empty;
        private string m_Trade_StepYDD2 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD2 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD2;
        private string m_Trade_PreBuyPriceYDD2 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD2;
        private bool m_Trade_TransAmtFocusYDD3;
        private int m_Trade_ProPreYDD3 = 2;
        private string m_Trade_MinAmtYDD3 = string.Empty;
        private string m_Trade_StepYDD3 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD3 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD3;
        private string m_Trade_PreBuyPriceYDD3 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD3;
        private bool m_Trade_TransAmtFocusYDD4;
        private int m_Trade_ProPreYDD4 = 2;
        private string m_Trade_MinAmtYDD4 = string.Empty;
        private string m_Trade_StepYDD4 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD4 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD4;
        private string m_Trade_PreBuyPriceYDD4 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD4;
        private bool m_Trade_TransAmtFocusYDD5;
        private int m_Trade_ProPreYDD5 = 2;
        private string m_Trade_MinAmtYDD5 = string.Empty;
        private string m_Trade_StepYDD5 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD5 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD5;
        private string m_Trade_PreBuyPriceYDD5 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD5;
        private bool m_Trade_TransAmtFocusYDD6;
        private int m_Trade_ProPreYDD6 = 2;
        private string m_Trade_MinAmtYDD6 = string.Empty;
        private string m_Trade_StepYDD6 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD6 = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD6;
        private string m_Trade_PreBuyPriceYDD6 = string.Empty;
        private Visibility m_Trade_PreBuyPriceVisibility_YDD6;
        private string m_Pro_Repeal_Confirm = string.Empty;
        private bool m_Pro_Repeal_IsSuccess;
        private string m_Pro_Repeal_ResultTipMsg = string.Empty;
        private Visibility m_ResPro_MoreFlag = Visibility.Collapsed;
        private string m_ResPro_MorePage = string.Empty;
        private string m_ResPro_NoDataTips = string.Empty;
        #endregion

        #region 构造

        /// <summary>
        /// 报价模式与图块顺序先取本次运行已有的设置，没有时取用户配置；随后初始化交易信息、报价和挂单类型
        /// </summary>
        public ForexViewModel()
        {
            // The key "Forex" indexes every per-run dictionary in GlobalValues, such as
            // RunPriceMode and RunPicPricePosition.
            string productKey = Products.Forex.ToString();
            CurrentProduct = Products.Forex;
            // A mode stored earlier in this run by the PriceMode setter wins over the saved user
            // setting, so opening the module again keeps the last mode.
            if (GlobalValues.RunPriceMode.ContainsKey(productKey))
            {
                PriceMode = GlobalValues.RunPriceMode[productKey];
            }
            else
            {
                string savedPriceMode = UserDataUtility.GetUserDataConfig(UserDataUtility.ForexPriceModeKey);
                // With no saved value the field default "0" is kept. The result is written back to
                // the user config and mirrored in SavedPriceMode, and assigning through the
                // property also records it in RunPriceMode.
                PriceMode = string.IsNullOrEmpty(savedPriceMode) ? m_PriceMode : savedPriceMode;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ForexPriceModeKey, PriceMode);
                if (GlobalValues.SavedPriceMode.ContainsKey(productKey))
                {
                    GlobalValues.SavedPriceMode[productKey] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(productKey, PriceMode);
                }
            }

            // 本次运行还没有图块顺序时只读入用户配置，不写GlobalValues，图块界面首次加载时保存
            if (GlobalValues.RunPicPricePosition.ContainsKey(productKey))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[productKey];
            }
            else
            {
                // A null config value becomes an empty string, so later Split('@') calls on the
                // field work on a string. Assigning the field directly skips the setter's merge.
                m_PicPricePosition = UserDataUtility.GetUserDataConfig(UserDataUtility.ForexPicPricePositionKey) ?? string.Empty;
            }
            // Both values are read into fields rather than properties. Their setters would write
            // them straight back to the config, and the self-defined setter would rebuild quotes
            // before AllQuotes is filled.
            m_AllCurrPicPricePosition = UserDataUtility.GetUserDataConfig(UserDataUtility.ForexAllCurrPicPricePositionKey) ?? string.Empty;
            m_SelfDefineCurrPairs = UserDataUtility.GetUserDataConfig(UserDataUtility.ForexSelfDefineCurrPairsKey) ?? string.Empty;

            // Both services are looked up by module name. The Forex service shows the window
            // views, and the shell service opens the "more" page.
            m_ForexModuleService = ModuleManager.ModuleDic[ModuleName.FOREX.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            IsShowBrowser = false;

            // The setup below reads ForexValues lists such as ForexCurrTypes, ForexComTypeIcoll
            // and ForexTradeProducts, so it runs only after InitForexInfo succeeds.
            if (InitForexInfo())
            {
                IsInitSuccess = true;
                if (!IsShowBrowser)
                {
                    // A copy of the shared list, so adding to or removing from TradeCurrType does
                    // not change ForexValues. The items themselves are shared.
                    TradeCurrType = new List<ForexCurrType>(ForexValues.ForexCurrTypes);
                    // InitYDDCurrType reads TradeCurrType set just above, and ResetTradeCurrPair
                    // runs last because its fallback reads BaseQuotes.
                    InitQuoteData();
                    InitStayType();
                    InitYDDCurrType();
                    ResetTradeCurrPair();
                }
            }
            else
            {
                IsInitSuccess = false;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// 报价模式："0"列表，"1"图块；同时记入本次运行的设置
        /// </summary>
        public string PriceMode
        {
            get { return m_PriceMode; }
            set
            {
                string productKey = Products.Forex.ToString();
                // The per-run dictionary is updated on every set, so a view model created later in
                // this run starts in the same mode. Only the constructor writes the user config.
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
        /// 报价品种："0"基本货币对，"1"交叉货币对，"2"全部，"3"自选，"4"编辑自选。
        /// 先通知Quotes/QuotesForPic，界面在收到PriceType时已显示新品种的报价
        /// </summary>
        public string PriceType
        {
            get { return m_PriceType; }
            set
            {
                // There is no equality check, so setting the same value still raises all three
                // notices and refreshes bound views.
                m_PriceType = value;
                OnPropertyChanged("Quotes");
                OnPropertyChanged("QuotesForPic");
                OnPropertyChanged("PriceType");
            }
        }

        /// <summary>
        /// 图块顺序"基本货币对顺序@交叉货币对顺序"，每部分为"ID|1###ID"（|1表示锁定）。
        /// 图块界面只写入当前报价品种的一部分（不含@），按PriceType并入对应部分
        /// </summary>
        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                string position = value ?? string.Empty;
                // A value without '@' is one section. For example, with stored "A|1###B@C###D",
                // PriceType "1" and value "E###F", the result is "A|1###B@E###F". For any other
                // PriceType the base section is replaced.
                if (position.IndexOf('@') < 0)
                {
                    string[] parts = m_PicPricePosition.Split('@');
                    // A stored value that does not split into exactly two parts on '@' is dropped,
                    // and both sections start empty before the new one is placed.
                    string basePart = parts.Length == 2 ? parts[0] : string.Empty;
                    string crossPart = parts.Length == 2 ? parts[1] : string.Empty;
                    if (PriceType == "1")
                    {
                        crossPart = position;
                    }
                    else
                    {
                        basePart = position;
                    }
                    position = basePart + "@" + crossPart;
                }
                string productKey = Products.Forex.ToString();
                // The merged value goes only to the per-run dictionary. Unlike
                // AllCurrPicPricePosition, it is not saved to the user config here.
                if (GlobalValues.RunPicPricePosition.ContainsKey(productKey))
                {
                    GlobalValues.RunPicPricePosition[productKey] = position;
                }
                else
                {
                    GlobalValues.RunPicPricePosition.Add(productKey, position);
                }
                m_PicPricePosition = position;
                OnPropertyChanged("PicPricePosition");
            }
        }

        /// <summary>
        /// 全部货币对的图块顺序"ID|1###ID"，保存到用户配置
        /// </summary>
        public string AllCurrPicPricePosition
        {
            get { return m_AllCurrPicPricePosition; }
            set
            {
                // Null is stored as empty. Every set writes the config immediately, with no check
                // for an unchanged value.
                m_AllCurrPicPricePosition = value ?? string.Empty;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ForexAllCurrPicPricePositionKey, m_AllCurrPicPricePosition);
                OnPropertyChanged("AllCurrPicPricePosition");
            }
        }

        /// <summary>
        /// 自选货币对"ID###ID"，保存到用户配置，并按新顺序重建自选报价
        /// </summary>
        public string SelfDefineCurrPairs
        {
            get { return m_SelfDefineCurrPairs; }
            set
            {
                m_SelfDefineCurrPairs = value ?? string.Empty;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ForexSelfDefineCurrPairsKey, m_SelfDefineCurrPairs);
                // The self-defined collections are cleared and refilled in place, so bound views
                // keep the same collection instances.
                SelfDefineQuotes.Clear();
                SelfDefineQuotesForPic.Clear();
                // Order follows the saved string, not AllQuotes. Ids with no matching quote are
                // skipped, and a repeated id adds the same quote twice. An empty string splits
                // into one empty id, which matches only a quote with an empty CurrPairId.
                foreach (string id in Regex.Split(m_SelfDefineCurrPairs, "###"))
                {
                    foreach (Quote q in AllQuotes)
                    {
                        if (q.CurrPairId == id)
                        {
                            // The same Quote object goes into both the list and the tile
                            // collection, so rate updates show in both views.
                            SelfDefineQuotes.Add(q);
                            SelfDefineQuotesForPic.Add(q);
                            break;
                        }
                    }
                }
                OnPropertyChanged("SelfDefineCurrPairs");
            }
        }

        /// <summary>
        /// 报价区与下方区域的高度比"上|下"，保存到用户配置
        /// </summary>
        public string QuotaZoneHeight
        {
            get { return m_QuotaZoneHeight; }
            set
            {
                // Unlike the setters above, null is passed on to the config as it is.
                m_QuotaZoneHeight = value;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.ForexQuotaZoneHeightKey, value);
                OnPropertyChanged("QuotaZoneHeight");
            }
        }

        public ObservableCollection<Quote> BaseQuotes { get { return m_BaseQuotes; } }
        public ObservableCollection<Quote> CrossQuotes { get { return m_CrossQuotes; } }
        public ObservableCollection<Quote> AllQuotes { get { return m_AllQuotes; } }
        public ObservableCollection<Quote> SelfDefineQuotes { get { return m_SelfDefineQuotes; } }
        public ObservableCollection<Quote> BaseQuotesForPic { get { return m_BaseQuotesForPic; } }
        public ObservableCollection<Quote> CrossQuotesForPic { get { return m_CrossQuotesForPic; } }
        public ObservableCollection<Quote> AllQuotesForPic { get { return m_AllQuotesForPic; } }
        public ObservableCollection<Quote> SelfDefineQuotesForPic { get { return m_SelfDefineQuotesForPic; } }

        /// <summary>
        /// 列表显示的报价：按PriceType取基本、交叉、全部或自选（编辑自选时列出全部）
        /// </summary>
        public ObservableCollection<Quote> Quotes
        {
            get
            {
                // For example, "4" (editing self-defined) lists AllQuotes so every pair can be
                // ticked. Any unknown value falls back to the base pairs.
                switch (PriceType)
                {
                    case "1": return CrossQuotes;
                    case "2":
                    case "4": return AllQuotes;
                    case "3": return SelfDefineQuotes;
                    default: return BaseQuotes;
                }
            }
        }

        /// <summary>
        /// 图块显示的报价：按PriceType取对应的图块顺序集合
        /// </summary>
        public ObservableCollection<Quote> QuotesForPic
        {
            get
            {
                switch (PriceType)
                {
                    case "1": return CrossQuotesForPic;
                    case "2":
                    case "4": return AllQuotesForPic;
                    case "3": return SelfDefineQuotesForPic;
                    default: return BaseQuotesForPic;
                }
            }
        }

        /// <summary>
        /// 交易类型：true实时交易，false挂单交易
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            set
            {
                m_TradeType = value;
                OnPropertyChanged("TradeType");
                // Changing between realtime and pending changes which limit set applies, so the
                // limits are recomputed at once for the current pair.
                RefreshTradeLimit();
            }
        }

        /// <summary>
        /// 交易方向：true买入（一对多时买入共同币种）
        /// </summary>
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set
            {
                m_Trade_Orientation = value;
                OnPropertyChanged("Trade_Orientation");
                // Direction decides whether one-to-many amounts are in the row currency or the
                // common currency, so the row limits and the frozen total are recomputed.
                RefreshYDDRows();
                StayTrade_CalculateTotalPriceYDD();
            }
        }

        /// <summary>
        /// 列表中双击选中的报价：带入交易区
        /// </summary>
        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            set
            {
                m_Quote_SelectedProduct = value;
                if (value != null)
                {
                    // SetTradeInfo is skipped for null, but focus is still requested and the
                    // notice is still raised.
                    SetTradeInfo(value);
                }
                Trade_TransAmtFocus = true;
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }

        /// <summary>
        /// 优惠档次的币种：选中后列出该币种的档次并选第一档
        /// </summary>
        public ForexCurrType SelectedPreferCurrtype
        {
            get { return m_SelectedPreferCurrtype; }
            set
            {
                m_SelectedPreferCurrtype = value;
                OnPropertyChanged("SelectedPreferCurrtype");
                // Levels are filtered from AllCurrtypePreferLevels by currType. A null currency
                // leaves PreferLevels empty and SelectedPreferLevel null, which sends every quote
                // back to base prices.
                List<ForexPreferential> levels = new List<ForexPreferential>();
                if (value != null && AllCurrtypePreferLevels != null)
                {
                    foreach (ForexPreferential level in AllCurrtypePreferLevels)
                    {
                        if (level.currType == value.currType)
                        {
                            levels.Add(level);
                        }
                    }
                }
                if (levels.Count == 0 && value != null)
                {
                    // 无档次的币种（如"请选择"）取基准价档（level不在1-7），报价刷新仍按所选档次更新买入/卖出价
                    levels.Add(new ForexPreferential { currType = value.currType, selectText = value.currCNName, msg = string.Empty });
                }
                PreferLevels = levels;
                // The level is assigned last because its setter rewrites every quote's rates.
                // Assigning it before PreferLevels would leave bindings briefly pointing at a
                // level not in the list.
                SelectedPreferLevel = levels.Count > 0 ? levels[0] : null;
            }
        }

        /// <summary>
        /// 所选优惠档次：各报价的买入/卖出价取该档的价格（未选档次时取基准价）
        /// </summary>
        public ForexPreferential SelectedPreferLevel
        {
            get { return m_SelectedPreferLevel; }
            set
            {
                m_SelectedPreferLevel = value;
                string level = value == null ? null : value.level;
                // Only AllQuotes is walked. The self-defined collections share these Quote
                // objects, as the SelfDefineCurrPairs setter shows.
                foreach (Quote q in AllQuotes)
                {
                    q.buyRate = q.GetBuyRate(level);
                    q.sellRate = q.GetSellRate(level);
                }
                SelectedPreferMsg = value == null ? string.Empty : value.msg;
                OnPropertyChanged("SelectedPreferLevel");
            }
        }

        /// <summary>
        /// 买入币种
        /// </summary>
        public ForexCurrType Trade_SelectedBuyCurr
        {
            get { return m_Trade_SelectedBuyCurr; }
            set
            {
                m_Trade_SelectedBuyCurr = value;
                // RefreshTradeProduct runs before the notice, so bindings see the new product,
                // limits and price together with the currency. With only one side set, it returns
                // early.
                RefreshTradeProduct();
                OnPropertyChanged("Trade_SelectedBuyCurr");
            }
        }

        /// <summary>
        /// 卖出币种
        /// </summary>
        public ForexCurrType Trade_SelectedSellCurr
        {
            get { return m_Trade_SelectedSellCurr; }
            set
            {
                m_Trade_SelectedSellCurr = value;
                // Callers such as ResetTradeCurrPair and QuickTradeInfo set sell before buy. The
                // first set can pair the new sell currency with the old buy currency, and the buy
                // set then recomputes with the final pair.
                RefreshTradeProduct();
                OnPropertyChanged("Trade_SelectedSellCurr");
            }
        }

        /// <summary>
        /// 挂单类型：选中后列出其有效期和追加挂单有效期
        /// </summary>
        public ForexStayType StayTrade_SelectedStayType
        {
            get { return m_StayTrade_SelectedStayType; }
            set
            {
                m_StayTrade_SelectedStayType = value;
                if (value != null)
                {
                    // InitStayTime never returns an empty list, because it adds a "-1" item when
                    // there are no times. Index 0 therefore always exists.
                    StayTrade_StayTime = InitStayTime(value.StayTime);
                    StayTrade_SelectedStayTime = StayTrade_StayTime[0];
                    StayTrade_StayTime_Add = InitStayTime(value.AddStayTime);
                    StayTrade_SelectedStayTime_Add = StayTrade_StayTime_Add[0];
                }
                OnPropertyChanged("StayTrade_SelectedStayType");
                // Only type "6" (one-to-many) with selling produces a total. Switching to any
                // other type clears it.
                StayTrade_CalculateTotalPriceYDD();
            }
        }

        /// <summary>
        /// 抽奖页面地址（实时交易成功且可抽奖时）
        /// </summary>
        public string DrawUrl
        {
            get { return m_DrawUrl; }
            set
            {
                // Trade_DrawVisibility is derived from this field, so both notices are raised
                // together.
                m_DrawUrl = value ?? string.Empty;
                OnPropertyChanged("DrawUrl");
                OnPropertyChanged("Trade_DrawVisibility");
            }
        }

        public Visibility Trade_DrawVisibility
        {
            get { return string.IsNullOrEmpty(m_DrawUrl) ? Visibility.Collapsed : Visibility.Visible; }
        }

        #region 一对多

        /// <summary>
        /// 一对多的共同币种
        /// </summary>
        public ForexCurrType Trade_SelectedCurrTypeYDD
        {
            get { return m_Trade_SelectedCurrTypeYDD; }
            set
            {
                m_Trade_SelectedCurrTypeYDD = value;
                OnPropertyChanged("Trade_SelectedCurrTypeYDD");
                // Every row's product depends on the common currency, so all six rows are
                // recomputed. The frozen total depends only on row amounts and is left as is.
                RefreshYDDRows();
            }
        }

        /// <summary>
        /// 一对多各行的币种，currType为"-1"表示该行未选
        /// </summary>
        public ForexCurrType Trade_SelectedCurrTypeYDD1 { get { return m_Trade_SelectedCurrTypeYDDs[0]; } set { SetYDDCurrType(1, value); } }
        public ForexCurrType Trade_SelectedCurrTypeYDD2 { get { return m_Trade_SelectedCurrTypeYDDs[1]; } set { SetYDDCurrType(2, value); } }
        public ForexCurrType Trade_SelectedCurrTypeYDD3 { get { return m_Trade_SelectedCurrTypeYDDs[2]; } set { SetYDDCurrType(3, value); } }
        public ForexCurrType Trade_SelectedCurrTypeYDD4 { get { return m_Trade_SelectedCurrTypeYDDs[3]; } set { SetYDDCurrType(4, value); } }
        public ForexCurrType Trade_SelectedCurrTypeYDD5 { get { return m_Trade_SelectedCurrTypeYDDs[4]; } set { SetYDDCurrType(5, value); } }
        public ForexCurrType Trade_SelectedCurrTypeYDD6 { get { return m_Trade_SelectedCurrTypeYDDs[5]; } set { SetYDDCurrType(6, value); } }

        /// <summary>
        /// 一对多各行的金额（买入时为本行币种，卖出时为共同币种）
        /// </summary>
        public string Trade_TransAmtYDD1 { get { return m_Trade_TransAmtYDDs[0]; } set { SetYDDTransAmt(1, value); } }
        public string Trade_TransAmtYDD2 { get { return m_Trade_TransAmtYDDs[1]; } set { SetYDDTransAmt(2, value); } }
        public string Trade_TransAmtYDD3 { get { return m_Trade_TransAmtYDDs[2]; } set { SetYDDTransAmt(3, value); } }
        public string Trade_TransAmtYDD4 { get { return m_Trade_TransAmtYDDs[3]; } set { SetYDDTransAmt(4, value); } }
        public string Trade_TransAmtYDD5 { get { return m_Trade_TransAmtYDDs[4]; } set { SetYDDTransAmt(5, value); } }
        public string Trade_TransAmtYDD6 { get { return m_Trade_TransAmtYDDs[5]; } set { SetYDDTransAmt(6, value); } }

        private void SetYDDCurrType(int row, ForexCurrType value)
        {
            // row is 1-based, from 1 to 6. For example, row 3 stores index 2 and raises
            // Trade_SelectedCurrTypeYDD3. A row outside 1 to 6 throws IndexOutOfRangeException.
            m_Trade_SelectedCurrTypeYDDs[row - 1] = value;
            OnPropertyChanged("Trade_SelectedCurrTypeYDD" + row);
            // A row's currency sets its limits and whether it counts in the total, so both are
            // recomputed.
            RefreshYDDRows();
            StayTrade_CalculateTotalPriceYDD();
        }

        private void SetYDDTransAmt(int row, string value)
        {
            // Amounts are kept as typed text, and only the total computation parses them. Row
            // limits depend on currencies, not amounts, so they are not recomputed.
            m_Trade_TransAmtYDDs[row - 1] = value;
            OnPropertyChanged("Trade_TransAmtYDD" + row);
            StayTrade_CalculateTotalPriceYDD();
        }

        #endregion

        #region 一般属性

        /// <summary>
        /// 当前产品
        /// </summary>
        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set { m_CurrentProduct = value; OnPropertyChanged("CurrentProduct"); }
        }

        /// <summary>
        /// 是否小窗模式
        /// </summary>
        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
            set { m_isSmallWindowMode = value; OnPropertyChanged("isSmallWindowMode"); }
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

        public string Account_AcctNo
        {
            get { return m_Account_AcctNo; }
            set { m_Account_AcctNo = value; OnPropertyChanged("Account_AcctNo"); }
        }

        public string Account_CardAcctNo
        {
            get { return m_Account_CardAcctNo; }
            set { m_Account_CardAcctNo = value; OnPropertyChanged("Account_CardAcctNo"); }
        }

        public string OpenDate
        {
            get { return m_OpenDate; }
            set { m_OpenDate = value; OnPropertyChanged("OpenDate"); }
        }

        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set { m_Account_Pro_NoDataTips = value; OnPropertyChanged("Account_Pro_NoDataTips"); }
        }

        /// <summary>
        /// 持仓数据：[DataTable, 列头, ForexPro_ProductIcollEx]
        /// </summary>
        public List<object> Account_Pro
        {
            // Null clears the holdings. OnTradeResult_Done sets null after a realtime trade, so
            // bound views fetch again.
            get { return m_Account_Pro; }
            set { m_Account_Pro = value; OnPropertyChanged("Account_Pro"); }
        }

        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }

        /// <summary>
        /// 查询区切换：1账户，2挂单
        /// </summary>
        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            // The notice is raised on every set, even for the same value, so a listening query
            // view can refresh the page already on screen.
            set { m_Search_ChangeItem = value; OnPropertyChanged("Search_ChangeItem"); }
        }

        /// <summary>
        /// 优惠档次的币种（首项为"请选择"）
        /// </summary>
        public List<ForexCurrType> PreferCurrtype
        {
            get { return m_PreferCurrtype; }
            set { m_PreferCurrtype = value; OnPropertyChanged("PreferCurrtype"); }
        }

        /// <summary>
        /// 所有币种的优惠档次
        /// </summary>
        public List<ForexPreferential> AllCurrtypePreferLevels
        {
            get { return m_AllCurrtypePreferLevels; }
            set { m_AllCurrtypePreferLevels = value; OnPropertyChanged("AllCurrtypePreferLevels"); }
        }

        /// <summary>
        /// 所选币种的优惠档次
        /// </summary>
        public List<ForexPreferential> PreferLevels
        {
            get { return m_PreferLevels; }
            set { m_PreferLevels = value; OnPropertyChanged("PreferLevels"); }
        }

        /// <summary>
        /// 所选优惠档次的说明
        /// </summary>
        public string SelectedPreferMsg
        {
            get { return m_SelectedPreferMsg; }
            set { m_SelectedPreferMsg = value; OnPropertyChanged("SelectedPreferMsg"); }
        }

        /// <summary>
        /// 交易币种
        /// </summary>
        public List<ForexCurrType> TradeCurrType
        {
            get { return m_TradeCurrType; }
            set { m_TradeCurrType = value; OnPropertyChanged("TradeCurrType"); }
        }

        /// <summary>
        /// 一对多各行的币种（首项为"请选择"）
        /// </summary>
        public List<ForexCurrType> TradeCurrTypeYDD
        {
            get { return m_TradeCurrTypeYDD; }
            set { m_TradeCurrTypeYDD = value; OnPropertyChanged("TradeCurrTypeYDD"); }
        }

        /// <summary>
        /// 所选币种对的交易产品
        /// </summary>
        public ForexTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            set { m_Trade_SelectedProduct = value; OnPropertyChanged("Trade_SelectedProduct"); }
        }

        /// <summary>
        /// 卖出金额
        /// </summary>
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            // Text as typed or as formatted by QueryTradeMaxPrice, and it is not validated here.
            set { m_Trade_TransAmt = value; OnPropertyChanged("Trade_TransAmt"); }
        }

        /// <summary>
        /// 挂单查询种类：0获利/止损/双向，4循环，6一对多，7触发
        /// </summary>
        public string QueryOrderType
        {
            get { return m_QueryOrderType; }
            set { m_QueryOrderType = value; OnPropertyChanged("QueryOrderType"); }
        }

        /// <summary>
        /// 钞汇标志：0钞，1汇，2假汇
        /// </summary>
        public string Trade_CashSign
        {
            get { return m_Trade_CashSign; }
            set { m_Trade_CashSign = value; OnPropertyChanged("Trade_CashSign"); }
        }

        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            // Works as a focus request. Code sets it to true and a listening view moves focus;
            // nothing here sets it back to false.
            set { m_Trade_TransAmtFocus = value; OnPropertyChanged("Trade_TransAmtFocus"); }
        }

        /// <summary>
        /// 是否买入币种对的第一个币种（循环挂单次笔价格方向）
        /// </summary>
        public bool CurrType_Orientation
        {
            get { return m_CurrType_Orientation; }
            set { m_CurrType_Orientation = value; OnPropertyChanged("CurrType_Orientation"); }
        }

        /// <summary>
        /// 卖出币种小数位数
        /// </summary>
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set { m_Trade_ProPre = value; OnPropertyChanged("Trade_ProPre"); }
        }

        /// <summary>
        /// 价格小数位数
        /// </summary>
        public int Trade_SettleCurrPre
        {
            get { return m_Trade_SettleCurrPre; }
            set { m_Trade_SettleCurrPre = value; OnPropertyChanged("Trade_SettleCurrPre"); }
        }

        /// <summary>
        /// 最低交易金额（卖出币种）
        /// </summary>
        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set { m_Trade_MinAmt = value; OnPropertyChanged("Trade_MinAmt"); }
        }

        /// <summary>
        /// 最小递增（卖出币种）
        /// </summary>
        public string Trade_Step
        {
            get { return m_Trade_Step; }
            set { m_Trade_Step = value; OnPropertyChanged("Trade_Step"); }
        }

        /// <summary>
        /// 试算可买入金额
        /// </summary>
        public string Trade_PreBuyPrice
        {
            get { return m_Trade_PreBuyPrice; }
            set { m_Trade_PreBuyPrice = value; OnPropertyChanged("Trade_PreBuyPrice"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set { m_Trade_MaxTradeAmtVisibility = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility"); }
        }

        /// <summary>
        /// 交易时间内显示交易区
        /// </summary>
        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set { m_Trade_IsTradeShow = value; OnPropertyChanged("Trade_IsTradeShow"); }
        }

        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            set { m_Trade_IsSuccess = value; OnPropertyChanged("Trade_IsSuccess"); }
        }

        /// <summary>
        /// 交易区复位（值为true时同时复位币种对）
        /// </summary>
        public bool Trade_Reset
        {
            get { return m_Trade_Reset; }
            // OnTradeResult_Done and ClearTradeInput assign false. Views react to the notice
            // rather than to the value.
            set { m_Trade_Reset = value; OnPropertyChanged("Trade_Reset"); }
        }

        /// <summary>
        /// 交易区复位，保留挂单类型
        /// </summary>
        public bool Trade_ResetWithoutTradeStay
        {
            get { return m_Trade_ResetWithoutTradeStay; }
            set { m_Trade_ResetWithoutTradeStay = value; OnPropertyChanged("Trade_ResetWithoutTradeStay"); }
        }

        public bool Trade_ButtonFocus
        {
            get { return m_Trade_ButtonFocus; }
            set { m_Trade_ButtonFocus = value; OnPropertyChanged("Trade_ButtonFocus"); }
        }

        /// <summary>
        /// 交易按钮是否得到焦点（由界面回写）
        /// </summary>
        public bool IsTrade_ButtonFocused
        {
            get { return m_IsTrade_ButtonFocused; }
            set { m_IsTrade_ButtonFocused = value; OnPropertyChanged("IsTrade_ButtonFocused"); }
        }

        /// <summary>
        /// 交易确认信息
        /// </summary>
        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        /// <summary>
        /// 是否锁价
        /// </summary>
        public bool Trade_IsLockPrice
        {
            get { return m_Trade_IsLockPrice; }
            // resubmitRealTrade sets this to true together with Trade_LockTime before the confirm
            // view is shown.
            set { m_Trade_IsLockPrice = value; OnPropertyChanged("Trade_IsLockPrice"); }
        }

        /// <summary>
        /// 锁价时长（秒）
        /// </summary>
        public int Trade_LockTime
        {
            get { return m_Trade_LockTime; }
            set { m_Trade_LockTime = value; OnPropertyChanged("Trade_LockTime"); }
        }

        /// <summary>
        /// 锁价超时提示
        /// </summary>
        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set { m_Trade_LockTimeTips = value; OnPropertyChanged("Trade_LockTimeTips"); }
        }

        /// <summary>
        /// 锁价剩余时间
        /// </summary>
        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            // Set from the timer thread in m_TradeConfirm_LockPriceTimer_Elapsed, so its notice is
            // raised off the UI thread.
            set { m_Trade_LockTimeRemain = value; OnPropertyChanged("Trade_LockTimeRemain"); }
        }

        /// <summary>
        /// 验证码是否已确认
        /// </summary>
        public bool Trade_VerifyInputOK
        {
            get { return m_Trade_VerifyInputOK; }
            // Set to true only after the verify window has closed, because closing it sets the
            // flag back to false.
            set { m_Trade_VerifyInputOK = value; OnPropertyChanged("Trade_VerifyInputOK"); }
        }

        /// <summary>
        /// 交易结果信息
        /// </summary>
        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set { m_Trade_ResultTipMsg = value; OnPropertyChanged("Trade_ResultTipMsg"); }
        }

        /// <summary>
        /// 当前币种对的成交参考价
        /// </summary>
        public string RealTimeTrade_TradePrice
        {
            get { return m_RealTimeTrade_TradePrice; }
            set { m_RealTimeTrade_TradePrice = value; OnPropertyChanged("RealTimeTrade_TradePrice"); }
        }

        /// <summary>
        /// 验证码图片
        /// </summary>
        public Stream ValidationCodeImage
        {
            get { return m_ValidationCodeImage; }
            // The stream is handed to bindings as it is, and each successful fetch replaces it
            // with a new stream.
            set { m_ValidationCodeImage = value; OnPropertyChanged("ValidationCodeImage"); }
        }

        public Visibility ValidationCodeImageVisiblity
        {
            get { return m_ValidationCodeImageVisiblity; }
            set { m_ValidationCodeImageVisiblity = value; OnPropertyChanged("ValidationCodeImageVisiblity"); }
        }

        /// <summary>
        /// 挂单类型
        /// </summary>
        public List<ForexStayType> StayTrade_StayType
        {
            get { return m_StayTrade_StayType; }
            set { m_StayTrade_StayType = value; OnPropertyChanged("StayTrade_StayType"); }
        }

        /// <summary>
        /// 挂单有效期
        /// </summary>
        public List<ForexStayTime> StayTrade_StayTime
        {
            get { return m_StayTrade_StayTime; }
            set { m_StayTrade_StayTime = value; OnPropertyChanged("StayTrade_StayTime"); }
        }

        public ForexStayTime StayTrade_SelectedStayTime
        {
            get { return m_StayTrade_SelectedStayTime; }
            set { m_StayTrade_SelectedStayTime = value; OnPropertyChanged("StayTrade_SelectedStayTime"); }
        }

        /// <summary>
        /// 追加挂单有效期
        /// </summary>
        public List<ForexStayTime> StayTrade_StayTime_Add
        {
            get { return m_StayTrade_StayTime_Add; }
            set { m_StayTrade_StayTime_Add = value; OnPropertyChanged("StayTrade_StayTime_Add"); }
        }

        public ForexStayTime StayTrade_SelectedStayTime_Add
        {
            get { return m_StayTrade_SelectedStayTime_Add; }
            set { m_StayTrade_SelectedStayTime_Add = value; OnPropertyChanged("StayTrade_SelectedStayTime_Add"); }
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
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

        /// <summary>
        /// 上次成功挂单使用的手机号
        /// </summary>
        public string RealStayTrade_MobileNo
        {
            get { return m_RealStayTrade_MobileNo; }
            // Assigned only in OnTradeResult_Done and only when the number is exactly 11 digits.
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

        /// <summary>
        /// 挂单已提交确认（图块的挂单窗口据此关闭）
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            get { return m_StayTrade_IsConfirmClick; }
            // Not changed by the code shown here. The tile order window closes when it sees the
            // notice.
            set { m_StayTrade_IsConfirmClick = value; OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        /// <summary>
        /// 一对多：冻结的共同币种金额
        /// </summary>
        public string StayTrade_TotalPriceYDD
        {
            get { return m_StayTrade_TotalPriceYDD; }
            // Empty when the total is zero or the order is not a one-to-many sell.
            set { m_StayTrade_TotalPriceYDD = value; OnPropertyChanged("StayTrade_TotalPriceYDD"); }
        }

        public string Trade_StayTransPrice_HL
        {
            get { return m_Trade_StayTransPrice_HL; }
            set { m_Trade_StayTransPrice_HL = value; OnPropertyChanged("Trade_StayTransPrice_HL"); }
        }

        public string Trade_StayTransPrice_ZS
        {
            get { return m_Trade_StayTransPrice_ZS; }
            set { m_Trade_StayTransPrice_ZS = value; OnPropertyChanged("Trade_StayTransPrice_ZS"); }
        }

        public string Trade_StayTransPrice_HL_Add
        {
            get { return m_Trade_StayTransPrice_HL_Add; }
            set { m_Trade_StayTransPrice_HL_Add = value; OnPropertyChanged("Trade_StayTransPrice_HL_Add"); }
        }

        public string Trade_StayTransPrice_ZS_Add
        {
            get { return m_Trade_StayTransPrice_ZS_Add; }
            set { m_Trade_StayTransPrice_ZS_Add = value; OnPropertyChanged("Trade_StayTransPrice_ZS_Add"); }
        }

        public string Trade_StayTransPrice_XH1
        {
            get { return m_Trade_StayTransPrice_XH1; }
            set { m_Trade_StayTransPrice_XH1 = value; OnPropertyChanged("Trade_StayTransPrice_XH1"); }
        }

        public string Trade_StayTransPrice_XH2
        {
            get { return m_Trade_StayTransPrice_XH2; }
            set { m_Trade_StayTransPrice_XH2 = value; OnPropertyChanged("Trade_StayTransPrice_XH2"); }
        }

        public string Trade_StayTransPrice_CF1
        {
            get { return m_Trade_StayTransPrice_CF1; }
            set { m_Trade_StayTransPrice_CF1 = value; OnPropertyChanged("Trade_StayTransPrice_CF1"); }
        }

        public string Trade_StayTransPrice_CF2
        {
            get { return m_Trade_StayTransPrice_CF2; }
            set { m_Trade_StayTransPrice_CF2 = value; OnPropertyChanged("Trade_StayTransPrice_CF2"); }
        }

        public string Trade_StayTransPrice_YDD1
        {
            get { return m_Trade_StayTransPrice_YDD1; }
            set { m_Trade_StayTransPrice_YDD1 = value; OnPropertyChanged("Trade_StayTransPrice_YDD1"); }
        }

        public string Trade_StayTransPrice_YDD2
        {
            get { return m_Trade_StayTransPrice_YDD2; }
            set { m_Trade_StayTransPrice_YDD2 = value; OnPropertyChanged("Trade_StayTransPrice_YDD2"); }
        }

        public string Trade_StayTransPrice_YDD3
        {
            get { return m_Trade_StayTransPrice_YDD3; }
            set { m_Trade_StayTransPrice_YDD3 = value; OnPropertyChanged("Trade_StayTransPrice_YDD3"); }
        }

        public string Trade_StayTransPrice_YDD4
        {
            get { return m_Trade_StayTransPrice_YDD4; }
            set { m_Trade_StayTransPrice_YDD4 = value; OnPropertyChanged("Trade_StayTransPrice_YDD4"); }
        }

        public string Trade_StayTransPrice_YDD5
        {
            get { return m_Trade_StayTransPrice_YDD5; }
            set { m_Trade_StayTransPrice_YDD5 = value; OnPropertyChanged("Trade_StayTransPrice_YDD5"); }
        }

        public string Trade_StayTransPrice_YDD6
        {
            get { return m_Trade_StayTransPrice_YDD6; }
            set { m_Trade_StayTransPrice_YDD6 = value; OnPropertyChanged("Trade_StayTransPrice_YDD6"); }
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

        public bool StayTrade_StayTransPriceHLAddFocus
        {
            get { return m_StayTrade_StayTransPriceHLAddFocus; }
            set { m_StayTrade_StayTransPriceHLAddFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLAddFocus"); }
        }

        public bool StayTrade_StayTransPriceZSAddFocus
        {
            get { return m_StayTrade_StayTransPriceZSAddFocus; }
            set { m_StayTrade_StayTransPriceZSAddFocus = value; OnPropertyChanged("StayTrade_StayTransPriceZSAddFocus"); }
        }

        public bool StayTrade_StayTransPriceXHFocus
        {
            get { return m_StayTrade_StayTransPriceXHFocus; }
            set { m_StayTrade_StayTransPriceXHFocus = value; OnPropertyChanged("StayTrade_StayTransPriceXHFocus"); }
        }

        public bool StayTrade_StayTransPriceXHSFocus
        {
            get { return m_StayTrade_StayTransPriceXHSFocus; }
            set { m_StayTrade_StayTransPriceXHSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceXHSFocus"); }
        }

        public bool StayTrade_StayTransPriceCFFocus
        {
            get { return m_StayTrade_StayTransPriceCFFocus; }
            set { m_StayTrade_StayTransPriceCFFocus = value; OnPropertyChanged("StayTrade_StayTransPriceCFFocus"); }
        }

        public bool StayTrade_StayTransPriceCFSFocus
        {
            get { return m_StayTrade_StayTransPriceCFSFocus; }
            set { m_StayTrade_StayTransPriceCFSFocus = value; OnPropertyChanged("StayTrade_StayTransPriceCFSFocus"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus1
        {
            get { return m_StayTrade_StayTransPriceYDDFocus1; }
            set { m_StayTrade_StayTransPriceYDDFocus1 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus1"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus2
        {
            get { return m_StayTrade_StayTransPriceYDDFocus2; }
            set { m_StayTrade_StayTransPriceYDDFocus2 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus2"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus3
        {
            get { return m_StayTrade_StayTransPriceYDDFocus3; }
            set { m_StayTrade_StayTransPriceYDDFocus3 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus3"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus4
        {
            get { return m_StayTrade_StayTransPriceYDDFocus4; }
            set { m_StayTrade_StayTransPriceYDDFocus4 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus4"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus5
        {
            get { return m_StayTrade_StayTransPriceYDDFocus5; }
            set { m_StayTrade_StayTransPriceYDDFocus5 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus5"); }
        }

        public bool StayTrade_StayTransPriceYDDFocus6
        {
            get { return m_StayTrade_StayTransPriceYDDFocus6; }
            set { m_StayTrade_StayTransPriceYDDFocus6 = value; OnPropertyChanged("StayTrade_StayTransPriceYDDFocus6"); }
        }

        /// <summary>
        /// 一对多：共同币种最多可卖
        /// </summary>
        public string Trade_MaxTradeAmtYDD
        {
            get { return m_Trade_MaxTradeAmtYDD; }
            set { m_Trade_MaxTradeAmtYDD = value; OnPropertyChanged("Trade_MaxTradeAmtYDD"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD; }
            set { m_Trade_MaxTradeAmtVisibility_YDD = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD_Link
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD_Link; }
            set { m_Trade_MaxTradeAmtVisibility_YDD_Link = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD_Link"); }
        }

        public bool Trade_TransAmtFocusYDD1
        {
            get { return m_Trade_TransAmtFocusYDD1; }
            set { m_Trade_TransAmtFocusYDD1 = value; OnPropertyChanged("Trade_TransAmtFocusYDD1"); }
        }

        public int Trade_ProPreYDD1
        {
            get { return m_Trade_ProPreYDD1; }
            set { m_Trade_ProPreYDD1 = value; OnPropertyChanged("Trade_ProPreYDD1"); }
        }

        public string Trade_MinAmtYDD1
        {
            get { return m_Trade_MinAmtYDD1; }
            set { m_Trade_MinAmtYDD1 = value; OnPropertyChanged("Trade_MinAmtYDD1"); }
        }

        public string Trade_StepYDD1
        {
            get { return m_Trade_StepYDD1; }
            set { m_Trade_StepYDD1 = value; OnPropertyChanged("Trade_StepYDD1"); }
        }

        public string Trade_MaxTradeAmtYDD1
        {
            get { return m_Trade_MaxTradeAmtYDD1; }
            set { m_Trade_MaxTradeAmtYDD1 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD1"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD1
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD1; }
            set { m_Trade_MaxTradeAmtVisibility_YDD1 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD1"); }
        }

        public string Trade_PreBuyPriceYDD1
        {
            get { return m_Trade_PreBuyPriceYDD1; }
            set { m_Trade_PreBuyPriceYDD1 = value; OnPropertyChanged("Trade_PreBuyPriceYDD1"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD1
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD1; }
            set { m_Trade_PreBuyPriceVisibility_YDD1 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD1"); }
        }

        public bool Trade_TransAmtFocusYDD2
        {
            get { return m_Trade_TransAmtFocusYDD2; }
            set { m_Trade_TransAmtFocusYDD2 = value; OnPropertyChanged("Trade_TransAmtFocusYDD2"); }
        }

        public int Trade_ProPreYDD2
        {
            get { return m_Trade_ProPreYDD2; }
            set { m_Trade_ProPreYDD2 = value; OnPropertyChanged("Trade_ProPreYDD2"); }
        }

        public string Trade_MinAmtYDD2
        {
            get { return m_Trade_MinAmtYDD2; }
            set { m_Trade_MinAmtYDD2 = value; OnPropertyChanged("Trade_MinAmtYDD2"); }
        }

        public string Trade_StepYDD2
        {
            get { return m_Trade_StepYDD2; }
            set { m_Trade_StepYDD2 = value; OnPropertyChanged("Trade_StepYDD2"); }
        }

        public string Trade_MaxTradeAmtYDD2
        {
            get { return m_Trade_MaxTradeAmtYDD2; }
            set { m_Trade_MaxTradeAmtYDD2 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD2"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD2
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD2; }
            set { m_Trade_MaxTradeAmtVisibility_YDD2 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD2"); }
        }

        public string Trade_PreBuyPriceYDD2
        {
            get { return m_Trade_PreBuyPriceYDD2; }
            set { m_Trade_PreBuyPriceYDD2 = value; OnPropertyChanged("Trade_PreBuyPriceYDD2"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD2
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD2; }
            set { m_Trade_PreBuyPriceVisibility_YDD2 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD2"); }
        }

        public bool Trade_TransAmtFocusYDD3
        {
            get { return m_Trade_TransAmtFocusYDD3; }
            set { m_Trade_TransAmtFocusYDD3 = value; OnPropertyChanged("Trade_TransAmtFocusYDD3"); }
        }

        public int Trade_ProPreYDD3
        {
            get { return m_Trade_ProPreYDD3; }
            set { m_Trade_ProPreYDD3 = value; OnPropertyChanged("Trade_ProPreYDD3"); }
        }

        public string Trade_MinAmtYDD3
        {
            get { return m_Trade_MinAmtYDD3; }
            set { m_Trade_MinAmtYDD3 = value; OnPropertyChanged("Trade_MinAmtYDD3"); }
        }

        public string Trade_StepYDD3
        {
            get { return m_Trade_StepYDD3; }
            set { m_Trade_StepYDD3 = value; OnPropertyChanged("Trade_StepYDD3"); }
        }

        public string Trade_MaxTradeAmtYDD3
        {
            get { return m_Trade_MaxTradeAmtYDD3; }
            set { m_Trade_MaxTradeAmtYDD3 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD3"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD3
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD3; }
            set { m_Trade_MaxTradeAmtVisibility_YDD3 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD3"); }
        }

        public string Trade_PreBuyPriceYDD3
        {
            get { return m_Trade_PreBuyPriceYDD3; }
            set { m_Trade_PreBuyPriceYDD3 = value; OnPropertyChanged("Trade_PreBuyPriceYDD3"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD3
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD3; }
            set { m_Trade_PreBuyPriceVisibility_YDD3 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD3"); }
        }

        public bool Trade_TransAmtFocusYDD4
        {
            get { return m_Trade_TransAmtFocusYDD4; }
            set { m_Trade_TransAmtFocusYDD4 = value; OnPropertyChanged("Trade_TransAmtFocusYDD4"); }
        }

        public int Trade_ProPreYDD4
        {
            get { return m_Trade_ProPreYDD4; }
            set { m_Trade_ProPreYDD4 = value; OnPropertyChanged("Trade_ProPreYDD4"); }
        }

        public string Trade_MinAmtYDD4
        {
            get { return m_Trade_MinAmtYDD4; }
            set { m_Trade_MinAmtYDD4 = value; OnPropertyChanged("Trade_MinAmtYDD4"); }
        }

        public string Trade_StepYDD4
        {
            get { return m_Trade_StepYDD4; }
            set { m_Trade_StepYDD4 = value; OnPropertyChanged("Trade_StepYDD4"); }
        }

        public string Trade_MaxTradeAmtYDD4
        {
            get { return m_Trade_MaxTradeAmtYDD4; }
            set { m_Trade_MaxTradeAmtYDD4 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD4"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD4
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD4; }
            set { m_Trade_MaxTradeAmtVisibility_YDD4 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD4"); }
        }

        public string Trade_PreBuyPriceYDD4
        {
            get { return m_Trade_PreBuyPriceYDD4; }
            set { m_Trade_PreBuyPriceYDD4 = value; OnPropertyChanged("Trade_PreBuyPriceYDD4"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD4
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD4; }
            set { m_Trade_PreBuyPriceVisibility_YDD4 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD4"); }
        }

        public bool Trade_TransAmtFocusYDD5
        {
            get { return m_Trade_TransAmtFocusYDD5; }
            set { m_Trade_TransAmtFocusYDD5 = value; OnPropertyChanged("Trade_TransAmtFocusYDD5"); }
        }

        public int Trade_ProPreYDD5
        {
            get { return m_Trade_ProPreYDD5; }
            set { m_Trade_ProPreYDD5 = value; OnPropertyChanged("Trade_ProPreYDD5"); }
        }

        public string Trade_MinAmtYDD5
        {
            get { return m_Trade_MinAmtYDD5; }
            set { m_Trade_MinAmtYDD5 = value; OnPropertyChanged("Trade_MinAmtYDD5"); }
        }

        public string Trade_StepYDD5
        {
            get { return m_Trade_StepYDD5; }
            set { m_Trade_StepYDD5 = value; OnPropertyChanged("Trade_StepYDD5"); }
        }

        public string Trade_MaxTradeAmtYDD5
        {
            get { return m_Trade_MaxTradeAmtYDD5; }
            set { m_Trade_MaxTradeAmtYDD5 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD5"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD5
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD5; }
            set { m_Trade_MaxTradeAmtVisibility_YDD5 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD5"); }
        }

        public string Trade_PreBuyPriceYDD5
        {
            get { return m_Trade_PreBuyPriceYDD5; }
            set { m_Trade_PreBuyPriceYDD5 = value; OnPropertyChanged("Trade_PreBuyPriceYDD5"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD5
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD5; }
            set { m_Trade_PreBuyPriceVisibility_YDD5 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD5"); }
        }

        public bool Trade_TransAmtFocusYDD6
        {
            get { return m_Trade_TransAmtFocusYDD6; }
            set { m_Trade_TransAmtFocusYDD6 = value; OnPropertyChanged("Trade_TransAmtFocusYDD6"); }
        }

        public int Trade_ProPreYDD6
        {
            get { return m_Trade_ProPreYDD6; }
            set { m_Trade_ProPreYDD6 = value; OnPropertyChanged("Trade_ProPreYDD6"); }
        }

        public string Trade_MinAmtYDD6
        {
            get { return m_Trade_MinAmtYDD6; }
            set { m_Trade_MinAmtYDD6 = value; OnPropertyChanged("Trade_MinAmtYDD6"); }
        }

        public string Trade_StepYDD6
        {
            get { return m_Trade_StepYDD6; }
            set { m_Trade_StepYDD6 = value; OnPropertyChanged("Trade_StepYDD6"); }
        }

        public string Trade_MaxTradeAmtYDD6
        {
            get { return m_Trade_MaxTradeAmtYDD6; }
            set { m_Trade_MaxTradeAmtYDD6 = value; OnPropertyChanged("Trade_MaxTradeAmtYDD6"); }
        }

        public Visibility Trade_MaxTradeAmtVisibility_YDD6
        {
            get { return m_Trade_MaxTradeAmtVisibility_YDD6; }
            set { m_Trade_MaxTradeAmtVisibility_YDD6 = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility_YDD6"); }
        }

        public string Trade_PreBuyPriceYDD6
        {
            get { return m_Trade_PreBuyPriceYDD6; }
            set { m_Trade_PreBuyPriceYDD6 = value; OnPropertyChanged("Trade_PreBuyPriceYDD6"); }
        }

        public Visibility Trade_PreBuyPriceVisibility_YDD6
        {
            get { return m_Trade_PreBuyPriceVisibility_YDD6; }
            set { m_Trade_PreBuyPriceVisibility_YDD6 = value; OnPropertyChanged("Trade_PreBuyPriceVisibility_YDD6"); }
        }

        /// <summary>
        /// 撤单确认信息
        /// </summary>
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

        /// <summary>
        /// 撤单结果信息
        /// </summary>
        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set { m_Pro_Repeal_ResultTipMsg = value; OnPropertyChanged("Pro_Repeal_ResultTipMsg"); }
        }

        /// <summary>
        /// 挂单查询"更多"
        /// </summary>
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
        #endregion

        #endregion

        #region 命令

        /// <summary>
        /// 下单
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings always receive
                // the same instance. The command parameter is ignored except for
                // TradeVerify_OKCommand.
                if (m_TradeCommand == null)
                {
                    m_TradeCommand = new RelayCommand((param) => { this.OnTrade(); });
                }
                return m_TradeCommand;
            }
        }

        /// <summary>
        /// 交易确认“确定”
        /// </summary>
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    m_TradeConfirm_OKCommand = new RelayCommand((param) => { this.OnTradeConfirm_OK(); });
                }
                return m_TradeConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 交易确认“取消”
        /// </summary>
        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    m_TradeConfirm_CancelCommand = new RelayCommand((param) => { this.OnTradeConfirm_Cancel(); });
                }
                return m_TradeConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 交易结果“确定”
        /// </summary>
        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (m_TradeResult_DoneCommand == null)
                {
                    m_TradeResult_DoneCommand = new RelayCommand((param) => { this.OnTradeResult_Done(); });
                }
                return m_TradeResult_DoneCommand;
            }
        }

        /// <summary>
        /// 交易结果“抽奖”
        /// </summary>
        public ICommand DrawCommand
        {
            get
            {
                if (m_DrawCommand == null)
                {
                    m_DrawCommand = new RelayCommand((param) => { this.OnDraw(); });
                }
                return m_DrawCommand;
            }
        }

        /// <summary>
        /// 验证码“确定”，参数为承载验证码控件的WindowsFormsHost
        /// </summary>
        public ICommand TradeVerify_OKCommand
        {
            get
            {
                if (m_TradeVerify_OKCommand == null)
                {
                    // The parameter is passed through, and OnTradeVerify_OK casts it to
                    // WindowsFormsHost.
                    m_TradeVerify_OKCommand = new RelayCommand((param) => { this.OnTradeVerify_OK(param); });
                }
                return m_TradeVerify_OKCommand;
            }
        }

        /// <summary>
        /// 验证码“取消”
        /// </summary>
        public ICommand TradeVerify_CancelCommand
        {
            get
            {
                if (m_TradeVerify_CancelCommand == null)
                {
                    m_TradeVerify_CancelCommand = new RelayCommand((param) => { this.OnTradeVerify_Cancel(); });
                }
                return m_TradeVerify_CancelCommand;
            }
        }

        /// <summary>
        /// 刷新验证码
        /// </summary>
        public ICommand RefreshValidationCodeCommand
        {
            get
            {
                if (m_RefreshValidationCodeCommand == null)
                {
                    m_RefreshValidationCodeCommand = new RelayCommand((param) => { this.OnRefreshValidationCode(); });
                }
                return m_RefreshValidationCodeCommand;
            }
        }

        /// <summary>
        /// 撤单确认“确定”
        /// </summary>
        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    // OK runs RepealResult directly, which commits the cancellation and switches
                    // the same window to the result view.
                    m_RepealConfirm_OKCommand = new RelayCommand((param) => { this.RepealResult(); });
                }
                return m_RepealConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 撤单确认“取消”
        /// </summary>
        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (m_RepealConfirm_CancelCommand == null)
                {
                    // Cancel only closes the window, and nothing is sent to the server.
                    m_RepealConfirm_CancelCommand = new RelayCommand((param) => { this.CloseRepealWindow(); });
                }
                return m_RepealConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 撤单结果“确定”
        /// </summary>
        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (m_RepealResult_DoneCommand == null)
                {
                    m_RepealResult_DoneCommand = new RelayCommand((param) => { this.OnRepealResult_Done(); });
                }
                return m_RepealResult_DoneCommand;
            }
        }

        #endregion

        #region 交易区

        /// <summary>
        /// 下单：币种对须已开通并在交易时间内（一对多挂单不限币种对）
        /// </summary>
        public void OnTrade()
        {
            // Stay type "6" marks one-to-many, which uses the row currencies instead of the
            // buy/sell pair, so a missing pair does not block it.
            bool isYDD = !TradeType && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6";
            if (!isYDD && (Trade_SelectedBuyCurr == null || Trade_SelectedSellCurr == null || Trade_SelectedProduct == null))
            {
                CTSMessageBox.Show(ForexTipMessages.Trade_Error3);
                return;
            }
            // A product that is present is still time-checked, one-to-many included. Outside
            // hours, CheckTradeTime also hides the trade area and no order is sent.
            if (Trade_SelectedProduct != null && !CheckTradeTime(Trade_SelectedProduct.tradeTime))
            {
                return;
            }
            Trade();
        }

        /// <summary>
        /// 交易确认“确定”：停止锁价倒计时，提交确认
        /// </summary>
        public void OnTradeConfirm_OK()
        {
            // Stopped before the commit request runs, so the countdown does not keep running
            // during it.
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            TradeResult();
        }

        /// <summary>
        /// 交易确认“取消”
        /// </summary>
        public void OnTradeConfirm_Cancel()
        {
            if (m_TradeWindow != null)
            {
                // Unlike CloseTradeWindow, this does not clear ContentPresenter or DataContext
                // itself.
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 交易结果“确定”：成功时刷新持仓、记下短信手机号、切换到挂单查询，并复位交易区
        /// </summary>
        public void OnTradeResult_Done()
        {
            if (Trade_IsSuccess)
            {
                if (TradeType)
                {
                    // After a realtime trade the holdings have changed, so the cached data is
                    // cleared for a fresh query.
                    Account_Pro = null;
                }
                else
                {
                    // Masking needs at least 11 characters. For example, 12345678901 becomes
                    // 123****8901 through Substring(0,3) and Substring(7,4).
                    if (StayTrade_SMSConfirm && StayTrade_MobileNo != null && StayTrade_MobileNo.Length >= 11)
                    {
                        // Only an exact 11-digit number is remembered as RealStayTrade_MobileNo.
                        // Any value of 11 or more characters is still masked into
                        // ForexValues.MobileNo.
                        if (new Regex(@"^(\d{11})$").IsMatch(StayTrade_MobileNo))
                        {
                            RealStayTrade_MobileNo = StayTrade_MobileNo;
                        }
                        ForexValues.MobileNo = StayTrade_MobileNo.Substring(0, 3) + "****" + StayTrade_MobileNo.Substring(7, 4);
                    }
                    // 挂单类型1/2/3在查询中同属"0"
                    if (!string.IsNullOrEmpty(oderTypeSelectedTemp))
                    {
                        oderTypeSelected = GetQueryOrderType(oderTypeSelectedTemp);
                    }
                    // The view switches to the order query only when ForexValues.MyResProActive is
                    // "1".
                    if (ForexValues.MyResProActive == "1")
                    {
                        Search_ChangeItem = 2;
                    }
                }
                // Trade_Reset is raised only after a success, so a failed order keeps the inputs
                // for correction. The window closes in both cases.
                Trade_Reset = false;
            }
            CloseTradeWindow();
        }

        /// <summary>
        /// 挂单类型对应的查询种类：获利(1)、止损(2)、双向(3)同查"0"，其他类型与其编号相同
        /// </summary>
        private static string GetQueryOrderType(string stayTypeId)
        {
            // For example, "2" gives "0" and "4" gives "4". Null or empty input comes back
            // unchanged, and the caller skips empty input.
            if (stayTypeId == "1" || stayTypeId == "2" || stayTypeId == "3")
            {
                return "0";
            }
            return stayTypeId;
        }

        /// <summary>
        /// 验证码“确定”：验证码须至少4位且有效，之后关闭窗口，Trade接着读取验证码
        /// </summary>
        public void OnTradeVerify_OK(object param)
        {
            // The parameter has to be the WindowsFormsHost that hosts the AxAxInputControl. Any
            // other object throws InvalidCastException, and null fails when Child is read.
            ctrVCodeHost = (WindowsFormsHost)param;
            ctrVCode = (AxAxInputControl)ctrVCodeHost.Child;
            // isValid returning 0 means invalid. With fewer than 4 characters, or an invalid code,
            // the window stays open and focus returns to the input.
            if (ctrVCode.getLength() < 4 || ctrVCode.isValid() == 0)
            {
                CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                ctrVCode.Focus();
                return;
            }
            // The expiry timer stops once the code is accepted, so it no longer hides the image.
            StopRefreshValidateCodeTimer();
            CloseTradeWindow();
            // 窗口关闭时会置为false，故在关闭之后置为true
            Trade_VerifyInputOK = true;
        }

        /// <summary>
        /// 交易确认结果：实时交易或挂单交易的确认提交，结果显示在交易窗口中
        /// </summary>
        private void TradeResult()
        {
            string tradeKind = TradeType ? "实时交易" : "挂单交易";
            string tradeFlag, errorCode, errorMsg, tipsMsg;
            // Both branches reduce their reply to the same four fields, so the logging and the
            // result text below are shared.
            if (TradeType)
            {
                ForexRealTradeResultResponse realResult = ForexRequest.ForexRealTradeResultRequest();
                // A null reply means no usable answer. The window closes without a result view,
                // and the trade's outcome is not shown.
                if (realResult == null)
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。forexRealTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    CloseTradeWindow();
                    return;
                }
                tradeFlag = realResult.TradeFlag;
                errorCode = realResult.ErrorCode;
                errorMsg = realResult.ErrorMsg;
                tipsMsg = realResult.TipsMsg;
                // The draw link appears only for a successful realtime trade whose reply has
                // IsDraw "1". Pending orders always clear it.
                DrawUrl = tradeFlag == "0" && realResult.IsDraw == "1" ? realResult.DrawPath : string.Empty;
            }
            else
            {
                ForexStayTradeResultResponse stayResult = ForexRequest.ForexStayTradeResultRequest();
                if (stayResult == null)
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。forexStayTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    CloseTradeWindow();
                    return;
                }
                tradeFlag = stayResult.TradeFlag;
                errorCode = stayResult.ErrorCode;
                errorMsg = stayResult.ErrorMsg;
                tipsMsg = stayResult.TipsMsg;
                DrawUrl = string.Empty;
            }
            // Only TradeFlag "0" counts as success, and every other value, null included, takes
            // the failure path.
            if (tradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-" + tradeKind + "。交易成功。");
                Trade_ResultTipMsg = tipsMsg;
                Trade_IsSuccess = true;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔外汇买卖交易。交易类型：" + CurrentProduct + "-" + tradeKind + "。交易失败。\n[交易成功标志：" + tradeFlag
                    + "][错误码:" + (errorCode ?? "") + "][错误信息：" + (errorMsg ?? "") + "]");
                // When ChangeErrMsg yields nothing, the raw code and message are shown on two
                // lines.
                string tipMsg = CommonHelper.ChangeErrMsg(errorCode, errorMsg);
                Trade_ResultTipMsg = !string.IsNullOrEmpty(tipMsg) ? tipMsg : "信息代码：" + errorCode + Environment.NewLine + "提示信息：" + errorMsg;
                Trade_IsSuccess = false;
            }
            // The result view replaces the confirm view in the same window and binds to this view
            // model through its DataContext.
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_TradeResult);
            }
        }

        /// <summary>
        /// 网页验证后重新提交实时交易（参数为上次提交时保存的resubmitParam）
        /// </summary>
        public void resubmitRealTrade()
        {
            // All seven keys have to be present. A missing or partial resubmitParam returns
            // without a message.
            if (resubmitParam == null || !resubmitParam.ContainsKey("buyCurr") || !resubmitParam.ContainsKey("sellCurr") || !resubmitParam.ContainsKey("cashSign")
                || !resubmitParam.ContainsKey("transAmt") || !resubmitParam.ContainsKey("verifyCode") || !resubmitParam.ContainsKey("randomId") || !resubmitParam.ContainsKey("tradePrice"))
            {
                return;
            }
            // true for reSubmit adds reSubmit=1. The stored verifyCode is parsed again by
            // ForexRealTradeRequest, so it has to still be the name=value string.
            ForexRealTradeResponse forexRealTradeResponse = ForexRequest.ForexRealTradeRequest(resubmitParam["buyCurr"], resubmitParam["sellCurr"], resubmitParam["cashSign"],
                resubmitParam["transAmt"], resubmitParam["verifyCode"], resubmitParam["randomId"], resubmitParam["tradePrice"], true);
            if (forexRealTradeResponse == null)
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。forexRealTradeResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            if (forexRealTradeResponse.TradeFlag != "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔外汇买卖交易，交易失败。[交易成功标志：" + forexRealTradeResponse.TradeFlag
                    + "][错误码:" + (forexRealTradeResponse.ErrorCode ?? "") + "][错误信息：" + (forexRealTradeResponse.ErrorMsg ?? "") + "]");
                return;
            }
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，重新提交了一笔外汇买卖交易，交易成功。");
            int lockTime;
            // SaleTime is the lock length in seconds. A non-integer value stops here before any
            // window opens.
            if (!int.TryParse(forexRealTradeResponse.SaleTime, out lockTime))
            {
                WriteRuntimeLog("调用方法[resubmitRealTrade]异常。forexRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + forexRealTradeResponse.SaleTime);
                CTSMessageBox.Show(ForexTipMessages.Trade_Error1);
                return;
            }
            // TradeType is forced to realtime so that TradeResult later sends the realtime commit.
            // This also recomputes the trade limits.
            TradeType = true;
            Trade_Confirm = forexRealTradeResponse.ConfirmData;
            Trade_IsLockPrice = true;
            Trade_LockTimeTips = forexRealTradeResponse.SaleTimeTips;
            Trade_LockTime = lockTime;
            m_TradeWindow = new CTSEjectWindow();
            m_TradeWindow.Title = "实时";
            m_TradeWindow.DataContext = this;
            m_TradeWindow.IsShowCloseButton = Visibility.Visible;
            // Closing from the title bar stops the countdown and detaches content and DataContext,
            // so the views no longer bind to this view model.
            m_TradeWindow.CloseEvent += () =>
            {
                if (m_TradeConfirm_LockPriceTimer != null)
                {
                    m_TradeConfirm_LockPriceTimer.Stop();
                }
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                }
            };
            m_TradeWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_TradeConfirm);
            // The countdown starts before ShowDialog, so it runs while the confirm dialog is open.
            InitLockPriceTimer();
            m_TradeWindow.ShowDialog();
        }

        /// <summary>
        /// 锁价倒计时，从Trade_LockTime开始每秒递减
        /// </summary>
        private void InitLockPriceTimer()
        {
            m_TradeConfirm_LockTimeRemain = Trade_LockTime;
            // Shown as 00:SS. For example, 30 gives "00:30" and 5 gives "00:05", while 100 or more
            // prints three digits.
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // The timer is created once. Creating it per confirmation would attach Elapsed again
            // each time and make several handlers fire per tick.
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                m_TradeConfirm_LockPriceTimer = new System.Timers.Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            m_TradeConfirm_LockPriceTimer.Start();
        }

        /// <summary>
        /// 锁价到时：提示并关闭交易确认窗口
        /// </summary>
        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread. The countdown is written there, and only the message
            // box and the close are passed to the UI thread through the Dispatcher.
            m_TradeConfirm_LockTimeRemain--;
            Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // For example, starting from 30, the 30th tick reaches 0, stops the timer and shows
            // Trade_LockTimeTips before closing.
            if (m_TradeConfirm_LockTimeRemain <= 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    CTSMessageBox.Show(Trade_LockTimeTips);
                    CloseTradeWindow();
                }));
            }
        }

        private void CloseTradeWindow()
        {
            if (m_TradeWindow != null)
            {
                // Content and DataContext are cleared before Close, so bound views drop their link
                // to this view model first. The field keeps the closed window.
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null;
                m_TradeWindow.Close();
            }
        }

        /// <summary>
        /// 按币种代码取交易币种
        /// </summary>
        public ForexCurrType GetTradeCurrTypeByCode(string currType)
        {
            if (ForexValues.ForexCurrTypes != null)
            {
                // Linear search that returns the first item with a matching currType, or null. The
                // result is the shared ForexValues instance, so two lookups of one code give the
                // same reference.
                foreach (ForexCurrType item in ForexValues.ForexCurrTypes)
                {
                    if (item.currType == currType)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按两个币种代码取交易产品（币种对"A|B"按任一方向匹配），没有时返回null
        /// </summary>
        public ForexTradeProduct GetTradeProductByCode(string currType1, string currType2)
        {
            if (ForexValues.ForexTradeProducts != null)
            {
                foreach (ForexTradeProduct product in ForexValues.ForexTradeProducts)
                {
                    string[] currs = (product.currs ?? string.Empty).Split('|');
                    // The match ignores order. For example, currs "A|B" matches both (A, B) and
                    // (B, A), and entries without exactly one '|' never match.
                    if (currs.Length == 2 && ((currs[0] == currType1 && currs[1] == currType2) || (currs[0] == currType2 && currs[1] == currType1)))
                    {
                        return product;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 当前价：买入币种为报价的买入币种时取卖出价，否则取买入价（按所选优惠档次）
        /// </summary>
        public string RealtimeTrade_GetTradePrice(ForexCurrType buyCurr, ForexCurrType sellCurr)
        {
            if (buyCurr == null || sellCurr == null)
            {
                return string.Empty;
            }
            // If no quote exists for the pair, the result is an empty price.
            Quote quote = GetForexQuoteByID(buyCurr, sellCurr);
            if (quote == null)
            {
                return string.Empty;
            }
            string level = SelectedPreferLevel == null ? null : SelectedPreferLevel.level;
            // For example, with a quote where BUYCURR is A and SELLCURR is B, buying A takes the
            // sell rate and buying B takes the buy rate.
            return quote.BUYCURR == buyCurr.currType ? quote.GetSellRate(level) : quote.GetBuyRate(level);
        }

        /// <summary>
        /// 币种对改变后：取交易产品、卖出币种小数位、交易限额和当前价
        /// </summary>
        private void RefreshTradeProduct()
        {
            if (Trade_SelectedBuyCurr == null || Trade_SelectedSellCurr == null)
            {
                return;
            }
            // May be null when no product covers the pair. RefreshTradeLimit then blanks the
            // limits.
            Trade_SelectedProduct = GetTradeProductByCode(Trade_SelectedBuyCurr.currType, Trade_SelectedSellCurr.currType);
            int proPre;
            // The sell currency's sswr gives the amount decimals. A missing or non-numeric value
            // falls back to 2.
            Trade_ProPre = int.TryParse(Trade_SelectedSellCurr.sswr, out proPre) ? proPre : 2;
            RefreshTradeLimit();
            // The price is looked up after the limits, using the current SelectedPreferLevel.
            RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedBuyCurr, Trade_SelectedSellCurr);
        }

        /// <summary>
        /// 最低金额与最小递增按卖出币种取：卖出币种对的第一个币种时取*_buy，否则取*_sell；实时交易取ins，挂单取com
        /// </summary>
        private void RefreshTradeLimit()
        {
            ForexTradeProduct product = Trade_SelectedProduct;
            if (product == null || Trade_SelectedSellCurr == null)
            {
                Trade_MinAmt = string.Empty;
                Trade_Step = string.Empty;
                return;
            }
            string[] currs = (product.currs ?? string.Empty).Split('|');
            // For example, with currs "A|B", selling A takes the *_buy values and sets
            // CurrType_Orientation to false, while selling B takes *_sell and sets it to true.
            bool sellIsFirst = currs.Length == 2 && currs[0] == Trade_SelectedSellCurr.currType;
            CurrType_Orientation = !sellIsFirst;
            if (TradeType)
            {
                Trade_MinAmt = sellIsFirst ? product.limit_ins_buy : product.limit_ins_sell;
                Trade_Step = sellIsFirst ? product.step_ins_buy : product.step_ins_sell;
            }
            else
            {
                Trade_MinAmt = sellIsFirst ? product.limit_com_buy : product.limit_com_sell;
                Trade_Step = sellIsFirst ? product.step_com_buy : product.step_com_sell;
            }
            int settlePre;
            // prosswr gives the price decimals used by the pending-price checks. Invalid text
            // falls back to 4.
            Trade_SettleCurrPre = int.TryParse(product.prosswr, out settlePre) ? settlePre : 4;
        }

        /// <summary>
        /// 交易区币种对复位：取默认买入/卖出币种，没有时取第一个基本货币对
        /// </summary>
        public void ResetTradeCurrPair()
        {
            ForexCurrType buyCurr = GetTradeCurrTypeByCode(ForexValues.DefaultBuy);
            ForexCurrType sellCurr = GetTradeCurrTypeByCode(ForexValues.DefaultSell);
            // The comparison is by reference: identical codes return the same ForexValues object,
            // so a default with one currency on both sides also falls back to the first base pair.
            if ((buyCurr == null || sellCurr == null || buyCurr == sellCurr) && BaseQuotes.Count > 0)
            {
                buyCurr = GetTradeCurrTypeByCode(BaseQuotes[0].BUYCURR);
                sellCurr = GetTradeCurrTypeByCode(BaseQuotes[0].SELLCURR);
            }
            // If either side is still missing, the current pair is left unchanged.
            if (buyCurr == null || sellCurr == null)
            {
                return;
            }
            // Sell is set before buy. Each set runs RefreshTradeProduct, and the second run sees
            // the final pair.
            Trade_SelectedSellCurr = sellCurr;
            Trade_SelectedBuyCurr = buyCurr;
        }

        /// <summary>
        /// 判断交易时间："开始-结束|开始-结束"，只在交易日当天按时间段判断；不在交易时间内时隐藏交易区
        /// </summary>
        public bool CheckTradeTime(string tradeTime)
        {
            // An empty trading-time string counts as closed.
            if (string.IsNullOrEmpty(tradeTime))
            {
                Trade_IsTradeShow = Visibility.Collapsed;
                return false;
            }
            // When the server date is not TradeDate, the ranges are not checked and the method
            // returns true.
            if (GlobalValues.ServerTime.Date.Equals(ForexValues.TradeDate.Date))
            {
                bool isAllow = false;
                foreach (string tradeTimeItem in tradeTime.Split('|'))
                {
                    string[] tradeTimeParts = tradeTimeItem.Split('-');
                    if (tradeTimeParts.Length == 2)
                    {
                        DateTime beginTime;
                        DateTime endTime;
                        // Each range is anchored to TradeDate, and both bounds are inclusive. For
                        // example, "09:00-12:00|13:00-17:00" at 12:30 matches neither range and
                        // returns false.
                        if (DateTime.TryParse(ForexValues.TradeDate.ToString("yyyy-MM-dd") + " " + tradeTimeParts[0], out beginTime)
                            && DateTime.TryParse(ForexValues.TradeDate.ToString("yyyy-MM-dd") + " " + tradeTimeParts[1], out endTime))
                        {
                            if (GlobalValues.ServerTime >= beginTime && GlobalValues.ServerTime <= endTime)
                            {
                                isAllow = true;
                                break;
                            }
                        }
                        else
                        {
                            // A range with bad times is logged and skipped. If no valid range
                            // matches, the result is false.
                            WriteRuntimeLog("判断产品交易时间异常，返回的开始或结束时间格式错误。时间段为：" + tradeTimeItem);
                        }
                    }
                    else
                    {
                        WriteRuntimeLog("判断产品交易时间异常，返回的参数个数错误。时间段为:" + tradeTimeItem);
                    }
                }
                if (!isAllow)
                {
                    Trade_IsTradeShow = Visibility.Collapsed;
                    return false;
                }
            }
            Trade_IsTradeShow = Visibility.Visible;
            return true;
        }

        /// <summary>
        /// 某币种当前钞汇标志下的可用余额（取自持仓查询）。
        /// 返回-1表示查询失败（Trade中按不限额处理），没有该币种时返回0。
        /// 不传币种时取卖出币种；第三个参数调用处均传0，未使用。
        /// </summary>
        public double GetProAmt(bool isShowMessage, ForexCurrType currType = null, int proType = 0)
        {
            if (currType == null)
            {
                currType = Trade_SelectedSellCurr;
            }
            if (currType == null)
            {
                return -1;
            }
            List<object> proData = GetProData(isShowMessage);
            if (proData == null || proData.Count < 3)
            {
                return -1;
            }
            // proData has the Account_Pro layout: index 0 holds the DataTable and index 2 holds
            // the column numbers.
            DataTable dt = proData[0] as DataTable;
            ForexPro_ProductIcollEx productIcollEx = proData[2] as ForexPro_ProductIcollEx;
            int currTypeIndex, cashSignIndex, amtIndex;
            if (dt == null || productIcollEx == null
                || !int.TryParse(productIcollEx.currType, out currTypeIndex)
                || !int.TryParse(productIcollEx.cashSign, out cashSignIndex)
                || !int.TryParse(productIcollEx.amt, out amtIndex))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。ForexPro_ProductIcollEx为空或列号非法。");
                return -1;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // ItemArray has the table's column count for every row, so this check fails on the
                // first row or never. An empty table skips it and returns 0.
                if (currTypeIndex >= dr.ItemArray.Length || cashSignIndex >= dr.ItemArray.Length || amtIndex >= dr.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。ForexPro_ProductIcollEx中的列号超出列索引。");
                    return -1;
                }
                // A row matches only with both the currency and the current Trade_CashSign. A
                // holding in the same currency under the other sign is ignored.
                if (dr[currTypeIndex].ToString() == currType.currType && dr[cashSignIndex].ToString() == Trade_CashSign)
                {
                    double amt;
                    // Thousands separators are removed first. For example, "1,234.50" parses as
                    // 1234.5.
                    if (double.TryParse(dr[amtIndex].ToString().Replace(",", string.Empty), out amt))
                    {
                        return amt;
                    }
                    WriteRuntimeLog("调用方法[GetProAmt]异常。余额非数字，值为：" + dr[amtIndex]);
                    return -1;
                }
            }
            // No matching row means no holding, so the result is 0, which differs from the -1
            // failure marker.
            return 0;
        }

        /// <summary>
        /// 最多可卖：按卖出币种的可用余额填入交易金额
        /// </summary>
        public void QueryTradeMaxPrice(bool isShowMessage)
        {
            double maxAmt = GetProAmt(isShowMessage, Trade_SelectedSellCurr, 0);
            // Exactly -1 marks failure. Any other negative value is clamped to 0 below.
            if (maxAmt == -1)
            {
                CTSMessageBox.Show(ForexTipMessages.GetMaxAmtError);
                return;
            }
            if (maxAmt < 0)
            {
                maxAmt = 0;
            }
            // The format follows Trade_ProPre. For example, 1234.5 with 2 decimals gives
            // "1234.50".
            Trade_TransAmt = string.Format("{0:F" + Trade_ProPre + "}", maxAmt);
            Trade_TransAmtFocus = true;
        }

        /// <summary>
        /// 一键交易：orientation为true时买入产品币种对的第一个币种
        /// </summary>
        public void QuickTradeInfo(string productId, bool orientation)
        {
            // IsQuickTrade is true only while the pair is being set, so code reacting to these
            // property changes sees it as true.
            IsQuickTrade = true;
            if (ForexValues.ForexTradeProducts != null)
            {
                foreach (ForexTradeProduct product in ForexValues.ForexTradeProducts)
                {
                    if (product.procode != productId)
                    {
                        continue;
                    }
                    // With orientation true, currs[0] is bought and currs[1] is sold, and false
                    // swaps them. Only the first product with productId is used, because break
                    // ends the search even when its currs is malformed.
                    string[] currs = (product.currs ?? string.Empty).Split('|');
                    if (currs.Length == 2)
                    {
                        ForexCurrType buyCurr = GetTradeCurrTypeByCode(orientation ? currs[0] : currs[1]);
                        ForexCurrType sellCurr = GetTradeCurrTypeByCode(orientation ? currs[1] : currs[0]);
                        if (buyCurr != null && sellCurr != null)
                        {
                            // Realtime is forced before the pair is set, so RefreshTradeLimit
                            // picks the ins limits.
                            TradeType = true;
                            Trade_SelectedSellCurr = sellCurr;
                            Trade_SelectedBuyCurr = buyCurr;
                            Trade_TransAmtFocus = true;
                        }
                    }
                    break;
                }
            }
            IsQuickTrade = false;
        }

        /// <summary>
        /// 交易输入是否全部为空
        /// </summary>
        public bool isTradeInputAllEmpty()
        {
            // Pending prices, tile amounts and one-to-many amounts count as input too. Any
            // non-empty one makes the result false.
            bool isEmpty = string.IsNullOrEmpty(Trade_TransAmt)
                && string.IsNullOrEmpty(Trade_StayTransPrice_HL) && string.IsNullOrEmpty(Trade_StayTransPrice_ZS)
                && string.IsNullOrEmpty(Trade_StayTransPrice_HL_Add) && string.IsNullOrEmpty(Trade_StayTransPrice_ZS_Add)
                && string.IsNullOrEmpty(Trade_StayTransPrice_XH1) && string.IsNullOrEmpty(Trade_StayTransPrice_XH2)
                && string.IsNullOrEmpty(Trade_StayTransPrice_CF1) && string.IsNullOrEmpty(Trade_StayTransPrice_CF2)
                && (PicInputField == null || PicInputField.Count == 0);
            foreach (string amt in m_Trade_TransAmtYDDs)
            {
                isEmpty = isEmpty && string.IsNullOrEmpty(amt);
            }
            return isEmpty;
        }

        /// <summary>
        /// 清空交易输入并复位交易区
        /// </summary>
        public void ClearTradeInput()
        {
            Trade_TransAmt = string.Empty;
            Trade_StayTransPrice_HL = string.Empty;
            Trade_StayTransPrice_ZS = string.Empty;
            Trade_StayTransPrice_HL_Add = string.Empty;
            Trade_StayTransPrice_ZS_Add = string.Empty;
            Trade_StayTransPrice_XH1 = string.Empty;
            Trade_StayTransPrice_XH2 = string.Empty;
            Trade_StayTransPrice_CF1 = string.Empty;
            Trade_StayTransPrice_CF2 = string.Empty;
            for (int row = 1; row <= 6; row++)
            {
                // Rows are cleared through SetYDDTransAmt, so each change raises its notice and
                // the total is recomputed.
                SetYDDTransAmt(row, string.Empty);
            }
            if (PicInputField != null)
            {
                PicInputField.Clear();
            }
            // Raised after clearing, so views reset their own state on the notice.
            Trade_Reset = false;
        }

        /// <summary>
        /// 编辑自选：列表显示勾选框
        /// </summary>
        public void ShowCheckBoxInGridRow()
        {
            // Only AllQuotes items are flagged, and that is the set PriceType "4" displays.
            foreach (Quote q in AllQuotes)
            {
                q.IsShowSelfDefineCb = true;
            }
        }

        public void HideCheckBoxInGridRow()
        {
            foreach (Quote q in AllQuotes)
            {
                q.IsShowSelfDefineCb = false;
            }
        }

        #endregion

        #region 挂单交易

        /// <summary>
        /// 挂单类型：取服务器的挂单类型列表，名称取ComAllType中的名称
        /// </summary>
        private void InitStayType()
        {
            List<ForexStayType> stayTypes = new List<ForexStayType>();
            if (ForexValues.ForexComTypeIcoll != null)
            {
                foreach (ComTypeIcoll com in ForexValues.ForexComTypeIcoll)
                {
                    // The display name comes from DicComAllType first, so InitComAllType has to
                    // have run for those names to apply. Otherwise the server's comName is shown.
                    stayTypes.Add(new ForexStayType
                    {
                        StayTypeID = com.comType,
                        StayTypeDisplay = ForexValues.DicComAllType.ContainsKey(com.comType) ? ForexValues.DicComAllType[com.comType] : com.comName,
                        StayTime = com.entrustTime,
                        AddStayTime = com.addEntrustTime
                    });
                }
            }
            // Without types, a "-1" placeholder keeps index 0 valid. Its setter then builds "-1"
            // stay-time lists from the null times.
            if (stayTypes.Count == 0)
            {
                stayTypes.Add(new ForexStayType { StayTypeID = "-1", StayTypeDisplay = "无符合条件的选项" });
            }
            StayTrade_StayType = stayTypes;
            StayTrade_SelectedStayType = stayTypes[0];
        }

        /// <summary>
        /// 挂单有效期："编号|编号"，按编号数值排序；没有时给出"-1"项
        /// </summary>
        private List<ForexStayTime> InitStayTime(string stayTime)
        {
            List<ForexStayTime> stayTimes = new List<ForexStayTime>();
            if (!string.IsNullOrEmpty(stayTime))
            {
                foreach (string str in stayTime.Split('|'))
                {
                    // Codes unknown to DicAllEntrustTime get an empty display name.
                    stayTimes.Add(new ForexStayTime(str, ForexValues.DicAllEntrustTime.ContainsKey(str) ? ForexValues.DicAllEntrustTime[str] : string.Empty));
                }
                try
                {
                    // Sorting uses ForexStayTime's comparison. List.Sort wraps a comparer
                    // exception in InvalidOperationException, which is logged, and the list is
                    // returned as it stands.
                    stayTimes.Sort();
                }
                catch (InvalidOperationException)
                {
                    WriteRuntimeLog("[InitStayTime]挂单有效期编号不是整数，未排序。值为：" + stayTime);
                }
            }
            else
            {
                stayTimes.Add(new ForexStayTime("-1", "无符合条件的选项"));
            }
            return stayTimes;
        }

        /// <summary>
        /// 初始化挂单类型："编号-名称|编号-名称"
        /// </summary>
        public void InitComAllType(string comAllType)
        {
            FillCodeNames(ForexValues.DicComAllType, comAllType, "InitComAllType");
        }

        /// <summary>
        /// 初始化挂单有效期："编号-名称|编号-名称"
        /// </summary>
        public void InitAllEntrustTime(string allEntrustTime)
        {
            FillCodeNames(ForexValues.DicAllEntrustTime, allEntrustTime, "InitAllEntrustTime");
        }

        /// <summary>
        /// 重复的编号取第一个，格式不对的项记日志后跳过
        /// </summary>
        private void FillCodeNames(Dictionary<string, string> dic, string codeNames, string method)
        {
            // The target dictionary is cleared first, so an empty input leaves it empty rather
            // than stale.
            dic.Clear();
            if (string.IsNullOrEmpty(codeNames))
            {
                return;
            }
            foreach (string str in codeNames.Split('|'))
            {
                // Split breaks on every '-'. An item such as "1-Day" is kept, while "2-A-B" has
                // three parts and is logged and skipped.
                string[] s = str.Split('-');
                if (s.Length == 2)
                {
                    if (!dic.ContainsKey(s[0]))
                    {
                        dic.Add(s[0], s[1]);
                    }
                }
                else
                {
                    WriteRuntimeLog("[" + method + "]服务器返回格式有误。值为：" + str);
                }
            }
        }

        /// <summary>
        /// 获利价格校验，不通过时提示、清空并返回-1
        /// </summary>
        public double CheckStayTransPrice_HL()
        {
            string msg;
            double price = CheckStayPrice(Trade_StayTransPrice_HL, ForexTipMessages.Trade_CheckError10, ForexTipMessages.Trade_CheckError11, ForexTipMessages.Trade_CheckError12, ForexTipMessages.Trade_CheckError13, out msg);
            // -1 can serve as the failure marker because a valid price is always positive. On
            // failure the field is cleared and focus is requested before the message appears.
            if (price == -1)
            {
                Trade_StayTransPrice_HL = string.Empty;
                StayTrade_StayTransPriceHLFocus = true;
                CTSMessageBox.Show(msg);
            }
            return price;
        }

        /// <summary>
        /// 止损价格校验
        /// </summary>
        public double CheckStayTransPrice_ZS()
        {
            string msg;
            // Same flow as the profit check, and both use the same decimal-places message.
            double price = CheckStayPrice(Trade_StayTransPrice_ZS, ForexTipMessages.Trade_CheckError14, ForexTipMessages.Trade_CheckError15, ForexTipMessages.Trade_CheckError16, ForexTipMessages.Trade_CheckError13, out msg);
            if (price == -1)
            {
                Trade_StayTransPrice_ZS = string.Empty;
                StayTrade_StayTransPriceZSFocus = true;
                CTSMessageBox.Show(msg);
            }
            return price;
        }

        /// <summary>
        /// 循环挂单首笔价格校验
        /// </summary>
        public double CheckStayTransPrice_XH1()
        {
            string msg;
            // Only the first cycle price is checked here, and failure clears and focuses the first
            // cycle field.
            double price = CheckStayPrice(Trade_StayTransPrice_XH1, ForexTipMessages.Trade_CheckError28, ForexTipMessages.Trade_CheckError30, ForexTipMessages.Trade_CheckError32, ForexTipMessages.Trade_CheckError34, out msg);
            if (price == -1)
            {
                Trade_StayTransPrice_XH1 = string.Empty;
                StayTrade_StayTransPriceXHFocus = true;
                CTSMessageBox.Show(msg);
            }
            return price;
        }

        /// <summary>
        /// 触发挂单的挂单价格校验
        /// </summary>
        public double CheckStayTransPrice_CF2()
        {
            string msg;
            // Failure clears the second trigger field and requests focus on it.
            double price = CheckStayPrice(Trade_StayTransPrice_CF2, ForexTipMessages.Trade_CheckError41, ForexTipMessages.Trade_CheckError43, ForexTipMessages.Trade_CheckError45, ForexTipMessages.Trade_CheckError47, out msg);
            if (price == -1)
            {
                Trade_StayTransPrice_CF2 = string.Empty;
                StayTrade_StayTransPriceCFSFocus = true;
                CTSMessageBox.Show(msg);
            }
            return price;
        }

        /// <summary>
        /// 价格须为正数且小数位不超过Trade_SettleCurrPre，否则返回-1并给出提示
        /// </summary>
        private double CheckStayPrice(string text, string emptyMsg, string nanMsg, string negativeMsg, string decimalMsg, out string errorMsg)
        {
            double price;
            errorMsg = null;
            if (string.IsNullOrEmpty(text))
            {
                // Checks run in order: empty, not a number, zero, negative, then too many
                // decimals. Zero reuses the empty message.
                errorMsg = emptyMsg;
            }
            else if (!double.TryParse(text, out price))
            {
                errorMsg = nanMsg;
            }
            else if (price == 0)
            {
                errorMsg = emptyMsg;
            }
            else if (price < 0)
            {
                errorMsg = negativeMsg;
            }
            else if (TradeHelper.CheckDecimal(price) > Trade_SettleCurrPre)
            {
                // For example, with Trade_SettleCurrPre 4, the price 1.23456 has 5 decimals and
                // gives decimalMsg followed by "4位！".
                errorMsg = decimalMsg + Trade_SettleCurrPre + "位！";
            }
            else
            {
                return price;
            }
            return -1;
        }

        /// <summary>
        /// 一对多各行币种列表（首项"请选择"），各行初始为未选，共同币种取第一个交易币种
        /// </summary>
        private void InitYDDCurrType()
        {
            // The placeholder's currType "-1" marks an unselected row, and its sswr "2" gives such
            // a row two amount decimals.
            ForexCurrType empty = new ForexCurrType();
            empty.currCNName = "请选择";
            empty.currType = "-1";
            empty.sswr = "2";
            // A copy of TradeCurrType with the placeholder first, so the trade currency list
            // itself stays without it.
            List<ForexCurrType> currTypes = new List<ForexCurrType>(TradeCurrType);
            currTypes.Insert(0, empty);
            TradeCurrTypeYDD = currTypes;
            for (int row = 1; row <= 6; row++)
            {
                // All six rows share one placeholder instance, and each call recomputes every row
                // and the total.
                SetYDDCurrType(row, empty);
            }
            // An empty TradeCurrType leaves the common currency null, which RefreshYDDRows treats
            // like an unselected row.
            Trade_SelectedCurrTypeYDD = TradeCurrType.Count > 0 ? TradeCurrType[0] : null;
        }

        /// <summary>
        /// 一对多各行的最低金额、最小递增和金额小数位：买入时金额为本行币种，卖出时为共同币种
        /// </summary>
        private void RefreshYDDRows()
        {
            for (int row = 1; row <= 6; row++)
            {
                string minAmt = string.Empty;
                string step = string.Empty;
                // The defaults are empty limits and 2 decimals. They apply to an unselected row or
                // a missing common currency.
                int proPre = 2;
                ForexCurrType rowCurr = m_Trade_SelectedCurrTypeYDDs[row - 1];
                ForexCurrType commonCurr = Trade_SelectedCurrTypeYDD;
                if (rowCurr != null && rowCurr.currType != "-1" && commonCurr != null)
                {
                    // The amount is in the row currency when buying and in the common currency
                    // when selling. For example, with common currency A selling into row B, the
                    // amount is in A.
                    ForexCurrType amtCurr = Trade_Orientation ? rowCurr : commonCurr;
                    int pre;
                    if (int.TryParse(amtCurr.sswr, out pre))
                    {
                        proPre = pre;
                    }
                    ForexTradeProduct product = GetTradeProductByCode(commonCurr.currType, rowCurr.currType);
                    if (product != null)
                    {
                        string[] currs = (product.currs ?? string.Empty).Split('|');
                        // This follows the same rule as RefreshTradeLimit but always takes com
                        // limits, since one-to-many is a pending type. An amount currency equal to
                        // currs[0] takes *_com_buy.
                        bool amtIsFirst = currs.Length == 2 && currs[0] == amtCurr.currType;
                        minAmt = amtIsFirst ? product.limit_com_buy : product.limit_com_sell;
                        step = amtIsFirst ? product.step_com_buy : product.step_com_sell;
                    }
                }
                switch (row)
                {
                    case 1: Trade_MinAmtYDD1 = minAmt; Trade_StepYDD1 = step; Trade_ProPreYDD1 = proPre; break;
                    case 2: Trade_MinAmtYDD2 = minAmt; Trade_StepYDD2 = step; Trade_ProPreYDD2 = proPre; break;
                    case 3: Trade_MinAmtYDD3 = minAmt; Trade_StepYDD3 = step; Trade_ProPreYDD3 = proPre; break;
                    case 4: Trade_MinAmtYDD4 = minAmt; Trade_StepYDD4 = step; Trade_ProPreYDD4 = proPre; break;
                    case 5: Trade_MinAmtYDD5 = minAmt; Trade_StepYDD5 = step; Trade_ProPreYDD5 = proPre; break;
                    default: Trade_MinAmtYDD6 = minAmt; Trade_StepYDD6 = step; Trade_ProPreYDD6 = proPre; break;
                }
            }
        }

        /// <summary>
        /// 一对多卖出共同币种时，各行只会成交一笔，冻结金额取各行金额的最大值；买入时各行币种不同，不计总额
        /// </summary>
        private void StayTrade_CalculateTotalPriceYDD()
        {
            double total = 0;
            if (!TradeType && !Trade_Orientation && StayTrade_SelectedStayType != null && StayTrade_SelectedStayType.StayTypeID == "6")
            {
                // For example, rows with 500 and 800 and an unselected row with 900 give a total
                // of 800, because the unselected row is skipped.
                for (int i = 0; i < 6; i++)
                {
                    double amt;
                    ForexCurrType rowCurr = m_Trade_SelectedCurrTypeYDDs[i];
                    if (rowCurr != null && rowCurr.currType != "-1" && double.TryParse(m_Trade_TransAmtYDDs[i], out amt) && amt > total)
                    {
                        total = amt;
                    }
                }
            }
            // A positive total becomes its default text, such as "800". With no valid amount the
            // field is empty.
            StayTrade_TotalPriceYDD = total > 0 ? total.ToString() : string.Empty;
        }

        #endregion

        #region 挂单查询

        /// <summary>
        /// 挂单查询：[DataTable, 列头, ForexResPro_ProductIcollEx]，失败时为空列表
        /// </summary>
        public List<object> GetResProData(string orderType)
        {
            List<object> result = new List<object>();
            // The "more" link is hidden first, so a failed query does not leave an old link
            // visible.
            ResPro_MoreFlag = Visibility.Collapsed;
            ForexResProResponse forexResProResponse = ForexRequest.ForexResProRequest(orderType);
            if (forexResProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。forexResProResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return result;
            }
            // "8" is accepted as success with no rows, and its NoDataTips is shown. Any other flag
            // that is not "0" returns an empty list without a message.
            if (forexResProResponse.TradeFlag != "0" && forexResProResponse.TradeFlag != "8")
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。forexResProResponse返回TradeFlag不为0。TradeFlag=" + forexResProResponse.TradeFlag);
                return result;
            }
            if (forexResProResponse.TradeFlag == "8")
            {
                ResPro_NoDataTips = forexResProResponse.NoDataTips;
            }
            ResPro_MorePage = forexResProResponse.MorePage;
            if (forexResProResponse.MoreFlag == "1")
            {
                ResPro_MoreFlag = Visibility.Visible;
            }
            DataTable dataTable = new DataTable();
            List<CustomDataHeader> headerList = new List<CustomDataHeader>();
            if (forexResProResponse.ProductIcoll != null)
            {
                int index = 0;
                // 第一条是表头"列号|是否显示|列名#…"，其余是"#"分隔的数据行
                foreach (ForexResPro_ProductIcoll item in forexResProResponse.ProductIcoll)
                {
                    if (index == 0)
                    {
                        if (!string.IsNullOrEmpty(item.Data))
                        {
                            foreach (string column in item.Data.Split('#'))
                            {
                                string[] columnArray = column.Split('|');
                                // Column names come from the header, so a duplicate name makes
                                // Columns.Add throw. For example, "0|1|Name" adds column Name with
                                // IsShow true.
                                dataTable.Columns.Add(new DataColumn(columnArray[2], typeof(string)));
                                headerList.Add(new CustomDataHeader(Convert.ToInt32(columnArray[0]), Convert.ToBoolean(Convert.ToInt32(columnArray[1])), columnArray[2]));
                            }
                        }
                    }
                    else
                    {
                        // Values are placed by position. A row with more '#' fields than header
                        // columns makes dataRow[j] throw, and a shorter row leaves the trailing
                        // columns null.
                        string[] rowArray = item.Data.Split('#');
                        DataRow dataRow = dataTable.NewRow();
                        for (int j = 0; j < rowArray.Length; j++)
                        {
                            dataRow[j] = rowArray[j];
                        }
                        dataTable.Rows.Add(dataRow);
                    }
                    index++;
                }
            }
            // The result order is fixed: table, headers, then the column-number object. Callers
            // read it by index.
            result.Add(dataTable);
            result.Add(headerList);
            result.Add(forexResProResponse.ProductIcollEx);
            return result;
        }

        /// <summary>
        /// 撤销挂单：取撤单确认信息后弹出确认窗口
        /// </summary>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Kept for RepealResult, which the confirm window's OK command runs.
            m_RepealResPro = myResPro;
            // Logged before the request, so the log records the attempt even if it fails.
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔外汇挂单。[挂单序号:" + myResPro.serialNum + "][委托号:" + myResPro.strustNo + "]");
            ForexRepealResponse forexRepealResponse = ForexRequest.ForexRepealRequest(myResPro.serialNum, myResPro.strustNo);
            if (forexRepealResponse == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。forexRepealResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return;
            }
            // A refusal is only logged. No window opens, and no message is shown here.
            if (forexRepealResponse.TradeFlag != "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销外汇挂单失败。[挂单序号:" + myResPro.serialNum + "][交易成功标志：" + forexRepealResponse.TradeFlag
                    + "][错误码:" + (forexRepealResponse.ErrorCode ?? "") + "][错误信息：" + (forexRepealResponse.ErrorMsg ?? "") + "]");
                return;
            }
            Pro_Repeal_Confirm = forexRepealResponse.ConfirmData;
            m_RepealWindow = new CTSEjectWindow();
            m_RepealWindow.Title = "撤销挂单";
            m_RepealWindow.DataContext = this;
            m_RepealWindow.IsShowCloseButton = Visibility.Visible;
            m_RepealWindow.CloseEvent += () =>
            {
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                }
            };
            // The confirm view binds Pro_Repeal_Confirm through this view model as its
            // DataContext.
            m_RepealWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_RepealConfirm);
            m_RepealWindow.ShowDialog();
        }

        /// <summary>
        /// 撤单确认后提交，结果显示在撤单窗口中
        /// </summary>
        private void RepealResult()
        {
            // There is nothing to commit unless ResPro_Repeal ran first.
            if (m_RepealResPro == null)
            {
                return;
            }
            ForexRepealResultResponse forexRepealResultResponse = ForexRequest.ForexRepealResultRequest(m_RepealResPro.serialNum, m_RepealResPro.strustNo);
            if (forexRepealResultResponse == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。forexRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                CloseRepealWindow();
                return;
            }
            if (forexRepealResultResponse.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔外汇挂单。[挂单序号:" + m_RepealResPro.serialNum + "]，交易成功。");
                Pro_Repeal_IsSuccess = true;
                Pro_Repeal_ResultTipMsg = forexRepealResultResponse.TipsMsg;
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔外汇挂单。[挂单序号:" + m_RepealResPro.serialNum + "]，交易失败。\n[交易成功标志：" + forexRepealResultResponse.TradeFlag
                    + "][错误码:" + (forexRepealResultResponse.ErrorCode ?? "") + "][错误信息：" + (forexRepealResultResponse.ErrorMsg ?? "") + "]");
                Pro_Repeal_IsSuccess = false;
                // The failure text is built straight from ErrorCode and ErrorMsg, without the
                // ChangeErrMsg mapping that TradeResult uses.
                Pro_Repeal_ResultTipMsg = "信息代码：" + forexRepealResultResponse.ErrorCode + Environment.NewLine + "提示信息：" + forexRepealResultResponse.ErrorMsg;
            }
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = m_ForexModuleService.ShowView(ViewNames.Forex_RepealResult);
            }
        }

        /// <summary>
        /// 撤单结果“确定”：成功时刷新挂单查询
        /// </summary>
        public void OnRepealResult_Done()
        {
            // Setting 2 raises the Search_ChangeItem notice, and listening query views refresh or
            // switch to the order list.
            if (Pro_Repeal_IsSuccess && ForexValues.MyRepealActive == "1")
            {
                Search_ChangeItem = 2;
            }
            CloseRepealWindow();
        }

        private void CloseRepealWindow()
        {
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// 挂单查询“更多”
        /// </summary>
        public void OnResPro_More()
        {
            // Opens MorePage from the last order query through the shell module service.
            m_TransShellModuleService.OpenPoductMenuPage(ResPro_MorePage, true);
        }

        #endregion

        #region 验证码

        public void GetRandomId(bool isShowTipMsg)
        {
            string randomId = CommonRequest.GetRandomId();
            // On failure m_RandomId keeps its previous value, and the next image request uses that
            // value.
            if (string.IsNullOrEmpty(randomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            m_RandomId = randomId;
        }

        /// <summary>
        /// 取新的验证码图片并重新计时（须先调用InitRefreshValidateCodeTimer）
        /// </summary>
        public void CreateNewValidationCode(bool isShowTipMsg)
        {
            MemoryStream imageStream = CommonRequest.GetValidateCodeStream(m_RandomId);
            if (imageStream == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            ValidationCodeImage = imageStream;
            // Stop then Start resets the full expiry interval. After a failed fetch the running
            // timer is left as it was.
            m_RefreshValidateCodeTimer.Stop();
            m_RefreshValidateCodeTimer.Start();
        }

        /// <summary>
        /// 验证码有效期计时，到时隐藏验证码图片
        /// </summary>
        public void InitRefreshValidateCodeTimer()
        {
            if (m_RefreshValidateCodeTimer == null)
            {
                m_RefreshValidateCodeTimer = new System.Timers.Timer();
                // ValidationCodeOverTime is in seconds, so 60, for example, gives a 60000 ms
                // interval. AutoReset keeps its default of true, so the timer keeps firing and
                // hides the image each time.
                m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
                m_RefreshValidateCodeTimer.Elapsed += (sender, e) =>
                {
                    // Elapsed runs off the UI thread, so the visibility change is passed to the
                    // Dispatcher.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ValidationCodeImageVisiblity = Visibility.Collapsed;
                    }));
                };
            }
        }

        public void StopRefreshValidateCodeTimer()
        {
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
            }
        }

        public void OnRefreshValidationCode()
        {
            CreateNewValidationCode(true);
            // The image is made visible even if the fetch failed, which shows the previous image.
            ValidationCodeImageVisiblity = Visibility.Visible;
        }

        #endregion

        #region 其他

        /// <summary>
        /// 友情提示：开关为"1"时每位客户提示一次，已提示的记在客户的提示记录文件中
        /// </summary>
        private void showFreignTips()
        {
            // Runs only when the switch is "1" and a log path is configured.
            if (ForexValues.ForeignTipsSwitch != "1" || string.IsNullOrEmpty(GlobalValues.FreignTipsLog))
            {
                return;
            }
            string mark = ModuleName.FOREX.ToString();
            try
            {
                // Contains is checked on the whole file text, so any line containing the module
                // mark counts as already shown.
                if (File.Exists(GlobalValues.FreignTipsLog) && File.ReadAllText(GlobalValues.FreignTipsLog).Contains(mark))
                {
                    return;
                }
                // The mark is written before the tip is shown, so the tip appears once even if the
                // user just closes it.
                File.AppendAllText(GlobalValues.FreignTipsLog, mark + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // A file error is logged, and the tip is still shown.
                WriteRuntimeLog("调用方法[showFreignTips]异常。" + ex.Message);
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Deferred to the Dispatcher. The first button returns OK and calls OntradeTip.
                if (CTSMessageBox.Show("友情提示", "外汇买卖存在汇率波动风险，交易前请先了解产品信息。", "了解产品", "关闭") == CTSMessageBoxResult.OK)
                {
                    OntradeTip();
                }
            }));
        }

        /// <summary>
        /// 资源释放：停止计时器，取消行情订阅
        /// </summary>
        public void DisposeViewModel()
        {
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                // The quote timer is dropped, while the other two timers are only stopped and can
                // be started again.
                m_QuoteTimer = null;
            }
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            StopRefreshValidateCodeTimer();
            if (m_IsRegQuote)
            {
                // Empty first two arguments with the saved product list end the subscription. The
                // market type falls back to "W2" as in ForexQuoteRequestFromQuotas.
                int regRet = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "W2" : GlobalValues.MarketType, m_RegProductList);
                // Cleared before the result is checked, so a failed cancel is logged but not tried
                // again.
                m_IsRegQuote = false;
                if (regRet == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }
            if (PicInputField != null)
            {
                PicInputField.Clear();
            }
        }

        private void WriteRuntimeLog(string msg)
        {
            // The class-name prefix marks which module wrote each entry in the shared log.
            LogHelper.WriteRuntimeLog("[ForexViewModel] " + msg);
        }

        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[ForexViewModel] " + msg);
        }

        #endregion
    }
}
