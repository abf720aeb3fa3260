/*
 * Checks that login-time replies, given as inline JSON, deserialize into LoginResponse,
 * StartInfoResponse, LoginCheckResponse and GrayBeanOut. It checks the values the login screen
 * reads, nested menu lists included. The last test calls LoginRequest.SendRequest directly with a
 * malformed safe-input string and expects ArgumentOutOfRangeException.
 */
using System;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Login.ViewModels;
using Xunit;

namespace CustomerTradingSystem.Tests.Login
{
    /// <summary>
    /// Login's replies as LoginViewModel reads them (LoginViewModel itself needs WPF and does not load on Mono;
    /// LoginRequest posts through RequestHelper, whose debugger check needs the native CTSSecurity.dll).
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void LoginReplyCarriesTheSessionTimesAreasAndTradeMenus()
        {
            // AreaMsg keeps its pipe-separated code-name pairs, trailing pipe included, as one
            // string. MenuPage nests MenuItems, and Visible is a JSON boolean rather than a
            // string.
            LoginResponse reply = CommonHelper.JsonDeserialize<LoginResponse>(
                "{\"TradeFlag\":\"0\",\"Sessionid\":\"S1\",\"OverTime\":\"600\",\"HeartbeatReTime\":\"30\",\"AreaMsg\":\"0200-北京|0100-上海|\"," +
                "\"CisNo\":\"110101\",\"TransQuoteDataGetType\":\"1\",\"MenuPage\":[{\"Type\":\"system\",\"Visible\":true," +
                "\"MenuItems\":[{\"Key\":\"menuSecuritySetting\",\"Title\":\"安全设置\",\"Visible\":true}]}]}");
            Assert.Equal("0", reply.TradeFlag);
            Assert.Equal("S1", reply.Sessionid);
            Assert.Equal("600", reply.OverTime);
            Assert.Equal("30", reply.HeartbeatReTime);
            Assert.Equal("0200-北京|0100-上海|", reply.AreaMsg);
            Assert.Equal("110101", reply.CisNo);
            Assert.Equal("1", reply.TransQuoteDataGetType);
            Assert.Equal("system", reply.MenuPage[0].Type);
            Assert.Equal("menuSecuritySetting", reply.MenuPage[0].MenuItems[0].Key);
            // A field absent from the JSON reads as null, not as an empty string.
            Assert.Null(reply.ErrorMsg);
        }

        [Fact]
        public void StartInfoIsReadUnderTheServersOwnFieldNames()
        {
            // The property names follow the server's spelling, QuotaUesrServerList included.
            // ServerTime stays an unparsed string here.
            StartInfoResponse info = CommonHelper.JsonDeserialize<StartInfoResponse>(
                "{\"QuotaUesrServerList\":\"c:3\",\"QuotaGuestServerList\":\"a:1|b:2\",\"guestTryConnNum\":\"3\",\"proConnFrequency\":\"10\"," +
                "\"ControlFlag\":\"1\",\"ServerTime\":\"2024-01-02 09:30:00\",\"QuotaMenus\":[{\"Type\":\"product\",\"MenuItems\":[{\"Key\":\"menuHome\"}]}]," +
                "\"InfoPages\":[{\"Menukey\":\"menuNews\",\"Path\":\"/news\"}]}");
            Assert.Equal("c:3", info.QuotaUesrServerList);
            Assert.Equal("a:1|b:2", info.QuotaGuestServerList);
            Assert.Equal("3", info.guestTryConnNum);
            Assert.Equal("10", info.proConnFrequency);
            Assert.Equal("1", info.ControlFlag);
            Assert.Equal("2024-01-02 09:30:00", info.ServerTime);
            Assert.Equal("menuHome", info.QuotaMenus[0].MenuItems[0].Key);
            Assert.Equal("/news", info.InfoPages[0].Path);
        }

        [Fact]
        public void FileCheckAndGrayRepliesAreRead()
        {
            LoginCheckResponse check = CommonHelper.JsonDeserialize<LoginCheckResponse>("{\"FileMap\":\"m1\",\"FileID\":\"f1\"}");
            Assert.Equal("m1", check.FileMap);
            Assert.Equal("f1", check.FileID);
            // isGray arrives as the string "1", not as a boolean.
            Assert.Equal("1", CommonHelper.JsonDeserialize<GrayBeanOut>("{\"isGray\":\"1\"}").isGray);
        }

        [Fact]
        public void ASafeInputPieceWithoutEqualsStopsTheLoginBeforeAnythingIsSent()
        {
            // The last argument holds &-separated name=value pieces. Because "broken" has no '=',
            // the call must throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() =>
                LoginRequest.SendRequest("130", "64", "R1", "name", "K", "", "", "logonCardPass=x&broken"));
        }
    }
}
