/*
 * Builds the forex module's screens on request: the two trading views each get a fresh view model
 * and go through a shared main-view check, while the verify, confirm, result, cancel and
 * fund-claim steps get plain controls. The view model of the last trading view shown is kept, so a
 * resubmission after a page confirmation goes to it. CloseView disposes both view models and
 * clears all three references.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.AcctFX.Views.Views;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctFX.Views.Services
{
    /// <summary>
    /// 账户外汇模块服务：创建外汇宝开户/双向视图模型及主界面，提供下单验证、确认、结果、撤单和资金申领界面
    /// </summary>
    public class AcctFXModuleService : IModuleService
    {
        /// <summary>
        /// Each field is replaced every time its trading view is shown and cleared in CloseView, so
        /// the public getters return null before the first show or after a close.
        /// </summary>
        private AcctFXBuySendViewModel acctFXBuySendViewModel;
        private AcctFXDoubleViewModel acctFXDoubleViewModel;

        /// <summary>
        /// 最近一次显示的视图模型，页面确认后重新提交实时交易时使用
        /// </summary>
        private AcctFXViewModel currentViewModel;

        /// <summary>
        /// 外汇宝开户视图模型（报价图块按报价的产品取用）
        /// </summary>
        public AcctFXBuySendViewModel AcctFXBuySendViewModel
        {
            get { return acctFXBuySendViewModel; }
        }

        /// <summary>
        /// 外汇宝双向视图模型
        /// </summary>
        public AcctFXDoubleViewModel AcctFXDoubleViewModel
        {
            get { return acctFXDoubleViewModel; }
        }

        public AcctFXModuleService()
        {
            this.DisplayName = ModuleName.ACCTFX.ToString();
        }

        /// <summary>
        /// 合并本模块的资源字典
        /// </summary>
        public override void Initialize()
        {
            // The pack URI loads ModuleResources.xaml from this assembly, and adding it to
            // MergedDictionaries makes its resources resolvable application-wide; each call adds
            // another copy.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CustomerTradingSystem.AcctFX.Views;component/Resources/ModuleResources.xaml")
            });
        }

        /// <summary>
        /// 加载视图
        /// </summary>
        public override UserControl ShowView(ViewNames view)
        {
            // Stays null for any view name not handled below, so such names return null.
            UserControl theView = null;
            switch (view)
            {
                case ViewNames.AcctFX_Trade:
                    // The view model is created per show, and the field is what the getter and
                    // CloseView later use.
                    acctFXBuySendViewModel = new AcctFXBuySendViewModel();
                    theView = ShowMainView(view, acctFXBuySendViewModel);
                    break;
                case ViewNames.AcctFX_TradeDouble:
                    acctFXDoubleViewModel = new AcctFXDoubleViewModel();
                    theView = ShowMainView(view, acctFXDoubleViewModel);
                    break;
                case ViewNames.AcctFX_VerifyInput:
                    theView = new TradeControl_VerifyInput();
                    break;
                case ViewNames.AcctFX_TradeConfirm:
                    theView = new TradeControl_Confirm();
                    break;
                case ViewNames.AcctFX_TradeResult:
                // Both result view names share one result control.
                case ViewNames.AcctFX_TradeFavourableResult:
                    theView = new TradeControl_Result();
                    break;
                case ViewNames.AcctFX_RepealConfirm:
                    theView = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.AcctFX_RepealResult:
                    theView = new SearchStayControl_RepealResult();
                    break;
                case ViewNames.AcctFX_SearchAccountApply:
                    theView = new SearchAccountApply();
                    break;
            }
            return theView;
        }

        /// <summary>
        /// 初始化失败显示错误界面；需要先打开页面时显示浏览器；否则显示交易主界面
        /// </summary>
        private UserControl ShowMainView(ViewNames view, AcctFXViewModel viewModel)
        {
            // Set before the checks, so even when an error control or a browser is returned, this
            // view model stays the target of resubmitRealTradeRequest.
            currentViewModel = viewModel;
            if (!viewModel.IsInitSuccess)
            {
                return new InitErrorControl(view);
            }
            if (viewModel.IsShowBrowser)
            {
                // The browser comes from the shell module found by name in ModuleManager.ModuleDic
                // and opens the view model's OpenBrowseUrl as the server page.
                return ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].ShowWebBrowser(ViewNames.ServerPage, viewModel.OpenBrowseUrl);
            }
            AcctFXControl mainView = new AcctFXControl();
            // The same AcctFXControl type serves both trade modes; only the view model set as
            // DataContext differs.
            mainView.DataContext = viewModel;
            return mainView;
        }

        /// <summary>
        /// 关闭视图：释放视图模型（停止行情刷新、取消行情订阅）
        /// </summary>
        public override void CloseView()
        {
            // The null checks let CloseView run repeatedly, or before any view was shown, without
            // error.
            if (acctFXBuySendViewModel != null)
            {
                acctFXBuySendViewModel.DisposeViewModel();
                acctFXBuySendViewModel = null;
            }
            if (acctFXDoubleViewModel != null)
            {
                acctFXDoubleViewModel.DisposeViewModel();
                acctFXDoubleViewModel = null;
            }
            currentViewModel = null;
        }

        /// <summary>
        /// 页面确认后重新提交实时交易
        /// </summary>
        public override void resubmitRealTradeRequest()
        {
            // Does nothing when no trading view has been shown since the last close.
            if (currentViewModel != null)
            {
                currentViewModel.resubmitRealTrade();
            }
        }
    }
}
