/*
 * Hosts a browser in the quote window's main area and navigates it each time Url is set.
 */
using System.Windows.Controls;

using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShell_WebBrowserControl.xaml 的交互逻辑：行情窗体主区域中的服务器页面
    /// </summary>
    public partial class QuotaShell_WebBrowserControl : UserControl
    {
        private string m_Url = string.Empty;

        public QuotaShell_WebBrowserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 页面地址：空为空白页；不以http开头的相对地址放在服务器根地址下
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            set
            {
                // null is stored as an empty string, so the getter never returns null.
                m_Url = value ?? string.Empty;
                // An empty value opens about:blank. A value starting with "http" in any letter
                // case, https included, is used as it is. Any other value is appended to
                // DefaultValues.ServerRoot with no separator added, so "news/list" becomes
                // ServerRoot + "news/list".
                if (m_Url.Length == 0)
                {
                    webBrowser.Navigate("about:blank");
                }
                else if (m_Url.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
                {
                    webBrowser.Navigate(m_Url);
                }
                else
                {
                    webBrowser.Navigate(DefaultValues.ServerRoot + m_Url);
                }
            }
        }

        /// <summary>
        /// 释放浏览器
        /// </summary>
        public void DisposeWebbrowser()
        {
            // The browser is detached from its host before it is disposed.
            webHost.Child = null;
            webBrowser.Dispose();
        }
    }
}
