/*
 * Tests the shared helpers: AES round trip, JSON reading, GBK form encoding, amounts written in
 * Chinese capitals, decimal and remainder rules, the saved user settings file, configured root
 * keys, server time sync, hiding menus and the version check. Several tests change static or
 * on-disk state, such as GlobalValues, the hidden-menu list and the user data file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using Xunit;

namespace CustomerTradingSystem.Tests.Common
{
    public class CommonTests
    {
        /// <summary>
        /// A fixed key and IV make the output deterministic, so it can be compared to one exact
        /// string.
        /// </summary>
        private const string Key = "0123456789abcdef";
        private const string IV = "00112233445566778899aabbccddeeff";

        [Fact]
        public void LogLinesAreEncryptedAsTheLaunchersEncryptAndDecryptBack()
        {
            string encrypted = CommonHelper.EncryptAES("hello 世界", Key, IV);
            // The same text, key and IV always give this output, so any change to the cipher,
            // padding or text encoding breaks the match.
            Assert.Equal("M0E0N0Q0NThGOEVENTRENjRBQ0U3Q0IyMTAyRkI0REU=", encrypted);
            Assert.Equal("hello 世界", CommonHelper.DecryptAES(encrypted, Key, IV));
        }

        [Fact]
        public void ServerRepliesAreReadFromJsonAndBadJsonIsRefused()
        {
            BasicResponse reply = CommonHelper.JsonDeserialize<BasicResponse>("{\"TradeFlag\":\"1\",\"ErrorCode\":\"E01\",\"ErrorMsg\":\"余额不足\"}");
            Assert.Equal("1", reply.TradeFlag);
            Assert.Equal("E01", reply.ErrorCode);
            Assert.Equal("余额不足", reply.ErrorMsg);
            // Input that is not JSON throws SerializationException rather than returning null.
            Assert.Throws<SerializationException>(() => CommonHelper.JsonDeserialize<BasicResponse>("<html>"));
        }

        [Fact]
        public void FormValuesAreSentAsGbkEscapes()
        {
            var form = new Dictionary<string, string> { { "a", "x y" }, { "name", "中" } };
            // A space becomes '+', pairs join with '&', and '中' is written as its two GBK bytes
            // escaped in lowercase hex.
            Assert.Equal("a=x+y&name=%d6%d0", RequestHelper.TransParamData(form));
        }

        [Fact]
        public void AmountsAreWrittenInChineseCapitals()
        {
            // The input is in fen: '120' is 1.20, written 壹元贰角, and '5' is 伍分.
            Assert.Equal("壹元贰角", TradeHelper.CmycurD("120"));
            Assert.Equal("伍分", TradeHelper.CmycurD("5"));
            Assert.Equal("零元整", TradeHelper.CmycurD("0"));
            // Input with a decimal point gives an empty string.
            Assert.Equal("", TradeHelper.CmycurD("1.234"));
            // Nine digits with a limit of 8 gives the too-long message instead of a result.
            Assert.Equal("太长的金额！", TradeHelper.CmycurD1("100000001", 8));
        }

        [Fact]
        public void DecimalPlacesAndRemainderFollowTheTradeRules()
        {
            // CheckDecimal counts the digits after the point: 1.25 gives 2, and a whole number
            // gives 0.
            Assert.Equal(2, TradeHelper.CheckDecimal(1.25));
            Assert.Equal(0, TradeHelper.CheckDecimal(3));
            // The result keeps the sign of the dividend, as C#'s % does: -7 and 3 give -1.
            Assert.Equal(-1, TradeHelper.Modulus(-7, 3));
        }

        [Fact]
        public void UserSettingsAreSavedAndReadBack()
        {
            // Writes to the real user data file at SettingsUtility.UserDataFilePath, so the key
            // stays saved after the test.
            UserDataUtility.SaveUserDataConfig(UserDataUtility.LoginOutTipKey, "0");
            Assert.Equal("0", UserDataUtility.GetUserDataConfig(UserDataUtility.LoginOutTipKey));
            Assert.Contains("LoginOutTip", File.ReadAllText(SettingsUtility.UserDataFilePath));
            // A key that was never saved reads as an empty string, not null.
            Assert.Equal(string.Empty, UserDataUtility.GetUserDataConfig("NeverSaved"));
        }

        [Fact]
        public void TrustedRootKeysAreReadFromTheConfigInTheFormTheCertificateCheckCompares()
        {
            // Both configured keys must match these uppercase hex strings, in this order.
            Assert.Equal(new[] { "3082010A0282010100AB", "3082010A0282010100CD" }, DefaultValues.rootCertPubkey);
        }

        [Fact]
        public void ServerTimeRunsFromTheLastSync()
        {
            DateTime server = DateTime.Now.AddHours(-3);
            // After a sync to a time three hours back, ServerTime runs on from that point, so it
            // stays within five seconds of it.
            GlobalValues.AsyncServerTime(server);
            TimeSpan drift = GlobalValues.ServerTime - server;
            Assert.InRange(drift.TotalSeconds, 0, 5);
        }

        [Fact]
        public void MenusTheUserHidIsMarkedInvisibleAtEveryLevel()
        {
            // The hidden list is static, so the key is removed again at the end.
            GlobalValues.QuotaUserMenuUnDisplayConfigs.Add("menuNews");
            var leaf = new ConfigMenuItem { Key = "menuNews" };
            var menus = new List<ConfigMenu> { new ConfigMenu { MenuItems = new List<ConfigMenuItem> { new ConfigMenuItem { Key = "menuHome", MenuItems = new List<ConfigMenuItem> { leaf } } } } };
            // Walks the nested MenuItems: the parent menuHome stays visible while its child
            // menuNews is hidden.
            MenuHelper.LoadUserMenuConfigs(menus);
            Assert.True(menus[0].MenuItems[0].UserVisible);
            Assert.False(leaf.UserVisible);
            GlobalValues.QuotaUserMenuUnDisplayConfigs.Remove("menuNews");
        }

        [Fact]
        public void MenuNeedsUpdateOnlyForANewerVersion()
        {
            // IsNeedUpdate compares against GlobalValues.Version: a higher version returns true,
            // an equal one false.
            GlobalValues.Version = "1.37.0.0";
            Assert.True(CommonHelper.IsNeedUpdate("1.38.0.0"));
            Assert.False(CommonHelper.IsNeedUpdate("1.37.0.0"));
        }
    }
}
