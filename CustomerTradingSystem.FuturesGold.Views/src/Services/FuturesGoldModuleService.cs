/*
 * Serves as the futures-gold module's entry point for the shell. Initialize merges the module's
 * XAML resource dictionary into the application resources, and ShowView builds the user control
 * for a requested view name. Only the trade view creates a view model, which is stored in a field
 * and exposed through the FuturesGoldViewModel property. Depending on that view model's flags, the
 * trade view becomes an error control, a browser page supplied by the TransShell module, or the
 * trade control bound to the view model. CloseView disposes that view model and clears the field,
 * so the next trade view starts with a fresh one.
 */
using System.Collections.ObjectModel;
using CustomerTradingSystem.FuturesGold.Views.Views;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Models;
using System.Windows.Controls;
using System.Windows;
using System;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.FuturesGold.Views.Services
{
    public class FuturesGoldModuleService : IModuleService
    {
        /// <summary>
        /// Set by each trade-view request and cleared by CloseView; it is null before the first
        /// trade view and after closing.
        /// </summary>
        private FuturesGoldViewModel acctFuturesGoldViewModel;
        public FuturesGoldViewModel FuturesGoldViewModel
        {
            get
            {
                return acctFuturesGoldViewModel;
            }
        }
        public FuturesGoldModuleService()
        {
            // The display name is the enum member's name text, here FUTURESGOLD.
            DisplayName = ModuleName.FUTURESGOLD.ToString();
        }

        public override void Initialize()
        {
            Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
            // Merging into Application.Current.Resources lets every view this module creates
            // resolve the dictionary's keys.
            dictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(@"pack://application:,,,/CustomerTradingSystem.FuturesGold.Views;component/Resources/ModuleResources.xaml", UriKind.Absolute)
            });
        }

        public override UserControl ShowView(ViewNames view)
        {
            UserControl v = null;
            // Browser views are shown through the TransShell module, so that module must be
            // registered in ModuleDic before ShowView runs; otherwise the lookup throws.
            IModuleService futures = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            switch (view)
            {
                case ViewNames.FuturesGold_Trade:
                    // The field is replaced on every trade request; disposal of the view model
                    // happens only in CloseView.
                    this.acctFuturesGoldViewModel = new FuturesGoldViewModel();
                    // IsInitSuccess is checked first, so a failed init shows the error control
                    // even when the browser flag is also set.
                    if (!FuturesGoldViewModel.IsInitSuccess)
                    {
                        v = new InitErrorControl(view);
                    }
                    else if(FuturesGoldViewModel.IsShowBrowser)
                    {
                        // In browser mode the TransShell module builds the control, loading the
                        // view model's URL into the server page view.
                        v = futures.ShowWebBrowser(ViewNames.ServerPage, FuturesGoldViewModel.OpenBrowseUrl);
                    }
                    else
                    {
                        v = new FuturesGoldControl();
                        // Only this branch binds the view model here; the other views are returned
                        // without a DataContext being set in this method.
                        v.DataContext = this.acctFuturesGoldViewModel;
                    }
                    break;
                case ViewNames.FuturesGold_TradeConfirm:
                    v = new TradeControl_Confirm();
                    break;
                case ViewNames.FuturesGold_TradeConfirm_FS:
                    v = new TradeControl_Confirm_FS();
                    break;
                case ViewNames.FuturesGold_TradeResult:
                    v = new TradeControl_Result();
                    break;
                case ViewNames.FuturesGold_RepealConfirm:
                    v = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.FuturesGold_RepealResult:
                    // The batch flag is read from FuturesGoldViewModel and passed straight to the
                    // result control's constructor.
                    if (FuturesGoldViewModel.isBatchRepeal)
                    {
                        v = new SearchStayControl_RepealResult(true);
                    }
                    else
                    {
                        v = new SearchStayControl_RepealResult(false);
                    }
                    break;
                case ViewNames.FuturesGold_UpLimitConfirm:
                    v = new UpLimitControl_Confirm();
                    break;
                case ViewNames.FuturesGold_UpLimitResult:
                    v = new UpLimitControl_Result();
                    break;
            }

            // Stays null when the view name matches no case.
            return v;
        }

        public override void CloseView()
        {
            // The null check means a second CloseView call does nothing.
            if (acctFuturesGoldViewModel != null)
            {
                acctFuturesGoldViewModel.DisposeViewModel();
                acctFuturesGoldViewModel = null;
            }
        }
    }
}
