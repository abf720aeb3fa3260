/*
 * Runs the WPF application's startup sequence. On Startup it deletes leftover temp and history
 * directories of the main program, the repair tool and the updater, then runs two Controler
 * checks. If another process with the starter's name is found, it brings that process's window
 * forward and exits. Otherwise it loads the resource dictionary, hooks both unhandled-exception
 * events and may override the server root from app settings. Unhandled exceptions from either
 * event are logged and shown to the user, and non-terminating ones end the process.
 */
using System;
using System.Configuration;
using System.Windows;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;
using System.Windows.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CustomerTradingSystem
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Value passed to ShowWindowAsync so a minimized window is restored to its normal size.
        /// </summary>
        const int WS_SHOWNORMAL = 1;
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Returns the first same-named process whose Id differs from the current one, or null if
        /// there is none; with several matches, the one returned follows GetProcessesByName order.
        /// </summary>
        public static Process RunningInstance(string processName)
        {
            Process currentProcess = Process.GetCurrentProcess();

            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process process in processes)
            {
                // Ignore the current process  
                if ((process.Id != currentProcess.Id))
                {
                    return process;
                }
            }
            return null;
        }

        /// Handles the existing process 
        public static void HandleRunningInstance(Process instance)
        {
            // Restore the window if it is minimized.  
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            // Make the window as foreground window  
            SetForegroundWindow(instance.MainWindowHandle);
        }
       
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            #region 清理上次未正常删除的文件目录

            // Each block has its own try so a missing or locked directory does not stop the later
            // blocks; all failures are swallowed.
            try
            {
                //清理主程序的临时目录
                Directory.Delete(GolbalData.TempRootDir, true);
            }
            catch { }
            // Within one block, a throw on the Temp delete skips the History delete.
            try
            {
                //清理修复程序的临时及回滚目录
                string repairerTemp = Path.Combine(Environment.CurrentDirectory, @"..\Repair\Temp");
                string repairerHistory = Path.Combine(Environment.CurrentDirectory, @"..\Repair\History");
                Directory.Delete(repairerTemp, true);
                Directory.Delete(repairerHistory, true);
            }
            catch { }
            try
            {
                //清理更新程序的临时及回滚目录
                string updaterTemp = Path.Combine(Environment.CurrentDirectory, @"..\Updater\Temp");
                string updaterHistory = Path.Combine(Environment.CurrentDirectory, @"..\Updater\History");
                Directory.Delete(updaterTemp, true);
                Directory.Delete(updaterHistory, true);
            }
            catch { }
            #endregion

            Controler.CheckDebuggerPresent();
            Controler.CheckSign();

            //检查同一时间运行的程序个数，还没启动成功的不算
            var instance = RunningInstance("CustomerTradingSystem_Starter");
            // This check runs after the cleanup, so a second launch still deletes the directories
            // before it exits.
            if (instance != null)
            {
                //如果已经在运行 就显示已经运行的程序窗口，
                HandleRunningInstance(instance);
                //并且退出这个实例，
                Environment.Exit(0);
            }
           
            // Assigning Resources replaces the whole application dictionary instead of merging
            // into it.
            Application.Current.Resources = (ResourceDictionary)Application.LoadComponent(new Uri("/Resources/Index.xaml", UriKind.Relative));
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // The configured value is used only when the flag allows it and the setting is
            // non-empty.
            if (GolbalData.IsCanConfigServerRoot && !string.IsNullOrEmpty(ConfigurationManager.AppSettings["ServiceRoot"]))
            {
                GolbalData.ServerRoot = ConfigurationManager.AppSettings["ServiceRoot"];
            }
            
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // If ExceptionObject is not an Exception, the cast yields null and HandleException
            // returns without logging.
            HandleException(e.ExceptionObject as Exception, e.IsTerminating);
        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception, false);
            // Marks the exception handled so WPF does not treat it as fatal; HandleException has
            // already called Exit by this point.
            e.Handled = true;
        }

        private void HandleException(Exception e, bool isTerminating)
        {
            if(e == null)
            {
                return;
            }
            LogHelper.WriteRuntimeLog("[App] Unknown application error: " + e.ToString() + e.TargetSite);
            MessageBox.Show(GolbalData.UnHandleErrorTip, GolbalData.TipTitle);
            // No Exit call is made when the runtime is already terminating, because the process
            // ends after the handler anyway.
            if (!isTerminating)
            {
                Environment.Exit(0);
            }
        }
    }
}
