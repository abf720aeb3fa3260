/*
 * Checks that accrual precious-metal replies deserialize into their response types with the values
 * MetalAccrualViewModel reads. These cover opening pages and products, quotes, trial balances, buy
 * and redeem confirmations, and table replies with column indexes. The replies are written with
 * single quotes and turned into JSON by Read<T>. One test also pins the integer values of
 * E_AccrualType.
 */
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.MetalAccrual.ViewModels;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using Xunit;

namespace CustomerTradingSystem.Tests.MetalAccrual
{
    // Replies are read as MetalAccrualViewModel reads them; the requests post through the native security check, so they do not run here.
    public class MetalAccrualTests
    {
        /// <summary>
        /// Swaps every single quote for a double quote before deserializing, so a test value must
        /// not contain an apostrophe.
        /// </summary>
        private static T Read<T>(string json)
        {
            return CommonHelper.JsonDeserialize<T>(json.Replace('\'', '"'));
        }

        [Fact]
        public void OpeningReadsThePagesAndTheTradableProducts()
        {
            var r = Read<MetalAccrualTradeLongResponse>("{'TradeFlag':'0','MyProPage':'/p','PreciousGoldTran':'/t','MyRepealActive':'1','RenovateInterval':'30','ProductIcoll':[{'productID':'L','proPre':'4','settleCurrPre':'2','buyMinAmt':'100','sellStep':'0.5'}]}");
            Assert.Equal("/t", r.PreciousGoldTran);
            Assert.Equal("1", r.MyRepealActive);
            Assert.Equal("L", r.ProductIcoll[0].productID);
            Assert.Equal("0.5", r.ProductIcoll[0].sellStep);
        }

        [Fact]
        public void QuotesShowDashesForPricesTheServerLeftEmpty()
        {
            // buyRate sent empty and highPrice sent null both read back as "--", while sellRate
            // and buyRiseSign keep their text.
            var r = Read<MetalAccrualQuoteResponse>("{'TradeFlag':'0','ProductIcoll':[{'productID':'L','buyRate':'','sellRate':'301.5','highPrice':null,'buyRiseSign':'1'}]}");
            Assert.Equal("--", r.ProductIcoll[0].buyRate);
            Assert.Equal("--", r.ProductIcoll[0].highPrice);
            Assert.Equal("301.5", r.ProductIcoll[0].sellRate);
            Assert.Equal("1", r.ProductIcoll[0].buyRiseSign);
        }

        [Fact]
        public void BuyingByMoneyAndByGramsSendTheTrialsAccrualCodes()
        {
            // Trade() sends ((int)AccrualType) as jcType; the money trial (GetAccrualShare) sends "0", the gram trial "1".
            Assert.Equal("0", ((int)E_AccrualType.ByAmount).ToString());
            Assert.Equal("1", ((int)E_AccrualType.ByQty).ToString());
        }

        [Fact]
        public void TrialBalanceAndAverageCostAreRead()
        {
            // Qty, tradeAmount and AVGPrice keep their decimal places as strings, for example
            // "0.3312" and "288.10".
            var r = Read<MetalAccrualAccountResponse>("{'TradeFlag':'0','Qty':'0.3312','tradeAmount':'99.36','AVGPrice':'288.10','Balances':[{'currType':'001','usableAmt':'5000.00'}]}");
            Assert.Equal("0.3312", r.Qty);
            Assert.Equal("99.36", r.tradeAmount);
            Assert.Equal("288.10", r.AVGPrice);
            Assert.Equal("5000.00", r.Balances[0].usableAmt);
        }

        [Fact]
        public void BuyAndRedeemRepliesCarryTheConfirmationAndResult()
        {
            // SaleTimeTips is sent but not asserted; only SaleTime and ConfirmData are checked.
            var buy = Read<MetalAccrualRealTradeResponse>("{'TradeFlag':'0','SaleTime':'30','ConfirmData':'买入 1克','SaleTimeTips':'已超时'}");
            Assert.Equal("30", buy.SaleTime);
            Assert.Equal("买入 1克", buy.ConfirmData);
            var done = Read<MetalAccrualRealTradeResultResponse>("{'TradeFlag':'0','TipsMsg':'成功','IsDraw':'1','DrawPath':'/draw'}");
            Assert.Equal("/draw", done.DrawPath);
            var redeem = Read<MetalAccrualReddemTradeResponse>("{'TradeFlag':'0','SaleTime':'20','ConfirmData':'赎回 2克'}");
            Assert.Equal("20", redeem.SaleTime);
            // A failed redeem, TradeFlag "1", still yields its TipsMsg.
            Assert.Equal("失败", Read<MetalAccrualReddemTradeResultResponse>("{'TradeFlag':'1','TipsMsg':'失败'}").TipsMsg);
        }

        [Fact]
        public void PositionAndPlanTablesArriveAsRowsWithColumnIndexes()
        {
            // Rows come as Data strings with # between cells, and ProductIcollEx gives column
            // indexes, such as Balance at "1".
            var pro = Read<MetalAccrualProResponse>("{'TradeFlag':'0','ProductIcoll':[{'Data':'0|1|产品#1|1|余额'},{'Data':'L#2.5'}],'ProductIcollEx':{'prodCode':'0','Balance':'1','isTransfer':'2'}}");
            Assert.Equal("L#2.5", pro.ProductIcoll[1].Data);
            Assert.Equal("1", pro.ProductIcollEx.Balance);
            // An empty list with TradeFlag "8" still carries NoDataTips, MoreFlag, MorePage and
            // the menulist index.
            var plans = Read<MetalAccrualResProResponse>("{'TradeFlag':'8','NoDataTips':'暂无协议','MoreFlag':'1','MorePage':'menuMore','ProductIcoll':[],'ProductIcollEx':{'AgreementId':'1','menulist':'3'}}");
            Assert.Equal("menuMore", plans.MorePage);
            Assert.Equal("3", plans.ProductIcollEx.menulist);
            Assert.Equal("已终止", Read<MetalAccrualRepealResultResponse>("{'TradeFlag':'0','TipsMsg':'已终止'}").TipsMsg);
        }
    }
}
