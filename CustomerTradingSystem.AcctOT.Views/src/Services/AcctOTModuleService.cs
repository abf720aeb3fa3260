/*
 * Adds this module's resources to the application and builds the page the shell asks for by view
 * name. The three buy-send names and the three send-buy names each create a new view model for
 * their product and keep it in a field. ShowMainView then returns an init error page, a browser
 * page from the shell module, or the main control bound to that model. Confirm, result, repeal and
 * apply pages are created without a model. CloseView disposes and clears both kept models, and
 * resubmitRealTradeRequest forwards to whichever model is still held.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;
using CustomerTradingSystem.AcctOT.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Services
{
    /// <summary>
    /// 账户原油模块服务：原油、农产品、贵金属的买卖配送和卖买配送页面，以及确认、结果、撤单和资金申领页面
    /// </summary>
    public class AcctOTModuleService : IModuleService
    {
        /// <summary>
        /// Set by ShowBuySendView each time a buy-send page opens; CloseView disposes it and sets
        /// it back to null.
        /// </summary>
        private AcctOTBuySendViewModel acctOTBuySendViewModel;
        /// <summary>
        /// 买卖配送视图模型(页面打开时创建)
        /// </summary>
        public AcctOTBuySendViewModel AcctOTBuySendViewModel
        {
            get { return acctOTBuySendViewModel; }
        }

        private AcctOTSendBuyViewModel acctOTSendBuyViewModel;
        /// <summary>
        /// 卖买配送视图模型(页面打开时创建)
        /// </summary>
        public AcctOTSendBuyViewModel AcctOTSendBuyViewModel
        {
            get { return acctOTSendBuyViewModel; }
        }

        public AcctOTModuleService()
        {
            // The display name is the enum member's name text, such as "ACCTOT", so the module can
            // be found by that string.
            this.DisplayName = ModuleName.ACCTOT.ToString();
        }

        public override void Initialize()
        {
            // Merges the module's XAML resource dictionary into the application-wide dictionaries,
            // so styles and templates defined there resolve from this assembly's views.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CustomerTradingSystem.AcctOT.Views;component/Resources/ModuleResources.xaml") });
        }

        public override UserControl ShowView(ViewNames view)
        {
            UserControl theView = null;
            // A view name with no case here leaves theView null, and null is returned to the
            // caller.
            switch (view)
            {
                case ViewNames.AcctOT_BuySend:
                    // Oil, agriculture and precious metal pages share one view and one view model
                    // type; only the Products value passed in sets which product group the model
                    // serves.
                    theView = ShowBuySendView(view, Products.AcctOTBuySend);
                    break;
                case ViewNames.AcctAGRI_BuySend:
                    theView = ShowBuySendView(view, Products.AcctAgricultureBuySend);
                    break;
                case ViewNames.AcctPRI_BuySend:
                    theView = ShowBuySendView(view, Products.AcctPriMetalBuySend);
                    break;
                case ViewNames.AcctOT_SendBuy:
                    theView = ShowSendBuyView(view, Products.AcctOTSendBuy);
                    break;
                case ViewNames.AcctAGRI_SendBuy:
                    theView = ShowSendBuyView(view, Products.AcctAgricultureSendBuy);
                    break;
                case ViewNames.AcctPRI_SendBuy:
                    theView = ShowSendBuyView(view, Products.AcctPriMetalSendBuy);
                    break;
                case ViewNames.AcctOT_TradeConfirm:
                    theView = new TradeControl_Confirm();
                    break;
                case ViewNames.AcctOT_TradeResult:
                    theView = new TradeControl_Result();
                    break;
                case ViewNames.AcctOT_RepealConfirm:
                    theView = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.AcctOT_RepealResult:
                    theView = new SearchStayControl_RepealResult();
                    break;
                case ViewNames.AcctOT_SearchAccountApply:
                    theView = new SearchAccountApply();
                    break;
            }
            return theView;
        }

        private UserControl ShowBuySendView(ViewNames view, Products product)
        {
            // A new view model is created on every call, so reopening a page never reuses the
            // previous model's state.
            acctOTBuySendViewModel = new AcctOTBuySendViewModel(product);
            return ShowMainView(view, acctOTBuySendViewModel);
        }

        private UserControl ShowSendBuyView(ViewNames view, Products product)
        {
            acctOTSendBuyViewModel = new AcctOTSendBuyViewModel(product);
            return ShowMainView(view, acctOTSendBuyViewModel);
        }

        /// <summary>
        /// 初始化失败显示错误页；需先开通等显示服务器页面；否则显示交易主界面
        /// </summary>
        private UserControl ShowMainView(ViewNames view, AcctOTViewModel viewModel)
        {
            // The init check comes first, so a model that failed to initialise always gets the
            // error page, even if it also asks for the browser.
            if (!viewModel.IsInitSuccess)
            {
                return new InitErrorControl(view);
            }
            if (viewModel.IsShowBrowser)
            {
                // The browser page is built by the shell module, looked up in ModuleManager by the
                // name of TransShellModule, with the URL the model supplies.
                IModuleService transShell = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
                return transShell.ShowWebBrowser(ViewNames.ServerPage, viewModel.OpenBrowseUrl);
            }
            UserControl mainView = new AcctOTControl();
            // AcctOTControl reads this DataContext as an AcctOTViewModel in its Loaded handler, so
            // it must be set before the control is loaded.
            mainView.DataContext = viewModel;
            return mainView;
        }

        /// <summary>
        /// 释放视图模型(停止行情刷新、取消行情订阅)
        /// </summary>
        public override void CloseView()
        {
            // Each model is checked for null before it is disposed, so CloseView can run when no
            // page was opened or when it is called twice.
            if (acctOTBuySendViewModel != null)
            {
                acctOTBuySendViewModel.DisposeViewModel();
                acctOTBuySendViewModel = null;
            }
            if (acctOTSendBuyViewModel != null)
            {
                acctOTSendBuyViewModel.DisposeViewModel();
                acctOTSendBuyViewModel = null;
            }
        }

        /// <summary>
        /// 页面确认后重新提交即时交易
        /// </summary>
        public override void resubmitRealTradeRequest()
        {
            // Both models are checked on their own, so when both are held, both resubmit.
            if (acctOTBuySendViewModel != null)
            {
                acctOTBuySendViewModel.resubmitRealTrade();
            }
            if (acctOTSendBuyViewModel != null)
            {
                acctOTSendBuyViewModel.resubmitRealTrade();
            }
        }
    }
}
