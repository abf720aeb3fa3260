/*
 * Looks up localized strings in the running WPF application's resources and saves the chosen
 * language through UserDataUtility.
 */
using System.Windows;
using System.Windows.Resources;

namespace CustomerTradingSystem.Common.ViewModels
{
    public class LanguageHelper
    {
        /// <summary>
        /// 根据key值读取对应的多语言资消息
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            // Searches the application-wide resources. A resource whose value is null gives an
            // empty string.
            object str = Application.Current.FindResource(key);
            if (str != null)
            {
                return str.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// 保存语言版本
        /// </summary>
        public static void SaveLanguage(string lan)
        {
            string key = UserDataUtility.AppLanguageKey;
            // Stores lan under UserDataUtility's language key.
            UserDataUtility.SaveUserDataConfig(key, lan);
        }
        /// <summary>
        /// 获取语言版本
        /// </summary>
        /// <returns></returns>
        public static string GetLanguage()
        {
            // Returns the constant zh-CN, whatever SaveLanguage stored.
            return "zh-CN";
        }
    }
}
