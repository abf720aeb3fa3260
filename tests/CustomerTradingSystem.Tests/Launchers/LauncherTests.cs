/*
 * Exercises the Repair assembly's Controler helpers: encryption round trips, SHA-1 of files, JSON
 * and XML reading of launcher configuration, and HTTP post and download against a LoopbackServer.
 * Extern aliases let types from the Starter, Updater and Repair assemblies, which share the
 * CustomerTradingSystem namespace, be named apart. The file also loads the installed launcher
 * executables and version libraries from bytes under the InstallRoot recorded in this assembly's
 * metadata. It then checks their embedded BAML resources and the versions they report.
 */
extern alias Starter;
extern alias Updater;
extern alias Repair;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using Xunit;
using APPROOT = Repair::CustomerTradingSystem.APPROOT;
using Controler = Repair::CustomerTradingSystem.Controler;
using GolbalData = Repair::CustomerTradingSystem.GolbalData;
using StarterConfigation = Starter::CustomerTradingSystem.StarterConfigation;
using UpdaterConfigation = Updater::CustomerTradingSystem.UpdaterConfigation;

namespace CustomerTradingSystem.Tests.Launchers
{
    public class LauncherTests
    {
        // The Starter's pair: 16 hex characters of key, 32 of IV.
        private const string Key = "0123456789abcdef";
        private const string IV = "00112233445566778899aabbccddeeff";

        /// <summary>
        /// Read from an AssemblyMetadata attribute keyed "InstallRoot" on the test assembly. First
        /// throws InvalidOperationException if no such attribute exists, which fails every test
        /// that uses this path.
        /// </summary>
        public static string InstallRoot
        {
            get
            {
                return typeof(LauncherTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "InstallRoot").Value;
            }
        }

        [Fact]
        public void StarterDecryptsTheKeyTheServerEncrypted()
        {
            // The ciphertext is a fixed literal. The test checks that Decrypt under Key and IV
            // reproduces the expected text, non-ASCII characters included.
            Assert.Equal("hello 世界", Controler.Decrypt("M0E0N0Q0NThGOEVENTRENjRBQ0U3Q0IyMTAyRkI0REU=", Key, IV));
        }

        [Fact]
        public void EncryptThenDecryptGivesTheTextBack()
        {
            // Covers a short string and a 70,000-character one. The long one checks that the round
            // trip holds for input far longer than a single cipher block.
            foreach (string text in new[] { "LogKey-1234567890", new string('x', 70000) })
            {
                Assert.Equal(text, Controler.Decrypt(Controler.Encrypt(text, Key, IV), Key, IV));
            }
        }

        [Fact]
        public void DecryptUnderAnotherKeyFails()
        {
            string encrypted = Controler.Encrypt("LogKey", Key, IV);
            // Decrypting under a different 16-character key must throw. ThrowsAny accepts any
            // exception type, so the test does not fix which one.
            Assert.ThrowsAny<Exception>(() => Controler.Decrypt(encrypted, "fedcba9876543210", IV));
        }

        [Fact]
        public void ComputeSHA1GivesTheLowercaseDigestOrEmptyForAMissingFile()
        {
            // The expected value is the standard SHA-1 of the three bytes "abc" in lowercase hex
            // without separators. After the file is deleted, the same call returns an empty string
            // instead of throwing.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "abc");
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Controler.ComputeSHA1(path));
            File.Delete(path);
            Assert.Equal(string.Empty, Controler.ComputeSHA1(path));
        }

        [Fact]
        public void StartServletReplyIsReadIntoStarterConfigation()
        {
            // The JSON keys use the same spelling as the properties, UpdateRepuest included.
            var config = Controler.Deserialize<StarterConfigation>("{\"StartFlag\":\"1\",\"StarterKey\":\"k\",\"StarterIV\":\"v\",\"BackupPath\":\"https://h/setup.exe\",\"RepairPath\":\"https://h/repair.xml\",\"UpdateRepuest\":\"/servlet/Update\"}");
            Assert.Equal("1", config.StartFlag);
            Assert.Equal("k", config.StarterKey);
            Assert.Equal("v", config.StarterIV);
            Assert.Equal("https://h/setup.exe", config.BackupPath);
            Assert.Equal("https://h/repair.xml", config.RepairPath);
            Assert.Equal("/servlet/Update", config.UpdateRepuest);
        }

        [Fact]
        public void UpdateServletReplyIsReadIntoUpdaterConfigation()
        {
            var config = Controler.Deserialize<UpdaterConfigation>("{\"UpdateServer\":\"https://h/app.xml\",\"IsUpdate\":\"2\",\"UpdateTips\":\"a<br>b\",\"LogKey\":\"lk\",\"LogIV\":\"li\"}");
            Assert.Equal("https://h/app.xml", config.UpdateServer);
            Assert.Equal("2", config.IsUpdate);
            Assert.Equal("a<br>b", config.UpdateTips);
            Assert.Equal("lk", config.LogKey);
            Assert.Equal("li", config.LogIV);
        }

        [Fact]
        public void BadJsonIsRefused()
        {
            // For text that is not JSON, Controler.Deserialize throws SerializationException
            // rather than returning null or defaults.
            Assert.Throws<SerializationException>(() => Controler.Deserialize<StarterConfigation>("<html>busy</html>"));
        }

        [Fact]
        public void FileListIsReadIntoApprootOrNullWhenBad()
        {
            // Version and RootUrl are child elements read as text, while each FileItem carries its
            // data in attributes.
            string xml = "<APPROOT><Version>1.27.0.1</Version><IsAllSetup>0</IsAllSetup><AllSetupConfigUrl/><RootUrl>https://h/files</RootUrl><Files>"
                + "<FileItem Name=\"u\" Version=\"1\" LocalPath=\"UpdaterNEW/u.exe\" DownloadPath=\"u.exe\" Hash=\"ab\" NeedRegist=\"0\"/></Files></APPROOT>";
            var root = (APPROOT)Controler.XMLDeserialize(typeof(APPROOT), xml);
            Assert.Equal("1.27.0.1", root.Version);
            Assert.Equal("https://h/files", root.RootUrl);
            var item = Assert.Single(root.Files);
            Assert.Equal("UpdaterNEW/u.exe", item.LocalPath);
            Assert.Equal("ab", item.Hash);
            // Truncated XML makes XMLDeserialize return null, unlike the JSON reader above, which
            // throws.
            Assert.Null(Controler.XMLDeserialize(typeof(APPROOT), "<APPROOT><Files>"));
        }

        [Fact]
        public void PostAndDownloadReachTheServer()
        {
            // The server answers every path with the same body, so both the post and the download
            // receive this JSON text.
            using (var server = new LoopbackServer("{\"StartFlag\":\"0\"}"))
            {
                string reply = Controler.GetPostResponse(server.Root + "/servlet/GetStartDataServlet", "TradeVersion=1.27.0.0&randomKey=" + Key + IV);
                Assert.Equal("{\"StartFlag\":\"0\"}", reply);
                Assert.Equal("/servlet/GetStartDataServlet", server.Paths[0]);
                // The form body must reach the server unchanged, with Key and IV concatenated
                // after randomKey=.
                Assert.Equal("TradeVersion=1.27.0.0&randomKey=" + Key + IV, server.Bodies[0]);

                string file = Path.GetTempFileName();
                var progress = GolbalData.Instance;
                // The hash DownLoadFile returns must equal ComputeSHA1 of the written file. The
                // progress object passed in must end with Infomation text starting "已经下载:".
                string hash = Controler.DownLoadFile(server.Root + "/files/u.exe", file, progress);
                Assert.Equal(Controler.ComputeSHA1(file), hash);
                Assert.Equal("{\"StartFlag\":\"0\"}", File.ReadAllText(file));
                Assert.StartsWith("已经下载:", progress.Infomation);
                File.Delete(file);
            }
        }

        [Fact]
        public void VersionLibrariesAreReadByBytesFromTheInstallLayout()
        {
            // Each version library is loaded from bytes, and the result of its
            // VersionValues.GetVersion is compared with the version expected for the installed
            // layout.
            Assert.Equal("1.37.0.0", ReadVersion(Path.Combine(InstallRoot, "CustomerTradingSystem.Version.dll"), "CustomerTradingSystem.Version.VersionValues"));
            Assert.Equal("1.27.0.0", ReadVersion(Path.Combine(InstallRoot, "UpdaterNEW", "UpdaterVersion.dll"), "CustomerTradingSystem.UpdaterVersion.VersionValues"));
        }

        [Fact]
        public void EachLauncherHoldsTheBamlItsAppLoadsAtStart()
        {
            // StartupUri="MainWindow.xaml" (Starter) and LoadComponent("/Resources/Index.xaml") (all four).
            Assert.Contains("mainwindow.baml", BamlNames("Starter/CustomerTradingSystem_Starter.exe"));
            foreach (string exe in new[] { "Starter/CustomerTradingSystem_Starter.exe", "UpdaterNEW/CustomerTradingSystem_Updater.exe", "UpdaterNEW/CustomerTradingSystem_UpdaterUAC.exe", "Repair/CustomerTradingSystem_Repair.exe" })
            {
                // Compiled XAML entries are keyed by lowercase path in .g.resources, hence the
                // lowercase names.
                Assert.Contains("resources/index.baml", BamlNames(exe));
            }
        }

        /// <summary>
        /// Loading from bytes avoids holding the executable file open. Single requires exactly one
        /// manifest resource ending in .g.resources. The returned strings are that resource's entry
        /// keys.
        /// </summary>
        private static string[] BamlNames(string exe)
        {
            var assembly = Assembly.Load(File.ReadAllBytes(Path.Combine(InstallRoot, exe)));
            string name = assembly.GetManifestResourceNames().Single(n => n.EndsWith(".g.resources"));
            using (var reader = new System.Resources.ResourceReader(assembly.GetManifestResourceStream(name)))
            {
                return reader.Cast<System.Collections.DictionaryEntry>().Select(e => (string)e.Key).ToArray();
            }
        }

        private static string ReadVersion(string path, string typeName)
        {
            var assembly = Assembly.Load(File.ReadAllBytes(path));
            // Calls the static, parameterless GetVersion by reflection and turns its result into a
            // string.
            return assembly.GetType(typeName).GetMethod("GetVersion").Invoke(null, null).ToString();
        }
    }
}
