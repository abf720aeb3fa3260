/*
 * The client starts by configuring logging and installing handlers that log any unhandled
 * exception, show a message and end the process. It refuses to run unless given exactly three
 * arguments with the launch word first, and keeps the other two in GlobalValues. A second instance
 * signals the running quote window and exits; otherwise each module service is registered by
 * display name and the login window is shown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 交易客户端：由更新器以 OBDEVANCustomerTradingSystemLaunch LogKey LogIV 启动
    /// </summary>
    public partial class App : Application
    {
        private const string LaunchWord = "OBDEVANCustomerTradingSystemLaunch";

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            //日志配置（记录日志的LogHelper在Common.ViewModels中，程序集特性读不到，故在此配置）
            log4net.Config.XmlConfigurator.Configure();
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Started by hand, for example with no arguments, the program shows the tip and exits.
            if (e.Args.Length != 3 || e.Args[0] != LaunchWord)
            {
                MessageBox.Show("请勿手动运行此程序。", "系统提示");
                Environment.Exit(0);
            }
            GlobalValues.LogKey = e.Args[1];
            GlobalValues.LogIV = e.Args[2];

            //已经运行时通知运行中的行情窗口，并退出
            Process current = Process.GetCurrentProcess();
            // Any other process with the same process name counts as an already running client.
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                if (process.Id != current.Id)
                {
                    // RegisterWindowMessage returns the same id for the same string in every
                    // process, so the running quote window can recognise this message.
                    int startMessage = NativeMethods.RegisterWindowMessage(NativeMethods.MSGFLAG_START);
                    NativeMethods.PostMessage(NativeMethods.FindWindow(null, DefaultValues.QuotaShellWindowTitle), startMessage, (IntPtr)999, (IntPtr)999);
                    Environment.Exit(0);
                }
            }

            //创建并登记各模块服务
            IModuleService[] services =
            {
                new Login.Views.Services.LoginModuleService(),
                new TransShell.Views.Services.TransShellModuleService(),
                new QuotaShell.Views.Services.QuotaShellModuleService(),
                new MetalAccrual.Views.Services.MetalAccrualModuleService(),
                new RealGold.Views.Services.RealGoldModuleService(),
                new FuturesGold.Views.Services.FuturesGoldModuleService(),
                new AcctMetal.Views.Services.AcctMetalModuleService(),
                new Forex.Views.Services.ForexModuleService(),
                new AcctOT.Views.Services.AcctOTModuleService(),
                new AcctFX.Views.Services.AcctFXModuleService(),
                new ForeignTwo.Views.Services.ForeignTwoModuleService()
            };
            foreach (IModuleService service in services)
            {
                // Other modules look services up by these keys, as the trade window does with the
                // TransShellModule entry.
                ModuleManager.ModuleDic[service.DisplayName] = service;
            }

            ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()].ShowLoginWindow(false, 0, "", "", true, "");
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception, false);
            // Marking the exception handled keeps WPF from rethrowing it; HandleException ends the
            // process itself.
            e.Handled = true;
        }

        private void HandleException(Exception e, bool isTerminating)
        {
            if (e == null)
            {
                return;
            }
            LogHelper.WriteRuntimeLog("[App] Unknown application error: " + e.ToString() + e.TargetSite);
            MessageBox.Show("软件出现未知错误，请尝试重新启动本软件。", "系统提示");
            // When the runtime is already terminating, the process ends anyway; otherwise Exit
            // ends it after the message.
            if (!isTerminating)
            {
                Environment.Exit(0);
            }
        }
    }
}
