/*
 * Hosts a WinForms WebBrowser in a WPF user control and gives page script a COM-visible
 * BrowserCall as its scripting object. The page loads in the Loaded handler after a tagging cookie
 * is set. Navigation and progress events hide the page, drive a progress bar and reveal the page
 * when it is done. With IsShowLoading true, ShowLoading pairs a loading panel with a
 * DispatcherTimer that turns the panel into a failure message if ShowLoading(false) arrives too
 * late. m_IsLoading and m_IsLoadingOverTime carry that state between ShowLoading, ShowOverlay and
 * the tick handler.
 */
#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Views
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Threading;

    using CustomerTradingSystem.Common.Models;
    using CustomerTradingSystem.Common.ViewModels;
    using CustomerTradingSystem.Common.ViewModels.Services;
    using CustomerTradingSystem.Common.Views.Views;
    using CustomerTradingSystem.TransShell.Views.Services;
    using CustomerTradingSystem.TransShell.ViewModels.ViewModels;

    /// <summary>
    /// TransShell_WebBrowserControl.xaml 的交互逻辑
    /// </summary>
    public partial class TransShell_WebBrowserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 当前链接页面
        /// </summary>
        private string m_PageUrl;

        #region 加载超时控制

        /// <summary>
        /// 加载数据超时控制定时器
        /// </summary>
        private DispatcherTimer m_LoadingTimer;

        /// <summary>
        /// 是否加载数据超时
        /// </summary>
        private bool m_IsLoadingOverTime = false;

        /// <summary>
        /// 是否加载中
        /// </summary>
        private bool m_IsLoading = false;

        #endregion

        /// <summary>
        /// The bridge object exposed to page script. It is built in the constructor, then released
        /// and set to null by DisposeWebbrowser.
        /// </summary>
        private BrowserCall m_BrowserCall;

        /// <summary>
        /// A WinINet cookie call. The embedded browser uses the same WinINet cookie store, so a
        /// cookie set here is sent with the page request.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);

        /// <summary>
        /// 是否显示加载提示
        /// </summary>
        private bool m_IsShowLoading = false;
        /// <summary>
        /// Must be true before the control loads. The Loaded handler creates the timeout timer only
        /// in that case, and ShowLoading starts that timer, so it relies on the timer existing.
        /// </summary>
        public bool IsShowLoading
        {
            set
            {
                m_IsShowLoading = value;
            }
            get
            {
                return m_IsShowLoading;
            }
        }

        /// <summary>
        /// A non-empty value is only stored and loads on the next Loaded event. A null or empty
        /// value navigates to about:blank at once and stops the timeout timer.
        /// </summary>
        public string Url
        {
            set
            {
                m_PageUrl = value;
                if (webBrowser != null && string.IsNullOrEmpty(value))
                {
                    webBrowser.Navigate("about:blank");
                    if (m_LoadingTimer != null)
                    {
                        m_LoadingTimer.Stop();
                    }
                }
            }
            get { return m_PageUrl; }
        }

        /// <summary>
        /// Fetched afresh on each read from the module registered under the TransShellModule name.
        /// It is null until that service's ShowWindow has run, and again after DisposeWindow.
        /// </summary>
        private TransShellViewModel ViewModel
        {
            get
            {
                return ((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).TransShellViewModel;
            }
        }

        /// <summary>
        /// Uses the same lookup as ViewModel and gives the main shell window, which becomes the
        /// owner of the browser host.
        /// </summary>
        private TransShellWindow TransShellWindowInstance
        {
            get
            {
                return ((TransShellModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()]).TransShellWindow;
            }
        }

        public TransShell_WebBrowserControl()
        {
            InitializeComponent();

            Loaded += WebBrowerControl_Loaded;
            Unloaded += TransShell_WebBrowserControl_Unloaded;

            // Turns off the browser's own context menu and drag-and-drop, and stops script errors
            // from raising dialogs.
            webBrowser.IsWebBrowserContextMenuEnabled = false;
            webBrowser.AllowWebBrowserDrop = false;
            webBrowser.ScriptErrorsSuppressed = true;

            // The bridge keeps the view model read at this moment, so it does not follow a later
            // ShowWindow.
            m_BrowserCall = new BrowserCall(this, ViewModel);
            webBrowser.ObjectForScripting = m_BrowserCall;

            webHost.OwnerWindow = TransShellWindowInstance;
        }

        /// <summary>
        /// Stopping the timer here keeps a pending timeout from marking the load as failed while
        /// the control is out of the tree.
        /// </summary>
        private void TransShell_WebBrowserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (m_LoadingTimer != null)
            {
                m_LoadingTimer.Stop();
            }
        }

        private void WebBrowerControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The X-Tag cookie is 'gray' when GlobalValues.IsGray is the string 1 and '0'
                // otherwise. It is set for the page URL right before navigation.
                string tag = "0";
                if (GlobalValues.IsGray.Equals("1"))
                {
                    tag = "gray";
                }
                InternetSetCookie(this.m_PageUrl, "X-Tag", tag);
                webBrowser.Navigate(this.m_PageUrl);
            }
            catch (Exception ex)
            {
                // If setting the cookie or navigating fails, the error is logged with the address
                // and the exception details, and the browser falls back to a blank page.
                WriteRuntimeLog("Webbrowser加载页面失败，地址为：" + this.m_PageUrl + "。Error:" + Environment.NewLine + ex.ToString() + ex.TargetSite);
                webBrowser.Navigate("about:blank");
            }

            if (m_IsShowLoading)
            {
                if (m_LoadingTimer == null)
                {
                    // Created once, on the first load with the loading overlay enabled. Its
                    // interval is GlobalValues.LoadingTime seconds, so a value of 30 gives a
                    // 30-second timeout; later loads reuse the same timer.
                    m_LoadingTimer = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.LoadingTime), DispatcherPriority.Normal, new EventHandler(LoadingTimer_Tick), this.Dispatcher);
                }
                // The timer is stopped here and started again by ShowLoading, so each load begins
                // a fresh timeout interval.
                m_LoadingTimer.Stop();
                ShowLoading(true);
            }
        }

        #region 外部方法和属性

        private CTSEjectWindow externalWindow;

        /// <summary>
        /// Called for the pop-up trade dialog, so that script calls to closeWebWin and reSubmit
        /// know which window to close and which module to call.
        /// </summary>
        public void setExternalParam(CTSEjectWindow externalWindow, string service)
        {
            this.externalWindow = externalWindow;
            this.m_BrowserCall.setParam(externalWindow, service);
        }

        #endregion

        #region 加载Loading控制

        /// <summary>
        /// 导航时隐藏webBrowser
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.brdWebbrower.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 加载web页面完毕后隐藏进度条，显示webBrowser
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.pbWebbrowser.Value = 0;
            this.gridProgress.Visibility = Visibility.Hidden;
            this.brdWebbrower.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 加载web页面的进度条执行
        /// </summary>
        private void webBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            // Progress is shown only when both values are positive; 40 of 160 sets the bar to 40
            // with a maximum of 160. Convert.ToInt32 turns the long progress value into the bar
            // value.
            if (e.CurrentProgress > 0 && e.MaximumProgress > 0)
            {
                this.gridProgress.Visibility = Visibility.Visible;
                this.pbWebbrowser.Maximum = e.MaximumProgress;
                this.pbWebbrowser.Value = Convert.ToInt32(e.CurrentProgress);
            }
            // Once the document reports Complete, the bar resets to zero and is hidden.
            if (this.webBrowser.ReadyState == WebBrowserReadyState.Complete)
            {
                this.pbWebbrowser.Value = 0;
                this.gridProgress.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 覆盖 webbrowser并截屏
        /// </summary>
        /// <param name="isShow">是否覆盖</param>
        public void ShowOverlay(bool isShow)
        {
            // The WinForms browser draws above WPF content, so while no load is in progress a
            // snapshot image stands in for it and lets WPF elements overlay the page. During
            // loading nothing changes, because ShowLoading has already hidden the page.
            if (isShow)
            {
                if (!m_IsLoading)
                {
                    brdWebbrower.Visibility = Visibility.Hidden;
                    imgWebbrowser.Visibility = Visibility.Visible;

                    imgWebbrowser.Source = ScreenCapture.CaptureWinFormWebBrower(this.webBrowser);
                }
            }
            else
            {
                if (!m_IsLoading)
                {
                    brdWebbrower.Visibility = Visibility.Visible;
                    imgWebbrowser.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 加载Loading
        /// </summary>
        /// <param name="isShow">是否显示Loading</param>
        public void ShowLoading(bool isShow)
        {
            // Does nothing when IsShowLoading is false.
            if (m_IsShowLoading)
            {
                if (isShow)
                {
                    //加载Loading                    
                    loadingControl.Visibility = Visibility.Visible;
                    tbLoading.Text = "数据加载中，请稍候...";
                    // Showing resets the timeout flag and starts the timer. If LoadingTimer_Tick
                    // fires first, m_IsLoadingOverTime becomes true, and a later
                    // ShowLoading(false) leaves the failure message in place and the page hidden
                    // until the next ShowLoading(true).
                    m_IsLoadingOverTime = false;
                    m_LoadingTimer.Start();
                    m_IsLoading = true;

                    brdWebbrower.Visibility = Visibility.Hidden;
                    spLoading.Visibility = Visibility.Visible;
                }
                else
                {
                    // After a timeout this branch is skipped, so m_IsLoading stays true and
                    // ShowOverlay keeps ignoring calls until loading is shown again.
                    if (!m_IsLoadingOverTime)
                    {
                        this.m_LoadingTimer.Stop();
                        m_IsLoading = false;

                        brdWebbrower.Visibility = Visibility.Visible;
                        spLoading.Visibility = Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// 加载Loading倒计时时间到后自动执行
        /// </summary>
        private void LoadingTimer_Tick(object sender, EventArgs e)
        {
            // Fires once: the timer stops itself, hides the spinner and replaces the text with a
            // failure message, while the loading panel stays visible.
            this.m_LoadingTimer.Stop();
            m_IsLoadingOverTime = true;
            loadingControl.Visibility = Visibility.Hidden;
            tbLoading.Text = "数据加载失败，请重试。";
        }

        /// <summary>
        /// 释放Webbrowser
        /// </summary>
        public void DisposeWebbrowser()
        {
            // Cuts the bridge's references to the control and the view model and detaches the
            // bridge from script. The timer is stopped and dropped; the browser itself is not
            // disposed here.
            if (m_BrowserCall != null)
            {
                m_BrowserCall.DisposeClass();
                m_BrowserCall = null;
            }
            webBrowser.ObjectForScripting = null;
            if (m_LoadingTimer != null)
            {
                m_LoadingTimer.Stop();
                m_LoadingTimer = null;
            }
        }

        #endregion

        /// <summary>
        /// 写运行日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TransShell_WebBrowserControl] " + msg);
        }
    }

    /// <summary>
    /// Javascript调用C#
    /// </summary>
    [ComVisible(true)]
    public class BrowserCall
    {
        #region 属性定义

        /// <summary>
        /// 主界面的ViewModel
        /// </summary>
        private TransShellViewModel TransShellViewModel;

        /// <summary>
        /// The owning control, used for the loading calls; DisposeClass clears it.
        /// </summary>
        private TransShell_WebBrowserControl WebbrowserControl;

        /// <summary>
        /// The pop-up dialog and the module key, both set through setParam. They stay null for the
        /// main-page control, so closeWebWin does nothing there.
        /// </summary>
        private CTSEjectWindow window;

        private string service;
        #endregion

        #region 方法

        /// <summary>
        /// 构造函数，传入主界面的ViewModel
        /// </summary>
        /// <param name="transShellViewModel"></param>
        public BrowserCall(TransShell_WebBrowserControl control, TransShellViewModel transShellViewModel)
        {
            WebbrowserControl = control;
            TransShellViewModel = transShellViewModel;
        }

        public void setParam(CTSEjectWindow window, string service)
        {
            this.window = window;
            this.service = service;
        }

        /// <summary>
        /// Script receives 1 when the user picks OK, and 0 for any other result, including Cancel.
        /// </summary>
        public int ShowConfirmBox(string msg)
        {
            CTSMessageBoxResult result = CTSMessageBox.Show("系统提示", msg, new string[] { "确定", "取消" });
            if (result == CTSMessageBoxResult.OK)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Whatever CommonViewModel reports is passed straight back to script.
        /// </summary>
        public bool AcctMetalCheckRiskTips()
        {
            return CommonViewModel.AcctMeTalTrustDelBroadcast();
        }

        public bool AcctFXCheckRiskTips()
        {
            return CommonViewModel.AcctFXTrustDelBroadcast();
        }

        public void closeWebWin()
        {
            if (window != null)
            {
                window.Close();
            }
        }
        /// <summary>
        /// Closes the dialog first, then looks up the module registered under the service key given
        /// to setParam and asks it to resend the real-trade request.
        /// </summary>
        public void reSubmit()
        {
            if (window != null)
            {
                window.Close();
            }
            IModuleService transShellService = ModuleManager.ModuleDic[service];
            if (transShellService != null)
            {
                transShellService.resubmitRealTradeRequest();
            }
        }

        public void ShowMessageBox(string msg)
        {
            CTSMessageBox.Show(msg);
        }

        /// <summary>
        /// 页面显示等待提示
        /// </summary>
        public void ShowLoading()
        {
            // Both loading calls take effect only if the control had IsShowLoading set; the pop-up
            // trade control has it set to false.
            WebbrowserControl.ShowLoading(true);
        }

        /// <summary>
        /// 页面关闭等待提示
        /// </summary>
        public void CloseLoading()
        {
            WebbrowserControl.ShowLoading(false);
        }

        /// <summary>
        /// 根据产品菜单Key，加载产品菜单对应的页面
        /// </summary>
        /// <param name="menuKey">菜单Key</param>
        public void OpenPoductMenuPage(string menuKey)
        {
            // Unlike RefreshPoductMenuPage, the menu calls look up the module service afresh each
            // time instead of using the view model kept by this bridge.
            IModuleService transShellService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            transShellService.OpenPoductMenuPage(menuKey, true);
        }

        /// <summary>
        /// 根据产品菜单Key，加载产品菜单对应的页面 并且是游戏页面
        /// </summary>
        /// <param name="menuKey">菜单Key</param>
        public void OpenPoductMenuPageForSimGame(string menuKey)
        {
            IModuleService transShellService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // The simulation flag is set before the page opens, and this bridge does not clear it.
            GlobalValues.IsSimulationGame = true;
            transShellService.OpenPoductMenuPage(menuKey, true);
        }

        /// <summary>
        /// 根据产品菜单Key，选择产品菜单对应的菜单项，但不加载页面
        /// </summary>
        /// <param name="menuKey">菜单Key</param>
        public void CheckedPoductMenuPage(string menuKey)
        {
            IModuleService transShellService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            // Passes false as isLoadPage, so only the menu item is selected.
            transShellService.OpenPoductMenuPage(menuKey, false);
        }

        /// <summary>
        /// 根据系统菜单Key，加载产品菜单对应的页面
        /// </summary>
        /// <param name="menuKey">菜单Key</param>
        public void OpenSystemMenuPage(string menuKey)
        {
            IModuleService transShellService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            transShellService.OpenSystemMenuPage(menuKey);
        }

        /// <summary>
        /// 刷新柜台交易的右侧菜单的页面
        /// </summary>
        public void RefreshPoductMenuPage()
        {
            // Uses the view model captured at construction; nothing happens when no left menu item
            // is selected.
            if (TransShellViewModel.m_CurrentLeftMenuItem != null)
            {
                //菜单点击后刷新页面
                TransShellViewModel.MenuClick(5, TransShellViewModel.m_CurrentLeftMenuItem, false);
            }
        }

        /// <summary>
        /// 退出系统，并显示提示信息
        /// </summary>
        /// <param name="tipMsg"></param>
        public void LogoutWithError(string tipMsg)
        {
            CommonViewModel.LogoutWithErrorBroadcast(tipMsg);
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        public void DisposeClass()
        {
            // Only drops references; the control and the view model are not disposed here.
            TransShellViewModel = null;
            WebbrowserControl = null;
        }

        #endregion

    }
}

#pragma warning restore 1591
