/*
 * Checks that server replies for the physical precious-metals screens parse correctly when read
 * the same way the view models read them, through CommonHelper.JsonDeserialize. Each test feeds a
 * fixed JSON string to one reply type and asserts on selected fields. The tests share no state and
 * can run in any order.
 */
using CustomerTradingSystem.RealGold.Models;
using CustomerTradingSystem.RealGold.ViewModels;
using Xunit;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;

namespace CustomerTradingSystem.Tests.RealGold
{
    /// <summary>
    /// 实物贵金属：服务器回复按视图模型的读法(CommonHelper.JsonDeserialize)解析
    /// </summary>
    public class RealGoldTests
    {
        [Fact]
        public void TradeInfoReplyGivesThePagesAndTheTradableProducts()
        {
            // The numeric values here, such as singleHigh, sswr and changeLimit, are JSON strings,
            // so the asserts compare text like "0.05" rather than numbers.
            var reply = CommonHelper.JsonDeserialize<RealGoldTradeLongResponse>(
                "{\"TradeFlag\":\"0\",\"comTran\":\"/tran\",\"QueryResPage\":\"/res\",\"RepealPage\":\"/repeal\",\"RealGoldDefaultType\":\"AU2\"," +
                "\"ProductIcoll\":[{\"prodcode\":\"AU2\",\"goldcontractNoList\":\"G02\",\"prodName\":\"金条\",\"singleLow\":\"1\",\"singleHigh\":\"50\",\"singleNum\":\"100\",\"PRICUNIT\":\"0\",\"sswr\":\"2\",\"changeLimit\":\"0.05\"}]}");
            Assert.Equal("/tran", reply.comTran);
            Assert.Equal("/repeal", reply.RepealPage);
            RealGoldTradeProduct product = reply.ProductIcoll[0];
            Assert.Equal("G02", product.goldcontractNoList);
            Assert.Equal("2", product.sswr);
            Assert.Equal("0.05", product.changeLimit);
        }

        [Fact]
        public void QuoteReplyFillsTheFiveLevelsAndShowsDashesForMissingPrices()
        {
            // The JSON gives only some of the five quote levels (bid1 and ask5), and the other
            // levels are left out.
            var reply = CommonHelper.JsonDeserialize<RealGoldQuoteResponse>(
                "{\"TradeFlag\":\"0\",\"ProductIcoll\":[{\"prodcode\":\"AU2\",\"midprice\":null,\"bid1\":\"385.10\",\"bidlot1\":\"12\",\"ask5\":\"386.00\",\"asklot5\":\"\"}]}");
            Quote quote = reply.ProductIcoll[0];
            Assert.Equal("385.10", quote.bid1);
            Assert.Equal("12", quote.bidlot1);
            Assert.Equal("386.00", quote.ask5);
            // An empty asklot5 and a null midprice must both read back as "--", so a missing price
            // or lot shows as a dash instead of null or blank text.
            Assert.Equal("--", quote.asklot5);
            Assert.Equal("--", quote.midprice);
        }

        [Fact]
        public void StayOrderRepliesCarryTheConfirmTextThePasswordFlagAndTheResult()
        {
            var stay = CommonHelper.JsonDeserialize<RealGoldStayTradeResponse>("{\"TradeFlag\":\"0\",\"ConfirmData\":\"买入 金条 2手\",\"PassFlag\":\"1\"}");
            Assert.Equal("买入 金条 2手", stay.ConfirmData);
            Assert.Equal("1", stay.PassFlag);
            // This result reply has an empty TipsMsg and is not checked for it; only the flag and
            // the error code are compared.
            var result = CommonHelper.JsonDeserialize<RealGoldStayTradeResultResponse>("{\"TradeFlag\":\"4\",\"ErrorCode\":\"E4\",\"TipsMsg\":\"\"}");
            Assert.Equal("4", result.TradeFlag);
            Assert.Equal("E4", result.ErrorCode);
        }

        [Fact]
        public void PendingOrderAndPositionRepliesGiveRowsAndColumnIndexes()
        {
            var pending = CommonHelper.JsonDeserialize<RealGoldResProResponse>(
                "{\"TradeFlag\":\"0\",\"MoreFlag\":\"1\",\"ProductIcoll\":[{\"Data\":\"0|1|委托号#1|1|品种\"},{\"Data\":\"C001#金条\"}],\"ProductIcollEx\":{\"commissionNum\":\"0\"}}");
            // The second row's Data must come back whole, with its '#' separator still in place,
            // so parsing does not split rows into columns.
            Assert.Equal("C001#金条", pending.ProductIcoll[1].Data);
            Assert.Equal("0", pending.ProductIcollEx.commissionNum);
            var repeal = CommonHelper.JsonDeserialize<RealGoldRepealResponse>("{\"TradeFlag\":\"0\",\"ConfirmData\":\"撤销C001\",\"PassFlag\":\"0\"}");
            Assert.Equal("撤销C001", repeal.ConfirmData);
            // Only NoDataTips and two ProductIcollEx values are checked here; the row in
            // ProductIcoll is not compared.
            var positions = CommonHelper.JsonDeserialize<RealGoldProResponse>(
                "{\"TradeFlag\":\"8\",\"NoDataTips\":\"暂无持仓\",\"ProductIcoll\":[{\"Data\":\"0|1|持仓码#1|1|可用\"}],\"ProductIcollEx\":{\"INSTID\":\"0\",\"AVLSTORG\":\"1\",\"ExtractGoldParam\":\"2\"}}");
            Assert.Equal("暂无持仓", positions.NoDataTips);
            Assert.Equal("1", positions.ProductIcollEx.AVLSTORG);
            Assert.Equal("2", positions.ProductIcollEx.ExtractGoldParam);
        }
    }
}
