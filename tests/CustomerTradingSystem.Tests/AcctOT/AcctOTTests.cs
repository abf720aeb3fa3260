/*
 * Checks how AcctOT replies are read. AcctOTTradeLongInfo.SaveToValues copies a trade-long reply
 * into the static AcctOTValues, parses numbers and dates, and splits the combined code-text lists
 * into maps. When values are bad or missing, it falls back to set defaults. The other tests
 * deserialize quote, trade, repeal, pending-order, position, limit, discount and account replies.
 * Because AcctOTValues is static, values written by one test stay visible to later ones.
 */
using System;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.AcctOT.ViewModels;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;
using Xunit;

namespace CustomerTradingSystem.Tests.AcctOT
{
    // Replies are read as AcctOTViewModel reads them; the requests post through the native security check, so they do not run here.
    public class AcctOTTests
    {
        /// <summary>
        /// Swaps single quotes for double quotes so the JSON can be written inline.
        /// </summary>
        private static T Read<T>(string json)
        {
            return CommonHelper.JsonDeserialize<T>(json.Replace('\'', '"'));
        }

        /// <summary>
        /// The six page paths a full trade-long reply carries; the second test sends only
        /// MyProPage.
        /// </summary>
        private const string Pages = "'MyProPage':'/pro','MyResProPage':'/res','MyRepeal':'/repeal','MyAcctOTPage':'/acct','AcctOTTran':'/tran','AcctOTEntrustTran':'/entrust'";

        [Fact]
        public void TradeLongReplyFillsTheValuesTheTradesAndQueriesUse()
        {
            var reply = Read<AcctOTTradeLongResponse>("{'TradeFlag':'0'," + Pages + ",'RenovateInterval':'15','TradeDate':'2026-03-02','QueryLimitSwitch':'1'," +
                "'mobileNo':'138****0000','OpenAcctFlag':'1','GasOpenPath':'/gas','ComAllType':'1-获利|2-止损|3-联动','EntrustTime':'1-当日|5-五日'," +
                "'ComTypeIcoll':[{'productID':'OIL','comType':'3','entrustTime':'1|5'}],'ProductIcoll':[{'productID':'OIL','proPre':'2','limit_ins':'1','step_ins':'0.1','settleCurrType':'001'}]}");
            // SaveToValues returns true for this complete reply; every check below reads the
            // static AcctOTValues it filled.
            Assert.True(AcctOTTradeLongInfo.SaveToValues(reply));
            Assert.Equal("/tran", AcctOTValues.AcctOTTran);
            Assert.Equal("/repeal", AcctOTValues.MyRepeal);
            Assert.Equal("138****0000", AcctOTValues.mobileNo);
            Assert.Equal("/gas", AcctOTValues.GasOpenPath);
            // RenovateInterval '15' is parsed to the int refresh time.
            Assert.Equal(15, AcctOTValues.QuoteRefreshTime);
            Assert.Equal(new DateTime(2026, 3, 2), AcctOTValues.TradeDate);
            Assert.Equal("001", AcctOTValues.QueryLimitSwitch);
            Assert.Equal("0.1", AcctOTValues.AcctOTTradeProducts[0].step_ins);
            Assert.Equal("1|5", AcctOTValues.AcctOTComTypeIcoll[0].entrustTime);
            // ComAllType is split on '|' and then on '-' into a code-to-text map, so key '3' gives
            // '联动'.
            Assert.Equal("联动", AcctOTValues.DicComAllType["3"]);
            // The count of 3 matches the three codes in ComAllType, not the single ComTypeIcoll
            // entry.
            Assert.Equal(3, AcctOTValues.AcctOTStayTypes.Count);
            // EntrustTime is split the same way, so '5-五日' gives key '5' and text '五日'.
            Assert.Equal("五日", AcctOTValues.DicAllEntrustTime["5"]);
        }

        [Fact]
        public void TradeLongReplyWithoutTradePagesFailsAndBadValuesFallBack()
        {
            // Seeds the saved switch so the fallback is known: the reply's '2' is not kept, and
            // '001' remains.
            AcctOTValues.QueryLimitSwitchSave = "001";
            var reply = Read<AcctOTTradeLongResponse>("{'TradeFlag':'0','MyProPage':'/pro','RenovateInterval':'x','TradeDate':'','QueryLimitSwitch':'2','ProductIcoll':[{'productID':'OIL'}]}");
            // Only MyProPage is present, so the save reports failure, yet it still writes the
            // fallback values checked below.
            Assert.False(AcctOTTradeLongInfo.SaveToValues(reply));
            // 'x' does not parse, so the refresh time falls back to 30.
            Assert.Equal(30, AcctOTValues.QuoteRefreshTime);
            // An empty TradeDate gives DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, AcctOTValues.TradeDate);
            Assert.Equal("001", AcctOTValues.QueryLimitSwitch);
        }

        [Fact]
        public void QuotesShowDashesForMissingPrices()
        {
            // An empty buyRate and a null highPrice both become '--', while sellRate is kept.
            Quote quote = Read<AcctOTQuoteResponse>("{'TradeFlag':'0','ProductIcoll':[{'productID':'OIL','buyRate':'','sellRate':'452.30','highPrice':null}]}").ProductIcoll[0];
            Assert.Equal("--", quote.buyRate);
            Assert.Equal("452.30", quote.sellRate);
            Assert.Equal("--", quote.highPrice);
        }

        [Fact]
        public void TradeAndRepealRepliesCarryTheConfirmLockTimeAndResult()
        {
            var real = Read<AcctOTRealTradeResponse>("{'TradeFlag':'0','SaleTime':'20','SaleTimeTips':'已超时','ConfirmData':'买入 原油 1'}");
            Assert.Equal("20", real.SaleTime);
            Assert.Equal("买入 原油 1", real.ConfirmData);
            Assert.Equal("成交", Read<AcctOTRealTradeResultResponse>("{'TradeFlag':'0','TipsMsg':'成交'}").TipsMsg);
            Assert.Equal("挂单 原油", Read<AcctOTStayTradeResponse>("{'TradeFlag':'0','ConfirmData':'挂单 原油'}").ConfirmData);
            // In this reply ConfirmData is an array of Name/Value pairs, not the plain string the
            // trade replies use.
            var repeal = Read<AcctOTRepealResponse>("{'TradeFlag':'0','SaleTime':'30','ConfirmData':[{'Name':'委托号','Value':'C1'}]}");
            Assert.Equal("C1", repeal.ConfirmData[0].Value);
            // A reply with TradeFlag '1' gives its ErrorCode and ErrorMsg as strings.
            var result = Read<AcctOTRepealResultResponse>("{'TradeFlag':'1','ErrorCode':'E9','ErrorMsg':'已成交'}");
            Assert.Equal("E9", result.ErrorCode);
        }

        [Fact]
        public void PendingOrderPositionLimitAndDiscountRepliesAreRead()
        {
            var res = Read<AcctOTResProResponse>("{'TradeFlag':'0','MoreFlag':'1','MorePage':'menuMore','ProductIcoll':[{'Data':'0|1|委托号'},{'Data':'C1'}],'ProductIcollEx':{'commissionId':'0'}}");
            Assert.Equal("0", res.ProductIcollEx.commissionId);
            Assert.Equal("menuMore", res.MorePage);
            var pro = Read<AcctOTProResponse>("{'TradeFlag':'0','ProductIcoll':[{'Data':'OIL#0#5'}],'ProductIcollEx':{'productID':'0','cashSign':'1','usedNum':'2'}}");
            Assert.Equal("2", pro.ProductIcollEx.usedNum);
            // percentageUsed stays the raw string '850000'.
            Assert.Equal("850000", Read<AcctOTQueryLimitResponse>("{'TradeFlag':'0','percentageUsed':'850000'}").percentageUsed);
            // The rg discount entries carry a number, an amount and a name.
            var discount = Read<AcctOTFavourableTradeInfoResponse>("{'TradeFlag':'0','YHFlag':'1','DeRatePrice':'452100000000','rg':[{'YH_NO':'1','YH_Amt':'5','YH_NAME':'手续费'}]}");
            Assert.Equal("手续费", discount.rg[0].YH_NAME);
            Assert.Equal("5", Read<AcctOTAccountResponse>("{'TradeFlag':'0','GuaraPro':'5','Balances':[{'currType':'001','usableAmt':'100'}]}").GuaraPro);
        }
    }
}
