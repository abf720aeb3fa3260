/*
 * Runs the updater window: when it loads, a background thread fetches an encrypted update
 * manifest, decrypts and parses it, and then acts on the passed-in update mode. In that mode it
 * either asks the user or updates without asking, then launches the client and ends the process.
 * UpdateFiles chooses between running a full installer and the incremental Update path. Update
 * works in three phases: it compares SHA1 digests to pick changed files, backs up and downloads
 * every changed file into temp, and then copies them into the client, restoring from the history
 * folder if a copy fails. Progress is reported through the shared GolbalData.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Collections;
using System.Threading;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace CustomerTradingSystem
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Extensions whose server copies carry an extra .xml suffix that is dropped on disk:
        /// LocalPath bin/app.config.xml is downloaded under that name but backed up and installed
        /// as bin\app.config.
        /// </summary>
        string[] m_NeedHandleDownloadFileExt = { ".config", };

        public MainWindow()
        {
            InitializeComponent();
            this.Title = GolbalData.SystemTitle;
            this.Loaded += Window_Loaded;
            // The grid binds to the shared GolbalData.Instance, so its bindings read the Index,
            // Maximum and Infomation values that the worker thread sets.
            m_Grid.DataContext = GolbalData.Instance;
        }

        /// <summary>
        /// Incremental update. It returns false on a bad path, a download hash mismatch or a
        /// replace failure, and true only after every changed file is copied and the version is
        /// written. All downloads finish before any client file is overwritten.
        /// </summary>
        private bool Update(UpdaterUACConfigation action)
        {
            GolbalData.Instance.Infomation = "检查待更新资源...";
            IList<FileItem> updateFileList = new List<FileItem>();
            foreach (FileItem file in action.Files)
            {
                // Manifest paths use forward slashes; they are converted, joined under the client
                // directory and checked, so that an entry resolving outside it aborts the update.
                string sClientFilePath = System.IO.Path.Combine(GolbalData.LocalClientDir, file.LocalPath.Replace('/', '\\'));
                if (!IsPathInside(GolbalData.LocalClientDir, sClientFilePath))
                {
                    GolbalData.Instance.Infomation = "更新清单中的文件路径无效，更新失败";
                    LogHelper.WriteRuntimeLog("更新清单中的文件路径无效。文件名：" + file.Name + "，路径：" + file.LocalPath);
                    return false;
                }
                // A file is queued when it is missing locally or its SHA1 digest differs from the
                // manifest Hash; the comparison is exact string equality, including letter case.
                if (System.IO.File.Exists(sClientFilePath))
                {
                    string localFileHash = Controler.ComputeSHA1(sClientFilePath);//计算文件的sha1摘要
                    if (localFileHash != file.Hash)
                    {
                        updateFileList.Add(file);
                    }
                }
                else
                {
                    updateFileList.Add(file);
                }
            }
            GolbalData.Instance.Index = 2;

            GolbalData.Instance.Infomation = "正在下载、备份文件";
            try
            {
                // Clearing the old temp and history trees keeps stale files out and lets the
                // non-overwriting File.Copy below create backups; errors such as a missing folder
                // are ignored.
                System.IO.Directory.Delete(GolbalData.TempRootDir, true);
                System.IO.Directory.Delete(GolbalData.HistoryRootDir, true);
            }
            catch { }

            string sBakFileDir = GolbalData.HistoryDir;
            string sTempDir = GolbalData.TempDir;
            // Holds the local paths of existing files flagged NeedRegist "1"; only these are
            // unregistered and re-registered during replace and rollback.
            IList<string> comRegistFileList = new List<string>();
            try
            {
                foreach (FileItem file in updateFileList)
                {
                    string remotePath = string.Format("{0}/{1}", action.RootUrl, file.DownloadPath);
                    string tempPath = System.IO.Path.Combine(sTempDir, file.LocalPath.Replace('/', '\\'));
                    string localPath = System.IO.Path.Combine(GolbalData.LocalClientDir, file.LocalPath.Replace('/', '\\'));
                    string bakPath = System.IO.Path.Combine(sBakFileDir, file.LocalPath.Replace('/', '\\'));

                    // Each derived path must stay under its own root; one bad entry stops the
                    // update before any client file is replaced.
                    if (!IsPathInside(sTempDir, tempPath) || !IsPathInside(sBakFileDir, bakPath) || !IsPathInside(GolbalData.LocalClientDir, localPath))
                    {
                        GolbalData.Instance.Infomation = "更新清单中的文件路径无效，更新失败";
                        LogHelper.WriteRuntimeLog("更新清单中的文件路径无效。文件名：" + file.Name + "，路径：" + file.LocalPath);
                        return false;
                    }

                    foreach (string handlefileExt in m_NeedHandleDownloadFileExt)
                    {
                        if (localPath.Contains(handlefileExt + ".xml"))
                        {
                            localPath = localPath.Replace(handlefileExt + ".xml", handlefileExt);
                            bakPath = bakPath.Replace(handlefileExt + ".xml", handlefileExt);
                            break;
                        }
                    }

                    // Only files that already exist are backed up, so a new file has no backup,
                    // which is how the rollback knows to delete it.
                    if (System.IO.File.Exists(localPath))
                    {
                        // The text before the last backslash is the folder, e.g.
                        // ...\history\bin\a.dll gives ...\history\bin.
                        string sBakDir = bakPath.Substring(0, bakPath.LastIndexOf('\\'));
                        if (!System.IO.Directory.Exists(sBakDir)) System.IO.Directory.CreateDirectory(sBakDir);
                        System.IO.File.Copy(localPath, bakPath);
                        if (file.NeedRegist.Equals("1"))
                        {
                            comRegistFileList.Add(localPath);
                        }
                    }
                    //先创建目录，再下载，对创建目录的性能影响较大

                    string sDir = tempPath.Substring(0, tempPath.LastIndexOf('\\'));
                    if (!System.IO.Directory.Exists(sDir)) System.IO.Directory.CreateDirectory(sDir);
                    // DownLoadFile returns the digest of the downloaded file; a mismatch with the
                    // manifest ends the update while the client files are still unchanged.
                    var sDownLoadFileHash = Controler.DownLoadFile(remotePath, tempPath, null);
                    if (sDownLoadFileHash != file.Hash)
                    {
                        GolbalData.Instance.Infomation = "文件下载失败,程序终止，更新失败";
                        LogHelper.WriteRuntimeLog("文件下载失败，hash值不一致。文件名：" + file.Name);
                        return false;
                    }
                }
                GolbalData.Instance.Index = 3;
            }
            catch (Exception e)
            {
                LogHelper.WriteRuntimeLog("文件下载失败，更新失败。异常信息：" + e.Message);
                return false;
            }
            // Holds the relative, suffix-stripped names of files already copied into the client;
            // the rollback restores only these.
            IList<string> sHandleSuccessFileList = new List<string>();
            try
            {
                GolbalData.Instance.Infomation = "替换文件";
                foreach (FileItem file in updateFileList)
                {
                    string localPath = System.IO.Path.Combine(GolbalData.LocalClientDir, file.LocalPath.Replace('/', '\\'));
                    string tempPath = System.IO.Path.Combine(sTempDir, file.LocalPath.Replace('/', '\\'));

                    foreach (string handlefileExt in m_NeedHandleDownloadFileExt)
                    {
                        if (localPath.Contains(handlefileExt + ".xml"))
                        {
                            localPath = localPath.Replace(handlefileExt + ".xml", handlefileExt);
                            // The temp download is renamed to the unsuffixed name first, so the
                            // copy below reads the renamed file.
                            System.IO.File.Move(tempPath, tempPath.Replace(handlefileExt + ".xml", handlefileExt));//先成功移动移动文件再存储
                            tempPath = tempPath.Replace(handlefileExt + ".xml", handlefileExt);
                            break;
                        }
                    }

                    // A registered component is silently unregistered with Regsvr32 /u /s before
                    // it is overwritten, then registered again with /s after the copy.
                    if (System.IO.File.Exists(localPath) && comRegistFileList.Contains(localPath))
                    {
                        Controler.RunExeWaitExit("Regsvr32.exe", string.Format("/u /s \"{0}\"", localPath));
                    }

                    string sLocalDir = localPath.Substring(0, localPath.LastIndexOf('\\'));
                    if (!System.IO.Directory.Exists(sLocalDir)) System.IO.Directory.CreateDirectory(sLocalDir);
                    // Overwrites the installed file; a locked or denied file throws here and
                    // starts the rollback.
                    System.IO.File.Copy(tempPath, localPath, true);

                    if (comRegistFileList.Contains(localPath))
                    {
                        Controler.RunExeWaitExit("Regsvr32.exe", string.Format("/s \"{0}\"", localPath));
                    }

                    // The same suffix stripping as above gives the relative name from which the
                    // rollback rebuilds both the backup path and the client path.
                    string fileName = file.LocalPath.Replace('/', '\\');
                    foreach (string handlefileExt in m_NeedHandleDownloadFileExt)
                    {
                        if (fileName.Contains(handlefileExt + ".xml"))
                        {
                            fileName = fileName.Replace(handlefileExt + ".xml", handlefileExt);
                            break;
                        }
                    }
                    sHandleSuccessFileList.Add(fileName);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteRuntimeLog("文件替换失败，启动还原。异常信息：" + e.Message);
                try
                {
                    // Rollback: a file with no backup was new, so it is deleted; otherwise the
                    // backup is copied back inside the same unregister and register calls.
                    foreach (string fileName in sHandleSuccessFileList)
                    {
                        string bakPath = System.IO.Path.Combine(sBakFileDir, fileName);
                        string localPath = System.IO.Path.Combine(GolbalData.LocalClientDir, fileName);
                        if (!System.IO.File.Exists(bakPath))
                        {
                            System.IO.File.Delete(localPath);
                            continue;
                        }
                        if (comRegistFileList.Contains(localPath))
                        {
                            Controler.RunExeWaitExit("Regsvr32.exe", string.Format("/u /s \"{0}\"", localPath));
                        }
                        System.IO.File.Copy(bakPath, localPath, true);
                        if (comRegistFileList.Contains(localPath))
                        {
                            Controler.RunExeWaitExit("Regsvr32.exe", string.Format("/s \"{0}\"", localPath));
                        }
                    }
                }
                catch
                {
                    // If restoring fails, the client may be left partly updated, so the error tip
                    // is shown and the process exits at once.
                    LogHelper.WriteRuntimeLog("文件还原失败。异常信息：" + e.Message);
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }
                // After a successful restore, false tells the caller that the update failed.
                return false;
            }
            // The new version is recorded in the registry only after every file has been replaced.
            Controler.SetRegistData(GolbalData.MainVersionRegPath, action.Version);
            GolbalData.Instance.Index = 4;
            return true;
        }

        /// <summary>
        /// Does the network and file work on a background thread so the window keeps responding;
        /// the thread ends the process with Environment.Exit when it finishes.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(UpdaterUACConfigation.UpdateTips))
            {
                // Update tips may contain <br> or <br/> tags, which become line breaks.
                tbUpdateTips.Text = UpdaterUACConfigation.UpdateTips.Replace("<br>", Environment.NewLine).Replace("<br/>", Environment.NewLine);
            }
            Thread thread = new Thread(new ThreadStart(() =>
            {
                // There are four progress stages; Update and UpdateFiles set Index from 1 to 4 as
                // they advance.
                GolbalData.Instance.Maximum = 4;
                GolbalData.Instance.Infomation = "获取更新列表";
                var updateConfigData = new UpdaterUACConfigation();
                string verConfig = string.Empty;
                try
                {
                    // The manifest text is decrypted with the starter key and IV, deserialized
                    // into APPROOT, and its fields are copied into a fresh UpdaterUACConfigation.
                    verConfig = Controler.GetXMLResponse(UpdaterUACConfigation.UpdateServer);
                    verConfig = Controler.Decrypt(verConfig, UpdaterUACConfigation.StarterKey, UpdaterUACConfigation.StarterIV);
                    var remoteUpdateConfigData = (APPROOT)Controler.XMLDeserialize(typeof(APPROOT), verConfig);
                    updateConfigData.Version = remoteUpdateConfigData.Version;
                    updateConfigData.IsAllSetup = remoteUpdateConfigData.IsAllSetup;
                    updateConfigData.AllSetupConfigUrl = remoteUpdateConfigData.AllSetupConfigUrl;
                    updateConfigData.RootUrl = remoteUpdateConfigData.RootUrl;
                    updateConfigData.Files = remoteUpdateConfigData.Files;
                }
                catch (Exception ex)
                {
                    // A failure in fetching, decrypting or parsing logs the raw text, shows the
                    // error tip and exits without launching the client.
                    LogHelper.WriteRuntimeLog("获取更新清单失败。verConfig：" + verConfig + "，异常信息：" + ex.Message);
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }
                // In mode "1" the user may decline, and the client is launched whether the update
                // is skipped, succeeds or fails. In mode "2" the client is launched only after a
                // successful update. Any other value launches nothing.
                if (UpdaterUACConfigation.IsUpdate == "1")
                {
                    MessageBoxResult result = MessageBoxResult.No;
                    result = MessageBox.Show("系统检测到鑫达交易系统新版本，建议您进行更新，体会更优质的服务", "系统提示", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        if (!UpdateFiles(updateConfigData))
                        {
                            LogHelper.WriteRuntimeLog("非强制更新失败。");
                            MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                        }
                    }
                    Controler.RunExeDotWaitExit(GolbalData.LocalClientPath, "OBDEVANCustomerTradingSystemLaunch " + UpdaterUACConfigation.TradeKey + " " + UpdaterUACConfigation.TradeIV);
                }
                else if (UpdaterUACConfigation.IsUpdate == "2")
                {
                    if (UpdateFiles(updateConfigData))
                    {
                        Controler.RunExeDotWaitExit(GolbalData.LocalClientPath, "OBDEVANCustomerTradingSystemLaunch " + UpdaterUACConfigation.TradeKey + " " + UpdaterUACConfigation.TradeIV);
                    }
                    else
                    {
                        LogHelper.WriteRuntimeLog("强制更新失败。");
                        MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    }
                }
                Environment.Exit(0);
            }));
            // As a background thread, it does not keep the process alive on its own.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 更新文件，如果文件替换过程中出现异常，则尝试还原文件，程序退出
        /// </summary>
        /// <param name="updateConfigData">更新内容</param>
        /// <returns>true更新成功</returns>
        private bool UpdateFiles(UpdaterUACConfigation updateConfigData)
        {
            // "0" selects the incremental per-file update; any other value downloads and runs the
            // full installer.
            if (updateConfigData.IsAllSetup == "0")
            {
                return Update(updateConfigData);
            }
            else
            {
                try
                {
                    GolbalData.Instance.Infomation = "下载全量安装包";
                    GolbalData.Instance.Index = 1;
                    // Clearing the temp root removes an older installer and log, so the log read
                    // below comes from this run.
                    try { System.IO.Directory.Delete(GolbalData.TempRootDir, true); }
                    catch { }
                    string sTempDir = GolbalData.TempDir;
                    string sRemotePath = updateConfigData.AllSetupConfigUrl;
                    string sTempPath = System.IO.Path.Combine(sTempDir, System.IO.Path.GetFileName(sRemotePath));
                    string sLogPath = System.IO.Path.Combine(sTempDir, "update.log");
                    try
                    {
                        Controler.DownLoadFile(sRemotePath, sTempPath, null);
                    }
                    catch (Exception e)
                    {
                        LogHelper.WriteRuntimeLog("全量更新包下载失败。地址：" + sRemotePath + "，异常信息：" + e.Message);
                        return false;
                    }
                    GolbalData.Instance.Index = 2;
                    GolbalData.Instance.Infomation = "安装全量安装包";

                    // Runs the installer with /s and with /f2 followed by the log path, then waits
                    // for it to exit before the log is read.
                    Controler.RunExeWaitExit(sTempPath, "/s /f2\"" + sLogPath + "\"");

                    //读取安装日志，查看结果码
                    StreamReader streamReader = new StreamReader(sLogPath);
                    string streamContent = streamReader.ReadToEnd();
                    streamReader.Close();
                    // The result digit sits 11 characters after the start of ResultCode, i.e. just
                    // past a one-character separator; for ResultCode=0 it is '0', the only value
                    // taken as success.
                    if ("0" == streamContent.Substring(streamContent.IndexOf("ResultCode") + 11, 1))
                    {
                        GolbalData.Instance.Index = 3;
                    }
                    else
                    {
                        LogHelper.WriteRuntimeLog("安装全量更新包失败，ResultCode不为0。");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.WriteRuntimeLog("安装全量更新包失败。异常信息：" + e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both paths are made absolute, so .. segments are resolved, and the base gets exactly one
        /// trailing backslash. For example, base C:\App accepts C:\App\bin\a.dll but rejects
        /// C:\AppX\a.dll and C:\App\..\a.dll. An empty base means the current directory, and case
        /// is ignored.
        /// </summary>
        private static bool IsPathInside(string baseDir, string path)
        {
            string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd('\\') + "\\";
            string fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the window by dragging with the left mouse button.
            this.DragMove();
        }
    }
}
