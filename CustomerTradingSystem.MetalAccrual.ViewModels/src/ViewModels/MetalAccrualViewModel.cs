using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Timers;
using System.Data;
using System.Linq;
using System.Windows;
using System.Threading;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Interop;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using Timer = System.Timers.Timer;

namespace CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels
{
    public class MetalAccrualViewModel : ViewModelBase
    {
        #region 字段

        /// <summary>
        /// Polling timer for quotes, created by InitQuoteTimer once InitQuoteData has received at
        /// least one quote; each tick calls GetQuoteData. StopQuoteTimer only stops it, while
        /// DisposeViewModel stops it and drops the reference.
        /// </summary>
        private Timer m_QuoteTimer;
        /// <summary>
        /// Set to true by InitMetalAccrualInfo when the server answers with TradeFlag "2".
        /// InitViewModel resets it to false first and, when it comes back true, skips the quote and
        /// trade setup so that only OpenBrowseUrl is left to show.
        /// </summary>
        public bool IsShowBrowser;
        /// <summary>
        /// Holds ActionPage from the same TradeFlag "2" answer; a later successful load does not
        /// clear it.
        /// </summary>
        public string OpenBrowseUrl;
        /// <summary>
        /// Result of the last InitViewModel run. It is true both for a normal load and for the
        /// browser case, and false only when InitMetalAccrualInfo fails.
        /// </summary>
        public bool IsInitSuccess;
        /// <summary>
        /// Backing field for TradeCommand. It and the other RelayCommand fields below are created
        /// on the first read of their property and then reused.
        /// </summary>
        private RelayCommand m_TradeCommand;
        /// <summary>
        /// Resolved in InitViewModel. It supplies the confirm and result views that are placed in
        /// m_TradeWindow and m_RepealWindow, so InitViewModel must have run before Trade or
        /// ResPro_Repeal is called.
        /// </summary>
        private IModuleService m_MetalAccrualModuleService;
        /// <summary>
        /// Also resolved in InitViewModel. It opens web pages and menu pages and, in OnDraw, gives
        /// access to the main window.
        /// </summary>
        private IModuleService m_TransShellModuleService;
        /// <summary>
        /// Modal popup for one trade. Trade creates it with the confirm view, TradeResult swaps in
        /// the result view, and the countdown expiry, OnTradeConfirm_Cancel, OnTradeResult_Done and
        /// OnDraw close it. A new window is created for each submission the server accepts in the
        /// first step.
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// One-second countdown shared by all trade popups. InitLockPriceTimer creates it once and
        /// restarts it for each submission. It is stopped by the confirm command, by the window's
        /// close handler and when the count reaches zero.
        /// </summary>
        private Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// Seconds left in the current price lock. InitLockPriceTimer copies Trade_LockTime into it
        /// and each tick decrements it.
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;
        /// <summary>
        /// Popup for stopping a regular accrual agreement. ResPro_Repeal opens it with the confirm
        /// view and RepealResult replaces that with the result view.
        /// </summary>
        private CTSEjectWindow m_RepealWindow;
        /// <summary>
        /// Product ID captured by ResPro_Repeal and sent later by RepealResult, which links the two
        /// steps across the user's confirmation.
        /// </summary>
        private string m_Repeal_productId;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;
        private RelayCommand m_ResPro_MoreCommand;
        private RelayCommand m_Draw_Command;
        /// <summary>
        /// Read by isTradeInputAllEmpty and OnDraw to choose their small-window paths.
        /// </summary>
        public bool isSmallWindowMode = false;   // 是否正在小窗模式
        /// <summary>
        /// True only after Quote_Register returned 0 in InitQuoteData. DisposeViewModel releases
        /// the subscription only in that case and then resets the flag.
        /// </summary>
        private bool m_IsRegQuote = false;
        /// <summary>
        /// Input entries from the image layout. Any entry makes isTradeInputAllEmpty report
        /// non-empty; ClearTradeInput empties the list and DisposeViewModel sets it to null.
        /// </summary>
        public List<string> PicInputField = new List<string>();
        /// <summary>
        /// Product IDs from the qualification list joined with "|"; for example, IDs A and B give
        /// "A|B". It is used for the quote subscription, for FromQuotas quote requests and for
        /// unsubscribing, and stays empty if the list had no products.
        /// </summary>
        private string m_RegProductList = string.Empty;
        public bool isSmallModeResetProduct = true;       // 标志位
        public bool LoadWithoutReset;       // 标志位
        /// <summary>
        /// Draw page address from a successful purchase result whose IsDraw is "1". OnDraw opens
        /// it, or only logs when it is empty.
        /// </summary>
        private string DrawUrl = string.Empty;
        #endregion

        #region 属性

        /// <summary>
        /// 当前产品类型（实物金、虚拟金、纸黄金）
        /// </summary>
        private Products m_CurrentProduct;

        /// <summary>
        /// 当前产品单位
        /// </summary>
        private string m_PreciousGoldUnit = "克"; // 本方法只调用 InitViewModel()中 第一次初始化才赋值， 不能从服务器那 否则可能会出现 活期和纸黄金同时申请时， 展示不一致

        #region 边框/按钮/行情区域

        /// <summary>
        /// "0" selects the text-only layout and "1" text plus image, as the property comment says.
        /// In small-window mode isTradeInputAllEmpty uses it to decide which inputs count.
        /// </summary>
        private string m_PriceMode = "1";

        /// <summary>
        /// Layout of the image price list: entries separated by "###", each either a product ID or
        /// "productID|flag". GetQuoteData reads it only on the first successful quote load.
        /// </summary>
        private string m_PicPricePosition = string.Empty;

        /// <summary>
        /// Height of the quote area, kept as a string. Each set writes it to user data through
        /// UserDataUtility.
        /// </summary>
        private string m_QuotaZoneHeight = "";

        /// <summary>
        /// 行情区域的隐藏/展示
        /// </summary>
        private Visibility m_IsShowQuote = Visibility.Collapsed;

        /// <summary>
        /// OnTradeResult_Done and OnRepealResult_Done switch this to 2 or 3 after a successful
        /// trade or repeal when the matching page is active.
        /// </summary>
        private int m_Search_ChangeItem = 1; // 1：委托交易区域  2：积存交易区域  3：撤单区域

        #endregion

        /// <summary>
        /// 积存金产品行情列表，用于绑定行情区域和产品列表(交易区域)
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();

        /// <summary>
        /// Holds the same Quote objects as m_Quotes, ordered by PicPricePosition for the image
        /// layout. It is filled only on the first load, so later refreshes reach its items through
        /// the shared instances.
        /// </summary>
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();

        /// <summary>
        /// Last quote the user picked. The setter hands it to SetTradeInfo before storing it.
        /// </summary>
        private Quote m_Quote_SelectedProduct;

        #region 积存金账户信息

        /// <summary>
        /// Card account number, account number and open date come from MetalAccrualValues through
        /// GetAccountData. The balance comes from GetAccount_Balance_Handle.
        /// </summary>
        private string m_Account_CardAcctNo = string.Empty;
        private string m_Account_AcctNo = string.Empty;
        private string m_Account_OpenDate = string.Empty;
        private string m_Account_Balance = string.Empty;
        /// <summary>
        /// Gates the background holdings lookup that the TradeType and Trade_SelectedProduct
        /// setters start when switching to redemption. When false, the redemption balance fields
        /// stay blank.
        /// </summary>
        public bool isSeachPro = true; // 是否初始化查询产品
        /// <summary>
        /// Setting the property to Visible also clears Account_Balance; see the property setter.
        /// </summary>
        private Visibility m_Account_BalanceVisibility;
        private Visibility m_Account_BalanceShow;

        #endregion

        #region 积存金交易

        /// <summary>
        /// 积存方式
        /// </summary>
        private E_AccrualType m_AccrualType = E_AccrualType.ByAmount;

        /// <summary>
        /// 积存方向
        /// </summary>
        private bool m_TradeType = true;

        /// <summary>
        /// 普通积存方式
        /// </summary>
        private E_AccrualType m_TradeRegionAccrualType = E_AccrualType.ByAmount;

        /// <summary>
        /// 普通积存方向
        /// </summary>
        private bool m_TradeRegionTradeType = true;

        /// <summary>
        /// After InitTradeData or ResetProduct this is the same list object as
        /// MetalAccrualValues.MetalAccrualTradeProducts, so the Clear call in DisposeViewModel
        /// empties it too.
        /// </summary>
        private List<MetalAccrualTradeProduct> m_TradeProducts;

        /// <summary>
        /// Product shown in the trade area. Its setter copies limits and precisions into the fields
        /// below and refreshes the price or the holdings.
        /// </summary>
        private MetalAccrualTradeProduct m_Trade_SelectedProduct;

        /// <summary>
        /// 交易区域的隐藏/展示
        /// </summary>
        private Visibility m_Trade_IsTradeShow;

        private Visibility m_Trade_IsEmptyProductShow = Visibility.Collapsed;

        /// <summary>
        /// Decimal places for the settlement currency, the traded currency and the product
        /// quantity. They are parsed from the selected product's settleCurrPre, currPre and proPre
        /// strings, and each keeps its previous value when its string is not an integer.
        /// </summary>
        private int m_Trade_SettleCurrPre;
        private int m_Trade_CurrPre = 0;
        private int m_Trade_ProPre;
        /// <summary>
        /// 交易区域显示 交易数量的单位（张、克）
        /// </summary>
        private string m_Trade_CurrName = "";
        /// <summary>
        /// Purchase and redemption limits copied as strings from the selected product for display.
        /// The checks in Trade read the product object itself, not these fields.
        /// </summary>
        private string m_Trade_MinAmt = string.Empty;
        private string m_Trade_MinQty = string.Empty;
        private string m_Trade_activeAmtMingm = string.Empty;
        private string m_Trade_currentPrice = string.Empty;
        private string m_Trade_Step = string.Empty;
        private string m_Trade_StepQty = string.Empty;
        private string m_ReddemTrade_MinAmt = string.Empty;
        private string m_ReddemTrade_Step = string.Empty;


        /// <summary>
        /// 交易区域显示的当前价格
        /// </summary>
        private string m_AccrualTrade_TradePrice = string.Empty;

        /// <summary>
        /// 交易区域输入的积存金额
        /// </summary>
        private string m_Trade_TransAmt = string.Empty;

        /// <summary>
        /// 交易区域输入的积存份额
        /// </summary>
        private string m_Trade_TransShare = string.Empty;

        /// <summary>
        /// The focus setters call OnPropertyChanged on every set, even when the value is already
        /// true. Assigning true again after a rejected input therefore raises a fresh notification
        /// for the bound view.
        /// </summary>
        private bool m_Trade_TransAmtFocus = true;

        private bool m_Trade_TransShareFocus = true;

        /// <summary>
        /// 交易区域输入的营销代码
        /// </summary>
        private string m_Trade_TransCode = string.Empty;

        private bool m_Trade_TransCodeFocus = true;

        /// <summary>
        /// 交易区域计算的总价
        /// </summary>
        private string m_Trade_TotalPrice = string.Empty;
        /// <summary>
        /// Shows or hides the currency symbol next to the amount. The trial-calculation methods set
        /// it to Visible on entry and to Collapsed when they reject the input.
        /// </summary>
        private Visibility m_Trade_CurrNameVisibility;

        /// <summary>
        /// 交易区域清空输入项
        /// </summary>
        private bool m_Trade_Reset = false;

        /// <summary>
        /// 账户余额
        /// </summary>
        private string m_TradeAccount_Balance = string.Empty;

        /// <summary>
        /// 账户可用余额
        /// </summary>
        private string m_TradeAccount_AvailBalance = string.Empty;

        /// <summary>
        /// Sell rate of the selected product, copied from the matching Quote when the redemption
        /// side is chosen.
        /// </summary>
        private string m_AccrualTrade_sellRate = string.Empty;

        /// <summary>
        /// 交易区域加权均价
        /// </summary>
        private string m_AccrualTrade_AvgPrice = string.Empty;

        /// <summary>
        /// Setting it to Visible clears AccrualTrade_AvgPrice. GetAvgPrice sets it to Collapsed
        /// after it fills the price.
        /// </summary>
        private Visibility m_Average_AccrualVisibility;

        /// <summary>
        /// 交易区域积存交易确认区域显示的确认数据
        /// </summary>
        private string m_Trade_Confirm;

        /// <summary>
        /// 交易区域倒计时显示。“已锁价”或者倒计时
        /// </summary>
        private bool m_Trade_IsLockPrice = false;

        /// <summary>
        /// Seconds the price stays locked, parsed from SaleTime in the first trade response.
        /// </summary>
        private int m_Trade_LockTime = 0;

        /// <summary>
        /// Countdown text: "00:" plus the seconds with at least two digits, so 30 gives "00:30".
        /// </summary>
        private string m_Trade_LockTimeRemain = string.Empty;

        /// <summary>
        /// Message shown when the countdown reaches zero, just before the trade popup is closed.
        /// </summary>
        private string m_Trade_LockTimeTips = string.Empty;

        /// <summary>
        /// Outcome of the second trade step. OnTradeResult_Done reads it to decide which search tab
        /// to show and whether to reset cached holdings.
        /// </summary>
        private bool m_Trade_IsSuccess = false;

        private string m_Trade_ResultTipMsg = string.Empty;

        /// <summary>
        /// 交易区域图片/单图模式下 交易涉及的字段输入区域 右侧图片的展示/隐藏
        /// </summary>
        private Visibility m_IsDrawVisibility = Visibility.Collapsed;

        #endregion

        #region 我的积存

        /// <summary>
        /// Cached holdings from GetProData: a three-item list of DataTable, column headers and
        /// column-index map, or an empty list when that call failed. OnTradeResult_Done sets it to
        /// null after a successful purchase so that the next switch to redemption queries the
        /// server again.
        /// </summary>
        private List<object> m_Account_Pro;

        private string m_Account_Pro_NoDataTips = string.Empty;

        /// <summary>
        /// True only while Pro_SetTradeInfo selects a product and fills the redemption fields from
        /// a holdings row.
        /// </summary>
        private bool m_Account_Pro_IsSH = false;

        /// <summary>
        /// Set by QuickTradeInfo while it looks up the product. It stays true when the product ID
        /// is not found.
        /// </summary>
        private bool m_IsQuickTrade = false;

        #endregion

        #region 我的撤单

        private string m_Pro_Repeal_Confirm;

        /// <summary>
        /// Outcome of the stop-agreement request, read by OnRepealResult_Done.
        /// </summary>
        private bool m_Pro_Repeal_IsSuccess;

        private string m_Pro_Repeal_ResultTipMsg = string.Empty;

        #endregion

        #region 定期积存协议查询

        /// <summary>
        /// Filled by GetResProData from the server's NoDataTips when it answers with TradeFlag "8".
        /// </summary>
        private string m_ResPro_NoDataTips = string.Empty;

        /// <summary>
        /// 定期积存协议-多页跳转 展示/隐藏“更多”页面跳转按钮
        /// </summary>
        private Visibility m_ResPro_MoreFlag;

        /// <summary>
        /// 定期积存协议-多页跳转 跳转地址
        /// </summary>
        private string m_ResPro_MorePage = string.Empty;

        #endregion

        #region Command
        /// <summary>
        /// 积存交易命令
        /// </summary>
        public ICommand TradeCommand
        {
            get
            {
                if (m_TradeCommand == null)
                {
                    // Built on first read and cached, so every binding gets the same command. It
                    // runs OnTrade, which checks the input and sends the first trade step.
                    m_TradeCommand = new RelayCommand(param => this.OnTrade());
                }
                return m_TradeCommand;
            }
        }

        /// <summary>
        /// 积存金交易 确认“提交”命令
        /// </summary>
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    // Bound in the confirm view. It stops the countdown and sends the second step
                    // through TradeResult.
                    m_TradeConfirm_OKCommand = new RelayCommand(param => this.OnTradeConfirm_OK());
                }

                return m_TradeConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 积存金交易 确认“取消”命令
        /// </summary>
        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    // Closes the trade popup without sending the second step.
                    m_TradeConfirm_CancelCommand = new RelayCommand(param => this.OnTradeConfirm_Cancel());
                }

                return m_TradeConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 积存金交易 结果 关闭
        /// </summary>
        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (m_TradeResult_DoneCommand == null)
                {
                    // Closes the result popup. On success it also moves the search area to the
                    // matching tab.
                    m_TradeResult_DoneCommand = new RelayCommand(param => this.OnTradeResult_Done());
                }
                return m_TradeResult_DoneCommand;
            }
        }

        /// <summary>
        /// 我的撤单-停止协议  确认窗体 提交命令
        /// </summary>
        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    // Sends the stop-agreement request for m_Repeal_productId.
                    m_RepealConfirm_OKCommand = new RelayCommand(param => this.OnRepealConfirm_OK());
                }
                return m_RepealConfirm_OKCommand;
            }
        }

        /// <summary>
        /// 我的撤单-停止协议  确认窗体 取消命令
        /// </summary>
        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (m_RepealConfirm_CancelCommand == null)
                {
                    // Closes the stop-agreement popup without sending anything.
                    m_RepealConfirm_CancelCommand = new RelayCommand(param => this.OnRepealConfirm_Cancel());
                }
                return m_RepealConfirm_CancelCommand;
            }
        }

        /// <summary>
        /// 我的撤单-停止协议  已完成 命令
        /// </summary>
        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (m_RepealResult_DoneCommand == null)
                {
                    // Closes the repeal result popup. On success it switches to tab 3 when the
                    // repeal page is active.
                    m_RepealResult_DoneCommand = new RelayCommand(param => this.OnRepealResult_Done());
                }
                return m_RepealResult_DoneCommand;
            }
        }

        /// <summary>
        /// 定期积存协议更多 命令
        /// </summary>
        public ICommand ResPro_MoreCommand
        {
            get
            {
                if (m_ResPro_MoreCommand == null)
                {
                    // Opens ResPro_MorePage as a product menu page.
                    m_ResPro_MoreCommand = new RelayCommand(param => this.OnResPro_More());
                }
                return m_ResPro_MoreCommand;
            }
        }

        /// <summary>
        /// 交易区域图片混排模式下 抽奖按钮 跳转第三方抽奖页面
        /// </summary>
        public ICommand Draw_Command
        {
            get
            {
                if (m_Draw_Command == null)
                {
                    // Opens DrawUrl, first bringing the main window back in small-window mode.
                    m_Draw_Command = new RelayCommand(param => this.OnDraw());
                }
                return m_Draw_Command;
            }
        }

        #endregion

        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set
            {
                // After notifying, the setter copies the new value onto every Quote already in
                // Quotes. Quotes added later get it in GetQuoteData.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
                // 第一次加载VM时设置了 CurrentProduct，此处不用赋值PriceMode。 身份切换时，赋值优于 PriceMode
                RefreshQuoteDataCurrentProduct();
            }
        }


        public string PreciousGoldUnit
        {
            get { return m_PreciousGoldUnit; }
            set
            {
                m_PreciousGoldUnit = value;
                OnPropertyChanged("PreciousGoldUnit");
            }
        }

        public string PriceMode // =0 纯文字模式   =1 文字+图片
        {
            get { return m_PriceMode; }
            set
            {
                // The global copy is written only for MetalAccrual. This check reads
                // CurrentProduct before the new value is stored, so CurrentProduct must be set
                // first for the value to be mirrored.
                if (CurrentProduct == Products.MetalAccrual)  // 实物金
                {
                    if (GlobalValues.RunPriceMode.ContainsKey(Products.MetalAccrual.ToString()))
                    {
                        // RunPriceMode is keyed by the enum name. The indexer updates an existing
                        // key and Add creates a missing one, so repeated sets do not add the key
                        // twice.
                        GlobalValues.RunPriceMode[Products.MetalAccrual.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPriceMode.Add(Products.MetalAccrual.ToString(), value);
                    }
                }

                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                // Same rule as PriceMode, mirrored into GlobalValues.RunPicPricePosition.
                if (CurrentProduct == Products.MetalAccrual) // 实物金
                {
                    if (GlobalValues.RunPicPricePosition.ContainsKey(Products.MetalAccrual.ToString()))
                    {
                        GlobalValues.RunPicPricePosition[Products.MetalAccrual.ToString()] = value;
                    }
                    else
                    {
                        GlobalValues.RunPicPricePosition.Add(Products.MetalAccrual.ToString(), value);
                    }
                }
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }

        public string QuotaZoneHeight
        {
            get { return m_QuotaZoneHeight; }
            set
            {
                m_QuotaZoneHeight = value;

                // 保存用户数据
                UserDataUtility.SaveUserDataConfig(UserDataUtility.MetalAccrualQuotaZoneHeightKey, value);

                OnPropertyChanged("QuotaZoneHeight");

            }
        }

        public int Search_ChangeItem // 1：委托交易区域  2：积存交易区域  3：撤单区域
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

        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            set {
                // Sets the amount focus flag, then SetTradeInfo switches Trade_SelectedProduct to
                // the product with the same ID. The quote is stored even when SetTradeInfo found
                // no product and showed its message.
                Trade_TransAmtFocus = true;
                SetTradeInfo(value);
                m_Quote_SelectedProduct = value;
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }

        public string Account_CardAcctNo
        {
            get { return m_Account_CardAcctNo; }
            set
            {
                m_Account_CardAcctNo = value;
                OnPropertyChanged("Account_CardAcctNo");
            }
        }

        public string Account_AcctNo
        {
            get { return m_Account_AcctNo; }
            set
            {
                m_Account_AcctNo = value;
                OnPropertyChanged("Account_AcctNo");
            }
        }

        public string Account_OpenDate
        {
            get { return m_Account_OpenDate; }
            set
            {
                m_Account_OpenDate = value;
                OnPropertyChanged("Account_OpenDate");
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

        public Visibility Account_BalanceVisibility
        {
            get { return m_Account_BalanceVisibility; }
            set
            {
                // Showing the balance area blanks the old number first, so a stale balance does
                // not appear until a new query fills it.
                if (value == Visibility.Visible)
                {
                    this.Account_Balance = "";
                }
                m_Account_BalanceVisibility = value;
                OnPropertyChanged("Account_BalanceVisibility");
            }
        }

        public Visibility Account_BalanceShow
        {
            get { return m_Account_BalanceShow; }
            set
            {
                m_Account_BalanceShow = value;
                OnPropertyChanged("Account_BalanceShow");
            }
        }

        /// <summary>
        /// 当前积存方向
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            set
            {
                // Without a selected product only the flag changes. true is the purchase side: the
                // amount and marketing code are cleared, the price comes from the matching quote's
                // buyRate, and the trial call receives the now empty amount, so it only clears
                // Trade_TotalPrice and shows the currency symbol.
                if (Trade_SelectedProduct != null)
                {
                    if (value)
                    {
                        Trade_TransAmt = "";
                        Trade_TransCode = "";
                        AccrualTrade_TradePrice = RealtimeTrade_GetTradePrice(this.Trade_SelectedProduct);
                        if (AccrualType == E_AccrualType.ByAmount)
                        {
                            RealtimeTrade_CalculateTotalPrice(this.Trade_TransAmt, this.Trade_SelectedProduct.productID);
                        }
                        else
                        {
                            RealtimeTrade_CalculateTotalAmount(this.Trade_TransAmt, this.Trade_SelectedProduct.productID);
                        }

                        // Visible here also blanks AccrualTrade_AvgPrice through its setter.
                        Average_AccrualVisibility = Visibility.Visible;
                    }
                    else
                    {
                        // false is the redemption side. The share box is cleared, sellRate is
                        // copied from the quote with the same ID, and the balances and average
                        // price are blanked before the lookup below refills them.
                        Trade_TransShare = "";
                        foreach (Quote q in Quotes)
                        {
                            if (q.productID == this.Trade_SelectedProduct.productID)
                            {
                                AccrualTrade_sellRate = q.sellRate;
                                break;
                            }
                        }
                        TradeAccount_Balance = "";
                        TradeAccount_AvailBalance = "";
                        AccrualTrade_AvgPrice = "";

                        Trade_CurrNameVisibility = Visibility.Collapsed;
                        if (isSeachPro)
                        {
                            // Queued at Background priority on the dispatcher, so the setter
                            // returns first. With no cached holdings it queries the server;
                            // otherwise it reads the cached Account_Pro.
                            Application.Current.Dispatcher.BeginInvoke((Action)delegate
                            {
                                MyPro myPro;
                                if (Account_Pro == null)
                                {
                                    myPro = GetProAmt(true, this.Trade_SelectedProduct.productID);
                                }
                                else
                                {
                                    myPro = GetProAmt(false, this.Trade_SelectedProduct.productID);
                                }

                                if (myPro != null)
                                {
                                    Trade_CurrNameVisibility = Visibility.Visible;
                                    // GetProAmt returns productID "0" when the table is empty or
                                    // no row matches, and that is shown as "0.00". A null result
                                    // leaves the fields blank and the currency symbol hidden.
                                    if (myPro.productID != "0")
                                    {
                                        TradeAccount_Balance = myPro.balance;
                                        TradeAccount_AvailBalance = myPro.activeBalance;
                                    }
                                    else
                                    {
                                        TradeAccount_Balance = "0.00";
                                        TradeAccount_AvailBalance = "0.00";
                                    }
                                }
                                // GetAvgPrice fills the average itself on success. On failure it
                                // writes error text there, which this line replaces with "0.00".
                                if (!GetAvgPrice(this.Trade_SelectedProduct.productID))
                                {
                                    AccrualTrade_AvgPrice = "0.00";
                                }

                            }, System.Windows.Threading.DispatcherPriority.Background);
                        }
                    }
                }

                // The flag is stored after the side effects. The queued lookup runs later and does
                // not read it.
                m_TradeType = value;
                OnPropertyChanged("TradeType");
            }
        }


        /// <summary>
        /// 当前积存方向
        /// </summary>
        public bool TradeRegionTradeType
        {
            get { return m_TradeRegionTradeType; }
            set
            {
                m_TradeRegionTradeType = value;
                OnPropertyChanged("TradeRegionTradeType");
            }
        }
        /// <summary>
        /// 当前积存方式
        /// </summary>
        public E_AccrualType AccrualType
        {
            get { return m_AccrualType; }
            set {
                m_AccrualType = value;
                OnPropertyChanged("AccrualType");
            }
        }

        /// <summary>
        /// 当前积存方式
        /// </summary>
        public E_AccrualType TradeRegionAccrualType
        {
            get { return m_TradeRegionAccrualType; }
            set {
                m_TradeRegionAccrualType = value;
            }
        }
        /// <summary>
        /// 当前积存金交易产品资质列表
        /// </summary>
        public List<MetalAccrualTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set
            {
                m_TradeProducts = value;
                OnPropertyChanged("TradeProducts");
            }
        }

        /// <summary>
        /// 当前积存金交易选中项，用于“交易区域”绑定交易产品的名称/当前价格/可交易数量
        /// </summary>
        public MetalAccrualTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            set
            {
                // Copies the product's limits into the display properties. value must not be null,
                // because each member is read directly.
                Trade_CurrName = value.currName;
                Trade_MinAmt = value.buyMinAmt;
                Trade_Step = value.buyStep;

                Trade_MinQty = value.buyMinQty;
                Trade_StepQty = value.buyStepQty;

                Trade_activeAmtMingm = value.ActiveAmtMingm;
                Trade_currentPrice = value.currentPrice;

                ReddemTrade_MinAmt = value.sellMinAmt;
                ReddemTrade_Step = value.sellStep;

                // Each precision is parsed on its own, and a failed parse leaves the property at
                // the value from the previous product. For example, proPre "4" gives Trade_ProPre
                // 4, which TradeAccount_Balance then uses to format numbers.
                int proPreTemp = 0;
                if (int.TryParse(value.proPre, out proPreTemp))
                    Trade_ProPre = proPreTemp;

                int settleCurrPre = 2;
                if (int.TryParse(value.settleCurrPre, out settleCurrPre))
                    Trade_SettleCurrPre = settleCurrPre;

                int currPre = 0;
                if (int.TryParse(value.currPre, out currPre))
                    Trade_CurrPre = currPre;

                // Branches on the current TradeType like the TradeType setter does, but passes
                // value explicitly, because Trade_SelectedProduct still returns the previous
                // product until the field is assigned at the end.
                if (TradeType)
                {
                    Trade_TransAmt = "";
                    Trade_TransCode = "";

                    AccrualTrade_TradePrice = RealtimeTrade_GetTradePrice(value);
                    if (AccrualType == E_AccrualType.ByAmount)
                    {
                        RealtimeTrade_CalculateTotalPrice(this.Trade_TransAmt, value.productID);
                    }
                    else
                    {
                        RealtimeTrade_CalculateTotalAmount(this.Trade_TransAmt, value.productID);
                    }

                    Average_AccrualVisibility = Visibility.Visible;
                }
                else
                {
                    Trade_TransShare = "";
                    foreach (Quote q in Quotes)
                    {
                        if (q.productID == value.productID)
                        {
                            AccrualTrade_sellRate = q.sellRate;
                            break;
                        }
                    }
                    TradeAccount_Balance = "";
                    TradeAccount_AvailBalance = "";
                    AccrualTrade_AvgPrice = "";

                    Trade_CurrNameVisibility = Visibility.Collapsed;
                    if (isSeachPro)
                    {
                        // Unlike the TradeType setter, this path always queries holdings from the
                        // server, and it shows the currency symbol only after a result comes back.
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {
                            MyPro myPro = GetProAmt(true, value.productID);
                            if (myPro != null)
                            {
                                if (myPro.productID != "0")
                                {
                                    TradeAccount_Balance = myPro.balance;
                                    TradeAccount_AvailBalance = myPro.activeBalance;
                                }
                                else
                                {
                                    TradeAccount_Balance = "0.00";
                                    TradeAccount_AvailBalance = "0.00";
                                }
                                Trade_CurrNameVisibility = Visibility.Visible;
                            }
                            if (!GetAvgPrice(value.productID))
                            {
                                AccrualTrade_AvgPrice = "0.00";
                            }

                        }, System.Windows.Threading.DispatcherPriority.Background);
                    }
                }

                // Assigned last, so any code above that reads Trade_SelectedProduct still sees the
                // old product.
                m_Trade_SelectedProduct = value;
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

        /// <summary>
        /// 交易区域显示 交易数量的单位（张、克）
        /// </summary>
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

        public string Trade_MinQty
        {
            get { return m_Trade_MinQty; }
            set
            {
                m_Trade_MinQty = value;
                OnPropertyChanged("Trade_MinQty");
            }
        }

        public string Trade_activeAmtMingm
        {
            get { return m_Trade_activeAmtMingm; }
            set
            {
                m_Trade_activeAmtMingm = value;
                OnPropertyChanged("Trade_activeAmtMingm");
            }
        }

        public string Trade_currentPrice
        {
            get { return m_Trade_currentPrice; }
            set
            {
                m_Trade_currentPrice = value;
                OnPropertyChanged("Trade_currentPrice");
            }
        }

        public string Trade_Step
        {
            get { return m_Trade_Step; }
            set
            {
                m_Trade_Step = value;
                OnPropertyChanged("Trade_Step");
            }
        }

        public string Trade_StepQty
        {
            get { return m_Trade_StepQty; }
            set
            {
                m_Trade_StepQty = value;
                OnPropertyChanged("Trade_StepQty");
            }
        }

        public string ReddemTrade_MinAmt
        {
            get { return m_ReddemTrade_MinAmt; }
            set
            {
                m_ReddemTrade_MinAmt = value;
                OnPropertyChanged("ReddemTrade_MinAmt");
            }
        }

        public string ReddemTrade_Step
        {
            get { return m_ReddemTrade_Step; }
            set
            {
                m_ReddemTrade_Step = value;
                OnPropertyChanged("ReddemTrade_Step");
            }
        }


        /// <summary>
        /// 交易区域显示的当前价格
        /// </summary>
        public string AccrualTrade_TradePrice
        {
            get { return m_AccrualTrade_TradePrice; }
            set
            {
                m_AccrualTrade_TradePrice = value;
                OnPropertyChanged("AccrualTrade_TradePrice");
            }
        }

        /// <summary>
        /// 交易区域右侧币种精度
        /// </summary>
        public int Trade_SettleCurrPre
        {
            get { return m_Trade_SettleCurrPre; }
            set
            {
                m_Trade_SettleCurrPre = value;
                OnPropertyChanged("Trade_SettleCurrPre");
            }
        }

        /// <summary>
        /// 交易区域左侧币种精度
        /// </summary>
        public int Trade_CurrPre
        {
            get { return m_Trade_CurrPre; }
            set
            {
                m_Trade_CurrPre = value;
                OnPropertyChanged("Trade_CurrPre");
            }
        }

        /// <summary>
        /// 交易区域右侧产品精度
        /// </summary>
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set
            {
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }

        /// <summary>
        /// 交易区域输入的积存金额
        /// </summary>
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            set
            {
                m_Trade_TransAmt = value;
                OnPropertyChanged("Trade_TransAmt");
            }
        }

        /// <summary>
        /// 交易区域输入的积存份额
        /// </summary>
        public string Trade_TransShare
        {
            get { return m_Trade_TransShare; }
            set
            {
                m_Trade_TransShare = value;
                OnPropertyChanged("Trade_TransShare");
            }
        }

        /// <summary>
        /// 首次加载交易区域时，是否加载币种标符号，Collapsed时隐藏币种符号。
        /// </summary>
        public Visibility Trade_CurrNameVisibility
        {
            get { return m_Trade_CurrNameVisibility; }
            set
            {
                m_Trade_CurrNameVisibility = value;
                OnPropertyChanged("Trade_CurrNameVisibility");
            }
        }

        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            set
            {
                m_Trade_TransAmtFocus = value;
                base.OnPropertyChanged("Trade_TransAmtFocus");
            }
        }

        public bool Trade_TransShareFocus
        {
            get { return m_Trade_TransShareFocus; }
            set
            {
                m_Trade_TransShareFocus = value;
                base.OnPropertyChanged("Trade_TransShareFocus");
            }
        }
        /// <summary>
        /// 交易区域输入的营销代码
        /// </summary>
        public string Trade_TransCode
        {
            get { return m_Trade_TransCode; }
            set
            {
                m_Trade_TransCode = value;
                base.OnPropertyChanged("Trade_TransCode");
            }
        }

        public bool Trade_TransCodeFocus
        {
            get { return m_Trade_TransCodeFocus; }
            set
            {
                m_Trade_TransCodeFocus = value;
                base.OnPropertyChanged("Trade_TransCodeFocus");
            }
        }

        /// <summary>
        /// 交易区域计算的总价
        /// </summary>
        public string Trade_TotalPrice
        {
            get { return m_Trade_TotalPrice; }
            set
            {
                m_Trade_TotalPrice = value;
                OnPropertyChanged("Trade_TotalPrice");
            }
        }

        /// <summary>
        /// 交易区域清空输入项
        /// </summary>
        public bool Trade_Reset
        {
            get { return m_Trade_Reset; }
            set
            {
                m_Trade_Reset = value;
                OnPropertyChanged("Trade_Reset");
            }
        }

        /// <summary>
        /// 积存市值/余额
        /// </summary>
        public string TradeAccount_Balance
        {
            get { return m_TradeAccount_Balance; }
            set
            {
                // Numeric text is reformatted with group separators and Trade_ProPre decimals;
                // "1234.5" with Trade_ProPre 4 gives "1,234.5000" under a culture that groups with
                // commas. Text that does not parse, such as "", is stored as given.
                double temp;
                if (double.TryParse(value, out temp))
                {
                    m_TradeAccount_Balance = string.Format("{0:n" + Trade_ProPre + "}", temp);
                }
                else
                {
                    m_TradeAccount_Balance = value;
                }
                OnPropertyChanged("TradeAccount_Balance");
            }
        }

        /// <summary>
        /// 账户可用余额
        /// </summary>
        public string TradeAccount_AvailBalance
        {
            get { return m_TradeAccount_AvailBalance; }
            set
            {
                // Same formatting rule as TradeAccount_Balance, using the same Trade_ProPre
                // precision.
                double temp;
                if (double.TryParse(value, out temp))
                {
                    m_TradeAccount_AvailBalance = string.Format("{0:n" + Trade_ProPre + "}", temp);
                }
                else
                {
                    m_TradeAccount_AvailBalance = value;
                }
                OnPropertyChanged("TradeAccount_AvailBalance");
            }
        }

        public string AccrualTrade_sellRate
        {
            get { return m_AccrualTrade_sellRate; }
            set
            {
                m_AccrualTrade_sellRate = value;
                OnPropertyChanged("AccrualTrade_sellRate");
            }
        }
        /// <summary>
        /// 交易区域加权均价
        /// </summary>
        public string AccrualTrade_AvgPrice
        {
            get { return m_AccrualTrade_AvgPrice; }
            set
            {
                m_AccrualTrade_AvgPrice = value;
                OnPropertyChanged("AccrualTrade_AvgPrice");
            }
        }

        public Visibility Average_AccrualVisibility
        {
            get { return m_Average_AccrualVisibility; }
            set
            {
                // Making the average area visible blanks the old average, so nothing is shown
                // until GetAvgPrice fills it again.
                if (value == Visibility.Visible)
                {
                    this.AccrualTrade_AvgPrice = "";
                }
                m_Average_AccrualVisibility = value;
                OnPropertyChanged("Average_AccrualVisibility");
            }
        }

        /// <summary>
        /// 交易区域积存交易确认区域显示的确认数据
        /// </summary>
        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set
            {
                m_Trade_Confirm = value;
                OnPropertyChanged("Trade_Confirm");
            }
        }

        /// <summary>
        /// 交易区域倒计时显示。“已锁价”或者倒计时
        /// </summary>
        public bool Trade_IsLockPrice
        {
            get { return m_Trade_IsLockPrice; }
            set
            {
                m_Trade_IsLockPrice = value;
                OnPropertyChanged("Trade_IsLockPrice");
            }
        }

        /// <summary>
        /// 交易区域的锁价时间
        /// </summary>
        public int Trade_LockTime
        {
            get { return m_Trade_LockTime; }
            set
            {
                m_Trade_LockTime = value;
                OnPropertyChanged("Trade_LockTime");
            }
        }

        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            set
            {
                m_Trade_LockTimeRemain = value;
                OnPropertyChanged("Trade_LockTimeRemain");
            }
        }

        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set
            {
                m_Trade_LockTimeTips = value;
                OnPropertyChanged("Trade_LockTimeTips");
            }
        }

        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            set
            {
                m_Trade_IsSuccess = value;
                OnPropertyChanged("Trade_IsSuccess");
            }
        }

        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set
            {

                // Server text marks line breaks with "<br>", which become Environment.NewLine, so
                // the "信息代码：E1<br>提示信息：X" form built in TradeResult shows on two lines. A null
                // value is stored unchanged.
                if (value != null)
                {
                    m_Trade_ResultTipMsg = value.Replace("<br>", Environment.NewLine);
                }
                else
                {
                    m_Trade_ResultTipMsg = value;
                }
                OnPropertyChanged("Trade_ResultTipMsg");
            }
        }

        /// <summary>
        /// 交易区域图片/单图模式下 交易涉及的字段输入区域 右侧图片的展示/隐藏
        /// </summary>
        public Visibility IsDrawVisibility
        {
            get { return m_IsDrawVisibility; }
            set
            {
                m_IsDrawVisibility = value;
                OnPropertyChanged("IsDrawVisibility");
            }
        }

        /// <summary>
        /// Plain property without change notification. GetProAmt and the TradeType setter read it;
        /// GetProData and OnTradeResult_Done write it.
        /// </summary>
        public List<object> Account_Pro
        {
            get
            {
                return m_Account_Pro;
            }
            set
            {
                m_Account_Pro = value;
            }
        }

        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set
            {
                m_Account_Pro_NoDataTips = value;
                OnPropertyChanged("Account_Pro_NoDataTips");
            }
        }

        public bool Account_Pro_IsSH
        {
            get { return m_Account_Pro_IsSH; }
            set
            {
                m_Account_Pro_IsSH = value;
                OnPropertyChanged("Account_Pro_IsSH");
            }
        }

        /// <summary>
        /// 是否为“商户特快”过来的交易  特快交易此处不加载交易产品 
        /// </summary>
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set
            {
                m_IsQuickTrade = value;
                OnPropertyChanged("IsQuickTrade");
            }
        }

        public string Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set
            {
                m_Pro_Repeal_Confirm = value;
                OnPropertyChanged("Pro_Repeal_Confirm");
            }
        }

        public bool Pro_Repeal_IsSuccess
        {
            get { return m_Pro_Repeal_IsSuccess; }
            set
            {
                m_Pro_Repeal_IsSuccess = value;
                OnPropertyChanged("Pro_Repeal_IsSuccess");
            }
        }

        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set
            {
                // Same "<br>" to newline rule as Trade_ResultTipMsg, applied to the repeal result
                // text.
                if (value != null)
                {
                    m_Pro_Repeal_ResultTipMsg = value.Replace("<br>", Environment.NewLine);
                }
                else
                {
                    m_Pro_Repeal_ResultTipMsg = value;
                }

                OnPropertyChanged("Pro_Repeal_ResultTipMsg");
            }
        }

        public string ResPro_NoDataTips
        {
            get { return m_ResPro_NoDataTips; }
            set
            {
                m_ResPro_NoDataTips = value;
                OnPropertyChanged("ResPro_NoDataTips");
            }
        }

        /// <summary>
        /// 定期积存协议-多页跳转 展示/隐藏“更多”页面跳转按钮
        /// </summary>
        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set
            {
                m_ResPro_MoreFlag = value;
                OnPropertyChanged("ResPro_MoreFlag");
            }
        }

        /// <summary>
        /// 定期积存协议-多页跳转 跳转地址
        /// </summary>
        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set
            {
                m_ResPro_MorePage = value;
                OnPropertyChanged("ResPro_MorePage");
            }
        }
        #endregion

        #region 方法

        protected void InitViewModel()
        {
            // Both services must be present in ModuleManager.ModuleDic under these names before
            // the view model is initialised.
            m_MetalAccrualModuleService = ModuleManager.ModuleDic[ModuleName.MetalAccrual.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            // Reset before the qualification request, because that request sets it again for a
            // TradeFlag "2" answer.
            IsShowBrowser = false;
            // 初始化 产品资质
            if (this.InitMetalAccrualInfo())
            {

                // The browser case also counts as success; the check below then skips the quote
                // and trade setup.
                IsInitSuccess = true;
                if (!IsShowBrowser) // 当开市时间到跳转开市页面 停止初始化“行情“和”积存金交易“数据
                {
                    // 初始化 行情
                    this.InitQuoteData();

                    // 初始化 积存金交易
                    this.InitTradeData();
                }
            }
            else
            {
                IsInitSuccess = false;
            }
        }

        /// <summary>
        /// 初始化 积存金产品资质信息
        /// </summary>
        private bool InitMetalAccrualInfo()
        {
            // The qualification request runs synchronously on the calling thread.
            MetalAccrualTradeLongResponse metalAccrualTradeLongResponse = MetalAccrualRequest.MetalAccrualTradeLongRequest();
            if (metalAccrualTradeLongResponse != null)
            {
                if (metalAccrualTradeLongResponse.TradeFlag == "0")
                {
                    // RenovateInterval is in seconds, since InitQuoteTimer multiplies it by 1000;
                    // 30 is used when it is not an integer.
                    if (!int.TryParse(metalAccrualTradeLongResponse.RenovateInterval, out MetalAccrualValues.QuoteRefreshTime))
                    {
                        MetalAccrualValues.QuoteRefreshTime = 30;
                    }

                    // This interval is used directly as milliseconds, with 1000 as the fallback.
                    if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out MetalAccrualValues.QuoteRefreshTimeFromQuotas))
                    {
                        MetalAccrualValues.QuoteRefreshTimeFromQuotas = 1000;
                    }

                    // With DateTime.MinValue the server date does not match the trade date, so
                    // CheckTradeTime skips its time-window test and shows the trade area.
                    if (!DateTime.TryParse(metalAccrualTradeLongResponse.TradeDate, out MetalAccrualValues.TradeDate))
                    {
                        MetalAccrualValues.TradeDate = DateTime.MinValue;
                    }

                    MetalAccrualValues.MyProPage = metalAccrualTradeLongResponse.MyProPage;
                    MetalAccrualValues.MyProReddem = metalAccrualTradeLongResponse.MyProReddem;
                    MetalAccrualValues.MyProTransFer = metalAccrualTradeLongResponse.MyProTransFer;
                    MetalAccrualValues.MyResProPage = metalAccrualTradeLongResponse.MyResProPage;
                    MetalAccrualValues.MyRepeal = metalAccrualTradeLongResponse.MyRepeal;
                    MetalAccrualValues.MyResDetail = metalAccrualTradeLongResponse.MyResDetail;
                    MetalAccrualValues.MyResModify = metalAccrualTradeLongResponse.MyResModify;
                    MetalAccrualValues.FeeDetail = metalAccrualTradeLongResponse.FeeDetail;
                    MetalAccrualValues.MyAcctDetail = metalAccrualTradeLongResponse.MyAcctDetail;
                    MetalAccrualValues.PreciousGoldTran = metalAccrualTradeLongResponse.PreciousGoldTran;
                    MetalAccrualValues.PreciousGoldCardAcctNo = metalAccrualTradeLongResponse.PreciousGoldCardAcctNo;
                    MetalAccrualValues.PreciousGoldAcctNo = metalAccrualTradeLongResponse.PreciousGoldAcctNo;
                    MetalAccrualValues.PreciousGoldOpenDate = metalAccrualTradeLongResponse.PreciousGoldOpenDate;
                    MetalAccrualValues.PreciousGoldUnit = metalAccrualTradeLongResponse.PreciousGoldUnit;
                    MetalAccrualValues.MyProActive = metalAccrualTradeLongResponse.MyProActive;
                    MetalAccrualValues.MyRepealActive = metalAccrualTradeLongResponse.MyRepealActive;
                    MetalAccrualValues.IsLegalUser = metalAccrualTradeLongResponse.IsLegalUser;

                    // All ten page settings are required, and any empty one fails initialisation.
                    // The account number, card number, open date, unit, the two Active flags and
                    // IsLegalUser may be empty.
                    if (string.IsNullOrEmpty(MetalAccrualValues.MyProPage)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyResProPage)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyRepeal)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyProReddem)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyProTransFer)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyResDetail)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyResModify)
                        || string.IsNullOrEmpty(MetalAccrualValues.FeeDetail)
                        || string.IsNullOrEmpty(MetalAccrualValues.MyAcctDetail)
                        || string.IsNullOrEmpty(MetalAccrualValues.PreciousGoldTran))
                    {
                        return false;
                    }

                    // A null or empty product list also fails initialisation, since both the
                    // quotes and the trade area depend on it.
                    if (metalAccrualTradeLongResponse.ProductIcoll != null)
                    {
                        // Copied into a new list, so later changes to the response's collection do
                        // not affect the cached list.
                        MetalAccrualValues.MetalAccrualTradeProducts = new List<MetalAccrualTradeProduct>(metalAccrualTradeLongResponse.ProductIcoll);
                    }
                    else
                    {
                        return false;
                    }

                    if (MetalAccrualValues.MetalAccrualTradeProducts == null || MetalAccrualValues.MetalAccrualTradeProducts.Count == 0)
                    {
                        return false;
                    }

                    // 订阅行情的产品列表
                    List<string> productIdList = new List<string>();
                    foreach (MetalAccrualTradeProduct mp in MetalAccrualValues.MetalAccrualTradeProducts)
                    {
                        productIdList.Add(mp.productID);
                    }
                    if (productIdList.Count > 0)
                    {
                        m_RegProductList = string.Join("|", productIdList.ToArray());
                    }

                    // Updates the displayed unit from this response.
                    this.PreciousGoldUnit = MetalAccrualValues.PreciousGoldUnit;
                    return true;
                }
                else if (metalAccrualTradeLongResponse.TradeFlag == "2")
                {
                    // Browser case: the page to show is stored and no product data is loaded.
                    this.OpenBrowseUrl = metalAccrualTradeLongResponse.ActionPage;
                    this.IsShowBrowser = true;
                    return true;
                }
                else
                {
                    // Any other flag fails initialisation with only a log entry and no message to
                    // the user.
                    WriteRuntimeLog("调用方法[InitMetalAccrualInfo]异常。metalAccrualTradeLongResponse返回TradeFlag不为0。");
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[InitMetalAccrualInfo]异常。metalAccrualTradeLongResponse为null，超时或网络异常。");
                // In this method, only the null response shows the network error box.
                CTSMessageBox.Show(TipMessages.NetError);
            }

            return false;
        }

        #region 行情

        /// <summary>
        /// 初始化 积存金行情 
        /// </summary>
        private void InitQuoteData()
        {
            // 初始化 订阅行情数据
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))
            {
                // Used only in FromQuotas mode. An empty GlobalValues.MarketType is replaced by
                // "G2". A return of 0 marks the subscription for later release, 1 aborts the quote
                // setup, and any other value continues without marking it.
                int iReturn = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "G2" : GlobalValues.MarketType, m_RegProductList, "", "");
                if (iReturn == 0)
                {
                    m_IsRegQuote = true;
                }
                else if (iReturn == 1)
                {
                    WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                    return;
                }
            }

            // 调用 行情请求
            this.GetQuoteData();

            // One synchronous fetch decides the quote area. With no quotes it stays hidden and no
            // timer starts, so this method makes no further attempts.
            if (Quotes.Count == 0)
            {
                this.IsShowQuote = Visibility.Collapsed;
                return;
            }


            if (Quotes.Count > 0)
            {
                this.IsShowQuote = Visibility.Visible;

                this.InitQuoteTimer();
            }

        }

        /// <summary>
        /// 获取 积存金行情数据
        /// </summary>
        private void GetQuoteData()
        {
            // 调用 行情请求
            MetalAccrualQuoteResponse metalAccrualQuoteResponse = null;
            // The source depends on GlobalValues.TransQuoteDataGetType: false calls the trading
            // server, and true requests the IDs in m_RegProductList through the FromQuotas
            // request.
            if (!GlobalValues.TransQuoteDataGetType)
            {
                metalAccrualQuoteResponse = MetalAccrualRequest.MetalAccrualQuoteRequest();
            }
            else
            {
                metalAccrualQuoteResponse = MetalAccrualRequest.MetalAccrualQuoteRequestFromQuotas(m_RegProductList);
            }

            if (metalAccrualQuoteResponse != null)
            {
                if (metalAccrualQuoteResponse.TradeFlag == "0")
                {
                    if (metalAccrualQuoteResponse.ProductIcoll != null)
                    {
                        // Works on a copy, so the filtering below does not change the response.
                        List<Quote> productIcoll = new List<Quote>(metalAccrualQuoteResponse.ProductIcoll);

                        // 如果返回了被产品列表以外的产品 则不显示
                        List<Quote> removeList = new List<Quote>();

                        foreach (Quote quote in productIcoll)
                        {
                            bool isFind = false;
                            // Each quote is joined to its product by ID, and quotes with no
                            // product are removed. When the static product list is null, nothing
                            // is removed or enriched.
                            if (MetalAccrualValues.MetalAccrualTradeProducts != null)
                            {
                                //产品列表返回产品名内容: productName="伦敦金"  productID="L"   currName="US$"  buyMinAmt="10"  buyStep="10"  buyMinQty="1"  buyStepQty="0.0001"  currPre="2"
                                foreach (MetalAccrualTradeProduct mp in MetalAccrualValues.MetalAccrualTradeProducts)
                                {
                                    //报价数据返回内容：productID="L"   buyRate="10.1"  buyRiseSign="+"  sellRate="10.2"  sellRiseSign="-"  highPrice="222.2"  lowPrice="234.2"  protocolRate="234.2"  proRiseSign="+"    unit="XAU/g|港币"
                                    if (mp.productID == quote.productID)
                                    {
                                        quote.productName = mp.productName;
                                        quote.TradeTime = mp.tradeTime;// 报价数据中不返回交易时间 提交时使用交易时间 而不是报价数据
                                        // The unit text is currency plus weight unit; currName
                                        // "US$" and unit "克" give "US$/克".
                                        quote.unit = mp.currName + "/" + MetalAccrualValues.PreciousGoldUnit;

                                        quote.SettleCurrType = mp.settleCurrType;
                                        double buyMinAmt;
                                        double currentPrice;
                                        double activeAmtMingm;
                                        // Unparseable values become 0 here. The minimum purchase
                                        // shown is price times minimum unit when that reaches
                                        // buyMinAmt, rounded up: currentPrice 450.5,
                                        // ActiveAmtMingm 1 and buyMinAmt 10 give 450.5, shown as
                                        // 451. Otherwise the tip quotes buyMinAmt. Trade applies
                                        // the same rule when it checks the amount.
                                        double.TryParse(mp.buyMinAmt, out buyMinAmt);
                                        double.TryParse(mp.currentPrice, out currentPrice);
                                        double.TryParse(mp.ActiveAmtMingm, out activeAmtMingm); // 最小业务
                                        decimal minPrice = Decimal.Multiply((decimal)currentPrice, (decimal)activeAmtMingm); // 最低价格

                                        if (minPrice >= (decimal)buyMinAmt)
                                        {
                                            minPrice = Math.Ceiling(minPrice);
                                            quote.InputAmtTipMsg = string.Format("最小业务单位：{0}{1}，（市价{2}{3}）；\n 最低追加金额：{4}{5}", mp.ActiveAmtMingm, MetalAccrualValues.PreciousGoldUnit, minPrice, mp.currName, mp.buyStep, mp.currName);
                                        }
                                        else
                                        {
                                            quote.InputAmtTipMsg = string.Format("最小业务单位：{0}{1}，最低追加金额：{2}{3}", mp.buyMinAmt, mp.currName, mp.buyStep, mp.currName);
                                        }

                                        // The weight and redemption tips are built from the
                                        // product limits with the current unit.
                                        quote.InputQtyTipMsg = "起点克数：" + mp.buyMinQty + MetalAccrualValues.PreciousGoldUnit + "，步长克数：" + mp.buyStepQty + MetalAccrualValues.PreciousGoldUnit;
                                        quote.InputShareTipMsg = "最低份额：" + mp.sellMinAmt + MetalAccrualValues.PreciousGoldUnit + "，交易级差：" + mp.sellStep + MetalAccrualValues.PreciousGoldUnit;

                                        quote.CurrentProduct = this.CurrentProduct;

                                        int temp = 0;
                                        // Quantity precision is copied only when proPre parses;
                                        // otherwise the quote keeps its own value.
                                        if (int.TryParse(mp.proPre, out temp))
                                            quote.Trade_ProPre = temp;

                                        isFind = true;
                                        break;
                                    }
                                }
                                if (!isFind)
                                {
                                    removeList.Add(quote);
                                }
                            }
                        }

                        // Removal happens after the loop, because a List cannot be changed while
                        // it is being enumerated.
                        foreach (Quote quote in removeList)
                        {
                            productIcoll.Remove(quote);
                        }

                        // 使用 UUIC-5.0.2 的形象页面时， 使用 <mod biaoji="quotesForPic" data="picPricePostion"></mod> 组织的规则传值 MetalAccrual指数据
                        if (Quotes.Count == 0)
                        {
                            // 图片右侧价格排序
                            ObservableCollection<Quote> rightQuotes = new ObservableCollection<Quote>();
                            ObservableCollection<Quote> leftQuotes = new ObservableCollection<Quote>();

                            // First load only. Entries are matched in PicPricePosition order: for
                            // "B|1###A|0" and server quotes A, B, C, the image list becomes B, A,
                            // C, with B.IsLock true and A.IsLock false. Any flag other than "0"
                            // locks. Unknown IDs are skipped, and an empty PicPricePosition leaves
                            // the server order.
                            string[] splitQuoteString = Regex.Split(PicPricePosition, "###", RegexOptions.IgnoreCase);
                            foreach (string quoteString in splitQuoteString)
                            {
                                Quote tempQuote = null;
                                foreach (Quote quote in productIcoll)
                                {
                                    if (quoteString.IndexOf('|') > -1)
                                    {
                                        //productID=SGZ|0###productID=SGY|1
                                        string[] idAndPos = quoteString.Split('|');
                                        // For "productID|flag" entries only the part before the
                                        // pipe is compared, and the flag is written onto the
                                        // quote.
                                        if (quote.productID == idAndPos[0])
                                        {
                                            quote.IsLock = (idAndPos[1] == "0" ? false : true);
                                            tempQuote = quote;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        //productID=eee###productID=ss
                                        if (quote.productID == quoteString)
                                        {
                                            tempQuote = quote;
                                            break;
                                        }
                                    }
                                }
                                // Contains keeps a product named twice in the position string from
                                // being listed twice.
                                if (tempQuote != null && !rightQuotes.Contains(tempQuote))
                                {
                                    rightQuotes.Add(tempQuote);
                                }
                            }

                            // Products not named in the position string are appended after the
                            // named ones, in server order.
                            if (rightQuotes.Count < productIcoll.Count)
                            {
                                foreach (Quote productQuote in productIcoll)
                                {
                                    bool isExsist = false;
                                    foreach (Quote temp in rightQuotes)
                                    {
                                        if (temp.productID == productQuote.productID)
                                        {
                                            isExsist = true;
                                        }
                                    }

                                    if (!isExsist)
                                    {
                                        leftQuotes.Add(productQuote);
                                    }

                                }

                                foreach (Quote temp in leftQuotes)
                                {
                                    rightQuotes.Add(temp);
                                }
                            }

                            foreach (Quote quote in rightQuotes)
                            {
                                QuotesForPic.Add(quote);
                            }

                            // Quotes keeps server order, and both collections hold the same
                            // objects.
                            foreach (Quote quote in productIcoll)
                            {
                                Quotes.Add(quote);
                            }
                        }
                        else
                        {
                            // Later loads update the existing Quote objects field by field, so
                            // bound rows keep their instances. Products not already in Quotes are
                            // ignored, and fields set only on the first load, such as the tip
                            // texts, trade time and IsLock, are not refreshed.
                            foreach (Quote quote in productIcoll)
                            {
                                foreach (Quote q in Quotes)
                                {
                                    if (q.productID == quote.productID)
                                    {
                                        q.productName = quote.productName;
                                        q.buyRate = quote.buyRate;
                                        q.buyRiseSign = quote.buyRiseSign;
                                        q.highPrice = quote.highPrice;
                                        q.lowPrice = quote.lowPrice;
                                        q.sellRate = quote.sellRate;
                                        q.sellRiseSign = quote.sellRiseSign;
                                        q.protocolRate = quote.protocolRate;
                                        q.proRiseSign = quote.proRiseSign;
                                        q.unit = quote.unit;
                                        break;
                                    }
                                }
                            }
                        }

                        // 查询行情后 根据行情刷新用户默认选中的产品
                        if (this.AccrualTrade_TradePrice == "--")
                        {
                            // Fills the displayed buy price once quotes exist, if it was left as
                            // "--".
                            if (this.Trade_SelectedProduct != null)
                                this.AccrualTrade_TradePrice = this.RealtimeTrade_GetTradePrice(this.Trade_SelectedProduct);
                        }

                    }
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。metalAccrualQuoteResponse为null，超时或网络异常。");
            }
        }

        private void RefreshQuoteDataCurrentProduct()
        {
            foreach (Quote quote in Quotes)
            {
                quote.CurrentProduct = this.CurrentProduct;
            }
        }
        /// <summary>
        /// 初始化行情定时器
        /// </summary>
        private void InitQuoteTimer()
        {
            // Each call creates a new timer. No SynchronizingObject is set, so Elapsed is raised
            // on a thread-pool thread and GetQuoteData runs off the UI thread on each tick.
            m_QuoteTimer = new Timer();

            if (GlobalValues.TransQuoteDataGetType)
            {
                // FromQuotas mode uses the millisecond value directly (default 1000). Server mode
                // converts seconds, so the default 30 becomes 30000 ms.
                m_QuoteTimer.Interval = MetalAccrualValues.QuoteRefreshTimeFromQuotas;
            }
            else
            {
                m_QuoteTimer.Interval = MetalAccrualValues.QuoteRefreshTime * 1000;
            }
            m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
            m_QuoteTimer.Start();
        }

        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.GetQuoteData();
        }

        public void StopQuoteTimer()
        {
            // Only stops polling. DisposeViewModel also drops the reference and releases the
            // subscription.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
            }
        }

        #endregion

        /// <summary>
        /// 设置积存金交易产品
        /// </summary>
        public void SetTradeInfo(Quote quote)
        {
            bool isFind = false;
            MetalAccrualTradeProduct mp = null;
            // Linear search of TradeProducts by ID. On a hit the Trade_SelectedProduct setter
            // refreshes limits, price and holdings; on a miss the selection stays as it was and
            // the user is told the product cannot be traded.
            foreach (MetalAccrualTradeProduct p in this.TradeProducts)
            {
                if (p.productID == quote.productID)
                {
                    isFind = true;
                    mp = p;
                    break;
                }
            }

            if (!isFind)
            {
                WriteRuntimeLog("行情列表选中的交易品种在积存金产品列表中没有找到。productID=" + quote.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }

            this.Trade_SelectedProduct = mp;
        }

        /// <summary>
        /// 通过产品类型，从积存金产品资质信息（MetalAccrualValues.metalAccrualProducts）中获取该产品类型对应的产品信息。
        /// </summary>
        public MetalAccrualTradeProduct GetMetalAccrualProductFromID(string productID)
        {
            // Searches the static list, not TradeProducts. It returns null when the list is null,
            // has been cleared by DisposeViewModel, or holds no such ID.
            if (MetalAccrualValues.MetalAccrualTradeProducts != null)
            {
                foreach (MetalAccrualTradeProduct mp in MetalAccrualValues.MetalAccrualTradeProducts)
                {
                    if (mp.productID == productID)
                    {
                        return mp;
                    }
                }
            }
            return null;
        }

        public Quote GetMetalAccrualQuoteByID(string productID)
        {
            // Returns the first quote with the ID, or null when quotes have not loaded.
            foreach (Quote q in this.Quotes)
            {
                if (q.productID == productID)
                {
                    return q;
                }
            }
            return null;
        }

        public void GetAccountData()
        {
            // Copies values cached by InitMetalAccrualInfo; no request is made.
            this.Account_AcctNo = MetalAccrualValues.PreciousGoldAcctNo;
            this.Account_CardAcctNo = MetalAccrualValues.PreciousGoldCardAcctNo;
            this.Account_OpenDate = MetalAccrualValues.PreciousGoldOpenDate;
        }

        public List<MetalAccrualAccountBalance> GetAccount_Balance(bool isShowMessage/*决定showMessageBox展示*/, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            MetalAccrualAccountResponse metalAccrualAccountResponse = null;
            // Query type "1". In async mode the request runs in a BackgroundWorker, the handler
            // runs from RunWorkerCompleted, and this method returns null at once. In sync mode it
            // blocks and returns the handler's list.
            if (isAsync)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.DoWork += (o, eArgs) =>
                {
                    metalAccrualAccountResponse = MetalAccrualRequest.MetalAccrualAccountRequest("1", "", "", isCheckTradeFlag1, "");
                };
                // RunWorkerCompleted is raised on the thread that started the worker when that
                // thread has a synchronization context, such as the WPF UI thread, so the handler
                // can set bound properties there.
                bw.RunWorkerCompleted += (o, e) =>
                {
                    this.GetAccount_Balance_Handle(isShowMessage, metalAccrualAccountResponse, isShowResult);
                };
                bw.RunWorkerAsync();
            }
            else
            {
                metalAccrualAccountResponse = MetalAccrualRequest.MetalAccrualAccountRequest("1", "", "", isCheckTradeFlag1, "");
                return this.GetAccount_Balance_Handle(isShowMessage, metalAccrualAccountResponse, isShowResult);
            }


            return null; //异步操作时 返回null
        }

        private List<MetalAccrualAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, MetalAccrualAccountResponse metalAccrualAccountResponse, bool isShowResult)
        {
            if (metalAccrualAccountResponse != null)
            {
                if (metalAccrualAccountResponse.TradeFlag == "0")
                {
                    List<MetalAccrualAccountBalance> balances = metalAccrualAccountResponse.Balances;
                    // isShowResult hides the balance area. It does not clear Account_Balance.
                    if (isShowResult)
                    {
                        Account_BalanceVisibility = Visibility.Collapsed;
                    }
                    if (balances != null && balances.Count > 0)
                    {
                        if (Trade_SelectedProduct != null)
                        {
                            // Picks the balance whose currency equals the selected product's
                            // settlement currency. Each non-matching entry before it blanks
                            // Account_Balance, and a match with an empty usableAmt leaves the
                            // current text. For entries USD then CNY with settleCurrType CNY, USD
                            // blanks the balance and CNY fills it.
                            foreach (MetalAccrualAccountBalance balance in balances)
                            {
                                if (balance.currType == Trade_SelectedProduct.settleCurrType)
                                {
                                    if (string.IsNullOrEmpty(balance.usableAmt))
                                    {
                                        break;
                                    }
                                    this.Account_Balance = balance.usableAmt;
                                    break;
                                }
                                else
                                {
                                    this.Account_Balance = "";
                                }
                            }
                        }
                        // The whole list is returned even when no entry matched. A non-"0" flag or
                        // an empty list returns null with no message.
                        return balances;
                    }
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。metalAccrualAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }

            return null;
        }

        /// <summary>
        /// 账户查询-转账明细页面 转账跳转
        /// </summary>
        public void AccountTransfer()
        {
            // Opens the shell's account transfer menu page.
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        #region 我的积存

        public List<object> GetProData(bool isShowMessage)
        {
            List<object> proData = new List<object>();

            // 调用 查询用户积存账户接口
            MetalAccrualProResponse metalAccrualProResponse = MetalAccrualRequest.MetalAccrualProRequest();
            if (metalAccrualProResponse != null)
            {
                // TradeFlag "8" still builds the table from whatever rows were sent, and also
                // stores the server's no-data text.
                if (metalAccrualProResponse.TradeFlag == "0" || metalAccrualProResponse.TradeFlag == "8")
                {
                    if (metalAccrualProResponse.TradeFlag == "8")
                    {
                        this.Account_Pro_NoDataTips = metalAccrualProResponse.NoDataTips;
                    }
                    DataTable dt = new DataTable();
                    List<CustomDataHeader> cdt = new List<CustomDataHeader>();

                    MetalAccrualPro_ProductIcollEx productIcollEx = metalAccrualProResponse.ProductIcollEx;
                    int index = 0;
                    // The first row is the header. It is '#'-separated "index|show|title" items,
                    // for example "0|1|Name", which gives index 0, a visible column and title Name.
                    // Later rows are '#'-separated values in column order.
                    foreach (MetalAccrualPro_ProductIcoll p in metalAccrualProResponse.ProductIcoll)
                    {
                        if (index == 0)
                        {
                            string data = p.Data;
                            string[] strs = data.Split(new char[] { '#' });
                            foreach (string s in strs)
                            {
                                string[] child = s.Split(new char[] { '|' });
                                // The titles become column names and must all differ, because a
                                // DataTable throws on a duplicate column name. The index and show
                                // flag go only into the header list.
                                dt.Columns.Add(new DataColumn(child[2], typeof(string)));
                                int index1 = Convert.ToInt32(child[0]);
                                // "1" becomes true and "0" false through the integer; text that is
                                // not an integer throws.
                                bool isShow = Convert.ToBoolean(Convert.ToInt32(child[1]));
                                string header = child[2];
                                cdt.Add(new CustomDataHeader(index1, isShow, header));
                            }
                        }
                        else
                        {
                            string data = p.Data;

                            string[] strs = data.Split(new char[] { '#' });
                            DataRow dr = dt.NewRow();
                            // Values fill columns by position, so a row must not have more values
                            // than the header has columns. Fewer values leave the remaining cells
                            // empty.
                            for (int i = 0; i < strs.Length; i++)
                            {
                                dr[i] = strs[i];
                            }
                            dt.Rows.Add(dr);
                        }
                        index++;
                    }

                    // The result order is fixed: GetProAmt reads index 0 as the table and index 2
                    // as the column-index map.
                    proData.Add(dt);
                    proData.Add(cdt);

                    proData.Add(productIcollEx);
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetProData]异常。metalAccrualProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }

            // Cached even when empty, so after a failed load the cached lookups in GetProAmt
            // return null.
            this.Account_Pro = new List<object>(proData);

            return proData;
        }

        public MyPro GetProAmt(bool isRealTimeData, string productID)
        {
            List<object> proData;
            // Fresh mode queries without a message box and refreshes Account_Pro as a side effect.
            // Cached mode returns null when nothing, or an empty list, is cached.
            if (isRealTimeData)
            {
                proData = this.GetProData(false);
            }
            else
            {
                if (this.Account_Pro != null)
                {
                    if (this.Account_Pro.Count == 0)
                    {
                        return null;
                    }
                    proData = this.Account_Pro;
                }
                else
                {
                    return null;
                }
            }

            MyPro myPro = new MyPro();
            if (proData != null && proData.Count > 0)
            {
                DataTable dt = (DataTable)proData[0];
                MetalAccrualPro_ProductIcollEx productIcollEx = (MetalAccrualPro_ProductIcollEx)proData[2];

                // A table with no rows gives productID "0", which callers show as zero balances.
                if (dt.Rows.Count == 0)
                {
                    myPro.productID = "0";
                    return myPro;
                }

                if (productIcollEx != null)
                {
                    // The map gives column positions as strings; prodCode "0" and Balance "3" mean
                    // the product ID is in column 0 and the balance in column 3. Any value that is
                    // not an integer is logged and the lookup returns null.
                    int productIdIndex = -1;
                    if (!int.TryParse(productIcollEx.prodCode, out productIdIndex))
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回prodCode非法。值为：" + productIcollEx.prodCode);
                        return null;
                    }

                    int balanceIndex = -1;
                    if (!int.TryParse(productIcollEx.Balance, out balanceIndex))
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回Balance非法。值为：" + productIcollEx.Balance);
                        return null;
                    }

                    int ActiveBalanceIndex = -1;
                    if (!int.TryParse(productIcollEx.AVLSTORG, out ActiveBalanceIndex))
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回AVLSTORG非法。值为：" + productIcollEx.AVLSTORG);
                        return null;
                    }

                    int AVGPRICE = -1;
                    if (!int.TryParse(productIcollEx.AVGPRICE, out AVGPRICE))
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回AVGPRICE非法。值为：" + productIcollEx.AVGPRICE);
                        return null;
                    }

                    int isTransfer = -1;
                    if (!int.TryParse(productIcollEx.isTransfer, out isTransfer))
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回isTransfer非法。值为：" + productIcollEx.isTransfer);
                        return null;
                    }

                    foreach (DataRow dr in dt.Rows)
                    {
                        // Each position is checked against the row width before use, and an
                        // out-of-range index is logged and returns null.
                        if (productIdIndex >= dr.ItemArray.Length)
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回prodCode超出列索引。值为：" + productIcollEx.prodCode);
                            return null;
                        }
                        if (balanceIndex >= dr.ItemArray.Length)
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回Balance超出列索引。值为：" + productIcollEx.Balance);
                            return null;
                        }
                        if (ActiveBalanceIndex >= dr.ItemArray.Length)
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回AVLSTORG超出列索引。值为：" + productIcollEx.AVLSTORG);
                            return null;
                        }

                        if (AVGPRICE >= dr.ItemArray.Length)
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回AVGPRICE超出列索引。值为：" + productIcollEx.AVGPRICE);
                            return null;
                        }

                        if (isTransfer >= dr.ItemArray.Length)
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。MetalAccrualPro_ProductIcollEx中返回isTransfer超出列索引。值为：" + productIcollEx.isTransfer);
                            return null;
                        }

                        // The first row whose product column equals productID wins. This method
                        // does not set productID on the object it returns for a match.
                        if (dr[productIdIndex].ToString() == productID)
                        {
                            myPro.balance = dr[balanceIndex].ToString();
                            myPro.activeBalance = dr[ActiveBalanceIndex].ToString();
                            myPro.avePrice = dr[AVGPRICE].ToString();
                            myPro.isTransfer = dr[isTransfer].ToString();
                            return myPro;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }

                // Reached when no row matched, or when the column-index map is null.
                myPro.productID = "0"; // 没有指定productID的积存记录
                return myPro;
            }
            else
            {
                // An empty list, as GetProData returns on failure, is logged here and gives null.
                WriteRuntimeLog("调用方法[GetProAmt]异常。proData为null或者空数据。");
            }
            return null;
        }

        public void Pro_SetTradeInfo(MyPro myPro)
        {
            bool isFind = false;
            MetalAccrualTradeProduct mp = null;
            // Same lookup as SetTradeInfo, but a hit switches to redemption for the chosen
            // holding.
            foreach (MetalAccrualTradeProduct p in this.TradeProducts)
            {
                if (p.productID == myPro.productID)
                {
                    isFind = true;
                    mp = p;
                    break;
                }
            }

            if (!isFind)
            {
                WriteRuntimeLog("行情列表选中的交易品种在积存贵金属产品列表中没有找到。productID=" + myPro.productID);
                CTSMessageBox.Show("您选择的品种暂时无法交易。");
                return;
            }

            // Order matters. The product is selected first with the current direction, then
            // TradeType false runs the redemption refresh, and only after that are the holding's
            // own numbers written, so they are what the fields show when this returns. Lookups
            // queued by the setters run later at Background priority and can replace the balances
            // again.
            this.Account_Pro_IsSH = true;
            this.Trade_SelectedProduct = mp;
            this.TradeType = false;

            this.LoadWithoutReset = true;
            this.TradeAccount_Balance = myPro.balance;
            this.TradeAccount_AvailBalance = myPro.activeBalance;
            this.AccrualTrade_AvgPrice = myPro.avePrice;

            // Pre-fills the whole available balance as the redemption share.
            this.Trade_TransShare = myPro.activeBalance;
            this.Trade_TransShareFocus = true;

            this.Account_Pro_IsSH = false;
        }

        /// <summary>
        /// 跳转 我的积存 转账明细页面
        /// </summary>
        /// <param name="pro"></param>
        public void ShowTransferWebBrowser(MyPro pro)
        {
            // Parameters are appended with "&", so MyProTransFer must already contain a query
            // string.
            string url = MetalAccrualValues.MyProTransFer + "&prodCode=" + pro.productID + "&jspflag=0&goldbalanceinfo=" + pro.goldbalanceinfo + "&goldTypeNo=" + pro.goldTypeNo;
            m_TransShellModuleService.OpenWebBrowser(url);
        }

        #endregion

        #region 定期积存协议查询

        public List<object> GetResProData()
        {
            List<object> resProData = new List<object>();
            // Hidden by default, so a failed query does not leave the "more" button visible.
            this.ResPro_MoreFlag = Visibility.Collapsed; // 默认“更多”页面跳转按钮不显示

            // 调用 查询用户积存账户接口
            MetalAccrualResProResponse metalAccrualResProResponse = MetalAccrualRequest.MetalAccrualResProRequest();
            if (metalAccrualResProResponse != null)
            {
                // As in GetProData, TradeFlag "8" stores the no-data text and still parses the
                // rows sent.
                if (metalAccrualResProResponse.TradeFlag == "0" || metalAccrualResProResponse.TradeFlag == "8")
                {
                    //如果无数据
                    if (metalAccrualResProResponse.TradeFlag == "8")
                    {
                        this.ResPro_NoDataTips = metalAccrualResProResponse.NoDataTips;
                    }
                    this.ResPro_MorePage = metalAccrualResProResponse.MorePage;
                    // Only MoreFlag "1" shows the button. MorePage is stored in either case.
                    if (metalAccrualResProResponse.MoreFlag == "1")
                    {
                        this.ResPro_MoreFlag = Visibility.Visible;
                    }

                    DataTable dt = new DataTable();
                    List<CustomDataHeader> cdt = new List<CustomDataHeader>();

                    MetalAccrualResPro_ProductIcollEx ProductIcollEx = metalAccrualResProResponse.ProductIcollEx;
                    int index = 0;
                    // Same header and row format as GetProData. The result is returned but not
                    // cached.
                    foreach (MetalAccrualResPro_ProductIcoll p in metalAccrualResProResponse.ProductIcoll)
                    {
                        if (index == 0)
                        {
                            string data = p.Data;
                            string[] strs = data.Split(new char[] { '#' });
                            foreach (string s in strs)
                            {
                                string[] child = s.Split(new char[] { '|' });
                                dt.Columns.Add(new DataColumn(child[2], typeof(string)));
                                int index1 = Convert.ToInt32(child[0]);
                                bool isShow = Convert.ToBoolean(Convert.ToInt32(child[1]));
                                string header = child[2];
                                cdt.Add(new CustomDataHeader(index1, isShow, header));
                            }
                        }
                        else
                        {
                            string data = p.Data;

                            string[] strs = data.Split(new char[] { '#' });
                            DataRow dr = dt.NewRow();
                            for (int i = 0; i < strs.Length; i++)
                            {
                                dr[i] = strs[i];
                            }
                            dt.Rows.Add(dr);
                        }
                        index++;
                    }

                    resProData.Add(dt);
                    resProData.Add(cdt);

                    resProData.Add(ProductIcollEx);
                }
            }
            else
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。metalAccrualResProResponse为null，超时或网络异常。");
                // Unlike GetProData, this shows the network error box on every null response.
                CTSMessageBox.Show(TipMessages.NetError);
            }

            return resProData;
        }

        /// <summary>
        /// 撤单命令
        /// </summary>
        /// <param name="myResPro"></param>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            // Kept for RepealResult, which runs only after the user confirms.
            m_Repeal_productId = myResPro.productId;

            // Logged when the confirm popup opens, before the user agrees.
            WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，终止了一个定期积存协议。[协议编号:" + myResPro.AgreementId + "]");

            this.Pro_Repeal_Confirm = "您是否确认终止定期积存协议" + myResPro.AgreementId + "?";
            m_RepealWindow = new CTSEjectWindow();
            m_RepealWindow.Title = "终止定期积存协议";
            // The popup binds to this view model, so its commands reach OnRepealConfirm_OK and
            // OnRepealConfirm_Cancel. Its close button is hidden and its close handler does
            // nothing.
            m_RepealWindow.DataContext = this;
            m_RepealWindow.IsShowCloseButton = Visibility.Collapsed;
            m_RepealWindow.CloseEvent += new CTSEjectWindow.CloseHandler(() => { });
            m_RepealWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_RepealConfirm);

            // ShowDialog blocks until one of the commands closes the popup.
            m_RepealWindow.ShowDialog();
        }

        private void RepealResult()
        {
            // Synchronous second step with the saved product ID. Both outcomes replace the popup
            // content with the result view and TipsMsg, and Pro_Repeal_IsSuccess tells
            // OnRepealResult_Done which path to take.
            MetalAccrualRepealResultResponse metalAccrualRepealResultResponse = MetalAccrualRequest.MetalAccrualRepealResultRequest(m_Repeal_productId);
            if (metalAccrualRepealResultResponse != null)
            {
                if (metalAccrualRepealResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认终止了一个定期积存协议。[产品ID:" + m_Repeal_productId + "]，交易成功。");
                    Pro_Repeal_IsSuccess = true;
                    Pro_Repeal_ResultTipMsg = metalAccrualRepealResultResponse.TipsMsg;
                    m_RepealWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_RepealResult);
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认终止了一个定期积存协议。[产品ID:" + m_Repeal_productId + "]交易失败。" + "\n[交易成功标志：" + metalAccrualRepealResultResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(metalAccrualRepealResultResponse.ErrorCode) ? "" : metalAccrualRepealResultResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(metalAccrualRepealResultResponse.ErrorMsg) ? "" : metalAccrualRepealResultResponse.ErrorMsg) + "]");
                    Pro_Repeal_IsSuccess = false;
                    Pro_Repeal_ResultTipMsg = metalAccrualRepealResultResponse.TipsMsg;
                    m_RepealWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_RepealResult);
                    
                    WriteRuntimeLog("调用方法[RepealResult]异常。metalAccrualRepealResultResponse返回TradeFlag不为0。");
                }

            }
            else
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。metalAccrualRepealResultResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                // With no response, the popup is detached and closed instead of showing a result.
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
        }

        /// <summary>
        /// 跳转道 我的定期积存详情
        /// </summary>
        /// <param name="myResPro"></param>
        public void JumpToMyResPro(MyResPro myResPro, int type/*0：跳转详情  1:跳转续期修改*/)
        {
            // type 0 uses MyResDetail, and any other value uses MyResModify. The setting must have
            // the form "menu|address": for "A|B" the browser opens B plus prodCode1 and number,
            // then menu page A is shown. Any other number of parts does nothing.
            string updateType = string.Empty;
            if (type == 0)
            {
                updateType = MetalAccrualValues.MyResDetail;
            }
            else
            {
                updateType = MetalAccrualValues.MyResModify;
            }
            if (!string.IsNullOrEmpty(updateType))
            {
                string[] arra = updateType.Split(new char[] { '|' });

                if (arra.Length == 2)
                {
                    string url = arra[1] + "&prodCode1=" + myResPro.productId + "&number=" + myResPro.Number;
                    m_TransShellModuleService.OpenWebBrowser(url);

                    m_TransShellModuleService.OpenPoductMenuPage(arra[0], false);
                }

            }
        }
        #endregion

        #region 积存金交易

        /// <summary>
        /// 初始化交易区域
        /// </summary>
        private void InitTradeData()
        {
            // Shares the static list object. Selecting the first product runs the full
            // Trade_SelectedProduct refresh.
            this.TradeProducts = MetalAccrualValues.MetalAccrualTradeProducts;
            if (this.TradeProducts != null && this.TradeProducts.Count > 0)
            {
                this.Trade_SelectedProduct = this.TradeProducts[0];
            }
        }

        public bool CheckTradeTime(string tradeTime)
        {
            // An empty trade time hides the trade area and returns false.
            if (string.IsNullOrEmpty(tradeTime))
            {
                this.Trade_IsTradeShow = Visibility.Collapsed;
                return false;
            }

            // Time windows are checked only when the server date equals the trade date. On any
            // other date the area is shown and true is returned.
            if (GlobalValues.ServerTime.Date.Equals(MetalAccrualValues.TradeDate))
            {
                bool isAllow = false;
                // Windows look like "09:00-11:30|13:30-15:00". Each bound is parsed on the trade
                // date and both bounds are inclusive, so 10:15 falls in the first window and
                // allows trading, while 12:00 falls in neither and hides the area.
                string[] tradeTimeItems = tradeTime.Split(new char[] { '|' });
                foreach (string tradeTimeItem in tradeTimeItems)
                {
                    string[] tradeTimeParts = tradeTimeItem.Split(new char[] { '-' });
                    if (tradeTimeParts.Length == 2)
                    {
                        DateTime beginTime = DateTime.MinValue;
                        DateTime endTime = DateTime.MinValue;

                        DateTime.TryParse(MetalAccrualValues.TradeDate.ToString("yyyy-MM-dd") + " " + tradeTimeParts[0], out beginTime);
                        DateTime.TryParse(MetalAccrualValues.TradeDate.ToString("yyyy-MM-dd") + " " + tradeTimeParts[1], out endTime);

                        if (beginTime != DateTime.MinValue && endTime != DateTime.MinValue)
                        {
                            if (GlobalValues.ServerTime >= beginTime && GlobalValues.ServerTime <= endTime)
                            {
                                isAllow = true;
                                break;
                            }
                            continue;
                        }
                        else
                        {
                            // A window with an unparseable bound is logged and skipped, not
                            // treated as allowed.
                            WriteRuntimeLog("判断产品交易时间异常，返回的开始或结束时间格式错误。Begin：" + tradeTimeParts[0] + "，End：" + tradeTimeParts[1]);
                        }
                    }
                    else
                    {
                        WriteRuntimeLog("判断产品交易时间异常，返回的参数个数错误。时间段为:" + tradeTimeItem + ",参数个数为：" + tradeTimeParts.Length);
                    }
                }

                if (!isAllow)
                {
                    this.Trade_IsTradeShow = Visibility.Collapsed;
                    return false;
                }
            }

            this.Trade_IsTradeShow = Visibility.Visible;
            return true;
        }

        /// <summary>
        /// 判断交易是否允许进行：检查必填、检查格式、检查积存金额是否大于最小积存额，积存额减最小积存额是否积存步长的倍数
        /// </summary>
        public void Trade()
        {
            // Snapshot of the selected product; all limits below come from it.
            MetalAccrualTradeProduct CurrentTradeProduct = this.Trade_SelectedProduct;

            // 交易数量
            double doubleTemp = 0;
            int intSettleCurrPre = 0;
            int intProPre = 0;
            string transCount;
            //交易点数
            double transAcvountTemp = 0;

            // Purchase side: Trade_TransAmt holds money when AccrualType is ByAmount and weight
            // otherwise. Each rejected check clears the box, sets the focus flag and shows a
            // message.
            if (TradeType)
            {
                transCount = this.Trade_TransAmt;
                

                if (string.IsNullOrEmpty(transCount))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError11);
                    return;
                }

                // Trim removes outer spaces first, so only an inner space, as in "1 0", is
                // rejected here.
                if (transCount.Trim().IndexOf(" ") != -1)
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError19);
                    return;
                }

                if (!double.TryParse(transCount, out doubleTemp))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError12);
                    return;
                }

                if (doubleTemp == 0 || doubleTemp < 0)
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError13);
                    return;
                }

                // The upper bound is 10^11 for money and weight alike.
                if ((doubleTemp) > Math.Pow(10, 11))
                {
                    this.Trade_TransAmt = "";
                    this.Trade_TransAmtFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError17);
                    return;
                }

                if (AccrualType == E_AccrualType.ByAmount)
                {
                    // Decimal places are capped by settleCurrPre for money and by proPre for
                    // weight. If the precision does not parse, the check is skipped and the
                    // precision stays 0, which later means no scaling.
                    if (int.TryParse(CurrentTradeProduct.settleCurrPre, out intSettleCurrPre))
                    {
                        if (TradeHelper.CheckDecimal(doubleTemp) > intSettleCurrPre)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError14 + intSettleCurrPre + "位！");
                            return;
                        }
                    }
                }
                else
                {
                    if (int.TryParse(CurrentTradeProduct.proPre, out intProPre))
                    {
                        if (TradeHelper.CheckDecimal(doubleTemp) > intProPre)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError4 + intProPre + "位！");
                            return;
                        }
                    }
                }

                // The balance check runs only when Account_Balance parses after commas are removed
                // ("1,000.00" gives 1000) and the current price parses too. It then rejects a
                // money amount above the balance; weight orders are not compared with the balance.
                if (!string.IsNullOrEmpty(Account_Balance) && double.TryParse(Account_Balance.Replace(",", string.Empty), out transAcvountTemp))
                {
                    string tradePrice = this.RealtimeTrade_GetTradePrice(CurrentTradeProduct);
                    double tradePriceTemp;
                    if (double.TryParse(tradePrice.Replace(",", string.Empty), out tradePriceTemp))
                    {
                        AccrualTrade_TradePrice = tradePrice;
                        if (AccrualType == E_AccrualType.ByAmount && doubleTemp > transAcvountTemp)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError18);
                            return;
                        }
                    }
                }

                // 判断积存金额是否大于最小积存额，积存额减最小积存额是否积存步长的倍数
                if (AccrualType == E_AccrualType.ByAmount)
                {
                    double minTransAmt;
                    double stepTransAmt;

                    double currentPrice;
                    double activeAmtMingm;

                    double.TryParse(CurrentTradeProduct.buyMinAmt, out minTransAmt);
                    double.TryParse(CurrentTradeProduct.currentPrice, out currentPrice);
                    double.TryParse(CurrentTradeProduct.ActiveAmtMingm, out activeAmtMingm); // 最小业务
                    // Minimum and step rule: with currentPrice 450.5, ActiveAmtMingm 1 and
                    // buyMinAmt 10, the minimum is 450.5 rounded up to 451. With buyStep 10, 461
                    // passes because (461 - 451) % 10 is 0, and 455 fails with remainder 4.
                    decimal minPrice = Decimal.Multiply((decimal)currentPrice, (decimal)activeAmtMingm); // 最低价格

                    if (minPrice >= (decimal)minTransAmt)
                    {
                        minPrice = Math.Ceiling(minPrice);
                        if ((decimal)doubleTemp < minPrice)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError15);
                            return;
                        }
                        else
                        {
                            if (double.TryParse(CurrentTradeProduct.buyStep, out stepTransAmt))
                            {
                                decimal numberTemp = (Decimal.Subtract((decimal)doubleTemp, minPrice)) % (decimal)stepTransAmt;

                                if (numberTemp != 0)
                                {
                                    this.Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError16);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When price times minimum unit stays below buyMinAmt, buyMinAmt is the
                        // base: with buyMinAmt 100 and buyStep 10, 130 passes and 135 fails. An
                        // unparseable buyStep skips the step test.
                        if (doubleTemp < minTransAmt)
                        {
                            this.Trade_TransAmt = "";
                            this.Trade_TransAmtFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError15);
                            return;
                        }
                        else
                        {
                            if (double.TryParse(CurrentTradeProduct.buyStep, out stepTransAmt))
                            {
                                decimal numberTemp = (Decimal.Subtract((decimal)doubleTemp, (decimal)minTransAmt)) % (decimal)stepTransAmt;

                                if (numberTemp != 0)
                                {
                                    this.Trade_TransAmt = "";
                                    this.Trade_TransAmtFocus = true;
                                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError16);
                                    return;
                                }
                            }
                        }
                    }
                }

                string transCode = this.Trade_TransCode;
                if (!string.IsNullOrEmpty(transCode))
                {
                    // The marketing code is optional, but when entered it must consist of 9 or 10
                    // digits only.
                    Regex reg = new Regex(@"^(\d{9,10})$");
                    if (!reg.IsMatch(transCode))
                    {
                        this.Trade_TransCode = "";
                        this.Trade_TransCodeFocus = true;
                        CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError20);
                        return;
                    }
                }

                if (AccrualType == E_AccrualType.ByAmount)
                {
                    // The server takes integer units: the amount times 10 to the precision, so 461
                    // with settleCurrPre 2 is sent as "46100".
                    transCount = (doubleTemp * Math.Pow(10, intSettleCurrPre)).ToString();
                }
                else
                {
                    transCount = (doubleTemp * Math.Pow(10, intProPre)).ToString();
                }

            }
            else
            {

                // 交易份额
                string transAmount = this.Trade_TransShare;

                // Redemption side: Trade_TransShare goes through the same kinds of checks, with
                // decimals capped by proPre.
                if (string.IsNullOrEmpty(transAmount))
                {
                    this.Trade_TransShare = "";
                    this.Trade_TransShareFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError1);
                    return;
                }

                if (transAmount.Trim().IndexOf(" ") != -1)
                {
                    this.Trade_TransShare = "";
                    this.Trade_TransShareFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError9);
                    return;
                }

                if (!double.TryParse(transAmount, out doubleTemp))
                {
                    this.Trade_TransShare = "";
                    this.Trade_TransShareFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError2);
                    return;
                }

                if (doubleTemp == 0 || doubleTemp < 0)
                {
                    this.Trade_TransShare = "";
                    this.Trade_TransShareFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError3);
                    return;
                }

                if (int.TryParse(CurrentTradeProduct.proPre, out intProPre))
                {
                    if (TradeHelper.CheckDecimal(doubleTemp) > intProPre)
                    {
                        this.Trade_TransShare = "";
                        this.Trade_TransShareFocus = true;
                        CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError4 + intProPre + "位！");
                        return;
                    }
                }

                // The available balance is queried from the server at this point. With no holding
                // or no response it stays 0, so any positive share is rejected as too large.
                MyPro myPro = GetProAmt(true, CurrentTradeProduct.productID);
                double totalAmount = 0;
                if (myPro != null)
                {
                    if (myPro.productID != "0")
                    {
                        double.TryParse(myPro.activeBalance, out totalAmount);
                    }
                }
                if (doubleTemp > totalAmount)
                {
                    this.Trade_TransShare = "";
                    this.Trade_TransShareFocus = true;
                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError8);
                    return;
                }

                if (double.TryParse(CurrentTradeProduct.sellMinAmt, out transAcvountTemp))
                {
                    bool isChk = true;
                    // For MetalAccrual, redeeming exactly the whole non-zero available balance
                    // skips the minimum and step rules. With sellMinAmt 1 and sellStep 0.5, 2.3
                    // fails because (2.3 - 1) % 0.5 is 0.3, while 3.3 passes when it equals the
                    // whole available balance.
                    if (this.CurrentProduct == Products.MetalAccrual)// 当为实物金时
                    {
                        if (totalAmount != 0 && doubleTemp == totalAmount)
                        {
                            isChk = false;
                        }
                    }

                    if (isChk)
                    {
                        if (doubleTemp < transAcvountTemp)
                        {
                            this.Trade_TransShare = "";
                            this.Trade_TransShareFocus = true;
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError5);
                            return;
                        }
                        else
                        {
                            double stepTemp;

                            if (double.TryParse(CurrentTradeProduct.sellStep, out stepTemp))
                            {

                                decimal numberTemp = ((decimal)doubleTemp - (decimal)transAcvountTemp) % (decimal)stepTemp;

                                if (numberTemp != 0)
                                {
                                    this.Trade_TransShare = "";
                                    this.Trade_TransShareFocus = true;
                                    CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError6);
                                    return;
                                }
                            }
                        }
                    }
                }

                // The share is sent in integer units, so 2.5 with proPre 4 becomes "25000".
                transCount = (doubleTemp * Math.Pow(10, intProPre)).ToString();
            }

            if (TradeType)
            {
                // Before a purchase this waits while MetalAccrualValues.IsQueryingTotalPrice is
                // "1", sleeping 100 ms at a time for at most 5 seconds in total, then sends
                // anyway. This class only resets the flag to "0", in the trial-calculation
                // workers. The sleeps block the calling thread.
                Thread.Sleep(100);
                int currSleepTime = 100;
                while (true)
                {
                    if (!string.IsNullOrEmpty(MetalAccrualValues.IsQueryingTotalPrice) && MetalAccrualValues.IsQueryingTotalPrice.Equals("1") && currSleepTime < 5000)
                    {
                        Thread.Sleep(100);
                        currSleepTime += 100;
                        continue;
                    }
                    break;
                }

                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-实时交易。[产品ID：" + CurrentTradeProduct.productID + "]" + "\n[交易数量：" + transCount + "][营销代码：" + Trade_TransCode + "]");
                // First step: the server returns confirmation text and a lock time, and the trade
                // is completed only by TradeResult. AccrualType is sent as its integer value.
                MetalAccrualRealTradeResponse metalAccrualRealTradeResponse = MetalAccrualRequest.MetalAccrualRealTradeRequest(CurrentTradeProduct.productID, transCount, Trade_TransCode, ((int)AccrualType).ToString());
                if (metalAccrualRealTradeResponse != null)
                {
                    if (metalAccrualRealTradeResponse.TradeFlag == "0")
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-实时交易。[积存方式：" + AccrualType.ToString() + "], [产品ID：" + CurrentTradeProduct.productID + "]，交易成功。");
                        this.Trade_Confirm = metalAccrualRealTradeResponse.ConfirmData;
                        this.Trade_IsLockPrice = true;
                        this.Trade_LockTimeTips = metalAccrualRealTradeResponse.SaleTimeTips;

                        int intSaleTime = 0;
                        // A SaleTime that is not an integer stops here with an error message and
                        // no popup.
                        if (int.TryParse(metalAccrualRealTradeResponse.SaleTime, out intSaleTime))
                        {
                            this.Trade_LockTime = intSaleTime;
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[Trade]异常。metalAccrualRealTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + metalAccrualRealTradeResponse.SaleTime);
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_Error1);
                            return;
                        }
                        m_TradeWindow = new CTSEjectWindow();
                        m_TradeWindow.Title = "主动积存";
                        m_TradeWindow.DataContext = this;
                        m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                        // The close handler stops the countdown and detaches content and data, so
                        // a closed popup no longer receives updates.
                        m_TradeWindow.CloseEvent += new CTSEjectWindow.CloseHandler(() =>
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
                            });
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeConfirm);
                        // The countdown starts before ShowDialog, because ShowDialog blocks until
                        // the popup closes.
                        this.InitLockPriceTimer();
                        m_TradeWindow.ShowDialog();
                    }
                    else
                    {
                        // A failure flag is only logged; the user gets no message here.
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-实时交易。[产品ID：" + CurrentTradeProduct.productID + "]，交易失败。" + "\n[交易成功标志：" + metalAccrualRealTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(metalAccrualRealTradeResponse.ErrorCode) ? "" : metalAccrualRealTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(metalAccrualRealTradeResponse.ErrorMsg) ? "" : metalAccrualRealTradeResponse.ErrorMsg) + "]");                       
                    }

                }
                else
                {
                    WriteRuntimeLog("调用方法[Trade]异常。metalAccrualRealTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-赎回交易。[产品ID：" + CurrentTradeProduct.productID + "]" + "\n[赎回份额：" + transCount + "]");
                // Redemption first step; the second argument is fixed at "0".
                MetalAccrualReddemTradeResponse metalAccrualReddemTradeResponse = MetalAccrualRequest.MetalAccrualReddemTradeRequest(CurrentTradeProduct.productID, "0", transCount);
                if (metalAccrualReddemTradeResponse != null)
                {
                    if (metalAccrualReddemTradeResponse.TradeFlag == "0")
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-赎回交易。[产品ID：" + CurrentTradeProduct.productID + "]，交易成功。");
                        this.Trade_Confirm = metalAccrualReddemTradeResponse.ConfirmData;
                        this.Trade_IsLockPrice = true;
                        this.Trade_LockTimeTips = metalAccrualReddemTradeResponse.SaleTimeTips;

                        int intSaleTime = 0;
                        if (int.TryParse(metalAccrualReddemTradeResponse.SaleTime, out intSaleTime))
                        {
                            this.Trade_LockTime = intSaleTime;
                        }
                        else
                        {
                            WriteRuntimeLog("调用方法[Trade]异常。metalAccrualReddemTradeResponse返回SaleTime格式不正确。返回的SaleTime为：" + metalAccrualReddemTradeResponse.SaleTime);
                            CTSMessageBox.Show(MetalAccrualTipMessages.Trade_Error1);
                            return;
                        }
                        m_TradeWindow = new CTSEjectWindow();
                        m_TradeWindow.Title = "赎回交易";
                        m_TradeWindow.DataContext = this;
                        m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                        m_TradeWindow.CloseEvent += new CTSEjectWindow.CloseHandler(() =>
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
                            });
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeConfirm);
                        this.InitLockPriceTimer();
                        m_TradeWindow.ShowDialog();
                    }
                    else
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-赎回交易。[产品ID：" + CurrentTradeProduct.productID + "]，交易失败。" + "\n[交易成功标志：" + metalAccrualReddemTradeResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(metalAccrualReddemTradeResponse.ErrorCode) ? "" : metalAccrualReddemTradeResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(metalAccrualReddemTradeResponse.ErrorMsg) ? "" : metalAccrualReddemTradeResponse.ErrorMsg) + "]");
                    }
                }
                else
                {
                    WriteRuntimeLog("调用方法[Trade]异常。acctOTStayTradeResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
        }
        #region 交易确认--锁价
        private void InitLockPriceTimer()
        {
            // The count starts from Trade_LockTime and is shown as "00:" plus at least two digits,
            // so 30 gives "00:30" and, after one tick, "00:29".
            m_TradeConfirm_LockTimeRemain = this.Trade_LockTime;
            this.Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");
            // The timer and its handler are created only once, so repeated submissions do not
            // attach the handler twice.
            if (m_TradeConfirm_LockPriceTimer == null)
            {
                m_TradeConfirm_LockPriceTimer = new Timer();
                m_TradeConfirm_LockPriceTimer.Interval = 1000;
                m_TradeConfirm_LockPriceTimer.Elapsed += new ElapsedEventHandler(m_TradeConfirm_LockPriceTimer_Elapsed);
            }
            m_TradeConfirm_LockPriceTimer.Start();
        }

        private void m_TradeConfirm_LockPriceTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread once per second.
            m_TradeConfirm_LockTimeRemain--;
            this.Trade_LockTimeRemain = "00:" + m_TradeConfirm_LockTimeRemain.ToString("D2");

            // At zero the timer stops, and the expiry message and window close are sent to the UI
            // dispatcher, because WPF windows must be used from the thread that owns them.
            if (m_TradeConfirm_LockTimeRemain == 0)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
                Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {
                            CTSMessageBox.Show(Trade_LockTimeTips);
                            if (m_TradeWindow != null)
                            {
                                m_TradeWindow.DataContext = null;
                                m_TradeWindow.Close();
                            }
                        });
            }
        }
        #endregion
        private void TradeResult()
        {
            // The draw option is hidden first, so only a result with IsDraw "1" shows it.
            this.IsDrawVisibility = Visibility.Collapsed;
            if (TradeType)
            {
                // Second step for a purchase. It relies on the m_TradeWindow opened by Trade,
                // whose content switches to the result view on both success and failure.
                MetalAccrualRealTradeResultResponse metalAccrualRealTradeResultResponse = MetalAccrualRequest.MetalAccrualRealTradeResultRequest();
                if (metalAccrualRealTradeResultResponse != null)
                {
                    if (metalAccrualRealTradeResultResponse.TradeFlag == "0")
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-积存交易。交易成功。");
                        this.Trade_IsSuccess = true;
                        this.Trade_ResultTipMsg = metalAccrualRealTradeResultResponse.TipsMsg;

                        if (metalAccrualRealTradeResultResponse.IsDraw != null && metalAccrualRealTradeResultResponse.IsDraw == "1")
                        {
                            this.IsDrawVisibility = Visibility.Visible;
                            this.DrawUrl = metalAccrualRealTradeResultResponse.DrawPath;
                        }
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeResult);
                    }
                    else
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-积存交易。交易失败。" + "\n[交易成功标志：" + metalAccrualRealTradeResultResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(metalAccrualRealTradeResultResponse.ErrorCode) ? "" : metalAccrualRealTradeResultResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(metalAccrualRealTradeResultResponse.ErrorMsg) ? "" : metalAccrualRealTradeResultResponse.ErrorMsg) + "]");
                        this.Trade_IsSuccess = false;
                        // The failure text joins code and message with "<br>", which the
                        // Trade_ResultTipMsg setter turns into a line break.
                        this.Trade_ResultTipMsg = "信息代码：" + metalAccrualRealTradeResultResponse.ErrorCode + "<br>提示信息：" + metalAccrualRealTradeResultResponse.ErrorMsg;
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeResult);
                        WriteRuntimeLog("调用方法[TradeResult]异常。metalAccrualRealTradeResultResponse返回TradeFlag不为0。");
                    }

                }
                else
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。metalAccrualRealTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    // With no response, a message is shown and the popup is detached and closed
                    // without a result view.
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                }
            }
            else
            {
                // Redemption second step, handled the same way but without the draw option.
                MetalAccrualReddemTradeResultResponse metalAccrualReddemTradeResultResponse = MetalAccrualRequest.MetalAccrualReddemTradeResultRequest();
                if (metalAccrualReddemTradeResultResponse != null)
                {
                    if (metalAccrualReddemTradeResultResponse.TradeFlag == "0")
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-赎回交易。交易成功。");
                        this.Trade_IsSuccess = true;
                        this.Trade_ResultTipMsg = metalAccrualReddemTradeResultResponse.TipsMsg;
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeResult);
                    }
                    else
                    {
                        WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔积存金交易。交易类型：" + CurrentProduct.ToString() + "-赎回交易。交易失败。" + "\n[交易成功标志：" + metalAccrualReddemTradeResultResponse.TradeFlag + "][错误码:" + (string.IsNullOrEmpty(metalAccrualReddemTradeResultResponse.ErrorCode) ? "" : metalAccrualReddemTradeResultResponse.ErrorCode) + "][错误信息：" + (string.IsNullOrEmpty(metalAccrualReddemTradeResultResponse.ErrorMsg) ? "" : metalAccrualReddemTradeResultResponse.ErrorMsg) + "]");
                        this.Trade_IsSuccess = false;
                        this.Trade_ResultTipMsg = "信息代码：" + metalAccrualReddemTradeResultResponse.ErrorCode + "<br>提示信息：" + metalAccrualReddemTradeResultResponse.ErrorMsg;
                        m_TradeWindow.ContentPresenter.Content = m_MetalAccrualModuleService.ShowView(Common.Models.ViewNames.MetalAccrual_TradeResult);
                        WriteRuntimeLog("调用方法[TradeResult]异常。metalAccrualReddemTradeResultResponse返回TradeFlag不为0。");
                    }

                }
                else
                {
                    WriteRuntimeLog("调用方法[TradeResult]异常。metalAccrualReddemTradeResultResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }
                }
            }
        }

        /// <summary>
        /// 实时积存-获取当前价格
        /// </summary>
        /// <param name="product"></param>
        public string RealtimeTrade_GetTradePrice(MetalAccrualTradeProduct product)
        {
            Quote tempQuote = null;
            // Returns the buyRate of the quote with the product's ID, or "-" when quotes have not
            // loaded or do not include that product.
            foreach (Quote pQuote in Quotes)
            {
                if (pQuote.productID == product.productID)
                {
                    tempQuote = pQuote;
                    break;
                }
            }
            if (tempQuote == null)
            {
                return "-";
            }
            else
            {
                return tempQuote.buyRate;
            }
        }

        /// <summary>
        /// 实时积存-金额积存-核对数据
        /// </summary>
        /// <param name="amt"></param>
        /// <param name="productID"></param>
        public void RealtimeTrade_CalculateTotalPrice(string amt, string productID)
        {
            // The currency symbol is shown on entry and hidden again by any rejection below.
            this.Trade_CurrNameVisibility = Visibility.Visible;

            // Empty input only clears the total. The selection setters take this path, because
            // they clear the amount first.
            if (String.IsNullOrEmpty(amt))
            {
                this.Trade_TotalPrice = "";
                return;
            }

            if (amt.Trim().IndexOf(" ") != -1)
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError19);
                return;
            }

            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError12);
                return;
            }

            if (amtDouble == 0 || amtDouble < 0)
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError13);
                return;
            }

            if (amtDouble > Math.Pow(10, 11))
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError17);
                return;
            }

            // Valid input starts the asynchronous trial, and the total appears when the server
            // answers.
            GetAccrualShare(amtDouble, productID);
        }

        /// <summary>
        /// 实时积存-按克积存-核对数据
        /// </summary>
        /// <param name="amt"></param>
        /// <param name="productID"></param>
        public void RealtimeTrade_CalculateTotalAmount(string amt, string productID)
        {
            // Same checks for weight input, with weight-specific messages. It clears
            // Trade_TransAmt, which holds the weight in this mode.
            this.Trade_CurrNameVisibility = Visibility.Visible;

            if (String.IsNullOrEmpty(amt))
            {
                this.Trade_TotalPrice = "";
                return;
            }


            if (amt.Trim().IndexOf(" ") != -1)
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError9);
                return;
            }


            double amtDouble;
            if (!Double.TryParse(amt, out amtDouble))
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError2);
                return;
            }

            if (amtDouble == 0 || amtDouble < 0)
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError3);
                return;
            }

            if (amtDouble > Math.Pow(10, 11))
            {
                this.Trade_TransAmt = "";
                this.Trade_TransAmtFocus = true;
                this.Trade_CurrNameVisibility = Visibility.Collapsed;
                this.Trade_TotalPrice = "";

                CTSMessageBox.Show(MetalAccrualTipMessages.Trade_CheckError7);
                return;
            }

            // Valid weight starts the asynchronous money trial in GetAccrualAmount.
            GetAccrualAmount(amtDouble, productID);
        }

        /// <summary>
        /// 实时交易根据积存金额试算积存份额
        /// </summary>
        public bool GetAccrualShare(double transAmt, string productID)
        {
            int settleCurrPre;
            // Precision comes from the currently selected product, with 2 as the fallback, so 12.5
            // becomes "1250".
            if (!int.TryParse(this.Trade_SelectedProduct.settleCurrPre, out settleCurrPre))
            {
                settleCurrPre = 2;
            }
            string amt = (transAmt * Math.Pow(10, (double)settleCurrPre)).ToString();

            MetalAccrualAccountResponse metalAccrualAccountResponse = null;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += (o, eArgs) =>
            {
                // Query type "3" with mode "0" turns money into weight. The worker resets
                // IsQueryingTotalPrice to "0" after the request returns, which ends the wait in
                // Trade.
                metalAccrualAccountResponse = MetalAccrualRequest.MetalAccrualAccountRequest("3", amt, productID 
                    ,false/*isCheckTradeFlag1*/, "0");
                MetalAccrualValues.IsQueryingTotalPrice = "0";
            };
            bw.RunWorkerCompleted += (o, e) =>
            {
                if (metalAccrualAccountResponse == null)
                {
                    WriteRuntimeLog("调用方法[GetAccrualShare]异常。metalAccrualAccountResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                else
                {
                    if (metalAccrualAccountResponse.TradeFlag == "0")
                    {
                        // Shows the server quantity followed by the weight unit.
                        this.Trade_TotalPrice = metalAccrualAccountResponse.Qty + this.PreciousGoldUnit;
                    }
                    else
                    {
                        WriteRuntimeLog("调用方法[GetAccrualShare]异常。metalAccrualAccountResponse返回TradeFlag不为0。");
                        this.Trade_TotalPrice = MetalAccrualTipMessages.GetAccrualShareError;
                    }
                }
            };
            bw.RunWorkerAsync();

            // Returns true at once. Each call starts its own worker, so when several are in flight
            // the last one to finish sets the total.
            return true;
        }

        /// <summary>
        /// 实时交易根据积存份额试算积存金额
        /// </summary>
        public bool GetAccrualAmount(double transQty, string productID)
        {
            int productPre = 0;//精度
            // Weight precision falls back to 4, so 2.5 becomes "25000". Mode "1" returns the money
            // amount, which is shown with Trade_CurrName.
            if (!int.TryParse(this.Trade_SelectedProduct.proPre, out productPre))
            {
                productPre = 4;
            }
            string qty = (transQty * Math.Pow(10, (double)productPre)).ToString();

            MetalAccrualAccountResponse metalAccrualAccountResponse = null;
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += (o, eArgs) =>
            {
                metalAccrualAccountResponse = MetalAccrualRequest.MetalAccrualAccountRequest("3", qty, productID 
                    ,false/*isCheckTradeFlag1*/, "1");
                MetalAccrualValues.IsQueryingTotalPrice = "0";
            };
            bw.RunWorkerCompleted += (o, e) =>
            {
                if (metalAccrualAccountResponse == null)
                {
                    WriteRuntimeLog("调用方法[GetAccrualAmount]异常。metalAccrualAccountResponse为null，超时或网络异常。");
                    CTSMessageBox.Show(TipMessages.NetError);
                    return;
                }
                else
                {
                    if (metalAccrualAccountResponse.TradeFlag == "0")
                    {
                        this.Trade_TotalPrice = metalAccrualAccountResponse.tradeAmount + this.Trade_CurrName;
                    }
                    else
                    {
                        WriteRuntimeLog("调用方法[GetAccrualAmount]异常。metalAccrualAccountResponse返回TradeFlag不为0。");
                        this.Trade_TotalPrice = MetalAccrualTipMessages.GetAccrualShareError;
                    }
                }
            };
            bw.RunWorkerAsync();

            return true;
        }

        public bool GetAvgPrice(string productID)
        {
            if (string.IsNullOrEmpty(productID))
            {
                return false;
            }
            // Query type "2", sent synchronously. On success the average is filled and the area
            // collapsed. On a failure flag the error code and message are written into the average
            // field and false is returned, which the selection setters replace with "0.00". No
            // response shows the network error and returns false.
            MetalAccrualAccountResponse metalAccrualAccountReponse = MetalAccrualRequest.MetalAccrualAccountRequest("2", "", productID
                ,true/*isCheckTradeFlag1*/, "");
            if (metalAccrualAccountReponse == null)
            {
                WriteRuntimeLog("调用方法[GetAvgPrice]异常。metalAccrualAccountResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                return false;
            }
            else
            {
                if (metalAccrualAccountReponse.TradeFlag == "0")
                {
                    this.AccrualTrade_AvgPrice = metalAccrualAccountReponse.AVGPrice;
                    this.Average_AccrualVisibility = Visibility.Collapsed;
                    return true;
                }
                else
                {
                    this.AccrualTrade_AvgPrice = metalAccrualAccountReponse.ErrorCode + " " + metalAccrualAccountReponse.ErrorMsg;
                    this.Average_AccrualVisibility = Visibility.Collapsed;
                    return false;
                }
            }
        }

        public void ResetProduct()
        {
            // Reloads from the static list and reselects the first product. Unlike InitTradeData,
            // this requires the list to be non-null.
            this.TradeProducts = MetalAccrualValues.MetalAccrualTradeProducts;
            if (this.TradeProducts.Count > 0)
            {
                this.Trade_SelectedProduct = this.TradeProducts[0];
            }
        }

        public bool isTradeInputAllEmpty()
        {
            // In small-window text mode only the three text boxes count, and in small-window image
            // mode only PicInputField counts. Otherwise any of them makes the input non-empty.
            if (isSmallWindowMode)
            {
                if (this.PriceMode == "0")
                {
                    if (!String.IsNullOrEmpty(this.Trade_TransAmt) || !String.IsNullOrEmpty(this.Trade_TransCode) || !String.IsNullOrEmpty(this.Trade_TransShare))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    if (PicInputField == null || PicInputField.Count == 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(this.Trade_TransAmt) || !String.IsNullOrEmpty(this.Trade_TransCode) || !String.IsNullOrEmpty(this.Trade_TransShare)||
                 (PicInputField != null && PicInputField.Count != 0))
                {
                    return false;
                }
                return true;
            }
        }

        public void ClearTradeInput()
        {
            // Clears every input and resets Trade_Reset. PicInputField must not be null here, and
            // DisposeViewModel leaves it null.
            this.Trade_TransAmt = "";
            this.Trade_TransCode = "";
            this.Trade_TransShare = "";
            PicInputField.Clear();
            this.Trade_Reset = false;
        }


        public void QuickTradeInfo(string productId, bool orientation/*intert、left 方向*/)
        {
            // The flag stays true while the product is looked up and is reset only when it is
            // found. Selecting the product runs the full selection refresh.
            this.IsQuickTrade = true;
            MetalAccrualTradeProduct mp = null;
            foreach (MetalAccrualTradeProduct p in this.TradeProducts)
            {
                if (p.productID == productId)
                {
                    mp = p;
                    break;
                }
            }

            if (mp != null)
            {
                this.Trade_SelectedProduct = mp;
                this.IsQuickTrade = false;
            }

        }
        #endregion

        #region 释放资源

        public void DisposeViewModel()
        {
            // Teardown: stops and drops the quote timer, releases the subscription, and clears the
            // shared product list and PicInputField. Clearing the static list also empties
            // TradeProducts, which holds the same object, so InitViewModel must run again before
            // trading.
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }

            if (m_IsRegQuote)
            {
                // The release call passes the market type and the same ID list in the last two
                // positions, where InitQuoteData passed them in the first two.
                int iReturn = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "G2" : GlobalValues.MarketType, m_RegProductList);
                m_IsRegQuote = false;
                if (iReturn == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }

            if (MetalAccrualValues.MetalAccrualTradeProducts != null)
            {
                MetalAccrualValues.MetalAccrualTradeProducts.Clear();
                MetalAccrualValues.MetalAccrualTradeProducts = null;
            }

            if (PicInputField != null)
            {
                PicInputField.Clear();
                PicInputField = null;
            }

        }

        #endregion

        #region 日志记录
        void WriteRuntimeLog(string msg)
        {
            // Every runtime log entry from this view model gets the same prefix.
            LogHelper.WriteRuntimeLog("[MetalAccrualViewModel] " + msg);
        }

        void WriteTradeLog(string msg)
        {
            // Trade log entries get the same prefix as runtime entries.
            LogHelper.WriteTradeLog("[MetalAccrualViewModel] " + msg);
        }
        #endregion

        public virtual void OnTradeFee(int pageMark)
        {
            // GlobalValues.PageId is incremented before it is used, so each fee page gets a new
            // value. The product code comes from the current selection.
            string feeDetailURL = DefaultValues.ServerRoot + DefaultValues.IEWithoutAddBarUrl + "?urlString=" + 
                MetalAccrualValues.FeeDetail +"&pageMark=" +pageMark  +"&prodCode=" +
                this.Trade_SelectedProduct.productID + "&dse_sessionId=" + GlobalValues.SessionId + "&TradeVersion=" + GlobalValues.Version +
                "&dse_pageId=" + (++GlobalValues.PageId);
            CommonHelper.OpenPageWithIEWithoutToolBar(feeDetailURL);
        }

        public virtual void OnRepealConfirm_OK()
        {
            // Sends the stop-agreement request; the popup stays open and shows the result view.
            this.RepealResult();
        }

        public virtual void OnRepealConfirm_Cancel()
        {
            // Clearing DataContext before closing keeps the closed popup from binding to this view
            // model.
            if (m_RepealWindow != null)
            {
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        public virtual void OnRepealResult_Done()
        {
            // Only a success with the repeal page active switches the search area to tab 3; the
            // popup closes in both cases.
            if (this.Pro_Repeal_IsSuccess)// 交易成功
            {
                // 此刻我的撤单是否开启
                if (MetalAccrualValues.MyRepealActive == "1")
                {
                    this.Search_ChangeItem = 3;
                }

                if (m_RepealWindow != null)
                {
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
            else
            {
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
        }

        public virtual void OnResPro_More()
        {
            // Opens ResPro_MorePage, the address from the last GetResProData call.
            m_TransShellModuleService.OpenPoductMenuPage(this.ResPro_MorePage, true);
        }

        public virtual void OnTrade()
        {
            this.Trade();
        }

        public virtual void OnTradeConfirm_OK()
        {
            // Stopping the countdown first keeps its expiry branch from closing the popup while
            // the second step runs.
            if (m_TradeConfirm_LockPriceTimer != null)
            {
                m_TradeConfirm_LockPriceTimer.Stop();
            }
            this.TradeResult();
        }

        public virtual void OnTradeConfirm_Cancel()
        {
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }

        public virtual void OnTradeResult_Done()
        {

            if (this.Trade_IsSuccess) // 交易成功
            {
                // After a successful purchase, the cached holdings are dropped so that the next
                // switch to redemption queries the server, and the balance area is reset to blank
                // and visible for a new query.
                if (this.TradeType)
                {
                    this.Account_Pro = null; // 交易成功后 清除已存在的积存账户列表
                    // 主动积存成功后回归刷新账户余额数据区域
                    this.Account_Balance = "";
                    this.Account_BalanceVisibility = Visibility.Visible;

                    // 此刻我的积存是否开启
                    if (MetalAccrualValues.MyProActive == "1")
                    {
                        this.Search_ChangeItem = 2;
                    }
                }
                else
                {
                    // 此刻我的撤单是否开启
                    if (MetalAccrualValues.MyRepealActive == "1")
                    {
                        this.Search_ChangeItem = 3;
                    }
                }

                this.Trade_Reset = false;

                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
            }
            else
            {
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
            }
        }

        public virtual void OnDraw()
        {
            // With an address, small-window mode first closes the small window and brings the main
            // window back, then the draw page opens. Without an address only a log entry is
            // written. The trade popup is closed in either case.
            if (!string.IsNullOrEmpty(DrawUrl))
            {

                if (isSmallWindowMode) // 小窗模式下 抽取时刚出现打开应用程序就闪退
                {
                    // 关闭发送小窗
                    CommonViewModel.TransCloseSmallWindowBroadcast();

                    //显示上层主窗体
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Visible);
                    m_TransShellModuleService.GetMainWindow().WindowState = WindowState.Normal;

                    // 防止启动多个子客户端
                    IntPtr ptr = new WindowInteropHelper(m_TransShellModuleService.GetMainWindow()).Handle;
                    CommonHelper.HandleRunningInstance(ptr);
                }

                m_TransShellModuleService.OpenWebBrowser(DrawUrl);
            }
            else
            {
                WriteRuntimeLog("调用方法[OnDraw]异常。DrawUrl为null，跳转抽奖页面失败。");
            }
            if (m_TradeWindow != null)
            {
                m_TradeWindow.ContentPresenter.Content = null;
                m_TradeWindow.DataContext = null; // 清除缓存数据
                m_TradeWindow.Close(); // 解决TradeView弹出状态下 抽取几次后 金额显示 外部 状态栏之上
            }
        }

        #endregion
    }
}
