/*
 * Holds the starter's fixed settings as statics: the server address and endpoint, feature flags,
 * user-facing message strings, registry key paths, and file locations resolved against the process
 * working directory, several of which create their folder when read. A single shared instance,
 * created lazily, carries the live progress state (a message, a maximum and a current step) and
 * raises PropertyChanged on every set so a bound view can redraw. The window binds its grid to
 * that instance, and its worker thread writes the progress values while the startup sequence runs.
 * The static members need no instance and can be read at any time.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace CustomerTradingSystem
{
    public class GolbalData : INotifyPropertyChanged, IShowInfomationObj
    {
        #region Singleton Implementation
        /// <summary>
        /// Backing field for the shared instance; stays null until Instance is first read.
        /// </summary>
        private static GolbalData _instance;

        /// <summary>
        /// 单例实例。
        /// </summary>
        public static GolbalData Instance
        {
            get
            {
                // Created on first read, so later reads return the same object that the window
                // binds to and the worker thread updates.
                if (_instance == null)
                {
                    _instance = new GolbalData();
                }
                return _instance;
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 判断服务器地址是否可以配置。
        /// </summary>
        public static readonly bool IsCanConfigServerRoot = false;
        /// <summary>
        /// 服务器地址根路径。
        /// </summary>
        public static string ServerRoot = "https://trade.example";
        /// <summary>
        /// 是否检查调试状态。
        /// </summary>
        public static readonly bool IsCheckDebugger = true;
        /// <summary>
        /// 是否检查与启动时加载的exe签名一致。
        /// </summary>
        public static readonly bool IsCheckSign = true;
        /// <summary>
        /// 是否检查证书。
        /// </summary>
        public static readonly bool IsCheckCertificate = true;
        /// <summary>
        /// 提示框标题。
        /// </summary>
        public static string TipTitle = "系统提示";
        /// <summary>
        /// 运行时未知异常提示语。
        /// </summary>
        public static string UnHandleErrorTip = "软件出现未知错误，请尝试重新启动本软件，或联系工行客服。";
        /// <summary>
        /// 运行时未知异常提示语。
        /// </summary>
        public static string UnHandleErrorTip2 = "软件未知错误，请尝试重新启动本软件，或联系工行客服。";
        /// <summary>
        /// 禁止手动运行提示。
        /// </summary>
        public static string CantRunErrorTip = "请勿手动运行此程序。";
        /// <summary>
        /// 更新失败提示语。
        /// </summary>
        public static string UpdateErrorTip = "升级失败，请重试，或登录网银获取最新版本重新安装。";
        /// <summary>
        /// 请求失败提示语
        /// </summary>
        public static string RequestErrorTip = "客户端通讯异常，请检查网络设置，或稍后重试。";

        /// <summary>
        /// 系统升级文件下载超时。
        /// </summary>
        public static int TimeOut
        {
            get
            {
                return 100;
            }
        }
        /// <summary>
        /// 系统升级下载限速配置。单位kb。
        /// </summary>
        public static int MaxSpeed
        {
            get
            {
                return 100000;
            }
        }

        /// <summary>
        /// 工银网银助手安装页。
        /// </summary>
        public static string ICBCEBankAssistDownloadPage
        {
            get
            {
                return "http://www.bank.example/网银系统/anzhuang.htm";
            }
        }
        /// <summary>
        /// 工银网银助手注册表位置。
        /// </summary>
        public static string ICBCEBankAssistRegPath
        {
            get
            {
                return @"SOFTWARE\OBDEVANEbankTools\Settings";
            }
        }
        /// <summary>
        /// 系统名称。
        /// </summary>
        public static string SystemTitle
        {
            get
            {
                return "工银e投资";
            }
        }

        /// <summary>
        /// 服务器访问地址。
        /// </summary>
        public static string StartServerUrl
        {
            get
            {
                // Built on every read from ServerRoot, which is static and writable, so any
                // assignment to ServerRoot made before the request changes the address used; the
                // endpoint path is appended after the root.
                return ServerRoot + "/servlet/GetStartDataServlet";
            }
        }

        /// <summary>
        /// 升级器版本信息在注册表中的位置。
        /// </summary>
        public static string UpdateVersionRegPath
        {
            get
            {
                return @"SOFTWARE\OBDEVAN\工银e投资\UpdaterVersion";
            }
        }
        /// <summary>
        /// 当前主程序版本注册表路径。
        /// </summary>
        public static string MainVersionRegPath
        {
            get
            {
                return @"SOFTWARE\OBDEVAN\工银e投资\DisplayVersion";
            }
        }
        /// <summary>
        /// 本地主程序可执行文件路径。
        /// </summary>
        public static string LocalClientPath
        {
            get
            {
                // Resolved against Environment.CurrentDirectory, the process working directory,
                // not the executable's folder; Path.Combine keeps the ".." segment, so from
                // working directory X\Starter the result is
                // X\Starter\..\CustomerTradingSystem.exe, which the file system resolves to
                // X\CustomerTradingSystem.exe.
                return Path.Combine(Environment.CurrentDirectory, @"..\CustomerTradingSystem.exe");
            }
        }
        /// <summary>
        /// 本地主程序可执行文件目录路径。
        /// </summary>
        public static string LocalClientDir
        {
            get
            {
                // The trailing separator is kept, so the result names the parent of the working
                // directory as a folder.
                return Path.Combine(Environment.CurrentDirectory, @"..\");
            }
        }
        /// <summary>
        /// 当前本地运行的更新器路径。
        /// </summary>
        public static string LocalUpdaterPath
        {
            get
            {
                // Sits in the UpdaterNEW folder beside the working directory; the window starts
                // this executable when StartFlag is neither "1" nor "2".
                return Path.Combine(Environment.CurrentDirectory, @"..\UpdaterNEW\CustomerTradingSystem_Updater.exe");
            }
        }
        /// <summary>
        /// 需要管理员权限的更新器路径。
        /// </summary>
        public static string LocalUpdaterUACPath
        {
            get
            {
                return Path.Combine(Environment.CurrentDirectory, @"..\UpdaterNEW\CustomerTradingSystem_UpdaterUAC.exe");
            }
        }
        /// <summary>
        /// 当前本地运行的更新器目录。
        /// </summary>
        public static string LocalUpdaterDir
        {
            get
            {
                return Path.Combine(Environment.CurrentDirectory, @"..\UpdaterNEW");
            }
        }
        /// <summary>
        /// 安装修复路径。
        /// </summary>
        public static string LocalRepairPath
        {
            get
            {
                // The window runs this executable when StartFlag is "1".
                return Path.Combine(Environment.CurrentDirectory, @"..\Repair\CustomerTradingSystem_Repair.exe");
            }
        }
        /// <summary>
        /// 当前本地运行的安装修复目录。
        /// </summary>
        public static string LocalRepairDir
        {
            get
            {
                return Path.Combine(Environment.CurrentDirectory, @"..\Repair");
            }
        }
        /// <summary>
        /// 当前本地的临时更新文件目录。
        /// </summary>
        public static string TempDir
        {
            get
            {
                // The yyyyMMddHHmmss stamp has a resolution of one second, so two reads within the
                // same second return the same folder, while a read in a later second creates a new
                // one; callers that need a single folder must keep the first result.
                var dir = Path.Combine(Environment.CurrentDirectory, string.Format(@"Temp\{0}", DateTime.Now.ToString("yyyyMMddHHmmss")));
                // CreateDirectory also creates the missing Temp parent folder, so this getter
                // works on a fresh install.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// 临时文件夹目录。
        /// </summary>
        public static string TempRootDir
        {
            get
            {
                // The window deletes this whole tree before a full reinstall; because the getter
                // creates the folder first, the delete always has a target.
                var dir = Path.Combine(Environment.CurrentDirectory, "Temp");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// 本地的历史二代文件目录。
        /// </summary>
        public static string HistoryDir
        {
            get
            {
                // Same pattern as TempDir, under History: each new second of reading yields a new
                // timestamped subfolder.
                var dir = Path.Combine(Environment.CurrentDirectory, string.Format(@"History\{0}", DateTime.Now.ToString("yyyyMMddHHmmss")));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// 二代文件历史主目录。
        /// </summary>
        public static string HistoryRootDir
        {
            get
            {
                var dir = Path.Combine(Environment.CurrentDirectory, "History");
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        /// <summary>
        /// 主程序版本信息所在路径。
        /// </summary>
        public static string MainVersionPath
        {
            get
            {
                return Path.Combine(Environment.CurrentDirectory, @"..\CustomerTradingSystem.Version.dll");
            }
        }
        /// <summary>
        /// 升级器版本信息所在路径。
        /// </summary>
        public static string UpdaterVersionPath
        {
            get
            {
                // The window loads this file from bytes and calls VersionValues.GetVersion on it
                // by reflection to learn the installed updater version.
                return Path.Combine(Environment.CurrentDirectory, @"..\UpdaterNEW\UpdaterVersion.dll");
            }
        }

        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 用于重绘。
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // With no subscribers nothing is raised; every setter below calls this after storing
            // its value.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }
        #endregion
        #region 提示信息
        /// <summary>
        /// 提示语。
        /// </summary>
        private string _infomation = string.Empty;
        /// <summary>
        /// 提示语。
        /// </summary>
        public string Infomation
        {
            get
            {
                return _infomation;
            }
            set
            {
                _infomation = value;
                // Raised after the field is stored, so a handler reading Infomation sees the new
                // text.
                OnPropertyChanged(new PropertyChangedEventArgs("Infomation"));
            }
        }
        #endregion
        #region 进度最大值
        /// <summary>
        /// 进度最大值。
        /// </summary>
        private int _Maximum = int.MinValue;
        /// <summary>
        /// 进度最大值。
        /// </summary>
        public int Maximum
        {
            // Starts at int.MinValue until set; the window assigns 4 before any Index value, so a
            // bound progress display gets a real range.
            get
            {
                return _Maximum;
            }
            set
            {
                _Maximum = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Maximum"));
            }
        }
        #endregion
        #region 进度
        /// <summary>
        /// 进度。
        /// </summary>
        private int _Index = int.MinValue;
        /// <summary>
        /// 当前所在进度。
        /// </summary>
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                // The value is stored as given and is not checked against Maximum.
                _Index = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Index"));
            }
        }
        #endregion
    }
}
