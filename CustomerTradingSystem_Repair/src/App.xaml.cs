/*
 * Startup and crash handling for a WPF repair program. OnStartup runs a fixed sequence: it clears
 * leftover folders, runs the debugger and signature checks, and exits if another copy is running.
 * It then loads resources, hooks the global exception handlers, copies exactly four command-line
 * arguments into RepairConfigation and shows MainWindow. Both exception handlers route to
 * HandleException, which logs, shows a message and usually exits the process. The Win32 imports at
 * the end raise an already running copy to the foreground.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace CustomerTradingSystem
{
    public partial class App : Application
    {
        /// <summary>
        /// App启动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            //App启动就删掉临时文件夹残留
            try
            {
                // Both folders are deleted recursively, and any failure is swallowed by the empty
                // catch. If the temp folder is missing or locked, the exception is thrown before
                // the history folder is tried, so that folder then stays as it was.
                System.IO.Directory.Delete(GolbalData.TempRootDir, true);
                System.IO.Directory.Delete(GolbalData.HistoryRootDir, true);
            }
            catch { }
            //调试
            Controler.CheckDebuggerPresent();
            //签名
            Controler.CheckSign();
            //重复启动检查
            Process instance = RunningInstance("CustomerTradingSystem_Repair");
            // RunningInstance matches by process name only, so this string must equal the
            // executable's process name for the single-instance check to find anything.
            if (instance != null)
            {
                HandleRunningInstance(instance);
                System.Environment.Exit(0);
            }

            //加载资源文件
            Current.Resources = (ResourceDictionary)LoadComponent(new Uri("/Resources/Index.xaml", UriKind.Relative));

            /** 添加全局异常处理 **/
            // Intercepts exceptions related to the user interface
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            // Intercepts other exceptions
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //传入参数检查
            if (e.Args.Length != 4)
            {
                //退出结束
                MessageBox.Show(GolbalData.CantRunErrorTip, GolbalData.TipTitle);
                // The global handlers are hooked before this check, but the argument count is
                // checked before any window exists. A wrong count therefore ends the process after
                // the message box closes, and MainWindow is never created.
                System.Environment.Exit(0);
            }
            else //正常
            {
                // The argument order is fixed: repair path, update request, starter key, starter
                // IV. Whatever reads RepairConfigation relies on this mapping.
                RepairConfigation.RepairPath = e.Args[0];
                RepairConfigation.UpdateRepuest = e.Args[1];
                RepairConfigation.StarterKey = e.Args[2];
                RepairConfigation.StarterIV = e.Args[3];
            }

            //启动窗口
            MainWindow initmwin = new MainWindow();
            initmwin.Show();

        }
        /// <summary>
        /// 其他线程发生未捕获的异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be a non-Exception object, which the cast turns into null.
            // HandleException then ignores it.
            HandleException(e.ExceptionObject as Exception, e.IsTerminating);
        }
        /// <summary>
        /// UI线程中发生未捕获的异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Passing false makes HandleException call Environment.Exit, so any UI-thread
            // exception that reaches this handler ends the application after the message box.
            HandleException(e.Exception, false);
            e.Handled = true;
        }
        /// <summary>
        /// 异常处理工作函数
        /// </summary>
        /// <param name="e"></param>
        private void HandleException(Exception e, bool isTerminating)
        {
            // A null exception, for example a non-Exception object thrown on another thread, is
            // neither logged nor shown.
            if (e == null)
            {
                return;
            }
            //出错信息记录
            LogHelper.WriteRuntimeLog("[App] Unknown application error: " + e.ToString() + e.TargetSite);

            MessageBox.Show(GolbalData.UnHandleErrorTip, GolbalData.TipTitle);
            // When the runtime already reports the exception as terminating, the process is ending
            // anyway, so only the non-terminating case forces the exit here.
            if (isTerminating == false)
            {
                System.Environment.Exit(0);
            }

        }


        #region 检查APP是否重复启动
        /// <summary>
        /// This is the standard Win32 show-window command value for restoring a window to its
        /// normal size and position, passed to ShowWindowAsync.
        /// </summary>
        const int WS_SHOWNORMAL = 1;
        /// <summary>
        /// 把 指定的窗口 显示在前端
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="cmdShow">要执行的操作</param>
        /// <returns>如果该窗口之前是显示状态，则返回true，否则返回false</returns>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        /// <summary>
        /// 把创建指定窗口的线程设置到前端
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns>如果窗口设置到了前台，返回值为true，如果窗口未被设置到前台，返回值为false</returns>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// 检查应用程序是否已经运行
        /// </summary>
        /// <param name="processName">进程名称</param>
        /// <returns></returns>
        public static Process RunningInstance(string processName)
        {
            //获取当前的Process   
            Process currentProcess = Process.GetCurrentProcess();

            //获取指定进程名称的Process集合   
            Process[] procceses = Process.GetProcessesByName(processName);

            //如有多个运行实例则判断进程的Id   
            foreach (Process procceseItem in procceses)
            {
                // GetProcessesByName also returns the current process, so it is skipped by Id. The
                // first other match is returned, and null means no other copy is running.
                if (procceseItem.Id != currentProcess.Id)
                {

                    return procceseItem;
                }
            }
            return null;
        }
        /// <summary>
        /// 处理已经在运行的实例(把它调到前面来)
        /// </summary>
        /// <param name="instance"></param>
        public static void HandleRunningInstance(Process instance)
        {
            // The window is first restored to normal, so a minimized copy becomes visible, and
            // then brought to the foreground. Both calls use the other process's main window
            // handle.
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }
        #endregion

    }
}
