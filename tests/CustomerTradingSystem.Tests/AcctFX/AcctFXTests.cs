/*
 * Checks that AcctFX server replies map onto their response classes through
 * CommonHelper.JsonDeserialize. Covered are trade info, quotes, real and pending trades, repeal,
 * funds apply, account balances, positions and the query limit. Each test writes JSON with single
 * quotes, which Read turns into double quotes before parsing, and asserts the filled properties.
 */
using System;
using CustomerTradingSystem.AcctFX.ViewModels;
using Xunit;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;

namespace CustomerTradingSystem.Tests.AcctFX
{
    // Replies are read as AcctFXRequest reads them (CommonHelper.JsonDeserialize); the requests post through the native security check, so they do not run here.
    public class AcctFXTests
    {
        /// <summary>
        /// Every single quote is swapped for a double quote so the JSON can be written inline
        /// without escapes; an apostrophe inside a value would be swapped too.
        /// </summary>
        private static T Read<T>(string json)
        {
            return CommonHelper.JsonDeserialize<T>(json.Replace('\'', '"'));
        }

        [Fact]
        public void TradeInfoReplyFillsTheCommonAndTheModuleFieldsOfOneClass()
        {
            // One reply carries the shared flags, the module page paths and two arrays of objects,
            // ProductIcoll and ComTypeIcoll.
            var r = Read<AcctFXTradeLongResponse>("{'TradeFlag':'0','immTran':'/imm','comTran':'/com','refreshTime':'15','AllEntrustTime':'1-当日','QueryLimitSwitch':'1','MyAcctInfoDw':'/dw','FundsApplyPage':'/apply'," +
                "'ProductIcoll':[{'productID':'USD','sswr':'4','prosswr':'2','step_imme_buy':'100','spc_time_flag':'1'}],'ComTypeIcoll':[{'productID':'USD','comType':'1','entrustTime':'1|2'}]}");
            Assert.Equal("/imm", r.immTran);
            Assert.Equal("15", r.refreshTime);
            // AllEntrustTime keeps its code-dash-text form as one string; nothing is split on
            // read.
            Assert.Equal("1-当日", r.AllEntrustTime);
            Assert.Equal("1", r.QueryLimitSwitch);
            Assert.Equal("/dw", r.MyAcctInfoDw);
            Assert.Equal("2", r.ProductIcoll[0].prosswr);
            Assert.Equal("100", r.ProductIcoll[0].step_imme_buy);
            // entrustTime stays the raw pipe-joined list, not split into codes.
            Assert.Equal("1|2", r.ComTypeIcoll[0].entrustTime);
        }

        [Fact]
        public void QuotesShowDashesForPricesTheServerLeftEmpty()
        {
            // buyRate is empty and highPrice is null: both read back as '--' so no price shows
            // blank, while a present sellRate passes through unchanged.
            var r = Read<AcctFXQuoteResponse>("{'TradeFlag':'0','ProductIcoll':[{'proID':'USD','buyRate':'','sellRate':'651.20','highPrice':null,'riseSign':'1'}]}");
            Assert.Equal("--", r.ProductIcoll[0].buyRate);
            Assert.Equal("--", r.ProductIcoll[0].highPrice);
            Assert.Equal("651.20", r.ProductIcoll[0].sellRate);
        }

        [Fact]
        public void TradeRepliesCarryTheLockTimeTheConfirmTextAndTheResult()
        {
            var real = Read<AcctFXRealTradeResponse>("{'TradeFlag':'0','SaleTime':'30','SaleTimeTips':'已超时','ConfirmData':'买入 USD'}");
            Assert.Equal("30", real.SaleTime);
            Assert.Equal("已超时", real.SaleTimeTips);
            var result = Read<AcctFXRealTradeResultResponse>("{'TradeFlag':'0','TipsMsg':'成功','SuccessDataUp':'up','SuccessDataDown':''}");
            Assert.Equal("up", result.SuccessDataUp);
            Assert.Equal("挂单 USD", Read<AcctFXStayTradeResponse>("{'TradeFlag':'0','ConfirmData':'挂单 USD'}").ConfirmData);
            // A reply with TradeFlag '1' still fills ErrorCode as a plain string.
            Assert.Equal("5863", Read<AcctFXStayTradeResultResponse>("{'TradeFlag':'1','ErrorCode':'5863'}").ErrorCode);
            // AcctFXRequest turns a reply that is not JSON into null by catching this.
            Assert.ThrowsAny<Exception>(() => Read<AcctFXRealTradeResponse>("<html>busy</html>"));
        }

        [Fact]
        public void PendingOrdersRepealAndFundsApplyRepliesAreRead()
        {
            // Each row's Data stays the raw string, with '#' and '|' kept; ProductIcollEx is a
            // single object, not an array.
            var pending = Read<AcctFXResProResponse>("{'TradeFlag':'0','MoreFlag':'1','MorePage':'menuMore','ProductIcoll':[{'Data':'0|1|编号#1|1|金额'},{'Data':'C1#100'}],'ProductIcollEx':{'commissionId':'0'}}");
            Assert.Equal("C1#100", pending.ProductIcoll[1].Data);
            Assert.Equal("0", pending.ProductIcollEx.commissionId);
            Assert.Equal("撤销C1", Read<AcctFXRepealResponse>("{'TradeFlag':'0','ConfirmData':'撤销C1'}").ConfirmData);
            Assert.Equal("已撤销", Read<AcctFXRepealResultResponse>("{'TradeFlag':'0','TipsMsg':'已撤销'}").TipsMsg);
            Assert.Equal("10000", Read<AcctFXAccountApplyResponse>("{'TradeFlag':'0','successApplyMoney':'10000'}").successApplyMoney);
        }

        [Fact]
        public void AccountAndPositionRepliesGiveBalancesMarginAndColumns()
        {
            // Amounts such as '1,000.00' and '50%' stay formatted strings; nothing is converted to
            // a number on read.
            var account = Read<AcctFXAccountResponse>("{'TradeFlag':'0','GuaraBalance':'1,000.00','GuaraPro':'50%','Balances':[{'currType':'001','usableAmt':'5000','varValue':'600000','currTypeCN':'人民币'}]}");
            Assert.Equal("1,000.00", account.GuaraBalance);
            Assert.Equal("50%", account.GuaraPro);
            Assert.Equal("5000", account.Balances[0].usableAmt);
            // TradeFlag '8' with an empty ProductIcoll still deserializes, and the ProductIcollEx
            // column object is filled regardless.
            var positions = Read<AcctFXProResponse>("{'TradeFlag':'8','NoDataTips':'无','ProductIcoll':[],'ProductIcollEx':{'productId':'0','transOrientation':'1','useableNum':'2'}}");
            Assert.Equal("2", positions.ProductIcollEx.useableNum);
            // percentageUsed stays the string '12.5'.
            Assert.Equal("12.5", Read<AcctFXQueryLimitResponse>("{'TradeFlag':'0','percentageUsed':'12.5'}").percentageUsed);
        }
    }
}
