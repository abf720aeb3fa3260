/*
 * Starts the updater process. It clears the temp and history directories, runs the Controler
 * checks, and makes sure only one instance runs: if another process with the updater's name
 * exists, its window is brought forward and this process exits. It then loads the resources, hooks
 * the unhandled-exception handlers and requires exactly three command-line arguments. These are
 * stored in UpdaterConfigation's static properties before MainWindow is created, because the
 * window's load thread reads them.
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
    /// 全局配置
    /// </summary>
    public class App : Application
    {
        #region 当重新运行时窗口还原
        /// <summary>  
        /// 设置指定窗口的显示状态  
        /// </summary>  
        /// <param name="hWnd">窗口句柄</param>  
        /// <param name="cmdShow">显示方式</param>  
        /// <returns></returns>  
        [DllImport("User32.dll", EntryPoint = "ShowWindowAsync")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        /// <summary>  
        /// 该函数将创建指定窗口的线程设置到前台，并且激活该窗口。键盘输入转向该窗口，并为用户改各种可视的记号。  
        /// 系统给创建前台窗口的线程分配的权限稍高于其他线程。  
        /// </summary>  
        /// <param name="hWnd">将被激活并被调入前台的窗口句柄</param>  
        /// <returns></returns>  
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>  
        /// 显示现有进程  
        /// </summary>  
        private const int WS_SHOWNORMAL = 1;

        /// <summary>  
        /// 检查是否启动已经
        /// 根据进程名称来判断是否已经启动过应用程序 
        /// </summary>  
        /// <param name="processName"></param>  
        /// <returns></returns>  
        public static Process RunningInstance(string processName)
        {
            // GetProcessesByName can include this process itself when the names match, so its Id
            // is kept to skip it.
            Process current = Process.GetCurrentProcess();

            // 根据指定的进程名，在进程数组内搜索，存在返回该进程  
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                //Id相同的为当前进程  
                if (process.Id != current.Id)
                {
                    // Returns the first other process found; with several matches, which one comes
                    // first depends on the order GetProcessesByName returns.
                    return process;
                }
            }
            // Null means no other instance is running, and OnStartup continues normally.
            return null;
        }
        /// <summary>  
        /// 确保窗口不被最小化而是处于正常大小  
        /// </summary>  
        /// <param name="instance"></param>  
        public static void HandleRunningInstance(Process instance)
        {
            //确保窗口不被最小化而是处于正常大小  
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            //既然无法最小化，那么显示当前实例  
            SetForegroundWindow(instance.MainWindowHandle);
        }
        #endregion

        /// <summary>
        /// 启动程序
        /// </summary>
        /// <param name="e">参数：更新请求路径、启动器的Key、IV</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            //清空临时目录
            try
            {
                // Both deletes share one try, so if the temp directory is missing and this throws,
                // the history directory below is not deleted either.
                Directory.Delete(GolbalData.TempRootDir, true);
                Directory.Delete(GolbalData.HistoryRootDir, true);
            }
            catch
            {
                //清空失败，不做处理
            }
            // These run before the single-instance check, so a second launch that is about to exit
            // still runs them.
            Controler.CheckDebuggerPresent();
            Controler.CheckSign();
            //检测是否已经启动更新器
            Process instance = RunningInstance("CustomerTradingSystem_Updater");
            if (instance != null)
            {
                // Restores and foregrounds the other instance's main window before this one quits.
                HandleRunningInstance(instance);
                // Exits before resources, exception handlers or arguments are set up for this
                // duplicate process.
                Environment.Exit(0);
            }

            //重载资源文件
            //资源文件在两种情况下会表现出不一样的效果： 
            //使用 DynamicResourceExtension标记资源的使用，在要排除的目标资源改变后会随之变化； 
            //使用StaticResourceExtension标记资源的使用，能使用新资源文件中的资源（可以使用新的资源样式）；
            Application.Current.Resources = Application.LoadComponent(new Uri("/Resources/Index.xaml", UriKind.Relative)) as ResourceDictionary;
            //注册未处理异常：Dispatcher线程
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            //注册未处理异常：其他线程
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //判断参数
            if (e.Args.Length != 3)
            {
                // Shown for any argument count other than three, for example when the updater is
                // started with no arguments.
                MessageBox.Show(GolbalData.CantRunErrorTip, GolbalData.TipTitle);
                Environment.Exit(0);
            }
            else
            {
                // Positional arguments: the request path (appended to ServerRoot in MainWindow),
                // then the starter key and IV that are passed on to the update executable.
                UpdaterConfigation.UpdateRepuest = e.Args[0];
                UpdaterConfigation.StarterKey = e.Args[1];
                UpdaterConfigation.StarterIV = e.Args[2];

                //调试
                if (GolbalData.IsCanConfigServerRoot && !string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["ServiceRoot"]))
                {
                    // The app.config value replaces ServerRoot only when IsCanConfigServerRoot
                    // allows it and the setting is non-empty.
                    GolbalData.ServerRoot = System.Configuration.ConfigurationManager.AppSettings["ServiceRoot"];
                }

                //窗口显示到屏幕
                MainWindow mainWindow = new MainWindow();
                // Showing the window raises its Loaded event, which starts the background work
                // that reads the static values set above.
                mainWindow.Show();
            }
        }

        /// <summary>
        /// 未知异常处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // If ExceptionObject is not an Exception, the cast gives null and HandleException
            // returns without logging.
            HandleException(e.ExceptionObject as Exception, e.IsTerminating);
        }

        /// <summary>
        /// 未知异常处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception, false);
            // Marked handled so WPF does not end the app on its own; HandleException was given
            // false and so exits the process itself.
            e.Handled = true;
        }

        /// <summary>
        /// 未知异常处理
        /// </summary>
        /// <param name="e">异常数据</param>
        private void HandleException(Exception e, bool isTerminating)
        {
            if (e == null)
            {
                return;
            }
            // Logs the full exception text followed by the method that threw.
            LogHelper.WriteRuntimeLog("[App] Unknown application error: " + e.ToString() + e.TargetSite);
            MessageBox.Show(GolbalData.UnHandleErrorTip, GolbalData.TipTitle);
            // When the runtime is already terminating, the process is left to end on its own;
            // otherwise Exit(0) closes it after the message box is dismissed.
            if (isTerminating != true)
            {
                Environment.Exit(0);
            }
        }
    }
}
