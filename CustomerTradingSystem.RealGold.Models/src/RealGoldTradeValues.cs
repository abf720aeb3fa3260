/*
 * Holds the shared state and data shapes for the physical-gold trading screens: a static class of
 * writable settings and session values, a static class of fixed prompt texts in Chinese, and plain
 * models for tradable products, holdings, pending orders and live quotes. RealGoldValues fields
 * are public, static and, apart from QuotePage, not readonly, so every reader sees whatever value
 * was last assigned anywhere in the program. Quote is the only type here that reports changes:
 * each setter stores its value and then raises PropertyChanged with the property's own name, so a
 * bound view updates one field at a time. Most Quote text setters turn a null or empty value into
 * "--" before storing it.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.RealGold.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CustomerTradingSystem.RealGold.Models
{
    /// <summary>
    /// 实物金模块固定值集合类
    /// </summary>
    public static class RealGoldValues
    {
        /// <summary>
        /// Integer refresh setting; this code gives no unit for it. Because the field is static and
        /// not readonly, any code can change it at run time, and every later reader sees the new
        /// value.
        /// </summary>
        public static int QuoteRefreshTime = 30;

        /// <summary>
        /// A second refresh setting, kept apart from QuoteRefreshTime. Its unit is likewise not
        /// fixed by this code, so check how readers use it before changing the number.
        /// </summary>
        public static int QuoteRefreshTimeFromQuotas = 1000;

        /// <summary>
        /// Relative servlet path with a query string, used as the quote page address. It is the
        /// only string field here marked readonly, so it cannot be reassigned after the class is
        /// initialised.
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_RealGoldGetMarketCSOp&TranFlag=1";

        /// <summary>
        /// This field and the path and content fields after it start as string.Empty, not null.
        /// Code that reads them before anything assigns them gets an empty string and can test for
        /// it with string.IsNullOrEmpty.
        /// </summary>
        public static string MyProPage = string.Empty;

        public static string MyAcctInfo = string.Empty;

        public static string MyAcctBalancePath = string.Empty;

        public static string CountPricePath = string.Empty;

        public static string MakeDefaultPath = string.Empty;

        /// <summary>
        /// Like the other *Path fields above, it is plain shared text with no validation; whatever
        /// string is assigned is what every reader receives.
        /// </summary>
        public static string ExtractGoldPath = string.Empty;
        /// <summary>
        /// 手续费率
        /// </summary>
        public static string comTran = string.Empty;
         /// <summary>
        /// 手续费
        /// </summary>
        public static string messFee = string.Empty;
        /// <summary>
        /// 手续费名称
        /// </summary>
        public static string FeeName = string.Empty;
        /// <summary>
        /// 手机号码
        /// </summary>
        public static string mobilenum = string.Empty;
        /// <summary>
        /// 默认交易品种
        /// </summary>
        public static string RealGoldDefaultType = string.Empty;
        /// <summary>
        /// 卡号
        /// </summary>
        public static string cardNum = string.Empty;
     
        /// <summary>
        /// 提取实物金量(必输)
        /// </summary>
        public static string goldNum = string.Empty;
       
        /// <summary>
        /// 提取实物金时输入的金账号
        /// </summary>
        public static string goldACC = string.Empty;

        /// <summary>
        /// 客户金账户号
        /// </summary>
        public static string acctNum = string.Empty;

        /// <summary>
        /// These four page and activity fields start empty in the same way. Nothing in this file
        /// ties them to each other or to the path fields above.
        /// </summary>
        public static string MyResProActive = string.Empty;

        public static string MyRepealActive = string.Empty;

        public static string QueryResPage = string.Empty;

        public static string RepealPage = string.Empty;
        /// <summary>
        /// 页面刷新时间
        /// </summary>
        public static string refreshTime = string.Empty;

        /// <summary>
        /// DateTime.MinValue is the starting value, so comparing against DateTime.MinValue tells
        /// whether a trade date has been stored yet.
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;

        /// <summary>
        /// Starts empty, so showing it before anything assigns it shows a blank message.
        /// </summary>
        public static string realGoldTradeTimeErrorMsg = string.Empty;

        /// <summary>
        /// 涨跌停板限制提示
        /// </summary>
        public static string ChangeLimitTips = string.Empty;

        /// <summary>
        /// The flag is stored as text rather than as a bool and starts as "0". Readers compare
        /// strings, so writers and readers must agree on the exact spelling of the other value.
        /// </summary>
        public static string isShowProtocolExpiredTips = "0";

        /// <summary>
        /// The tip text is independent of the flag above: setting one leaves the other unchanged,
        /// and it starts as an empty literal.
        /// </summary>
        public static string ProtocolExpiredTips = "";

        /// <summary>
        /// Follows the same text-flag pattern as isShowProtocolExpiredTips, starting at "0".
        /// </summary>
        public static string isShowRiskExpiredTips = "0";

        /// <summary>
        /// Paired with isShowRiskExpiredTips in the same loose way: the flag and the text are
        /// separate fields and are set separately.
        /// </summary>
        public static string RiskExpiredTips = "";

        /// <summary>
        /// Starts as an empty list rather than null, so it can be enumerated or searched before any
        /// product is added. The field is writable, so code that kept a reference to the earlier
        /// list keeps seeing that list after the field is reassigned.
        /// </summary>
        public static List<RealGoldTradeProduct> RealGoldTradeProducts = new List<RealGoldTradeProduct>();
    }

    /// <summary>
    /// 实物金交易品种信息
    /// </summary>
    public class RealGoldTradeProduct
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prodcode { get; set; }

        /// <summary>
        /// 产品信息
        /// </summary>
        public string goldcontractNoList { get; set; }

        /// <summary>
        /// 品种名字
        /// </summary>
        public string prodName { get; set; }

        /// <summary>
        /// 最低交易数量
        /// </summary>
        public string singleLow { get; set; }

        /// <summary>
        /// 最高交易数量
        /// </summary>
        public string singleHigh { get; set; }

        /// <summary>
        /// 交易最小单位数量
        /// </summary>
        public string singleNum { get; set; }

        /// <summary>
        /// 报价单位
        /// </summary>
        public string PRICUNITCN { get; set; }

        /// <summary>
        /// 报价单位 代码
        /// </summary>
        public string PRICUNIT { get; set; }

        /// <summary>
        /// Stored as text without conversion, like every property of RealGoldTradeProduct. Even the
        /// numeric-looking limits singleLow, singleHigh and singleNum are strings, so any
        /// comparison against them needs parsing first.
        /// </summary>
        public string sswr { get; set; }

        /// <summary>
        /// 涨跌停板限制
        /// </summary>
        public string changeLimit { get; set; }
    }

    /// <summary>
    /// Fixed user-facing prompt texts, grouped by the query, check or operation that fails. Being
    /// static readonly, each is set once when the type initialises and cannot be reassigned.
    /// </summary>
    public static class RealGoldTipMessages
    {
        /// <summary>
        /// Failure messages for the queries of available funds, RMB and USD margin ratios, maximum
        /// tradable quantity and position data.
        /// </summary>
        public static readonly string SearchBalanceError = "查询可用资金失败";
        public static readonly string SearchRMBproportionError = "查询人民币保证金比例失败";
        public static readonly string SearchUSDproportionError = "查询美元保证金比例失败";
        public static readonly string GetMaxAmtError = "获取最多可交易数量失败";
        public static readonly string GetProDataError = "查询持仓数据失败";

        /// <summary>
        /// Quantity-entry messages: missing value, non-numeric value, negative value, too many
        /// decimal places, below the minimum order quantity, not a multiple of the minimum trading
        /// unit, invalid value, above the maximum tradable quantity, and above the maximum order
        /// quantity.
        /// </summary>
        public static readonly string Trade_CheckError1 = "请输入有效的交易数量！";
        public static readonly string Trade_CheckError2 = "数量必须为数字！";
        public static readonly string Trade_CheckError3 = "数量不能小于0！";
        /// <summary>
        /// The sentence stops at "cannot exceed" with no number, so it is incomplete on its own;
        /// the allowed count of decimal places has to be appended when it is shown.
        /// Trade_CheckError13 and Trade_CheckError17 end the same way.
        /// </summary>
        public static readonly string Trade_CheckError4 = "输入的交易数量小数点右边的位数不能超过";
        public static readonly string Trade_CheckError5 = "您输入的委托数量应大于或等于最低委托数量，请重新输入。";
        public static readonly string Trade_CheckError6 = "您输入的委托数量不符合最小交易单位的要求，请重新输入。";
        public static readonly string Trade_CheckError7 = "您输入的委托数量无效！";
        public static readonly string Trade_CheckError8 = "您输入的委托数量大于最多可交易数量，请重新输入。";
        public static readonly string Trade_CheckError9 = "您输入的委托数量应小于或等于最高委托数量，请重新输入。";

        /// <summary>
        /// Order-price messages repeating the first four quantity checks: missing, non-numeric,
        /// negative, and too many decimal places.
        /// </summary>
        public static readonly string Trade_CheckError10 = "请输入有效的委托价格！";
        public static readonly string Trade_CheckError11 = "委托价格必须为数字！";
        public static readonly string Trade_CheckError12 = "输入的委托价格不能小于0！";
        public static readonly string Trade_CheckError13 = "输入的委托价格小数点右边的位数不能超过";

        /// <summary>
        /// The same four checks, worded for the stop-loss order price.
        /// </summary>
        public static readonly string Trade_CheckError14 = "请输入有效的止损挂单价格！";
        public static readonly string Trade_CheckError15 = "止损挂单价格必须为数字！";
        public static readonly string Trade_CheckError16 = "输入的止损挂单价格不能小于0！";
        public static readonly string Trade_CheckError17 = "输入的止损挂单价格小数点右边的位数不能超过";

        /// <summary>
        /// Mobile-number prompts: the first asks for a number, the second asks for a correct one.
        /// </summary>
        public static readonly string Trade_CheckError18 = "请您输入手机号码！";
        public static readonly string Trade_CheckError19 = "请您输入正确的手机号码！";

        /// <summary>
        /// Generic message for a failed order placement.
        /// </summary>
        public static readonly string Trade_Error1 = "下单失败";

        /// <summary>
        /// Timeout message; its text asks the user to resubmit and, if unsure, to check the balance
        /// or today's details.
        /// </summary>
        public static readonly string Trade_Error2 = "交易超时，请重新提交。如有疑问，请您查询余额或今日明细！";

        /// <summary>
        /// Failure messages for closing a position and for delivery of a product that does not
        /// allow it.
        /// </summary>
        public static readonly string Pro_Error1 = "平仓失败";

        public static readonly string Pro_Error2 = "当前品种不允许进行交割";

        /// <summary>
        /// Failure messages for cancelling a pending order and for withdrawing gold; Pro_Error3 is
        /// declared after ResPro_Error1, which has no effect on either value.
        /// </summary>
        public static readonly string ResPro_Error1 = "撤销挂单失败";

        public static readonly string Pro_Error3 = "提金失败";

        /// <summary>
        /// Failure message for switching the small window.
        /// </summary>
        public static readonly string SmallWindowChange_Error = "小窗切换失败";
    }
    #region MyPro

    /// <summary>
    /// 我的持仓
    /// </summary>
    public class MyPro
    {
        /// <summary>
        /// 持仓码
        /// </summary>
        public string INSTID { get; set; }

        /// <summary>
        /// 可用数量
        /// </summary>
        public string AVLSTORG { get; set; }

    }
    #endregion



    #region Quote

    /// <summary>
    /// 实时管理页面显示类
    /// </summary>
    public class Quote : INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// 实时管理页面显示类初始化
        /// </summary>
        public Quote() { }

        /// <summary>
        /// 实时管理页面显示类初始化
        /// </summary>
        public Quote(string prodcode, string instname, string midprice, string updownValue, string updown,
                     string volume, string openprice, string lstclose, string highprice, string lowprice,
                     string quotaTime,
                     string bid1, string ask1,
                     string bid2, string ask2,
                     string bid3, string ask3,
                     string bid4, string ask4,
                     string bid5, string ask5,
                     string bidlot1, string asklot1,
                     string bidlot2, string asklot2,
                     string bidlot3, string asklot3,
                     string bidlot4, string asklot4,
                     string bidlot5, string asklot5,
                     string yscloseprice, string ystotprice, string turnover, string posi, string AVERAGE)
        {
            // Assigns through the properties rather than the backing fields, so the "--" rule
            // applies and PropertyChanged is raised for each of the 36 arguments. For example,
            // passing "" as midprice stores "--". No handler can be attached while the constructor
            // runs, so those events reach no one.
            this.prodcode = prodcode;
            this.instname = instname;
            this.midprice = midprice;
            this.updownValue = updownValue;
            this.updown = updown;
            this.volume = volume;
            this.openprice = openprice;
            this.lstclose = lstclose;
            this.highprice = highprice;
            this.lowprice = lowprice;
            this.quotaTime = quotaTime;

            // Bid and ask prices are assigned level by level in pairs. The order has no effect on
            // the result, because each setter touches only its own field.
            this.bid1 = bid1;
            this.ask1 = ask1;

            this.bid2 = bid2;
            this.ask2 = ask2;

            this.bid3 = bid3;
            this.ask3 = ask3;

            this.bid4 = bid4;
            this.ask4 = ask4;

            this.bid5 = bid5;
            this.ask5 = ask5;

            // Lot sizes follow the same pairing as the prices above, one setter per side per
            // level.
            this.bidlot1 = bidlot1;
            this.asklot1 = asklot1;

            this.bidlot2 = bidlot2;
            this.asklot2 = asklot2;

            this.bidlot3 = bidlot3;
            this.asklot3 = asklot3;

            this.bidlot4 = bidlot4;
            this.asklot4 = asklot4;

            this.bidlot5 = bidlot5;
            this.asklot5 = asklot5;

            // The last five arguments are the daily statistics. Each of them also gets the "--"
            // substitution when the value is empty.
            this.yscloseprice = yscloseprice;
            this.ystotprice = ystotprice;
            this.turnover = turnover;
            this.posi = posi;
            this.AVERAGE = AVERAGE;
        }

        #endregion region

        #region 产品信息

        /// <summary>
        /// Field initialisers leave the text fields empty rather than "--". A Quote made with the
        /// parameterless constructor therefore shows empty values until each property is set.
        /// </summary>
        private string m_instname = string.Empty;

        /// <summary>
        /// 品种名称
        /// </summary>
        public string instname
        {
            get { return m_instname; }
            set
            {
                // Stored exactly as given, with no "--" substitution, so null or empty stays as it
                // is. prodcode and updownValue behave the same way.
                m_instname = value;
                OnPropertyChanged("instname");
            }
        }

        private string m_prodcode = string.Empty;

        /// <summary>
        /// 品种代码
        /// </summary>
        public string prodcode
        {
            get { return m_prodcode; }
            set
            {
                m_prodcode = value;
                OnPropertyChanged("prodcode");
            }
        }

        private string m_midprice = string.Empty;

        /// <summary>
        /// 品种现价
        /// </summary>
        public string midprice
        {
            get { return m_midprice; }
            set 
            {
                // Null and empty both become "--", so the getter never returns null after a set.
                // For example, setting null stores "--". A string of spaces is not empty and is
                // stored unchanged. The price, depth and statistics setters below follow the same
                // rule.
                if (string.IsNullOrEmpty(value))
                {
                    m_midprice = "--";
                }
                else
                {
                    m_midprice = value;
                }
                // No comparison with the old value is made, so the event fires even when the same
                // value is set again.
                OnPropertyChanged("midprice");
            }
        }

        private string m_updownValue = string.Empty;

        /// <summary>
        /// 涨跌值
        /// </summary>
        public string updownValue
        {
            get { return m_updownValue; }
            set
            {
                // Unlike updown just below, an empty change value is kept empty rather than shown
                // as "--".
                m_updownValue = value;
                OnPropertyChanged("updownValue");
            }
        }

        private string m_updown = string.Empty;

        /// <summary>
        /// 品种涨幅
        /// </summary>
        public string updown
        {
            get { return m_updown; }
            set
            {
                // An empty change percentage is stored as "--". It is the percentage counterpart
                // of updownValue, but the two fields are set separately.
                if (string.IsNullOrEmpty(value))
                {
                    m_updown = "--";
                }
                else
                {
                    m_updown = value;
                }
                OnPropertyChanged("updown");
            }
        }

        private string m_volume = string.Empty;

        /// <summary>
        /// 成交量
        /// </summary>
        public string volume
        {
            get { return m_volume; }
            set
            {
                // Volume stays as text. After substitution, "--" will not parse as a number, so
                // any arithmetic on it must handle that value.
                if (string.IsNullOrEmpty(value))
                {
                    m_volume = "--";
                }
                else
                {
                    m_volume = value;
                }
                OnPropertyChanged("volume");
            }
        }

        private string m_openprice = string.Empty;

        /// <summary>
        /// 开盘价
        /// </summary>
        public string openprice
        {
            get { return m_openprice; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_openprice = "--";
                }
                else
                {
                    m_openprice = value;
                }
                OnPropertyChanged("openprice");
            }
        }

        private string m_lstclose = string.Empty;

        /// <summary>
        /// 昨收盘价
        /// </summary>
        public string lstclose
        {
            get { return m_lstclose; }
            set
            {
                // lstclose and yscloseprice are separate fields filled from separate constructor
                // arguments. Nothing in this class keeps them equal.
                if (string.IsNullOrEmpty(value))
                {
                    m_lstclose = "--";
                }
                else
                {
                    m_lstclose = value;
                }
                OnPropertyChanged("lstclose");
            }
        }

        private string m_highprice = string.Empty;

        /// <summary>
        /// 最高价
        /// </summary>
        public string highprice
        {
            get { return m_highprice; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_highprice = "--";
                }
                else
                {
                    m_highprice = value;
                }
                OnPropertyChanged("highprice");
            }
        }

        private string m_lowprice = string.Empty;

        /// <summary>
        /// 最低价
        /// </summary>
        public string lowprice
        {
            get
            { 
                return m_lowprice; 
            }
            set
            {
                // Same "--" rule as highprice. No check ensures that lowprice is not above
                // highprice.
                if (string.IsNullOrEmpty(value))
                {
                    m_lowprice = "--";
                }
                else
                {
                    m_lowprice = value;
                }
                OnPropertyChanged("lowprice");
            }
        }

        private string m_quotaTime = string.Empty;

        /// <summary>
        /// 行情时间
        /// </summary>
        public string quotaTime
        {
            get
            {
                return m_quotaTime;
            }
            set
            {
                // The time is kept as the raw text received, with no parsing or format check, and
                // "--" when empty.
                if (string.IsNullOrEmpty(value))
                {
                    m_quotaTime = "--";
                }
                else
                {
                    m_quotaTime = value;
                }
                OnPropertyChanged("quotaTime");
            }
        }

        private string m_bid1 = string.Empty;

        /// <summary>
        /// 买1
        /// </summary>
        public string bid1
        {
            get
            {
                return m_bid1;
            }
            set
            {
                // Depth levels 1 to 5 on each side each have a price setter and a lot setter, all
                // using the "--" rule, so a partially filled order book shows placeholders for the
                // missing levels.
                if (string.IsNullOrEmpty(value))
                {
                    m_bid1 = "--";
                }
                else
                {
                    m_bid1 = value;
                }
                OnPropertyChanged("bid1");
            }
        }

        private string m_bid2 = string.Empty;

        /// <summary>
        /// 买2
        /// </summary>
        public string bid2
        {
            get { return m_bid2; }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid2 = "--";
                }
                else
                {
                    m_bid2 = value;
                }
                OnPropertyChanged("bid2");
            }
        }

        private string m_bid3 = string.Empty;

        /// <summary>
        /// 买3
        /// </summary>
        public string bid3
        {
            get { return m_bid3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid3 = "--";
                }
                else
                {
                    m_bid3 = value;
                }
                OnPropertyChanged("bid3");
            }
        }

        private string m_bid4 = string.Empty;

        /// <summary>
        /// 买4
        /// </summary>
        public string bid4
        {
            get { return m_bid4; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid4 = "--";
                }
                else
                {
                    m_bid4 = value;
                }
                OnPropertyChanged("bid4");
            }
        }

        private string m_bid5 = string.Empty;

        /// <summary>
        /// 买5
        /// </summary>
        public string bid5
        {
            get { return m_bid5; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bid5 = "--";
                }
                else
                {
                    m_bid5 = value;
                }
                OnPropertyChanged("bid5");
            }
        }

        private string m_ask1 = string.Empty;

        /// <summary>
        /// 卖1
        /// </summary>
        public string ask1
        {
            get 
            {
                return m_ask1; 
            }
            set
            {
                // The ask side mirrors the bid side setter for setter, each raising its own
                // property name.
                if (string.IsNullOrEmpty(value))
                {
                    m_ask1 = "--";
                }
                else
                {
                    m_ask1 = value;
                }
                OnPropertyChanged("ask1");
            }
        }

        private string m_ask2 = string.Empty;

        /// <summary>
        /// 卖2
        /// </summary>
        public string ask2
        {
            get { return m_ask2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask2 = "--";
                }
                else
                {
                    m_ask2 = value;
                }
                OnPropertyChanged("ask2");
            }
        }

        private string m_ask3 = string.Empty;

        /// <summary>
        /// 卖3
        /// </summary>
        public string ask3
        {
            get { return m_ask3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask3 = "--";
                }
                else
                {
                    m_ask3 = value;
                }
                OnPropertyChanged("ask3");
            }
        }

        private string m_ask4 = string.Empty;

        /// <summary>
        /// 卖4
        /// </summary>
        public string ask4
        {
            get { return m_ask4; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask4 = "--";
                }
                else
                {
                    m_ask4 = value;
                }
                OnPropertyChanged("ask4");
            }
        }

        private string m_ask5 = string.Empty;

        /// <summary>
        /// 卖5
        /// </summary>
        public string ask5
        {
            get { return m_ask5; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_ask5 = "--";
                }
                else
                {
                    m_ask5 = value;
                }
                OnPropertyChanged("ask5");
            }
        }

        private string m_bidlot1 = string.Empty;

        /// <summary>
        /// 买1量
        /// </summary>
        public string bidlot1
        {
            get { return m_bidlot1; }
            set 
            {
                // Lots are text. A level that arrived empty reads back as "--", so totals across
                // levels need to skip entries that do not parse.
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot1 = "--";
                }
                else
                {
                    m_bidlot1 = value;
                }
                OnPropertyChanged("bidlot1");
            }
        }

        private string m_bidlot2 = string.Empty;

        /// <summary>
        /// 买2量
        /// </summary>
        public string bidlot2
        {
            get { return m_bidlot2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot2 = "--";
                }
                else
                {
                    m_bidlot2 = value;
                }
                OnPropertyChanged("bidlot2");
            }
        }

        private string m_bidlot3 = string.Empty;

        /// <summary>
        /// 买3量
        /// </summary>
        public string bidlot3
        {
            get { return m_bidlot3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot3 = "--";
                }
                else
                {
                    m_bidlot3 = value;
                }
                OnPropertyChanged("bidlot3");
            }
        }

        private string m_bidlot4 = string.Empty;

        /// <summary>
        /// 买4量
        /// </summary>
        public string bidlot4
        {
            get { return m_bidlot4; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot4 = "--";
                }
                else
                {
                    m_bidlot4 = value;
                }
                OnPropertyChanged("bidlot4");
            }
        }

        private string m_bidlot5 = string.Empty;

        /// <summary>
        /// 买5量
        /// </summary>
        public string bidlot5
        {
            get { return m_bidlot5; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_bidlot5 = "--";
                }
                else
                {
                    m_bidlot5 = value;
                }
                OnPropertyChanged("bidlot5");
            }
        }

        private string m_asklot1 = string.Empty;

        /// <summary>
        /// 卖1量
        /// </summary>
        public string asklot1
        {
            get { return m_asklot1; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot1 = "--";
                }
                else
                {
                    m_asklot1 = value;
                }
                OnPropertyChanged("asklot1");
            }
        }

        private string m_asklot2 = string.Empty;

        /// <summary>
        /// 卖2量
        /// </summary>
        public string asklot2
        {
            get { return m_asklot2; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot2 = "--";
                }
                else
                {
                    m_asklot2 = value;
                }
                OnPropertyChanged("asklot2");
            }
        }

        private string m_asklot3 = string.Empty;

        /// <summary>
        /// 卖3量
        /// </summary>
        public string asklot3
        {
            get { return m_asklot3; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot3 = "--";
                }
                else
                {
                    m_asklot3 = value;
                }
                OnPropertyChanged("asklot3");
            }
        }

        private string m_asklot4 = string.Empty;

        /// <summary>
        /// 卖4量
        /// </summary>
        public string asklot4
        {
            get { return m_asklot4; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot4 = "--";
                }
                else
                {
                    m_asklot4 = value;
                }
                OnPropertyChanged("asklot4");
            }
        }

        private string m_asklot5 = string.Empty;

        /// <summary>
        /// 卖5量
        /// </summary>
        public string asklot5
        {
            get { return m_asklot5; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_asklot5 = "--";
                }
                else
                {
                    m_asklot5 = value;
                }
                OnPropertyChanged("asklot5");
            }
        }

        private string m_yscloseprice = string.Empty;

        /// <summary>
        /// 昨日收盘价
        /// </summary>
        public string yscloseprice
        {
            get { return m_yscloseprice; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    m_yscloseprice = "--";
                }
                else
                {
                    m_yscloseprice = value;
                }
                OnPropertyChanged("yscloseprice");
            }
        }

        private string m_ystotprice = string.Empty;

        /// <summary>
        /// 昨日结算价
        /// </summary>
        public string ystotprice
        {
            get { return m_ystotprice; }
            set
            {
                // The previous settlement price follows the same rule. It is independent of both
                // closing-price fields.
                if (string.IsNullOrEmpty(value))
                {
                    m_ystotprice = "--";
                }
                else
                {
                    m_ystotprice = value;
                }
                OnPropertyChanged("ystotprice");
            }
        }

        private string m_turnover = string.Empty;

        /// <summary>
        /// 成交额
        /// </summary>
        public string turnover
        {
            get { return m_turnover; }
            set
            {
                // Turnover is kept as received, with no unit or scaling applied.
                if (string.IsNullOrEmpty(value))
                {
                    m_turnover = "--";
                }
                else
                {
                    m_turnover = value;
                }
                OnPropertyChanged("turnover");
            }
        }

        private string m_posi = string.Empty;

        /// <summary>
        /// 持仓量
        /// </summary>
        public string posi
        {
            get { return m_posi; }
            set
            {
                // Open interest follows the same text-and-placeholder rule as volume.
                if (string.IsNullOrEmpty(value))
                {
                    m_posi = "--";
                }
                else
                {
                    m_posi = value;
                }
                OnPropertyChanged("posi");
            }
        }

        private string m_AVERAGE = string.Empty;

        /// <summary>
        /// 均价
        /// </summary>
        public string AVERAGE
        {
            get { return m_AVERAGE; }
            set
            {
                // The average price is stored as given and is not computed from turnover and
                // volume here.
                if (string.IsNullOrEmpty(value))
                {
                    m_AVERAGE = "--";
                }
                else
                {
                    m_AVERAGE = value;
                }
                OnPropertyChanged("AVERAGE");
            }
        }

        /// <summary>
        /// Starts as null because it has no initialiser, unlike the text fields above.
        /// </summary>
        private Products m_CurrentProduct;

        /// <summary>
        /// 当前产品
        /// </summary>
        public Products CurrentProduct
        {
            get { return m_CurrentProduct; }
            set
            {
                // Replacing the reference raises CurrentProduct. Changes made inside the
                // referenced Products object do not raise anything on this Quote.
                m_CurrentProduct = value;
                OnPropertyChanged("CurrentProduct");
            }
        }

        /// <summary>
        /// Starts as false. The setter accepts any value and always raises IsLock.
        /// </summary>
        private bool m_IsLock;

        public bool IsLock
        {
            get { return m_IsLock; }
            set
            {
                m_IsLock = value;
                OnPropertyChanged("IsLock");
            }
        }

        /// <summary>
        /// Has no initialiser, so it starts null rather than empty. Its setter stores null or empty
        /// unchanged, unlike the market-data setters.
        /// </summary>
        private string m_TransAmt;

        public string TransAmt
        {
            get { return m_TransAmt; }
            set
            {
                m_TransAmt = value;
                OnPropertyChanged("TransAmt");
            }
        }

        private string m_InputAmtTipMsg = string.Empty;
        /// <summary>
        /// 输入的交易量提示
        /// </summary>
        public string InputAmtTipMsg
        {
            get
            {
                return m_InputAmtTipMsg;
            }
            set
            {
                // The tip text is stored as given, with no "--" substitution. It starts empty.
                m_InputAmtTipMsg = value;
                OnPropertyChanged("InputAmtTipMsg");
            }
        }

        /// <summary>
        /// 交易频率
        /// </summary>
        private int m_Trade_ProPre;

        /// <summary>
        /// 交易频率
        /// </summary>
        public int Trade_ProPre
        {
            get
            {
                return m_Trade_ProPre;
            }
            set
            {
                // Starts at 0 and accepts any int, including negative values; no range check is
                // made.
                m_Trade_ProPre = value;
                OnPropertyChanged("Trade_ProPre");
            }
        }

        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Raised by every setter in this class, with the property name passed as a string literal.
        /// If a property is renamed but its literal is not, listeners keep receiving the old name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null dereference. With no subscribers the method does
            // nothing.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // The sender is this Quote, so a single handler attached to many quotes can tell
                // which one changed.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        #endregion

    }

    #endregion

    #region MyResPro

    /// <summary>
    /// 我的挂单
    /// </summary>
    public class MyResPro
    {
        /// <summary>
        /// 委托号
        /// </summary>
        public string commissionNum { get; set; }

    }

    #endregion
}
