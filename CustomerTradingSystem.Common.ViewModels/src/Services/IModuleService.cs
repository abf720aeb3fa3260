/*
 * An abstract base for module services: a subclass must supply Initialize and may override any of
 * the window, view, web-browser, login and menu hooks, each of which by default does nothing or
 * returns false, null or Visible. Initialize runs from the base constructor, so it executes before
 * the subclass's own constructor body. An instance is therefore already initialized when its
 * constructor returns, which is why a module injected as a service can hold its view model from
 * the start.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using System.Collections.Generic;

namespace CustomerTradingSystem.Common.ViewModels.Services
{
    public abstract class IModuleService
    {
        #region 继承类一定要实现的方法

        /// <summary>
        /// 这个方法应该做如下事情：
        /// 1. 创建view模型并赋值给当前模块对象，以解决模块作为服务在prism其他模块注入时需要事先创建view模型解决首次注入数据为null的问题。
        /// 2. 创建主窗口视图并加载内容：如果主窗口创建依赖于view模型，实现上面的操作则引刚才的问题，所以解决办法是拆分成两步：1)创建总窗口并加载界面；2)创建view模型；3)让view模型和view 建立联系（view.DataContext = viewModel）
        /// 3. 打开可能注册的菜单
        /// </summary>
        public abstract void Initialize();

        public string DisplayName { get; set; }

        public IModuleService()
        {
            // This virtual call reaches the derived override while the object is still being
            // built: the derived class's field initializers have already run but its constructor
            // body has not, so Initialize must not depend on anything that body sets.
            this.Initialize();
        }
        #endregion

        /// <summary>
        /// 激活模块并返回模块主程序
        /// </summary>
        /// <returns></returns>
        public virtual bool ShowWindow(bool isShowDialog)
        {
            // A module that does not override this reports false without showing anything.
            return false;
        }

        /// <summary>
        /// 关闭加载界面并退出程序
        /// </summary>
        /// <returns></returns>
        public virtual void CloseWindow()
        {
        }
        /// <summary>
        /// 关闭加载界面并退出程序
        /// </summary>
        /// <returns></returns>
        public virtual void DisposeWindow()
        {
        }
        /// <summary>
        /// 获得主窗口对象
        /// </summary>
        /// <returns></returns>
        public virtual Window GetMainWindow()
        {
            // Callers must allow for null here and from the ShowView, ShowWebBrowser,
            // GetWebBrowserControl, QuotaProductMenus and GetSmallWindow defaults, which any
            // module not overriding them returns.
            return null;
        }

        public virtual void CleanReference()
        {
        }

        public virtual UserControl ShowView(ViewNames view)
        {
            return null;
        }

        /// <summary>
        /// Overriding one ShowView overload does not override the other, so a module must override
        /// whichever its callers use.
        /// </summary>
        public virtual UserControl ShowView(ViewNames view, string currentMenuKey, string infomationURL)
        {
            return null;
        }

        public virtual UserControl ShowWebBrowser(ViewNames view, string url)
        {
            return null;
        }

        public virtual void ShowWebBrowserWindow(string url,string service)
        {
        }
        public virtual void resubmitRealTradeRequest()
        {
        }

       

        public virtual void CloseView()
        {
        }

        public virtual UserControl GetWebBrowserControl()
        {
            return null;
        }

        //在 内部 web 浏览器中打开指定url 页面
        public virtual void OpenWebBrowser(string url)
        {
        }
        /// <summary>
        /// 打开 商品菜单 内部web浏览器中的url 页面
        /// </summary>
        /// <param name="menuKey">菜单key值</param>
        public virtual void OpenPoductMenuPage(string menuKey, bool isLoadPage)
        {
        }
        /// <summary>
        /// 打开 系统菜单 内部web浏览器中的url 页面
        /// </summary>
        /// <param name="menuKey"></param>
        public virtual void OpenSystemMenuPage(string menuKey)
        {
        }

        public virtual void ShowLoading(bool isShow)
        {
        }
        public virtual void LoginWindowVisiblity(Visibility visibility)
        {
        }
        public virtual void LoginWindowEnabled(bool IsEnabled)
        {
        }
        /// <summary>
        /// The default ignores every argument and returns false.
        /// </summary>
        public virtual bool ShowLoginWindow(bool isShowDialog,int showType,string tradeMenuKey,string tradepProductId,bool orientation, string priceShow)
        {
            return false;
        }
        public virtual void LockScreen(bool isLock)
        {
           
        }
        /// <summary>
        /// 得到报价商品菜单，供工具条区域使用。
        /// </summary>
        /// <returns></returns>
        public virtual List<ConfigMenuItem> QuotaProductMenus()
        {
            return null;
        }
        /// <summary>
        /// 设置主窗体可见性
        /// </summary>
        /// <param name="visibility"></param>
        public virtual void  ShellWindowVisiblity(Visibility visibility)
        {

        }

        public virtual Visibility getWindowVisiblity()
        {
            // Unlike the other defaults this reports Visible, so a module that does not override
            // it is treated as shown.
            return Visibility.Visible;
        }

        public virtual Window GetSmallWindow()
        {
            return null;
        }
        /// <summary>
        /// Takes object rather than Window, so nothing here checks the type passed in, and the
        /// GetSmallWindow default does not read it back.
        /// </summary>
        public virtual void SetSmallWindow(object o)
        {
        }
		
	    public virtual void ForwardToHQMenu(string firstMenuKey, string secondMenuKey)
        {

        }

        public virtual void ForwardToProInfoPage(string firstMenuKey, string secondMenuKey)
        {
        }
    }
}
