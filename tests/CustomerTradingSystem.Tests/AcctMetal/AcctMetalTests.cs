/*
 * Deserializes sample AcctMetal replies with CommonHelper.JsonDeserialize: trade info, quotes,
 * real and pending trades, repeal, account, positions and discounts. Each test asserts the filled
 * properties. The last test sorts AcctMetalStayTime items to check their comparison rule. Unlike
 * the other reply tests here, the JSON is written with escaped double quotes and needs no quote
 * swapping.
 */
using System.Collections.Generic;
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels;
using Xunit;
using CommonHelper = CustomerTradingSystem.Common.ViewModels.CommonHelper;
using TradeLongResponse = CustomerTradingSystem.AcctMetal.ViewModels.AcctMetalTradeLongResponse;

namespace CustomerTradingSystem.Tests.AcctMetal
{
    /// <summary>
    /// 账户贵金属：服务器回复按视图模型的读法(CommonHelper.JsonDeserialize)解析，以及模型的规则
    /// </summary>
    public class AcctMetalTests
    {
        [Fact]
        public void TradeInfoReplyGivesTheModulePagesAndTheProducts()
        {
            // The reply gives the module page paths together with product rows that carry combined
            // code-text fields.
            var reply = CommonHelper.JsonDeserialize<TradeLongResponse>(
                "{\"TradeFlag\":\"0\",\"AcctGoldTran\":\"/tran\",\"FundsApplyPage\":\"/apply\",\"RiskTestPage\":\"/risk\",\"isAreaDeRate\":\"1\",\"qurryDeRate\":\"/derate\"," +
                "\"ProductIcoll\":[{\"productID\":\"P1\",\"tradePre\":\"2\",\"comType\":\"1-获利|6-一对多\",\"entrustTime\":\"1-当日-16\"}]}");
            Assert.Equal("/tran", reply.AcctGoldTran);
            Assert.Equal("/apply", reply.FundsApplyPage);
            Assert.Equal("/risk", reply.RiskTestPage);
            Assert.Equal("/derate", reply.qurryDeRate);
            // comType holds code-text pairs joined by '|', and entrustTime a code-text-number
            // triple; both are kept verbatim.
            Assert.Equal("1-获利|6-一对多", reply.ProductIcoll[0].comType);
            Assert.Equal("1-当日-16", reply.ProductIcoll[0].entrustTime);
        }

        [Fact]
        public void QuoteReplyKeepsTheCashSignTextAndShowsDashesForMissingPrices()
        {
            // The second product carries only productID, so its other fields show what a quote
            // holds when the reply leaves them out.
            var reply = CommonHelper.JsonDeserialize<AcctMetalQuoteResponse>(
                "{\"TradeFlag\":\"0\",\"ProductIcoll\":[{\"productID\":\"P1\",\"buyRate\":\"385.10\",\"sellRate\":\"\",\"middPrice\":null,\"CashSign\":\"2\"},{\"productID\":\"P2\"}]}");
            Quote quote = reply.ProductIcoll[0];
            // An empty sellRate and a null middPrice both become '--'.
            Assert.Equal("--", quote.sellRate);
            Assert.Equal("--", quote.middPrice);
            // A CashSign given in the reply is kept as it came.
            Assert.Equal("2", quote.CashSign);
            // A quote the reply gives no sign for starts as the tile's Reset() sets it for a non-RMB product.
            Assert.Equal("1", reply.ProductIcoll[1].CashSign);
        }

        [Fact]
        public void TradeRepliesCarryTheLockTimeTheConfirmTextAndTheResult()
        {
            var real = CommonHelper.JsonDeserialize<AcctMetalRealTradeResponse>("{\"TradeFlag\":\"0\",\"SaleTime\":\"15\",\"ConfirmData\":\"买入 P1\"}");
            Assert.Equal("15", real.SaleTime);
            Assert.Equal("买入 P1", real.ConfirmData);
            var result = CommonHelper.JsonDeserialize<AcctMetalRealTradeResultResponse>("{\"TradeFlag\":\"0\",\"TipsMsg\":\"成功\",\"SuccessDataUp\":\"up\"}");
            Assert.Equal("up", result.SuccessDataUp);
            var stay = CommonHelper.JsonDeserialize<AcctMetalStayTradeResponse>("{\"TradeFlag\":\"0\",\"ConfirmData\":\"挂单 P1\"}");
            Assert.Equal("挂单 P1", stay.ConfirmData);
        }

        [Fact]
        public void PendingOrderAndRepealRepliesGiveTheColumnsAndTheConfirm()
        {
            // The first Data row holds the column spec and the next holds the values; both stay
            // raw strings here.
            var pending = CommonHelper.JsonDeserialize<AcctMetalResProResponse>(
                "{\"TradeFlag\":\"0\",\"MoreFlag\":\"1\",\"ProductIcoll\":[{\"Data\":\"0|1|编号#1|0|状态\"},{\"Data\":\"C1#0\"}],\"ProductIcollEx\":{\"commissionId\":\"0\",\"commissionMode\":\"1\"}}");
            Assert.Equal("C1#0", pending.ProductIcoll[1].Data);
            // commissionMode is read from the single ProductIcollEx object.
            Assert.Equal("1", pending.ProductIcollEx.commissionMode);
            var repeal = CommonHelper.JsonDeserialize<AcctMetalRepealResponse>("{\"TradeFlag\":\"0\",\"SaleTime\":\"20\",\"ConfirmData\":\"撤销C1\"}");
            Assert.Equal("撤销C1", repeal.ConfirmData);
        }

        [Fact]
        public void AccountRepliesGiveBalancesMarginPositionsAndDiscounts()
        {
            // Keys are spelled exactly as the response class names them, avialableBalance
            // included.
            var account = CommonHelper.JsonDeserialize<AcctMetalAccountResponse>(
                "{\"TradeFlag\":\"0\",\"avialableBalance\":\"1,000.00\",\"AcGoldShareSaleMarginProportionRMB\":\"50%\",\"Balances\":[{\"currType\":\"014\",\"cashSign\":\"1\",\"usableAmt\":\"12.5\"}]}");
            Assert.Equal("50%", account.AcGoldShareSaleMarginProportionRMB);
            Assert.Equal("12.5", account.Balances[0].usableAmt);
            var positions = CommonHelper.JsonDeserialize<AcctMetalProResponse>(
                "{\"TradeFlag\":\"8\",\"ProductIcoll\":[],\"ProductIcollEx\":{\"prodcode\":\"0\",\"cashsign\":\"1\",\"actualbalance\":\"2\",\"avibalance\":\"3\"}}");
            // The position column object is filled even though TradeFlag is '8' and ProductIcoll
            // is empty.
            Assert.Equal("3", positions.ProductIcollEx.avibalance);
            var favourable = CommonHelper.JsonDeserialize<AcctMetalFavourableTradeInfoResponse>(
                "{\"TradeFlag\":\"0\",\"YHFlag\":\"1\",\"DeRatePrice\":\"350120000000\",\"rg\":[{\"YH_NO\":\"1\",\"YH_Amt\":\"5\"}]}");
            Assert.Equal("5", favourable.rg[0].YH_Amt);
        }

        [Fact]
        public void StayTimesSortByTheirNumericCode()
        {
            // As text, '10' would sort before '5'; Sort() puts '5' first, so items compare by the
            // numeric value of StayTimeID.
            var times = new List<AcctMetalStayTime> { new AcctMetalStayTime("10", "b"), new AcctMetalStayTime("5", "a") };
            times.Sort();
            Assert.Equal("5", times[0].StayTimeID);
        }
    }
}
