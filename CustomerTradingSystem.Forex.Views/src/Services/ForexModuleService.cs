/*
 * Supplies the forex module's screens to the host shell. Initialize merges the module's XAML
 * resources into the application-wide dictionaries. ShowView maps a ViewNames value to a new
 * control, and only Forex_Trade creates a view model. That view model is kept in a field so that
 * the later CloseView and resubmitRealTradeRequest calls act on the one created by the most recent
 * Forex_Trade request. Neither of those two calls does anything until ShowView(Forex_Trade) has
 * run.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Forex.Views.Views;

namespace CustomerTradingSystem.Forex.Views.Services
{
    /// <summary>
    /// 為替モジュールビューサービスクラス
    /// </summary>
    public class ForexModuleService : IModuleService
    {
        /// <summary>
        /// Null until ShowView builds the Forex_Trade screen, and set back to null by CloseView.
        /// </summary>
        private ForexViewModel forexViewModel;

        public ForexViewModel ForexViewModel
        {
            get
            {
                return this.forexViewModel;
            }
        }

        public ForexModuleService()
        {
            // The display name is the enum member's name, so renaming FOREX changes the text
            // shown.
            this.DisplayName = ModuleName.FOREX.ToString();
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // Each call appends one more dictionary to the application's merged list. Controls
            // created later in ShowView can then resolve the module's resources.
            Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
            // view resource
            dictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/CustomerTradingSystem.Forex.Views;component/Resources/ModuleResources.xaml")
            });
        }

        /// <summary>
        /// ShowView
        /// </summary>
        public override UserControl ShowView(ViewNames view)
        {
            // Stays null for any view name without a case below, so callers receive null for
            // those.
            UserControl userControl = null;

            // Looked up on every call, even for cases that never use it, so a missing
            // TransShellModule entry in ModuleDic throws before any screen is built.
            IModuleService forwardModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            switch (view)
            {
                case ViewNames.Forex_Trade:
                    // A new view model is built on every Forex_Trade request and replaces whatever
                    // the field held.
                    forexViewModel = new ForexViewModel();
                    // When initialization fails, the field still keeps the failed view model, so
                    // CloseView will still dispose it.
                    if (!forexViewModel.IsInitSuccess)
                    {
                        // エラーコントロールを生成
                        userControl = new InitErrorControl(view);
                    }
                    else
                    {
                        if (forexViewModel.IsShowBrowser)
                        {
                            // The browser page comes from the TransShellModule service, not this
                            // one, and the field still holds this view model although no control
                            // is bound to it.
                            userControl = forwardModuleService.ShowWebBrowser(ViewNames.ServerPage, forexViewModel.OpenBrowseUrl);
                        }
                        else
                        {
                            userControl = new ForexControl();
                            // 画面にデータを設定する
                            userControl.DataContext = forexViewModel;
                        }
                    }
                    break;
                case ViewNames.Forex_TradeConfirm:                  // 取引内容画面表示
                    // The confirm, result, repeal and password controls get no DataContext
                    // assigned here.
                    userControl = new TradeControl_Confirm();
                    break;
                case ViewNames.Forex_TradeResult:                  // 取引結果画面表示
                    userControl = new TradeControl_Result();
                    break;
                case ViewNames.Forex_RepealConfirm:      // 繰越気配取消確認 
                    userControl = new SearchStayControl_RepealConfirm();
                    break;
                case ViewNames.Forex_RepealResult:       // 繰越気配取消結果
                    userControl = new SearchStayControl_RepealResult();
                    break;
                case ViewNames.Forex_VerifyInput:                  // パスワード入力画面表示
                    userControl = new TradeControl_VerifyInput();
                    break;
            }
            return userControl;
        }

        /// <summary>
        /// CloseView
        /// </summary>
        public override void CloseView()
        {
            // The null check makes a second CloseView call, or one made before any trade screen,
            // do nothing.
            if (forexViewModel != null)
            {
                forexViewModel.DisposeViewModel();
                forexViewModel = null;
            }
        }

        /// <summary>
        /// パスワード入力後、実取引リクエストを再送信する
        /// </summary>
        public override void resubmitRealTradeRequest()
        {
            // 為替ビューモデルの実取引を再送信する
            if (forexViewModel != null)
            {
                // Reaches only the view model from the latest Forex_Trade request. It is skipped
                // once CloseView has cleared the field.
                forexViewModel.resubmitRealTrade();
            }
        }
    }
}
