/*
 * Module service for the quote shell. It creates the main quote window and its view models, hands
 * out the views shown inside that window, and tears everything down when the window closes.
 * ShowWindow must run first, because most other members forward to the window or to
 * QuotaShellViewModel and do nothing while these are null. The Win32Control graphic host and the
 * web page control are created on first request and then reused for every page, with only the menu
 * key, information address or URL changed. CloseWindow closes the window, its Closed event runs
 * DisposeWindow, and that ends in CleanReference, which nulls all five fields so the next
 * ShowWindow starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using CustomerTradingSystem.QuotaShell.Views.Views;

namespace CustomerTradingSystem.QuotaShell.Views.Services
{
    /// <summary>
    /// 行情模块服务
    /// </summary>
    public class QuotaShellModuleService : IModuleService
    {
        /// <summary>
        /// 行情主窗体，ShowWindow创建，窗体关闭后由DisposeWindow清除
        /// </summary>
        private QuotaShellWindow quotaShellWindow;

        /// <summary>
        /// Data context of the main window; created in ShowWindow and released in DisposeWindow.
        /// </summary>
        private QuotaShellViewModel quotaShellViewModel;

        /// <summary>
        /// Given to win32Control as its DataContext when that control is first created.
        /// </summary>
        private Win32ViewModel win32ViewModel;

        /// <summary>
        /// 行情图形控件：只创建一次，各行情页面共用（原生宿主窗口在其Loaded中只创建一次）
        /// </summary>
        private Win32Control win32Control;

        /// <summary>
        /// 主窗体中的web页面控件，各服务器页面共用
        /// </summary>
        private QuotaShell_WebBrowserControl webControl;

        public QuotaShellModuleService()
        {
            // The display name is the text of the enum member.
            DisplayName = ModuleName.QuotaShellModule.ToString();
        }

        public QuotaShellViewModel QuotaShellViewModel
        {
            get { return quotaShellViewModel; }
        }

        public Win32ViewModel Win32ViewModel
        {
            get { return win32ViewModel; }
        }

        public QuotaShellWindow QuotaShellWindow
        {
            get { return quotaShellWindow; }
        }

        public override void Initialize()
        {
            // Merges this module's resource dictionary into the application resources, so keys
            // defined in it resolve from any window.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CustomerTradingSystem.QuotaShell.Views;component/Resources/ModuleResources.xaml")
            });
        }

        /// <summary>
        /// 行情窗体是主窗体，总是非模态显示
        /// </summary>
        public override bool ShowWindow(bool isShowDialog)
        {
            // All three objects are newly created on every call, and the fields are overwritten.
            quotaShellViewModel = new QuotaShellViewModel();
            win32ViewModel = new Win32ViewModel();
            quotaShellWindow = new QuotaShellWindow();
            quotaShellWindow.DataContext = quotaShellViewModel;
            // 窗体自己的Closing/Closed处理仍要读取视图模型，所以在Closed之后才释放
            quotaShellWindow.Closed += new EventHandler(quotaShellWindow_Closed);
            quotaShellViewModel.InitWin32Control();
            // 行情窗口是客户端的主窗口：它关闭时程序退出，隐藏待用的交易小窗口不再让程序留驻
            Application.Current.MainWindow = quotaShellWindow;
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            quotaShellWindow.Show();
            // isShowDialog is not read, and the result is always true.
            return true;
        }

        private void quotaShellWindow_Closed(object sender, EventArgs e)
        {
            DisposeWindow();
        }

        public override Window GetMainWindow()
        {
            return quotaShellWindow;
        }

        /// <summary>
        /// 关闭窗体；窗体的Closing可能取消关闭，释放在Closed中进行
        /// </summary>
        public override void CloseWindow()
        {
            if (quotaShellWindow != null)
            {
                quotaShellWindow.Close();
            }
        }

        /// <summary>
        /// Releases the shared controls' native and browser resources first, then the view models,
        /// then drops every reference. Each step is skipped when its object was never created, so
        /// with nothing open the call only nulls the fields.
        /// </summary>
        public override void DisposeWindow()
        {
            if (win32Control != null)
            {
                win32Control.DisposeWin32Control();
                // Detaching the DataContext stops the control from keeping win32ViewModel after
                // that view model is disposed below.
                win32Control.DataContext = null;
            }
            if (webControl != null)
            {
                webControl.DisposeWebbrowser();
            }
            if (quotaShellViewModel != null)
            {
                quotaShellViewModel.DisposeViewModel();
            }
            if (win32ViewModel != null)
            {
                win32ViewModel.DisposeViewModel();
            }
            CleanReference();
        }

        public override void CleanReference()
        {
            win32Control = null;
            webControl = null;
            quotaShellWindow = null;
            quotaShellViewModel = null;
            win32ViewModel = null;
        }

        /// <summary>
        /// Only CommonTools has a view here, and any other value returns null. A new control is
        /// built on each call.
        /// </summary>
        public override UserControl ShowView(ViewNames view)
        {
            UserControl control = null;
            switch (view)
            {
                case ViewNames.CommonTools:
                    control = new QuotaShell_CommonToolsControl();
                    break;
            }
            return control;
        }

        /// <summary>
        /// 行情页面：复用同一个Win32Control，只切换菜单Key和资讯地址后重新装载
        /// </summary>
        public override UserControl ShowView(ViewNames view, string currentMenuKey, string infomationURL)
        {
            UserControl control = null;
            switch (view)
            {
                case ViewNames.QuotaWin32Host:
                    // The control is created once and bound to win32ViewModel; later calls reuse
                    // it, so every caller gets the same instance.
                    if (win32Control == null)
                    {
                        win32Control = new Win32Control();
                        win32Control.DataContext = win32ViewModel;
                    }
                    win32Control.setCurrentMenuKey(currentMenuKey);
                    win32Control.setInfomationURL(infomationURL);
                    // 原生宿主未创建时不做任何事，首次Loaded时按上面的Key装载
                    win32Control.LoadControl();
                    control = win32Control;
                    break;
            }
            return control;
        }

        /// <summary>
        /// 服务器页面：url为空时显示空白页
        /// </summary>
        public override UserControl ShowWebBrowser(ViewNames view, string url)
        {
            // The view argument is not read. Every call reuses one browser control and navigates
            // it through its Url setter.
            if (webControl == null)
            {
                webControl = new QuotaShell_WebBrowserControl();
            }
            webControl.Url = url;
            return webControl;
        }

        public override void OpenPoductMenuPage(string menuKey, bool isLoadPage)
        {
            // Forwarded only while the view model exists, that is between ShowWindow and
            // DisposeWindow.
            if (quotaShellViewModel != null)
            {
                quotaShellViewModel.OpenPoductMenuPage(menuKey, isLoadPage);
            }
        }

        public override void OpenSystemMenuPage(string menuKey)
        {
            if (quotaShellViewModel != null)
            {
                quotaShellViewModel.OpenSystemMenuPage(menuKey);
            }
        }

        public override void ShowLoading(bool isShow)
        {
            if (quotaShellWindow != null)
            {
                quotaShellWindow.ShowLoading(isShow);
            }
        }

        /// <summary>
        /// 行情产品菜单（当前界面模式下Type为product的菜单项），供原生菜单XML使用
        /// </summary>
        public override List<ConfigMenuItem> QuotaProductMenus()
        {
            // Simulation mode reads SLQuotaMenus instead of QuotaMenus. The result is the items of
            // the first menu whose Type is "product", or null if the list is null or has no such
            // menu. For example, with menus of type "system" then "product", the second menu's
            // items are returned.
            List<ConfigMenu> quotaMenus = GlobalValues.IsSimulationInterface ? GlobalValues.SLQuotaMenus : GlobalValues.QuotaMenus;
            if (quotaMenus != null)
            {
                foreach (ConfigMenu menu in quotaMenus)
                {
                    if (menu.Type == "product")
                    {
                        return menu.MenuItems;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 转到产品的商品详情页（带认证提示）。菜单查找会补齐上级菜单，所以只按产品菜单Key打开
        /// </summary>
        public override void ForwardToProInfoPage(string firstMenuKey, string secondMenuKey)
        {
            if (quotaShellViewModel != null)
            {
                // Only the second-level key is used to open the page; firstMenuKey is not read.
                quotaShellViewModel.OpenPoductMenuPage(secondMenuKey, true);
                // 找不到产品菜单时当前菜单为空或主区域不是行情页，此时不转详情页
                if (win32Control != null && win32Control.Win32_Host != null && quotaShellViewModel.MainContent == win32Control
                    && quotaShellViewModel.m_CurrentFirstMenuItem != null && quotaShellViewModel.m_CurrentSecondMenuItem != null)
                {
                    win32Control.forwardToProInfo(3);
                }
            }
        }
    }
}
