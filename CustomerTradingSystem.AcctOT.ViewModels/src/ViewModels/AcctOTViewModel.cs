/*
 * Holds the bindable state for an account trading screen: quotes, the order entry area, pending
 * orders, confirm and result dialogs, account balances and pending-order queries. InitViewModel
 * must run first. It resolves the two module services, calls InitAcctOTInfo, and loads quote and
 * trade data only when that call succeeds and no browser page is to be shown. Most setters store
 * the value and raise OnPropertyChanged. Several setters also cascade: choosing a quote row fills
 * the trade area, and choosing a trade product resets its precision, minimum, step, pending types
 * and price. Changes to amount, direction or pending prices recompute the totals. PriceMode and
 * PicPricePosition also write through to shared GlobalValues dictionaries keyed by
 * CurrentConfigProduct.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Timers;
using System.Windows;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.ViewModels.ViewModels
{
    /// <summary>
    /// 账户原油（AcctOT）视图模型基类：买卖配送(AcctOTBuySendViewModel)和卖买配送(AcctOTSendBuyViewModel)共用
    /// </summary>
    public partial class AcctOTViewModel : ViewModelBase
    {
        #region 字段

        /// <summary>
        /// 行情刷新定时器
        /// </summary>
        private Timer m_QuoteTimer = null;
        /// <summary>
        /// These are plain public fields, so unlike the properties below they raise no change
        /// notification. InitViewModel resets IsShowBrowser to false before InitAcctOTInfo runs. If
        /// it is true once that call returns, quote and trade data are not loaded.
        /// </summary>
        public bool IsShowBrowser = false;
        /// <summary>
        /// Mirrors the result of InitAcctOTInfo in InitViewModel. It stays true even when the
        /// browser path skips loading quote and trade data.
        /// </summary>
        public bool IsInitSuccess = false;
        public string OpenBrowseUrl;

        /// <summary>
        /// 账户原油模块
        /// </summary>
        private IModuleService m_AcctOTModuleService;
        /// <summary>
        /// 交易外壳模块
        /// </summary>
        private IModuleService m_TransShellModuleService;

        /// <summary>
        /// Backing fields for the trade, max-amount, confirm, result, repeal, funds-application and
        /// "more" commands. They start as null.
        /// </summary>
        private RelayCommand m_TradeMaxAmtCommand;
        private RelayCommand m_TradeCommand;
        private RelayCommand m_TradeMaxAmtTextCommand;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;
        private RelayCommand m_AccountApply_DoneCommand;
        private RelayCommand m_AccountApply_CancelCommand;
        private RelayCommand m_ResPro_MoreCommand;

        /// <summary>
        /// 成交窗口(确认、结果)
        /// </summary>
        private CTSEjectWindow m_TradeWindow;
        /// <summary>
        /// 成交确认锁价倒计时
        /// </summary>
        private Timer m_TradeConfirm_LockPriceTimer;
        /// <summary>
        /// Countdown counter paired with m_TradeConfirm_LockPriceTimer; it starts at 0.
        /// </summary>
        private int m_TradeConfirm_LockTimeRemain = 0;

        /// <summary>
        /// 撤单窗口(确认、结果)
        /// </summary>
        private CTSEjectWindow m_RepealWindow;
        /// <summary>
        /// Timer and counter for the repeal confirm countdown, kept separate from the trade confirm
        /// countdown so the two dialogs do not share state.
        /// </summary>
        private Timer m_RepealConfirm_LockTimer;
        private int m_RepealConfirm_LockTimeRemain = 0;
        private string m_Repeal_CommissionId;

        /// <summary>
        /// 资金申领窗口
        /// </summary>
        private CTSEjectWindow m_AccountApplyWindow;

        /// <summary>
        /// 重新提交即时交易所需的参数(交易返回TradeFlag为10时保存)
        /// </summary>
        private Dictionary<string, string> resubmitParam = null;

        string m_RegProductList = string.Empty;
        bool m_IsRegQuote = false;

        /// <summary>
        /// 图块模式下已输入交易数量的产品
        /// </summary>
        public List<string> PicInputField = new List<string>();

        #endregion

        #region 初始化

        /// <summary>
        /// Must run before the view uses the quote or trade data. The order of steps matters: the
        /// module services are resolved first, then account info is loaded. InitQuoteData and
        /// InitTradeData run only after a successful InitAcctOTInfo.
        /// </summary>
        protected void InitViewModel()
        {
            // Both services are looked up by the string form of a ModuleName value. The two
            // modules must already be registered in ModuleManager.ModuleDic when this runs.
            m_AcctOTModuleService = ModuleManager.ModuleDic[ModuleName.ACCTOT.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // Reset so a value left from an earlier initialization cannot suppress loading the
            // quote and trade data.
            IsShowBrowser = false;
            // Everything below depends on this result. On false, neither quotes nor trade data are
            // loaded and IsInitSuccess is false.
            if (InitAcctOTInfo())
            {
                IsInitSuccess = true;
                // When a browser page is to be shown instead, initialization still counts as
                // successful, but the quote and trade areas stay empty.
                if (!IsShowBrowser)
                {
                    InitQuoteData();
                    InitTradeData();
                }
            }
            else
            {
                // Set explicitly so a repeated call after an earlier success reports the new
                // failure.
                IsInitSuccess = false;
            }
        }

        #endregion

        #region 产品、模式

        /// <summary>
        /// Backing field for CurrentProduct.
        /// </summary>
        private Products m_CurrentProduct;
        /// <summary>
        /// 当前交易类型：AcctOTBuySend或AcctOTSendBuy
        /// </summary>
        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set
            {
                // There is no equality check: assigning the same product still raises the
                // notification and re-runs RefreshQuoteDataCurrentProduct.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
                RefreshQuoteDataCurrentProduct();
            }
        }

        /// <summary>
        /// This value is the dictionary key used by the PriceMode and PicPricePosition setters. Set
        /// it before either of them, or their values are filed under the wrong product.
        /// </summary>
        private Products m_CurrentConfigProduct;
        /// <summary>
        /// 菜单对应的产品(原油、农产品、贵金属的买卖配送或卖买配送)，用户配置按它保存
        /// </summary>
        public Products CurrentConfigProduct
        {
            get { return m_CurrentConfigProduct; }
            set { m_CurrentConfigProduct = value; OnPropertyChanged("CurrentConfigProduct"); }
        }

        /// <summary>
        /// Defaults to "1" (tile mode). The getter returns only this field; it never reads
        /// GlobalValues.RunPriceMode back.
        /// </summary>
        private string m_PriceMode = "1";
        /// <summary>
        /// 报价模式："0"列表，"1"图块；按产品记入GlobalValues.RunPriceMode
        /// </summary>
        public string PriceMode
        {
            get { return m_PriceMode; }
            set
            {
                // Insert-or-update into the shared dictionary, keyed by
                // CurrentConfigProduct.ToString(). If the key is absent it is added; if present
                // the old mode is overwritten. The global map then holds one mode per configured
                // product. For example, setting "0" and then "1" for the same product leaves a
                // single entry holding "1".
                if (GlobalValues.RunPriceMode.ContainsKey(CurrentConfigProduct.ToString()))
                {
                    GlobalValues.RunPriceMode[CurrentConfigProduct.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(CurrentConfigProduct.ToString(), value);
                }
                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        /// <summary>
        /// Starts empty. Like PriceMode, the getter returns only the local field, and the setter
        /// also records the value globally per product.
        /// </summary>
        private string m_PicPricePosition = string.Empty;
        /// <summary>
        /// 图块顺序："产品ID|锁定###产品ID"；按产品记入GlobalValues.RunPicPricePosition
        /// </summary>
        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                // Same insert-or-update as PriceMode, into RunPicPricePosition, so each configured
                // product keeps its own tile order string.
                if (GlobalValues.RunPicPricePosition.ContainsKey(CurrentConfigProduct.ToString()))
                {
                    GlobalValues.RunPicPricePosition[CurrentConfigProduct.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPicPricePosition.Add(CurrentConfigProduct.ToString(), value);
                }
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }

        private bool m_isSmallWindowMode = false;
        /// <summary>
        /// Raises no change notification. The setter copies the flag into IsSmallCall of each Quote
        /// currently in Quotes. Quotes added later, or items only in QuotesForPic, are not updated
        /// by this setter.
        /// </summary>
        public bool isSmallWindowMode
        {
            get { return m_isSmallWindowMode; }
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
        /// Defaults to true (immediate trade).
        /// </summary>
        private bool m_TradeType = true;
        /// <summary>
        /// true：即时交易；false：挂单交易
        /// </summary>
        public bool TradeType
        {
            get { return m_TradeType; }
            set
            {
                m_TradeType = value;
                // 即时交易和挂单的最低交易量、交易单位不同
                if (Trade_SelectedProduct != null)
                {
                    // For example, with a product selected, switching to false makes Trade_MinAmt
                    // take limit_com and Trade_Step take step_com; switching back restores
                    // limit_ins and step_ins. Totals are not recomputed here.
                    Trade_MinAmt = value ? Trade_SelectedProduct.limit_ins : Trade_SelectedProduct.limit_com;
                    Trade_Step = value ? Trade_SelectedProduct.step_ins : Trade_SelectedProduct.step_com;
                }
                OnPropertyChanged("TradeType");
            }
        }

        /// <summary>
        /// Kept apart from TradeType so the list-mode trade area can reopen with its own trade
        /// type.
        /// </summary>
        private bool m_TradeRegionTradeType = true;
        /// <summary>
        /// 交易区(列表模式)打开时的交易方式
        /// </summary>
        public bool TradeRegionTradeType
        {
            get { return m_TradeRegionTradeType; }
            set { m_TradeRegionTradeType = value; OnPropertyChanged("TradeRegionTradeType"); }
        }

        private bool m_IsQuickTrade = false;
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set { m_IsQuickTrade = value; OnPropertyChanged("IsQuickTrade"); }
        }

        private bool m_GasOpen = false;
        /// <summary>
        /// 小窗切换到天然气产品并确认开通提示后为true，由图块打开开通页面后复位
        /// </summary>
        public bool GasOpen
        {
            get { return m_GasOpen; }
            set { m_GasOpen = value; OnPropertyChanged("GasOpen"); }
        }

        /// <summary>
        /// Defaults to 1, the account tab.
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

        #endregion

        #region 行情

        /// <summary>
        /// Replacing the whole collection raises the Quotes notification. Adding or removing items
        /// is reported by ObservableCollection itself.
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            set { m_Quotes = value; OnPropertyChanged("Quotes"); }
        }

        /// <summary>
        /// A separate collection from Quotes; isSmallWindowMode does not touch its items.
        /// </summary>
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();
        /// <summary>
        /// 图块行情(按PicPricePosition排序)
        /// </summary>
        public ObservableCollection<Quote> QuotesForPic
        {
            get { return m_QuotesForPic; }
            set { m_QuotesForPic = value; OnPropertyChanged("QuotesForPic"); }
        }

        /// <summary>
        /// Collapsed by default, so the quote area stays hidden until something sets it visible.
        /// </summary>
        private Visibility m_IsShowQuote = Visibility.Collapsed;
        public Visibility IsShowQuote
        {
            get { return m_IsShowQuote; }
            set { m_IsShowQuote = value; OnPropertyChanged("IsShowQuote"); }
        }

        private Quote m_Quote_SelectedProduct;
        /// <summary>
        /// 列表行情中选中的产品，选中后带入交易区
        /// </summary>
        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            // Clearing the selection (null) only stores null and leaves the trade area unchanged.
            // For a row, focus moves to the amount box and SetTradeInfo runs before the field is
            // updated, so during that call Quote_SelectedProduct still returns the previous row.
            set
            {
                if (value != null)
                {
                    Trade_TransAmtFocus = true;
                    SetTradeInfo(value);
                }
                m_Quote_SelectedProduct = value;
                OnPropertyChanged("Quote_SelectedProduct");
            }
        }

        #endregion

        #region 交易

        /// <summary>
        /// A plain List raises no item notifications, so the view sees changes only when a new list
        /// is assigned here.
        /// </summary>
        private List<AcctOTTradeProduct> m_TradeProducts;
        public List<AcctOTTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set { m_TradeProducts = value; OnPropertyChanged("TradeProducts"); }
        }

        private AcctOTTradeProduct m_Trade_SelectedProduct;
        /// <summary>
        /// 交易产品；切换时更新数量精度、最低交易量、交易单位、挂单类型和交易价格
        /// </summary>
        public AcctOTTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            set
            {
                // Computed before the field is overwritten, using the != operator. It gates only
                // the gas prompt below. Reselecting the same product re-runs every other update
                // but does not prompt again.
                bool isChanged = value != m_Trade_SelectedProduct;
                m_Trade_SelectedProduct = value;
                // A null product clears the field and raises the notification. Precision, minimum,
                // step, stay types and price keep their previous values.
                if (value != null)
                {
                    int proPre;
                    // proPre arrives as a string. For example, "2" sets Trade_ProPre to 2, while
                    // an empty or non-numeric value leaves the previous precision in place.
                    if (int.TryParse(value.proPre, out proPre))
                    {
                        Trade_ProPre = proPre;
                    }
                    // Uses the TradeType in effect at selection time; changing TradeType later
                    // re-derives both values through its own setter.
                    Trade_MinAmt = TradeType ? value.limit_ins : value.limit_com;
                    Trade_Step = TradeType ? value.step_ins : value.step_com;
                    // Reloads the pending order types for this product.
                    // StayTrade_SelectedStayType's setter then reloads the validity periods
                    // whenever a type is selected.
                    InitStayType(value.productID);
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(value);
                    // Clears any earlier max-amount result and shows the query link again, since
                    // that result belonged to the previous product or price.
                    Trade_MaxTradeAmt = "";
                    Trade_MaxTradeAmtVisibility = Visibility.Visible;

                    // 小窗切换到天然气产品时先提示开通，确认后由图块打开开通页面
                    if (isChanged && isSmallWindowMode && value.ISGas == "1" && !string.IsNullOrEmpty(AcctOTValues.GasOpenTips) && AcctOTValues.GasOpenTips != "0")
                    {
                        if (CTSMessageBox.Show(string.Empty, AcctOTValues.GasOpenTips, "确定", "取消") == CTSMessageBoxResult.OK)
                        {
                            // Only OK sets GasOpen; Cancel leaves it at whatever value it already
                            // had.
                            GasOpen = true;
                        }
                    }
                }
                OnPropertyChanged("Trade_SelectedProduct");
            }
        }

        private bool m_Trade_Orientation = true;
        /// <summary>
        /// true：买入；false：卖出
        /// </summary>
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set
            {
                // The field is stored first so RealtimeTrade_GetTradePrice reads the new
                // direction. The total is then recomputed with the current amount using the
                // immediate-trade calculation, whatever TradeType is.
                m_Trade_Orientation = value;
                OnPropertyChanged("Trade_Orientation");
                if (Trade_SelectedProduct != null)
                {
                    RealTimeTrade_TradePrice = RealtimeTrade_GetTradePrice(Trade_SelectedProduct);
                    RealtimeTrade_CalculateTotalPrice(Trade_TransAmt);
                }
                // The max-amount link is reset even when no product is selected, because a
                // direction change invalidates an earlier result.
                Trade_MaxTradeAmtVisibility = Visibility.Visible;
            }
        }

        private bool m_Trade_CashSign = false;
        /// <summary>
        /// 账户类型：true为钞("0")，false为汇("1")
        /// </summary>
        public bool Trade_CashSign
        {
            get { return m_Trade_CashSign; }
            set { m_Trade_CashSign = value; OnPropertyChanged("Trade_CashSign"); }
        }

        private string m_Trade_TransAmt = string.Empty;
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            set
            {
                // Totals follow the current trade type. In immediate mode one total is derived
                // from the amount and the current price. In pending mode both the take-profit and
                // stop-loss totals are recomputed, each with its own stored price. For example, an
                // amount change with TradeType false calls the HL calculation with
                // Trade_StayTransPrice_HL and the ZS calculation with Trade_StayTransPrice_ZS.
                m_Trade_TransAmt = value;
                OnPropertyChanged("Trade_TransAmt");
                if (TradeType)
                {
                    RealtimeTrade_CalculateTotalPrice(value);
                }
                else
                {
                    StayTrade_CalculateTotalPriceHL(value, Trade_StayTransPrice_HL);
                    StayTrade_CalculateTotalPriceZS(value, Trade_StayTransPrice_ZS);
                }
            }
        }

        /// <summary>
        /// Held as a string, copied from the product's limit_ins or limit_com.
        /// </summary>
        private string m_Trade_MinAmt = string.Empty;
        /// <summary>
        /// 最低交易量
        /// </summary>
        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set { m_Trade_MinAmt = value; OnPropertyChanged("Trade_MinAmt"); }
        }

        /// <summary>
        /// Also held as a string, copied from step_ins or step_com.
        /// </summary>
        private string m_Trade_Step = string.Empty;
        /// <summary>
        /// 交易单位(步长)
        /// </summary>
        public string Trade_Step
        {
            get { return m_Trade_Step; }
            set { m_Trade_Step = value; OnPropertyChanged("Trade_Step"); }
        }

        /// <summary>
        /// Stays 0 until a product with a numeric proPre is selected.
        /// </summary>
        private int m_Trade_ProPre = 0;
        /// <summary>
        /// 交易数量小数位
        /// </summary>
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set { m_Trade_ProPre = value; OnPropertyChanged("Trade_ProPre"); }
        }

        private string m_Trade_MaxTradeAmt = string.Empty;
        public string Trade_MaxTradeAmt
        {
            get { return m_Trade_MaxTradeAmt; }
            set { m_Trade_MaxTradeAmt = value; OnPropertyChanged("Trade_MaxTradeAmt"); }
        }

        /// <summary>
        /// Defaults to Visible. The product, direction and both pending price setters reset it to
        /// Visible, so a stale max-amount result is replaced by the query link.
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility = Visibility.Visible;
        /// <summary>
        /// Visible：显示“最大可交易量”链接；Collapsed：显示查询结果
        /// </summary>
        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set { m_Trade_MaxTradeAmtVisibility = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility"); }
        }

        /// <summary>
        /// Refreshed from RealtimeTrade_GetTradePrice whenever the trade product or the direction
        /// changes.
        /// </summary>
        private string m_RealTimeTrade_TradePrice = string.Empty;
        public string RealTimeTrade_TradePrice
        {
            get { return m_RealTimeTrade_TradePrice; }
            set { m_RealTimeTrade_TradePrice = value; OnPropertyChanged("RealTimeTrade_TradePrice"); }
        }

        private string m_Trade_TotalPrice = string.Empty;
        public string Trade_TotalPrice
        {
            get { return m_Trade_TotalPrice; }
            set { m_Trade_TotalPrice = value; OnPropertyChanged("Trade_TotalPrice"); }
        }

        private Visibility m_Trade_IsTradeShow = Visibility.Visible;
        /// <summary>
        /// 非交易时间隐藏下单区
        /// </summary>
        public Visibility Trade_IsTradeShow
        {
            get { return m_Trade_IsTradeShow; }
            set { m_Trade_IsTradeShow = value; OnPropertyChanged("Trade_IsTradeShow"); }
        }

        /// <summary>
        /// Set to true each time a quote row is chosen. Because the setter always raises the
        /// notification, a repeated true still re-signals focus to the view.
        /// </summary>
        private bool m_Trade_TransAmtFocus = true;
        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            set { m_Trade_TransAmtFocus = value; OnPropertyChanged("Trade_TransAmtFocus"); }
        }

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

        #endregion

        #region 优惠

        /// <summary>
        /// Starts at Default until a favourable price query changes it.
        /// </summary>
        private E_FavourablePriceQueryStatus m_FavourablePriceQueryStatus = E_FavourablePriceQueryStatus.Default;
        public E_FavourablePriceQueryStatus FavourablePriceQueryStatus
        {
            get { return m_FavourablePriceQueryStatus; }
            set { m_FavourablePriceQueryStatus = value; OnPropertyChanged("FavourablePriceQueryStatus"); }
        }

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

        #endregion

        #region 挂单

        private List<AcctOTStayType> m_StayTrade_StayType;
        public List<AcctOTStayType> StayTrade_StayType
        {
            get { return m_StayTrade_StayType; }
            set { m_StayTrade_StayType = value; OnPropertyChanged("StayTrade_StayType"); }
        }

        private AcctOTStayType m_StayTrade_SelectedStayType;
        /// <summary>
        /// 挂单类型："1"获利，"2"止损，"3"联动(获利+止损)；切换时更新有效期
        /// </summary>
        public AcctOTStayType StayTrade_SelectedStayType
        {
            get { return m_StayTrade_SelectedStayType; }
            set
            {
                // A null type is stored without reloading StayTrade_StayTime, so the previous
                // validity list and selection remain.
                m_StayTrade_SelectedStayType = value;
                if (value != null)
                {
                    InitStayTime(value.StayTime);
                }
                OnPropertyChanged("StayTrade_SelectedStayType");
            }
        }

        private List<AcctOTStayTime> m_StayTrade_StayTime;
        public List<AcctOTStayTime> StayTrade_StayTime
        {
            get { return m_StayTrade_StayTime; }
            set { m_StayTrade_StayTime = value; OnPropertyChanged("StayTrade_StayTime"); }
        }

        private AcctOTStayTime m_StayTrade_SelectedStayTime;
        public AcctOTStayTime StayTrade_SelectedStayTime
        {
            get { return m_StayTrade_SelectedStayTime; }
            set { m_StayTrade_SelectedStayTime = value; OnPropertyChanged("StayTrade_SelectedStayTime"); }
        }

        /// <summary>
        /// Backing field for the take-profit price.
        /// </summary>
        private string m_Trade_StayTransPrice_HL = string.Empty;
        /// <summary>
        /// 获利挂单价格
        /// </summary>
        public string Trade_StayTransPrice_HL
        {
            get { return m_Trade_StayTransPrice_HL; }
            set
            {
                // The field is stored before the total is recomputed, so the HL calculation
                // receives the new price together with the current amount. Only the HL total is
                // refreshed here; the ZS total is left unchanged.
                m_Trade_StayTransPrice_HL = value;
                StayTrade_CalculateTotalPriceHL(Trade_TransAmt, value);
                Trade_MaxTradeAmtVisibility = Visibility.Visible;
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
                // Mirrors the HL setter: only the stop-loss total is recomputed, and the
                // max-amount link is reset.
                m_Trade_StayTransPrice_ZS = value;
                StayTrade_CalculateTotalPriceZS(Trade_TransAmt, value);
                Trade_MaxTradeAmtVisibility = Visibility.Visible;
                OnPropertyChanged("Trade_StayTransPrice_ZS");
            }
        }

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

        /// <summary>
        /// SMS confirmation of pending orders is on by default.
        /// </summary>
        private bool m_StayTrade_SMSConfirm = true;
        public bool StayTrade_SMSConfirm
        {
            get { return m_StayTrade_SMSConfirm; }
            set { m_StayTrade_SMSConfirm = value; OnPropertyChanged("StayTrade_SMSConfirm"); }
        }

        private string m_StayTrade_MobileNo = string.Empty;
        public string StayTrade_MobileNo
        {
            get { return m_StayTrade_MobileNo; }
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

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

        private bool m_StayTrade_MobileNoFocus = false;
        public bool StayTrade_MobileNoFocus
        {
            get { return m_StayTrade_MobileNoFocus; }
            set { m_StayTrade_MobileNoFocus = value; OnPropertyChanged("StayTrade_MobileNoFocus"); }
        }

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

        private bool m_StayTrade_IsConfirmClick = false;
        /// <summary>
        /// 挂单已提交到确认页面(图块的挂单窗口据此关闭)
        /// </summary>
        public bool StayTrade_IsConfirmClick
        {
            get { return m_StayTrade_IsConfirmClick; }
            set { m_StayTrade_IsConfirmClick = value; OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        #endregion

        #region 查额度

        /// <summary>
        /// Starts true, so the limit query can be used straight away.
        /// </summary>
        private bool m_QueryLimitEnable = true;
        public bool QueryLimitEnable
        {
            get { return m_QueryLimitEnable; }
            set { m_QueryLimitEnable = value; OnPropertyChanged("QueryLimitEnable"); }
        }

        private string m_QueryLimitToolTip = string.Empty;
        /// <summary>
        /// 交易额度提示
        /// </summary>
        public string QueryLimitToolTip
        {
            get { return m_QueryLimitToolTip; }
            set { m_QueryLimitToolTip = value; OnPropertyChanged("QueryLimitToolTip"); }
        }

        private string m_QueryLimitToolTip2 = string.Empty;
        /// <summary>
        /// 挂单额度提示
        /// </summary>
        public string QueryLimitToolTip2
        {
            get { return m_QueryLimitToolTip2; }
            set { m_QueryLimitToolTip2 = value; OnPropertyChanged("QueryLimitToolTip2"); }
        }

        /// <summary>
        /// Hidden rather than Collapsed: in WPF the element keeps its layout space while invisible.
        /// </summary>
        private Visibility m_QueryLimitVisibility = Visibility.Hidden;
        public Visibility QueryLimitVisibility
        {
            get { return m_QueryLimitVisibility; }
            set { m_QueryLimitVisibility = value; OnPropertyChanged("QueryLimitVisibility"); }
        }

        #endregion

        #region 确认、结果

        private string m_Trade_Confirm = string.Empty;
        /// <summary>
        /// 确认页面信息
        /// </summary>
        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        private bool m_Trade_IsLockPrice = false;
        /// <summary>
        /// 即时交易锁价(确认页显示倒计时)
        /// </summary>
        public bool Trade_IsLockPrice
        {
            get { return m_Trade_IsLockPrice; }
            set { m_Trade_IsLockPrice = value; OnPropertyChanged("Trade_IsLockPrice"); }
        }

        /// <summary>
        /// Stored as an int, while the remaining time shown on the confirm page is kept as the
        /// string Trade_LockTimeRemain.
        /// </summary>
        private int m_Trade_LockTime;
        public int Trade_LockTime
        {
            get { return m_Trade_LockTime; }
            set { m_Trade_LockTime = value; OnPropertyChanged("Trade_LockTime"); }
        }

        private string m_Trade_LockTimeRemain = string.Empty;
        public string Trade_LockTimeRemain
        {
            get { return m_Trade_LockTimeRemain; }
            set { m_Trade_LockTimeRemain = value; OnPropertyChanged("Trade_LockTimeRemain"); }
        }

        private string m_Trade_LockTimeTips = string.Empty;
        public string Trade_LockTimeTips
        {
            get { return m_Trade_LockTimeTips; }
            set { m_Trade_LockTimeTips = value; OnPropertyChanged("Trade_LockTimeTips"); }
        }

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

        /// <summary>
        /// A plain List: the view updates only when a new list is assigned.
        /// </summary>
        private List<DynamicDisplay> m_Pro_Repeal_Confirm;
        /// <summary>
        /// 撤单确认信息(名称、值)
        /// </summary>
        public List<DynamicDisplay> Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set { m_Pro_Repeal_Confirm = value; OnPropertyChanged("Pro_Repeal_Confirm"); }
        }

        /// <summary>
        /// Like the trade confirm, the repeal confirm keeps its lock time as an int and its
        /// remaining display as a string.
        /// </summary>
        private int m_Pro_Repeal_LockTime = 0;
        public int Pro_Repeal_LockTime
        {
            get { return m_Pro_Repeal_LockTime; }
            set { m_Pro_Repeal_LockTime = value; OnPropertyChanged("Pro_Repeal_LockTime"); }
        }

        private string m_Pro_Repeal_LockTimeRemain = string.Empty;
        public string Pro_Repeal_LockTimeRemain
        {
            get { return m_Pro_Repeal_LockTimeRemain; }
            set { m_Pro_Repeal_LockTimeRemain = value; OnPropertyChanged("Pro_Repeal_LockTimeRemain"); }
        }

        private string m_Pro_Repeal_LockTimeTips = string.Empty;
        public string Pro_Repeal_LockTimeTips
        {
            get { return m_Pro_Repeal_LockTimeTips; }
            set { m_Pro_Repeal_LockTimeTips = value; OnPropertyChanged("Pro_Repeal_LockTimeTips"); }
        }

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

        #endregion

        #region 账户

        private string m_Account_CardAcctNo = string.Empty;
        public string Account_CardAcctNo
        {
            get { return m_Account_CardAcctNo; }
            set { m_Account_CardAcctNo = value; OnPropertyChanged("Account_CardAcctNo"); }
        }

        private string m_Account_AcctNo = string.Empty;
        public string Account_AcctNo
        {
            get { return m_Account_AcctNo; }
            set { m_Account_AcctNo = value; OnPropertyChanged("Account_AcctNo"); }
        }

        private string m_Account_MarginAcctNum = string.Empty;
        public string Account_MarginAcctNum
        {
            get { return m_Account_MarginAcctNum; }
            set { m_Account_MarginAcctNum = value; OnPropertyChanged("Account_MarginAcctNum"); }
        }

        private string m_OpenDate = string.Empty;
        public string OpenDate
        {
            get { return m_OpenDate; }
            set { m_OpenDate = value; OnPropertyChanged("OpenDate"); }
        }

        private string m_Account_Balance = string.Empty;
        public string Account_Balance
        {
            get { return m_Account_Balance; }
            set { m_Account_Balance = value; OnPropertyChanged("Account_Balance"); }
        }

        private Visibility m_Account_BalanceVisibility = Visibility.Visible;
        /// <summary>
        /// 可用资金“查询”链接；显示链接时清空上次的余额
        /// </summary>
        public Visibility Account_BalanceVisibility
        {
            get { return m_Account_BalanceVisibility; }
            set
            {
                // Making the link visible first clears Account_Balance, whose notification fires
                // before this one. A previously queried balance is therefore never shown next to
                // the query link. Collapsed or Hidden keeps the stored balance.
                if (value == Visibility.Visible)
                {
                    Account_Balance = "";
                }
                m_Account_BalanceVisibility = value;
                OnPropertyChanged("Account_BalanceVisibility");
            }
        }

        /// <summary>
        /// 资金变动后通知账户页面重新查询余额
        /// </summary>
        public bool Account_BalanceChanged
        {
            // The getter always returns true and the setter discards its value. Any assignment,
            // true or false, raises the notification, which makes it a signal for the account page
            // to query the balance again.
            get { return true; }
            set { OnPropertyChanged("Account_BalanceChanged"); }
        }

        private string m_RMBAccount_GuaraBalanceForShow = string.Empty;
        public string RMBAccount_GuaraBalanceForShow
        {
            get { return m_RMBAccount_GuaraBalanceForShow; }
            set { m_RMBAccount_GuaraBalanceForShow = value; OnPropertyChanged("RMBAccount_GuaraBalanceForShow"); }
        }

        private Visibility m_RMBAccount_GuaraBalanceVisibility = Visibility.Visible;
        public Visibility RMBAccount_GuaraBalanceVisibility
        {
            get { return m_RMBAccount_GuaraBalanceVisibility; }
            set
            {
                // Same pattern as Account_BalanceVisibility: showing the query link blanks the RMB
                // guarantee balance shown.
                if (value == Visibility.Visible)
                {
                    RMBAccount_GuaraBalanceForShow = "";
                }
                m_RMBAccount_GuaraBalanceVisibility = value;
                OnPropertyChanged("RMBAccount_GuaraBalanceVisibility");
            }
        }

        private string m_USDAccount_GuaraBalanceForShow = string.Empty;
        public string USDAccount_GuaraBalanceForShow
        {
            get { return m_USDAccount_GuaraBalanceForShow; }
            set { m_USDAccount_GuaraBalanceForShow = value; OnPropertyChanged("USDAccount_GuaraBalanceForShow"); }
        }

        private Visibility m_USDAccount_GuaraBalanceVisibility = Visibility.Visible;
        public Visibility USDAccount_GuaraBalanceVisibility
        {
            get { return m_USDAccount_GuaraBalanceVisibility; }
            set
            {
                // Same pattern for the USD guarantee balance.
                if (value == Visibility.Visible)
                {
                    USDAccount_GuaraBalanceForShow = "";
                }
                m_USDAccount_GuaraBalanceVisibility = value;
                OnPropertyChanged("USDAccount_GuaraBalanceVisibility");
            }
        }

        private string m_Account_RMBproportion = string.Empty;
        public string Account_RMBproportion
        {
            get { return m_Account_RMBproportion; }
            set { m_Account_RMBproportion = value; OnPropertyChanged("Account_RMBproportion"); }
        }

        private string m_Account_USDproportion = string.Empty;
        public string Account_USDproportion
        {
            get { return m_Account_USDproportion; }
            set { m_Account_USDproportion = value; OnPropertyChanged("Account_USDproportion"); }
        }

        /// <summary>
        /// Items are positional and untyped. Readers must cast item 0 to the table, item 1 to the
        /// column headers and item 2 to the column indexes. Null until a position query result is
        /// assigned.
        /// </summary>
        private List<object> m_Account_Pro = null;
        /// <summary>
        /// 最近一次持仓查询结果：[DataTable, 列头, 列索引]
        /// </summary>
        public List<object> Account_Pro
        {
            get { return m_Account_Pro; }
            set { m_Account_Pro = value; OnPropertyChanged("Account_Pro"); }
        }

        private string m_Account_Pro_NoDataTips = string.Empty;
        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set { m_Account_Pro_NoDataTips = value; OnPropertyChanged("Account_Pro_NoDataTips"); }
        }

        private bool m_Account_Pro_IsPC = false;
        /// <summary>
        /// 从持仓平仓带入交易信息期间为true
        /// </summary>
        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }

        private string m_SearchAccountApplyLimitInfo = string.Empty;
        public string SearchAccountApplyLimitInfo
        {
            get { return m_SearchAccountApplyLimitInfo; }
            set { m_SearchAccountApplyLimitInfo = value; OnPropertyChanged("SearchAccountApplyLimitInfo"); }
        }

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

        #endregion

        #region 挂单查询

        private string m_ResPro_NoDataTips = string.Empty;
        public string ResPro_NoDataTips
        {
            get { return m_ResPro_NoDataTips; }
            set { m_ResPro_NoDataTips = value; OnPropertyChanged("ResPro_NoDataTips"); }
        }

        /// <summary>
        /// Collapsed by default, so the "more" link appears only after something sets it visible.
        /// </summary>
        private Visibility m_ResPro_MoreFlag = Visibility.Collapsed;
        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set { m_ResPro_MoreFlag = value; OnPropertyChanged("ResPro_MoreFlag"); }
        }

        private string m_ResPro_MorePage = string.Empty;
        /// <summary>
        /// “更多”对应的产品菜单
        /// </summary>
        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set { m_ResPro_MorePage = value; OnPropertyChanged("ResPro_MorePage"); }
        }

        #endregion
    }
}
