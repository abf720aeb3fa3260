/*
 * Checks that Forex server replies, written as inline JSON, deserialize through
 * CommonHelper.JsonDeserialize into the response and model types with the field values the trading
 * screen reads. Each test builds its reply as a literal, so no server or request is involved, and
 * the private Read<T> helper only shortens that call. The Quote rate getters are also exercised:
 * they pick a preference-level rate or fall back to the base rate. ForexStayTime's sort order is
 * checked as numeric.
 */
using System.Collections.Generic;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Forex.Models;
using CustomerTradingSystem.Forex.ViewModels;
using Xunit;
using ForexTradeLongResponse = CustomerTradingSystem.Forex.ViewModels.ForexTradeLongResponse;

namespace CustomerTradingSystem.Tests.Forex
{
    /// <summary>
    /// Forex replies and models as ForexViewModel reads them (the view-model needs WPF, and ForexRequest posts
    /// through RequestHelper, whose debugger check needs the native CTSSecurity.dll: neither runs on Mono).
    /// </summary>
    public class ForexTests
    {
        [Fact]
        public void TradePageReplyCarriesPathsProductsAndStayTypes()
        {
            // Pipe-joined values such as BaseCurrs and currs "014|001" arrive unsplit, as one
            // string, so splitting them is left to whoever reads the property.
            ForexTradeLongResponse r = CommonHelper.JsonDeserialize<ForexTradeLongResponse>(
                "{\"TradeFlag\":\"0\",\"immTran\":\"/imm\",\"ForeignTwoAcctNum\":\"A1\",\"isLoadForeignTwoAcct\":\"1\",\"BaseCurrs\":\"014|001\"," +
                "\"ProIcoll\":[{\"procode\":\"P1\",\"currs\":\"014|001\",\"limit_ins_sell\":\"100\"}],\"CurrTypeIcoll\":[{\"currType\":\"014\",\"sswr\":\"2\"}]," +
                "\"ComTypeIcoll\":[{\"comType\":\"6\",\"entrustTime\":\"10|9\",\"addEntrustTime\":\"1\"}],\"PreferentialMsg\":[{\"currType\":\"014\",\"level\":\"3\"}]}");
            Assert.Equal("/imm", r.immTran);
            Assert.Equal("A1", r.ForeignTwoAcctNum);
            Assert.Equal("014|001", r.ProIcoll[0].currs);
            Assert.Equal("2", r.CurrTypeIcoll[0].sswr);
            Assert.Equal("1", r.ComTypeIcoll[0].addEntrustTime);
            Assert.Equal("3", r.PreferentialMsg[0].level);
            // The stay type reads the same wire names as ComTypeIcoll.
            ForexStayType stay = CommonHelper.JsonDeserialize<ForexStayType>("{\"comType\":\"6\",\"comName\":\"一对多\",\"entrustTime\":\"10|9\",\"addEntrustTime\":\"1\"}");
            // The JSON keys comType, entrustTime and addEntrustTime land in StayTypeID, StayTime
            // and AddStayTime, so the property names differ from the wire names. comName is sent
            // but not asserted.
            Assert.Equal("6", stay.StayTypeID);
            Assert.Equal("10|9", stay.StayTime);
            Assert.Equal("1", stay.AddStayTime);
        }

        [Fact]
        public void QuotesShowTheRateOfTheChosenPreferenceLevel()
        {
            ForexQuoteResponse r = CommonHelper.JsonDeserialize<ForexQuoteResponse>(
                "{\"TradeFlag\":\"0\",\"ProductIcoll\":[{\"BUYCURR\":\"014\",\"SELLCURR\":\"001\",\"CBUYRATE\":\"7.10\",\"CSELLRATE\":\"7.20\",\"fcBuyRate3\":\"7.13\",\"fcSellRate3\":\"7.17\"}]}");
            Quote q = r.ProductIcoll[0];
            Assert.Equal("014", q.BUYCURR);
            // Level "3" selects fcBuyRate3 and fcSellRate3 (7.13 and 7.17) instead of CBUYRATE and
            // CSELLRATE (7.10 and 7.20).
            Assert.Equal("7.13", q.GetBuyRate("3"));
            Assert.Equal("7.17", q.GetSellRate("3"));
            // No level, or one outside 1-7, falls back to the base rate.
            Assert.Equal("7.10", q.GetBuyRate(null));
            Assert.Equal("7.20", q.GetSellRate("8"));
            // A level inside the range whose field is empty does not fall back. With fcBuyRate2
            // set to "", GetBuyRate("2") gives "--" and not the base 7.10.
            q.fcBuyRate2 = "";
            Assert.Equal("--", q.GetBuyRate("2"));
        }

        [Fact]
        public void StayTimesSortByNumberNotText()
        {
            // The IDs are listed as "10", "9", "1". An ordinal text sort would give "1", "10",
            // "9", so the expected "1", "9", "10" shows that ForexStayTime compares IDs as
            // numbers.
            var times = new List<ForexStayTime> { new ForexStayTime("10", "十天"), new ForexStayTime("9", "九天"), new ForexStayTime("1", "当日") };
            times.Sort();
            Assert.Equal(new[] { "1", "9", "10" }, times.ConvertAll(t => t.StayTimeID).ToArray());
        }

        [Fact]
        public void TradeAndQueryRepliesCarryWhatTheFlowsRead()
        {
            // Each line deserializes a small reply and checks one value. The amount "1,234.56"
            // stays a string, thousands separator included.
            Assert.Equal("30", Read<ForexRealTradeResponse>("{\"SaleTime\":\"30\"}").SaleTime);
            Assert.Equal("/draw", Read<ForexRealTradeResultResponse>("{\"IsDraw\":\"1\",\"DrawPath\":\"/draw\"}").DrawPath);
            Assert.Equal("1,234.56", Read<ForexTradePriceResultResponse>("{\"ableBuyAmount\":\"1,234.56\"}").ableBuyAmount);
            // Table rows arrive as single Data strings with | and # inside. The test checks only
            // that the second row and the strustNo index in ProductIcollEx come through verbatim,
            // not how they are split.
            ForexResProResponse stays = Read<ForexResProResponse>("{\"TradeFlag\":\"8\",\"MoreFlag\":\"1\"," +
                "\"ProductIcoll\":[{\"Data\":\"0|1|序号#1|0|委托号\"},{\"Data\":\"S1#W1\"}],\"ProductIcollEx\":{\"serialNum\":\"0\",\"strustNo\":\"1\"}}");
            Assert.Equal("S1#W1", stays.ProductIcoll[1].Data);
            Assert.Equal("1", stays.ProductIcollEx.strustNo);
            Assert.Equal("2", Read<ForexProResponse>("{\"ProductIcollEx\":{\"currType\":\"0\",\"cashSign\":\"1\",\"amt\":\"2\"}}").ProductIcollEx.amt);
            Assert.Equal("10.00", Read<ForexAccountResponse>("{\"Balances\":[{\"currType\":\"014\",\"usableAmt\":\"10.00\"}]}").Balances[0].usableAmt);
            Assert.Equal("撤销S1", Read<ForexRepealResponse>("{\"ConfirmData\":\"撤销S1\"}").ConfirmData);
            Assert.Equal("已撤销", Read<ForexRepealResultResponse>("{\"TipsMsg\":\"已撤销\"}").TipsMsg);
        }

        /// <summary>
        /// Shortens CommonHelper.JsonDeserialize&lt;T&gt; so that each reply check fits on one
        /// line.
        /// </summary>
        private static T Read<T>(string json)
        {
            return CommonHelper.JsonDeserialize<T>(json);
        }
    }
}
