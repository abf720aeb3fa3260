/*
 * Drives the real-gold trading screen: quotes, order entry, order cancellation, holdings, balances
 * and the password-protected confirmation dialogs. The constructor calls InitRealGoldInfo, which
 * fills the shared RealGoldValues fields from the server. Unless a browser page must be shown
 * instead, it then loads quotes, which a timer keeps refreshing, and picks the starting trade
 * product. Placing an order and cancelling one both take two server calls. Trade or ResPro_Repeal
 * sends the first and opens a modal CTSEjectWindow with a confirm view. The confirm-OK command
 * reads the ActiveX password and code controls, and TradeResult or RepealResult sends the second
 * call and swaps the window content to a result view. m_RandomId, the static RealGoldValues and
 * GlobalValues tie these calls together, and DisposeViewModel stops the quote timer, unsubscribes
 * quotes and clears the shared product list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using MessageBox = CustomerTradingSystem.Common.Views.Views.CTSMessageBox;
using MessageBoxResult = CustomerTradingSystem.Common.Views.Views.CTSMessageBoxResult;
using CustomerTradingSystem.RealGold.Models;
using System.Text.RegularExpressions;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.RealGold.ViewModels.ViewModels
{
    /// <summary>
    /// 实物贵金属
    /// </summary>
    public class RealGoldViewModel : ViewModelBase
    {
        #region 成员

        /// <summary>
        /// Created by InitQuoteTimer only when the first quote load returned rows. Its Elapsed
        /// handler calls GetQuoteData on a timer thread. StopQuoteTimer and DisposeViewModel stop
        /// it.
        /// </summary>
        private System.Timers.Timer m_QuoteTimer;
        #endregion
        #region 检查用户是否同意协议判断用户

        /// <summary>
        /// Set to true when InitRealGoldInfo receives TradeFlag "2", which means the server wants a
        /// web page shown instead of the trading screen. OpenBrowseUrl then holds that page's
        /// ActionPage value. While it is true, the constructor skips quote and trade-data loading.
        /// </summary>
        public bool IsShowBrowser = false;
        public string OpenBrowseUrl;


        #endregion
        
        #region 检查用户是否同意协议判断用户
        /// <summary>
        /// Mirrors the result of InitRealGoldInfo. It is also true in the browser case, so callers
        /// must check IsShowBrowser as well.
        /// </summary>
        public bool IsInitSuccess = false;
        #endregion

        #region 成员

        /// <summary>
        /// Each RelayCommand field below is created lazily on the first read of its public ICommand
        /// property, and the same instance is returned afterwards.
        /// </summary>
        private RelayCommand m_TradeMaxAmtCommand;
        
        private RelayCommand m_TradeCommand;

        private RelayCommand m_TradeMaxAmtTextCommand;

        /// <summary>
        /// Both services are looked up in ModuleManager.ModuleDic in the constructor. This one
        /// builds the confirm and result views that go into the eject windows.
        /// m_TransShellModuleService opens menu pages in the shell.
        /// </summary>
        private IModuleService m_RealGoldModuleService;
        private IModuleService m_TransShellModuleService;
        #endregion


        #region 交易
        /// <summary>
        /// Holds the order dialog opened by Trade. A new window replaces it on each successful
        /// first-step request, and TradeResult swaps its content from the confirm view to the
        /// result view.
        /// </summary>
        private CTSEjectWindow m_TradeWindow = null;
        private RelayCommand m_TradeConfirm_OKCommand;
        private RelayCommand m_TradeConfirm_CancelCommand;
        private RelayCommand m_TradeResult_DoneCommand;

        #endregion

        #region 撤销委托
        /// <summary>
        /// Holds the cancellation dialog opened by ResPro_Repeal. RepealResult and the repeal
        /// commands reuse it in the same way m_TradeWindow is reused.
        /// </summary>
        private CTSEjectWindow m_RepealWindow = null;
        /// <summary>
        /// Stored by ResPro_Repeal so that RepealResult, run later from the dialog's OK command,
        /// sends the same commission number in the second request.
        /// </summary>
        private string m_Repeal_CommissionNum;
        private RelayCommand m_RepealConfirm_OKCommand;
        private RelayCommand m_RepealConfirm_CancelCommand;
        private RelayCommand m_RepealResult_DoneCommand;
        #endregion

        #region 当前成交查询
        private RelayCommand m_ResPro_MoreCommand;
        #endregion

        #region 简洁模式
        /// <summary>
        /// Read by isTradeInputAllEmpty to choose which inputs count as entered. PicInputField is
        /// treated as non-empty input whenever it holds any item, and ClearTradeInput empties it.
        /// </summary>
        public bool isSmallWindowMode = false;
        public List<string> PicInputField = new List<string>();
        #endregion

        #region 密码控件
        /// <summary>
        /// Filled by GetRandomId. CreateNewValidationCode uses it to fetch the code image, and
        /// TradeResult and RepealResult use it as the seed for the password controls and send it
        /// with the request. It must therefore be fetched before the image and before confirming.
        /// </summary>
        private string m_RandomId;
        /// <summary>
        /// Taken from the WindowsFormsHost children passed in the confirm command's parameter. They
        /// are set to null when no password check is required, which makes TradeResult and
        /// RepealResult send no password data.
        /// </summary>
        private AxAxInputControl ctrPWD;
        private AxAxInputControl ctrVCode;
        private WindowsFormsHost ctrPWDHost;
        private WindowsFormsHost ctrVCodeHost;
        private RelayCommand m_ChangeValidationCodeCommand;
        private RelayCommand m_RefreshValidationCodeCommand;
        /// <summary>
        /// Created once by InitRefreshValidateCodeTimer. CreateNewValidationCode calls Stop and
        /// Start on it without a null check, so InitRefreshValidateCodeTimer has to run before any
        /// code image is fetched.
        /// </summary>
        private System.Timers.Timer m_RefreshValidateCodeTimer;
        #endregion

        #region 当前产品
        private Products m_CurrentProduct;
        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set { m_CurrentProduct = value; OnPropertyChanged("CurrentProduct"); }
        }
        #endregion

        #region 价格展现方式 也就是展现方式为

        /// <summary>
        /// Defaults to "1". The constructor replaces it with the per-product value kept in
        /// GlobalValues.RunPriceMode when one exists.
        /// </summary>
        private string m_PriceMode = "1";
        private Visibility m_Account_BalanceShow;
        private Visibility m_Account_BalanceVisibility;
        private Visibility m_Account_GuaraBalanceVisibility;
        /// <summary>
        /// Each set also writes the value into GlobalValues.RunPriceMode under the REALGOLD key. A
        /// later instance of this view model reads it from there in its constructor, so the choice
        /// lasts for the rest of the run.
        /// </summary>
        public string PriceMode
        {
            get { return m_PriceMode; }
            set
            {
                if (GlobalValues.RunPriceMode.ContainsKey(Products.REALGOLD.ToString()))
                {
                    GlobalValues.RunPriceMode[Products.REALGOLD.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Products.REALGOLD.ToString(), value);
                }
                m_PriceMode = value;
                OnPropertyChanged("PriceMode");
            }
        }

        /// <summary>
        /// A list of entries separated by "###". Each entry is a prodcode, or a prodcode followed
        /// by '|' and a flag. GetQuoteData uses it on the first load to order QuotesForPic and to
        /// set IsLock. Each set is mirrored into GlobalValues.RunPicPricePosition.
        /// </summary>
        private string m_PicPricePosition = string.Empty;
        public string PicPricePosition
        {
            get { return m_PicPricePosition; }
            set
            {
                if (GlobalValues.RunPicPricePosition.ContainsKey(Products.REALGOLD.ToString()))
                {
                    GlobalValues.RunPicPricePosition[Products.REALGOLD.ToString()] = value;
                }
                else
                {
                    GlobalValues.RunPicPricePosition.Add(Products.REALGOLD.ToString(), value);
                }
                m_PicPricePosition = value;
                OnPropertyChanged("PicPricePosition");
            }
        }
        #endregion

        #region 展现区域大小
        private string m_QuotaZoneHeight = "";
        /// <summary>
        /// Each set also saves the value to the user data config under REALGOLDQuotaZoneHeightKey,
        /// so the value is stored again every time it changes.
        /// </summary>
        public string QuotaZoneHeight
        {
            get { return m_QuotaZoneHeight; }
            set { m_QuotaZoneHeight = value; UserDataUtility.SaveUserDataConfig(UserDataUtility.REALGOLDQuotaZoneHeightKey, value); OnPropertyChanged("QuotaZoneHeight"); }
        }
        #endregion

        #region 改变二级查询页面标识
        /// <summary>
        /// Set to 3 after a successful order or cancellation when the server flag MyResProActive or
        /// MyRepealActive is "1"; bound views react to the change.
        /// </summary>
        private int m_Search_ChangeItem = 1;
        public int Search_ChangeItem
        {
            get { return m_Search_ChangeItem; }
            set { m_Search_ChangeItem = value; OnPropertyChanged("Search_ChangeItem"); }
        }
        #endregion

        #region 账户查询使用的账户信息
        /// <summary>
        /// These four account fields are copied from RealGoldValues by GetAccountData for display.
        /// </summary>
        private string m_cardNum = string.Empty;
        private string m_goldNum = string.Empty;
        private string m_goldACC = string.Empty;
        private string m_acctNum = string.Empty;
        private string m_Account_Balance = string.Empty;
        private string m_Account_GuaraBalance = string.Empty;
        public string cardNum
        {
            get { return m_cardNum; }
            set { m_cardNum = value; OnPropertyChanged("cardNum"); }
        }
        public string goldNum
        {
            get { return m_goldNum; }
            set { m_goldNum = value; OnPropertyChanged("goldNum"); }
        }
        public string goldACC
        {
            get { return m_goldACC; }
            set { m_goldACC = value; OnPropertyChanged("goldACC"); }
        }
        public string acctNum
        {
            get { return m_acctNum; }
            set { m_acctNum = value; OnPropertyChanged("acctNum"); }
        }
        #endregion
        
        #region 账户余额是否显示
        public Visibility Account_BalanceShow
        {
            get { return m_Account_BalanceShow; }
            set { m_Account_BalanceShow = value; OnPropertyChanged("Account_BalanceShow"); }
        }

        /// <summary>
        /// Setting Visible also clears Account_Balance. GetAccount_Balance_Handle sets it to
        /// Collapsed when it is asked to show a result.
        /// </summary>
        public Visibility Account_BalanceVisibility
        {
            get { return m_Account_BalanceVisibility; }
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
            set { m_Account_Balance = value; OnPropertyChanged("Account_Balance"); }
        }

        public string Account_GuaraBalance
        {
            get { return m_Account_GuaraBalance; }
            set { m_Account_GuaraBalance = value; OnPropertyChanged("Account_GuaraBalance"); }
        }

        /// <summary>
        /// Behaves like Account_BalanceVisibility, but for the balance filled by
        /// GetAccount_GuaraBalance_Handle.
        /// </summary>
        public Visibility Account_GuaraBalanceVisibility
        {
            get { return m_Account_GuaraBalanceVisibility; }
            set
            {
                if (value == Visibility.Visible)
                {
                    Account_GuaraBalance = "";
                }
                m_Account_GuaraBalanceVisibility = value;
                OnPropertyChanged("Account_GuaraBalanceVisibility");
            }
        }
        #endregion

        #region 验证码是否显示
        private Stream m_ValidationCodeImageStream = null;

        /// <summary>
        /// Holds the image stream returned by CommonRequest for the current m_RandomId.
        /// CreateNewValidationCode replaces it with each successful fetch.
        /// </summary>
        public Stream ValidationCodeImage
        {
            get { return m_ValidationCodeImageStream; }
            set { m_ValidationCodeImageStream = value; OnPropertyChanged("ValidationCodeImage"); }
        }

        /// <summary>
        /// Collapsed on the UI thread by the validation-code timer once
        /// DefaultValues.ValidationCodeOverTime seconds pass without a new image.
        /// OnRefreshValidationCode makes it visible again.
        /// </summary>
        private Visibility m_ValidationCodeImageVisiblity = Visibility.Visible;

        public Visibility ValidationCodeImageVisiblity
        {
            get { return m_ValidationCodeImageVisiblity; }
            set { m_ValidationCodeImageVisiblity = value; OnPropertyChanged("ValidationCodeImageVisiblity"); }
        }
        #endregion

        #region 密码控件是否显示
        /// <summary>
        /// Set from the server's PassFlag ("1" means Visible) in Trade and ResPro_Repeal. The
        /// confirm-OK handlers read the password controls only while it is Visible.
        /// </summary>
        private Visibility m_PassVerifyVisiblity = Visibility.Collapsed;

        public Visibility PassVerifyVisiblity
        {
            get { return m_PassVerifyVisiblity; }
            set { m_PassVerifyVisiblity = value; OnPropertyChanged("PassVerifyVisiblity"); }
        }
        #endregion

        #region 行情
        /// <summary>
        /// Quotes and QuotesForPic hold the same Quote objects, but QuotesForPic is in the order
        /// given by PicPricePosition. Because later refreshes update those objects in place, both
        /// views see the new prices.
        /// </summary>
        private ObservableCollection<Quote> m_Quotes = new ObservableCollection<Quote>();
        private ObservableCollection<Quote> m_QuotesForPic = new ObservableCollection<Quote>();
        private Visibility m_IsShowQuote = Visibility.Collapsed;

        /// <summary>
        /// The prodcodes of all trade products joined with '|' (for example "A|B"). It is used both
        /// to subscribe quotes and to request quotes from the quote source.
        /// </summary>
        private string m_RegProductList = string.Empty;
        public ObservableCollection<Quote> Quotes
        {
            get { return m_Quotes; }
            set { m_Quotes = value; OnPropertyChanged("Quotes"); }
        }

        public ObservableCollection<Quote> QuotesForPic
        {
            get { return m_QuotesForPic; }
            set { m_QuotesForPic = value; OnPropertyChanged("QuotesForPic"); }
        }

        public Visibility IsShowQuote
        {
            get { return m_IsShowQuote; }
            set { m_IsShowQuote = value; OnPropertyChanged("IsShowQuote"); }
        }
        #endregion

        #region 适合选择的行情数据

        private Quote m_Quote_SelectedProduct;

        public Quote Quote_SelectedProduct
        {
            get { return m_Quote_SelectedProduct; }
            // Selecting a quote also asks the view to focus the amount input.
            set { Trade_TransAmtFocus = true;   m_Quote_SelectedProduct = value; OnPropertyChanged("Quote_SelectedProduct"); }
        }

        #endregion

        #region 委托
        
        #region 在交易中的合约数据

        /// <summary>
        /// A fixed multiplier of 1000 used in OnTradeMaxAmt, GetProAmt and Pro_SetTradeInfo to
        /// convert between holdings or balances and lots.
        /// </summary>
        private string m_RealGoldUnit = "1000";

        /// <summary>
        /// True only when Quote_Register returned 0 in InitQuoteData. DisposeViewModel unsubscribes
        /// only in that case.
        /// </summary>
        private bool m_IsRegQuote = false;

        public string RealGoldUnit
        {
            get { return m_RealGoldUnit; }
            set { m_RealGoldUnit = value; OnPropertyChanged("RealGoldUnit"); }
        }

        private string m_Trade_SingleNum = string.Empty;
        /// <summary>
        /// Copied from the selected product's singleNum. GetQuoteData shows the same value as the
        /// per-lot gram figure in InputAmtTipMsg, and the max-amount and holdings conversions
        /// divide by it.
        /// </summary>
        public string Trade_SingleNum
        {
            get { return m_Trade_SingleNum; }
            set { m_Trade_SingleNum = value; OnPropertyChanged("Trade_SingleNum"); }
        }


        private string m_Trade_PriceName = "";
        public string Trade_PriceName
        {
            get { return m_Trade_PriceName; }
            set { m_Trade_PriceName = value; OnPropertyChanged("Trade_PriceName"); }
        }


        private string m_Trade_AmtName = "手";
        public string Trade_AmtName
        {
            get { return m_Trade_AmtName; }
            set { m_Trade_AmtName = value; OnPropertyChanged("Trade_AmtName"); }
        }


        private string m_Trade_SutName = "";
        public string Trade_SutName
        {
            get { return m_Trade_SutName; }
            set { m_Trade_SutName = value; OnPropertyChanged("Trade_SutName"); }
        }



        private string m_Trade_MinAmt = string.Empty;
        public string Trade_MinAmt
        {
            get { return m_Trade_MinAmt; }
            set { m_Trade_MinAmt = value; OnPropertyChanged("Trade_MinAmt"); }
        }


        private string m_Trade_MaxAmt = string.Empty;
        public string Trade_MaxAmt
        {
            get { return m_Trade_MaxAmt; }
            set { m_Trade_MaxAmt = value; OnPropertyChanged("Trade_MaxAmt"); }
        }


        #region 价格精度
        private int m_Trade_CurrPre = 0;
        /// <summary>
        /// Parsed from the product's sswr. QuickTradeInfo uses it as the number of decimal places
        /// when formatting a price. If sswr is not an integer, the previous product's value is
        /// kept.
        /// </summary>
        public int Trade_CurrPre
        {
            get { return m_Trade_CurrPre; }
            set { m_Trade_CurrPre = value; OnPropertyChanged("Trade_CurrPre"); }
        }


        private int m_Trade_ProPre = 0;
        public int Trade_ProPre
        {
            get { return m_Trade_ProPre; }
            set { m_Trade_ProPre = value; OnPropertyChanged("Trade_ProPre"); }
        }
        #endregion
        
        
        private List<RealGoldTradeProduct> m_TradeProducts;
        public List<RealGoldTradeProduct> TradeProducts
        {
            get { return m_TradeProducts; }
            set { m_TradeProducts = value; OnPropertyChanged("TradeProducts"); }
        }

        private RealGoldTradeProduct m_Trade_SelectedProduct;
        /// <summary>
        /// The setter reads value's members before storing it, so assigning null throws a
        /// NullReferenceException. It copies the unit name, lot limits and single number into the
        /// bound properties, and it sets IsDefaultProduct by comparing the product's prodcode with
        /// DefaultProductProdcode.
        /// </summary>
        public RealGoldTradeProduct Trade_SelectedProduct
        {
            get { return m_Trade_SelectedProduct; }
            set 
            {
                Trade_PriceName = value.PRICUNITCN;
                Trade_SutName = "克";
                Trade_MinAmt = value.singleLow;
                Trade_SingleNum = value.singleNum;
                Trade_MaxAmt = value.singleHigh;

                // Trade_ProPre is reset to 0 on every selection; only Trade_CurrPre follows the
                // product.
                Trade_ProPre = 0;
                int pro;
                if (int.TryParse(value.sswr, out pro))
                {
                    Trade_CurrPre = pro;
                }
                
                m_Trade_SelectedProduct = value;

                if (value.prodcode == DefaultProductProdcode)
                {
                    IsDefaultProduct = true;
                }
                else
                {
                    IsDefaultProduct = false;
                }
                OnPropertyChanged("Trade_SelectedProduct"); 
            }
        }

        /// <summary>
        /// True sends direction "1", logged as buy. False sends "2", logged as sell.
        /// Pro_SetTradeInfo sets it to false when a holding is loaded for sale.
        /// </summary>
        private bool m_Trade_Orientation = true;
        public bool Trade_Orientation
        {
            get { return m_Trade_Orientation; }
            set { m_Trade_Orientation = value; OnPropertyChanged("Trade_Orientation"); }
        }


        #region 交易输入
        private string m_Trade_TransAmt = string.Empty;

        /// <summary>
        /// The focus flags are set to true to ask the bound view to move focus to the matching
        /// input after a validation error or a selection.
        /// </summary>
        private bool m_Trade_TransAmtFocus = true;
        public string Trade_TransAmt
        {
            get { return m_Trade_TransAmt; }
            set { m_Trade_TransAmt = value; OnPropertyChanged("Trade_TransAmt"); }
        }

        public bool Trade_TransAmtFocus
        {
            get { return m_Trade_TransAmtFocus; }
            set { m_Trade_TransAmtFocus = value; OnPropertyChanged("Trade_TransAmtFocus"); }
        }

        private bool m_StayTrade_StayTransPriceHLFocus = true;

        public bool StayTrade_StayTransPriceHLFocus
        {
            get { return m_StayTrade_StayTransPriceHLFocus; }
            set { m_StayTrade_StayTransPriceHLFocus = value; OnPropertyChanged("StayTrade_StayTransPriceHLFocus"); }
        }


        private bool m_StayTrade_MobileNoFocus = true;

        public bool StayTrade_MobileNoFocus
        {
            get { return m_StayTrade_MobileNoFocus; }
            set { m_StayTrade_MobileNoFocus = value; OnPropertyChanged("StayTrade_MobileNoFocus"); }
        }

        #endregion

        private bool m_Trade_Reset = false;
        public bool Trade_Reset
        {
            get { return m_Trade_Reset; }
            set { m_Trade_Reset = value; OnPropertyChanged("Trade_Reset"); }
        }


        private Visibility m_Trade_IsTradeShow;
        public Visibility Trade_IsTradeShow
        {
            get
            {
                return m_Trade_IsTradeShow;
            }

            set
            {
                m_Trade_IsTradeShow = value;
                OnPropertyChanged("Trade_IsTradeShow");
            }
        }


        #region 设置默认产品
        /// <summary>
        /// Tells the view whether the selected product is the account's default. It is recalculated
        /// whenever Trade_SelectedProduct changes, set by InitTradeData, and set to true after
        /// SetDefaultProduct succeeds.
        /// </summary>
        private bool m_IsDefaultProduct = true;
        public bool IsDefaultProduct
        {
            get { return m_IsDefaultProduct; }
            set { m_IsDefaultProduct = value; OnPropertyChanged("IsDefaultProduct"); }
        }

        /// <summary>
        /// Index in TradeProducts of the default product. It is 0 when none matches.
        /// </summary>
        private int m_DefaultProductPosition = 0;
        public int DefaultProductPosition
        {
            get { return m_DefaultProductPosition; }
            set { m_DefaultProductPosition = value; OnPropertyChanged("DefaultProductPosition"); }
        }

        private string m_DefaultProductProdcode = string.Empty;
        public string DefaultProductProdcode
        {
            get { return m_DefaultProductProdcode; }
            set { m_DefaultProductProdcode = value; OnPropertyChanged("DefaultProductProdcode"); }
        }

        #endregion

        #region 最大可交易量
        /// <summary>
        /// Either a computed whole number of lots or the text "未输入委托价格". Trade checks the entered
        /// amount against it only when Trade_MaxTradeAmtVisibility is Collapsed and the text parses
        /// as a number.
        /// </summary>
        private string m_Trade_MaxTradeAmt = string.Empty;

        public string Trade_MaxTradeAmt
        {
            get { return m_Trade_MaxTradeAmt; }
            set
            {
                m_Trade_MaxTradeAmt = value; OnPropertyChanged("Trade_MaxTradeAmt");
            }
        }

        /// <summary>
        /// Collapsed means a max amount has been computed and shown. Visible means that no computed
        /// value is current, so Trade skips the max check.
        /// </summary>
        private Visibility m_Trade_MaxTradeAmtVisibility = Visibility.Visible;
        public Visibility Trade_MaxTradeAmtVisibility
        {
            get { return m_Trade_MaxTradeAmtVisibility; }
            set { m_Trade_MaxTradeAmtVisibility = value; OnPropertyChanged("Trade_MaxTradeAmtVisibility"); }
        }

        #endregion

        #region 委托价
        private string m_Trade_StayTransPrice = string.Empty;
        /// <summary>
        /// A computed max amount depends on the price, so any real change to the price sets
        /// Trade_MaxTradeAmtVisibility back to Visible. A value that parses to the same number
        /// keeps the computed max. For example, "350.5" replacing "350.50" changes nothing, while
        /// "351" drops it.
        /// </summary>
        public string Trade_StayTransPrice
        {
            get { return m_Trade_StayTransPrice; }
            set
            {
                bool isStayTransPriceChanged = true;
                if (Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
                {
                    double value1, value2;
                    if (double.TryParse(value, out value1) && double.TryParse(m_Trade_StayTransPrice, out value2))
                    {
                        if (value2 == value1)
                        {
                            isStayTransPriceChanged = false;
                        }
                    }
                }

                if (isStayTransPriceChanged)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Visible;
                }
                // The quote views may pass "--" when no price is available, and it is stored as an
                // empty price.
                if (value == "--")
                {

                    m_Trade_StayTransPrice = "";
                }
                else
                {
                    m_Trade_StayTransPrice = value;
                }
                OnPropertyChanged("Trade_StayTransPrice");
            }
        }
        #endregion


        #region 交易产品为空时

        private Visibility m_Trade_IsEmptyProductShow = Visibility.Collapsed;
        public Visibility Trade_IsEmptyProductShow
        {
            get
            {
                return m_Trade_IsEmptyProductShow;
            }

            set
            {
                m_Trade_IsEmptyProductShow = value;
                OnPropertyChanged("Trade_IsEmptyProductShow");
            }
        }
        #endregion


        #region 计转指
        #region 短信通知
        /// <summary>
        /// When true, the order asks the server to send an SMS to StayTrade_MobileNo. Trade then
        /// requires a mobile number.
        /// </summary>
        private bool m_StayTrade_SMSConfirm = false;
        public bool StayTrade_SMSConfirm
        {
            get { return m_StayTrade_SMSConfirm; }
            set { m_StayTrade_SMSConfirm = value; OnPropertyChanged("StayTrade_SMSConfirm"); }
        }

        private string m_StayTrade_MobileNo = string.Empty;
        /// <summary>
        /// Starts as the server's mobilenum. After a successful order, OnTradeResult_Done replaces
        /// RealGoldValues.mobilenum with a masked form. Trade accepts the field unchanged if it
        /// equals that stored value, even though a masked value is not 11 digits.
        /// </summary>
        public string StayTrade_MobileNo
        {
            get { return m_StayTrade_MobileNo; }
            set { m_StayTrade_MobileNo = value; OnPropertyChanged("StayTrade_MobileNo"); }
        }

        private string m_RealStayTrade_MobileNo = string.Empty;

        /// <summary>
        /// Keeps the full 11-digit number the user typed. The masked value shown afterwards cannot
        /// be sent, so Trade sends this value instead of StayTrade_MobileNo whenever it is not
        /// empty. It raises no change notification because nothing binds to it.
        /// </summary>
        public string RealStayTrade_MobileNo
        {
            get { return m_RealStayTrade_MobileNo; }
            set { m_RealStayTrade_MobileNo = value; }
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
        #endregion


        #region 交易确认
        /// <summary>
        /// Set to true just before the order confirm dialog is shown.
        /// </summary>
        private bool m_StayTrade_IsConfirmClick = false;
        public bool StayTrade_IsConfirmClick
        {
            get { return m_StayTrade_IsConfirmClick; }
            set { m_StayTrade_IsConfirmClick = value; OnPropertyChanged("StayTrade_IsConfirmClick"); }
        }

        private string m_Trade_Confirm = string.Empty;
        public string Trade_Confirm
        {
            get { return m_Trade_Confirm; }
            set { m_Trade_Confirm = value; OnPropertyChanged("Trade_Confirm"); }
        }

        private string m_Trade_ConfirmTest = string.Empty;
        public string Trade_ConfirmTest
        {
            get { return m_Trade_ConfirmTest; }
            set { m_Trade_ConfirmTest = value; OnPropertyChanged("Trade_ConfirmTest"); }
        }
        #endregion;

        #region 交易返回结果
        private bool m_Trade_IsSuccess = false;
        public bool Trade_IsSuccess
        {
            get { return m_Trade_IsSuccess; }
            set { m_Trade_IsSuccess = value; OnPropertyChanged("Trade_IsSuccess"); }
        }

        private string m_Trade_ResultTipMsg = string.Empty;
        /// <summary>
        /// Failure messages are built with "&lt;br&gt;" between the code and the text, and the
        /// server's tips may contain it too. Each "&lt;br&gt;" is turned into a line break for
        /// display, and null is stored as is.
        /// </summary>
        public string Trade_ResultTipMsg
        {
            get { return m_Trade_ResultTipMsg; }
            set {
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
        #endregion

        #endregion

        #endregion

        #region 账户信息

        #region 账户持仓，用于交易系统中选择持仓

        /// <summary>
        /// A copy of the last GetProData result: a DataTable, the column headers and the
        /// ProductIcollEx. It is an empty list when that fetch failed, and GetProAmt(false) then
        /// returns -1. It raises no change notification.
        /// </summary>
        private List<object> m_Account_Pro = null;
        public List<object> Account_Pro
        {
            get { return m_Account_Pro; }
            set { m_Account_Pro = value; }
        }
        #endregion

        #region 账户持仓
        #region 账户持仓数据

        private string m_Account_Pro_AllMoney = string.Empty;
        public string Account_Pro_AllMoney
        {
            get { return m_Account_Pro_AllMoney; }
            set { m_Account_Pro_AllMoney = value; OnPropertyChanged("Account_Pro_AllMoney"); }
        }

        private string m_Account_Pro_NoDataTips = string.Empty;
        public string Account_Pro_NoDataTips
        {
            get { return m_Account_Pro_NoDataTips; }
            set { m_Account_Pro_NoDataTips = value; OnPropertyChanged("Account_Pro_NoDataTips"); }
        }
        #endregion

        private bool m_Account_Pro_IsPC = false;
        /// <summary>
        /// True only while Pro_SetTradeInfo is switching the trade form to a holding, so bound
        /// views can tell that change apart from a user edit.
        /// </summary>
        public bool Account_Pro_IsPC
        {
            get { return m_Account_Pro_IsPC; }
            set { m_Account_Pro_IsPC = value; OnPropertyChanged("Account_Pro_IsPC"); }
        }
        #endregion

        #region 持仓转入交易系统
        private bool m_IsQuickTrade = false;
        /// <summary>
        /// True only while QuickTradeInfo is filling the form from a quote click.
        /// </summary>
        public bool IsQuickTrade
        {
            get { return m_IsQuickTrade; }
            set { m_IsQuickTrade = value; OnPropertyChanged("IsQuickTrade"); }
        }
        #endregion
        #region 撤销委托
        #region 确认数据
        private string m_Pro_Repeal_Confirm = string.Empty;
        public string Pro_Repeal_Confirm
        {
            get { return m_Pro_Repeal_Confirm; }
            set { m_Pro_Repeal_Confirm = value; OnPropertyChanged("Pro_Repeal_Confirm"); }
        }
        #endregion

        #region 交易返回结果
        private bool m_Pro_Repeal_IsSuccess = false;
        public bool Pro_Repeal_IsSuccess
        {
            get { return m_Pro_Repeal_IsSuccess; }
            set { m_Pro_Repeal_IsSuccess = value; OnPropertyChanged("Pro_Repeal_IsSuccess"); }
        }

        private string m_Pro_Repeal_ResultTipMsg = string.Empty;
        /// <summary>
        /// Converts "&lt;br&gt;" to line breaks in the same way as Trade_ResultTipMsg.
        /// </summary>
        public string Pro_Repeal_ResultTipMsg
        {
            get { return m_Pro_Repeal_ResultTipMsg; }
            set
            {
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
        #endregion
        #endregion

        #region 当前成交查询
        #region 当前成交数据
        private string m_ResPro_NoDataTips = string.Empty;
        public string ResPro_NoDataTips
        {
            get { return m_ResPro_NoDataTips; }
            set { m_ResPro_NoDataTips = value; OnPropertyChanged("ResPro_NoDataTips"); }
        }

        private Visibility m_ResPro_MoreFlag = Visibility.Visible;
        /// <summary>
        /// Collapsed at the start of each GetResProData call. It is made Visible only when the
        /// response's MoreFlag is "1", and the MoreCommand then opens ResPro_MorePage.
        /// </summary>
        public Visibility ResPro_MoreFlag
        {
            get { return m_ResPro_MoreFlag; }
            set { m_ResPro_MoreFlag = value; OnPropertyChanged("ResPro_MoreFlag"); }
        }

        private string m_ResPro_MorePage = string.Empty;
        public string ResPro_MorePage
        {
            get { return m_ResPro_MorePage; }
            set { m_ResPro_MorePage = value; OnPropertyChanged("ResPro_MorePage"); }
        }
        #endregion
        #endregion
        #endregion

        #region 目的

        /// <summary>
        /// Filled by InitRealGoldInfo with six order-type labels in a fixed order.
        /// </summary>
        private List<string> m_orderType = null;

        public List<string> OrderType
        {
            get { return m_orderType; }
            set { m_orderType = value; OnPropertyChanged("OrderType"); }
        }

       

        #endregion
        private int m_orderNum = 0;
        /// <summary>
        /// Sent as the order-type argument of the order request. The values 3, 4 and 5 skip the
        /// entered-price checks in Trade and OnTradeMaxAmt, and in OnTradeMaxAmt the quote's
        /// highprice is used instead.
        /// </summary>
        public int OrderNum
        {
            get { return m_orderNum; }
            set { m_orderNum = value; OnPropertyChanged("OrderNum"); }
        }

        private string m_orderTips = string.Empty;

        public string OrderTips
        {
            get { return m_orderTips; }
            set { m_orderTips = value; OnPropertyChanged("OrderTips"); }
        }


        #endregion

        #region 构造
        /// <summary>
        /// The order matters here: price settings first, then module services, then the server's
        /// setup data. Quote and trade data are loaded only when that setup succeeded and no
        /// browser page is required. All of these calls are synchronous network requests made on
        /// the constructing thread.
        /// </summary>
        public RealGoldViewModel()
        {
            CurrentProduct = Products.REALGOLD;
            // On first use in a run, the default PriceMode is saved to the user config and seeded
            // into both GlobalValues.RunPriceMode and GlobalValues.SavedPriceMode. Later instances
            // take the branch above.
            if (GlobalValues.RunPriceMode.ContainsKey(Products.REALGOLD.ToString()))
            {
                PriceMode = GlobalValues.RunPriceMode[Products.REALGOLD.ToString()];
            }
            else
            {
                UserDataUtility.SaveUserDataConfig(UserDataUtility.REALGOLDPriceModeKey, PriceMode);
                if (GlobalValues.RunPriceMode.ContainsKey(Products.REALGOLD.ToString()))
                {
                    GlobalValues.RunPriceMode[Products.REALGOLD.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.RunPriceMode.Add(Products.REALGOLD.ToString(), PriceMode);
                }
                if (GlobalValues.SavedPriceMode.ContainsKey(Products.REALGOLD.ToString()))
                {
                    GlobalValues.SavedPriceMode[Products.REALGOLD.ToString()] = PriceMode;
                }
                else
                {
                    GlobalValues.SavedPriceMode.Add(Products.REALGOLD.ToString(), PriceMode);
                }
            }
            if (GlobalValues.RunPicPricePosition.ContainsKey(Products.REALGOLD.ToString()))
            {
                PicPricePosition = GlobalValues.RunPicPricePosition[Products.REALGOLD.ToString()];
            }
            // Both modules must already be registered in ModuleManager.ModuleDic before this view
            // model is constructed.
            m_RealGoldModuleService = ModuleManager.ModuleDic[ModuleName.REALGOLD.ToString()];
            m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            IsShowBrowser = false;
            if (InitRealGoldInfo())
            {
                IsInitSuccess = true;
                if (!IsShowBrowser)
                {
                    InitQuoteData();
                    InitTradeData();
                    try
                    {
                        // The thread only queues work back onto the UI dispatcher with
                        // BeginInvoke, so the expiry tips appear after the constructor has
                        // returned rather than during it. Each tip is shown only when its flag
                        // equals "1" and its text is not empty.
                        Thread expiredTipsThread = new Thread(new ThreadStart(delegate
                        {
                            Application.Current.Dispatcher.BeginInvoke((Action)delegate
                            {
                                if (!string.IsNullOrEmpty(RealGoldValues.isShowProtocolExpiredTips) && !string.IsNullOrEmpty(RealGoldValues.ProtocolExpiredTips) && RealGoldValues.isShowProtocolExpiredTips.Equals("1"))
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(RealGoldValues.ProtocolExpiredTips);
                                }
                                if (!string.IsNullOrEmpty(RealGoldValues.isShowRiskExpiredTips) && !string.IsNullOrEmpty(RealGoldValues.RiskExpiredTips) && RealGoldValues.isShowRiskExpiredTips.Equals("1"))
                                {
                                    CommonViewModel.CTSMessageBoxShowBroadcast(RealGoldValues.RiskExpiredTips);
                                }
                            });
                        }));
                        expiredTipsThread.Start();
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // Set when InitRealGoldInfo failed because of a null response, a missing required
                // field, no products, or an unexpected TradeFlag.
                IsInitSuccess = false;
            }
        }
        #endregion

        #region 命令
        #region 买入界面
        public ICommand TradeMaxAmtCommand
        {
            get
            {
                if (m_TradeMaxAmtCommand == null)
                {
                    m_TradeMaxAmtCommand = new RelayCommand((param) => this.OnTradeMaxAmt());
                }
                return m_TradeMaxAmtCommand;
            }
        }


        public ICommand TradeCommand
        {
            get
            {
                if (m_TradeCommand == null)
                {
                    m_TradeCommand = new RelayCommand((param) => this.OnTrade());
                }
                return m_TradeCommand;
            }
        }

        public ICommand TradeMaxAmtTextCommand
        {
            get
            {
                if (m_TradeMaxAmtTextCommand == null)
                {
                    m_TradeMaxAmtTextCommand = new RelayCommand((param) => this.OnTradeMaxAmtText());
                }
                return m_TradeMaxAmtTextCommand;
            }
        }

        #endregion

        #region 交易
        public ICommand TradeConfirm_OKCommand
        {
            get
            {
                if (m_TradeConfirm_OKCommand == null)
                {
                    m_TradeConfirm_OKCommand = new RelayCommand((param) => this.OnTradeConfirm_OK(param));
                }
                return m_TradeConfirm_OKCommand;
            }
        }

        public ICommand TradeConfirm_CancelCommand
        {
            get
            {
                if (m_TradeConfirm_CancelCommand == null)
                {
                    m_TradeConfirm_CancelCommand = new RelayCommand((param) => this.OnTradeConfirm_Cancel());
                }
                return m_TradeConfirm_CancelCommand;
            }
        }

        public ICommand TradeResult_DoneCommand
        {
            get
            {
                if (m_TradeResult_DoneCommand == null)
                {
                    m_TradeResult_DoneCommand = new RelayCommand((param) => this.OnTradeResult_Done());
                }
                return m_TradeResult_DoneCommand;
            }
        }

        #endregion

        #region 撤销委托
        public ICommand RepealConfirm_OKCommand
        {
            get
            {
                if (m_RepealConfirm_OKCommand == null)
                {
                    m_RepealConfirm_OKCommand = new RelayCommand((param) => this.OnRepealConfirm_OK(param));
                }
                return m_RepealConfirm_OKCommand;
            }
        }

        public ICommand RepealConfirm_CancelCommand
        {
            get
            {
                if (m_RepealConfirm_CancelCommand == null)
                {
                    m_RepealConfirm_CancelCommand = new RelayCommand((param) => this.OnRepealConfirm_Cancel());
                }
                return m_RepealConfirm_CancelCommand;
            }
        }

        public ICommand RepealResult_DoneCommand
        {
            get
            {
                if (m_RepealResult_DoneCommand == null)
                {
                    m_RepealResult_DoneCommand = new RelayCommand((param) => this.OnRepealResult_Done());
                }
                return m_RepealResult_DoneCommand;
            }
        }
        #endregion

        #region 当前成交查询
        public ICommand ResPro_MoreCommand
        {
            get
            {
                if (m_ResPro_MoreCommand == null)
                {
                    m_ResPro_MoreCommand = new RelayCommand((param) => this.OnResPro_More());
                }
                return m_ResPro_MoreCommand;
            }
        }
        #endregion

        #region 刷新验证码
        public ICommand RefreshValidationCodeCommand 
        {
            get
            {
                if (m_RefreshValidationCodeCommand == null)
                {
                    m_RefreshValidationCodeCommand = new RelayCommand((param) => this.OnRefreshValidationCode());
                }
                return m_RefreshValidationCodeCommand;
            }
        }
        #endregion

        #region 买入界面

        /// <summary>
        /// Fills Trade_MaxTradeAmt with the largest whole number of lots the user can trade. For a
        /// buy it uses the guarantee balance and the price, and for a sell it uses the current
        /// holding. Every failure shows GetMaxAmtError and leaves the visibility Visible, so no
        /// stale value is enforced. On success the visibility is Collapsed, which makes Trade
        /// enforce the shown value.
        /// </summary>
        public void OnTradeMaxAmt()
        {
            Trade_MaxTradeAmtVisibility = Visibility.Visible;
            Trade_MaxTradeAmt = "";
            double RealGoldUnit_Temp;
            if (!double.TryParse(RealGoldUnit, out RealGoldUnit_Temp))
            {
                MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                return;
            }
            double Trade_SingleNum_Temp;
            if (!double.TryParse(Trade_SingleNum, out Trade_SingleNum_Temp))
            {
                MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                return;
            }

            if (Trade_Orientation)
            {
                #region 委托价格判断
                // With no price and a normal order type, the text placeholder is shown as a
                // "computed" value. Because Trade cannot parse it as a number, no max check
                // follows.
                if (string.IsNullOrEmpty(Trade_StayTransPrice) && OrderNum!=3 && OrderNum!=4 && OrderNum!=5)
                {
                    Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                    Trade_MaxTradeAmt = "未输入委托价格";
                    return;
                }
                #endregion


                #region 可用资金判断
                // A synchronous balance request that updates Account_GuaraBalance as a side
                // effect. It returns null on a network failure, on a non-zero TradeFlag or when no
                // balance entries come back.
                if (GetAccount_GuaraBalance(false,false,false,false) != null)
                {
                    double Account_GuaraBalance_Temp = 0;
                    if (!string.IsNullOrEmpty(Account_GuaraBalance))
                    {
                        // Thousands separators are removed before parsing, so "100,000.00" reads
                        // as 100000. An empty balance stays 0, which leads to a max of 0.
                        if (!double.TryParse(Account_GuaraBalance.Replace(",", string.Empty), out Account_GuaraBalance_Temp))
                        {
                            MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                            return;
                        }
                    }
                    #endregion
                    double Trade_StayTransPrice_Temp = -1;

                    #region 计算可交易量
                    if (double.TryParse(Trade_StayTransPrice, out Trade_StayTransPrice_Temp) || OrderNum==3 || OrderNum==4 || OrderNum==5)
                    {
                        // For these order types no price is typed, so the quote's highprice for
                        // the product stands in. A missing quote or an unparsable highprice gives
                        // -1, which leads to a max of 0.
                        if (OrderNum == 3 || OrderNum == 4 || OrderNum == 5)
                        {
                            Quote tempQuote = GetRealGoldQuoteByID(Trade_SelectedProduct.prodcode);
                            if (tempQuote == null || !double.TryParse(tempQuote.highprice, out Trade_StayTransPrice_Temp))
                            {
                                Trade_StayTransPrice_Temp = -1;
                            }
                        }
                        Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                        double maxAmt;
                        if (Trade_StayTransPrice_Temp <= 0 || Trade_SingleNum_Temp <= 0)
                        {
                            maxAmt = 0;
                        }
                        else
                        {
                            // Example: a balance of 100000, a price of 400 and a single number of
                            // 10 give floor(100000 / (400 × 10)) = 25 when PRICUNIT is "0". With
                            // any other PRICUNIT the balance is first multiplied by RealGoldUnit
                            // 1000, which gives 25000.
                            if (Trade_SelectedProduct.PRICUNIT == "0")
                            {
                                maxAmt = (Account_GuaraBalance_Temp) / (Trade_StayTransPrice_Temp * Trade_SingleNum_Temp);
                            }
                            else
                            {
                                maxAmt = (Account_GuaraBalance_Temp * RealGoldUnit_Temp) / (Trade_StayTransPrice_Temp * Trade_SingleNum_Temp);
                            }
                            maxAmt = Math.Floor(maxAmt);
                            if (maxAmt < 0)
                            {
                                maxAmt = 0;
                            }
                        }
                        Trade_MaxTradeAmt = maxAmt.ToString();
                    }
                    else
                    {
                        MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                        return;
                    }
                    #endregion
                }
                else
                {
                    MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                    return;
                }
                
            }
            else
            {
                #region 计算可交易量

                // Sell side: a fresh holdings fetch converted to lots, or -1 when any part of that
                // lookup failed.
                double maxAmt = GetProAmt(true);
                if (maxAmt == -1)
                {
                    MessageBox.Show(RealGoldTipMessages.GetMaxAmtError);
                    return;
                }

                Trade_MaxTradeAmtVisibility = Visibility.Collapsed;
                if (maxAmt < 0)
                {
                    maxAmt = 0;
                }
                Trade_MaxTradeAmt = maxAmt.ToString();
                #endregion
                

            }
        }

       
        /// <summary>
        /// Copies whatever Trade_MaxTradeAmt shows into the amount input, including the placeholder
        /// text. Trade then rejects the placeholder as a non-numeric amount.
        /// </summary>
        public void OnTradeMaxAmtText()
        {
            Trade_TransAmt = Trade_MaxTradeAmt;
        }


        /// <summary>
        /// Asks the server to make the selected product the default. On TradeFlag "0" the default
        /// position and prodcode are updated from TradeProducts; if the prodcode appears more than
        /// once, the last match wins. It returns false, with a log entry, on a null response or any
        /// other flag, and it throws if no product is selected.
        /// </summary>
        public bool SetDefaultProduct()
        {
            RealGoldSetDefaultTradeResultResponse realGoldSetDefaultResponse = RealGoldRequest.RealGoldSetDefaultTradeResultRequest(Trade_SelectedProduct.prodcode);
            if (realGoldSetDefaultResponse == null)
            {
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。realGoldSetDefaultResponse为null，超时或网络异常。");
                return false;
            }

            if (realGoldSetDefaultResponse.TradeFlag == "0")
            {
                for (int i = 0; i < TradeProducts.Count; i++)
                {
                    if (TradeProducts[i].prodcode == Trade_SelectedProduct.prodcode)
                    {
                        DefaultProductPosition = i;
                        DefaultProductProdcode = TradeProducts[i].prodcode;
                    }
                }

                IsDefaultProduct = true;
                return true;
            }
            else
            {
                WriteRuntimeLog("调用方法[SetDefaultProduct]异常。realGoldSetDefaultResponse返回TradeFlag不为0。");
                return false;
            }
        }

        public virtual void OnTrade()
        {
            Trade();
        }
        #endregion


        #region 交易
        /// <summary>
        /// The command parameter must be a List&lt;object&gt; whose first two items are the
        /// WindowsFormsHost hosting the password control and the one hosting the code control, in
        /// that order; otherwise the casts throw. The checks require at least 4 characters and a
        /// valid state from each control, and each failure shows a message and focuses the control.
        /// </summary>
        public virtual void OnTradeConfirm_OK(object param)
        {
            if (PassVerifyVisiblity == Visibility.Visible)
            {
                ctrPWDHost = ((List<object>)param)[0] as WindowsFormsHost;
                ctrVCodeHost = ((List<object>)param)[1] as WindowsFormsHost;
                ctrVCode = (AxAxInputControl)ctrVCodeHost.Child;
                ctrPWD = (AxAxInputControl)ctrPWDHost.Child;
                
                #region 控件检查
                int ctrPWD_len = ctrPWD.getLength();

                //密码控件是否小于4位
                if (ctrPWD_len < 4)
                {
                    MessageBox.Show("密码长度至少应该为四位！");
                    ctrPWD.Focus();
                    return;
                }

                //密码控件数值是否非法
                if (ctrPWD.isValid() == 0)
                {
                    MessageBox.Show("输入的密码不合法，请重新输入！");
                    ctrPWD.Focus();
                    return;
                }

                int ctrVCode_len = ctrVCode.getLength();
                //验证码控件数值是否非法
                if (ctrVCode_len < 4 || ctrVCode.isValid() == 0)
                {
                    MessageBox.Show("输入的验证码不合法，请重新输入！");
                    ctrVCode.Focus();
                    return;
                }
                // Stopping the code timer here keeps the code image from being hidden while the
                // second request is running.
                StopRefreshValidateCodeTimer();
                #endregion
            }
            else
            {
                // Without password verification the hosts and controls are cleared, so
                // TradeResult sends no password data.
                ctrPWDHost = null;
                ctrVCodeHost = null;   
                ctrPWD = null;
                ctrVCode = null;
            }
            TradeResult();
        }

        /// <summary>
        /// Only closes the window. The CloseEvent handler that Trade attached clears its content
        /// and DataContext.
        /// </summary>
        public virtual void OnTradeConfirm_Cancel()
        {
            if (m_TradeWindow != null)
            {
                m_TradeWindow.Close();
            }
        }
        /// <summary>
        /// After a successful order with SMS, the typed number is kept in full if it is 11 digits,
        /// and RealGoldValues.mobilenum becomes a masked form. For example, "12345678901" becomes
        /// "123****8901". Masking an already-masked stored value returns the same text. The
        /// Substring calls need at least 11 characters.
        /// </summary>
        public virtual void OnTradeResult_Done()
        {
            
            if (Trade_IsSuccess)
            {
 
                if (StayTrade_SMSConfirm)
                {
                    Regex regex = new Regex("^(\\d{11})$");
                    if (regex.IsMatch(StayTrade_MobileNo))
                    {
                        RealStayTrade_MobileNo = StayTrade_MobileNo;
                    }
                    string mobile = StayTrade_MobileNo;
                    string newmobile = "****";
                    newmobile = mobile.Substring(0, 3) + newmobile + mobile.Substring(7, 4);
                    RealGoldValues.mobilenum = newmobile;
                }

                if (RealGoldValues.MyResProActive == "1")
                {
                    Search_ChangeItem = 3;
                }
                Trade_Reset = false;
                
                if (m_TradeWindow != null)
                {
                    // The content and DataContext are cleared before Close so that the confirm or
                    // result view stops binding to this view model. Both branches close the window
                    // the same way; only success also updates the SMS number and
                    // Search_ChangeItem.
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

        #endregion

        #region 撤销委托

        /// <summary>
        /// Works like OnTradeConfirm_OK, but for the cancellation dialog, and it ends in
        /// RepealResult, which uses m_Repeal_CommissionNum.
        /// </summary>
        public virtual void OnRepealConfirm_OK(object param)
        {
            if (PassVerifyVisiblity == Visibility.Visible)
            {
                ctrPWDHost = ((List<object>)param)[0] as WindowsFormsHost;
                ctrVCodeHost = ((List<object>)param)[1] as WindowsFormsHost;
                ctrVCode = (AxAxInputControl)ctrVCodeHost.Child;
                ctrPWD = (AxAxInputControl)ctrPWDHost.Child;

                #region 控件检查
                int ctrPWD_len = ctrPWD.getLength();

                //密码控件是否小于4位
                if (ctrPWD_len < 4)
                {
                    MessageBox.Show("密码长度至少应该为四位！");
                    ctrPWD.Focus();
                    return;
                }

                //密码控件数值是否非法
                if (ctrPWD.isValid() == 0)
                {
                    MessageBox.Show("输入的密码不合法，请重新输入！");
                    ctrPWD.Focus();
                    return;
                }

                int ctrVCode_len = ctrVCode.getLength();
                //验证码控件数值是否非法
                if (ctrVCode_len < 4 || ctrVCode.isValid() == 0)
                {
                    MessageBox.Show("输入的验证码不合法，请重新输入！");
                    ctrVCode.Focus();
                    return;
                }
                StopRefreshValidateCodeTimer();
                #endregion
            }
            else
            {
                ctrPWDHost = null;
                ctrVCodeHost = null;  
                ctrPWD = null;
                ctrVCode = null;
            }
            RepealResult();

        }

        /// <summary>
        /// Unlike OnTradeConfirm_Cancel, this clears the content and DataContext itself before
        /// closing.
        /// </summary>
        public virtual void OnRepealConfirm_Cancel()
        {
            if (m_RepealWindow != null)
            {
                m_RepealWindow.ContentPresenter.Content = null;
                m_RepealWindow.DataContext = null;
                m_RepealWindow.Close();
            }
        }

        /// <summary>
        /// Success may switch the search page to item 3 when MyRepealActive is "1". Both branches
        /// then clear and close the repeal window.
        /// </summary>
        public virtual void OnRepealResult_Done()
        {
            if (Pro_Repeal_IsSuccess)
            {
                if (RealGoldValues.MyRepealActive == "1")
                {
                    Search_ChangeItem = 3;
                }

                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
            else
            {
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
        }
        #endregion

        #region 当前成交查询
        /// <summary>
        /// Opens the page whose key came in the last GetResProData response.
        /// </summary>
        public virtual void OnResPro_More()
        {
            m_TransShellModuleService.OpenPoductMenuPage(ResPro_MorePage, true);
        }
        #endregion
        #endregion

        #region 成员方法

        #region 获取基本数据

        /// <summary>
        /// Loads the module's setup data into the static RealGoldValues. It returns true on
        /// TradeFlag "0" when the 12 required fields are present and at least one product exists.
        /// It also returns true on TradeFlag "2", which means a browser page must be shown. A null
        /// response shows NetError, and every other outcome returns false.
        /// </summary>
        private bool InitRealGoldInfo()
        {
            RealGoldTradeLongResponse realGoldTradeLongResponse = RealGoldRequest.RealGoldTradeLongRequest();
            if (realGoldTradeLongResponse == null)
            {
                WriteRuntimeLog("调用方法[InitRealGoldInfo]异常。realGoldTradeLongResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
            }
            else
            {
               
                if (realGoldTradeLongResponse.TradeFlag == "0")
                {
                    // refreshTime is in seconds and defaults to 30, and InitQuoteTimer multiplies
                    // it by 1000. The quote-source interval is already in milliseconds and
                    // defaults to 1000.
                    if (!int.TryParse(realGoldTradeLongResponse.refreshTime,out RealGoldValues.QuoteRefreshTime))
                    {
                        RealGoldValues.QuoteRefreshTime = 30;
                    }
                    if (!int.TryParse(GlobalValues.RenovateIntervalFromQuotas, out RealGoldValues.QuoteRefreshTimeFromQuotas))
                    {
                        RealGoldValues.QuoteRefreshTimeFromQuotas = 1000;
                    }
                    
                    RealGoldValues.MyProPage = realGoldTradeLongResponse.MyProPage;
                    RealGoldValues.MyAcctInfo = realGoldTradeLongResponse.MyAcctInfo;
                    RealGoldValues.MyAcctBalancePath = realGoldTradeLongResponse.MyAcctBalancePath;
                    RealGoldValues.MakeDefaultPath = realGoldTradeLongResponse.MakeDefaultPath;
                    RealGoldValues.ExtractGoldPath = realGoldTradeLongResponse.ExtractGoldPath;
                    RealGoldValues.comTran = realGoldTradeLongResponse.comTran;
                    RealGoldValues.messFee = realGoldTradeLongResponse.messFee;
                    RealGoldValues.FeeName = realGoldTradeLongResponse.FeeName;
                    RealGoldValues.mobilenum = realGoldTradeLongResponse.mobilenum;
                    RealGoldValues.cardNum = realGoldTradeLongResponse.cardNum;
                    RealGoldValues.goldNum = realGoldTradeLongResponse.goldNum;
                    RealGoldValues.goldACC = realGoldTradeLongResponse.goldACC;
                    RealGoldValues.acctNum = realGoldTradeLongResponse.acctNum;
                    RealGoldValues.MyResProActive = realGoldTradeLongResponse.MyResProActive;
                    RealGoldValues.MyRepealActive = realGoldTradeLongResponse.MyRepealActive;
                    RealGoldValues.QueryResPage = realGoldTradeLongResponse.QueryResPage;
                    RealGoldValues.RepealPage = realGoldTradeLongResponse.RepealPage;
                    RealGoldValues.refreshTime = realGoldTradeLongResponse.refreshTime;
                    RealGoldValues.RealGoldDefaultType = realGoldTradeLongResponse.RealGoldDefaultType;
                    RealGoldValues.ChangeLimitTips = realGoldTradeLongResponse.ChangeLimitTips;

                    RealGoldValues.isShowProtocolExpiredTips = realGoldTradeLongResponse.isShowProtocolExpiredTips;
                    RealGoldValues.ProtocolExpiredTips = realGoldTradeLongResponse.ProtocolExpiredTips;
                    RealGoldValues.isShowRiskExpiredTips = realGoldTradeLongResponse.isShowRiskExpiredTips;
                    RealGoldValues.RiskExpiredTips = realGoldTradeLongResponse.RiskExpiredTips;

                    // These 12 fields must all be non-empty for the screen to work. Fields such as
                    // messFee, mobilenum and the expiry tips may be empty.
                    if (string.IsNullOrEmpty(RealGoldValues.MyProPage) ||
                        string.IsNullOrEmpty(RealGoldValues.MyAcctInfo) ||
                        string.IsNullOrEmpty(RealGoldValues.MyAcctBalancePath) ||
                        string.IsNullOrEmpty(RealGoldValues.MakeDefaultPath) ||
                        string.IsNullOrEmpty(RealGoldValues.ExtractGoldPath) ||
                        string.IsNullOrEmpty(RealGoldValues.comTran) ||
                        string.IsNullOrEmpty(RealGoldValues.QueryResPage) ||
                        string.IsNullOrEmpty(RealGoldValues.RepealPage) ||
                        string.IsNullOrEmpty(RealGoldValues.cardNum) ||
                        string.IsNullOrEmpty(RealGoldValues.goldNum) ||
                        string.IsNullOrEmpty(RealGoldValues.goldACC) ||
                        string.IsNullOrEmpty(RealGoldValues.acctNum))
                    {
                        return false;
                    }
                    // If ProductIcoll is null, RealGoldTradeProducts keeps its earlier value.
                    // DisposeViewModel sets it to null, so after a dispose the check below fails.
                    if (realGoldTradeLongResponse.ProductIcoll != null)
                    {
                        RealGoldValues.RealGoldTradeProducts = new List<RealGoldTradeProduct>(realGoldTradeLongResponse.ProductIcoll);
                    }
                    


                    if (RealGoldValues.RealGoldTradeProducts == null || RealGoldValues.RealGoldTradeProducts.Count == 0)
                    {
                        return false;
                    }
                    List<string> reglist = new List<string>();
                    foreach (RealGoldTradeProduct reg in RealGoldValues.RealGoldTradeProducts)
                    {
                        reglist.Add(reg.prodcode);
                    }
                    if (reglist.Count > 0)
                    {
                        // For example, products with prodcodes "A" and "B" give "A|B".
                        m_RegProductList = string.Join("|", reglist.ToArray());
                    }
                    StayTrade_SMSFee = RealGoldValues.messFee;
                    StayTrade_SMSFeeName = RealGoldValues.FeeName + "：";
                    StayTrade_MobileNo = RealGoldValues.mobilenum;
                    // Six labels in a fixed order. Their positions 0 to 5 are the values
                    // NumericOrderNum can take if the view binds the selected index.
                    OrderType = new List<string>();
                    OrderType.Add("普通");
                    OrderType.Add("限价FAK");
                    OrderType.Add("限价FOK");
                    OrderType.Add("市价FAK");
                    OrderType.Add("市价FOK");
                    OrderType.Add("市价剩余转限价");
                    return true;
                }
                else if(realGoldTradeLongResponse.TradeFlag == "2")
                {
                    OpenBrowseUrl = realGoldTradeLongResponse.ActionPage;
                    IsShowBrowser = true;
             
                    return true;
                }
                else
                {
                    WriteRuntimeLog("调用方法[InitRealGoldInfo]异常。realGoldTradeLongResponse返回TradeFlag不为0。");
                }
            }
            return false;
        }
        #endregion

        #region 验证码超时
        /// <summary>
        /// Creates the validation-code timer once, without starting it; CreateNewValidationCode
        /// starts it. The interval is ValidationCodeOverTime seconds. Elapsed fires on a timer
        /// thread, so hiding the image is marshalled to the UI dispatcher. The timer repeats until
        /// it is stopped, and each tick only hides the image again.
        /// </summary>
        public void InitRefreshValidateCodeTimer()
        {
            
            if (m_RefreshValidateCodeTimer == null)
            {
                m_RefreshValidateCodeTimer = new System.Timers.Timer();
                m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
                m_RefreshValidateCodeTimer.Elapsed += delegate
                {
                    Application.Current.Dispatcher.BeginInvoke((Action)delegate
                    {
                        ValidationCodeImageVisiblity = Visibility.Collapsed;
                    });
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

        #endregion
        #region 创建验证码
        /// <summary>
        /// Fetches a new code image for the current m_RandomId. On failure it logs and, if asked,
        /// shows NetError, and the old image stays. On success it replaces the image and restarts
        /// the timer, so the expiry countdown starts again from the full interval.
        /// </summary>
        public void CreateNewValidationCode(bool isShowTipMsg)
        {
            MemoryStream validateCodeStream = new MemoryStream();
            validateCodeStream = CommonRequest.GetValidateCodeStream(m_RandomId);
            if (validateCodeStream == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");
                if (isShowTipMsg)
                {
                    MessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            ValidationCodeImage = validateCodeStream;
            m_RefreshValidateCodeTimer.Stop();
            m_RefreshValidateCodeTimer.Start();
            
        }

        /// <summary>
        /// On failure the previous m_RandomId is kept and a network error may be shown. On success
        /// the new id replaces it. Fetch a new code image afterwards so the image matches the id.
        /// </summary>
        public void GetRandomId(bool isShowTipMsg)
        {
            string newRandomId = CommonRequest.GetRandomId();
            if (string.IsNullOrEmpty(newRandomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");
                if (isShowTipMsg)
                {
                    MessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            else
            {
                m_RandomId = newRandomId;
            }
        }


        #endregion

        #region 初始化行情数据
        /// <summary>
        /// Subscribes to the quote source if quotes are configured to come from it. A result of 0
        /// marks the subscription as held, and a result of 1 logs and returns with no quotes
        /// loaded; other results go on without marking it. After the first fetch, the quote area
        /// and refresh timer are enabled only if rows came back, so an empty first load never
        /// starts refreshing.
        /// </summary>
        private void InitQuoteData()
        {
            #region 初始化行情数据 -判断是否从行情取数据
            if (GlobalValues.TransQuoteDataGetType && !string.IsNullOrEmpty(m_RegProductList))
            {
                
                // An empty GlobalValues.MarketType is replaced by "G3". DisposeViewModel applies
                // the same rule when unsubscribing.
                int registerResult = NativeMethods.Quote_Register(GlobalValues.MarketType == "" ? "G3" : GlobalValues.MarketType, m_RegProductList, "", "");
                if (registerResult == 0)
                {
                    m_IsRegQuote = true;
                }
                else if (registerResult == 1)
                {
                    WriteRuntimeLog("调用方法[InitQuoteData]异常。NativeMethods.Quote_Register返回值为1，订阅行情数据失败。");
                    return;
                }
            }
            #endregion

            GetQuoteData();
            if (Quotes.Count == 0)
            {
                IsShowQuote = Visibility.Collapsed;
            }
            else if (Quotes.Count > 0)
            {
                IsShowQuote = Visibility.Visible;
                InitQuoteTimer();
            }
        }

        /// <summary>
        /// Gets quotes from the quote source or by request, depending on
        /// GlobalValues.TransQuoteDataGetType. It then drops quotes for unknown products and either
        /// builds the lists on the first load or updates the existing Quote objects in place. A
        /// null response, a non-zero flag or a null ProductIcoll leaves everything unchanged.
        /// </summary>
        private void GetQuoteData()
        {
            #region 获得行情数据

            RealGoldQuoteResponse realGoldQuoteResponse=null;
            
            if (GlobalValues.TransQuoteDataGetType == false)
            {
                realGoldQuoteResponse = RealGoldRequest.RealGoldQuoteRequest();
            }
            else
            {
                realGoldQuoteResponse = RealGoldRequest.RealGoldQuoteRequestFromQuotas(m_RegProductList, 0);
               
            }

            if (realGoldQuoteResponse == null)
            {
                WriteRuntimeLog("调用方法[GetQuoteData]异常。realGoldQuoteResponse为null，超时或网络异常。");
                return;
            }

            if (realGoldQuoteResponse.TradeFlag == "0")
            {
                if (realGoldQuoteResponse.ProductIcoll == null)
                {
                    return;
                }
                
                List<Quote> tempQuotes = new List<Quote>(realGoldQuoteResponse.ProductIcoll);
                
                List<Quote> tempNeDelQuotes = new List<Quote>();
                foreach (Quote quote in tempQuotes)
                {
                    bool isexist = false;
                    // Matching quotes are filled in with the product name and an input hint. For
                    // example, a singleNum of "1000", a singleLow of "1" and a singleHigh of "50"
                    // give "每手1000g，最小1手，最大50手". When RealGoldTradeProducts is null, no quote is
                    // removed.
                    if (RealGoldValues.RealGoldTradeProducts != null)
                    { 
                        foreach (RealGoldTradeProduct product in RealGoldValues.RealGoldTradeProducts)
                        {
                            if (product.prodcode == quote.prodcode)
                            {
                                quote.instname = product.prodName;
                                quote.InputAmtTipMsg = "每手" + product.singleNum + "g，最小" + product.singleLow + "手，最大" + product.singleHigh + "手";
                                quote.CurrentProduct = CurrentProduct;
                                isexist = true;
                                break;
                            }
                        }

                        if (!isexist)
                        {
                            tempNeDelQuotes.Add(quote);
                        }
                    }
                }

                foreach (Quote quote in tempNeDelQuotes)
                {
                    tempQuotes.Remove(quote);
                }

                // First load: quotes named in PicPricePosition come first in that order, and then
                // the rest follow in response order. For example, with "B|1###A" and quotes A, B,
                // C, QuotesForPic becomes B (locked), A, C while Quotes stays A, B, C. An empty
                // PicPricePosition splits into one empty entry that matches nothing.
                if (Quotes.Count == 0)
                {
                    ObservableCollection<Quote> quotes1 = new ObservableCollection<Quote>();
                    ObservableCollection<Quote> quotes2 = new ObservableCollection<Quote>();
                    string[] pricePossition = Regex.Split(PicPricePosition, "###", RegexOptions.IgnoreCase);
                    foreach (string pp in pricePossition)
                    {
                        Quote tempQuote = null;
                        foreach (Quote quote in tempQuotes)
                        {
                            if (pp.IndexOf('|') > -1)
                            {
                                string[] a = pp.Split('|');
                                //prodcode|0  0位展示 1位隐藏
                                if (quote.prodcode == a[0])
                                {
                                    // A flag of "0" leaves the quote unlocked, and any other flag
                                    // locks it.
                                    quote.IsLock = a[1] == "0" ? false : true;
                                    tempQuote = quote;
                                    break;
                                }
                            }
                            else
                            {
                                if (quote.prodcode == pp)
                                {
                                    tempQuote = quote;
                                    break;
                                }
                            }
                        }
                        if (tempQuote != null)
                        {
                            // An entry repeated in PicPricePosition adds its quote only once.
                            if (!quotes1.Contains(tempQuote))
                            {
                                quotes1.Add(tempQuote);
                            }
                        }
                    }

                    if (quotes1.Count < tempQuotes.Count)
                    {
                        foreach (Quote quote in tempQuotes)
                        {
                            bool isexist = false;
                            foreach (Quote q in quotes1)
                            {
                                if (q.prodcode == quote.prodcode)
                                {
                                    isexist = true;
                                }
                            }
                            if (!isexist)
                            {
                                quotes2.Add(quote);
                            }
                        }
                        foreach (Quote q in quotes2)
                        {
                            quotes1.Add(q);
                        }
                    }
                    foreach (Quote q in quotes1)
                    {
                        QuotesForPic.Add(q);
                    }
                    foreach (Quote quote in tempQuotes)
                    {
                        Quotes.Add(quote);
                    }
                }
                else
                {
                    // Later loads copy the price fields into the existing objects with the same
                    // prodcode, so the bound items and their order stay the same. Quotes missing
                    // from Quotes are not added and absent ones are not removed. InputAmtTipMsg
                    // and IsLock keep their first-load values.
                    foreach (Quote tempQuote in tempQuotes)
                    {
                        foreach (Quote quote in Quotes)
                        {
                            if (quote.prodcode == tempQuote.prodcode)
                            {
                                quote.prodcode = tempQuote.prodcode;
                                quote.instname = tempQuote.instname;
                                quote.midprice = tempQuote.midprice;
                                quote.updownValue = tempQuote.updownValue;
                                quote.updown = tempQuote.updown;
                                quote.volume = tempQuote.volume;
                                quote.openprice = tempQuote.openprice;
                                quote.lstclose = tempQuote.lstclose;
                                quote.highprice = tempQuote.highprice;
                                quote.lowprice = tempQuote.lowprice;
                                quote.bid1 = tempQuote.bid1;
                                quote.bid2 = tempQuote.bid2;
                                quote.bid3 = tempQuote.bid3;
                                quote.bid4 = tempQuote.bid4;
                                quote.bid5 = tempQuote.bid5;
                                quote.bidlot1 = tempQuote.bidlot1;
                                quote.bidlot2 = tempQuote.bidlot2;
                                quote.bidlot3 = tempQuote.bidlot3;
                                quote.bidlot4 = tempQuote.bidlot4;
                                quote.bidlot5 = tempQuote.bidlot5;
                                quote.ask1 = tempQuote.ask1;
                                quote.ask2 = tempQuote.ask2;
                                quote.ask3 = tempQuote.ask3;
                                quote.ask4 = tempQuote.ask4;
                                quote.ask5 = tempQuote.ask5;
                                quote.asklot1 = tempQuote.asklot1;
                                quote.asklot2 = tempQuote.asklot2;
                                quote.asklot3 = tempQuote.asklot3;
                                quote.asklot4 = tempQuote.asklot4;
                                quote.asklot5 = tempQuote.asklot5;
                                quote.yscloseprice = tempQuote.yscloseprice;
                                quote.ystotprice = tempQuote.ystotprice;
                                quote.turnover = tempQuote.turnover;
                                quote.posi = tempQuote.posi;
                                quote.AVERAGE = tempQuote.AVERAGE;
                                quote.quotaTime = tempQuote.quotaTime;
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds and starts a new timer each time it is called. The interval is
        /// QuoteRefreshTimeFromQuotas milliseconds when quotes come from the quote source, and
        /// otherwise refreshTime seconds × 1000.
        /// </summary>
        private void InitQuoteTimer()
        {
             m_QuoteTimer = new System.Timers.Timer();
             if (GlobalValues.TransQuoteDataGetType)
             {
                 m_QuoteTimer.Interval = RealGoldValues.QuoteRefreshTimeFromQuotas;
             }
             else
             {
                 m_QuoteTimer.Interval = RealGoldValues.QuoteRefreshTime * 1000;
             }
             
             m_QuoteTimer.Elapsed += new ElapsedEventHandler(m_QuoteTimer_Elapsed);
             m_QuoteTimer.Start();
        }

        private void m_QuoteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GetQuoteData();
        }


        public void StopQuoteTimer()
        {
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
            }
        }
        #endregion

        #region 根据产品id获取产品信息
        /// <summary>
        /// A linear search by prodcode over the shared product list; it returns null when the list
        /// is null or has no match.
        /// </summary>
        public RealGoldTradeProduct GetRealGoldProductFromID(string productID)
        {
            if (RealGoldValues.RealGoldTradeProducts != null)
            {
                foreach (RealGoldTradeProduct product in RealGoldValues.RealGoldTradeProducts)
                {
                    if (product.prodcode == productID)
                    {
                        return product;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A linear search over the loaded quotes; it returns null when the product has no quote.
        /// </summary>
        public Quote GetRealGoldQuoteByID(string productID)
        {
            foreach (Quote quote in Quotes)
            {
                if (quote.prodcode == productID)
                {
                    return quote;
                }
            }
            return null;
        }
        #endregion

        #region 当前成交查询

        #region 获取当前成交查询数据
        /// <summary>
        /// Returns an empty list on a null response or an unexpected flag. On TradeFlag "0" or "8"
        /// it returns three items: a DataTable, its column headers and the response's
        /// ProductIcollEx. Flag "8" also fills ResPro_NoDataTips.
        /// </summary>
        public List<object> GetResProData()
        {
            List<object> returnValue = new List<object>();
            ResPro_MoreFlag = Visibility.Collapsed;
            RealGoldResProResponse realGoldResProResponse = RealGoldRequest.RealGoldResProRequest();
            if (realGoldResProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetResProData]异常。realGoldResProResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
            }
            else if (realGoldResProResponse.TradeFlag == "0" || realGoldResProResponse.TradeFlag == "8")
            {
                if (realGoldResProResponse.TradeFlag == "8")
                {
                    ResPro_NoDataTips = realGoldResProResponse.NoDataTips;
                }

                ResPro_MorePage = realGoldResProResponse.MorePage;
                if (realGoldResProResponse.MoreFlag == "1")
                {
                    ResPro_MoreFlag = Visibility.Visible;
                }
                DataTable dt = new DataTable();
                List<CustomDataHeader> dataHeaders = new List<CustomDataHeader>();
                RealGoldResPro_ProductIcollEx realGoldResPro_ProductIcollEx = realGoldResProResponse.ProductIcollEx;
                int index = 0;
                foreach (RealGoldResPro_ProductIcoll realGoldResPro_ProductIcoll in realGoldResProResponse.ProductIcoll)
                {
                    // The first item describes the columns as '#'-separated entries of the form
                    // "index|flag|name", where a nonzero flag becomes true. For example,
                    // "0|1|Name#1|0|Qty" gives the columns Name and Qty with the headers (0, true,
                    // Name) and (1, false, Qty). Repeated names make DataTable throw a
                    // DuplicateNameException.
                    if (index == 0)
                    {
                        string a = realGoldResPro_ProductIcoll.Data;
                        string[] s = a.Split('#');
                        foreach (string st in s)
                        {
                            string[] s1 = st.Split('|');
                            dt.Columns.Add(new DataColumn(s1[2], typeof(string)));
                            int index1 = Convert.ToInt32(s1[0]);
                            bool isb = Convert.ToBoolean(Convert.ToInt32(s1[1]));
                            string s2 = s1[2];
                            dataHeaders.Add(new CustomDataHeader(index1, isb, s2));

                        }
                    }
                    else
                    {
                        // Every later item is one row of '#'-separated cells placed by position. A
                        // row with more cells than there are columns throws.
                        string b = realGoldResPro_ProductIcoll.Data;
                        string[] s = b.Split('#');
                        DataRow drNew = dt.NewRow();
                        for (int i = 0; i < s.Length; i++)
                        {
                            drNew[i] = s[i];
                        }
                        dt.Rows.Add(drNew);
                    }
                    index++;
                }
                returnValue.Add(dt);
                returnValue.Add(dataHeaders);
                returnValue.Add(realGoldResPro_ProductIcollEx);
            }
            
            return returnValue;
        }
        #endregion

        #region 撤销当前成交

        /// <summary>
        /// First step of a cancellation. It logs the attempt, sends the commission number and, on
        /// TradeFlag "0", opens a modal dialog with the confirm view. ShowDialog blocks until the
        /// dialog closes, and the OK command runs RepealResult in the meantime. Any other flag is
        /// only logged.
        /// </summary>
        public void ResPro_Repeal(MyResPro myResPro)
        {
            m_Repeal_CommissionNum = myResPro.commissionNum;
            WriteTradeLog("[用户名："+GlobalValues.LoginedName+"]，撤销了一笔实物贵金属委托交易。[委托编号:" + myResPro.commissionNum + "]");
            RealGoldRepealResponse realGoldRepealResponse = RealGoldRequest.RealGoldRepealRequest(myResPro.commissionNum);
            if (realGoldRepealResponse == null)
            {
                WriteRuntimeLog("调用方法[ResPro_Repeal]异常。realGoldRepealResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
            }
            else
            {
                if (realGoldRepealResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属委托交易。[委托编号:" + myResPro.commissionNum + "]，交易成功。");
                    Pro_Repeal_Confirm = realGoldRepealResponse.ConfirmData;
                    if (realGoldRepealResponse.PassFlag == "1")
                    {
                        PassVerifyVisiblity = Visibility.Visible;
                    }
                    else
                    {
                        PassVerifyVisiblity = Visibility.Collapsed;
                    }
                    m_RepealWindow = new CTSEjectWindow();
                    m_RepealWindow.Title = "撤销委托";
                    m_RepealWindow.DataContext = this;
                    m_RepealWindow.IsShowCloseButton = Visibility.Visible;
                    m_RepealWindow.CloseEvent += new CTSEjectWindow.CloseHandler(delegate 
                    {
                        if (m_RepealWindow != null)
                        {
                            m_RepealWindow.ContentPresenter.Content = null;
                            m_RepealWindow.DataContext = null;
                        }
                    });

                    m_RepealWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_RepealConfirm);
                    m_RepealWindow.ShowDialog();
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，撤销了一笔实物贵金属委托交易。[委托编号:" + myResPro.commissionNum + "]，交易失败。\n" +
                                    "[交易成功标志：" + realGoldRepealResponse.TradeFlag + "]" + "[错误码:" + (string.IsNullOrEmpty(realGoldRepealResponse.ErrorCode) ? "" : realGoldRepealResponse.ErrorCode) + "]" +
                                    "[错误信息：" + (string.IsNullOrEmpty(realGoldRepealResponse.ErrorMsg) ? "" : realGoldRepealResponse.ErrorMsg) + "]");
                }
            }
        }


        /// <summary>
        /// Second step of a cancellation. When both password controls were captured, each is seeded
        /// with m_RandomId, the code control takes the password control's OCX key part, and the
        /// password control's info becomes the password data. A null response shows NetError and
        /// closes the dialog. Otherwise the dialog switches to the result view, which shows either
        /// the tips or "信息代码：…&lt;br&gt;提示信息：…" on two lines. Both of these branches use
        /// m_RepealWindow without a null check.
        /// </summary>
        private void RepealResult()
        {
            string passwordInfo = null;
            if(ctrPWD!=null && ctrVCode!=null)
            {
                ctrPWD.updateSeed(m_RandomId);
                ctrVCode.updateSeed(m_RandomId);
                ctrVCode.commitKeyPart(ctrPWD.GetOcx());
                passwordInfo = ctrPWD.getInfo();
            }
            
            RealGoldRepealResultResponse realGoldRepealResultResponse = RealGoldRequest.RealGoldRepealResultRequest(m_Repeal_CommissionNum, passwordInfo, m_RandomId);
            if (realGoldRepealResultResponse == null)
            {
                WriteRuntimeLog("调用方法[RepealResult]异常。realGoldRepealResultResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
                if (m_RepealWindow != null)
                {
                    m_RepealWindow.ContentPresenter.Content = null;
                    m_RepealWindow.DataContext = null;
                    m_RepealWindow.Close();
                }
            }
            else
            {
                if (realGoldRepealResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属委托交易。[委托编号:" + m_Repeal_CommissionNum + "]，交易成功。");
                    Pro_Repeal_IsSuccess = true;
                    Pro_Repeal_ResultTipMsg = realGoldRepealResultResponse.TipsMsg;
                    m_RepealWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_RepealResult);
                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认撤销一笔实物贵金属委托交易。[委托编号:" + m_Repeal_CommissionNum + "]交易失败。\n" +
                                     "[交易成功标志：" + realGoldRepealResultResponse.TradeFlag + "]" + "[错误码:" + (string.IsNullOrEmpty(realGoldRepealResultResponse.ErrorCode) ? "" : realGoldRepealResultResponse.ErrorCode) + "]" +
                                    "[错误信息：" + (string.IsNullOrEmpty(realGoldRepealResultResponse.ErrorMsg) ? "" : realGoldRepealResultResponse.ErrorMsg) + "]");
                    Pro_Repeal_IsSuccess = false;
                    Pro_Repeal_ResultTipMsg = "信息代码："+realGoldRepealResultResponse.ErrorCode + "<br>提示信息：" +realGoldRepealResultResponse.ErrorMsg;
                    m_RepealWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_RepealResult);
                    WriteRuntimeLog("调用方法[RepealResult]异常。realGoldRepealResultResponse返回TradeFlag不为0。");
                }
            }
        }
        #endregion
        #endregion

        #region 账户信息

        #region 账户持仓
        /// <summary>
        /// Parses holdings in the same way as GetResProData, except that an empty header item
        /// produces no columns. TradeFlag "8" fills Account_Pro_NoDataTips. Account_Pro is replaced
        /// on every call, even with an empty list after a failure.
        /// </summary>
        public List<object> GetProData(bool isShowMessage)
        {
            List<object> returnValue1 = new List<object>();
            RealGoldProResponse realGoldProResponse = RealGoldRequest.RealGoldProRequest(isShowMessage);
            if (realGoldProResponse == null)
            {
                WriteRuntimeLog("调用方法[GetProData]异常。realGoldProResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    MessageBox.Show(TipMessages.NetError);
                }
            }
            else if (realGoldProResponse.TradeFlag == "0" || realGoldProResponse.TradeFlag == "8")
            {
                if (realGoldProResponse.TradeFlag == "8")
                {
                    Account_Pro_NoDataTips = realGoldProResponse.NoDataTips;
                }
                Account_Pro_AllMoney = realGoldProResponse.AllMoney;
                DataTable dt = new DataTable();
                List<CustomDataHeader> dataHeaders = new List<CustomDataHeader>();
                RealGoldPro_ProductIcollEx realGoldPro_ProductIcollEx = realGoldProResponse.ProductIcollEx;
                int index = 0;
                foreach (RealGoldPro_ProductIcoll realGoldPro_ProductIcoll in realGoldProResponse.ProductIcoll)
                {
                    if (index == 0)
                    {
                        string a = realGoldPro_ProductIcoll.Data;
                        if (!string.IsNullOrEmpty(a))
                        {
                            string[] s = a.Split('#');
                            foreach (string st in s)
                            {
                                string[] s1 = st.Split('|');
                                dt.Columns.Add(new DataColumn(s1[2], typeof(string)));
                                int index1 = Convert.ToInt32(s1[0]);
                                bool isb = Convert.ToBoolean(Convert.ToInt32(s1[1]));
                                string s2 = s1[2];
                                dataHeaders.Add(new CustomDataHeader(index1, isb, s2));

                            }
                        }
                    }
                    else
                    {
                        string b = realGoldPro_ProductIcoll.Data;
                        string[] s = b.Split('#');
                        DataRow drNew = dt.NewRow();
                        for (int i = 0; i < s.Length; i++)
                        {
                            drNew[i] = s[i];
                        }
                        dt.Rows.Add(drNew);
                    }
                    index++;
                }
                returnValue1.Add(dt);
                returnValue1.Add(dataHeaders);
                returnValue1.Add(realGoldPro_ProductIcollEx);

            }
            #region 持仓转入 保存持仓数据
            
            Account_Pro = new List<object>(returnValue1);
            
            #endregion
            return returnValue1;
        }


        /// <summary>
        /// Returns the number of sellable whole lots of the selected product, 0 when no row matches
        /// or the table is empty, and -1 when any lookup step fails. ProductIcollEx.INSTID and
        /// AVLSTORG are column indexes into each row. For example, an available value of "2.5" with
        /// a RealGoldUnit of 1000 and a single number of 1000 gives floor(2.5) = 2. When
        /// isRealTimeData is true the holdings are fetched again, and otherwise the cached
        /// Account_Pro is used.
        /// </summary>
        protected double GetProAmt(bool isRealTimeData)
        {
            #region 获取持仓数据
            List<object> returnValue1;
            if (isRealTimeData)
            {
                returnValue1 = GetProData(false);
            }
            else
            {
                if (Account_Pro != null)
                {
                    if (Account_Pro.Count == 0)
                    {
                        return -1;
                    }
                    returnValue1 = Account_Pro;
                }
                else
                {
                    return -1;
                }
            }
            if (returnValue1 == null || returnValue1.Count == 0)
            {
                return -1;
            }
            DataTable dt = (DataTable)returnValue1[0];
            RealGoldPro_ProductIcollEx realGoldPro_ProductIcollEx = (RealGoldPro_ProductIcollEx)returnValue1[2];
            if (realGoldPro_ProductIcollEx == null)
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldPro_ProductIcollEx==null");
                return -1;
            }
            int productID = -1;
            if (!int.TryParse(realGoldPro_ProductIcollEx.INSTID, out productID))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldPro_ProductIcollEx中返回productId非法。值为："+realGoldPro_ProductIcollEx.INSTID);
                return -1;
            }
            int useableNum = -1;
            if (!int.TryParse(realGoldPro_ProductIcollEx.AVLSTORG, out useableNum))
            {
                WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldPro_ProductIcollEx中返回useableNum非法。值为：" + realGoldPro_ProductIcollEx.AVLSTORG);
                return -1;
            }
            
            if (dt.Rows.Count == 0)
            {
                return 0;
            }

            foreach (DataRow dr in dt.Rows)
            {
                if (productID >= dr.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldPro_ProductIcollEx中返回productID超出列索引。值为："+realGoldPro_ProductIcollEx.INSTID);
                    return -1;
                }
                if (useableNum >= dr.ItemArray.Length)
                {
                    WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldPro_ProductIcollEx中返回useableNum超出列索引。值为：" + realGoldPro_ProductIcollEx.AVLSTORG);
                    return -1;
                }
                // Rows are matched against the product's goldcontractNoList, not its prodcode.
                if (dr[productID].ToString() == Trade_SelectedProduct.goldcontractNoList)
                {
                    double a;
                    if (double.TryParse(dr[useableNum].ToString(), out a))
                    {
                        double realGoldUnit_Temp;
                        if (!double.TryParse(RealGoldUnit, out realGoldUnit_Temp))
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。RealGoldUnit值非法");
                            return -1;
                        }
                        double trade_SingleNum_Temp;
                        if (!double.TryParse(Trade_SingleNum, out trade_SingleNum_Temp))
                        {
                            WriteRuntimeLog("调用方法[GetProAmt]异常。Trade_SingleNum值非法");
                            return -1;
                        }

                        double b = Math.Floor(a * realGoldUnit_Temp / trade_SingleNum_Temp);
                        return b;
                    }
                    else
                    {
                        WriteRuntimeLog("调用方法[GetProAmt]异常。获取的持仓可用数量非法。值为：" + dr[useableNum].ToString());
                        return -1;
                    }
                }
            }
            return 0;
            #endregion
        }

        /// <summary>
        /// Loads a holding into the form for selling. The product is matched on goldcontractNoList
        /// equal to the holding's INSTID. The amount is computed from AVLSTORG, with commas
        /// removed, as floor(available × RealGoldUnit / single number); for example, "1,200" with a
        /// single number of 1000 gives 1200. Trade_SelectedProduct is set before the amount is
        /// computed, so Trade_SingleNum belongs to the new product.
        /// </summary>
        public void Pro_SetTradeInfo(MyPro myPro)
        {
            #region 判断持仓中商品是否存在实物贵金属中
            bool isexist = false;
            RealGoldTradeProduct product = null;
            foreach (RealGoldTradeProduct temp in TradeProducts)
            {
                if (temp.goldcontractNoList == myPro.INSTID)
                {
                    isexist = true;
                    product = temp;
                    break;
                }
            }
            if (!isexist)
            {
                MessageBox.Show(RealGoldTipMessages.Pro_Error1);
                return;
            }
            #endregion


            Account_Pro_IsPC = true;
            Trade_SelectedProduct = product;
            Trade_Orientation = false;
            double temp1;
            if (double.TryParse(myPro.AVLSTORG.Replace(",", string.Empty), out temp1))
            {

                double RealGoldUnit_Temp;
                if (!double.TryParse(RealGoldUnit, out RealGoldUnit_Temp))
                {
                    WriteRuntimeLog("调用方法[Pro_SetTradeInfo]异常。RealGoldUnit值非法");
                    MessageBox.Show(RealGoldTipMessages.Pro_Error1);
                    return;
                }
                double Trade_SingleNum_Temp;
                if (!double.TryParse(Trade_SingleNum, out Trade_SingleNum_Temp))
                {
                    WriteRuntimeLog("调用方法[Pro_SetTradeInfo]异常。Trade_SingleNum值非法");
                    MessageBox.Show(RealGoldTipMessages.Pro_Error1);
                    return;
                }
                double temp2 = Math.Floor(temp1 * RealGoldUnit_Temp / Trade_SingleNum_Temp);
                Trade_TransAmt = temp2.ToString();
            }
            else
            {
                WriteRuntimeLog("调用方法[Pro_SetTradeInfo]异常。持仓可用数量非法。值为："+myPro.AVLSTORG.Replace(",", string.Empty));
                MessageBox.Show(RealGoldTipMessages.Pro_Error1);
                return;
            }
            Trade_TransAmtFocus = true;
            Account_Pro_IsPC = false;
        }
        #endregion

        #region 资金账户信息

        /// <summary>
        /// Copies the account identifiers loaded by InitRealGoldInfo into the bound properties.
        /// </summary>
        public void GetAccountData()
        {
            cardNum = RealGoldValues.cardNum;
            goldNum = RealGoldValues.goldNum;
            goldACC = RealGoldValues.goldACC;
            acctNum = RealGoldValues.acctNum;
        }

        /// <summary>
        /// With isAsync set, the request runs on a BackgroundWorker and the handler runs in
        /// RunWorkerCompleted. The method then returns null at once, and the result reaches the UI
        /// only through the bound properties. Without isAsync, it returns the handler's list. The
        /// "1" argument and isCheckTradeFlag1 are passed on to the request unchanged.
        /// </summary>
        public List<RealGoldAccountBalance> GetAccount_Balance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            if (isAsync)
            {
                BackgroundWorker getAccount_BalanceWorker = new BackgroundWorker();
                getAccount_BalanceWorker.WorkerSupportsCancellation = true;
                RealGoldAccountResponse realGoldAccountResponse = null;
                getAccount_BalanceWorker.DoWork += delegate
                {
                    realGoldAccountResponse = RealGoldRequest.RealGoldAccountRequest("1", isCheckTradeFlag1, "", "");
                };
                getAccount_BalanceWorker.RunWorkerCompleted += delegate
                {
                    GetAccount_Balance_Handle(isShowMessage, realGoldAccountResponse, isShowResult);
                };

                getAccount_BalanceWorker.RunWorkerAsync();
            }
            else
            {
                RealGoldAccountResponse realGoldAccountResponse = RealGoldRequest.RealGoldAccountRequest("1", isCheckTradeFlag1, "", "");
                return GetAccount_Balance_Handle(isShowMessage, realGoldAccountResponse, isShowResult);
            }
            return null;
        }
        /// <summary>
        /// Works like GetAccount_Balance, but uses RealGoldAccount_BalanceRequest and updates the
        /// guarantee balance properties instead.
        /// </summary>
        public List<RealGoldAccountBalance> GetAccount_GuaraBalance(bool isShowMessage, bool isAsync, bool isShowResult, bool isCheckTradeFlag1)
        {
            if (isAsync)
            {
                BackgroundWorker getAccount_GuaraBalanceWorker = new BackgroundWorker();
                getAccount_GuaraBalanceWorker.WorkerSupportsCancellation = true;
                RealGoldAccountResponse realGoldAccountResponse = null;
                getAccount_GuaraBalanceWorker.DoWork += delegate
                {
                    realGoldAccountResponse = RealGoldRequest.RealGoldAccount_BalanceRequest("1", isCheckTradeFlag1, "", "");
                };
                getAccount_GuaraBalanceWorker.RunWorkerCompleted += delegate
                {
                    GetAccount_GuaraBalance_Handle(isShowMessage, realGoldAccountResponse, isShowResult);
                };

                getAccount_GuaraBalanceWorker.RunWorkerAsync();
            }
            else
            {
                RealGoldAccountResponse realGoldAccountResponse = RealGoldRequest.RealGoldAccount_BalanceRequest("1", isCheckTradeFlag1, "", "");
                return GetAccount_GuaraBalance_Handle(isShowMessage, realGoldAccountResponse, isShowResult);
            }
            return null;
        }
        /// <summary>
        /// Returns the balance list when TradeFlag is "0" and the list is not empty, whether or not
        /// a matching entry exists. When a product is selected, entries before the first "001"
        /// entry set Account_Balance to "". That entry's usableAmt is then stored unless it is
        /// empty, in which case the earlier value stays. For example, the entries [X, "001" with
        /// "5,000.00"] end with "5,000.00".
        /// </summary>
        private List<RealGoldAccountBalance> GetAccount_Balance_Handle(bool isShowMessage, RealGoldAccountResponse realGoldAccountResponse, bool isShowResult)
        {
            if (realGoldAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_Balance]异常。realGoldAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    MessageBox.Show(TipMessages.NetError);
                }
            }
            else if (realGoldAccountResponse.TradeFlag == "0")
            {
                List<RealGoldAccountBalance> realGoldAccountBalances = realGoldAccountResponse.Balances;
                if (isShowResult)
                {
                    Account_BalanceVisibility = Visibility.Collapsed;
                }
                
                if (realGoldAccountBalances != null && realGoldAccountBalances.Count > 0)
                {
                    if (Trade_SelectedProduct != null)
                    {
                        foreach (RealGoldAccountBalance realGoldAccountBalance in realGoldAccountBalances)
                        {
                            if (realGoldAccountBalance.currType == "001")
                            {
                                if (string.IsNullOrEmpty(realGoldAccountBalance.usableAmt))
                                {
                                    break;
                                }
                                else
                                {
                                    Account_Balance = realGoldAccountBalance.usableAmt;
                                    break;
                                }
                            }
                            else
                            {
                                Account_Balance = "";
                            }
                        }
                    }
                    return realGoldAccountBalances;
                }
            }
            return null;
        }
        /// <summary>
        /// Follows the same rules as GetAccount_Balance_Handle, but fills Account_GuaraBalance and
        /// its visibility.
        /// </summary>
        private List<RealGoldAccountBalance> GetAccount_GuaraBalance_Handle(bool isShowMessage, RealGoldAccountResponse realGoldAccountResponse, bool isShowResult)
        {
            if (realGoldAccountResponse == null)
            {
                WriteRuntimeLog("调用方法[GetAccount_GuaraBalance]异常。realGoldAccountResponse为null，超时或网络异常。");
                if (isShowMessage)
                {
                    MessageBox.Show(TipMessages.NetError);
                }
            }
            else if (realGoldAccountResponse.TradeFlag == "0")
            {
                List<RealGoldAccountBalance> realGoldAccountBalances = realGoldAccountResponse.Balances;
                if (isShowResult)
                {
                    Account_GuaraBalanceVisibility = Visibility.Collapsed;
                }
                if (realGoldAccountBalances != null && realGoldAccountBalances.Count > 0)
                {
                    if (Trade_SelectedProduct != null)
                    {
                        foreach (RealGoldAccountBalance realGoldAccountBalance in realGoldAccountBalances)
                        {
                            if (realGoldAccountBalance.currType == "001")
                            {
                                if (string.IsNullOrEmpty(realGoldAccountBalance.usableAmt))
                                {
                                    break;
                                }
                                else
                                {
                                    Account_GuaraBalance = realGoldAccountBalance.usableAmt;
                                    break;
                                }
                            }
                            else
                            {
                                Account_GuaraBalance = "";
                            }
                        }
                    }
                    return realGoldAccountBalances;
                }
            }
            return null;
        }


        public void AccountTransfer()
        {
            m_TransShellModuleService.OpenSystemMenuPage("menuAccountTransfer");
        }

        /// <summary>
        /// Opens the margin transfer page. TradeResult offers it when the server reports TradeFlag
        /// "4".
        /// </summary>
        public void Account_GuaraBalanceTransfer()
        {
            m_TransShellModuleService.OpenPoductMenuPage("menuRealGoldMarginTransfer", true);
        }
        #endregion
        #endregion

        #region 交易
        /// <summary>
        /// Uses the shared product list itself, not a copy, so clearing
        /// RealGoldValues.RealGoldTradeProducts also empties TradeProducts. The first product is
        /// selected and then replaced by the product matching RealGoldDefaultType, if any.
        /// DefaultProductProdcode is set first so that the selection setter compares against the
        /// new default.
        /// </summary>
        private void InitTradeData()
        {

            TradeProducts = RealGoldValues.RealGoldTradeProducts;
            DefaultProductProdcode = RealGoldValues.RealGoldDefaultType;
            if (TradeProducts != null && TradeProducts.Count > 0)
            {
                Trade_SelectedProduct = TradeProducts[0];
                DefaultProductPosition = 0;
                IsDefaultProduct = false;
                if (DefaultProductProdcode != null)
                {
                    for (int i = 0; i < TradeProducts.Count; i++)
                    {
                        if (TradeProducts[i].prodcode == DefaultProductProdcode)
                        {
                            Trade_SelectedProduct = TradeProducts[i];
                            DefaultProductPosition = i;
                            IsDefaultProduct = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First step of placing an order. The price is checked unless OrderNum is 3, 4 or 5; then
        /// the amount, the lot limits and the SMS number are checked. The order is sent only after
        /// all checks pass. Each rejection clears the offending input, asks for focus and shows a
        /// message. On TradeFlag "0" it opens the modal confirm dialog, and any other flag is only
        /// logged.
        /// </summary>
        public void Trade()
        {
            #region 选择产品信息

            RealGoldTradeProduct realGoldTradeProduct = Trade_SelectedProduct;

            #endregion 选择产品信息

            #region 计转指价格 转换后的价格
            double ZhuanzhiJiageValue = 0;
            string Trade_StayTransPrice_Temp = Trade_StayTransPrice;
            // For OrderNum 3, 4 or 5 the price stays 0. That passes both the precision and
            // changeLimit checks and is sent as "0".
            if (OrderNum != 3 && OrderNum != 4 && OrderNum != 5)
            {
                #region 计转指价格
                if (string.IsNullOrEmpty(Trade_StayTransPrice_Temp))
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError10);
                    return;
                }

                if (!double.TryParse(Trade_StayTransPrice_Temp, out ZhuanzhiJiageValue))
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError11);
                    return;
                }

                if (ZhuanzhiJiageValue == 0)
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError10);
                    return;
                }

                if (ZhuanzhiJiageValue < 0)
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError12);
                    return;
                }
                #endregion

            }
            #endregion


            int intValue;
            #region 计转指价格精度判断
            // Rejects prices with more decimal places than the product's sswr. For example, with
            // sswr "2", 350.125 is rejected while 350.12 passes. If sswr is not an integer, this
            // check is skipped, but the price conversion below then fails.
            if (int.TryParse(realGoldTradeProduct.sswr, out intValue))
            {
                if (TradeHelper.CheckDecimal(ZhuanzhiJiageValue) > intValue)
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError13 + intValue + "位！");
                    return;
                }
            }
            #endregion


            #region 限价精度判断
            double changeLimit;
            if (!string.IsNullOrEmpty(realGoldTradeProduct.changeLimit) && double.TryParse(realGoldTradeProduct.changeLimit, out changeLimit) && changeLimit != 0)
            {
                // Decimal arithmetic keeps the remainder exact. With a changeLimit of 0.05, 350.30
                // gives 0 and is accepted, while 350.33 gives 0.03 and is rejected with
                // ChangeLimitTips, where "changeLimit" is replaced by the value.
                decimal changeLimitIsOk = (decimal)ZhuanzhiJiageValue % (decimal)changeLimit;
                if (changeLimitIsOk != 0)
                {
                    Trade_StayTransPrice = "";
                    StayTrade_StayTransPriceHLFocus = true;
                    MessageBox.Show(RealGoldValues.ChangeLimitTips.Replace("changeLimit", realGoldTradeProduct.changeLimit));
                    return;
                }
            }
            #endregion


            #region 买卖商品数量

            string Trade_TransAmt_Temp = Trade_TransAmt;
            if (string.IsNullOrEmpty(Trade_TransAmt_Temp))
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                MessageBox.Show(RealGoldTipMessages.Trade_CheckError1);
                return;
            }
            double TransAmtValue;
            if (!double.TryParse(Trade_TransAmt_Temp, out TransAmtValue))
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                MessageBox.Show(RealGoldTipMessages.Trade_CheckError2);
                return;
            }

            if (TransAmtValue == 0)
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                MessageBox.Show(RealGoldTipMessages.Trade_CheckError1);
                return;
            }

            if (TransAmtValue < 0)
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                MessageBox.Show(RealGoldTipMessages.Trade_CheckError3);
                return;
            }
            // The amount must be a whole number of lots.
            if (TradeHelper.CheckDecimal(TransAmtValue) > 0)
            {
                Trade_TransAmt = "";
                Trade_TransAmtFocus = true;
                MessageBox.Show(RealGoldTipMessages.Trade_CheckError7);
                return;
            }

            double Trade_MaxTradeAmt_Temp = -1;
            // The amount is checked against the shown max only when it was computed for the
            // current price.
            if (Trade_MaxTradeAmtVisibility == Visibility.Collapsed)
            {
                if (double.TryParse(Trade_MaxTradeAmt.Replace(",", string.Empty), out Trade_MaxTradeAmt_Temp))
                {
                    if (TransAmtValue > Trade_MaxTradeAmt_Temp)
                    {
                        Trade_TransAmt = "";
                        Trade_TransAmtFocus = true;
                        MessageBox.Show(RealGoldTipMessages.Trade_CheckError8);
                        return;
                    }
                }
            }
            #endregion

            double singleLow;
            if (double.TryParse(realGoldTradeProduct.singleLow, out singleLow))
            {
                // Uses the cached holdings. Selling the whole holding is allowed even below
                // singleLow. For example, with a singleLow of 5 and 3 lots held, selling 3 passes
                // and selling 2 is rejected.
                double Account_Pro_Temp = GetProAmt(false);
                bool isCheckTransAmt = true;
                if (!Trade_Orientation && Account_Pro_Temp != -1)
                {
                    if (TransAmtValue == Account_Pro_Temp)
                    {
                        isCheckTransAmt = false;
                    }
                }

                if (isCheckTransAmt && TransAmtValue < singleLow)
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError5);
                    return;
                }

            }

            double singleHigh;
            if (double.TryParse(realGoldTradeProduct.singleHigh, out singleHigh))
            {
                if (TransAmtValue > singleHigh)
                {
                    Trade_TransAmt = "";
                    Trade_TransAmtFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError7);
                    return;
                }
            }

            if (StayTrade_SMSConfirm)
            {
                if (string.IsNullOrEmpty(StayTrade_MobileNo))
                {
                    StayTrade_MobileNoFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError18);
                    return;
                }
                Regex regex = new Regex("^(\\d{11})$");
                // The number must be 11 digits unless it equals the stored, possibly masked,
                // server number, which is then sent as it is or replaced by
                // RealStayTrade_MobileNo.
                if (!StayTrade_MobileNo.Equals(RealGoldValues.mobilenum) && !regex.IsMatch(StayTrade_MobileNo))
                {
                    StayTrade_MobileNoFocus = true;
                    MessageBox.Show(RealGoldTipMessages.Trade_CheckError19);
                    return;
                }
            }

            string tradeOrientation;
            if (Trade_Orientation)
            {
                tradeOrientation = "1";
            }
            else
            {
                tradeOrientation = "2";
            }

            string tradeAmt = TransAmtValue.ToString();


            #region 计转指价格精度计算 实际转换价格
            string entrustPrice;
            if (int.TryParse(realGoldTradeProduct.sswr, out intValue))
            {
                // The price is sent as an integer scaled by 10 to the power of sswr. For example,
                // 350.25 with an sswr of 2 becomes "35025".
                double zhixingjiage = ZhuanzhiJiageValue * Math.Pow(10, intValue);
                entrustPrice = zhixingjiage.ToString();

            }
            else
            {
                WriteRuntimeLog("调用方法[Trade]异常。产品精度格式PricePre不正确，值为："+realGoldTradeProduct.sswr);
                MessageBox.Show(RealGoldTipMessages.Trade_Error1);
                return;
            }
            #endregion
            string stayMassage;
            string stayMobileNo;
            if (StayTrade_SMSConfirm)
            {
                stayMassage = "1";
                if (RealStayTrade_MobileNo != string.Empty)
                {
                    stayMobileNo = RealStayTrade_MobileNo;
                }
                else
                {
                    stayMobileNo = StayTrade_MobileNo;
                }
            }
            else
            {
                stayMassage = "0";
                stayMobileNo = "";
            }
            WriteTradeLog("[用户名："+GlobalValues.LoginedName+"]，提交了一笔代理实物贵金属交易。交易类型："+CurrentProduct.ToString()+"-委托交易。[产品ID：" + realGoldTradeProduct.prodcode + "]\n" +
                            "[交易方向:" + (tradeOrientation == "1" ? "买" : "卖") + "]" +
                            "[委托数量：" + tradeAmt + "]" +
                            "[委托价格：" + entrustPrice + "]" +
                            "[发送短信：" + (stayMassage == "0" ? "否 " : "是 ") + stayMobileNo + "]");
            RealGoldStayTradeResponse realGoldStayTradeResponse = RealGoldRequest.RealGoldStayTradeRequest(tradeOrientation, OrderNum.ToString(), entrustPrice, tradeAmt, realGoldTradeProduct.goldcontractNoList, realGoldTradeProduct.prodcode, stayMassage, stayMobileNo);
            if (realGoldStayTradeResponse == null)
            {
                WriteRuntimeLog("调用方法[Trade]异常。realGoldStayTradeResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
            }
            else if (realGoldStayTradeResponse.TradeFlag == "0")
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属交易。交易类型：" + CurrentProduct.ToString() + "-委托交易。[产品ID：" + realGoldTradeProduct.prodcode + "]，交易成功。");


                Trade_Confirm = realGoldStayTradeResponse.ConfirmData;
                
                if (realGoldStayTradeResponse.PassFlag == "1")
                {
                    PassVerifyVisiblity = Visibility.Visible;
                }
                else
                {
                    PassVerifyVisiblity = Visibility.Collapsed;
                }
                
                m_TradeWindow = new CTSEjectWindow();
                m_TradeWindow.Title = "委托";
                m_TradeWindow.DataContext = this;
                m_TradeWindow.IsShowCloseButton = Visibility.Visible;
                m_TradeWindow.CloseEvent += new CTSEjectWindow.CloseHandler(delegate 
                {
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                    }
                });
                // Content is set before ShowDialog, which blocks until the dialog closes.
                // TradeResult, run from the OK command, replaces the content while it is open.
                m_TradeWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_TradeConfirm);//展现交易确认界面
                StayTrade_IsConfirmClick = true;
                m_TradeWindow.ShowDialog();
            }
            else
            {
                WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，提交了一笔代理实物贵金属交易。交易类型：" + CurrentProduct.ToString() + "-委托交易。[产品ID：" + realGoldTradeProduct.prodcode + "]，交易失败。\n" +
                                    "[交易成功标志：" + realGoldStayTradeResponse.TradeFlag + "]" + "[错误码:" + (string.IsNullOrEmpty(realGoldStayTradeResponse.ErrorCode) ? "" : realGoldStayTradeResponse.ErrorCode) + "]" +
                                    "[错误信息：" + (string.IsNullOrEmpty(realGoldStayTradeResponse.ErrorMsg) ? "" : realGoldStayTradeResponse.ErrorMsg) + "]");
            }
        }


        /// <summary>
        /// Second step of placing an order. Password data is built the same way as in RepealResult.
        /// A null response shows NetError and closes the dialog. TradeFlag "0" shows the result
        /// view with the server tips. TradeFlag "4" closes the dialog and offers the margin
        /// transfer page. Any other flag shows the result view with the error code and message.
        /// </summary>
        private void TradeResult()
        {
            string passwordInfo = null;
            if (ctrPWD != null && ctrVCode != null)
            {
                ctrPWD.updateSeed(m_RandomId);
                ctrVCode.updateSeed(m_RandomId);
                ctrVCode.commitKeyPart(ctrPWD.GetOcx());
                passwordInfo = ctrPWD.getInfo();
            }

            RealGoldStayTradeResultResponse realGoldStayTradeResultResponse = RealGoldRequest.RealGoldStayTradeResultRequest(passwordInfo, m_RandomId);
            if (realGoldStayTradeResultResponse == null)
            {
                WriteRuntimeLog("调用方法[TradeResult]异常。realGoldStayTradeResultResponse为null，超时或网络异常。");
                MessageBox.Show(TipMessages.NetError);
                if (m_TradeWindow != null)
                {
                    m_TradeWindow.ContentPresenter.Content = null;
                    m_TradeWindow.DataContext = null;
                    m_TradeWindow.Close();
                }
            }
            else
            {
                if (realGoldStayTradeResultResponse.TradeFlag == "0")
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属交易。交易类型：" + CurrentProduct.ToString() + "-委托交易。交易成功。");
                    Trade_IsSuccess = true;
                    Trade_ResultTipMsg = realGoldStayTradeResultResponse.TipsMsg;
                    m_TradeWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_TradeResult);
                }
                else if (realGoldStayTradeResultResponse.TradeFlag == "4")
                {
                    if (m_TradeWindow != null)
                    {
                        m_TradeWindow.ContentPresenter.Content = null;
                        m_TradeWindow.DataContext = null;
                        m_TradeWindow.Close();
                    }

                    MessageBoxResult msgResult = MessageBox.Show("可用资金不足，请转入保证金。", "确定", "返回");
                    if (msgResult == MessageBoxResult.OK)
                    {
                        Account_GuaraBalanceTransfer();
                    }

                }
                else
                {
                    WriteTradeLog("[用户名：" + GlobalValues.LoginedName + "]，确认提交了一笔代理实物贵金属交易。交易类型：" + CurrentProduct.ToString() + "-委托交易。交易失败。\n" +
                                     "[交易成功标志：" + realGoldStayTradeResultResponse.TradeFlag + "]" + "[错误码:" + (string.IsNullOrEmpty(realGoldStayTradeResultResponse.ErrorCode) ? "" : realGoldStayTradeResultResponse.ErrorCode) + "]" +
                                    "[错误信息：" + (string.IsNullOrEmpty(realGoldStayTradeResultResponse.ErrorMsg) ? "" : realGoldStayTradeResultResponse.ErrorMsg) + "]");
                    Trade_IsSuccess = false;
                    Trade_ResultTipMsg = "信息代码：" + realGoldStayTradeResultResponse.ErrorCode + "<br>提示信息：" + realGoldStayTradeResultResponse.ErrorMsg;
                    m_TradeWindow.ContentPresenter.Content = m_RealGoldModuleService.ShowView(ViewNames.RealGold_TradeResult);
                    WriteRuntimeLog("调用方法[TradeResult]异常。realGoldStayTradeResultResponse返回TradeFlag不为0。");
                }
            }
        }

        #region 刷新验证码
        /// <summary>
        /// Fetches a new code image, showing NetError on failure, and then makes the image visible
        /// whether or not the fetch succeeded.
        /// </summary>
        public void OnRefreshValidationCode()
        {
            CreateNewValidationCode(true);
            ValidationCodeImageVisiblity = Visibility.Visible;
        }
        #endregion
        
        #region 快速交易
        /// <summary>
        /// Fills the form from a quote click: the product, the direction and the price. The price
        /// is formatted to the new product's Trade_CurrPre decimals; for example, "350.5" with 2
        /// decimals becomes "350.50". Non-numeric text passes through, and the setter turns "--"
        /// into "". An unknown productId changes nothing.
        /// </summary>
        public void QuickTradeInfo(string productId, bool orientation, string priceShow)
        {
            IsQuickTrade = true;
            RealGoldTradeProduct product = null;
            foreach (RealGoldTradeProduct temp in TradeProducts)
            {
                if (temp.prodcode == productId)
                {
                    product = temp;
                    break;
                }
            }
            if (product != null)
            {
                Trade_SelectedProduct = product;
                Trade_Orientation = orientation;
                double price;
                if (double.TryParse(priceShow, out price))
                {
                    priceShow = string.Format("{0:F" + Trade_CurrPre + "}", price);
                }
                Trade_StayTransPrice = priceShow;
            }
            IsQuickTrade = false;
        }
        #endregion

        /// <summary>
        /// Reports whether the user has typed nothing. In small-window mode with PriceMode "0" only
        /// the text inputs count, and in small-window mode with any other PriceMode only
        /// PicInputField counts. Otherwise both count. The mobile number counts only while SMS is
        /// on.
        /// </summary>
        public bool isTradeInputAllEmpty()
        {
            if (isSmallWindowMode)
            {
                if (PriceMode == "0")
                {
                    if (!string.IsNullOrEmpty(Trade_TransAmt) || !string.IsNullOrEmpty(Trade_StayTransPrice) ||
                        (StayTrade_SMSConfirm && !string.IsNullOrEmpty(StayTrade_MobileNo)))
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
                if (!string.IsNullOrEmpty(Trade_TransAmt) || !string.IsNullOrEmpty(Trade_StayTransPrice) ||
                        (StayTrade_SMSConfirm && !string.IsNullOrEmpty(StayTrade_MobileNo))||(PicInputField != null && PicInputField.Count != 0))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Clearing the price through its setter also sets the max amount back to Visible, so a
        /// cleared form does not enforce an old max. The mobile number is cleared only while SMS is
        /// on.
        /// </summary>
        public void ClearTradeInput()
        {
            Trade_TransAmt = "";
            Trade_StayTransPrice = "";
            if (StayTrade_SMSConfirm)
            {
                StayTrade_MobileNo = "";
            }
            PicInputField.Clear();
            Trade_Reset = false;
        }
        #endregion

        #region 简洁模式重置商品
        public bool isSmallModeResetProduct = true;
        #endregion

        /// <summary>
        /// Stops quote refresh and cancels the subscription only if InitQuoteData made one, passing
        /// the market and product list in the last two arguments instead of the first two. It then
        /// clears and drops the shared product list, which also empties this instance's
        /// TradeProducts.
        /// </summary>
        public void DisposeViewModel()
        {
            if (m_QuoteTimer != null)
            {
                m_QuoteTimer.Stop();
                m_QuoteTimer = null;
            }
            if (m_IsRegQuote)
            {
                int registerResult = NativeMethods.Quote_Register("", "", GlobalValues.MarketType == "" ? "G3" : GlobalValues.MarketType, m_RegProductList);
                m_IsRegQuote = false;
                if (registerResult == 1)
                {
                    WriteRuntimeLog("调用方法[DisposeViewModel]异常。NativeMethods.Quote_Register返回值为1，取消订阅行情数据失败。");
                }
            }
            if (RealGoldValues.RealGoldTradeProducts != null)
            {
                RealGoldValues.RealGoldTradeProducts.Clear();
                RealGoldValues.RealGoldTradeProducts = null;
            }
        }

        /// <summary>
        /// Both log helpers prefix messages with the class name so that entries can be found in the
        /// shared runtime and trade logs.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[RealGoldViewModel] " + msg);
        }

        private void WriteTradeLog(string msg)
        {
            LogHelper.WriteTradeLog("[RealGoldViewModel] " + msg);
        }
        #endregion
    }


}
