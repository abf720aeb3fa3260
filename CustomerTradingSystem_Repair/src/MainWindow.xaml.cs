/*
 * A repair tool fetches a repair list, decrypts and deserializes it, and exits with an error tip
 * when any of those steps fails. Repair hashes each listed file in the updater directory,
 * downloads the mismatched ones to a temp directory checking each hash, then backs up and copies
 * them in, rolling back if a copy fails. Progress is written to the shared GolbalData.Instance,
 * which the window's grid binds to, with Index going 1, 2, 3 of a Maximum of 4. On success the
 * list's version goes to the registry and the updater is run; every path ends the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace CustomerTradingSystem
{
    /// <summary>
    /// 安装修复：按修复清单修复更新器目录，然后启动更新器。
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Title = GolbalData.SystemTitle;
            Loaded += Window_Loaded;
            m_Grid.DataContext = GolbalData.Instance;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The work runs off the UI thread so the window keeps showing progress; IsBackground
            // keeps the thread from holding the process open.
            new Thread(() =>
            {
                GolbalData.Instance.Maximum = 4;
                GolbalData.Instance.Infomation = "获取修复清单";
                APPROOT repairList = null;
                string repairConfig = string.Empty;
                try
                {
                    repairConfig = Controler.GetXMLResponse(RepairConfigation.RepairPath);
                    repairConfig = Controler.Decrypt(repairConfig, RepairConfigation.StarterKey, RepairConfigation.StarterIV);
                    repairList = (APPROOT)Controler.XMLDeserialize(typeof(APPROOT), repairConfig);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteRuntimeLog("获取修复清单失败。repairConfig：" + repairConfig + "，异常信息：" + ex.Message);
                }
                // A failed fetch, decrypt or parse leaves repairList null, so this one check
                // covers every earlier failure.
                if (repairList == null || repairList.Files == null)
                {
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                    Environment.Exit(0);
                }
                GolbalData.Instance.Index = 1;

                if (Repair(repairList, GolbalData.LocalUpdaterDir))
                {
                    Controler.SetRegistData(GolbalData.UpdateVersionRegPath, repairList.Version);
                    // Each argument is wrapped in double quotes so that it reaches the updater as
                    // a single argument.
                    Controler.RunExeDotWaitExit(GolbalData.LocalUpdaterPath, "\"" + RepairConfigation.UpdateRepuest + "\" \"" + RepairConfigation.StarterKey + "\" \"" + RepairConfigation.StarterIV + "\"");
                }
                else
                {
                    LogHelper.WriteRuntimeLog("安装修复失败。");
                    MessageBox.Show(GolbalData.UpdateErrorTip, GolbalData.TipTitle);
                }
                Environment.Exit(0);
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// 下载与清单不一致的文件，备份后替换；替换失败时还原。
        /// </summary>
        /// <param name="repairList">修复清单</param>
        /// <param name="targetDir">待修复目录</param>
        /// <returns>true修复成功</returns>
        private static bool Repair(APPROOT repairList, string targetDir)
        {
            GolbalData.Instance.Infomation = "检查待修复文件...";
            var repairFiles = new List<FileItem>();
            foreach (FileItem file in repairList.Files)
            {
                //文件不存在时摘要为空，同样需要修复
                if (Controler.ComputeSHA1(Path.Combine(targetDir, file.LocalPath.Replace('/', '\\'))) != file.Hash)
                {
                    repairFiles.Add(file);
                }
            }

            GolbalData.Instance.Infomation = "正在下载文件";
            // Failures here, such as a root that does not exist, are ignored.
            try { Directory.Delete(GolbalData.TempRootDir, true); Directory.Delete(GolbalData.HistoryRootDir, true); }
            catch { }
            string tempDir = GolbalData.TempDir;
            string bakDir = GolbalData.HistoryDir;
            try
            {
                foreach (FileItem file in repairFiles)
                {
                    string tempPath = Path.Combine(tempDir, file.LocalPath.Replace('/', '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(tempPath));
                    // The returned value is compared with the listed hash; every file is
                    // downloaded and checked before any local file is replaced, so a bad download
                    // leaves the target directory untouched. An empty repair set skips straight to
                    // success.
                    if (Controler.DownLoadFile(repairList.RootUrl + "/" + file.DownloadPath, tempPath, GolbalData.Instance) != file.Hash)
                    {
                        LogHelper.WriteRuntimeLog("文件下载失败，hash值不一致。文件名：" + file.Name);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteRuntimeLog("文件下载失败，修复失败。异常信息：" + e.Message);
                return false;
            }
            GolbalData.Instance.Index = 2;

            GolbalData.Instance.Infomation = "备份、替换文件";
            var replacedFiles = new List<string>();
            try
            {
                foreach (FileItem file in repairFiles)
                {
                    string fileName = file.LocalPath.Replace('/', '\\');
                    string localPath = Path.Combine(targetDir, fileName);
                    // Only files that already exist get a backup; the rollback below uses a
                    // missing backup to recognise a newly added file.
                    if (File.Exists(localPath))
                    {
                        string bakPath = Path.Combine(bakDir, fileName);
                        Directory.CreateDirectory(Path.GetDirectoryName(bakPath));
                        File.Copy(localPath, bakPath, true);
                    }
                    // The name is recorded before the copy, so a copy that fails partway is also
                    // rolled back.
                    replacedFiles.Add(fileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                    File.Copy(Path.Combine(tempDir, fileName), localPath, true);
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteRuntimeLog("文件替换失败，启动还原。异常信息：" + e.Message);
                try
                {
                    // Each recorded file is restored from its backup or, if it had none, deleted;
                    // a failure here is only logged.
                    foreach (string fileName in replacedFiles)
                    {
                        string bakPath = Path.Combine(bakDir, fileName);
                        string localPath = Path.Combine(targetDir, fileName);
                        //新增的文件没有备份，还原时删除
                        if (File.Exists(bakPath))
                        {
                            File.Copy(bakPath, localPath, true);
                        }
                        else
                        {
                            File.Delete(localPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteRuntimeLog("文件还原失败。异常信息：" + ex.Message);
                }
                return false;
            }
            GolbalData.Instance.Index = 3;
            return true;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the window be moved by pressing the left mouse button on it.
            DragMove();
        }
    }
}
