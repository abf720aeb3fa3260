/*
 * Holds process-wide forex session state and the plain data types it is filled from. ForexValues
 * is a static class of mutable public fields, so any code that assigns one changes what every
 * other reader sees. Strings start empty, TradeDate starts at DateTime.MinValue and the
 * collections start empty, and readers see these defaults until something assigns them. The
 * classes below are string-property holders for products, currencies, order-validity times and
 * query results. ForexStayType is mapped for data-contract serialization, and ForexStayTime sorts
 * by its numeric ID.
 */
using System;
using System.Collections.Generic;

namespace CustomerTradingSystem.Forex.Models
{
    public static class ForexValues
    {
        /// <summary>
        /// 行情实时刷新的时间单位(秒)
        /// </summary>
        public static int QuoteRefreshTime = 30;
        public static int QuoteRefreshTimeFromQuotas = 1000;
        /// <summary>
        /// 查询行情的地址
        /// </summary>
        public static readonly string QuotePage = "/servlet/ICBCINBSReqServlet?dse_operationName=ptt_ForeignQueryRateCSOp";

        /// <summary>
        /// DateTime.MinValue is the starting value, so comparing against it tells whether a trade
        /// date has been assigned yet.
        /// </summary>
        public static DateTime TradeDate = DateTime.MinValue;

        /// <summary>
        /// These page addresses and texts start as empty strings. Unlike QuotePage they are not
        /// readonly, so they can be replaced at run time.
        /// </summary>
        public static string MyProPage = string.Empty;
        public static string MyAcctInfoPage = string.Empty;
        public static string CountPricePage = string.Empty;
        public static string immTran = string.Empty;
        public static string comTran = string.Empty;
        public static string Fee = string.Empty;
        public static string FeeName = string.Empty;

        public static string MobileNo = string.Empty;
        public static string ForexCard = string.Empty;
        public static string ForexAcctNo = string.Empty;

        public static string OpenDate = string.Empty;
        /// <summary>
        /// 是否是外汇黑名单客户
        /// </summary>
        public static string isFxBlackList = string.Empty;
        /// <summary>
        /// 对应当前持仓的交易模式
        /// </summary>
        public static string MyProActive = string.Empty;
        /// <summary>
        /// 对应已完成挂单查询的交易模式
        /// </summary>
        public static string MyResProActive = string.Empty;
        /// <summary>
        /// 对应已止损止盈查询的交易模式
        /// </summary>
        public static string MyRepealActive = string.Empty;
        /// <summary>
        /// 对应待成交挂单查询的交易模式
        /// </summary>
        public static string MyResProWait = string.Empty;
        /// <summary>
        /// 货币单位
        /// </summary>
        public static string ComUnite = string.Empty;

        /// <summary>
        /// 挂单查询页面
        /// </summary>
        public static string QueryResPage = string.Empty;

        /// <summary>
        /// 查询已成交止损止盈页面
        /// </summary>
        public static string RepealPage = string.Empty;

        /// <summary>
        /// 绑卡账户状态，'1'-正常  '2'-冻结  '4'-挂失  '9'-销户
        /// </summary>
        public static string investAcctStat = string.Empty;


        /// <summary>
        /// 跳转至申请签约页面的提示
        /// </summary>
        public static string SignAgreementTips = string.Empty;
        //跳转至申请签约页面的地址
        public static string SignAgreementPage = string.Empty;

        public static string ComAllType = string.Empty;

        public static string DefaultBuy = string.Empty;
        public static string DefaultSell = string.Empty;
        public static string BaseCurrs = string.Empty;
        public static string CashSigns = string.Empty;

        public static string AllEntrustTime = string.Empty;

        public static string ForeignTipsSwitch = string.Empty;

        /// <summary>
        /// Each list and dictionary is created once at type initialisation and then shared. Add or
        /// Clear changes the shared instance. Because the fields are not readonly, assigning a new
        /// instance replaces it for every reader. Dictionary keys use the default case-sensitive
        /// ordinal string comparison, so "usd" and "USD" would be two distinct keys.
        /// </summary>
        public static List<ForexTradeProduct> ForexTradeProducts = new List<ForexTradeProduct>();
        public static List<ForexCurrType> ForexCurrTypes = new List<ForexCurrType>();
        public static List<ComTypeIcoll> ForexComTypeIcoll = new List<ComTypeIcoll>();
        public static List<ForexStayType> ForexStayTypes = new List<ForexStayType>();
        public static Dictionary<string, string> DicComAllType = new Dictionary<string, string>();
        public static Dictionary<string, string> DicAllEntrustTime = new Dictionary<string, string>();

    }

    /// <summary>
    /// 交易产品实体
    /// </summary>
    public class ForexTradeProduct
    {
        /// <summary>
        /// All product values, including the limit and step entries, are kept as strings; nothing
        /// in this class converts or checks them.
        /// </summary>
        public string procode { get; set; }

        public string currs { get; set; }

        public string prosswr { get; set; }

        public string tradeTime { get; set; }

        public string limit_ins_buy { get; set; }

        public string limit_com_buy { get; set; }

        public string step_ins_buy { get; set; }

        public string step_com_buy { get; set; }

        public string limit_ins_sell { get; set; }

        public string limit_com_sell { get; set; }

        public string step_ins_sell { get; set; }

        public string step_com_sell { get; set; }

    }

    /// <summary>
    /// 交易币种
    /// </summary>
    public class ForexCurrType
    {
        public string currType { get; set; }

        public string currCNName { get; set; }

        public string currENName { get; set; }

        public string sswr { get; set; }

    }

    public class ForexPreferential
    {
        public string currType { get; set; }

        public string level { get; set; }

        public string selectText { get; set; }

        public string msg { get; set; }

    }
    /// <summary>
    /// 存储亲自交易选择的币种对有效挂单时间
    /// </summary>
    public class ComTypeIcoll
    {
        /// <summary>
        /// These property names are the same as the data-member names given on ForexStayType below.
        /// </summary>
        public string comType { get; set; }

        public string comName { get; set; }

        public string entrustTime { get; set; }

        public string addEntrustTime { get; set; }

    }

    /// <summary>
    /// A data-contract serializer handles only the members marked DataMember, and it writes and
    /// reads each one under the Name given. So StayTypeID travels as comType, StayTypeDisplay as
    /// comName, StayTime as entrustTime and AddStayTime as addEntrustTime. These are the same names
    /// that ComTypeIcoll uses for its properties.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class ForexStayType
    {
        [System.Runtime.Serialization.DataMemberAttribute(Name = "comType")]
        public string StayTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "comName")]
        public string StayTypeDisplay { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "entrustTime")]
        public string StayTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "addEntrustTime")]
        public string AddStayTime { get; set; }

    }

    /// <summary>
    /// 返佣的交易时间
    /// </summary>
    public class ForexStayTime:IComparable
    {
        /// <summary>
        /// Stores both arguments unchanged; neither is checked, so a non-numeric id only fails
        /// later when CompareTo parses it.
        /// </summary>
        public ForexStayTime(string id, string display)
        {
            this.StayTimeID = id;
            this.StayTimeDisplay = display;
        }

        public string StayTimeID
        {
            get;set;
        }

        public string StayTimeDisplay
        {
            get; set;
        }

        /// <summary>
        /// Orders by the integer value of StayTimeID, parsing both IDs on each comparison, which
        /// lets List.Sort or Array.Sort work without a separate comparer. For example, IDs "5" and
        /// "10" give 5 &lt; 10, so the result is -1; plain string ordering would instead put "10"
        /// first. A non-numeric ID throws FormatException, and a value outside the int range throws
        /// OverflowException. Passing an object that is not a ForexStayTime throws
        /// InvalidCastException, and passing null throws NullReferenceException when its StayTimeID
        /// is read.
        /// </summary>
        public int CompareTo(object st)
        {
            if (int.Parse(this.StayTimeID) > int.Parse(((ForexStayTime)st).StayTimeID))
            {
                return 1;
            }
            else if (int.Parse(this.StayTimeID) < int.Parse(((ForexStayTime)st).StayTimeID))
            {
                return -1;
            }
            else {
                return 0;
            }
        }

    }

    /// <summary>
    /// 返佣的交易类型
    /// </summary>
    public class ForexOrderType
    {
        public ForexOrderType(string id, string display)
        {
            this.ForexOrderTypeID = id;
            this.ForexOrderTypeDisplay = display;
        }
        public string ForexOrderTypeID { get; set; }
        public string ForexOrderTypeDisplay { get; set; }
    }

    /// <summary>
    /// 外汇核心出参
    /// </summary>
   public class MyPro
    {
        /// <summary>
        /// Currency, sign and amount are held as strings; no parsing or validation happens here.
        /// </summary>
        public string currType { get; set; }
        public string cashSign { get; set; }
        public string amt { get; set; }
    }


  public  class MyResPro
    {
      public string serialNum { get; set; }
      public string strustNo { get; set; }
    }
}
