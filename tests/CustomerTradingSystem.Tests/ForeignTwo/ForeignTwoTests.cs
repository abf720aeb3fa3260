/*
 * Covers the ForeignTwo module. Replies are deserialized into their response classes, with '--'
 * for missing prices. ForeignTwoRequest builds the parameter maps for real trades, pending trades
 * and repeal. ForeignTwoRules turns '#'- and '|'-coded rows into a table, checks amounts and
 * prices, tests trade-time windows, picks the trade currency and orders tiles by a saved string.
 * The helper swaps single quotes for double quotes before parsing.
 */
using System;
using System.Collections.Generic;
using CustomerTradingSystem.ForeignTwo.Models;
using CustomerTradingSystem.ForeignTwo.ViewModels;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using Xunit;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;
using Tip = CustomerTradingSystem.ForeignTwo.Models.ForeignTwoTipMessages;

namespace CustomerTradingSystem.Tests.ForeignTwo
{
    /// <summary>
    /// 人民币双向宝：回复按视图模型的读法解析，请求参数与交易规则
    /// </summary>
    public class ForeignTwoTests
    {
        static T Json<T>(string json) { return CommonHelper.JsonDeserialize<T>(json.Replace('\'', '"')); }

        [Fact]
        public void TradeInfoGivesPagesPairsAndStayTypes()
        {
            var r = Json<ForeignTwoTradeLongResponse>("{'CountPricePath':'/c','isLoadForeignTwoAcct':'7','ProIcoll':[{'currs':'038|014','limit_ins':'100'}],'ComTypeIcoll':[{'comType':'3','entrustTime':'1|2'}]}");
            Assert.Equal("/c", r.CountPricePath);
            Assert.Equal("7", r.isLoadForeignTwoAcct);
            Assert.Equal("100", r.ProIcoll[0].limit_ins);
            // ForeignTwoStayType exposes the reply's entrustTime key as StayTime.
            Assert.Equal("1|2", Json<ForeignTwoStayType>("{'comType':'3','entrustTime':'1|2'}").StayTime);
        }

        [Fact]
        public void QuoteShowsDashesForMissingPrices()
        {
            Quote q = Json<ForeignTwoQuoteResponse>("{'ProductIcoll':[{'cBuyRate':'1.0832','cSellRate':'','middlePrice':null}]}").ProductIcoll[0];
            Assert.Equal("1.0832", q.cBuyRate);
            Assert.Equal("--", q.cSellRate);
            Assert.Equal("--", q.middlePrice);
        }

        [Fact]
        public void RealTimeTradeSendsOnlyTheVerifyCodeValueAndMarksAResubmit()
        {
            // The verifyCode argument is a query string; only the value after 'verifyCode=', here
            // '4829', is sent.
            var p = ForeignTwoRequest.RealTradeParams("038", "1", "2", "1000", "a=1&verifyCode=4829", "R", "108", false);
            Assert.Equal("4829", p["verifyCode"]);
            // With the last argument false, no reSubmit key is added at all.
            Assert.False(p.ContainsKey("reSubmit"));
            // A bare 'verifyCode' with no '=' gives an empty code, and true adds reSubmit '1'.
            p = ForeignTwoRequest.RealTradeParams("038", "1", "2", "1000", "verifyCode", "R", "108", true);
            Assert.Equal("", p["verifyCode"]);
            Assert.Equal("1", p["reSubmit"]);
            Assert.Equal("15", Json<ForeignTwoRealTradeResponse>("{'TradeFlag':'0','SaleTime':'15'}").SaleTime);
        }

        [Fact]
        public void StayTradeAndRepealSendTheirFieldsAndReadTheReplies()
        {
            // The seventh argument, '10500', is sent as stoplossPrice.
            Assert.Equal("10500", ForeignTwoRequest.StayTradeParams("038", "0", "1", "5", "3", "11000", "10500", "2", "1", "")["stoplossPrice"]);
            Assert.Equal("2", ForeignTwoRequest.RepealParams("C9", "2")["commissionModeFlag"]);
            Assert.Equal("ok", Json<ForeignTwoStayTradeResponse>("{'ConfirmData':'ok'}").ConfirmData);
            Assert.Equal("done", Json<ForeignTwoRepealResultResponse>("{'TipsMsg':'done'}").TipsMsg);
        }

        [Fact]
        public void PositionRowsBecomeATableWithShownColumnsAndIndexes()
        {
            // The first Data row is the header, split on '#' into 'index|show|title' parts; the
            // second row's values are split on '#'.
            var r = Json<ForeignTwoProResponse>("{'ProductIcoll':[{'Data':'0|1|币种#1|0|钞汇#2|1|金额'},{'Data':'038#1#1,000.00'}],'ProductIcollEx':{'amt':'2'}}");
            var headers = new List<CustomDataHeader>();
            var table = ForeignTwoRules.BuildTable(new[] { r.ProductIcoll[0].Data, r.ProductIcoll[1].Data }, headers);
            // ProductIcollEx.amt '2' gives the amount's column index, so row 0, column 2 is
            // '1,000.00'.
            Assert.Equal("1,000.00", table.Rows[0][int.Parse(r.ProductIcollEx.amt)]);
            // Header part '1|0|钞汇' has show flag 0, so that column is hidden.
            Assert.False(headers[1].IsShow);
            Assert.Equal("1", Json<ForeignTwoResProResponse>("{'ProductIcollEx':{'commissionModeFlag':'1'}}").ProductIcollEx.commissionModeFlag);
            // An empty header row yields a table with no columns.
            Assert.Empty(ForeignTwoRules.BuildTable(new[] { "" }, headers).Columns);
        }

        [Fact]
        public void AmountAndPriceChecksRejectBadInput()
        {
            double v;
            // '12a' is not a number.
            Assert.Equal(Tip.Trade_CheckError2, ForeignTwoRules.CheckTransAmt("12a", 2, "100", "10", true, out v));
            // Three decimals where 2 are allowed gives CheckError4 with the limit appended as a
            // full-width digit.
            Assert.Equal(Tip.Trade_CheckError4 + "２位！", ForeignTwoRules.CheckTransAmt("100.123", 2, "100", "10", true, out v));
            // 50 is below the '100' argument, so the amount is refused.
            Assert.Equal(Tip.Trade_CheckError23, ForeignTwoRules.CheckTransAmt("50", 2, "100", "10", true, out v));
            // 115 fails with step '10' and the flag false.
            Assert.Equal(Tip.Trade_CheckError6, ForeignTwoRules.CheckTransAmt("115", 2, "100", "10", false, out v));
            // 120.5 passes with step '0.1'; null means no error, and v holds the parsed amount.
            Assert.Null(ForeignTwoRules.CheckTransAmt("120.5", 2, "100", "0.1", true, out v));
            // Scale multiplies by 10 to the power 2 and writes an integer string: 120.5 becomes
            // '12050'.
            Assert.Equal("12050", ForeignTwoRules.Scale(v, 2));
            // A nine-digit price with 4 decimals allowed is refused with CheckError20.
            Assert.Equal(Tip.Trade_CheckError20, ForeignTwoRules.CheckStayPrice("123456789", 4, "", "", "", "", out v));
        }

        [Fact]
        public void TradeTimeWindowsApplyOnlyOnTheTradeDate()
        {
            var day = new DateTime(2024, 5, 6);
            // The windows are split on '|' and each on '-'; 14:00 falls inside 13:00-15:00.
            Assert.True(ForeignTwoRules.IsInTradeTime("09:00-11:30|13:00-15:00", day, day.AddHours(14)));
            // 12:00 is outside the first window, and the malformed 'bad' window matches nothing.
            Assert.False(ForeignTwoRules.IsInTradeTime("09:00-11:30|bad", day, day.AddHours(12)));
            // A time on another day than the trade date is not checked against the windows and
            // counts as in time.
            Assert.True(ForeignTwoRules.IsInTradeTime("09:00-11:30", day, day.AddDays(1)));
        }

        [Fact]
        public void TradeCurrencyIsTheNonDollarSideAndTilesFollowTheSavedOrder()
        {
            // For '014|038', the side that is not '014' is returned.
            Assert.Equal("038", ForeignTwoRules.TradeCurrOf("014|038"));
            Quote a = new Quote { Procode = "A" }, b = new Quote { Procode = "B" }, c = new Quote { Procode = "C" };
            // The saved order 'C|1###A' is split on '###': C comes first, then A, and B, which is
            // not listed, goes last.
            Assert.Equal(new[] { c, a, b }, ForeignTwoRules.OrderByPosition(new[] { a, b, c }, "C|1###A"));
            // The '|1' after C marks that tile as locked.
            Assert.True(c.IsLock);
        }
    }
}
