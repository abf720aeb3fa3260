/*
 * Holds the state behind the precious-metals trading screen: command references, pop-up windows,
 * countdown timers, product lists, per-variant trade inputs, and bound properties that raise
 * PropertyChanged. InitViewModel looks up two module services in ModuleManager.ModuleDic and calls
 * InitAcctMetalInfo. Only when that call succeeds and IsShowBrowser is still false does it run
 * InitQuoteData, InitTradeData, InitStayType and InitOrderType in that order, then attach two
 * CommonViewModel event handlers guarded by the shared AcctMetalValues.isBindEvent flag. Some
 * setters do more than store a value: CurrentProduct triggers a quote refresh,
 * Quote_SelectedProduct calls SetTradeInfo, PriceMode and PicPricePosition write per-product
 * entries into GlobalValues dictionaries, and QuotaZoneHeight saves to user configuration. Those
 * last three pick their key from CurrentProduct, so CurrentProduct must hold the intended product
 * before they are set.
 */
using System.Collections.Generic;
using CustomerTradingSystem.Common.ViewModels;
using System.Timers;
using System.Windows;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Collections.ObjectModel;
using CustomerTradingSystem.AcctMetal.Models;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctMetal.ViewModels.ViewModels
{
    public partial class AcctMetalViewModel : ViewModelBase
    {
        /// <summary>
        /// 启动加载查询动作的定时器
        /// </summary>
        private Timer m_QuoteTimer = null;
        /// <summary>
        /// InitViewModel resets this to false and then calls InitAcctMetalInfo, so at the check
        /// that follows, only that call can have turned it true; a true value there skips all data
        /// loading and event binding.
        /// </summary>
        public bool IsShowBrowser = false;
        /// <summary>
        /// InitViewModel sets this from InitAcctMetalInfo's result alone, so it can be true even
        /// when IsShowBrowser later blocks the quote, trade, stay-type and order-type
        /// initialization.
        /// </summary>
        public bool IsInitSuccess = false;
        /// <summary>
        /// This is a plain public field rather than a property, so assignments raise no
        /// PropertyChanged and a binding to it will not refresh.
        /// </summary>
        public string OpenBrowseUrl;
        /// <summary>
        /// Both start as empty strings rather than null, so comparisons and concatenations on them
        /// are null-free until something assigns null.
        /// </summary>
        public string oderTypeSelected = "";
        public string oderTypeSelectedTemp = "";

        /// <summary>
        /// 最大成交量命令
        /// </summary>
        private RelayCommand m_TradeMaxAmtCommand;

        /// <summary>
        /// 成交命令
        /// </summary>
        private RelayCommand m_TradeCommand;

        /// <summary>
        /// 成交量输入时起作用的命令
        /// </summary>
        private RelayCommand m_TradeMaxAmtTextCommand;
        /// <summary>
        /// 图解命令
        /// </summary>
        private RelayCommand m_Draw_Command;
        /// <summary>
        /// 贵金属模块
        /// </summary>
        private IModuleService m_AcctMetalModuleService;
        /// <summary>
        /// 交易外壳模块
        /// </summary>
        private IModuleService m_TransShellModuleService;
        /// <summary>
        /// 成交窗口
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// 成交确认倒计时记时器
        /// </summary>
        private Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// 成交确认倒计时
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain = 0;
        /// <summary>
        /// 成交确认命令
        /// </summary>
        private RelayCommand m_TradeConfirm_OKCommand;
        /// <summary>
        /// 成交取消命令
        /// </summary>
        private RelayCommand m_TradeConfirm_CancelCommand;
        /// <summary>
        /// 成交结果确认命令-完成
        /// </summary>
        private RelayCommand m_TradeResult_DoneCommand;

        /// <summary>
        /// 撤单窗口
        /// </summary>
        private CTSEjectWindow m_RepealWindow;
        /// <summary>
        /// 撤单确认倒计时记时器
        /// </summary>
        private Timer m_RepealConfirm_LockTimer;
        /// <summary>
        /// 撤单确认倒计时
        /// </summary>
        private int m_RepealConfirm_LockTimeRemain = 0;
        /// <summary>
        /// 撤单键盘触发时的初始化需要的参数
        /// </summary>
        private string m_Repeal_CommissionId;
        /// <summary>
        /// 撤单键盘触发时的初始化需要的参数
        /// </summary>
        private string m_Repeal_CommissionMode;
        /// <summary>
        /// 撤单确认命令
        /// </summary>
        private RelayCommand m_RepealConfirm_OKCommand;
        /// <summary>
        /// 撤单取消命令
        /// </summary>
        private RelayCommand m_RepealConfirm_CancelCommand;
        /// <summary>
        /// 撤单结果完成命令
        /// </summary>
        private RelayCommand m_RepealResult_DoneCommand;
        /// <summary>
        /// 已挂单中点击更多命令
        /// </summary>
        private RelayCommand m_ResPro_MoreCommand;



        /// <summary>
        /// 触屏功能点击默认商品命令
        /// </summary>
        private RelayCommand m_TradeDefaultProductCommand;
        /// <summary>
        /// 成交对应的均价（资金账户币种）
        /// </summary>
        private RelayCommand m_TradeAvgPriceCommand;


        /// <summary>
        /// 用于保存原始订单信息，用于重新挂单
        /// </summary>
        private Dictionary<string, string> resubmitParam = null;

        /// <summary>
        /// 账户申请子窗口
        /// </summary>
        private CTSEjectWindow m_AccountApplyWindow;
        /// <summary>
        /// 账户申请完成命令
        /// </summary>
        private RelayCommand m_AccountApply_DoneCommand;
        /// <summary>
        /// 账户申请取消命令
        /// </summary>
        private RelayCommand m_AccountApply_CancelCommand;
        
        /// <summary>
        /// 当前商品
        /// </summary>
        private Products m_CurrentProduct;
        /// <summary>
        /// 当前选择商品
        /// </summary>
        private Quote m_Quote_SelectedProduct;
        /// <summary>
        /// 贵金属交易模块中所需要的xml数据-商品
        /// </summary>
        private List<AcctMetalTradeProduct> m_TradeProducts;
        /// <summary>
        /// 起售TdPlus产品列表。
        /// </summary>
        private List<AcctMetalTradeProduct> m_TradeProducts_YDD1;
        /// <summary>
        /// 起售TSPlus产品列表。
        /// </summary>
        private List<AcctMetalTradeProduct> m_TradeProducts_YDD2;
        /// <summary>
        /// 起售TTPlus产品列表。
        /// </summary>
        private List<AcctMetalTradeProduct> m_TradeProducts_YDD3;
        /// <summary>
        /// This is the fourth list in the YDD series, parallel to the three above; like them it has
        /// no initializer and is null until assigned.
        /// </summary>
        private List<AcctMetalTradeProduct> m_TradeProducts_YDD4;
        /// <summary>
        /// 已经选中的商品
        /// </summary>
        private AcctMetalTradeProduct m_Trade_SelectedProduct ;
        /// <summary>
        /// 起售TdPlus当前选中的产品。
        /// </summary>
        private AcctMetalTradeProduct m_Trade_SelectedProductYDD1;
        /// <summary>
        /// 起售TSPlus当前选中的产品。
        /// </summary>
        private AcctMetalTradeProduct m_Trade_SelectedProductYDD2;
        /// <summary>
        /// 起售TTPlus当前选中的产品。
        /// </summary>
        private AcctMetalTradeProduct m_Trade_SelectedProductYDD3;
        /// <summary>
        /// This is the selection for the fourth YDD list. Each list keeps its own selected item, so
        /// changing one variant's selection leaves the others untouched.
        /// </summary>
        private AcctMetalTradeProduct m_Trade_SelectedProductYDD4;
        /// <summary>
        /// 较优成交价
        /// </summary>
        private string m_RealTimeTrade_FavourableTradePrice;

        /// <summary>
        /// 止损止赢-可挂单类型
        /// </summary>
        private List<AcctMetalStayType> m_StayTrade_StayType;
        /// <summary>
        /// 贵金属交易模块中所需要的xml数据-止损止赢-可挂单类型-当前选择
        /// </summary>
        private AcctMetalStayType m_StayTrade_SelectedStayType;
        /// <summary>
        /// 贵金属交易模块中所需要的xml数据-止损止赢-有效期
        /// </summary>
        private List<AcctMetalStayTime> m_StayTrade_StayTime;
        /// <summary>
        /// 贵金属交易模块中所需要的xml数据-止损止赢-有效期-当前选择
        /// </summary>
        private AcctMetalStayTime m_StayTrade_SelectedStayTime;

        /// <summary>
        /// 下单确认界面-重要提示文本-比较重形的字型
        /// </summary>
        private string m_Trade_Confirm;
        /// <summary>
        /// Starts false. m_Trade_LockTime below has no initializer, so it starts at 0.
        /// </summary>
        private bool m_Trade_IsLockPrice = false;
        private int m_Trade_LockTime;

        /// <summary>
        /// None of these account-apply texts has an initializer, so each starts null. Most other
        /// string fields in this class start as string.Empty, so code reading these must allow for
        /// null.
        /// </summary>
        private string m_SearchAccountApplyView_PromptInfo;
        private string m_SearchAccountApplyLimitInfo;
        private string m_SearchAccountApplyView_Amount;
        private string m_SearchAccountApplyView_Unit;
        private string m_SearchAccountApplyView_CurrencyType;
        /// <summary>
        /// This public field starts true and, being a field, raises no change notification when it
        /// is written.
        /// </summary>
        public bool isSmallModeResetProduct = true;
        /// <summary>
        /// Starts null, and the lock-time counter below starts at 0.
        /// </summary>
        private string m_Pro_Repeal_Confirm;
        private int m_Pro_Repeal_LockTime = 0;

        /// <summary>
        /// Null until assigned; any code that enumerates it before then has nothing to walk.
        /// </summary>
        private List<AcctMetalOrderType> m_Order_OrderType = null;

        /// <summary>
        /// Starts as "1". Only the PriceMode setter records a mode in GlobalValues.RunPriceMode, so
        /// this default is never written there until a set happens.
        /// </summary>
        private string m_PriceMode = "1";

        /// <summary>
        /// These two fields have no access modifier, so they are private; the registered-product
        /// text starts empty and the flag starts false.
        /// </summary>
        string m_RegProductList = string.Empty;
        bool m_IsRegQuote = false;

        /// <summary>
        /// DrawUrl and the fields below are private by default. Both unit fields start with the
        /// gram unit "克" and are exposed through MetalUnit and MetalUnit_YDD.
        /// </summary>
        string DrawUrl = string.Empty;
        string m_MetalUnit = "克";

        string m_MetalUnit_YDD = "克";

        /// <summary>
        /// Starts empty. The field initializer bypasses the PicPricePosition setter, so nothing is
        /// written to GlobalValues.RunPicPricePosition until that setter runs.
        /// </summary>
        string m_PicPricePosition = string.Empty;

        /// <summary>
        /// Starts empty. Only assignments made through QuotaZoneHeight are saved to user
        /// configuration; this initial value is not.
        /// </summary>
        string m_QuotaZoneHeight = "";

        protected void InitViewModel()
        {
            // Both service lookups use the enum member's name as the dictionary key. The two
            // service fields stay null until these lines run.
            m_AcctMetalModuleService = ModuleManager.ModuleDic[ModuleName.ACCTMETAL.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // This is cleared before InitAcctMetalInfo runs, so a true value left over from an
            // earlier initialization cannot block loading on this call.
            IsShowBrowser = false;
            // When InitAcctMetalInfo returns false, nothing else is loaded, no events are bound,
            // and IsInitSuccess becomes false.
            if (InitAcctMetalInfo())
            {
                IsInitSuccess = true;
                // When IsShowBrowser is true the view model counts as initialized but loads no
                // quote, trade, stay-type or order-type data and binds no events.
                if (!IsShowBrowser)
                {
                    InitQuoteData();
                    InitTradeData();
                    InitStayType();
                    InitOrderType();
                    // The flag belongs to AcctMetalValues, not to this instance. Only the first
                    // view model to reach this line attaches its handlers; later instances skip
                    // the binding, and the events keep calling the first instance's methods.
                    if (!Models.AcctMetalValues.isBindEvent)
                    {
                        // The handlers are attached with +=. Without the guard, each
                        // initialization would add another copy, and a single raise of the event
                        // would call showRiskTips once per copy.
                        CommonViewModel.AcctMeTalTrustDelEvent += new CommonViewModel.AcctMeTalTrustDelHandle(CommonViewModel_AcctMeTalTrustDelEvent);
                        CommonViewModel.AcctMeTalClickIKhowEvent += new CommonViewModel.AcctMeTalClickIKhowHandle(CommonViewModel_AcctMeTalClickIKhowEvent);
                        Models.AcctMetalValues.isBindEvent = true;
                    }
                }
                
            }
            else
            {
                IsInitSuccess = false;

            }
        }
        /// <summary>
        /// 在显示默认委托范围之前，先弹出风控提示框
        /// </summary>
        /// <returns></returns>
        private bool CommonViewModel_AcctMeTalTrustDelEvent()
        {
            // Returns exactly what showRiskTips reports for code "1"; the if/else only passes that
            // result through.
            if (showRiskTips("1"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 信息确认界面的点击我已知晓的关闭按钮
        /// </summary>
        /// <returns></returns>
        private bool CommonViewModel_AcctMeTalClickIKhowEvent()
        {
            // Same pass-through as the other handler, except that it sends code "2" to
            // showRiskTips.
            if (showRiskTips("2"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 当前商品
        /// </summary>
        public Products CurrentProduct
        {
            get
            {
                return m_CurrentProduct;
            }
            set
            {
                // The field is stored before OnPropertyChanged and the refresh, so listeners and
                // RefreshQuoteDataCurrentProduct both see the new product.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
                // The setter does not compare against the old value, so the quote refresh runs on
                // every set, including reassigning the same product.
                RefreshQuoteDataCurrentProduct();

            }
        }  

        /// <summary>
        /// 金属的单位
        /// </summary>
        public string MetalUnit
        {
            get
            {
                return m_MetalUnit;
            }
            set
            {
                // Always notifies, even when the new unit equals the old one.
                m_MetalUnit = value;
                OnPropertyChanged("MetalUnit");
            }
        }

        /// <summary>
        /// 金属的单位
        /// </summary>
        public string MetalUnit_YDD
        {
            get
            {
                return m_MetalUnit_YDD;
            }
            set
            {
                m_MetalUnit_YDD = value;
                OnPropertyChanged("MetalUnit_YDD");
            }
        }


        /// <summary>
        /// 查询行情体界面的当前选择模式
        /// </summary>
        public string PriceMode
        {
            get
            {
                return m_PriceMode;
            }
            set
            {
                // Only the two AcctMetal products write the chosen mode into the process-wide
                // GlobalValues.RunPriceMode keyed by product name, so the choice survives for
                // those two products; any other product only updates the local field.
                if (CurrentProduct == Products.AcctMetalBuySend)
                {
                    // Update-or-add: Add runs only for a key that is not yet present. For example,
                    // with CurrentProduct = AcctMetalBuySend and no entry yet, the first set adds
                    // an entry under Products.AcctMetalBuySend.ToString(), and any later set
                    // overwrites that same entry.
                    if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalBuySend.ToString()))
                    {
                        GlobalValues.RunPriceMode[Products.AcctMetalBuySend.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPriceMode.Add(Products.AcctMetalBuySend.ToString(), value);
                    }

                }
                else if (CurrentProduct == Products.AcctMetalSendBuy)
                {
                    if (GlobalValues.RunPriceMode.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                    {
                        GlobalValues.RunPriceMode[Products.AcctMetalSendBuy.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPriceMode.Add(Products.AcctMetalSendBuy.ToString(), value);
                    }
                }
                // The local field and the notification are updated for every product, whether or
                // not a GlobalValues entry was written above.
                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        /// <summary>
        /// 图解界面的当前选择模式
        /// </summary>
        public string PicPricePosition
        {
            get
            {
                return m_PicPricePosition;
            }
            set
            {
                // Mirrors PriceMode: the chart price position is kept per product in
                // GlobalValues.RunPicPricePosition, and only for the two AcctMetal products.
                if (CurrentProduct == Products.AcctMetalBuySend)
                {
                    // This uses the same update-or-add pattern as PriceMode, but on the separate
                    // RunPicPricePosition dictionary, so the two choices are stored independently
                    // for each product.
                    if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalBuySend.ToString()))
                    {
                        GlobalValues.RunPicPricePosition[Products.AcctMetalBuySend.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPicPricePosition.Add(Products.AcctMetalBuySend.ToString(), value);
                    }

                }
                else if (CurrentProduct == Products.AcctMetalSendBuy)
                {
                    if (GlobalValues.RunPicPricePosition.ContainsKey(Products.AcctMetalSendBuy.ToString()))
                    {
                        GlobalValues.RunPicPricePosition[Products.AcctMetalSendBuy.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPicPricePosition.Add(Products.AcctMetalSendBuy.ToString(), value);
                    }
                }
                // The shared entry is written before the local field, in the same order the
                // PriceMode setter uses.
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }


        /// <summary>
        /// 报价区域高度
        /// </summary>
        public string QuotaZoneHeight
        {
            get
            {
                return m_QuotaZoneHeight;
            }
            set
            {
                // Unlike PriceMode and PicPricePosition, this setter stores the field before
                // persisting and writes to user configuration instead of GlobalValues.
                m_QuotaZoneHeight = value;
                // AcctMetalBuySend saves under its own user config key and AcctMetalSendBuy under
                // the second key.
                if (CurrentProduct == Products.AcctMetalBuySend)
                {
                    UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalBuySendQuotaZoneHeightKey, value);
                }
                else
                {
                    // Every product other than AcctMetalBuySend lands here. For example, with
                    // CurrentProduct = AcctMetalSendBuy the height is saved under
                    // ACCTMetalSendBuyQuotaZoneHeightKey, and so is the height for any other
                    // product.
                    UserDataUtility.SaveUserDataConfig(UserDataUtility.ACCTMetalSendBuyQuotaZoneHeightKey, value);
                }
                OnPropertyChanged("QuotaZoneHeight");
            }
        }

        /// <summary>
        /// Backing field for isSmallWindowMode; it starts false.
        /// </summary>
        private bool m_isSmallWindowMode = false;
        /// <summary>
        /// 贵金属界面是否是小界面模式
        /// </summary>
        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
            set
            {
                // This setter raises no PropertyChanged, so bindings to isSmallWindowMode itself
                // are not refreshed when it changes.
                m_isSmallWindowMode = value;
                // Pushes the flag onto each quote in Quotes at the moment of the set. Quotes added
                // later, or a new collection assigned through the Quotes setter, do not receive
                // it.
                foreach (Quote quote in Quotes)
                {
                    quote.IsSmallCall = value;
                }

            }
        }
        /// <summary>
        /// Starts at 1. The setter accepts any int without a range check.
        /// </summary>
        private int m_Search_ChangeItem = 1;
        /// <summary>
        /// 贵金属查询行情的行情区域单双动作切换标记
        /// </summary>
        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            set { m_Search_ChangeItem = value; OnPropertyChanged("Search_ChangeItem"); }
        }
        /// <summary>
        /// 贵金属报价内容列表
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        /// <summary>
        /// 贵金属报价内容列表
        /// </summary>
        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            // Replacing the whole collection raises a notification, while additions and removals
            // inside it are reported by ObservableCollection itself.
            set { m_Quotes = value; OnPropertyChanged("Quotes"); }

        }
        /// <summary>
        /// 图解界面
        /// </summary>
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();
        /// <summary>
        /// 图解界面
        /// </summary>
        public ObservableCollection<Quote> QuotesForPic
        {
            get { return m_QuotesForPic; }
            set { m_QuotesForPic = value; OnPropertyChanged("QuotesForPic"); }

        }

        /// <summary>
        /// 报价区域显示标记(可见或隐藏)
        /// </summary>
        private Visibility m_IsShowQuote = Visibility.Collapsed;
        /// <summary>
        /// 报价区域显示标记(可见或隐藏)
        /// </summary>
        public Visibility IsShowQuote
        {
            get { return m_IsShowQuote; }
            set { m_IsShowQuote = value; OnPropertyChanged("IsShowQuote"); }
        }

        /// <summary>
        /// 当前选择商品
        /// </summary>
        public Quote Quote_SelectedProduct
        {
            get
            {
                return m_Quote_SelectedProduct;
            }
            set
            {
                // Forces the amount-focus flag back to true before the trade info is set up for
                // the newly chosen quote.
                Trade_TransAmtFocus = true;
                // SetTradeInfo runs before the field is assigned. During that call,
                // Quote_SelectedProduct still returns the previous quote, and the new one is
                // available only through the parameter.
                SetTradeInfo(value);
                m_Quote_SelectedProduct = value;
                // The notification fires only after SetTradeInfo returns, so listeners react once
                // the trade setup for the new quote has run.
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }
        /// <summary>
        /// 交易账户卡（账）号（和范围）
        /// </summary>
        private string m_Account_CardAcctNo = string.Empty;

        public string Account_CardAcctNo
        {
            get { return m_Account_CardAcctNo; }
            set { m_Account_CardAcctNo = value; OnPropertyChanged("Account_CardAcctNo"); }
        }

        /// <summary>
        /// 贵金属账户说明-资金账户
        /// </summary>
        public string Account_CardAcctNoCaption
        {
            get {
                // Evaluated on every read from GlobalValues.IsSimulationInterface. No notification
                // fires if that flag changes, so a bound label keeps its old text until the
                // binding reads it again.
                if (GlobalValues.IsSimulationInterface)
                    return "模拟资金账户：";
                else
                    return "资金账户卡（账）号：";
                 }
            // The empty setter ignores assignments, so a two-way binding can write to it without
            // effect.
            set { }
        }
        /// <summary>
        /// 贵金属账户说明-人民币保证金比例
        /// </summary>
        public string Account_RMBproportionTxt
        {
            get {
                // This uses the same simulation switch as Account_CardAcctNoCaption to choose
                // between the simulated and the real label; the USD label below follows the same
                // pattern.
                if (GlobalValues.IsSimulationInterface)
                    return "模拟人民币保证金比例：";
                else 
                    return "人民币保证金比例：";
                }
            set { }
        }

        /// <summary>
        /// 贵金属账户说明-美元保证金比例
        /// </summary>
        public string Account_USDproportionTxt
        {
            get
            {
                if (GlobalValues.IsSimulationInterface)
                    return "模拟美元保证金比例：";
                else 
                    return "美元保证金比例：";
            }
            set { }
        }
       
        /// <summary>
        /// 交易账户编号
        /// </summary>
        private string m_Account_No = string.Empty;

        public string Account_No
        {
            get { return m_Account_No; }
            set { m_Account_No = value; OnPropertyChanged("Account_No"); }
        }
        /// <summary>
        /// 账户余额掩藏
        /// </summary>
        private Visibility m_Account_BalanceVisibility = Visibility.Visible;

        public Visibility Account_BalanceVisibility
        {
            get
            {
                return m_Account_BalanceVisibility;
            }
            // Becoming Visible first clears Account_Balance to "", which raises its own
            // notification. Collapsed or Hidden leaves the text untouched. For example, going from
            // Collapsed to Visible empties the balance text before Account_BalanceVisibility
            // notifies.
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
        /// <summary>
        /// 交易账户余额
        /// </summary>
        private string m_Account_Balance = string.Empty;

        public string Account_Balance
        {
            get { return m_Account_Balance; }
            set { m_Account_Balance = value; OnPropertyChanged("Account_Balance"); }
        }
        /// <summary>
        /// 账户余额显示标记(可见或隐藏)
        /// </summary>
        private Visibility m_Account_BalanceShow = Visibility.Visible;
        /// <summary>
        /// 账户余额显示标记(可见或隐藏)
        /// </summary>
        public Visibility Account_BalanceShow
        {
            get { return m_Account_BalanceShow; }
            set { m_Account_BalanceShow = value; OnPropertyChanged("Account_BalanceShow"); }
        }

        public Visibility SubAccount_Show
        {
            get {
                // Collapsed in the simulation interface and Visible otherwise, evaluated on each
                // read.
                if (GlobalValues.IsSimulationInterface)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            // The empty setter drops writes, matching the caption properties above.
            set {}
        }

        /// <summary>
        /// 止损止赢短信通知区域显示标记(模拟环境下隐藏)
        /// </summary>
        public Visibility StayTradeControl_SMSConfirmShow
        {
            // This property is get-only; unlike the captions above it has no setter, so only
            // one-way bindings can use it.
            get
            {
                if (GlobalValues.IsSimulationInterface)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// 人民币保证金交易账户余额
        /// </summary>
        private double m_RMBAccount_GuaraBalance = -1;

        /// <summary>
        /// Holds the numeric balance, which starts at -1 from its initializer. The display text
        /// lives separately in RMBAccount_GuaraBalanceForShow, and this setter does not update it.
        /// </summary>
        public double RMBAccount_GuaraBalance
        {
            get { return m_RMBAccount_GuaraBalance; }
            set { m_RMBAccount_GuaraBalance = value; OnPropertyChanged("RMBAccount_GuaraBalance"); }
        }
        /// <summary>
        /// 人民币保证金交易账户余额
        /// </summary>
        private string m_RMBAccount_GuaraBalanceForShow = string.Empty;

        public string RMBAccount_GuaraBalanceForShow
        {
            get { return m_RMBAccount_GuaraBalanceForShow; }
            set { m_RMBAccount_GuaraBalanceForShow = value; OnPropertyChanged("RMBAccount_GuaraBalanceForShow"); }
        }
        /// <summary>
        /// 人民币保证金交易账户余额
        /// </summary>
        private string m_RMBAccount_GuaraBalance_CurrName = string.Empty;

        public string RMBAccount_GuaraBalance_CurrName
        {
            get { return m_RMBAccount_GuaraBalance_CurrName; }
            set { m_RMBAccount_GuaraBalance_CurrName = value; OnPropertyChanged("RMBAccount_GuaraBalance_CurrName"); }
        }
        /// <summary>
        /// 账户余额掩藏
        /// </summary>
        private Visibility m_RMBAccount_GuaraBalanceVisibility = Visibility.Visible;

        public Visibility RMBAccount_GuaraBalanceVisibility
        {
            get
            {
                return m_RMBAccount_GuaraBalanceVisibility;
            }
            set
            {
                // Same rule as Account_BalanceVisibility: becoming Visible clears
                // RMBAccount_GuaraBalanceForShow first, and other values leave the text as it is.
                if (value == Visibility.Visible)
                {
                    RMBAccount_GuaraBalanceForShow = "";
                }
                m_RMBAccount_GuaraBalanceVisibility = value;
                OnPropertyChanged("RMBAccount_GuaraBalanceVisibility");
            }
        }

        /// <summary>
        /// 美元保证金交易账户余额
        /// </summary>
        private double m_USDAccount_GuaraBalance = -1;

        /// <summary>
        /// USD counterpart of RMBAccount_GuaraBalance. It also starts at -1, and its display text
        /// is kept separately in USDAccount_GuaraBalanceForShow.
        /// </summary>
        public double USDAccount_GuaraBalance
        {
            get { return m_USDAccount_GuaraBalance; }
            set { m_USDAccount_GuaraBalance = value; OnPropertyChanged("USDAccount_GuaraBalance"); }
        }
        /// <summary>
        /// 美元保证金交易账户余额
        /// </summary>
        private string m_USDAccount_GuaraBalanceForShow = string.Empty;

        public string USDAccount_GuaraBalanceForShow
        {
            get { return m_USDAccount_GuaraBalanceForShow; }
            set { m_USDAccount_GuaraBalanceForShow = value; OnPropertyChanged("USDAccount_GuaraBalanceForShow"); }
        }
        /// <summary>
        /// 美元保证金交易账户余额
        /// </summary>
        private string m_USDAccount_GuaraBalance_CurrName = string.Empty;

        public string USDAccount_GuaraBalance_CurrName
        {
            get { return m_USDAccount_GuaraBalance_CurrName; }
            set { m_USDAccount_GuaraBalance_CurrName = value; OnPropertyChanged("USDAccount_GuaraBalance_CurrName"); }
        }
        /// <summary>
        /// 保证金交易账户余额币种
        /// </summary>
        private string m_USDAccount_GuaraBalance_CashSign = string.Empty;

        /// <summary>
        /// 账户余额掩藏
        /// </summary>
        private Visibility m_USDAccount_GuaraBalanceVisibility = Visibility.Visible;

        /// <summary>
        /// 保证金交易账户余额显示标记(可见或隐藏)
        /// </summary>
        private Visibility m_Account_GuaraBalanceShow = Visibility.Visible;
        /// <summary>
        /// 交易账号
        /// </summary>
        private string m_Account_AcctNo = string.Empty;
        /// <summary>
        /// 资金账户账号
        /// </summary>
        private string m_Account_MarginAcctNum = string.Empty;
         /// <summary>
        /// 开户日期
        /// </summary>
        private string m_OpenDate = string.Empty;
        /// <summary>
        /// 账户人民币保证金比例
        /// </summary>
        private string m_Account_RMBproportion = string.Empty;
        /// <summary>
        /// 账户币种为"美元"账户保证金比例
        /// </summary>
        private string m_Account_USDproportion = string.Empty;

        /// <summary>
        /// 刷新成交参考均价
        /// </summary>
        private string m_Trade_TradeAvgPrice = string.Empty;
        /// <summary>
        /// 刷新成交参考均价
        /// </summary>
        private string m_Trade_TradeAvgPriceYDD1 = string.Empty;
        /// <summary>
        /// Average-price texts for YDD2 through YDD4, parallel to the YDD1 field above; all start
        /// empty.
        /// </summary>
        private string m_Trade_TradeAvgPriceYDD2 = string.Empty;
        private string m_Trade_TradeAvgPriceYDD3 = string.Empty;
        private string m_Trade_TradeAvgPriceYDD4 = string.Empty;
        /// <summary>
        /// 非自动调价状态/ 轮询调价状态下点击成交按钮, 界面转换到下单确认界面 标记
        /// </summary>
        private bool m_TradeType = true;
        /// <summary>
        /// 自动调价区域中的非自动调价状态/ 轮询调价状态下点击成交按钮, 界面转换到下单确认界面 标记
        /// </summary>
        private bool m_TradeRegionTradeType = true;
        /// <summary>
        /// 是否是默认的商品——默认标记为“true”（默认产品：白银T+D上海平均价）
        /// </summary>
        private bool m_IsDefaultProduct = true;
        /// <summary>
        /// 判断是否有值
        /// </summary>
        private int m_DefaultProductPosition = 0;
        /// <summary>
        /// 行情显示成交区域的显示标记(可见或隐藏)
        /// </summary>
        private Visibility m_Trade_IsTradeShow = Visibility.Visible;
        /// <summary>
        /// 空产品提示可见性
        /// </summary>
        private Visibility m_Trade_IsEmptyProductShow = Visibility.Collapsed;
        /// <summary>
        /// 结算币种
        /// </summary>
        private string m_Trade_CurrName = "";
        /// <summary>
        /// 结算币种
        /// </summary>
        private string m_Trade_CurrName_YDD = "";
        /// <summary>
        /// 最低委托量，只取数值比如"1"
        /// </summary>
        private string m_Trade_MinAmt = string.Empty;
        /// <summary>
        /// 最低委托量，只取数值比如"1"
        /// </summary>
        private string m_Trade_MinAmtYDD1 = string.Empty;
        /// <summary>
        /// Minimum-amount texts for YDD2 through YDD4, each kept separately per variant and
        /// starting empty.
        /// </summary>
        private string m_Trade_MinAmtYDD2 = string.Empty;
        private string m_Trade_MinAmtYDD3 = string.Empty;
        private string m_Trade_MinAmtYDD4 = string.Empty;
        /// <summary>
        /// 委托步长，只取数值比如"1"
        /// </summary>
        private string m_Trade_Step = string.Empty;
        /// <summary>
        /// 委托步长，只取数值比如"1"
        /// </summary>
        private string m_Trade_StepYDD1 = string.Empty;
        /// <summary>
        /// Step texts for YDD2 through YDD4, parallel to m_Trade_StepYDD1.
        /// </summary>
        private string m_Trade_StepYDD2 = string.Empty;
        private string m_Trade_StepYDD3 = string.Empty;
        private string m_Trade_StepYDD4 = string.Empty;
        /// <summary>
        /// 当前任务为买入/卖出任务标记（买入：true/卖出：false）
        /// </summary>
        private bool m_Trade_Orientation = true;
        /// <summary>
        /// 货币符号
        /// </summary>
        private string m_Trade_CashSign = "1";
        /// <summary>
        /// 结算币种前缀：人民币--"￥", "美元"--"$", 非人民币币种--”币种名称“，非美元币种--”币种名称“
        /// </summary>
        private Visibility m_Trade_CashSignVisibility = Visibility.Visible;
        /// <summary>
        /// 结算币种显示精度小数点位数
        /// </summary>
        private int m_Trade_SettleCurrPre = 0;
        /// <summary>
        /// 现货当前商品币种显示精度小数点位数
        /// </summary>
        private int m_Trade_CurrPre = 0;

        /// <summary>
        /// Currency precision for the YDD variants starts at 0 decimal places, while the price
        /// precision fields for the same variants start at 2.
        /// </summary>
        private int m_Trade_CurrPreYDD1 = 0;
        private int m_Trade_CurrPreYDD2 = 0;
        private int m_Trade_CurrPreYDD3 = 0;
        private int m_Trade_CurrPreYDD4 = 0;
        /// <summary>
        /// 现货当前商品价格显示精度小数点位数
        /// </summary>
        private int m_Trade_ProPre = 0;
        /// <summary>
        /// 起售TSPlus当前币种显示精度小数点位数。
        /// </summary>
        private int m_Trade_ProPreYDD1 = 2;
        /// <summary>
        /// The price-precision defaults for YDD2 through YDD4 are 2, the same as YDD1, whereas
        /// m_Trade_ProPre starts at 0.
        /// </summary>
        private int m_Trade_ProPreYDD2 = 2;
        private int m_Trade_ProPreYDD3 = 2;
        private int m_Trade_ProPreYDD4 = 2;
        /// <summary>
        /// 成交量
        /// </summary>
        private string m_Trade_TransAmt = string.Empty;
        /// <summary>
        /// 成交量
        /// </summary>
        private string m_Trade_TransAmtYDD1 = string.Empty;
        /// <summary>
        /// Amount texts for YDD2 through YDD4, one per variant so each input keeps its own value.
        /// </summary>
        private string m_Trade_TransAmtYDD2 = string.Empty;
        private string m_Trade_TransAmtYDD3 = string.Empty;
        private string m_Trade_TransAmtYDD4 = string.Empty;
        /// <summary>
        /// 结算币种名称可见性
        /// </summary>
        private Visibility m_Trade_CurrNameVisibility = Visibility.Collapsed;
        /// <summary>
        /// 外汇币种显示标记(可见或隐藏)
        /// </summary>
        private Visibility m_Trade_FaCurrNameVisibility = Visibility.Visible;
        /// <summary>
        /// 上涨价格
        /// </summary>
        private string m_Trade_CapPrice = string.Empty;
        /// <summary>
        /// Cap-price texts, one for each suffix used elsewhere in this class (HL, ZS, XH, CF, YDD);
        /// all start empty.
        /// </summary>
        private string m_Trade_CapPriceHL = string.Empty;
        private string m_Trade_CapPriceZS = string.Empty;
        private string m_Trade_CapPriceXH = string.Empty;
        private string m_Trade_CapPriceCF = string.Empty;
        private string m_Trade_CapPriceYDD = string.Empty;

        /// <summary>
        /// 最大成交量
        /// </summary>
        private string m_Trade_MaxTradeAmt = string.Empty;
        /// <summary>
        /// 最大成交量
        /// </summary>
        private string m_Trade_MaxTradeAmtYDD1 = string.Empty;
        /// <summary>
        /// Maximum-amount texts for YDD2 through YDD4, parallel to the YDD1 field.
        /// </summary>
        private string m_Trade_MaxTradeAmtYDD2 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD3 = string.Empty;
        private string m_Trade_MaxTradeAmtYDD4 = string.Empty;
        /// <summary>
        /// 最大成交量点击标记
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility = Visibility.Visible;
        /// <summary>
        /// 最大成交量点击标记
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD1 = Visibility.Visible;
        /// <summary>
        /// Maximum-amount visibility flags for YDD2 through YDD4; like YDD1 they all start Visible.
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD2 = Visibility.Visible;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD3 = Visibility.Visible;
        private Visibility m_Trade_MaxTradeAmtVisibility_YDD4 = Visibility.Visible;
        /// <summary>
        /// 较优价格查询状态
        /// </summary>
        public E_FavourablePriceQueryStatus m_FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.Default;
        /// <summary>
        /// 2012/11/12-新增字段：较优价格
        /// </summary>
        private Visibility m_Trade_FavourableTradePrice_Panel_Visibility = Visibility.Collapsed;
        /// <summary>
        /// 较优价格查询入口
        /// </summary>
        private Visibility m_Trade_FavourableTradePrice_Link_Visibility = Visibility.Visible;
        /// <summary>
        /// 较优价格结果
        /// </summary>
        private Visibility m_Trade_FavourableTradePrice_Result_Visibility = Visibility.Collapsed;
        /// <summary>
        /// 较优价格明细
        /// </summary>
        private Visibility m_Trade_FavourableAmountDetail_Visibility = Visibility.Collapsed;
        /// <summary>
        /// 较优价格时的成交量（单位为 克/公斤）
        /// </summary>
        private string m_Trade_FavourableTradeAmount = string.Empty;
        /// <summary>
        /// 成交市场平均价格明细
        /// </summary>
        private string m_Trade_FavourableAmountDetail = string.Empty;

        /// <summary>
        /// 刷新成交参考均价Visibility
        /// </summary>
        private Visibility m_Trade_TradeAvgPriceVisibility = Visibility.Visible;
        /// <summary>
        /// 刷新成交参考均价Visibility
        /// </summary>
        private Visibility m_Trade_TradeAvgPriceVisibility_YDD1 = Visibility.Visible;
        /// <summary>
        /// Average-price visibility flags for YDD2 through YDD4; all start Visible.
        /// </summary>
        private Visibility m_Trade_TradeAvgPriceVisibility_YDD2 = Visibility.Visible;
        private Visibility m_Trade_TradeAvgPriceVisibility_YDD3 = Visibility.Visible;
        private Visibility m_Trade_TradeAvgPriceVisibility_YDD4 = Visibility.Visible;
        /// <summary>
        /// 为了便于重取上下限而设置
        /// </summary>
        private bool m_Trade_TransAmtFocus = true;
        /// <summary>
        /// Starts false, unlike the amount-focus flags above and below, which all start true.
        /// </summary>
        private bool m_Trade_TransAmt_ControlIsFocus = false;
        /// <summary>
        /// 为了便于重取上下限而设置
        /// </summary>
        private bool m_Trade_TransAmtFocusYDD1 = true;
        /// <summary>
        /// Focus flags for YDD2 through YDD4, starting true like the YDD1 flag.
        /// </summary>
        private bool m_Trade_TransAmtFocusYDD2 = true;
        private bool m_Trade_TransAmtFocusYDD3 = true;
        private bool m_Trade_TransAmtFocusYDD4 = true;
        /// <summary>
        /// 较优成交价
        /// </summary>
        private string m_RealTimeTrade_TradePrice = "";
        /// <summary>
        /// 较优成交价
        /// </summary>
        private string m_RealTimeTrade_TradePrice_YDD1 = "";
        /// <summary>
        /// Trade-price texts for YDD2 through YDD4; they start as "" like the YDD1 field.
        /// </summary>
        private string m_RealTimeTrade_TradePrice_YDD2 = "";
        private string m_RealTimeTrade_TradePrice_YDD3 = "";
        private string m_RealTimeTrade_TradePrice_YDD4 = "";
        /// <summary>
        /// 站内成交总额
        /// </summary>
        private string m_Trade_TotalPrice = string.Empty;
        /// <summary>
        /// 区分list和single操作币种List
        /// </summary>
        private bool m_Trade_Reset = false;
        /// <summary>
        /// Starts false, the same as m_Trade_Reset.
        /// </summary>
        private bool m_Trade_ResetWithoutTradeStay = false;
        /// <summary>
        /// 止损止赢买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_HL = string.Empty;
        /// <summary>
        /// 止损止赢卖出价格
        /// </summary>
        private string m_Trade_StayTransPrice_ZS = string.Empty;
        /// <summary>
        /// 止损止赢买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_HL_Add = string.Empty;
        /// <summary>
        /// 止损止赢卖出价格
        /// </summary>
        private string m_Trade_StayTransPrice_ZS_Add = string.Empty;
        /// <summary>
        /// 限价买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_XH1 = string.Empty;
        /// <summary>
        /// 限价买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_XH2 = string.Empty;
        /// <summary>
        /// 限价卖出价格
        /// </summary>
        private string m_Trade_StayTransPrice_CF1 = string.Empty;
        /// <summary>
        /// 限价卖出价格
        /// </summary>
        private string m_Trade_StayTransPrice_CF2 = string.Empty;
        /// <summary>
        /// 限价买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_YDD1 = string.Empty;
        /// <summary>
        /// 限价买入价格
        /// </summary>
        private string m_Trade_StayTransPrice_YDD2 = string.Empty;
        /// <summary>
        /// Price texts for YDD3 and YDD4, parallel to the YDD1 and YDD2 fields above.
        /// </summary>
        private string m_Trade_StayTransPrice_YDD3 = string.Empty;
        private string m_Trade_StayTransPrice_YDD4 = string.Empty;
        /// <summary>
        /// 站外交易--止损止赢签约总额
        /// </summary>
        private string m_Trade_TotalPriceHL = string.Empty;
        /// <summary>
        /// 站外交易--止损止赢签约总额
        /// </summary>
        private string m_Trade_TotalPriceZS = string.Empty;
        /// <summary>
        /// 站外交易--限价买入签约总额
        /// </summary>
        private string m_Trade_TotalPriceXH = string.Empty;
        /// <summary>
        /// 站外交易--限价卖出签约总额
        /// </summary>
        private string m_Trade_TotalPriceCF = string.Empty;
        /// <summary>
        /// 站外交易--限价买入签约总额
        /// </summary>
        private string m_Trade_TotalPriceYDD = string.Empty;

        /// <summary>
        /// 选中短信通知
        /// </summary>
        private bool m_StayTrade_SMSConfirm = false;
        /// <summary>
        /// 短信通知
        /// </summary>
        private string m_StayTrade_MobileNo = string.Empty;
        /// <summary>
        /// 短信通知
        /// </summary>
        private string m_RealStayTrade_MobileNo = string.Empty;
        /// <summary>
        /// 短信费用
        /// </summary>
        private string m_StayTrade_SMSFee = string.Empty;
        /// <summary>
        /// 短信费用币种
        /// </summary>
        private string m_StayTrade_SMSFeeName = string.Empty;
        /// <summary>
        /// 签约总额
        /// </summary>
        private string m_StayTrade_TotalPriceHL = string.Empty;
        /// <summary>
        /// 签约总额
        /// </summary>
        private string m_StayTrade_TotalPriceZS = string.Empty;
        /// <summary>
        /// 签约总额
        /// </summary>
        private string m_StayTrade_TotalPriceXH = string.Empty;
        /// <summary>
        /// 签约总额
        /// </summary>
        private string m_StayTrade_TotalPriceCF = string.Empty;
        /// <summary>
        /// 签约总额
        /// </summary>
        private string m_StayTrade_TotalPriceYDD = string.Empty;

        /// <summary>
        /// The HL, ZS and ZJ currency-name flags start Collapsed, while the XH, CF and YDD flags
        /// start Visible.
        /// </summary>
        private Visibility m_StayTrade_CurrNameVisibilityHL = Visibility.Collapsed;
        private Visibility m_StayTrade_CurrNameVisibilityZS = Visibility.Collapsed;
        private Visibility m_StayTrade_CurrNameVisibilityZJ = Visibility.Collapsed;
        private Visibility m_StayTrade_CurrNameVisibilityXH = Visibility.Visible;
        private Visibility m_StayTrade_CurrNameVisibilityCF = Visibility.Visible;
        private Visibility m_StayTrade_CurrNameVisibilityYDD = Visibility.Visible;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceHLFocus = true;
        /// <summary>
        /// 委托卖出价
        /// </summary>
        private bool m_StayTrade_StayTransPriceZSFocus = true;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceHLAddFocus = true;
        /// <summary>
        /// 委托卖出价
        /// </summary>
        private bool m_StayTrade_StayTransPriceZSAddFocus = true;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceXHFocus = true;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceXHSFocus = true;
        /// <summary>
        /// 委托卖出价
        /// </summary>
        private bool m_StayTrade_StayTransPriceCFFocus = true;
        /// <summary>
        /// 委托卖出价
        /// </summary>
        private bool m_StayTrade_StayTransPriceCFSFocus = true;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceYDDFocus1 = true;
        /// <summary>
        /// 委托买入价
        /// </summary>
        private bool m_StayTrade_StayTransPriceYDDFocus2 = true;
        /// <summary>
        /// Focus flags for YDD3 and YDD4; they start true like the YDD1 and YDD2 flags.
        /// </summary>
        private bool m_StayTrade_StayTransPriceYDDFocus3 = true;
        private bool m_StayTrade_StayTransPriceYDDFocus4 = true;

        /// <summary>
        /// 止损止赢加挂方向
        /// </summary>
        private string m_StayTrade_AddDirection = "0";
        /// <summary>
        /// 短信通知
        /// </summary>
        private bool m_StayTrade_MobileNoFocus = true;


        /// <summary>
        /// 相应的止损止赢签约的界面的确认按钮是否点击过了
        /// </summary>
        private bool m_StayTrade_IsConfirmClick = false;

        #region 点击成交确认部分
        /// <summary>
        /// 下单确认界面的成交币种, 一定要对应上结算币种名称或者资金账户币种名称的值
        /// </summary>
        private bool m_Trade_CurrencyType = true;
        /// <summary>
        /// 成交确认倒计时
        /// </summary>
        private string m_Trade_LockTimeRemain = string.Empty;
        /// <summary>
        /// 加滞1(查看公告)
        /// </summary>
        private string m_Trade_LockTimeTips = string.Empty;
        /// <summary>
        /// 站内成交结果是否成功标记
        /// </summary>
        private bool m_Trade_IsSuccess = false;
        /// <summary>
        /// 站内成交结果提示信息
        /// </summary>
        private string m_Trade_ResultTipMsg = string.Empty;
        /// <summary>
        /// 站内成交结果成交明细“上面一行”文本
        /// </summary>
        private string m_Trade_ResultSuccessDataUp = string.Empty;
        /// <summary>
        /// 站内成交结果成交明细“下面一行”文本
        /// </summary>
        private string m_Trade_ResultSuccessDataDown = string.Empty;
        #endregion

        /// <summary>
        /// Starts Collapsed.
        /// </summary>
        private Visibility m_IsDrawVisibility = Visibility.Collapsed;

        /// <summary>
        /// 已挂委托内容列表
        /// </summary>
        private List<object> m_Account_Pro = null;

        /// <summary>
        /// 没有已挂委托提示文本
        /// </summary>
        private string m_Account_Pro_NoDataTips = string.Empty;
        /// <summary>
        /// 是否是端“PC”的标识ID
        /// </summary>
        private bool m_Account_Pro_IsPC = false;


        /// <summary>
        /// 已挂委托状态当前项的是否是手机端录单
        /// </summary>
        private bool m_IsQuickTrade = false;

        /// <summary>
        /// 已挂委托撤单确认界面的确认撤单
        /// </summary>
        private string m_Pro_Repeal_LockTimeRemain = string.Empty;
        /// <summary>
        /// 已挂委托撤单确认界面的加滞1（查看公告）
        /// </summary>
        private string m_Pro_Repeal_LockTimeTips = string.Empty;
        /// <summary>
        /// 站内成交结果是否成功
        /// </summary>
        private bool m_Pro_Repeal_IsSuccess = false;
        /// <summary>
        /// 站内撤单结果提示信息
        /// </summary>
        private string m_Pro_Repeal_ResultTipMsg = string.Empty;

        
        /// <summary>
        /// 已挂委托商品校零文本
        /// </summary>
        private string m_ResPro_NoDataTips = string.Empty;
        /// <summary>
        /// 已挂委托商品查询到的商品条数超过配置时，会显示查看更多
        /// </summary>
        private Visibility m_ResPro_MoreFlag = Visibility.Collapsed;

        /// <summary>
        /// 查看更多页面
        /// </summary>
        private string m_ResPro_MorePage = string.Empty;

        /// <summary>
        /// 当前挂单方向 0全部/ 1买入挂单/ 2卖出挂单
        /// </summary>
        private string m_QueryOrderType = "";
        /// <summary>
        /// This public list is created by the field initializer. Every caller shares and can modify
        /// this single instance, and reassigning the field raises no notification.
        /// </summary>
        public System.Collections.Generic.List<string> PicInputField = new System.Collections.Generic.List<string>();
    }

}
