/*
 * Loads service settings from a separate configuration file, whose path comes from
 * SettingsUtility, and exposes them as static properties. The static constructor runs once, before
 * the type is first used. It opens that file as a mapped exe configuration and copies the
 * ServiceRoot appSettings entry into ServiceRoot. The private key constants name the appSettings
 * entries to look up.
 */
using CustomerTradingSystem.Common.Models;
using System;
using System.Configuration;
using System.Linq;

namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// 应用程序数据工具类
    /// </summary>
    public class AppDataUtility
    {
        #region Key常量定义

        /// <summary>
        /// 系统访问主路径
        /// </summary>
        private const string ServiceRootKey = "ServiceRoot";

        /// <summary>
        /// 登录的url路径
        /// </summary>
        private const string LoginServiceKey = "LoginService";

        /// <summary>
        /// 登出的url路径
        /// </summary>
        private const string LogoutServiceKey = "LogoutService";

        /// <summary>
        /// 获取验证串的url路径
        /// </summary>
        private const string LoginValidateCodeServiceKey = "LoginValidateCodeService";

        /// <summary>
        /// 获取加密随机数的url路径
        /// </summary>
        private const string LoginRandomIdServiceKey = "LoginRandomIdService";
        #endregion


        #region 属性定义
        /// <summary>
        /// 系统访问主路径
        /// </summary>
        public static string ServiceRoot { get; private set; }

        /// <summary>
        /// 登录的url路径
        /// </summary>
        public static string LoginService { get; private set; }

        /// <summary>
        /// 登出的url路径
        /// </summary>
        public static string LogoutService { get; private set; }

        /// <summary>
        /// 获取验证串的url路径
        /// </summary>
        public static string LoginValidateCodeService { get; private set; }

        /// <summary>
        ///获取加密随机数的url路径
        /// </summary>
        public static string LoginRandomIdService { get; private set; }
        #endregion

        /// <summary>
        /// Holds the opened configuration for the life of the process. Only the static constructor
        /// assigns it.
        /// </summary>
        private static System.Configuration.Configuration m_AppDataConfig;

        static AppDataUtility()
        {
            // The field starts out null, so the file is opened during the first use of the type.
            // An exception thrown here surfaces as a TypeInitializationException on every later
            // access to AppDataUtility.
            if (m_AppDataConfig == null)
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = SettingsUtility.AppDataFilePath;
                m_AppDataConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }

            #region 第一组 use
            // When the key is absent from the file, ServiceRoot keeps its default of null. Callers
            // that build URLs from it must allow for that.
            if (m_AppDataConfig.AppSettings.Settings.AllKeys.Contains(AppDataUtility.ServiceRootKey))
            {
                AppDataUtility.ServiceRoot = m_AppDataConfig.AppSettings.Settings[AppDataUtility.ServiceRootKey].Value;
            }
            #endregion
        }
    }
}
