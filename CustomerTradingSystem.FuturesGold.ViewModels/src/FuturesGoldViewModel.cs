/*
 * Backs a gold-futures trading screen: quote lists, account fields, the selected trade product
 * with its limits and fees, order inputs, and the dialog windows and commands for trading and
 * cancelling. The constructor settles the price mode against process-wide dictionaries and looks
 * up two module services. Only when InitFuturesGoldInfo succeeds and IsShowBrowser is still false
 * does it load quote and trade data and queue expiry tips on the UI dispatcher. Most properties
 * store a field and raise OnPropertyChanged. The product, amount and order-count setters also
 * recompute totals, and PriceMode and PicPricePosition write through to shared GlobalValues state.
 */
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows;
using System.Threading;
using System;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.Common.Views.Views;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using AxINPUTCONTROLLib;
using System.Windows.Forms.Integration;
using System.Security.Cryptography;
using System.Windows.Controls.Primitives;

namespace CustomerTradingSystem.FuturesGold.ViewModels.ViewModels
{
    public partial class FuturesGoldViewModel : ViewModelBase
    {
        /// <summary>
        /// Two System.Timers.Timer instances; their Elapsed events run on pool threads rather than
        /// the dispatcher, so work they do on bound properties or windows has to be marshalled
        /// through Application.Current.Dispatcher, as the constructor's tip code does.
        /// </summary>
        private System.Timers.Timer m_QuoteTimer;
        private System.Timers.Timer m_PositionProfitTimer;

        /// <summary>
        /// Reset to false in the constructor just before InitFuturesGoldInfo runs; quote and trade
        /// data are loaded only if it is still false once that call returns true.
        /// </summary>
        public bool IsShowBrowser;
        public string OpenBrowseUrl;
        /// <summary>
        /// Becomes true only when InitFuturesGoldInfo returns true; when it is false, no quote
        /// data, trade data or tips are set up.
        /// </summary>
        public bool IsInitSuccess;/*是否初始化成功*/
        #region 成员变量

        private RelayCommand m_TradeMaxAmtCommand;
        private RelayCommand m_TradeCommand;
        private RelayCommand m_TradeCommand_FS;

        private RelayCommand m_TradeMaxAmtTextCommand;

        /// <summary>
        /// Public, unlike the shell module service beside it; the constructor takes both from
        /// ModuleManager.ModuleDic using the string form of a ModuleName value as the key.
        /// </summary>
        public IModuleService m_FuturesGoldModuleService;
        private IModuleService m_TransShellModuleService;

        /// <summary>
        /// Eject windows for the trade dialog and for single and batch cancel; the two cancel
        /// windows are public fields, so other code can reach them directly.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;

        public CTSEjectWindow m_RepealWindow;
        public CTSEjectWindow m_RepealWindowInBatch;
        private string m_Repeal_SerialNum;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;

        private RelayCommand m_ResPro_MoreCommand;

        private bool m_isSmallWindowMode = false;

        private CTSEjectWindow m_UpLimitWindow;
        private string m_UpLimit_typeID;
        private RelayCommand m_UpLimitConfirm_NextStepCommand;
        private RelayCommand m_UpLimitConfirm_CancelCommand;
        private RelayCommand m_UpLimitResult_OkCommand;

        private FuturesGoldProResponse m_futuresGoldProResponse = null;

        public FuturesGoldProResponse FuturesGoldProResponse
        {
            get { return m_futuresGoldProResponse; }
            set { m_futuresGoldProResponse = value; OnPropertyChanged("FuturesGoldProResponse"); }
        }

        private bool m_isDataUpdated = false;

        /// <summary>
        /// [ActOrderQueryInBatch 批量撤单申请 0000008327]
        /// </summary>
        public bool IsDataUpdated
        {
            get { return m_isDataUpdated; }
            set { m_isDataUpdated = value; OnPropertyChanged("IsDataUpdated"); }
        }

        private List<string> m_orderType = null;

        /// <summary>
        /// [ActOrderQueryInBatch 批量撤单申请 0000008327]
        /// </summary>
        public List<string> OrderType
        {
            get { return m_orderType; }
            set { m_orderType = value; OnPropertyChanged("OrderType"); }
        }
        /// <summary>
        /// Starts true; as a public field it raises no property-change notice when it is changed.
        /// </summary>
        public bool isSmallModeResetProduct = true;
        /// <summary>
        /// Created empty at construction, so callers can add to it without a null check.
        /// </summary>
        public List<string> PicInputField = new List<string>();

        private int m_orderNum = 0;

        /// <summary>
        /// [ActOrderQueryInBatch 批量撤单申请 0000008327]
        /// </summary>
        public int OrderNum
        {
            get { return m_orderNum; }
            // Stores the count first, then has StayTrade_CalculateFrozenPrice recompute with the
            // current Trade_TransAmt and Trade_StayTransPrice, so the frozen amount follows each
            // count change before the view is told of it.
            set { m_orderNum = value; StayTrade_CalculateFrozenPrice(Trade_TransAmt, Trade_StayTransPrice); OnPropertyChanged("OrderNum"); }
        }

        private string m_orderTips = string.Empty;

        public string OrderTips
        {
            get { return m_orderTips; }
            set { m_orderTips = value; OnPropertyChanged("OrderTips"); }
        }

        private string m_RandomId;
        /// <summary>
        /// ActiveX input controls for the password and the code, each placed into the WPF tree
        /// through its own WindowsFormsHost.
        /// </summary>
        private AxAxInputControl ctrPWD;
        private AxAxInputControl ctrVCode;
        private WindowsFormsHost ctrPWDHost;
        private WindowsFormsHost ctrVCodeHost;
        private RelayCommand m_ChangeValidationCodeCommand;
        private RelayCommand m_RefreshValidationCodeCommand;
        private System.Timers.Timer m_RefreshValidateCodeTimer;
        /// <summary>
        /// Public flags read and written directly; changing them raises no notification, so bound
        /// views do not see new values on their own.
        /// </summary>
        public bool isCancelBatchRepeal;
        public bool isBatchRepeal;

        private CustomerTradingSystem.Common.Models.Products m_CurrentProduct;
        private bool m_IsRegQuote;

        /// <summary>
        /// Created at construction so a batch cancel always has a result object to fill.
        /// </summary>
        public BatchRepealResult batchResult = new BatchRepealResult();

        /// <summary>
        /// The default "1" is what the constructor saves and registers when
        /// GlobalValues.RunPriceMode has no FuturesGold entry yet.
        /// </summary>
        private string m_PriceMode = "1";
        private string m_PicPricePosition = string.Empty;

        private string m_QuotaZoneHeight = "";
        private int m_Search_ChangeItem = 1;

        /// <summary>
        /// Both quote collections start empty, so bindings see an empty list rather than null;
        /// items added in place notify through ObservableCollection, while the Quotes and
        /// QuotesForPic setters replace the whole collection.
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();

        private Visibility m_IsShowQuote = Visibility.Collapsed;

        private bool m_StayTrade_SMSConfirm = false;
        private bool m_StayTrade_IsConfirmClick = false;
        private bool m_BackHandTrade_IsConfirmClick = false;
        private bool m_IsQuickTrade = false;

        private string m_RegProductList = string.Empty;

        private string m_Account_GoldNum = string.Empty;
        private string m_Account_CardNum = string.Empty;
        private string m_Account_AcctNum = string.Empty;
        private string m_Account_GoldACC = string.Empty;
        private string m_Account_Balance = string.Empty;
        private string m_Account_GuaraBalance = string.Empty;
        private bool m_OpenEnabled = true;
        private bool m_CloseEnabled = true;
        /// <summary>
        /// Starts at 2, the value Trade_Orientation tests before resetting the average-price
        /// visibilities.
        /// </summary>
        private int m_TradeWay_Flag = 2;
        private Visibility m_TradeWay_Visibility = Visibility.Collapsed;
        private List<FuturesGoldTradeProduct> m_TradeProducts;

        private FuturesGoldTradeProduct m_Trade_SelectedProduct;

        private Visibility m_Trade_IsTradeShow;

        private Visibility m_Trade_IsEmptyProductShow = Visibility.Collapsed;

        /// <summary>
        /// Default currency name shown with amounts; the _FS copy starts with the same text.
        /// </summary>
        private string m_Trade_CurrName = "元";
        private string m_Trade_MinAmt = string.Empty;
        private string m_Trade_MaxAmt = string.Empty;
        private string m_Trade_SingleNum = string.Empty;
        /// <summary>
        /// Trade orientation starts at 10, as do the close and open orientations of the _FS set.
        /// </summary>
        private int m_Trade_Orientation = 10;
        private int m_Trade_SettleCurrPre = 2;
        private int m_Trade_CurrPre;
        private int m_Trade_ProPre;
        private string m_Trade_TransAmt = string.Empty;

        private Visibility m_Trade_CurrNameVisibility = Visibility.Collapsed;
        private string m_Trade_CapPrice = string.Empty;
        private string m_Trade_MaxTradeAmt = string.Empty;
        private Visibility m_Trade_MaxTradeAmtVisibility;
        private bool m_DoubleClick_Focus = false;

        private bool m_Trade_Reset = false;

        private bool m_Trade_TransAmtFocus = true;
        private string m_Trade_TriggerPrice = string.Empty;
        private string m_Trade_StayTransPrice = string.Empty;
        private string m_StayTrade_MobileNo = string.Empty;
        private string m_RealStayTrade_MobileNo = string.Empty;
        private string m_StayTrade_SMSFee = string.Empty;
        private string m_StayTrade_SMSFeeName = string.Empty;
        private string m_Frozen_Price = string.Empty;
        private string m_StayTrade_TotalPrice = string.Empty;
        private Visibility m_StayTrade_CurrNameVisibility = Visibility.Collapsed;
        private bool m_StayTrade_StayTransPriceFocus = true;
        private bool m_TriggerPriceFocus = true;
        private bool m_StayTrade_MobileNoFocus = true;

        private string m_Trade_Higlimit = string.Empty;
        private string m_Trade_Lowlimit = string.Empty;
        private string m_Trade_PRICUNITCN = string.Empty;
        private string m_Trade_PRICUNIT = string.Empty;
        private string m_Trade_Kongtoubaobl = string.Empty;
        private string m_Trade_ChangeLimit = string.Empty;
        private string m_Trade_Duotoubaobl = string.Empty;
        private string m_bankfee = string.Empty;
        private string m_goldfee = string.Empty;
        private string m_Trade_AvgPrice = string.Empty;
        private string m_Trade_dtAvgPrice = string.Empty;
        private string m_Trade_ktAvgPrice = string.Empty;        

        private Visibility m_Trade_AvgPriceVisibility = Visibility.Visible;
        private Visibility m_Trade_dtAvgPriceVisibility = Visibility.Visible;
        private Visibility m_Trade_ktAvgPriceVisibility = Visibility.Visible;

        private bool m_IsDefaultProduct = true;
        private int m_DefaultProductPosition = 0;

        private string m_FuturesGoldUnit = "1000";//需求调整，默认1000

        private string m_Trade_Confirm;
        private Stream m_ValidationCodeImageStream;
        private Visibility m_ValidationCodeImageVisiblity;
        private Visibility m_PassVerifyVisiblity = Visibility.Collapsed;

        private bool m_Trade_IsSuccess;
        private string m_Trade_ResultTipMsg = string.Empty;

        private bool m_Pro_UpLimit_IsSuccess;
        private string m_Pro_UpLimit_ResultMsg = string.Empty;

        private List<object> m_Account_Pro;
        private string m_Account_Pro_NoDataTips = string.Empty;
        private bool m_Account_Pro_IsPC;

        private FuturesGoldTradeProduct m_SelectedTradeProduct_InPosition;

        /// <summary>
        /// Fields ending in _FS form a second, separate set of trade inputs, limits, fees and
        /// orientations with their own defaults, kept apart from the main Trade_ fields.
        /// </summary>
        private string m_TradeProductName_FS = string.Empty;
        private string m_TradeType_FS_ClosePosition = string.Empty;
        private string m_TradeType_FS_OpenPosition = string.Empty;
        private string m_TradeAmt_FS = string.Empty;

        private Visibility m_TradePriceVisibility_FS = Visibility.Collapsed;
        private string m_TradePrice_FS = string.Empty;

        private bool m_StayTrade_SMSConfirm_FS = false;
        private bool m_StayPrice_FS_Focus = true;

        private string m_Trade_PRICUNIT_FS = string.Empty;
        private string m_Trade_SingleNum_FS = string.Empty;

        private string m_Frozen_Price_FS = string.Empty;
        private string m_StayTrade_TotalPrice_FS = string.Empty;
        private bool m_StayTrade_StayTransPriceFocus_FS = true;

        private string m_Trade_CapPrice_FS = string.Empty;
        private string m_Trade_Kongtoubaobl_FS = string.Empty;
        private string m_Trade_ChangeLimit_FS = string.Empty;
        private string m_Trade_Duotoubaobl_FS = string.Empty;
        private string m_Trade_Higlimit_FS = string.Empty;
        private string m_Trade_MidPrice_FS = string.Empty;
        private string m_Trade_Lowlimit_FS = string.Empty;
        private string m_bankfee_FS = string.Empty;
        private string m_goldfee_FS = string.Empty;
        private int m_Trade_Orientation_CP_FS = 10;

        private int m_Trade_Orientation_OP_FS = 10;

        private string m_Trade_PRICUNITCN_FS = string.Empty;

        private Visibility m_StayTrade_CurrNameVisibility_FS = Visibility.Collapsed;

        private string m_Trade_CurrName_FS = "元";

        private int m_Trade_CurrPre_FS;
        private int m_PositionOrientation_OnClickSection;
        private Visibility m_ShowTradeWay;

        private string m_Pro_Repeal_Confirm;
        private int m_Pro_Repeal_LockTime;
        private bool m_Pro_Repeal_IsSuccess;

        private string m_Pro_Repeal_LockTimeRemain = string.Empty;
        private string m_Pro_Repeal_LockTimeTips = string.Empty;
        private string m_Pro_Repeal_ResultTipMsg = string.Empty;


        private Visibility m_ResPro_MoreFlag;
        private string m_ResPro_NoDataTips = string.Empty;
        private string m_ResPro_MorePage = string.Empty;

        private string m_DelegateManage_SelectedDelegateType = "0";

        #endregion
        #region 成员属性
        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
            set { m_isSmallWindowMode = value; OnPropertyChanged("isSmallWindowMode"); }
        }

        public FuturesGoldViewModel()
        {
            // The enum name is the key used in RunPriceMode, SavedPriceMode and
            // RunPicPricePosition.
            string productKey = Common.Models.Products.FuturesGold.ToString();
            CurrentProduct = Common.Models.Products.FuturesGold;
            // A mode already held for this run wins; assigning it through PriceMode writes the
            // same value back into RunPriceMode.
            if (GlobalValues.RunPriceMode.ContainsKey(productKey))
            {
                PriceMode = GlobalValues.RunPriceMode[productKey];
            }
            else
            {
                // No run value yet: the current m_PriceMode is saved to user config and then
                // registered in RunPriceMode and SavedPriceMode. Each key is checked again before
                // Add, since SaveUserDataConfig runs in between, and an existing entry is
                // overwritten instead of added.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.FUTURESGOLDPriceModeKey, PriceMode);
                if (GlobalValues.RunPriceMode.ContainsKey(productKey))
                {
                    GlobalValues.RunPriceMode[productKey] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(productKey, PriceMode);
                }

                if (GlobalValues.SavedPriceMode.ContainsKey(productKey))
                {
                    GlobalValues.SavedPriceMode[productKey] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(productKey, PriceMode);
                }
            }

            // Without a stored position, PicPricePosition keeps its empty default and nothing is
            // added to RunPicPricePosition.
            if (GlobalValues.RunPicPricePosition.ContainsKey(productKey))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[productKey];
            }

            m_FuturesGoldModuleService = ModuleManager.ModuleDic[ModuleName.FUTURESGOLD.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            IsShowBrowser = false;

            // Everything below depends on this call; on false only IsInitSuccess is set, and
            // quotes, trade data and tips are left untouched.
            if (InitFuturesGoldInfo())
            {
                IsInitSuccess = true;
                if (!IsShowBrowser)
                {
                    InitQuoteData();
                    InitTradeData();
                    try
                    {
                        // The worker thread does no work itself; it only queues the tip check on
                        // the application dispatcher with BeginInvoke, so the message boxes are
                        // shown on the UI thread once the dispatcher reaches the queued call.
                        Thread tipsThread = new Thread(new ThreadStart(() =>
                        {
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                // A tip is shown only when its flag is exactly "1" and its text is
                                // non-empty; for example flag "1" with empty text shows nothing.
                                // The protocol tip is broadcast before the risk tip.
                                if (!string.IsNullOrEmpty(FuturesGoldValues.isShowProtocolExpiredTips)
                                    && !string.IsNullOrEmpty(FuturesGoldValues.ProtocolExpiredTips)
                                    && FuturesGoldValues.isShowProtocolExpiredTips.Equals("1"))
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(FuturesGoldValues.ProtocolExpiredTips);
                                }
                                if (!string.IsNullOrEmpty(FuturesGoldValues.isShowRiskExpiredTips)
                                    && !string.IsNullOrEmpty(FuturesGoldValues.RiskExpiredTips)
                                    && FuturesGoldValues.isShowRiskExpiredTips.Equals("1"))
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(FuturesGoldValues.RiskExpiredTips);
                                }
                            }));
                        }));
                        // The empty catch covers only creating and starting the thread; an
                        // exception inside the queued action is raised later on the dispatcher,
                        // outside this try.
                        tipsThread.Start();
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                IsInitSuccess = false;
            }
        }

        public CustomerTradingSystem.Common.Models.Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set
            {
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
            }
        }

        public string PriceMode
        {
            get { return m_PriceMode; }
            // Writes the new value into GlobalValues.RunPriceMode before storing it, adding the
            // FuturesGold entry if missing; unlike the constructor, it neither saves user config
            // nor touches SavedPriceMode.
            set
            {
                if (GlobalValues.RunPriceMode.ContainsKey(Common.Models.Products.FuturesGold.ToString()))
                {
                    GlobalValues.RunPriceMode[Common.Models.Products.FuturesGold.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Common.Models.Products.FuturesGold.ToString(), value);
                }

                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            // Same write-through as PriceMode, into GlobalValues.RunPicPricePosition, so the
            // shared dictionary always holds the latest position for FuturesGold.
            set
            {
                if (GlobalValues.RunPicPricePosition.ContainsKey(Common.Models.Products.FuturesGold.ToString()))
                {
                    GlobalValues.RunPicPricePosition[Common.Models.Products.FuturesGold.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPicPricePosition.Add(Common.Models.Products.FuturesGold.ToString(), value);
                }

                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }

        public string QuotaZoneHeight
        {
            get { return m_QuotaZoneHeight; }
            // Every assignment is persisted to user config under FUTURESGOLDQuotaZoneHeightKey,
            // even when the value is unchanged.
            set
            {
                m_QuotaZoneHeight = value;
                UserDataUtility.SaveUserDataConfig(UserDataUtility.FUTURESGOLDQuotaZoneHeightKey, value);
                OnPropertyChanged("QuotaZoneHeight");
            }
        }

        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            set
            {
                m_Search_ChangeItem = value;
                OnPropertyChanged("Search_ChangeItem");
            }
        }

        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            set
            {
                m_Quotes = value;
                OnPropertyChanged("Quotes");
            }
        }

        public ObservableCollection<Quote> QuotesForPic
        {
            get { return m_QuotesForPic; }
            set
            {
                m_QuotesForPic = value;
                OnPropertyChanged("QuotesForPic");
            }
        }

        public Visibility IsShowQuote
        {
            get { return m_IsShowQuote; }
            set
            {
                m_IsShowQuote = value;
                OnPropertyChanged("IsShowQuote");
            }
        }

        private Quote m_Quote_SelectedProduct;
        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            // Every assignment sets Trade_TransAmtFocus to true first, even when the same quote is
            // chosen again, so the focus flag is raised on each selection.
            set
            {
                Trade_TransAmtFocus = true;
                m_Quote_SelectedProduct = value;
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }

        public string Account_GoldNum
        {
            get { return m_Account_GoldNum; }
            set
            {
                m_Account_GoldNum = value;
                OnPropertyChanged("Account_GoldNum");
            }
        }

        public string Account_CardNum
        {
            get { return m_Account_CardNum; }
            set
            {
                m_Account_CardNum = value;
                OnPropertyChanged("Account_CardNum");
            }
        }

        public string Account_AcctNum
        {
            get { return m_Account_AcctNum; }
            set
            {
                m_Account_AcctNum = value;
                OnPropertyChanged("Account_AcctNum");
            }
        }

        public string Account_GoldACC
        {
            get { return m_Account_GoldACC; }
            set
            {
                m_Account_GoldACC = value;
                OnPropertyChanged("Account_GoldACC");
            }
        }

        private Visibility m_Account_BalanceVisibility;

        public Visibility Account_BalanceVisibility
        {
            get { return m_Account_BalanceVisibility; }
            // Switching to Visible clears Account_Balance to an empty string before the visibility
            // itself changes; Collapsed or Hidden keep the current text.
            set
            {
                if (value == Visibility.Visible)
                {
                    Account_Balance = "";
                }
                m_Account_BalanceVisibility = value;
                OnPropertyChanged("Account_BalanceVisibility");
            }
        }

        public string Account_Balance
        {
            get { return m_Account_Balance; }
            set
            {
                m_Account_Balance = value;
                OnPropertyChanged("Account_Balance");
            }
        }

        private Visibility m_Account_BalanceShow;
        public Visibility Account_BalanceShow
        {
            get { return m_Account_BalanceShow; }
            set
            {
                m_Account_BalanceShow = value;
                OnPropertyChanged("Account_BalanceShow");
            }
        }

        public string Account_GuaraBalance
        {
            get { return m_Account_GuaraBalance; }
            set
            {
                m_Account_GuaraBalance = value;
                OnPropertyChanged("Account_GuaraBalance");
            }
        }

        private Visibility m_Account_GuaraBalanceVisibility;
        public Visibility Account_GuaraBalanceVisibility
        {
            get { return m_Account_GuaraBalanceVisibility; }
            // Same rule as Account_BalanceVisibility, applied to Account_GuaraBalance; Equals on
            // two Visibility values gives the same result as ==.
            set
            {
                if (Equals(value, Visibility.Visible))
                {
                    Account_GuaraBalance = "";
                }
                m_Account_GuaraBalanceVisibility = value;
                OnPropertyChanged("Account_GuaraBalanceVisibility");
            }
        }

        private Apply_Type m_CurApply_Type;
        public Apply_Type CurApply_Type
        {
            get { return m_CurApply_Type; }
            // type_num 1 disables opening and 2 disables closing; any other number enables both.
            // For example, type_num 2 gives OpenEnabled true and CloseEnabled false. Both flags
            // are updated before CurApply_Type itself is announced.
            set
            {
                m_CurApply_Type = value;
             
                    if (m_CurApply_Type.type_num == 1)
                    {
                        OpenEnabled = false;
                    }
                    else
                    {
                        OpenEnabled = true;
                    }
                    if (m_CurApply_Type.type_num == 2)
                    {
                        CloseEnabled = false;
                    }
                    else
                    {
                        CloseEnabled = true;
                    }
               
                OnPropertyChanged("CurApply_Type");
            }
        }

        public bool OpenEnabled
        {
            get { return m_OpenEnabled; }
            set
            {
                m_OpenEnabled = value;
                OnPropertyChanged("OpenEnabled");
            }
        }

        public bool CloseEnabled
        {
            get { return m_CloseEnabled; }
            set
            {
                m_CloseEnabled = value;
                OnPropertyChanged("CloseEnabled");
            }
        }

        private List<Apply_Type> m_AllApply_Type;
        public List<Apply_Type> AllApply_Type
        {
            get { return m_AllApply_Type; }
            set
            {
                m_AllApply_Type = value;
                OnPropertyChanged("AllApply_Type");
            }
        }

        public int TradeWay_Flag
        {
            get { return m_TradeWay_Flag; }
            // Every assignment, whatever the value, makes the three average-price fields visible
            // again before the flag changes.
            set
            {
                Trade_AvgPriceVisibility = System.Windows.Visibility.Visible;
                Trade_dtAvgPriceVisibility = System.Windows.Visibility.Visible;
                Trade_ktAvgPriceVisibility = System.Windows.Visibility.Visible;
                m_TradeWay_Flag = value;
                OnPropertyChanged("TradeWay_Flag");
            }
        }

        public Visibility TradeWay_Visibility
        {
            get { return m_TradeWay_Visibility; }
            set
            {
                m_TradeWay_Visibility = value;
                OnPropertyChanged("TradeWay_Visibility");
            }
        }

        public List<FuturesGoldTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set
            {
                m_TradeProducts = value;
                OnPropertyChanged("TradeProducts");
            }
        }

        public FuturesGoldTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            // value must not be null, since its members are read at once. Limits, fees, units and
            // precision are copied from the product into the Trade_ properties before the product
            // itself is stored and announced.
            set
            {
                Trade_AvgPriceVisibility = System.Windows.Visibility.Visible;
                Trade_dtAvgPriceVisibility = System.Windows.Visibility.Visible;
                Trade_ktAvgPriceVisibility = System.Windows.Visibility.Visible;
                Trade_MinAmt = value.singleLow;
                Trade_MaxAmt = value.singleHigh;
                Trade_SingleNum = value.singleNum;
                // The initial 2 in temp is not a fallback: TryParse sets it to 0 on failure, and
                // Trade_CurrPre is changed only on success. For example, sswr "4" sets 4, while ""
                // keeps the previous precision.
                int temp = 2;
                if (int.TryParse(value.sswr, out temp))
                {
                    Trade_CurrPre = temp;
                }

                Trade_PRICUNITCN = value.PRICUNITCN;
                Trade_PRICUNIT = value.PRICUNIT;

                // When GlobalValues.TransQuoteDataGetType is true, price limits come from the
                // quote found by prodcode, but only if that quote exists and has both higlimit and
                // lowlimit. Otherwise, and whenever the flag is false, the product's own limits
                // are used.
                if (GlobalValues.TransQuoteDataGetType)
                {
                    Quote tempQuote = GetFuturesGoldQuoteByID(value.prodcode);
                    if (tempQuote != null && tempQuote.higlimit != null && tempQuote.lowlimit != null)
                    {
                        Trade_Higlimit = tempQuote.higlimit;
                        Trade_Lowlimit = tempQuote.lowlimit;
                    }
                    else
                    {
                        Trade_Higlimit = value.higlimit;
                        Trade_Lowlimit = value.lowlimit;
                    }
                }
                else
                {
                    Trade_Higlimit = value.higlimit;
                    Trade_Lowlimit = value.lowlimit;
                }


                Trade_Duotoubaobl = value.duotoubaobl;
                Trade_Kongtoubaobl = value.kongtoubaobl;
                Trade_ChangeLimit = value.changeLimit;
                BankFee = value.bankfee;
                GoldFee = value.goldfee;
                // Runs while m_Trade_SelectedProduct still holds the previous product, because the
                // field is assigned only further down; it uses the current amount and stay price.
                StayTrade_CalculateTotalPrice(Trade_TransAmt, Trade_StayTransPrice);

             
                // IsDefaultProduct is true only when prodcode equals
                // FuturesGoldValues.FuturesGoldDefaultType.
                if (value.prodcode == FuturesGoldValues.FuturesGoldDefaultType)
                {
                    IsDefaultProduct = true;
                }
                else
                {
                    IsDefaultProduct = false;
                }
                m_Trade_SelectedProduct = value;
                // Recomputed after the new product is stored, so unlike the total above, this call
                // runs with the new product already in the field.
                StayTrade_CalculateFrozenPrice(Trade_TransAmt, Trade_StayTransPrice);

               
                OnPropertyChanged("Trade_SelectedProduct");
            }
        }

        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set
            {
                m_Trade_IsTradeShow = value;
                OnPropertyChanged("Trade_IsTradeShow");
            }
        }

        public Visibility Trade_IsEmptyProductShow
        {
            get { return m_Trade_IsEmptyProductShow; }
            set
            {
                m_Trade_IsEmptyProductShow = value;
                OnPropertyChanged("Trade_IsEmptyProductShow");
            }
        }

        public string Trade_CurrName
        {
            get { return m_Trade_CurrName; }
            set
            {
                m_Trade_CurrName = value;
                OnPropertyChanged("Trade_CurrName");
            }
        }

        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set
            {
                m_Trade_MinAmt = value;
                OnPropertyChanged("Trade_MinAmt");
            }
        }

        public string Trade_MaxAmt
        {
            get { return m_Trade_MaxAmt; }
            set
            {
                m_Trade_MaxAmt = value;
                OnPropertyChanged("Trade_MaxAmt");
            }
        }

        public string Trade_SingleNum
        {
            get { return m_Trade_SingleNum; }
            set
            {
                m_Trade_SingleNum = value;
                OnPropertyChanged("Trade_SingleNum");
            }
        }

        public int Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            // The average-price visibilities are reset only while TradeWay_Flag is 2, its starting
            // value; with any other flag the orientation changes and they stay as they were.
            set
            {
                if (TradeWay_Flag == 2)
                {
                    Trade_AvgPriceVisibility = System.Windows.Visibility.Visible;
                    Trade_dtAvgPriceVisibility = System.Windows.Visibility.Visible;
                    Trade_ktAvgPriceVisibility = System.Windows.Visibility.Visible;
                }
                m_Trade_Orientation = value;
                OnPropertyChanged("Trade_Orientation");
            }
        }

        public int Trade_SettleCurrPre
        {
            get { return m_Trade_SettleCurrPre; }
            set
            {
                m_Trade_SettleCurrPre = value;
                OnPropertyChanged("Trade_SettleCurrPre");
            }
        }

        public int Trade_CurrPre
        {
            get { return m_Trade_CurrPre; }
            set
            {
                m_Trade_CurrPre = value;
                OnPropertyChanged("Trade_CurrPre");
            }
        }

        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set
            {
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }

        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            // Both calculations receive the new value as a parameter, because m_Trade_TransAmt
            // still holds the old amount until after they run; Trade_StayTransPrice supplies the
            // current price.
            set
            {
                StayTrade_CalculateTotalPrice(value, Trade_StayTransPrice);
                StayTrade_CalculateFrozenPrice(value, Trade_StayTransPrice);
                m_Trade_TransAmt = value;
                OnPropertyChanged("Trade_TransAmt");
            }
        }

        public Visibility Trade_CurrNameVisibility
        {
            get { return m_Trade_CurrNameVisibility; }
            set
            {
                m_Trade_CurrNameVisibility = value;
                OnPropertyChanged("Trade_CurrNameVisibility");
            }
        }

        public string Trade_CapPrice
        {
            get { return m_Trade_CapPrice; }
            set
            {
                m_Trade_CapPrice = value;
                OnPropertyChanged("Trade_CapPrice");
            }
        }

        public string Trade_MaxTradeAmt
        {
            get { return m_Trade_MaxTradeAmt; }
            set
            {
                m_Trade_MaxTradeAmt = value;
                OnPropertyChanged("Trade_MaxTradeAmt");
            }
        }

        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set
            {
                m_Trade_MaxTradeAmtVisibility = value;
                OnPropertyChanged("Trade_MaxTradeAmtVisibility");
            }
        }
        #endregion
    }
}
