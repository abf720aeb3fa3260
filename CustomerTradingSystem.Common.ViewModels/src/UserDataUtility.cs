/*
 * Holds key names for per-user settings, and reads and writes them in a config file whose path
 * comes from SettingsUtility.UserDataFilePath. The static constructor fills the key fields and
 * opens that file once into a cached Configuration. GetUserDataConfig reads from that cached copy,
 * and SaveUserDataConfig updates it and writes it straight back. A second config file is handled
 * separately: FileConfigPath must be set first, then LoadFileConfig opens the file once, and only
 * after that may GetFileDataConfig be called.
 */
using System;
using System.Linq;
using System.Configuration;
using System.IO;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class UserDataUtility
    {
        #region data members      

        /// <summary>
        /// The key fields are readonly and assigned only in the static constructor, so their values
        /// are fixed once the type initializes. The stored name is the string assigned there, which
        /// does not always match the field name.
        /// </summary>
        public static readonly string AppLanguageKey;

        public static readonly string WindowSizeKey;

        public static readonly string LoginedNameKey;

        public static readonly string QuotaMenuKey;

        public static readonly string LeftMenuBarKey;

        public static readonly string LastInfoMenuKey;

        public static readonly string SystemParmKey;

        public static readonly string AutoLockKey;

        public static readonly string LoginOutTipKey;

        public static readonly string LogOffTipKey;

        public static readonly string LogOffTradeTipKey;

        /// <summary>
        /// Unlike the keys, this path is public and writable, and it stays empty until a caller
        /// sets it. LoadFileConfig reads it, so it must be set before that call.
        /// </summary>
        public static string FileConfigPath = string.Empty;

        /// <summary>
        /// From here the keys come in groups per account section, mostly PriceMode,
        /// PicPricePosition and QuotaZoneHeight triples, with BuySend and SendBuy variants for some
        /// sections.
        /// </summary>
        public static readonly string ACCTOTBuySendPriceModeKey;

        public static readonly string ACCTOTBuySendPicPricePositionKey;

        public static readonly string ACCTOTBuySendQuotaZoneHeightKey;

        public static readonly string ACCTOTSendBuyPriceModeKey;

        public static readonly string ACCTOTSendBuyPicPricePositionKey;

        public static readonly string ACCTOTSendBuyQuotaZoneHeightKey;
        public static readonly string MetalAccrualPriceModeKey;

        public static readonly string MetalAccrualPicPricePositionKey;

        public static readonly string MetalAccrualQuotaZoneHeightKey;

        public static readonly string ACCTMetalBuySendPriceModeKey;

        public static readonly string ACCTMetalBuySendPicPricePositionKey;

        public static readonly string ACCTMetalBuySendQuotaZoneHeightKey;

        public static readonly string ACCTMetalSendBuyPriceModeKey;

        public static readonly string ACCTMetalSendBuyPicPricePositionKey;

        public static readonly string ACCTMetalSendBuyQuotaZoneHeightKey;

        public static readonly string ForeignTwoPriceModeKey;

        public static readonly string ForeignTwoPicPricePositionKey;

        public static readonly string ForeignTwoQuotaZoneHeightKey;

        public static readonly string ForexPriceModeKey;

        public static readonly string ForexPicPricePositionKey;

        public static readonly string ForexQuotaZoneHeightKey;

        public static readonly string ForexAllCurrPicPricePositionKey;

        public static readonly string ForexSelfDefineCurrPairsKey;

        public static readonly string ACCTFXPriceModeKey;

        public static readonly string ACCTFXPicPricePositionKey;

        public static readonly string ACCTFXQuotaZoneHeightKey;

        public static readonly string ACCTFXDoublePriceModeKey;

        public static readonly string ACCTFXDoublePicPricePositionKey;

        public static readonly string ACCTFXDoubleQuotaZoneHeightKey;

        public static readonly string REALGOLDPriceModeKey;

        public static readonly string REALGOLDPicPricePositionKey;

        public static readonly string REALGOLDQuotaZoneHeightKey;

        public static readonly string FUTURESGOLDPriceModeKey;

        public static readonly string FUTURESGOLDPicPricePositionKey;

        public static readonly string FUTURESGOLDQuotaZoneHeightKey;

        public static readonly string ACCTAgricultureBuySendPriceModeKey;

        public static readonly string ACCTAgricultureBuySendPicPricePositionKey;

        public static readonly string ACCTAgricultureBuySendQuotaZoneHeightKey;

        public static readonly string ACCTAgricultureSendBuyPriceModeKey;

        public static readonly string ACCTAgricultureSendBuyPicPricePositionKey;

        public static readonly string ACCTAgricultureSendBuyQuotaZoneHeightKey;

        public static readonly string ACCTPriMetalBuySendPriceModeKey;

        public static readonly string ACCTPriMetalBuySendPicPricePositionKey;

        public static readonly string ACCTPriMetalBuySendQuotaZoneHeightKey;

        public static readonly string ACCTPriMetalSendBuyPriceModeKey;

        public static readonly string ACCTPriMetalSendBuyPicPricePositionKey;

        public static readonly string ACCTPriMetalSendBuyQuotaZoneHeightKey;

        /// <summary>
        /// The cached user data file, opened in the static constructor and shared by
        /// GetUserDataConfig and SaveUserDataConfig. Edits made to the file by other processes
        /// after it is opened are not seen.
        /// </summary>
        private static Configuration m_UserDataConfig;

        /// <summary>
        /// The cached file at FileConfigPath; it stays null until LoadFileConfig finds the file and
        /// is never reset after that.
        /// </summary>
        private static Configuration m_FileConfig;

        #endregion

        #region 构造函数的重载

        /// <summary>
        /// Runs once before the type's first use. If reading SettingsUtility or opening the file
        /// fails, the failure surfaces as TypeInitializationException at that first use.
        /// </summary>
        static UserDataUtility()
        {
            AppLanguageKey = "AppLanguage";

            WindowSizeKey = "WindowSize";

            LoginedNameKey = "LoginedName";

            QuotaMenuKey = "QuotaMenu";

            LeftMenuBarKey = "LeftMenuBar";

            // This stored name keeps the Key suffix, unlike its neighbours, so the file entry is
            // LastInfoMenuKey.
            LastInfoMenuKey = "LastInfoMenuKey";

            SystemParmKey = "SystemParm";

            AutoLockKey = "AutoLock";

            LoginOutTipKey = "LoginOutTip";

            LogOffTipKey = "LogOffTip";

            LogOffTradeTipKey = "LogOffTradeTip";

            FileConfigPath = string.Empty;

            //账户-->实物类(无大宗商品) 
            ACCTOTBuySendPriceModeKey = "ACCTOTBuySendPriceMode";

            ACCTOTBuySendPicPricePositionKey = "ACCTOTBuySendPicPricePosition";

            ACCTOTBuySendQuotaZoneHeightKey = "ACCTOTBuySendQuotaZoneHeight";

            ACCTOTSendBuyPriceModeKey = "ACCTOTSendBuyPriceMode";

            ACCTOTSendBuyPicPricePositionKey = "ACCTOTSendBuyPicPricePosition";

            ACCTOTSendBuyQuotaZoneHeightKey = "ACCTOTSendBuyQuotaZoneHeight";

            MetalAccrualPriceModeKey = "MetalAccrualPriceMode";

            MetalAccrualPicPricePositionKey = "MetalAccrualPicPricePosition";

            MetalAccrualQuotaZoneHeightKey = "MetalAccrualQuotaZoneHeight";

            ACCTMetalBuySendPriceModeKey = "ACCTMetalBuySendPriceMode";

            ACCTMetalBuySendPicPricePositionKey = "ACCTMetalBuySendPicPricePosition";

            ACCTMetalBuySendQuotaZoneHeightKey = "ACCTMetalBuySendQuotaZoneHeight";

            ACCTMetalSendBuyPriceModeKey = "ACCTMetalSendBuyPriceMode";

            ACCTMetalSendBuyPicPricePositionKey = "ACCTMetalSendBuyPicPricePosition";

            ACCTMetalSendBuyQuotaZoneHeightKey = "ACCTMetalSendBuyQuotaZoneHeight";

            //账户-->外汇二元期权
            ForeignTwoPriceModeKey = "ForeignTwoPriceMode";

            ForeignTwoPicPricePositionKey = "ForeignTwoPicPricePosition";

            ForeignTwoQuotaZoneHeightKey = "ForeignTwoQuotaZoneHeight";

            //账户-->外汇外盘现汇
            ForexPriceModeKey = "ForexPriceMode";

            ForexPicPricePositionKey = "ForexPicPricePosition";

            ForexQuotaZoneHeightKey = "ForexQuotaZoneHeight";
            ForexAllCurrPicPricePositionKey = "ForexAllCurrPicPricePosition";
            ForexSelfDefineCurrPairsKey = "ForexSelfDefineCurrPairs";
            //账户-->外汇外盘远期
            ACCTFXPriceModeKey = "ACCTFXPriceMode";

            ACCTFXPicPricePositionKey = "ACCTFXPicPricePosition";

            ACCTFXQuotaZoneHeightKey = "ACCTFXQuotaZoneHeight";

            ACCTFXDoublePriceModeKey = "ACCTFXDoublePriceMode";

            ACCTFXDoublePicPricePositionKey = "ACCTFXDoublePicPricePosition";

            ACCTFXDoubleQuotaZoneHeightKey = "ACCTFXDoubleQuotaZoneHeight";

            //账户-->现货实金
            REALGOLDPriceModeKey = "REALGOLDPriceMode";

            REALGOLDPicPricePositionKey = "REALGOLDPicPricePosition";

            REALGOLDQuotaZoneHeightKey = "REALGOLDQuotaZoneHeight";
           
            //账户-->期货黄金
            FUTURESGOLDPriceModeKey = "FUTURESGOLDPriceMode";

            FUTURESGOLDPicPricePositionKey = "FUTURESGOLDPicPricePosition";

            FUTURESGOLDQuotaZoneHeightKey = "FUTURESGOLDQuotaZoneHeight";

            //账户-->农产品
            ACCTAgricultureBuySendPriceModeKey = "ACCTAcctAgricultureBuySendPriceMode";//卖

            ACCTAgricultureBuySendPicPricePositionKey = "ACCTAcctAgricultureBuySendPicPricePosition";

            ACCTAgricultureBuySendQuotaZoneHeightKey = "ACCTAcctAgricultureBuySendQuotaZoneHeight";

            ACCTAgricultureSendBuyPriceModeKey = "ACCTAcctAgricultureSendBuyPriceMode";//买

            ACCTAgricultureSendBuyPicPricePositionKey = "ACCTAcctAgricultureSendBuyPicPricePosition";

            ACCTAgricultureSendBuyQuotaZoneHeightKey = "ACCTAcctAgricultureSendBuyQuotaZoneHeight";

            //账户-->贵金属
            ACCTPriMetalBuySendPriceModeKey = "ACCTPriMetalBuySendPriceMode";

            ACCTPriMetalBuySendPicPricePositionKey = "ACCTPriMetalBuySendPicPricePosition";

            ACCTPriMetalBuySendQuotaZoneHeightKey = "ACCTPriMetalBuySendQuotaZoneHeight";

            ACCTPriMetalSendBuyPriceModeKey = "ACCTPriMetalSendBuyPriceMode";

            ACCTPriMetalSendBuyPicPricePositionKey = "ACCTPriMetalSendBuyPicPricePosition";

            ACCTPriMetalSendBuyQuotaZoneHeightKey = "ACCTPriMetalSendBuyQuotaZoneHeight";
          

            // The file is opened eagerly here so that GetUserDataConfig can rely on
            // m_UserDataConfig being set.
            if (m_UserDataConfig == null)
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                // Mapping the path lets any file be opened as an exe-style config, and
                // ConfigurationUserLevel.None opens it at application level rather than as a
                // roaming or local user file.
                fileMap.ExeConfigFilename = SettingsUtility.UserDataFilePath;
                //读取指定的config文件信息的方法OpenMappedExeConfiguration,然后创建Configuration对象
                m_UserDataConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            
        }
        #endregion

        #region public static method

        /// <summary>
        /// Returns an empty string when the key is absent, so a missing key and a key saved with an
        /// empty value look the same to callers.
        /// </summary>
        public static string GetUserDataConfig(string key)
        {
            // The key is checked first because the settings indexer gives null for an unknown key,
            // and reading .Value from that null would throw.
            if(m_UserDataConfig.AppSettings.Settings.AllKeys.Contains(key))
            {
                return m_UserDataConfig.AppSettings.Settings[key].Value;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 保存一个客户数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SaveUserDataConfig(string key, string value)
        {
            if (m_UserDataConfig == null)
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = SettingsUtility.UserDataFilePath;
                m_UserDataConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            // A missing key is added with an empty value first, so the indexer below always finds
            // an entry. For example, saving WindowSizeKey with 800 adds a WindowSize entry and
            // then sets it to 800.
            if (!m_UserDataConfig.AppSettings.Settings.AllKeys.Contains(key))
            {
                m_UserDataConfig.AppSettings.Settings.Add(key, "");
            }
            m_UserDataConfig.AppSettings.Settings[key].Value = value;
            // Each call writes the file at once, so saving several keys writes it once per key. If
            // another program changed the file after it was opened, Save throws
            // ConfigurationErrorsException.
            m_UserDataConfig.Save();

        }

        /// <summary>
        /// Returns true only on the call that actually opens the file. False means either that no
        /// file exists at FileConfigPath or that one is already loaded.
        /// </summary>
        public static bool LoadFileConfig()
        {
            // Because of this check, changing FileConfigPath after a successful load does not
            // switch files.
            if (m_FileConfig == null)
            {
                // A path that does not exist, including the empty default, leaves m_FileConfig
                // null and returns false, so a later call can retry.
                if (File.Exists(FileConfigPath))
                {
                    ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = FileConfigPath;
                    m_FileConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// Uses the same lookup rule as GetUserDataConfig, but on the second file. It must only be
        /// called after LoadFileConfig has returned true; before that m_FileConfig is null and the
        /// access throws NullReferenceException.
        /// </summary>
        public static string GetFileDataConfig(string key)
        {
            if (m_FileConfig.AppSettings.Settings.AllKeys.Contains(key))
            {
                return m_FileConfig.AppSettings.Settings[key].Value;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

    }
}
