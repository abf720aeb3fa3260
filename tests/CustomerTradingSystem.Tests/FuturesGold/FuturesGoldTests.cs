/*
 * Deserializes gold-futures server replies, written as inline JSON, through
 * CommonHelper.JsonDeserialize. It then checks the fields the trading screens read: page paths,
 * the default product, the product list, quote depth, order confirmation and result replies, and
 * table replies with their column indexes. No request is sent. Each test only builds a typed
 * object from text and asserts on its string properties.
 */
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels;
using Xunit;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;

namespace CustomerTradingSystem.Tests.FuturesGold
{
    /// <summary>
    /// 黄金期货：服务器回复按视图模型的读法(CommonHelper.JsonDeserialize)解析
    /// </summary>
    public class FuturesGoldTests
    {
        [Fact]
        public void TradeInfoReplyGivesThePagesTheDefaultAndTheTradableProducts()
        {
            // Numeric-looking values such as singleNum "1000", duotoubaobl "0.1" and changeLimit
            // "0.05" are kept as strings, not parsed.
            var reply = CommonHelper.JsonDeserialize<FuturesGoldTradeLongResponse>(
                "{\"TradeFlag\":\"0\",\"MyProPage\":\"/pro\",\"comTran\":\"/tran\",\"MakeDefaultPath\":\"/def\",\"FuturesGoldDefaultType\":\"AU12\"," +
                "\"ProductIcoll\":[{\"prodcode\":\"AU12\",\"prodName\":\"黄金12\",\"typeID\":\"AU12\",\"singleLow\":\"1\",\"singleNum\":\"1000\",\"PRICUNIT\":\"0\",\"sswr\":\"2\",\"duotoubaobl\":\"0.1\",\"changeLimit\":\"0.05\"}]}");
            Assert.Equal("/pro", reply.MyProPage);
            Assert.Equal("/tran", reply.comTran);
            Assert.Equal("AU12", reply.FuturesGoldDefaultType);
            FuturesGoldTradeProduct product = reply.ProductIcoll[0];
            Assert.Equal("AU12", product.typeID);
            Assert.Equal("1000", product.singleNum);
            Assert.Equal("0.1", product.duotoubaobl);
        }

        [Fact]
        public void QuoteReplyFillsTheDepthAndShowsDashesForMissingPricesButNotForTheName()
        {
            // midprice is sent empty and asklot5 as null, and both read back as "--". instname,
            // also sent empty, stays "", so the dash substitution covers the quote fields checked
            // but not the name.
            var reply = CommonHelper.JsonDeserialize<FuturesGoldQuoteResponse>(
                "{\"TradeFlag\":\"0\",\"ProductIcoll\":[{\"prodcode\":\"AU12\",\"instname\":\"\",\"midprice\":\"\",\"bid1\":\"385.10\",\"asklot5\":null,\"higlimit\":\"420\"}]}");
            Quote quote = reply.ProductIcoll[0];
            Assert.Equal("385.10", quote.bid1);
            Assert.Equal("420", quote.higlimit);
            Assert.Equal("--", quote.midprice);
            Assert.Equal("--", quote.asklot5);
            Assert.Equal("", quote.instname);
        }

        [Fact]
        public void OrderRepliesCarryTheConfirmTextThePasswordFlagAndTheResult()
        {
            // ConfirmData is HTML-like markup that passes through unchanged, and PassFlag "1" is
            // kept as text.
            var stay = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResponse>("{\"TradeFlag\":\"0\",\"ConfirmData\":\"<table>买入开仓 2手</table>\",\"PassFlag\":\"1\"}");
            Assert.Equal("<table>买入开仓 2手</table>", stay.ConfirmData);
            Assert.Equal("1", stay.PassFlag);
            // A non-zero TradeFlag ("5") with an empty TipsMsg still deserializes, and ErrorCode
            // carries the failure code.
            var result = CommonHelper.JsonDeserialize<FuturesGoldStayTradeResultResponse>("{\"TradeFlag\":\"5\",\"ErrorCode\":\"E5\",\"TipsMsg\":\"\"}");
            Assert.Equal("5", result.TradeFlag);
            Assert.Equal("E5", result.ErrorCode);
            var max = CommonHelper.JsonDeserialize<FuturesGoldMaxTradeAmtResponse>("{\"TradeFlag\":\"0\",\"maxhand\":\"12\"}");
            Assert.Equal("12", max.maxhand);
            // The two count-price results are separate string fields, here "0" and "3".
            var avg = CommonHelper.JsonDeserialize<FuturesGoldCountPriceResponse>("{\"TradeFlag\":\"0\",\"Result1\":\"0\",\"Result2\":\"3\"}");
            Assert.Equal("0", avg.Result1);
            Assert.Equal("3", avg.Result2);
        }

        [Fact]
        public void PositionAndPendingRepliesGiveRowsAndColumnIndexes()
        {
            // Each table row is one Data string with # between cells. ProductIcollEx maps column
            // names such as heyuedaima and FirstBuyProfit to index strings, here "0" and "4".
            var positions = CommonHelper.JsonDeserialize<FuturesGoldProResponse>(
                "{\"TradeFlag\":\"0\",\"ProductIcoll\":[{\"Data\":\"0|1|合约#1|1|多头可用\"},{\"Data\":\"AU12#3\"}]," +
                "\"ProductIcollEx\":{\"heyuedaima\":\"0\",\"firstBuyUseful\":\"1\",\"FirstBuyProfit\":\"4\",\"JGFlag\":\"5\"}}");
            Assert.Equal("AU12#3", positions.ProductIcoll[1].Data);
            Assert.Equal("0", positions.ProductIcollEx.heyuedaima);
            Assert.Equal("4", positions.ProductIcollEx.FirstBuyProfit);
            // An empty ProductIcoll with TradeFlag "8" still deserializes, giving the no-data
            // text, MoreFlag and the DeliveryType index.
            var pending = CommonHelper.JsonDeserialize<FuturesGoldResProResponse>(
                "{\"TradeFlag\":\"8\",\"NoDataTips\":\"暂无委托\",\"MoreFlag\":\"1\",\"ProductIcoll\":[],\"ProductIcollEx\":{\"DeliveryNum\":\"0\",\"DeliveryType\":\"2\"}}");
            Assert.Equal("暂无委托", pending.NoDataTips);
            Assert.Equal("1", pending.MoreFlag);
            Assert.Equal("2", pending.ProductIcollEx.DeliveryType);
            // Cancelling reuses the confirm-text-plus-PassFlag shape of the order reply. Here
            // PassFlag is "0".
            var repeal = CommonHelper.JsonDeserialize<FuturesGoldRepealResponse>("{\"TradeFlag\":\"0\",\"ConfirmData\":\"撤销S01\",\"PassFlag\":\"0\"}");
            Assert.Equal("撤销S01", repeal.ConfirmData);
            Assert.Equal("0", repeal.PassFlag);
        }
    }
}
