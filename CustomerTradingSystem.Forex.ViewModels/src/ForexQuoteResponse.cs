/*
 * Defines seven separate response classes that carry the outcome of forex trading steps. Each
 * class is a mutable holder: private fields behind public get/set properties, with no
 * constructors, logic or validation, so every member reads as null until a caller assigns it.
 * Every class starts with the same TradeFlag, ErrorCode, ErrorMsg and ActionPage strings. The
 * remaining members are step-specific strings and, in ForexTradeLongResponse and
 * ForexQuoteResponse, lists of model types. The classes neither reference nor inherit from one
 * another, so data moves between them only through code that copies it.
 */
using CustomerTradingSystem.Forex.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.Forex.ViewModels
{
    //待交易响应
    public class ForexTradeLongResponse
    {
        /// <summary>
        /// Each property here wraps a private field. The getter returns whatever was last assigned
        /// and the setter stores it unchanged, with no parsing, trimming or checks.
        /// </summary>
        private string tradeFlag;

        /// <summary>
        /// TradeFlag, ErrorCode, ErrorMsg and ActionPage are independent strings, so nothing here
        /// ties a given flag value to whether ErrorCode or ErrorMsg is filled; readers must check
        /// each one.
        /// </summary>
        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }


        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        /// <summary>
        /// Dates and times such as this one, AllEntrustTime and refreshTime are stored as text. Any
        /// format or range has to be enforced by whoever fills or reads the value.
        /// </summary>
        private string tradeDate;

        public string TradeDate
        {
            set { tradeDate = value; }
            get { return tradeDate; }
        }

        private string myProPage;

        public string MyProPage
        {
            set { myProPage = value; }
            get { return myProPage; }
        }

        private string myAcctInfo;

        public string MyAcctInfo
        {
            set { myAcctInfo = value; }
            get { return myAcctInfo; }
        }

        private string countPricePath;

        public string CountPricePath
        {
            set { countPricePath = value; }
            get { return countPricePath; }
        }

        /// <summary>
        /// The backing field carries a Value suffix because the property below is spelled in lower
        /// case. A field named immTran would clash with it, since C# rejects two members of one
        /// class with the same name.
        /// </summary>
        private string immTranValue;

        /// <summary>
        /// The lowercase spelling is the public member name, and C# is case-sensitive. Callers must
        /// use exactly immTran, and renaming it breaks every reference; the same holds for comTran,
        /// isFxBlackList, refreshTime and isLoadForeignTwoAcct.
        /// </summary>
        public string immTran
        {
            set { immTranValue = value; }
            get { return immTranValue; }
        }

        private string comTranValue;

        public string comTran
        {
            set { comTranValue = value; }
            get { return comTranValue; }
        }

        private string allEntrustTime;

        public string AllEntrustTime
        {
            set { allEntrustTime = value; }
            get { return allEntrustTime; }
        }

        /// <summary>
        /// Amounts are kept as strings, so arithmetic or comparison needs an explicit parse by the
        /// caller. A non-numeric or empty value is accepted as assigned.
        /// </summary>
        private string foreignSMSfeeAmount;

        public string ForeignSMSfeeAmount
        {
            set { foreignSMSfeeAmount = value; }
            get { return foreignSMSfeeAmount; }
        }

        private string feeName;

        public string FeeName
        {
            set { feeName = value; }
            get { return feeName; }
        }

        /// <summary>
        /// The phone number, card number and account opening date are held exactly as assigned; the
        /// class neither masks nor formats them.
        /// </summary>
        private string foreignTwoMobilePhone;

        public string ForeignTwoMobilePhone
        {
            set { foreignTwoMobilePhone = value; }
            get { return foreignTwoMobilePhone; }
        }

        private string foreignTwoCardNum;

        public string ForeignTwoCardNum
        {
            set { foreignTwoCardNum = value; }
            get { return foreignTwoCardNum; }
        }

        private string foreignTwoAcctOpenDate;

        public string ForeignTwoAcctOpenDate
        {
            set { foreignTwoAcctOpenDate = value; }
            get { return foreignTwoAcctOpenDate; }
        }

        private string isFxBlackListValue;

        /// <summary>
        /// Flag-like members such as this one, isLoadForeignTwoAcct and ForeignTipsSwitch are
        /// strings, not bools. Any text can be stored, and the meaning of each value lies with the
        /// code that sets and reads it.
        /// </summary>
        public string isFxBlackList
        {
            set { isFxBlackListValue = value; }
            get { return isFxBlackListValue; }
        }

        private string myProActive;

        public string MyProActive
        {
            set { myProActive = value; }
            get { return myProActive; }
        }

        private string myResProActive;

        public string MyResProActive
        {
            set { myResProActive = value; }
            get { return myResProActive; }
        }

        private string myRepealActive;

        public string MyRepealActive
        {
            set { myRepealActive = value; }
            get { return myRepealActive; }
        }

        private string myResProWait;

        public string MyResProWait
        {
            set { myResProWait = value; }
            get { return myResProWait; }
        }

        private string comUnite;

        public string ComUnite
        {
            set { comUnite = value; }
            get { return comUnite; }
        }

        private string queryResPage;

        public string QueryResPage
        {
            set { queryResPage = value; }
            get { return queryResPage; }
        }

        private string repealPage;

        public string RepealPage
        {
            set { repealPage = value; }
            get { return repealPage; }
        }

        private string comAllType;

        public string ComAllType
        {
            set { comAllType = value; }
            get { return comAllType; }
        }

        private string refreshTimeValue;

        public string refreshTime
        {
            set { refreshTimeValue = value; }
            get { return refreshTimeValue; }
        }

        /// <summary>
        /// List properties store and return the same reference. Assigning a list does not copy it,
        /// and adding or removing items through the getter changes the list held here for everyone
        /// sharing it. Until assigned they are null, not empty.
        /// </summary>
        private List<ForexTradeProduct> proIcoll;

        public List<ForexTradeProduct> ProIcoll
        {
            set { proIcoll = value; }
            get { return proIcoll; }
        }

        private List<ForexCurrType> currTypeIcoll;

        public List<ForexCurrType> CurrTypeIcoll
        {
            set { currTypeIcoll = value; }
            get { return currTypeIcoll; }
        }

        private List<ComTypeIcoll> comTypeIcoll;

        public List<ComTypeIcoll> ComTypeIcoll
        {
            set { comTypeIcoll = value; }
            get { return comTypeIcoll; }
        }

        private string isLoadForeignTwoAcctValue;

        public string isLoadForeignTwoAcct
        {
            set { isLoadForeignTwoAcctValue = value; }
            get { return isLoadForeignTwoAcctValue; }
        }

        private string foreignTwoTips;

        public string ForeignTwoTips
        {
            set { foreignTwoTips = value; }
            get { return foreignTwoTips; }
        }

        private string foreignOpenPath;

        public string ForeignOpenPath
        {
            set { foreignOpenPath = value; }
            get { return foreignOpenPath; }
        }

        /// <summary>
        /// CashSigns and BaseCurrs are single strings despite their plural names; any splitting
        /// into several values happens outside this class.
        /// </summary>
        private string cashSigns;

        public string CashSigns
        {
            set { cashSigns = value; }
            get { return cashSigns; }
        }

        private string defaultBuy;

        public string DefaultBuy
        {
            set { defaultBuy = value; }
            get { return defaultBuy; }
        }

        private string defaultSell;

        public string DefaultSell
        {
            set { defaultSell = value; }
            get { return defaultSell; }
        }

        private List<ForexPreferential> preferentialMsg;

        public List<ForexPreferential> PreferentialMsg
        {
            set { preferentialMsg = value; }
            get { return preferentialMsg; }
        }

        private string baseCurrs;

        public string BaseCurrs
        {
            set { baseCurrs = value; }
            get { return baseCurrs; }
        }

        private string foreignTipsSwitch;

        public string ForeignTipsSwitch
        {
            set { foreignTipsSwitch = value; }
            get { return foreignTipsSwitch; }
        }
        /// <summary>
        /// This member is independent of the other ForeignTwo members; setting one neither sets nor
        /// clears another.
        /// </summary>
        private string foreignTwoAcctNum;

        public string ForeignTwoAcctNum
        {
            set { foreignTwoAcctNum = value; }
            get { return foreignTwoAcctNum; }
        }
    }

    //立即交易响应
    public class ForexRealTradeResponse
    {
        /// <summary>
        /// This class repeats the four common members but shares no base type with the other
        /// classes. A change to the common members in one class is therefore not picked up by the
        /// rest.
        /// </summary>
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }


        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        private string saleTime;

        public string SaleTime
        {
            set { saleTime = value; }
            get { return saleTime; }
        }

        private string saleTimeTips;

        public string SaleTimeTips
        {
            set { saleTimeTips = value; }
            get { return saleTimeTips; }
        }

        /// <summary>
        /// ConfirmData is one string that this class does not split or check.
        /// ForexStayTradeResponse has a member with the same name and type, so both can be filled
        /// from the same value.
        /// </summary>
        private string confirmData;

        public string ConfirmData
        {
            set { confirmData = value; }
            get { return confirmData; }
        }
    }

    //立即交易结果
    public class ForexRealTradeResultResponse
    {
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }

        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        private string tipsMsg;

        public string TipsMsg
        {
            set { tipsMsg = value; }
            get { return tipsMsg; }
        }

        /// <summary>
        /// IsDraw and DrawPath are separate strings. Nothing here requires DrawPath to be set when
        /// IsDraw is, so readers must check both before using the path.
        /// </summary>
        private string isDraw;

        public string IsDraw
        {
            set { isDraw = value; }
            get { return isDraw; }
        }

        private string drawPath;

        public string DrawPath
        {
            set { drawPath = value; }
            get { return drawPath; }
        }
    }

    //预约数保留响应
    public class ForexStayTradeResponse
    {
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }

        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        private string confirmData;

        public string ConfirmData
        {
            set { confirmData = value; }
            get { return confirmData; }
        }
    }

    //预约数保留结果
    public class ForexStayTradeResultResponse
    {
        /// <summary>
        /// This class has the same members, in the same order, as ForexRealTradeResultResponse,
        /// minus IsDraw and DrawPath.
        /// </summary>
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }

        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        private string tipsMsg;

        public string TipsMsg
        {
            set { tipsMsg = value; }
            get { return tipsMsg; }
        }
    }

    //设置默认交易结果
    public class ForexSetDefaultTradeResultResponse
    {
        /// <summary>
        /// Only the four common members exist here, so a caller learns the outcome from TradeFlag,
        /// ErrorCode and ErrorMsg alone.
        /// </summary>
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }

        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }
    }

    //牌价提醒是否可购买金额结果
    public class ForexTradePriceResultResponse
    {
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }

        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }
        /// <summary>
        /// The Value suffix again avoids a clash with the lowercase property name. ableBuyAmount is
        /// text, so any numeric check needs a parse, and an unset value reads as null.
        /// </summary>
        private string ableBuyAmountValue;

        public string ableBuyAmount
        {
            set { ableBuyAmountValue = value; }
            get { return ableBuyAmountValue; }
        }
    }

    /// <summary>
    /// Holds a list of quotes alongside the common members. Its list property uses
    /// expression-bodied accessors, which behave the same as the block-bodied ones elsewhere in
    /// this file.
    /// </summary>
    public class ForexQuoteResponse
    {
        private string tradeFlag;

        public string TradeFlag
        {
            set { tradeFlag = value; }
            get { return tradeFlag; }
        }

        private string errorCode;

        public string ErrorCode
        {
            set { errorCode = value; }
            get { return errorCode; }
        }

        private string errorMsg;

        public string ErrorMsg
        {
            set { errorMsg = value; }
            get { return errorMsg; }
        }


        private string actionPage;

        public string ActionPage
        {
            set { actionPage = value; }
            get { return actionPage; }
        }

        /// <summary>
        /// The field is named proIcoll while the property is ProductIcoll. Code that looks for
        /// ProIcoll, as on ForexTradeLongResponse, will not find it here, and the element type is
        /// Quote rather than ForexTradeProduct.
        /// </summary>
        private List<Quote> proIcoll;


        public List<Quote> ProductIcoll
        {
            // Both accessors pass the reference through unchanged. A list assigned here is shared
            // with the caller, and the property reads as null until one is set.
            get => proIcoll;
            set => proIcoll = value;
        }
    }
}
