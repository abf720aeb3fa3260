/*
 * Shows a draggable progress window and runs the startup sequence on a background thread. The
 * thread reads the installed updater's version, posts it to the start-parameter endpoint and
 * decrypts the returned key and IV. Then, by StartFlag, it downloads and silently runs a full
 * installer, starts the local repair tool, or starts the local updater. Progress goes through the
 * shared GolbalData instance the grid is bound to, and the process ends via Environment.Exit once
 * a branch finishes or an early step fails.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace CustomerTradingSystem
{
    public partial class MainWindow
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            this.Title = GolbalData.SystemTitle;
            this.m_Grid.DataContext = GolbalData.Instance;
            var th = new Thread(() =>
            {
                // The maximum of 4 matches the final Index that each successful branch sets; the
                // full-reinstall branch steps through 2 and 3, while the others jump from 1 to 4.
                GolbalData.Instance.Maximum = 4;
                GolbalData.Instance.Infomation = "开始获取启动参数";
                GolbalData.Instance.Index = 0;

                string CurrentUpdaterVersion = string.Empty;
                try
                {
                    // Loading from a byte array rather than the path leaves the DLL file unlocked;
                    // the version comes from invoking the static GetVersion by reflection.
                    byte[] buffer = File.ReadAllBytes(GolbalData.UpdaterVersionPath);
                    var assembly = System.Reflection.Assembly.Load(buffer);
                    var t = assembly.GetType("CustomerTradingSystem.UpdaterVersion.VersionValues");
                    var m = t.GetMethod("GetVersion");
                    CurrentUpdaterVersion = m.Invoke(null, null).ToString();
                }
                catch
                {
                    // Any failure, such as a missing file, type or method, falls back to this
                    // version, which is still sent as TradeVersion.
                    CurrentUpdaterVersion = "1.0.0.0";
                }

                StarterConfigation action = null;
                // A hyphen-free Guid is 32 hex characters, so pwd1 holds 16 and pwd2 holds 32.
                // Both are sent concatenated as randomKey (48 characters) and are reused below to
                // decrypt StarterKey and StarterIV, so the pair must stay the same in between.
                var pwd1 = Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0, 16);
                var pwd2 = Guid.NewGuid().ToString().Replace("-", string.Empty);
                var startstr = "";
                try
                {
                    string currentdate = DateTime.Now.ToString("yyyy-MM-dd");
                    // The stored date gates extra data: on the first launch of a calendar day, the
                    // date is saved and the request also carries the MAC address and OS version,
                    // while later launches that day send only the version and key.
                    string lastdate = Controler.GetUserDataConfig("systemdate_config");
                    if (!lastdate.Equals(currentdate))
                    {
                        var currentos = Environment.OSVersion.VersionString;
                        Controler.SaveUserDataConfig("systemdate_config", currentdate);
                        startstr = Controler.GetPostResponse(GolbalData.StartServerUrl, "TradeVersion=" + CurrentUpdaterVersion + "&randomKey=" + pwd1 + pwd2 + "&currentMAC=" + Controler.GetMac() + "&currentOS=" + currentos);
                    }
                    else {
                        startstr = Controler.GetPostResponse(GolbalData.StartServerUrl, "TradeVersion=" + CurrentUpdaterVersion + "&randomKey=" + pwd1 + pwd2);
                    }
                    action = Controler.Deserialize<StarterConfigation>(startstr);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteRuntimeLog("获取启动参数出错。startstr:" + startstr + "，异常信息:" + ex.Message);
                    MessageBox.Show(GolbalData.RequestErrorTip, GolbalData.TipTitle);
                    // Resetting the stored date to a value that cannot equal today makes the next
                    // launch send the full parameter set again.
                    Controler.SaveUserDataConfig("systemdate_config", "1970-01-01");
                    Environment.Exit(0);
                }

                GolbalData.Instance.Infomation = "获取启动参数完毕";
                GolbalData.Instance.Index = 1;

                try
                {
                    action.StarterKey = Controler.Decrypt(action.StarterKey, pwd1, pwd2);
                    action.StarterIV = Controler.Decrypt(action.StarterIV, pwd1, pwd2);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteRuntimeLog(@"解密StarterKey或StarterIV出错。异常信息:" + ex.Message);
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }

                //StartFlag为2是全量安装修复
                if (action.StartFlag == "2")
                {
                    try
                    {
                        Directory.Delete(GolbalData.TempRootDir, true);
                    }
                    catch { }

                    //全量安装也是下载安装文件后执行
                    var UpdateTempDir = GolbalData.TempDir;
                    // UpdateTempDir was read once because each TempDir read can yield a new
                    // timestamped folder, and the installer and its log must share one folder.
                    var exepath = Path.Combine(UpdateTempDir, Path.GetFileName(action.BackupPath));
                    var logpath = Path.Combine(UpdateTempDir,@"update.log");

                    Controler.DownLoadFile(action.BackupPath, exepath, GolbalData.Instance);

                    GolbalData.Instance.Infomation = "正在执行安装修复，请稍后...";
                    GolbalData.Instance.Index = 2;

                    try
                    {
                        // The log path follows /f2 in quotes; the log is read right after this
                        // call returns, so success depends on the installer having finished and
                        // written it.
                        Controler.RunExeWaitExit(exepath, "/s /f2\"" + logpath + "\"");
                        var sr = new StreamReader(logpath);
                        var resultLog = sr.ReadToEnd();
                        sr.Close();
                        // Takes the single character 11 positions past the start of ResultCode,
                        // that is, after its ten letters and one separator: for ResultCode=0
                        // starting at index 5, it reads index 16, the 0, which counts as success.
                        if (resultLog.Substring(resultLog.IndexOf("ResultCode") + 11, 1) == "0")
                        {
                            GolbalData.Instance.Infomation = "安装修复完成。";
                            GolbalData.Instance.Index = 3;

                            Controler.RunExeDotWaitExit(GolbalData.LocalClientPath, string.Empty);
                            GolbalData.Instance.Index = 4;
                        }
                        else
                        {
                            LogHelper.WriteRuntimeLog("全量安装修复失败，ResultCode不为0。");
                            MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                        }
                    }
                    catch
                    {
                        LogHelper.WriteRuntimeLog("全量安装修复失败。");
                        MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    }
                }
                else if (action.StartFlag == "1")
                {
                    GolbalData.Instance.Infomation = "正在执行安装修复，请稍后...";
                    var pathLocalTradeRepaire = GolbalData.LocalRepairPath;
                    try
                    {
                        Controler.RunExeDotWaitExit(pathLocalTradeRepaire, "\"" + action.RepairPath + "\" \"" + action.UpdateRepuest + "\" \"" + action.StarterKey + "\" \"" + action.StarterIV + "\"");
                        GolbalData.Instance.Index = 4;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteRuntimeLog("启动repair失败。异常信息：" + ex.Message);
                        MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    }
                }
                else {
                    GolbalData.Instance.Infomation = "准备检查更新，请稍后...";
                    var pathLocalTradeUpdater = GolbalData.LocalUpdaterPath;
                    Controler.RunExeDotWaitExit(pathLocalTradeUpdater, "\"" + action.UpdateRepuest + "\" \"" + action.StarterKey + "\" \"" + action.StarterIV + "\"");

                    GolbalData.Instance.Index = 4;
                }
                // Ends the process after whichever branch ran, whether it succeeded or reported an
                // error.
                Environment.Exit(0);
            });
            // As a background thread, it does not keep the process alive if the window closes
            // first.
            th.IsBackground = true;
            th.Start();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
