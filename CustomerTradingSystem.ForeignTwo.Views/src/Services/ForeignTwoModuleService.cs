/*
 * Serves as the ForeignTwo module's entry point for the shell. Initialize merges the module's
 * ModuleResources.xaml into the application resources, and ShowView builds the UserControl for
 * each ForeignTwo view name. Only the Trade view creates a ForeignTwoViewModel, which is kept in a
 * field so CloseView can dispose it and resubmitRealTradeRequest can forward to it. Between a
 * CloseView and the next Trade view that field is null, and both of those methods then do nothing.
 */
using System;
using System.Collections.ObjectModel;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Models;
using System.Windows.Controls;
using System.Windows;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;
using CustomerTradingSystem.ForeignTwo.Views.Views;

namespace CustomerTradingSystem.ForeignTwo.Views.Services
{
    public class ForeignTwoModuleService : IModuleService
    {
        /// <summary>
        /// Set only by ShowView(ForeignTwo_Trade) and cleared by CloseView.
        /// </summary>
        private ForeignTwoViewModel foreignTwoViewModel;

        public ForeignTwoViewModel ForeignTwoViewModel
        {
            get { return foreignTwoViewModel; }
        }

        public ForeignTwoModuleService()
            : base()
        {
            DisplayName = ModuleName.ForeignTwo.ToString();
        }

        /// <summary>
        /// 初始化模块
        /// </summary>
        public override void Initialize()
        {
            Collection<ResourceDictionary> resources = Application.Current.Resources.MergedDictionaries;
            // Each call appends a further copy of this dictionary to the merged list.
            resources.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CustomerTradingSystem.ForeignTwo.Views;component/Resources/ModuleResources.xaml") });
        }

        /// <summary>
        /// 显示View
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public override UserControl ShowView(ViewNames view)
        {
            UserControl newUsercontrol = null;
            // The shell module is looked up by its ModuleName string on every call, though only
            // the browser branch below uses it.
            IModuleService mainServer = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            switch (view)
            {
                case ViewNames.ForeignTwo_Trade:
                    foreignTwoViewModel = new ForeignTwoViewModel();

                    // A view model that failed to initialise gets the shared error control for the
                    // requested view instead of any trade UI.
                    if (!foreignTwoViewModel.IsInitSuccess)
                    {
                        newUsercontrol = new CustomerTradingSystem.Common.Views.Views.InitErrorControl(view);
                    }
                    else
                    {
                        // When the view model asks for a browser, the shell hosts a web page at
                        // OpenBrowseUrl in place of the trade control.
                        if (foreignTwoViewModel.IsShowBrowser)
                        {
                            //打开浏览器
                            newUsercontrol = mainServer.ShowWebBrowser(ViewNames.ServerPage, foreignTwoViewModel.OpenBrowseUrl);
                        }
                        else
                        {
                            newUsercontrol = new ForeignTwoControl();
                            // Only the trade control receives the view model as DataContext here;
                            // the views built in the cases below get none from this method.
                            newUsercontrol.DataContext = foreignTwoViewModel;
                        }
                    }
                    break;
                case ViewNames.ForeignTwo_TradeConfirm:
                    newUsercontrol = new TradeControl_Confirm();
                    break;
                case ViewNames.ForeignTwo_TradeResult:
                    newUsercontrol = new TradeControl_Result();
                    break;
                case ViewNames.ForeignTwo_RepealConfirm:
                    newUsercontrol = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.ForeignTwo_RepealResult:
                    newUsercontrol = new SearchStayControl_RepealResult();
                    break;
                case ViewNames.ForeignTwo_VerifyInput:
                    newUsercontrol = new TradeControl_VerifyInput();
                    break;
            }
            // View names not listed above return null.
            return newUsercontrol;
        }

        /// <summary>
        /// 关闭单一模块的View
        /// </summary>
        public override void CloseView()
        {
            if (ForeignTwoViewModel != null)
            {
                foreignTwoViewModel.DisposeViewModel();
                foreignTwoViewModel = null;
            }
        }

        /// <summary>
        /// 重新提交真实交易
        /// </summary>
        public override void  resubmitRealTradeRequest()
        {
 	        if (foreignTwoViewModel != null)
            {
               foreignTwoViewModel.resubmitRealTrade();
            }
        }
    }
}
