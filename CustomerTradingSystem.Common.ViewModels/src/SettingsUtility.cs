/*
 * Reads a base directory and three file names from the application's appSettings once, in the
 * static constructor, and exposes the three combined full paths as read-only properties.
 */
using System.IO;
using System.Configuration;
namespace CustomerTradingSystem.Common.ViewModels
{
    public static class SettingsUtility
    {
        private static readonly string m_AppConfigFileName;
        private static readonly string m_UserDataFileName;
        private static readonly string m_LayoutFileName;
        public static string AppConfigurationDictionary { get; private set; }
        public static string LayoutFilePath { get; private set; }
        public static string UserDataFilePath { get; private set; }
        public static string AppDataFilePath { get; private set; }
        /// <summary>
        /// If any of the four keys is missing, AppSettings yields null and Path.Combine throws
        /// ArgumentNullException. Because this runs in a static constructor, the first access to
        /// the class then fails with TypeInitializationException.
        /// </summary>
        static SettingsUtility()
        {
            AppConfigurationDictionary = ConfigurationManager.AppSettings["AppConfigurationDictionary"];
            m_LayoutFileName = ConfigurationManager.AppSettings["LayoutFileName"];
            m_UserDataFileName = ConfigurationManager.AppSettings["UserDataFileName"];
            m_AppConfigFileName = ConfigurationManager.AppSettings["AppConfigFileName"];
            
            AppDataFilePath = Path.Combine(AppConfigurationDictionary, m_AppConfigFileName);
            UserDataFilePath = Path.Combine(AppConfigurationDictionary, m_UserDataFileName);
            LayoutFilePath = Path.Combine(AppConfigurationDictionary, m_LayoutFileName);
        }

    }
}
