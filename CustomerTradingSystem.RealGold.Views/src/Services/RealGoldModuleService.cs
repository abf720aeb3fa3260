/*
 * Supplies the real gold module's views by ViewNames and holds the module's RealGoldViewModel. A
 * request for RealGold_Trade builds a new view model and picks one of three screens from it: an
 * init error view, a server page from the trade shell module's browser, or the trading control
 * bound to the view model. The confirm, result and repeal views are new plain controls, and no
 * DataContext is set on them here. CloseView disposes the view model and nulls it, so
 * RealGoldViewModel stays null until the trade view is requested again.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;
using CustomerTradingSystem.RealGold.Views.Views;

namespace CustomerTradingSystem.RealGold.Views.Services
{
    /// <summary>
    /// 实物贵金属模块服务：按ViewNames提供本模块的界面，持有模块唯一的视图模型(展现主界面时创建)
    /// </summary>
    public class RealGoldModuleService : IModuleService
    {
        /// <summary>
        /// Other views of this module read it through the RealGoldViewModel property.
        /// </summary>
        private RealGoldViewModel realGoldViewModel;
        public RealGoldViewModel RealGoldViewModel
        {
            get
            {
                return realGoldViewModel;
            }
        }

        public RealGoldModuleService()
        {
            DisplayName = ModuleName.REALGOLD.ToString();
        }

        public override void Initialize()
        {
            //合并模块资源
            Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
            dictionaries.Add(new ResourceDictionary
            {
                Source = new Uri(@"pack://application:,,,/CustomerTradingSystem.RealGold.Views;component/Resources/ModuleResources.xaml", UriKind.Absolute)
            });
        }

        public override UserControl ShowView(ViewNames view)
        {
            UserControl v = null;
            switch (view)
            {
                case ViewNames.RealGold_Trade:
                    this.realGoldViewModel = new RealGoldViewModel();
                    if (!realGoldViewModel.IsInitSuccess)
                    {
                        // A failed initialisation is checked first and takes precedence over the
                        // browser check.
                        v = new InitErrorControl(view);
                    }
                    else if (realGoldViewModel.IsShowBrowser)
                    {
                        //需要先签约等：交易区内嵌浏览器打开服务器给出的页面
                        IModuleService transShell = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
                        // The view model is still kept in the field, but the returned browser view
                        // is not bound to it.
                        v = transShell.ShowWebBrowser(ViewNames.ServerPage, realGoldViewModel.OpenBrowseUrl);
                    }
                    else
                    {
                        v = new RealGoldControl();
                        v.DataContext = this.realGoldViewModel;
                    }
                    break;
                // The confirm and result controls get no DataContext from this method.
                case ViewNames.RealGold_TradeConfirm:
                    v = new TradeControl_Confirm();
                    break;
                case ViewNames.RealGold_TradeResult:
                    v = new TradeControl_Result();
                    break;
                case ViewNames.RealGold_RepealConfirm:
                    v = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.RealGold_RepealResult:
                    v = new SearchStayControl_RepealResult();
                    break;
            }
            // Any view not listed above returns null.
            return v;
        }

        /// <summary>
        /// 释放当前视图模型(停止行情刷新、取消行情订阅)，下次展现主界面时重新创建
        /// </summary>
        public override void CloseView()
        {
            // A second call finds null and does nothing.
            if (realGoldViewModel != null)
            {
                realGoldViewModel.DisposeViewModel();
                realGoldViewModel = null;
            }
        }
    }
}
