/*
 * Drives the counter-trading shell module. It creates the main window and its view model, builds
 * and hands out the embedded browser controls, and forwards menu, loading, lock and visibility
 * requests to the window or view model when they exist. ShowWindow must run first, because most
 * other methods act only on the window and view model it creates and do nothing while those are
 * null. Page addresses pass through BuildPageUrl, which appends the session parameters and raises
 * the shared page counter in GlobalValues. CloseWindow and DisposeWindow release both browser
 * controls and the view model, so a later ShowWebBrowser or ShowWebBrowserWindow builds fresh
 * controls.
 */
#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Services
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    using CustomerTradingSystem.Common.Models;
    using CustomerTradingSystem.Common.ViewModels;
    using CustomerTradingSystem.Common.ViewModels.Services;
    using CustomerTradingSystem.Common.Views.Views;
    using CustomerTradingSystem.TransShell.ViewModels.ViewModels;
    using CustomerTradingSystem.TransShell.Views.Views;

    /// <summary>
    /// 柜台交易模块服务
    /// </summary>
    public class TransShellModuleService : IModuleService
    {
        /// <summary>
        /// Set by ShowWindow and cleared by DisposeWindow; most methods that touch the window check
        /// it for null first.
        /// </summary>
        private TransShellWindow transShellWindow;

        /// <summary>
        /// Created together with the window in ShowWindow and set as the window's DataContext;
        /// DisposeWindow calls DisposeViewModel on it before dropping the reference.
        /// </summary>
        private TransShellViewModel transShellViewModel;

        /// <summary>
        /// 主界面的web页面控件
        /// </summary>
        private TransShell_WebBrowserControl webControl;

        /// <summary>
        /// 弹出交易窗口的web页面控件
        /// </summary>
        private TransShell_WebBrowserControl webControlForRealTrade;

        /// <summary>
        /// TransShell_WebBrowserControl reads this through ModuleManager.ModuleDic to set the owner
        /// window of its browser host.
        /// </summary>
        public TransShellWindow TransShellWindow
        {
            get { return transShellWindow; }
        }

        /// <summary>
        /// TransShell_WebBrowserControl reads this through ModuleManager.ModuleDic and hands it to
        /// each new BrowserCall, so a control built before ShowWindow receives null.
        /// </summary>
        public TransShellViewModel TransShellViewModel
        {
            get { return transShellViewModel; }
        }

        /// <summary>
        /// 窗口是否打开
        /// </summary>
        private bool m_IsWindowOpened = true;

        public TransShellModuleService()
        {
            // The display name is the enum member's name, which is the same string the browser
            // control uses as its key into ModuleManager.ModuleDic.
            DisplayName = ModuleName.TransShellModule.ToString();
        }

        public override void Initialize()
        {
            // Each call adds one more merged dictionary, loaded from this assembly's
            // Resources/ModuleResources.xaml through a pack URI.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CustomerTradingSystem.TransShell.Views;component/Resources/ModuleResources.xaml")
            });
        }

        public override bool ShowWindow(bool isShowDialog)
        {
            // Show is non-modal, so this returns as soon as the window appears. Any window and
            // view model held from an earlier call are replaced here, not closed.
            m_IsWindowOpened = true;
            transShellViewModel = new TransShellViewModel();
            transShellWindow = new TransShellWindow();
            transShellWindow.DataContext = transShellViewModel;
            transShellWindow.Show();
            return m_IsWindowOpened;
        }

        public override UserControl ShowView(ViewNames view)
        {
            UserControl control = null;
            // Any other ViewNames value leaves control null, and null is returned.
            switch (view)
            {
                case ViewNames.PasswordChange:
                    control = new Security_PasswordChangeControl();
                    break;
                case ViewNames.VertifyMessageChange:
                    control = new Security_VertifyMessageChangeControl();
                    break;
                case ViewNames.SecuritySetting:
                    control = new SecurityControl();
                    break;
            }
            return control;
        }

        public override UserControl GetWebBrowserControl()
        {
            return webControl;
        }

        public override UserControl ShowWebBrowser(ViewNames view, string url)
        {
            string pageUrl = BuildPageUrl(url);
            // One control is reused for every main-page call and only its URL changes. The control
            // navigates in its Loaded handler, so the page loads when the returned control enters
            // the visual tree.
            if (webControl == null)
            {
                webControl = new TransShell_WebBrowserControl();
            }
            webControl.Url = pageUrl;
            // With IsShowLoading set to true, the control's Loaded handler creates the timeout
            // timer and shows the loading overlay.
            webControl.IsShowLoading = true;
            return webControl;
        }

        public override void ShowWebBrowserWindow(string url, string service)
        {
            string pageUrl = BuildPageUrl(url);
            // The pop-up trade window reuses its own control, separate from the main one, and
            // shows no loading overlay.
            if (webControlForRealTrade == null)
            {
                webControlForRealTrade = new TransShell_WebBrowserControl();
            }
            webControlForRealTrade.Url = pageUrl;
            webControlForRealTrade.IsShowLoading = false;

            CTSEjectWindow tradeWindow = new CTSEjectWindow();
            tradeWindow.DataContext = this;
            tradeWindow.IsShowCloseButton = Visibility.Visible;
            tradeWindow.Height = 250;
            tradeWindow.MinWidth = 500;
            tradeWindow.Title = "";
            // Clearing the content detaches the reused browser control from this dialog, so the
            // next call can place it in a new window; a WPF element can have only one parent.
            tradeWindow.CloseEvent += () =>
            {
                if (tradeWindow != null)
                {
                    tradeWindow.ContentPresenter.Content = null;
                    tradeWindow.DataContext = null;
                }
            };
            // Hands the dialog and the service key to the script bridge, so page script can close
            // the dialog through closeWebWin or call reSubmit on the module registered under that
            // key.
            webControlForRealTrade.setExternalParam(tradeWindow, service);
            tradeWindow.ContentPresenter.Content = webControlForRealTrade;
            // ShowDialog blocks until the dialog closes.
            tradeWindow.ShowDialog();
        }

        public override void OpenWebBrowser(string url)
        {
            if (transShellViewModel != null)
            {
                // Navigation is delegated to the view model; the call is ignored until ShowWindow
                // has run.
                transShellViewModel.PageHandler_ServerPage(url);
            }
        }

        public override void CloseWindow()
        {
            if (transShellWindow != null)
            {
                transShellWindow.Close();
            }
            // Disposal runs even when no window exists, so both browser controls and the view
            // model are released in either case.
            DisposeWindow();
        }

        public override void DisposeWindow()
        {
            // Each browser control releases its script bridge and timer. The references are then
            // dropped, so the next request creates new controls.
            if (webControl != null)
            {
                webControl.DisposeWebbrowser();
            }
            if (webControlForRealTrade != null)
            {
                webControlForRealTrade.DisposeWebbrowser();
            }
            webControlForRealTrade = null;
            webControl = null;
            transShellWindow = null;
            if (transShellViewModel != null)
            {
                transShellViewModel.DisposeViewModel();
                transShellViewModel = null;
            }
            m_IsWindowOpened = false;
        }

        public override Window GetMainWindow()
        {
            return TransShellWindow;
        }

        public override void OpenPoductMenuPage(string menuKey, bool isLoadPage)
        {
            if (transShellViewModel != null)
            {
                transShellViewModel.OpenPoductMenuPage(menuKey, isLoadPage);
            }
        }

        public override void OpenSystemMenuPage(string menuKey)
        {
            if (transShellViewModel != null)
            {
                transShellViewModel.OpenSystemMenuPage(menuKey);
            }
        }

        public override void ShowLoading(bool isShow)
        {
            if (transShellWindow != null)
            {
                transShellWindow.ShowLoading(isShow);
            }
        }

        public override void LockScreen(bool isLock)
        {
            if (transShellWindow != null)
            {
                transShellWindow.LockScreen(isLock);
            }
        }

        public override void ShellWindowVisiblity(Visibility visibility)
        {
            if (transShellWindow != null)
            {
                // Visible leaves small-window mode and Collapsed enters it. Hidden changes only
                // the window's visibility and leaves IsSmallWindow as it was.
                if (visibility == Visibility.Visible)
                {
                    transShellViewModel.IsSmallWindow = false;
                }
                else if (visibility == Visibility.Collapsed)
                {
                    transShellViewModel.IsSmallWindow = true;
                }
                transShellWindow.Visibility = visibility;
            }
        }

        public override Visibility getWindowVisiblity()
        {
            return transShellWindow.Visibility;
        }

        public override Window GetSmallWindow()
        {
            if (transShellViewModel != null)
            {
                return transShellViewModel.m_SmallWindow;
            }
            return null;
        }

        public override void SetSmallWindow(object o)
        {
            if (transShellViewModel != null)
            {
                // The cast throws InvalidCastException if o is not a CTSSmallWindow.
                transShellViewModel.m_SmallWindow = (CTSSmallWindow)o;
                // 登记打开的小窗口，供行情端菜单、锁屏和超时判断；关闭后移除
                GlobalValues.TransSmallWindow = transShellViewModel.m_SmallWindow;
                // Removing the handler before adding it keeps exactly one Closed handler, even
                // when the same window is registered twice.
                transShellViewModel.m_SmallWindow.Closed -= SmallWindow_Closed;
                transShellViewModel.m_SmallWindow.Closed += SmallWindow_Closed;
            }
        }

        private void SmallWindow_Closed(object sender, EventArgs e)
        {
            // Each reference is cleared only if it still points at the closing window, so closing
            // an older small window does not drop a newer one registered since.
            if (transShellViewModel != null && transShellViewModel.m_SmallWindow == sender)
            {
                transShellViewModel.m_SmallWindow = null;
            }
            if (GlobalValues.TransSmallWindow == sender)
            {
                GlobalValues.TransSmallWindow = null;
            }
        }

        /// <summary>
        /// 拼接会话参数，生成服务器页面地址
        /// </summary>
        /// <param name="url">页面相对地址</param>
        /// <returns>完整页面地址，url为空时返回空字符串</returns>
        private static string BuildPageUrl(string url)
        {
            string pageUrl = string.Empty;
            // A null or empty url yields an empty string, with no session parameters added and no
            // increment of the page counter.
            if (!string.IsNullOrEmpty(url))
            {
                Dictionary<string, string> paramDic = new Dictionary<string, string>();
                int queryIndex = url.IndexOf('?');
                if (queryIndex > -1)
                {
                    string query = url.Substring(queryIndex + 1);
                    // Only pairs that split into exactly two parts are kept, so 'a=1&b&c=2=3'
                    // keeps just a=1. A key repeated in the query, or a key named dse_sessionId,
                    // TradeVersion or dse_pageId, makes Dictionary.Add throw ArgumentException.
                    foreach (string pair in query.Split('&'))
                    {
                        string[] keyValue = pair.Split('=');
                        if (keyValue.Length == 2)
                        {
                            paramDic.Add(keyValue[0], keyValue[1]);
                        }
                    }
                }
                paramDic.Add("dse_sessionId", GlobalValues.SessionId);
                paramDic.Add("TradeVersion", GlobalValues.Version);
                // The shared page counter rises on every built address, for example from 7 to 8,
                // and the new value is sent as dse_pageId.
                GlobalValues.PageId = GlobalValues.PageId + 1;
                paramDic.Add("dse_pageId", GlobalValues.PageId.ToString());

                // The original query is replaced by the re-encoded parameters. 'trade.do?a=1'
                // becomes 'trade.do?' followed by a=1 and the three session values, and 'trade.do'
                // gains a '?' before them. The server root is prefixed last.
                string relativeUrl = (queryIndex > -1 ? url.Substring(0, queryIndex + 1) : url + "?") + RequestHelper.TransParamData(paramDic);
                pageUrl = DefaultValues.ServerRoot + relativeUrl;
            }
            return pageUrl;
        }
    }
}

#pragma warning restore 1591
