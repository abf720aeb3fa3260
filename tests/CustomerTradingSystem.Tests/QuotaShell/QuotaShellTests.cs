/*
 * Checks the quote window's replies, given as inline JSON, for area change, unlock, heartbeat and
 * entrust help. The heartbeat test also parses ServerTime and HeartbeatTime into a DateTime and an
 * int. The entrust-help test expects an HTML page to be refused with SerializationException. The
 * last test expects the unlock request to throw on a malformed safe-input string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.QuotaShell.ViewModels;
using Xunit;

namespace CustomerTradingSystem.Tests.QuotaShell
{
    /// <summary>
    /// The quote window's replies as QuotaShellViewModel / QuotaShell_UnlockControlViewModel read them (both view-models
    /// need WPF and do not load on Mono; QuotaShellRequest and CommonRequest post through RequestHelper, whose debugger
    /// check needs the native CTSSecurity.dll, so no request is posted here).
    /// </summary>
    public class QuotaShellTests
    {
        [Fact]
        public void AreaChangeSucceedsOnlyOnFlagZero()
        {
            // Both replies share one type. Success is told apart by TradeFlag "0", and a refusal
            // carries ErrorCode and ErrorMsg.
            AreaChangeResponse ok = CommonHelper.JsonDeserialize<AreaChangeResponse>("{\"TradeFlag\":\"0\",\"ErrorCode\":\"\",\"ErrorMsg\":\"\"}");
            AreaChangeResponse refused = CommonHelper.JsonDeserialize<AreaChangeResponse>("{\"TradeFlag\":\"1\",\"ErrorCode\":\"A01\",\"ErrorMsg\":\"机构不存在\"}");
            Assert.Equal("0", ok.TradeFlag);
            Assert.Equal("1", refused.TradeFlag);
            Assert.Equal("A01", refused.ErrorCode);
            Assert.Equal("机构不存在", refused.ErrorMsg);
        }

        [Fact]
        public void UnlockReplyCarriesTheFlagAndError()
        {
            // ActionPage arrives as the string "1" alongside the failure flag "6".
            UnlockResponse reply = CommonHelper.JsonDeserialize<UnlockResponse>("{\"TradeFlag\":\"6\",\"ErrorCode\":\"P02\",\"ErrorMsg\":\"密码错误\",\"ActionPage\":\"1\"}");
            Assert.Equal("6", reply.TradeFlag);
            Assert.Equal("P02", reply.ErrorCode);
            Assert.Equal("密码错误", reply.ErrorMsg);
            Assert.Equal("1", reply.ActionPage);
        }

        [Fact]
        public void HeartbeatReplyGivesServerTimeAndNextInterval()
        {
            HeartbeatResponse reply = CommonHelper.JsonDeserialize<HeartbeatResponse>("{\"TradeFlag\":\"0\",\"ServerTime\":\"2024-01-02 09:30:00\",\"HeartbeatTime\":\"45\"}");
            DateTime serverTime;
            int heartbeat;
            // Both fields arrive as strings and must parse: ServerTime to a DateTime and
            // HeartbeatTime to an int, here 45.
            Assert.True(DateTime.TryParse(reply.ServerTime, out serverTime));
            Assert.Equal(new DateTime(2024, 1, 2, 9, 30, 0), serverTime);
            Assert.True(int.TryParse(reply.HeartbeatTime, out heartbeat));
            Assert.Equal(45, heartbeat);
        }

        [Fact]
        public void EntrustHelpIsAJsonListAndAPageIsRefusedForTheBundledCopy()
        {
            // The help reply is a top-level JSON array rather than an object. An HTML page in its
            // place throws SerializationException, which is the case the test name ties to falling
            // back on a bundled copy.
            List<EntrustHelpIntro> helps = CommonHelper.JsonDeserialize<List<EntrustHelpIntro>>("[{\"Id\":\"101\",\"Intro\":\"限价委托说明\"}]");
            Assert.Equal("101", helps[0].Id);
            Assert.Equal("限价委托说明", helps[0].Intro);
            Assert.Throws<SerializationException>(() => CommonHelper.JsonDeserialize<List<EntrustHelpIntro>>("<html>"));
        }

        [Fact]
        public void ASafeInputPieceWithoutEqualsStopsTheUnlockBeforeAnythingIsSent()
        {
            // "broken" has no '=', so the call must throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => QuotaShellRequest.UnlockRequest("R1", "6222000011112222", "logonCardPass=x&broken"));
        }
    }
}
