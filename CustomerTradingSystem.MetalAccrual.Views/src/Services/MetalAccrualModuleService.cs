/*
 * Registers the metal accrual module's resources and builds its views on request. Initialize adds
 * the module's resource dictionary to the application-wide merged dictionaries, so its keys become
 * visible to every view, and a second call adds a second copy. ShowView maps a view name to a new
 * control. Only the active view gets a view model, which is kept in a field that the
 * ActiveAccrualViewModel property exposes and that CloseView disposes and clears.
 */
using System;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.MetalAccrual.Views.Views;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.MetalAccrual.ViewModels;

namespace CustomerTradingSystem.MetalAccrual.Views.Services
{
    /// <summary>
    /// 当日签约 模块
    /// </summary>
    public class MetalAccrualModuleService : IModuleService
    {
        #region 属性
        /// <summary>
        /// 当日天数ViewModel
        /// </summary>
        private ActiveAccrualViewModel activeAccrualViewModel;
        /// <summary>
        /// 当日天数ViewModel
        /// </summary>
        public ActiveAccrualViewModel ActiveAccrualViewModel
        {
            get { return activeAccrualViewModel; }
        }
        #endregion

        #region 方法
        public MetalAccrualModuleService()
        {
            // The display name is the enum member's name as text, here MetalAccrual.
            this.DisplayName = ModuleName.MetalAccrual.ToString();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialize()
        {
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CustomerTradingSystem.MetalAccrual.Views;component/Resources/ModuleResources.xaml") });
        }
        /// <summary>
        /// 加载视图
        /// </summary>
        public override UserControl ShowView(ViewNames view)
        {
            UserControl theView = null;
            // Looked up before the switch, so the trade shell module must be registered for every view
            // request, not only MetalAccrual_Active.
            var AccountModule = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            switch (view)
            {
                case ViewNames.MetalAccrual_Active:
                    // A fresh view model is created for each request for this view, and its init
                    // result decides which of three controls is returned.
                    activeAccrualViewModel = new ActiveAccrualViewModel();
                    //初始化不成功
                    if (!activeAccrualViewModel.IsInitSuccess)
                    {
                        // When initialization fails, an error control for the requested view name
                        // is shown instead. The view model stays in the field, so CloseView still
                        // disposes it.
                        theView = new InitErrorControl(view);
                    }
                    else
                    {
                        if (activeAccrualViewModel.IsShowBrowser)
                        {
                            // The browser screen comes from the trade shell module, using the URL the
                            // view model supplies.
                            theView = AccountModule.ShowWebBrowser(ViewNames.ServerPage, activeAccrualViewModel.OpenBrowseUrl);
                        }
                        else
                        {
                            theView = new MetalAccrualControl();
                            // The accrual screen binds to the same instance held in the field.
                            theView.DataContext = activeAccrualViewModel;
                        }
                    }
                    break;
                // This screen and the confirm and result screens below are returned with no
                // DataContext set by this method.
                case ViewNames.MetalAccrual_TradeConfirm:
                    theView = new TradeControl_Confirm();
                    break;
                case ViewNames.MetalAccrual_TradeResult:
                    theView = new TradeControl_Result();
                    break;
                case ViewNames.MetalAccrual_RepealConfirm:
                    theView = new TabPlanControl_RepealConfirm();
                    break;
                case ViewNames.MetalAccrual_RepealResult:
                    theView = new TabPlanControl_RepealResult();
                    break;
            }
            // A view name not handled by the switch returns null.
            return theView;
        }
        /// <summary>
        /// 关闭视图
        /// </summary>
        public override void CloseView()
        {
            // The null check and reset make repeated calls do nothing after the first, and the
            // next ShowView builds a new view model.
            if (activeAccrualViewModel != null)
            {
                activeAccrualViewModel.DisposeViewModel();
                activeAccrualViewModel = null;
            }
        }
        #endregion
    }
}
