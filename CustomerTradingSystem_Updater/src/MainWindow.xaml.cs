/*
 * Shows a progress window bound to GolbalData.Instance and, once loaded, runs the whole update
 * decision on a background thread. The thread reads the main program's version by loading its
 * assembly and calling a static method through reflection. It posts that version and a random key
 * and IV to the server, deserializes the reply into UpdaterConfigation and decrypts the log key
 * and IV with that random pair. Depending on IsUpdate, it then starts either the local client or
 * the update executable, and finally calls Environment.Exit(0).
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace CustomerTradingSystem
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = GolbalData.SystemTitle;
            Loaded += Window_Loaded;
            // Bindings in the grid read Maximum, Index and Infomation from the shared instance
            // that the worker thread updates.
            m_Grid.DataContext = GolbalData.Instance;
        }

        /// <summary>
        /// 窗口加载完成时更新各项信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The work runs off the UI thread so the window can keep drawing progress while the
            // requests and launches block.
            new Thread(() =>
            {
                // Progress has two steps: Index becomes 1 after the server replies and 2 after the
                // update executable is launched.
                GolbalData.Instance.Maximum = 2;
                GolbalData.Instance.Infomation = "获取更新列表";

                //获取主程序版本
                string mainVersion = string.Empty;
                try
                {
                    // The assembly is loaded from bytes rather than from a path, so the file on
                    // disk is not held open by the load.
                    byte[] byteArray = File.ReadAllBytes(GolbalData.MainVersionPath);
                    Assembly assembly = Assembly.Load(byteArray);
                    Type type = assembly.GetType("CustomerTradingSystem.Version.VersionValues");
                    MethodInfo method = type.GetMethod("GetVersion");
                    mainVersion = method.Invoke(null, null).ToString();
                }
                catch
                {
                    mainVersion = "1.0.0.0";
                }

                //获取更新器配置文件
                UpdaterConfigation updateConfig = null;
                // A GUID without dashes is 32 hex characters; the key keeps the first 16, and the
                // IV uses all 32 from a second GUID.
                string randomKey = Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0, 16);
                string randomIV = Guid.NewGuid().ToString().Replace("-", string.Empty);
                string updatestr = string.Empty;
                try
                {
                    // The key and IV are sent joined in one randomKey field with no separator, for
                    // example 16 key characters followed by 32 IV characters.
                    updatestr = Controler.GetPostResponse(GolbalData.ServerRoot + UpdaterConfigation.UpdateRepuest, "TradeVersion=" + mainVersion + "&randomKey=" + randomKey + randomIV);
                    // Index is set before deserializing, so progress has already advanced when
                    // parsing fails and the process exits.
                    GolbalData.Instance.Index = 1;
                    updateConfig = Controler.Deserialize<UpdaterConfigation>(updatestr);
                }
                catch (Exception exc)
                {
                    LogHelper.WriteRuntimeLog("请求主程序更新信息出错。updatestr：" + updatestr + "，异常信息：" + exc.Message);
                    MessageBox.Show(GolbalData.RequestErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }

                //获取日志加密Key与IV
                try
                {
                    // The server returns LogKey and LogIV encrypted with the random pair sent
                    // above, and each is replaced by its decrypted value.
                    updateConfig.LogKey = Controler.Decrypt(updateConfig.LogKey, randomKey, randomIV);
                    updateConfig.LogIV = Controler.Decrypt(updateConfig.LogIV, randomKey, randomIV);
                }
                catch
                {
                    LogHelper.WriteRuntimeLog("解密LogKey或LogIV出错");
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }

                // Only "1" or "2" selects the update path; any other value, including null, runs
                // the client directly.
                if (updateConfig.IsUpdate != "1" && updateConfig.IsUpdate != "2")
                {
                    //不更新主程序：运行主程序
                    Controler.RunExeDotWaitExit(GolbalData.LocalClientPath, "OBDEVANCustomerTradingSystemLaunch " + QuoteArgument(updateConfig.LogKey) + " " + QuoteArgument(updateConfig.LogIV));
                }
                else
                {
                    GolbalData.Instance.Infomation = "启动更新";

                    string m_ExeDir = GolbalData.LocalUpdaterUACPath;
                    try
                    {
                        // Seven arguments in a fixed order: server, tips, IsUpdate, starter key,
                        // starter IV, log key, log IV. Each is quoted so that spaces or quotes
                        // inside a value survive parsing.
                        Controler.RunExeDotWaitExit(m_ExeDir, QuoteArgument(updateConfig.UpdateServer) + " " + QuoteArgument(updateConfig.UpdateTips) + " " + QuoteArgument(updateConfig.IsUpdate) +
                            " " + QuoteArgument(UpdaterConfigation.StarterKey) + " " + QuoteArgument(UpdaterConfigation.StarterIV) + " " + QuoteArgument(updateConfig.LogKey) + " " + QuoteArgument(updateConfig.LogIV));
                    }
                    catch (Exception exc)
                    {
                        // A failed launch is reported but does not stop the flow: progress still
                        // reaches 2 and the process exits.
                        LogHelper.WriteRuntimeLog("启动更新程序出错。异常信息：" + exc.Message);
                        MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    }
                    GolbalData.Instance.Index = 2;
                }
                Environment.Exit(0);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// 按下左键拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, which this handler guarantees, and
            // lets the window be moved by dragging.
            DragMove();
        }

        /// <summary>
        /// 将参数按命令行规则加引号并转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string QuoteArgument(string value)
        {
            // Backslashes are counted and written out only once the next character is known,
            // because their meaning depends on whether a quote follows.
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            // A null value is treated as empty and produces "".
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Before a quote, pending backslashes are doubled and one more escapes the
                    // quote: input a\" gives a\\\".
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Backslashes not followed by a quote stay literal and are copied unchanged,
                    // so C:\dir stays C:\dir.
                    sb.Append('\\', backslashes);
                }
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so that the closing quote is not escaped: C:\dir\
            // becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
    }
}
