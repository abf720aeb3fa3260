/*
 * Serves the precious-metal account module to the shell: it merges the module's resources, builds
 * views by ViewNames, and keeps the view models behind the two main views. Each main-view request
 * creates a fresh view model and remembers it as the current one, so resubmitRealTradeRequest
 * reaches the most recently shown model. The confirm, result, cancel and claim views are created
 * without a DataContext; the trade window that hosts them sets DataContext to the view model.
 * CloseView disposes both main view models and forgets the current one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.AcctMetal.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctMetal.Views.Services
{
    /// <summary>
    /// 账户贵金属模块服务：创建买卖配送/账户送金视图模型及其界面，提供下单确认、结果、撤单和资金申领界面
    /// </summary>
    public class AcctMetalModuleService : IModuleService
    {
        /// <summary>
        /// Replaced on each matching ShowView call and cleared by CloseView; DisposeViewModel is
        /// called only in CloseView.
        /// </summary>
        private AcctMetalBuySendViewModel acctMetalBuySendViewModel;
        private AcctMetalSendBuyViewModel acctMetalSendBuyViewModel;

        /// <summary>
        /// 最近一次显示的视图模型，重新提交实时交易时使用
        /// </summary>
        private AcctMetalViewModel currentViewModel;

        /// <summary>
        /// 买卖配送视图模型（报价图块按行情的产品取用）
        /// </summary>
        public AcctMetalBuySendViewModel AcctMetalBuySendViewModel
        {
            get { return acctMetalBuySendViewModel; }
        }

        /// <summary>
        /// 账户送金视图模型
        /// </summary>
        public AcctMetalSendBuyViewModel AcctMetalSendBuyViewModel
        {
            get { return acctMetalSendBuyViewModel; }
        }

        public AcctMetalModuleService()
        {
            // The display name is the enum member's name text.
            this.DisplayName = ModuleName.ACCTMETAL.ToString();
        }

        /// <summary>
        /// 合并本模块的资源字典
        /// </summary>
        public override void Initialize()
        {
            // The pack URI points at Resources/ModuleResources.xaml inside the Views assembly, so
            // the module's styles become application-wide.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CustomerTradingSystem.AcctMetal.Views;component/Resources/ModuleResources.xaml")
            });
        }

        /// <summary>
        /// 加载视图
        /// </summary>
        public override UserControl ShowView(ViewNames view)
        {
            UserControl theView = null;
            switch (view)
            {
                case ViewNames.AcctMetal_BuySend:
                    // Each request builds a new view model, so reopening the view starts from
                    // fresh state.
                    acctMetalBuySendViewModel = new AcctMetalBuySendViewModel();
                    theView = ShowMainView(view, acctMetalBuySendViewModel);
                    break;
                case ViewNames.AcctMetal_SendBuy:
                    acctMetalSendBuyViewModel = new AcctMetalSendBuyViewModel();
                    theView = ShowMainView(view, acctMetalSendBuyViewModel);
                    break;
                // These child views get their DataContext from the window that hosts them.
                case ViewNames.AcctMetal_TradeConfirm:
                    theView = new TradeControl_Confirm();
                    break;
                case ViewNames.AcctMetal_TradeResult:
                    theView = new TradeControl_Result();
                    break;
                case ViewNames.AcctMetal_RepealConfirm:
                    theView = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.AcctMetal_RepealResult:
                    theView = new SearchStayControl_RepealResult();
                    break;
                case ViewNames.AcctMetal_SearchAccountApply:
                    theView = new SearchAccountApply();
                    break;
            }
            // A view name not handled here returns null.
            return theView;
        }

        /// <summary>
        /// 初始化失败显示错误界面；需要先打开页面时显示浏览器；否则显示交易主界面
        /// </summary>
        private UserControl ShowMainView(ViewNames view, AcctMetalViewModel viewModel)
        {
            // The model is recorded before the init check, so it becomes current even when an
            // error view is returned.
            currentViewModel = viewModel;
            if (!viewModel.IsInitSuccess)
            {
                return new InitErrorControl(view);
            }
            if (viewModel.IsShowBrowser)
            {
                // The shell module is looked up by name, and it shows OpenBrowseUrl instead of the
                // trading view.
                return ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].ShowWebBrowser(ViewNames.ServerPage, viewModel.OpenBrowseUrl);
            }
            AcctMetalControl mainView = new AcctMetalControl();
            mainView.DataContext = viewModel;
            return mainView;
        }

        /// <summary>
        /// 关闭视图：释放视图模型
        /// </summary>
        public override void CloseView()
        {
            if (acctMetalBuySendViewModel != null)
            {
                acctMetalBuySendViewModel.DisposeViewModel();
                acctMetalBuySendViewModel = null;
            }
            if (acctMetalSendBuyViewModel != null)
            {
                acctMetalSendBuyViewModel.DisposeViewModel();
                acctMetalSendBuyViewModel = null;
            }
            // Clearing the reference turns a later resubmission request into a no-op.
            currentViewModel = null;
        }

        /// <summary>
        /// 页面确认后重新提交实时交易
        /// </summary>
        public override void resubmitRealTradeRequest()
        {
            // When no main view model has been shown since the last close, the request is ignored.
            if (currentViewModel != null)
            {
                currentViewModel.resubmitRealTrade();
            }
        }
    }
}
