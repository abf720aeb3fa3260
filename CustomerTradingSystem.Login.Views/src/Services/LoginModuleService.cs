/*
 * Manages a single login window and its LoginViewModel for the module system. Initialize merges
 * the module's resource dictionary into the application resources. ShowLoginWindow creates and
 * configures the pair only when no window exists, and calls on an existing window return true
 * without doing anything. DisposeWindow is called from the window's Closed handler and clears both
 * references, so the next ShowLoginWindow call builds a fresh window.
 */
using CustomerTradingSystem.Login.ViewModels.ViewModels;
using CustomerTradingSystem.Login.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Windows;
using System;
using System.Windows.Controls;
using System.ComponentModel;

namespace CustomerTradingSystem.Login.Views.Services
{
    public class LoginModuleService : IModuleService
    {
        LoginWindow loginWindow;
        /// <summary>
        /// Created together with loginWindow and given to it as its DataContext. It is disposed and
        /// set to null in DisposeWindow.
        /// </summary>
        LoginViewModel loginViewModel;


        public LoginModuleService()
        {
            base.DisplayName = ModuleName.LoginModule.ToString();
        }

        public override void Initialize()
        {
            //加载样式
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CustomerTradingSystem.Login.Views;component/Resources/ModuleResources.xaml") });
        }

        public override bool ShowLoginWindow(bool isShowDialog, int showType, string tradeMenuKey, string tradepProductId, bool orientation, string priceShow)
        {
            if (loginWindow == null)
            {
                loginWindow = new LoginWindow();
                loginViewModel = new LoginViewModel();

                if (loginWindow == null)
                {
                    if (loginViewModel != null)
                    {
                        loginViewModel.DisposeViewModel();
                        loginViewModel = null;
                    }
                    return false;
                }
                // The view model is fully set up before it becomes the DataContext, because the
                // window reads ShowType and InputUserName in its Loaded handler.
                loginViewModel.ShowType = showType;
                loginViewModel.ShowTradeMenuKey = tradeMenuKey;
                loginViewModel.TradeProductId = tradepProductId;
                //登录框真假设为同向加载（true为同向）
                loginViewModel.Orientation = orientation;

                loginViewModel.PriceShow = priceShow;
                loginWindow.DataContext = loginViewModel;

                // Any shared loading window still open is closed and cleared just before the login
                // window appears.
                if (CustomerTradingSystem.Common.Models.GlobalValues.LoginLoadingWindow != null)
                {
                    CustomerTradingSystem.Common.Models.GlobalValues.LoginLoadingWindow.Close();
                    CustomerTradingSystem.Common.Models.GlobalValues.LoginLoadingWindow = null;
                }
                // ShowDialog blocks until the window closes. By then its Closed handler has run
                // DisposeWindow, so loginWindow is null again when true is returned.
                if(isShowDialog)
                    loginWindow.ShowDialog();
                else
                    loginWindow.Show();
            }

            return true;
        }

        public override System.Windows.Window GetMainWindow()
        {
            if (loginWindow != null)
            {
                return loginWindow;
            }
            return null;
        }

        public override void DisposeWindow()
        {
            loginWindow = null;
            if (loginViewModel != null)
            {
                loginViewModel.DisposeViewModel();
                loginViewModel = null;
            }
        }

        /// <summary>
        /// Close can be refused by the window's Closing handler while its overlay is visible. In
        /// that case loginWindow stays set.
        /// </summary>
        public override void CloseWindow()
        {
            if (loginWindow != null)
            {
                loginWindow.Close();
            }
        }

        /// <summary>
        /// Hiding the window leaves both references in place, so a later ShowLoginWindow call does
        /// not create a new window.
        /// </summary>
        public override void LoginWindowVisiblity(Visibility visibility)
        {
            if (loginWindow != null)
            {
                loginWindow.Visibility = visibility;
            }
        }

        public override void LoginWindowEnabled(bool IsEnabled)
        {
            if (loginWindow != null)
            {
                loginWindow.WindowEnabled(IsEnabled);
            }
        }
    }
}
