/*
 * Footer code-behind that shows a scrolling news page in a hosted browser whenever CommonViewModel
 * raises its static SwitchRoolNewsEvent. The handler is attached in the constructor and removed
 * only by DisposeControl, because a static event keeps its subscribers reachable.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShellWindowFooterControl.xaml 的交互逻辑：滚动资讯和服务器时间（DataContext继承行情主窗体的视图模型）
    /// </summary>
    public partial class QuotaShellWindowFooterControl : UserControl
    {
        public QuotaShellWindowFooterControl()
        {
            InitializeComponent();
            // Each footer instance adds its own handler, and that handler stays attached until
            // DisposeControl runs.
            CommonViewModel.SwitchRoolNewsEvent += new CommonViewModel.SwitchRoolNewsHandle(CommonViewModel_SwitchRoolNewsEvent);
        }

        /// <summary>
        /// 切换滚动资讯页面；地址不是绝对地址时不显示
        /// </summary>
        private void CommonViewModel_SwitchRoolNewsEvent(string url)
        {
            Uri newsUri;
            // Relative, empty or null addresses fail TryCreate and leave the news area unchanged,
            // including its visibility.
            if (Uri.TryCreate(url, UriKind.Absolute, out newsUri))
            {
                newsHost.Visibility = Visibility.Visible;
                wbRoolNews.Navigate(newsUri);
            }
        }

        /// <summary>
        /// 释放资源：静态事件解绑，浏览器释放
        /// </summary>
        public void DisposeControl()
        {
            // Removal works with a new delegate because delegates for the same method and target
            // compare equal.
            CommonViewModel.SwitchRoolNewsEvent -= new CommonViewModel.SwitchRoolNewsHandle(CommonViewModel_SwitchRoolNewsEvent);
            // The browser is detached from its host before it is disposed.
            newsHost.Child = null;
            wbRoolNews.Dispose();
        }
    }
}
