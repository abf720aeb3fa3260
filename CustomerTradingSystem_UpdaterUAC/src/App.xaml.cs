/*
 * Starts the elevated updater and then hands off to MainWindow. In order, it clears the temp and
 * rollback directories and runs the debugger and signature checks. It exits if another process
 * with the same name is running, after bringing that one forward. It then loads the resource
 * dictionary and hooks both unhandled-exception events. Finally it copies exactly seven
 * command-line arguments into the static UpdaterUACConfigation properties and shows MainWindow,
 * which is built only after all seven are stored. Any unhandled exception is logged and shown to
 * the user, and the process ends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 需要管理员权限的更新器
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="e">参数：更新清单地址、更新提示、是否强制更新、启动器的Key、IV、交易系统的Key、IV</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            //清空临时及回滚目录
            try
            {
                // One try covers both deletes: an exception from the first skips the second, and
                // every exception is swallowed so startup goes on.
                Directory.Delete(GolbalData.TempRootDir, true);
                Directory.Delete(GolbalData.HistoryRootDir, true);
            }
            catch { }
            Controler.CheckDebuggerPresent();
            Controler.CheckSign();
            //检测是否已经启动
            Process instance = RunningInstance("CustomerTradingSystem_UpdaterUAC");
            // A second copy is found, so it is brought to the front and this process exits before
            // any argument is read.
            if (instance != null)
            {
                HandleRunningInstance(instance);
                Environment.Exit(0);
            }

            Current.Resources = (ResourceDictionary)LoadComponent(new Uri("/Resources/Index.xaml", UriKind.Relative));
            // The dispatcher handler catches UI-thread exceptions; the AppDomain handler catches
            // those from other threads.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //参数顺序与更新器传入的一致
            if (e.Args.Length != 7)
            {
                // Any other count, none included, shows the error and exits, so the assignments
                // below never run with too few arguments.
                MessageBox.Show(GolbalData.CantRunErrorTip, GolbalData.TipTitle);
                Environment.Exit(0);
            }
            // The values are stored as raw strings, by position only; none is checked or parsed
            // here.
            UpdaterUACConfigation.UpdateServer = e.Args[0];
            UpdaterUACConfigation.UpdateTips = e.Args[1];
            UpdaterUACConfigation.IsUpdate = e.Args[2];
            UpdaterUACConfigation.StarterKey = e.Args[3];
            UpdaterUACConfigation.StarterIV = e.Args[4];
            UpdaterUACConfigation.TradeKey = e.Args[5];
            UpdaterUACConfigation.TradeIV = e.Args[6];

            new MainWindow().Show();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception; the as-cast then gives null and
            // HandleException returns without logging.
            HandleException(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception, false);
            // Marking the exception handled stops WPF from ending the app itself; HandleException
            // has already called Exit.
            e.Handled = true;
        }

        private void HandleException(Exception e, bool isTerminating)
        {
            if (e == null)
            {
                return;
            }
            LogHelper.WriteRuntimeLog("[App] Unknown application error: " + e.ToString() + e.TargetSite);
            MessageBox.Show(GolbalData.UnHandleErrorTip, GolbalData.TipTitle);
            // When the runtime is already terminating, the process ends after this handler anyway,
            // so Exit is called only in the other case.
            if (!isTerminating)
            {
                Environment.Exit(0);
            }
        }

        #region 检查APP是否重复启动
        const int WS_SHOWNORMAL = 1;
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Returns the first process with this name whose Id differs from the current one, or null;
        /// the Id check keeps this process from matching itself.
        /// </summary>
        public static Process RunningInstance(string processName)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                if (process.Id != current.Id)
                {
                    return process;
                }
            }
            return null;
        }

        public static void HandleRunningInstance(Process instance)
        {
            // Restores the other instance's main window to normal size asynchronously, then asks
            // for it to become the foreground window.
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
        #endregion
    }
}
