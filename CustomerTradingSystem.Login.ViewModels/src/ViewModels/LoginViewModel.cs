/*
 * Drives the login window of a trading client: it restores a remembered user name, loads startup
 * parameters, fetches a random seed and a captcha image, validates what the user typed, and runs
 * either a guest login or an account login on BackgroundWorker threads. Each login path first
 * initialises a native graph and data layer and pushes parameter strings into it. Back on the UI
 * thread, it then either opens the quote or trade shell through the module services, or clears the
 * secure input controls and fetches a fresh seed and captcha. GlobalValues.IsLogined is the shared
 * state that steers the flow: 0 before any login, 1 after a guest login, 2 after an account login.
 * The seed in m_RandomId must be fetched before each captcha, because the captcha request and the
 * password encryption both use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using System.Windows.Interop;
using System.Windows.Input;
using System.Text;
using CustomerTradingSystem.Login.Models;
using System.Text.RegularExpressions;
using System.Timers;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.Version;
using System.Linq;
namespace CustomerTradingSystem.Login.ViewModels.ViewModels
{
    /// <summary>
    /// Bound to the login view. The login commands receive a List&lt;object&gt; whose item 0 is the
    /// WindowsFormsHost of the password input control and item 1 that of the captcha input control;
    /// the result handlers and ShowOverlay rely on those references being set.
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        #region 变量        

        /// <summary>
        /// 随机数
        /// </summary>
        private string m_RandomId;
        /// <summary>
        /// Which screen to open after an account login when a guest session is already active:
        /// LoginSuccessed acts on 2, 3, 4 and 5, and the default -1 opens nothing extra.
        /// </summary>
        private int m_ShowType = -1;
        /// <summary>
        /// The three module services are looked up once, when the view model is constructed; the
        /// trade and quote shells are opened through them after a login, and the login module
        /// controls this window.
        /// </summary>
        private readonly IModuleService m_TransShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
        private readonly IModuleService m_QuotaShellModuleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
        private readonly IModuleService m_LoginModuleService = ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()];

        
        /// <summary>
        /// 登录用户名
        /// </summary>
        private string m_InputUserName = string.Empty;
        /// <summary>
        /// 未做文字替换的登录名（*替换）
        /// </summary>
        private string m_UserNameWithoutCover = string.Empty;
        /// <summary>
        /// 登录密码
        /// </summary>
        private string m_InputPassword = string.Empty;

        /// <summary>
        /// wpf中“登录”命令
        /// </summary>
        private RelayCommand m_LoginCommand;
        /// <summary>
        /// wpf中“取消”命令
        /// </summary>
        private RelayCommand m_CancelCommand;
        /// <summary>
        /// wpf中“换一张”命令
        /// </summary>
        private RelayCommand m_ChangeValidationCodeCommand;
        /// <summary>
        /// wpf中“忘记登录密码”命令
        /// </summary>
        private RelayCommand m_ForgetLoginPwdCommand;
        /// <summary>
        /// wpf中“使用电子银行卡登录”命令
        /// </summary>
        private RelayCommand m_RegistEBankCommand;
        /// <summary>
        /// wpf中“游客登录”命令
        /// </summary>
        private RelayCommand m_TouristLoginCommand;
        //zh-CN
        private RelayCommand m_LanguageZHCNCommand;
        //en-US
        private RelayCommand m_LanguageENUSCommand;
        /// <summary>        
        /// 登录语言        
        /// </summary>
        private string m_Language = string.Empty;

        /// <summary>
        /// 登录密码安全控件
        /// </summary>
        private AxINPUTCONTROLLib.AxAxInputControl ctrPWD;
        /// <summary>
        /// 登录验证码安全控件
        /// </summary>
        private AxINPUTCONTROLLib.AxAxInputControl ctrVCode;

        /// <summary>
        /// Hosts of the two secure input controls, kept so ShowOverlay can hide them, since WPF
        /// content cannot be drawn above a WindowsFormsHost.
        /// </summary>
        private WindowsFormsHost ctrPWDHost;

        private WindowsFormsHost ctrVCodeHost;

        /// <summary>
        /// 图形及数据初始化的标志
        /// </summary>
        private bool isInitGraphAndDataSuccess;

        /// <summary>
        /// 参数改变的属性的发送
        /// </summary>
        private bool isSysParamChangedSuccess;

        /// <summary>
        /// 参数改变的属性的发送
        /// </summary>
        private bool isSysParamChangedWithOverTimeSuccess;
        /// <summary>
        /// Result of pushing the four connection retry parameters into the native layer; the
        /// completion handlers combine it with the other success flags.
        /// </summary>
        bool isSysParamChangedWithConnectSuccess;//连接参数为10062添加

        /// <summary>
        /// 登录请求的反馈
        /// </summary>
        private LoginResponse loginResponse;

        /// <summary>
        /// wpf中“刷新列表”命令
        /// </summary>
        private RelayCommand m_RefreshValidationCodeCommand;

        /// <summary>
        /// 验证码超时的定时器
        /// </summary>
        private System.Timers.Timer m_RefreshValidateCodeTimer;

        /// <summary>
        /// 是否输入卡账号下拉框的标志（是取消下拉框显示时的复原标志，因为卡账号在输入后会有格式化效果，去掉空格再判断）
        /// </summary>
        private bool m_IsInputAcctCard;

        /// <summary>
        /// 验证码
        /// </summary>
        private Stream m_ValidationCodeImageStream;

        /// <summary>
        /// 添加是否保存用户名
        /// </summary>
        private bool m_SaveLoginName;

        /// /// <summary>
        /// 验证码图片的可见状态
        /// </summary>
        private Visibility m_ValidationCodeImageVisiblity;

        /// <summary>
        /// 用户名焦点
        /// </summary>
        private bool m_IsUserNameFocus;


        /// <summary>
        /// 热点交易关闭的标志
        /// </summary>
        private bool m_IsQuickTradeSuccessClosing;
        /// <summary>
        /// 遮盖层
        /// </summary>
        private Visibility m_OverlayVisibility = Visibility.Collapsed;

        /// <summary>
        /// 是否是横盘模式
        /// </summary>
        private bool m_Orientation = true;

        /// <summary>
        /// 现汇价格是否展示
        /// </summary>
        private String m_PriceShow = "";

        #endregion


        #region 构造函数

        public LoginViewModel()
        {
            // loginName stays empty when nothing was remembered, so the input box then starts
            // empty and SaveLoginName stays false.
            string loginName = "";
            string decryLoginName = "";
            try
            {                
                // The remembered name is stored AES-encrypted with the global log key and IV; any
                // failure while decrypting or masking it is swallowed, so the window still opens.
                loginName = CommonHelper.DecryptAES(UserDataUtility.GetUserDataConfig(UserDataUtility.LoginedNameKey), GlobalValues.LogKey, GlobalValues.LogIV);
                m_UserNameWithoutCover = loginName;
                // The box shows only the masked form (for example 138****5678), while the real
                // value is kept in m_UserNameWithoutCover and substituted back in OnLogin.
                decryLoginName = setDisplayLoginName(loginName);
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(loginName))
            {
                m_InputUserName = decryLoginName;
                m_SaveLoginName = true;
            }

            // Only a non-empty build version overwrites the global one.
            string sVersion = VersionValues.Version;
            if (!string.IsNullOrEmpty(sVersion))
            {
                GlobalValues.Version = sVersion;
            }

            // 只有未登录时才可执行
            if (GlobalValues.IsLogined == 0)
            {
                // Loads server lists, menus and connection parameters into GlobalValues; skipped
                // once a session exists, so the values already set are kept.
                InitStartInfo();
                
            }
            // A seed is needed before any captcha can be fetched. GetRandomId exits the process
            // when nobody is logged in, so this branch runs only with a session active: it brings
            // the quote main window to the front and returns without creating the captcha timer.
            if (!GetRandomId())
            {
                if (m_QuotaShellModuleService.GetMainWindow() != null)
                {
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(m_QuotaShellModuleService.GetMainWindow()).Handle);
                }
                return;
            }            
            // The timer is created here but only started by CreateNewValidationCode, so the
            // countdown begins with the first captcha.
            InitRefreshValidateCodeTimer();
            
        }        

        #endregion


        #region 属性

        /// <summary>
        /// 验证码图片
        /// </summary>
        public Stream ValidationCodeImage
        {
            get
            {
                // Fetched lazily on the first binding read; this relies on m_RandomId already
                // holding a seed from the constructor.
                if (m_ValidationCodeImageStream == null)
                {
                    CreateNewValidationCode();
                }
                return m_ValidationCodeImageStream;
            }
            set
            {
                // Raising the change lets the view reload the image; CreateNewValidationCode
                // assigns through this setter.
                m_ValidationCodeImageStream = value;
                OnPropertyChanged("ValidationCodeImage");
            }
        }

        /// <summary>
        /// 登录用户名
        /// </summary>
        public string InputUserName
        {
            get
            {
                return m_InputUserName;
            }
            set
            {
                // Holds what the box shows, which may be the masked remembered name; FormatCardNum
                // also rewrites it with card-number spacing.
                m_InputUserName = value;
                OnPropertyChanged("InputUserName");
            }
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string InputPassword
        {
            set
            {
                m_InputPassword = value;
            }
        }

        /// <summary>
        /// 登录语言
        /// </summary>
        public string Language
        {
            get
            {
                return m_Language;
            }
        }

        /// <summary>
        /// 添加记住用户名
        /// </summary>
        public bool SaveLoginName
        {
            get
            {
                return m_SaveLoginName;
            }
            set
            {
                // Read by worker_DoWork: true stores the encrypted name in user data, false
                // overwrites it with an empty string. No change notification is raised.
                m_SaveLoginName = value;
            }
        }

        public Visibility OverlayVisibility
        {
            get
            {
                return m_OverlayVisibility;
            }
            set
            {
                // Changed only through ShowOverlay, together with hiding the input hosts and
                // disabling the window.
                m_OverlayVisibility = value;
                OnPropertyChanged("OverlayVisibility");
            }
        }

        /// <summary>
        /// 验证码图片的可见状态
        /// </summary>
        public Visibility ValidationCodeImageVisiblity
        {
            get
            {
                return m_ValidationCodeImageVisiblity;
            }
            set
            {
                // Collapsed by the expiry timer and made visible again by OnRefreshValidationCode.
                m_ValidationCodeImageVisiblity = value;
                OnPropertyChanged("ValidationCodeImageVisiblity");
            }
        }

        /// <summary>
        /// 用户名的焦点
        /// </summary>
        public bool IsUserNameFocus
        {
            get
            {
                return m_IsUserNameFocus;
            }
            set
            {
                // Set to true after a user-name validation message so the view can move focus back
                // to the name box.
                m_IsUserNameFocus = value;
                OnPropertyChanged("IsUserNameFocus");
            }
        }
        /// <summary>
        /// 登见出现的类型
        /// </summary>
        public int ShowType
        {
            get
            {
                return m_ShowType;
            }
            set
            {
                m_ShowType = value;
                OnPropertyChanged("ShowType");
            }
        }

        /// <summary>
        /// Menu key that LoginSuccessed uses for ShowType 2, 3, 4 and 5.
        /// </summary>
        string m_ShowTradeMenuKey = string.Empty;
        /// <summary>
        /// 展示的交易菜单Key
        /// </summary>
        public string ShowTradeMenuKey
        {
            get
            {
                return m_ShowTradeMenuKey;
            }
            set
            {
                m_ShowTradeMenuKey = value;
                OnPropertyChanged("ShowTradeMenuKey");
            }
        }

        /// <summary>
        /// Sent together with the menu key in the quick-trade broadcast when ShowType is 4.
        /// </summary>
        string m_TradeProductId = string.Empty;//积存金code
        /// <summary>
        ///产品ID
        /// </summary>
        public string TradeProductId
        {
            get
            {
                return m_TradeProductId;
            }
            set
            {
                m_TradeProductId = value;
                OnPropertyChanged("TradeProductId");
            }
        }

        /// <summary>
        /// 横盘模式-true  竖盘模式-false
        /// </summary>
        public bool Orientation
        {
            get
            {
                return m_Orientation;
            }
            set
            {
                // Forwarded unchanged in the quick-trade broadcast.
                m_Orientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// 现汇价格是否展示
        /// </summary>
        public string PriceShow
        {
            get
            {
                return m_PriceShow;
            }
            set
            {
                // Forwarded unchanged in the quick-trade broadcast.
                m_PriceShow = value;
                OnPropertyChanged("PriceShow");
            }
        }

        /// <summary>
        /// 是否热点交易关闭
        /// </summary>
        public bool IsQuickTradeSuccessClosing
        {
            get
            {
                return m_IsQuickTradeSuccessClosing;
            }
            set
            {
                // LoginSuccessed sets the backing field directly, so no notification is raised on
                // that path.
                m_IsQuickTradeSuccessClosing = value;
                OnPropertyChanged("IsOpenTransactionClosing");
            }
        }

        #endregion
        
        #region wpf的命令

        /// <summary>
        /// wpf中“登录”命令
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                // Each command is created on first access and cached, so the view always binds to
                // the same instance; the same pattern holds for all commands below.
                if (m_LoginCommand == null)
                {
                    m_LoginCommand = new RelayCommand(param => this.OnLogin(param));
                }
                return m_LoginCommand;
            }
        }

        /// <summary>
        /// wpf中“游客登录”命令
        /// </summary>
        public ICommand TouristLoginCommand
        {
            get
            {
                if (m_TouristLoginCommand == null)
                {
                    m_TouristLoginCommand = new RelayCommand(param => this.OnTouristLogin(param));
                }
                return m_TouristLoginCommand;
            }
        }

        /// <summary>
        /// wpf中“取消”命令
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (m_CancelCommand == null)
                {
                    m_CancelCommand = new RelayCommand(param => this.OnCancel());
                }
                return m_CancelCommand;
            }
        }

        /// <summary>
        /// wpf中“换一张”命令
        /// </summary>
        public ICommand ChangeValidationCodeCommand
        {
            get
            {
                if (m_ChangeValidationCodeCommand == null)
                {
                    m_ChangeValidationCodeCommand = new RelayCommand(param => this.OnChangeValidationCode());
                }
                return m_ChangeValidationCodeCommand;
            }
        }

        /// <summary>
        /// wpf中“使用电子银行卡登录”命令
        /// </summary>
        public ICommand RegistEBankCommand
        {
            get
            {
                if (m_RegistEBankCommand == null)
                {
                    m_RegistEBankCommand = new RelayCommand(param => this.OnRegistEBank());
                }
                return m_RegistEBankCommand;
            }            
        }

        /// <summary>
        /// wpf中“忘记登录密码”命令
        /// </summary>
        public ICommand ForgetLoginPwdCommand
        {
            get
            {
                if (m_ForgetLoginPwdCommand == null)
                {
                    m_ForgetLoginPwdCommand = new RelayCommand(param => this.OnForgetLoginPwd());
                }
                return m_ForgetLoginPwdCommand;
            }
        }

        /// <summary>
        /// wpf中“刷新列表”命令
        /// </summary>
        public ICommand RefreshValidationCodeCommand
        {
            get
            {
                if (m_RefreshValidationCodeCommand == null)
                {
                    m_RefreshValidationCodeCommand = new RelayCommand(param => this.OnRefreshValidationCode());
                }
                return m_RefreshValidationCodeCommand;
            }
        }

        /// <summary>
        /// The two language commands swap the first merged resource dictionary; see OnLanguageZHCN.
        /// </summary>
        public ICommand LanguageZHCNCommand
        {
            get
            {
                if (m_LanguageZHCNCommand == null)
                {
                    m_LanguageZHCNCommand = new RelayCommand(param => this.OnLanguageZHCN());
                }
                return m_LanguageZHCNCommand;
            }
        }

        public ICommand LanguageENUSCommand
        {
            get
            {
                if (m_LanguageENUSCommand == null)
                {
                    m_LanguageENUSCommand = new RelayCommand(param => this.OnLanguageENUS());
                }
                return m_LanguageENUSCommand;
            }
        }
        #endregion

        #region 事件

        private void OnTouristLogin(object param)
        {
            // param is the List<object> from the view: item 0 hosts the password control and item
            // 1 the captcha control. Both must be stored before ShowOverlay runs, because it hides
            // these hosts.
            ctrPWDHost = (WindowsFormsHost)((List<object>)param)[0];
            ctrVCodeHost = (WindowsFormsHost)((List<object>)param)[1];
            ctrPWD = (AxAxInputControl)((WindowsFormsHost)((List<object>)param)[0]).Child;
            ctrVCode = (AxAxInputControl)((WindowsFormsHost)((List<object>)param)[1]).Child;

            // Native initialisation runs off the UI thread, and RunWorkerCompleted is raised back
            // on the UI thread, where it removes the overlay.
            BackgroundWorker touristInitGraphAndDataWorker = new BackgroundWorker();
            touristInitGraphAndDataWorker.WorkerSupportsCancellation = true;
            touristInitGraphAndDataWorker.DoWork += new DoWorkEventHandler(touristInitGraphAndDataWorker_DoWork);
            touristInitGraphAndDataWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(touristInitGraphAndDataWorker_RunWorkerCompleted);
            touristInitGraphAndDataWorker.RunWorkerAsync();


            // Both this call and the completion handler run on the UI thread, so the handler
            // cannot hide the overlay before it has been shown.
            ShowOverlay(true);
        }

        /// <summary>
        /// 游客登录后台线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void touristInitGraphAndDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Signature check first, then native initialisation in mode 1 with the server list
            // built by GetServerList; a return code of 0 counts as success.
            CommonHelper.CheckSign();

            isInitGraphAndDataSuccess = NativeMethods.InitGraphAndData(IntPtr.Zero, 1, this.GetServerList()) == 0;
            // When initialisation fails the three parameter flags are not touched and keep their
            // earlier values; the completion handler still fails because it requires all four.
            if (isInitGraphAndDataSuccess)
            {
                // Marks native initialisation as done in global state.
                GlobalValues.IsInitGraphAndData = 1;
                //调用参数改变通知接口
                string paramChanged = UserDataUtility.GetUserDataConfig(UserDataUtility.SystemParmKey);
                // The stored system parameter string is pushed first. Each SysParamChanged result
                // is kept in its own flag so the completion handler can log which step failed.
                isSysParamChangedSuccess = NativeMethods.SysParamChanged(paramChanged) == 0;//判断是否设置成功

                //加入会话超时的处理//guestTryConnNum|proTryConnNum|guestConnFrequency|proConnFrequency
                string overTimeChange = "OverTimeDelay=" + GlobalValues.GuestOverTime;
                // The guest session timeout comes from GuestOverTime as read by InitStartInfo; for
                // example 600 gives "OverTimeDelay=600".
                isSysParamChangedWithOverTimeSuccess = NativeMethods.SysParamChanged(overTimeChange) == 0;//判断是否设置成功


                // The four connection values go into one call joined with '|', for example
                // "guestTryConnNum=3|proTryConnNum=5|guestConnFrequency=10|proConnFrequency=10".
                List<string> changesList = new List<string>();
                changesList.Add("guestTryConnNum=" + GlobalValues.guestTryConnNum);
                changesList.Add("proTryConnNum=" + GlobalValues.proTryConnNum);
                changesList.Add("guestConnFrequency=" + GlobalValues.guestConnFrequency);
                changesList.Add("proConnFrequency=" + GlobalValues.proConnFrequency);
                string connectStr = String.Join("|", changesList.ToArray());
                isSysParamChangedWithConnectSuccess = NativeMethods.SysParamChanged(connectStr) == 0;
            }
        }

        /// <summary>
        /// 游客登录后台线程完成事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void touristInitGraphAndDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The overlay is removed before any branch, so every outcome re-enables the window.
            ShowOverlay(false);

            // 若建立了安全控件等均成功
            if (isInitGraphAndDataSuccess && isSysParamChangedSuccess && isSysParamChangedWithOverTimeSuccess && isSysParamChangedWithConnectSuccess)
            {                                
                // Success needs all four flags. The login window is hidden before the quote shell
                // opens, and it is shown again if opening fails.
                m_LoginModuleService.LoginWindowVisiblity(Visibility.Collapsed);
                // 显示并初始化行情界面
                if (m_QuotaShellModuleService.ShowWindow(false))
                {
                    // 1 marks a guest session; a later account login reads this value in
                    // loginInitGraphAndDataWorker_DoWork and LoginSuccessed.
                    GlobalValues.IsLogined = 1;
                    m_LoginModuleService.CloseWindow();
                    CommonViewModel.LogonChanged((int)GlobalValues.IsLogined, false);
                    GlobalValues.SimMenuActionRedirect.Clear();
                }
                else
                {
                    //显示登录界面
                    m_LoginModuleService.LoginWindowVisiblity(Visibility.Visible);

                    // Opening the quote shell failed. The inputs are cleared, then a fresh seed
                    // and a captcha are fetched in that order, because the captcha request uses
                    // the new seed.
                    ctrPWD.clear();
                    ctrVCode.clear();
                    // 刷新随机数
                    if (!GetRandomId())
                    {
                        // On failure GetRandomId has already exited the program or closed the
                        // window, so nothing more is done here.
                        return;
                    }
                    // 重新获取验证码并显示
                    if (!CreateNewValidationCode())
                    {
                        return;
                    }
                    if (ctrPWD != null)
                    {
                        ctrPWD.Focus();
                    }
                }
            }
            else
            {
                //清空密码和验证码
                ctrPWD.clear();
                ctrVCode.clear();

                // Each false flag is logged on its own, so the log shows which native step failed.
                if (!isInitGraphAndDataSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。InitGraphAndData调用失败，isInitGraphAndDataSuccess==false。");
                }
                if (!isSysParamChangedSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedSuccess==false。");
                }
                if (!isSysParamChangedWithOverTimeSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedWithOverTimeSuccess==false。");
                }
                if (!isSysParamChangedWithConnectSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedWithConnectSuccess==false。");
                }

                // 刷新随机数
                if (!GetRandomId())
                {
                    return;
                }
                // The error box appears only after a new seed was obtained; if GetRandomId failed,
                // it has already shown its own message.
                CTSMessageBox.Show(TipMessages.InitGraphAndDataError);
                // 重新获取验证码并显示
                if (!CreateNewValidationCode())
                {
                    return;
                }
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
            }
        }

        /// <summary>
        /// "登录"单击事件响应函数
        /// </summary>
        /// <param name="param"></param>
        private void OnLogin(object param)
        {
            // Stores the hosts and controls from the command parameter, in the same layout as the
            // guest path.
            ctrPWDHost = (WindowsFormsHost)((List<object>)param)[0];
            ctrVCodeHost = (WindowsFormsHost)((List<object>)param)[1];
            ctrPWD = (AxAxInputControl)((WindowsFormsHost)((List<object>)param)[0]).Child;
            ctrVCode = (AxAxInputControl)((WindowsFormsHost)((List<object>)param)[1]).Child;

            // A missing registry version means the banking helper is not installed. The user may
            // open its download page, the inputs are cleared and the login stops.
            string sVersion = RegistryKeyHelper.GetRegistData(true, DefaultValues.ICBCEBankAssistRegPath, "Version");
            if (string.IsNullOrEmpty(sVersion))
            {
                CTSMessageBoxResult rs = CTSMessageBox.Show("您尚未安装工行网银助手，请下载安装后，再进行登录操作。", "确定", "取消");
                if (rs == CTSMessageBoxResult.OK)
                {                    
                    CommonHelper.OpenPageWithIE(DefaultValues.ICBCEBankAssistDownloadPage);
                }
                if (ctrPWD != null)
                {
                    ctrPWD.clear();
                }
                if (ctrVCode != null)
                {
                    ctrVCode.clear();
                }
                return;
            }

            // inputNo is the value that gets validated. A name containing '*' counts as the
            // remembered masked name only if it still equals the mask of m_UserNameWithoutCover;
            // any other starred text is validated as typed.
            string inputNo = string.Empty;
            bool isUnCoverUserName = false;
            if (!m_InputUserName.Contains("*"))
            {
                inputNo = m_InputUserName;
            }
            else
            {
                if (!string.IsNullOrEmpty(m_UserNameWithoutCover))
                {
                    string withCoverUserName = setDisplayLoginName(m_UserNameWithoutCover);
                    // Example: the remembered 13812345678 masks to 138****5678; if the box still
                    // shows exactly that, the real number is validated and sent instead.
                    if (m_InputUserName.Equals(withCoverUserName))
                    {
                        inputNo = m_UserNameWithoutCover;
                        isUnCoverUserName = true;
                    }
                    else
                    {
                        inputNo = m_InputUserName;
                    }
                }
                else
                {
                    inputNo = m_InputUserName;
                }
            }
            // 输入时只是加了空格，未做格式处理，这里需要根据输入的卡账号格式化和检验并设置保存标识m_IsInputAcctCard
            // 左右两边分别去空格后的字符串判断是否为数字开头
            if (!m_InputUserName.Contains("*"))
            {
                // Reformats the box with card spacing and sets m_IsInputAcctCard. inputNo was
                // captured earlier, so it still has the user's own spacing.
                FormatCardNum();
            }
            //对*进行格式化
            if (isUnCoverUserName)
            {
                // For the remembered name only the flag is set; the box keeps showing the mask.
                FormatCardNum(m_UserNameWithoutCover);
            }

            // 校验登录ID
            int nUserNameLen = 0;
            if (inputNo != null)
            {
                // Spaces are removed only for card-style input; for any other name a space stays
                // in inputNo and is later rejected by the \W check.
                if (m_IsInputAcctCard)
                {
                    inputNo = inputNo.Replace(" ", "");
                }
                nUserNameLen = inputNo.Length;
            }
            // Length rule: up to 17 characters, or exactly 19. So 18, or 20 and above, are
            // rejected here, while 0 falls through to the empty check below.
            if (nUserNameLen > 17 && nUserNameLen != 19)
            {
                CTSMessageBox.Show("请输入正确的卡(账)号或登录ID！");
                this.IsUserNameFocus = true;
                return;
            }
            if (string.IsNullOrEmpty(inputNo))
            {
                CTSMessageBox.Show("卡（账）号或登录ID不能为空！");
                this.IsUserNameFocus = true;
                return;
            }

            // 校验密码
            int nPwdLen = ctrPWD.getLength();
            // Both lengths come from the secure controls, which hold the typed text. The password
            // needs at least 4 characters and must also pass the control's own isValid check.
            int nVCodeLen = ctrVCode.getLength();
            if (nPwdLen < 4)
            {
                CTSMessageBox.Show("密码长度至少应该为四位！");
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
                return;
            }
            if (ctrPWD.isValid() == 0)
            {
                CTSMessageBox.Show("输入的密码不合法，请重新输入！");
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
                return;
            }
            // 校验验证码
            if (nVCodeLen < 4 || ctrVCode.isValid() == 0)
            {
                // The captcha is rejected when it is shorter than 4 characters or when isValid
                // returns 0.
                CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                if (ctrVCode != null)
                {
                    ctrVCode.Focus();
                }
                return;
            }
                        
            // 长度超过15位的输入标卡或账号，则还需检验是否为合法的卡账号
            if (nUserNameLen > 15 && nUserNameLen != 17)
            {
                // Only lengths 16 and 19 reach this point, because 18 was rejected above and 17 is
                // excluded here. Such values must pass a card or account checksum in
                // CheckAcctCard.
                if (!CheckAcctCard(inputNo))
                {
                    CTSMessageBox.Show("请输入正确的卡(账)号！");
                    this.IsUserNameFocus = true;
                    return;
                }
            }
            // 判断是否输入了非法的标点等符号
            Regex ps = new Regex(@"\W");
            // \W matches any non-word character, so punctuation, or a space left in a non-card
            // name, stops the login.
            Match ms = ps.Match(inputNo);
            if (ms.Success)
            {
                CTSMessageBox.Show("请输入正确的登录ID！");
                this.IsUserNameFocus = true;
                return;
            }

            // 使用后台线程请求登录登录
            BackgroundWorker worker = new BackgroundWorker();
            // The request runs on a worker thread; the overlay hides the input hosts and disables
            // the window until loginWorker_RunWorkerCompleted runs.
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loginWorker_RunWorkerCompleted);
            worker.RunWorkerAsync();
            ShowOverlay(true);
        }

        /// <summary>
        /// 登录按钮的后台线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 若需要记住用户名，则将用户名保存至配置文件
            if (m_SaveLoginName)
            {
                // When the box shows a mask, the real remembered name is saved instead. The stored
                // value is AES-encrypted with the same key and IV the constructor decrypts with.
                string strUserName = string.Empty;
                if (!m_InputUserName.Contains("*"))
                {
                    strUserName = m_InputUserName;
                }
                else
                {
                    strUserName = m_UserNameWithoutCover;
                }
                UserDataUtility.SaveUserDataConfig(UserDataUtility.LoginedNameKey, CommonHelper.EncryptAES(strUserName, GlobalValues.LogKey, GlobalValues.LogIV));
            }
            else
            {
                // Choosing not to remember overwrites any earlier stored name with an empty
                // string.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.LoginedNameKey, string.Empty);
            }

            #region 统一管理文件
            // fileMap and fileId stay empty when the login check returns null, and the hash buffer
            // then stays empty; the request is still sent with those empty values.
            string fileMap = string.Empty;
            string fileId = string.Empty;
            //编译器没有密钥，每个人写的值不能一样
            string clientSessionID = System.Guid.NewGuid().ToString();
            // Capacity 20000 is the buffer that the native GetFileHashList writes into.
            StringBuilder Sb = new StringBuilder(20000);
            LoginCheckResponse loginChkResponse = LoginRequest.LoginCheck(clientSessionID);


            if (loginChkResponse != null)
            {
                fileMap = loginChkResponse.FileMap;
                fileId = loginChkResponse.FileID;

                NativeMethods.GetFileHashList(fileMap, fileId, Sb);
            }
            #endregion

            // encryptPwd stays empty when either control is null. Otherwise both controls are
            // reseeded with the current m_RandomId, and the password control's data is handed to
            // the captcha control. getInfo then returns the encrypted result, so the seed sent
            // with the request is the one used here.
            string encryptPwd = string.Empty;
            // 若建立了安全控件则用安全控件加密密码（C#）
            if (ctrPWD != null && ctrVCode != null)
            {
                //对客户输入的密码使用随机数种子进行加密
                ctrPWD.updateSeed(m_RandomId);
                //对客户输入的验证码使用随机数种子进行加密
                ctrVCode.updateSeed(m_RandomId);
                //把密码控件内部数据添加到验证码的控件上
                ctrVCode.commitKeyPart(((System.Windows.Forms.AxHost)ctrPWD).GetOcx());
                //对安全控件的数据加密处理
                encryptPwd = ctrPWD.getInfo();
            }

            // A typed name replaces the remembered real name, so from here on
            // m_UserNameWithoutCover holds the value that is sent (with its spaces stripped) and
            // later stored as LoginedName. The response goes into the loginResponse field for the
            // completion handler.
            if (!m_InputUserName.Contains("*"))
            {
                m_UserNameWithoutCover = m_InputUserName;
            }
            // 调用账户验证接口，获取主页的参数
            loginResponse = LoginRequest.SendRequest("130", CommonHelper.GetOSBit().ToString(), m_RandomId, m_UserNameWithoutCover.Replace(" ", ""), clientSessionID, Sb.ToString(), fileId,  encryptPwd);
        }

        /// <summary>
        /// 点击登录按钮后台线程完成时处理函数
        /// 这只是初始化图象全库，并不是初始行情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null response means a timeout or network failure. The overlay comes off and the
            // inputs are cleared, then a new seed and a captcha are fetched.
            if (loginResponse == null)
            {
                ShowOverlay(false);

                //清空密码和验证码
                ctrPWD.clear();
                ctrVCode.clear();

                WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。loginResponse为null，超时或网络异常。");

                // 刷新随机数
                if (!GetRandomId())
                {
                    return;
                }
                CTSMessageBox.Show(TipMessages.NetError);
                // 重新获取验证码并显示
                if (!CreateNewValidationCode())
                {
                    return;
                }
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
            }
            else
            {
                // TradeFlag "0" starts native initialisation on another worker and leaves the
                // overlay up; that worker's completion handler removes it.
                if (loginResponse.TradeFlag == "0")
                {
                    // 后台线程初始化安全控件等操作
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerSupportsCancellation = true;
                    worker.DoWork += new DoWorkEventHandler(loginInitGraphAndDataWorker_DoWork);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(loginInitGraphAndDataWorker_RunWorkerCompleted);
                    worker.RunWorkerAsync();
                }
                else
                {
                    // For every other flag the overlay comes off first. "2" returns without
                    // clearing anything. "1", "9" and "3" clear the inputs, report the error, and
                    // fetch a new seed and captcha. Any other value only removes the overlay.
                    ShowOverlay(false);
                    if (loginResponse.TradeFlag == "2")
                    {
                        return;
                    }
                    else if (loginResponse.TradeFlag == "1")
                    {
                        ctrPWD.clear();
                        ctrVCode.clear();

                        WriteRuntimeLog("调用方法[OnLogin]异常，TradeFlag=1，登录失败。ErrorCode：" + loginResponse.ErrorCode + ",ErrorMsg：" + loginResponse.ErrorMsg);

                        CTSMessageBox.Show("登录失败，错误原因：[" + loginResponse.ErrorCode + "]" + loginResponse.ErrorMsg);
                        // 刷新随机数
                        if (!GetRandomId())
                        {
                            return;
                        }
                        // 重新获取验证码并显示
                        if (!CreateNewValidationCode())
                        {
                            return;
                        }
                        if (ctrPWD != null)
                        {
                            ctrPWD.Focus();
                        }
                    }
                    else if (loginResponse.TradeFlag == "9")
                    {
                        ctrPWD.clear();
                        ctrVCode.clear();

                        WriteRuntimeLog("调用方法[OnLogin]异常，TradeFlag=9，登录失败，用户名或密码错误。");

                        // Shows the server's message as it is.
                        CTSMessageBox.Show(loginResponse.ErrorMsg);
                        // 刷新随机数
                        if (!GetRandomId())
                        {
                            return;
                        }
                        // 重新获取验证码并显示
                        if (!CreateNewValidationCode())
                        {
                            return;
                        }
                        if (ctrPWD != null)
                        {
                            ctrPWD.Focus();
                        }
                    }
                    else if (loginResponse.TradeFlag == "3")
                    {
                        ctrPWD.clear();
                        ctrVCode.clear();

                        WriteRuntimeLog("调用方法[OnLogin]异常，TradeFlag=3，登录失败。ErrorMsg：" + loginResponse.ErrorMsg);

                        // A null message is not shown. The session opened by this attempt is then
                        // ended with a logout call, and failures of that call are only logged.
                        if (loginResponse.ErrorMsg != null)
                        {
                            CTSMessageBox.Show(loginResponse.ErrorMsg);
                        }
                        // 登录账户未获验证成功的情况下，用返回的seessionId调用logoutrequest
                        LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                        if (logoutResponse == null)
                        {
                            WriteRuntimeLog("调用方法[OnLogin]异常，TradeFlag=3，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                        }
                        else if (logoutResponse.TradeFlag != "0")
                        {
                            WriteRuntimeLog("调用方法[OnLogin]异常，TradeFlag=3，调用登出接口失败。ErrorCode：" + logoutResponse.ErrorCode + "，ErrorMsg：" + logoutResponse.ErrorMsg);
                        }
                        // 刷新随机数
                        if (!GetRandomId())
                        {
                            return;
                        }
                        // 重新获取验证码并显示
                        if (!CreateNewValidationCode())
                        {
                            return;
                        }
                        if (ctrPWD != null)
                        {
                            ctrPWD.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 登录后台线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginInitGraphAndDataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 若是未初始化的状态
            if (GlobalValues.IsLogined == 0)
            {
                // The native layer is initialised only when nobody is logged in: here in mode 2,
                // followed by the stored and connection parameters. After a guest login that work
                // was already done by the guest path.
                CommonHelper.CheckSign();

                isInitGraphAndDataSuccess = NativeMethods.InitGraphAndData(IntPtr.Zero, 2, this.GetServerList()) == 0;

                if (isInitGraphAndDataSuccess)
                {
                    GlobalValues.IsInitGraphAndData = 1;

                    //调用参数改变通知接口
                    string paramChanged = UserDataUtility.GetUserDataConfig(UserDataUtility.SystemParmKey);
                    isSysParamChangedSuccess = NativeMethods.SysParamChanged(paramChanged) == 0;//判断是否设置成功

                    List<string> changesList = new List<string>();
                    changesList.Add("guestTryConnNum=" + GlobalValues.guestTryConnNum);
                    changesList.Add("proTryConnNum=" + GlobalValues.proTryConnNum);
                    changesList.Add("guestConnFrequency=" + GlobalValues.guestConnFrequency);
                    changesList.Add("proConnFrequency=" + GlobalValues.proConnFrequency);
                    string connectStr=String.Join("|", changesList.ToArray());
                    isSysParamChangedWithConnectSuccess = NativeMethods.SysParamChanged(connectStr) == 0;
                }
            }
            // 若未初始化或处于正在初始化的状态或初始化完成
            if (GlobalValues.IsLogined == 0 || GlobalValues.IsLogined == 1)
            {
                // 若未初始化或正在初始化的状态且安全控件等初始化不成功则退出登录
                if (GlobalValues.IsLogined == 0 && !isInitGraphAndDataSuccess)
                {
                    // With no session and a failed initialisation, the timeout is not pushed and
                    // its flag keeps its earlier value.
                    return;
                }

                //调用参数改变通知接口
                //处理会话超时
                int overTime;
                // The session timeout comes from the login response; an unparsable value falls
                // back to DefaultValues.OverTime. With IsLogined already 2, nothing is pushed at
                // all.
                if (!int.TryParse(loginResponse.OverTime, out overTime))
                {
                    overTime = DefaultValues.OverTime;
                }
                string overTimeChange = "OverTimeDelay=" + overTime;
                isSysParamChangedWithOverTimeSuccess = NativeMethods.SysParamChanged(overTimeChange) == 0;//判断是否设置成功
            }
            
        }

        /// <summary>
        /// 登录按钮完成处理函数
        /// 显示主界面界面并关闭登录主界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loginInitGraphAndDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The overlay comes off on every outcome.
            ShowOverlay(false);
            // Failure rules by state: with no session all four flags must be true; with a guest
            // session only the timeout flag counts; with IsLogined 2 this check never fails and
            // LoginSuccessed runs.
            if ((GlobalValues.IsLogined == 0 && (!isInitGraphAndDataSuccess || !isSysParamChangedWithConnectSuccess || !isSysParamChangedSuccess)) || ((GlobalValues.IsLogined == 0 || GlobalValues.IsLogined == 1) && !isSysParamChangedWithOverTimeSuccess))
            {
                // 若安全控件等初始化不成功则退出登录
                // 清空密码和验证码控件
                ctrPWD.clear();
                ctrVCode.clear();

                if (!isInitGraphAndDataSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。InitGraphAndData调用失败，isInitGraphAndDataSuccess==false。");
                }
                if (!isSysParamChangedSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedSuccess==false。");
                }
                if (!isSysParamChangedWithConnectSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedWithConnectSuccess==false。");
                }
                if (!isSysParamChangedWithOverTimeSuccess)
                {
                    WriteRuntimeLog("调用方法[OnLogin]异常，登录失败。SysParamChanged调用失败，isSysParamChangedWithOverTimeSuccess==false。");
                }

                // 刷新随机数
                if (!GetRandomId())
                {
                    return;
                }
                // As in the other failure paths, the seed is refreshed before the message and the
                // new captcha.
                CTSMessageBox.Show(TipMessages.InitGraphAndDataError);
                // 重新获取验证码并显示
                if (!CreateNewValidationCode())
                {
                    return;
                }
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
                return;
            }

            // Reached only when the rule above passes.
            LoginSuccessed();
        }
        
        /// <summary>
        /// wpf中“取消”单击事件
        /// 关闭wpf主界面
        /// </summary>
        private void OnCancel()
        {
            // 关闭wpf主界面
            m_LoginModuleService.CloseWindow();
        }

        /// <summary>
        /// wpf中“换一张”单击事件
        /// </summary>
        public void OnChangeValidationCode()
        {
            // The result is ignored; on failure CreateNewValidationCode has already exited the
            // program or closed the window.
            CreateNewValidationCode();
        }

        /// <summary>
        /// 刷新验证码
        /// </summary>
        public void OnRefreshValidationCode()
        {
            // The image is shown again only if a new captcha was fetched, which undoes the timer's
            // collapse.
            if (!CreateNewValidationCode())
            {
                return;
            }
            ValidationCodeImageVisiblity = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// wpf中“使用电子银行卡登录”单击事件
        /// </summary>
        public void OnRegistEBank()
        {
            // Both this link and the forgot-password link open in the browser helper, with the
            // same fixed channel query string appended to a configured base address.
            string extStr =  "?channelCode=316&customerGroup=1000";
            CommonHelper.OpenPageWithIE(DefaultValues.EBankRegistUrl + extStr);
        }

        /// <summary>
        /// wpf中“忘记登录密码”单击事件
        /// </summary>
        public void OnForgetLoginPwd()
        {
            string extStr = "?channelCode=316&customerGroup=1000";
            CommonHelper.OpenPageWithIE(DefaultValues.ForgetLoginPwdUrl+ extStr);
        }
        private void OnLanguageZHCN()
        {
            // Index 0 of the merged dictionaries must be the language dictionary: it is removed
            // and replaced by the zh-CN one, so resources referenced dynamically switch language
            // at once. The choice is saved for later starts.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);
            Application.Current.Resources.MergedDictionaries.Insert(0,
                new ResourceDictionary
                {
                    Source =
                        new Uri(
                            @"pack://application:,,,/CustomerTradingSystem.Common.Views;component/Languages/zh-CN.xaml")
                });
            LanguageHelper.SaveLanguage("zh-CN");
        }

        private void OnLanguageENUS()
        {
            // Same swap, using the en-US dictionary.
            Application.Current.Resources.MergedDictionaries.RemoveAt(0);
            Application.Current.Resources.MergedDictionaries.Insert(0,
                new ResourceDictionary
                {
                    Source =
                        new Uri(
                            @"pack://application:,,,/CustomerTradingSystem.Common.Views;component/Languages/en-US.xaml")
                });
            LanguageHelper.SaveLanguage("en-US");
        }
        #endregion

        #region 私有方法

        private LoginNameType checkLoginNameType(string loginName)
        {
            // The account pattern is tested first. So a string of 14 to 19 digits, optionally led
            // by repeated FTF or FTI, is CardAcctNo even when it also matches the phone pattern.
            // An 11-digit number starting with 1, such as 13812345678, is PhoneNo, and anything
            // else is ID.
            string sPhonePattern = @"^([1]\d{10})|((852|853)\d{8})$";
            string sAcctPattern = @"^(FTF|FTI)*\d{14,19}$";
            Regex phoneRegex = new Regex(sPhonePattern);
            Regex acctRegex = new Regex(sAcctPattern);
            bool isPhone = phoneRegex.IsMatch(loginName);
            bool isAcct = acctRegex.IsMatch(loginName);
            if (isAcct)
            {
                return LoginNameType.CardAcctNo;
            }
            else if (isPhone)
            {
                return LoginNameType.PhoneNo;
            }
            return LoginNameType.ID;
        }
        private string setDisplayLoginName(string loginName)
        {
            // Spaces are removed before classifying, so a formatted card such as "6222 0212 3456
            // 7890" is masked as 16 digits. Every masked result contains '*', which is how OnLogin
            // and worker_DoWork recognise it.
            loginName = loginName.Trim().Replace(" ", "");
            LoginNameType loginNameType = checkLoginNameType(loginName);
            if (loginNameType == LoginNameType.PhoneNo)
            {
                string sCover = "****";
                // Keeps characters 0 to 2 and 7 to 10, so 13812345678 becomes 138****5678; both
                // phone forms have 11 characters.
                sCover = loginName.Substring(0, 3) + sCover + loginName.Substring(7, 4);
                return sCover;
            }
            else if (loginNameType == LoginNameType.CardAcctNo)
            {
                string sCover = "******";
                int loginNameLen = loginName.Length;
                // Keeps all but the last 10 characters, then adds six stars and the last 4, so the
                // length does not change: a 19-digit number keeps 9 leading digits and a 16-digit
                // one keeps 6.
                sCover = loginName.Substring(0, loginNameLen - 10) + sCover + loginName.Substring(loginNameLen - 4);
                return sCover;
            }
            else
            {
                int loginNameLen = loginName.Length;
                // IDs longer than 4 lose their last 4 characters to stars, so abcdef becomes
                // ab****. Shorter ones keep only the first character, so abc becomes a**. An empty
                // name throws at Substring, which the constructor's catch absorbs.
                if (loginNameLen > 4)
                {
                    string sCover = "****";
                    sCover = loginName.Substring(0, loginNameLen - 4) + sCover;
                    return sCover;
                }
                else
                {
                    int nCoverLen = loginNameLen - 1;
                    String coverStr = "";
                    for (int i = 0; i < nCoverLen; i++)
                    {
                        coverStr = coverStr + "*";
                    }
                    coverStr = loginName.Substring(0, 1) + coverStr;
                    return coverStr;
                }
            }
        }
        
        /// <summary>
        /// 获取系统基本参数并初始化全局配置
        /// </summary>
        private void InitStartInfo()
        {
            // 初始化读取配置文件中的用户配置菜单
            string strquotaMenus = UserDataUtility.GetUserDataConfig(UserDataUtility.QuotaMenuKey);
            // The user's hidden quote menus are stored as one string separated by "###".
            if (!string.IsNullOrEmpty(strquotaMenus))
            {
                GlobalValues.QuotaUserMenuUnDisplayConfigs = Regex.Split(strquotaMenus, "###", RegexOptions.IgnoreCase).ToList();
            }
            // 与服务器交互以获取配置文件中的初始化数据
            StartInfoResponse startInfoResponse = LoginRequest.GetStartInfoRequest();

            // Without start info the program shows a restart message and exits the process.
            if (startInfoResponse == null)
            {
                WriteRuntimeLog("调用方法[InitStartInfo]异常，获取系统基本参数失败");

                CTSMessageBox.Show(TipMessages.NetErrorWithRestart);
                Environment.Exit(0);
                return;

            }

            // 初始化菜单栏
            GlobalValues.QuotaMenus = MenuHelper.LoadUserMenuConfigs(startInfoResponse.QuotaMenus);
            // Both menu globals are built from the same server data, through two separate
            // LoadUserMenuConfigs calls.
            GlobalValues.SLQuotaMenus = MenuHelper.LoadUserMenuConfigs(startInfoResponse.QuotaMenus);

            // 初始化首页及资讯页面
            GlobalValues.QuotaHomePageUrl = startInfoResponse.QuotaHomePageUrl;
            GlobalValues.QuotaNewsPageUrl = startInfoResponse.QuotaNewsPageUrl;

            // 初始化财经日历行情左侧菜单
            GlobalValues.FinanceCalendar = startInfoResponse.FinanceCalendar;
            GlobalValues.PasswordPathData = startInfoResponse.PasswordPathData;
            GlobalValues.ObligatePathData = startInfoResponse.ObligatePathData;

            // 初始化行情服务器IP
            GlobalValues.QuotaGuestServerList = startInfoResponse.QuotaGuestServerList;
            // These two '|' separated lists feed GetServerList.
            GlobalValues.QuotaUserServerList = startInfoResponse.QuotaUesrServerList;
            // 初始化上送的咨询页面
            GlobalValues.InfoPages = startInfoResponse.InfoPages;

            //初始化上送的首页点击次数
            GlobalValues.AllClickNum = startInfoResponse.AllClickNum;

            //连接参数：游客号尝试连接次数
            if (!int.TryParse(startInfoResponse.guestTryConnNum, out GlobalValues.guestTryConnNum))
            {
                // Each int.TryParse writes straight into a GlobalValues field. On failure it
                // writes 0, which the default then overwrites. The retry values and GuestOverTime
                // are later pushed to the native layer by the login workers.
                GlobalValues.guestTryConnNum = DefaultValues.guestTryConnNum;
            }
            //连接参数：用户号尝试连接次数
            if (!int.TryParse(startInfoResponse.proTryConnNum, out GlobalValues.proTryConnNum))
            {
                GlobalValues.proTryConnNum = DefaultValues.proTryConnNum;
            }
            //连接参数:游客号重连频度
            if (!int.TryParse(startInfoResponse.guestConnFrequency, out GlobalValues.guestConnFrequency))
            {
                GlobalValues.guestConnFrequency = DefaultValues.guestConnFrequency;
            }
            //连接参数:用户号重连频度
            if (!int.TryParse(startInfoResponse.proConnFrequency, out GlobalValues.proConnFrequency))
            {
                GlobalValues.proConnFrequency = DefaultValues.proConnFrequency;
            }

            if (!int.TryParse(startInfoResponse.RequestOverTimeForLogin,out GlobalValues.RequestOverTimeForLogin))
            {
                GlobalValues.RequestOverTimeForLogin = DefaultValues.RequestOverTimeForLogin;
            }

            //添加行情加载的时间
            if (!int.TryParse(startInfoResponse.QuotaLoadingTime, out GlobalValues.QuotaLoadingTime)) 
            {
                GlobalValues.QuotaLoadingTime = DefaultValues.QuotaLoadingTime;
            }

            //添加会话超时时间
            if (!int.TryParse(startInfoResponse.GuestOverTime, out GlobalValues.GuestOverTime))
            {
                GlobalValues.GuestOverTime = DefaultValues.GuestOverTime;
            }

            int controlFlag;
            if (int.TryParse(startInfoResponse.ControlFlag, out controlFlag))//是否有值并赋控制值
            {
                // Any parsed value other than 1 becomes 0; only an unparsable value uses the
                // default.
                if (controlFlag == 1)
                {
                    GlobalValues.ControlFlag = 1;
                }
                else
                {
                    GlobalValues.ControlFlag = 0;
                }
            }
            else
            {
                GlobalValues.ControlFlag =DefaultValues.ControlFlag;
            }

            DateTime tempServerTime;
            // An unparsable server time is logged, and the local clock is used instead.
            if (!DateTime.TryParse(startInfoResponse.ServerTime, out tempServerTime))
            {
                WriteRuntimeLog("调用方法[InitStartInfo]异常，返回的服务器时间有误。返回值为：" + startInfoResponse.ServerTime + "。");
                GlobalValues.AsyncServerTime(DateTime.Now);
            }
            else
            {
                GlobalValues.AsyncServerTime(tempServerTime);
            }

        }

        /// <summary>
        /// 初始化刷新验证码的过期定时器计时器
        /// </summary>
        private void InitRefreshValidateCodeTimer()
        {
            // 初始化清除验证码的计时器
            m_RefreshValidateCodeTimer = new System.Timers.Timer();
            // ValidationCodeOverTime is in seconds and the Timer interval in milliseconds, so 60
            // becomes 60000.
            m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
            // Elapsed fires on a thread-pool thread, so the visibility change is posted to the UI
            // dispatcher. AutoReset keeps its default of true, so the timer keeps firing every
            // interval until stopped, which only collapses an already hidden image again.
            m_RefreshValidateCodeTimer.Elapsed += (o, e) =>
            {
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        ValidationCodeImageVisiblity = Visibility.Collapsed;
                    }));
            };
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns></returns>
        private bool CreateNewValidationCode()
        {
            MemoryStream ms = new MemoryStream();
            // The captcha is requested with the current seed, so GetRandomId must have succeeded
            // first.
            ms = CommonRequest.GetValidateCodeStream(m_RandomId);
            if (ms == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");

                // With no session, a failed fetch ends the process; with a session, only this
                // login window closes. In both cases false tells callers to stop.
                if (GlobalValues.IsLogined == 0)
                {
                    //重新启动的UI
                    CTSMessageBox.Show(TipMessages.NetErrorWithRestart);
                    Environment.Exit(0);
                }
                else
                {
                    m_LoginModuleService.CloseWindow();
                }
                return false;
            }
            ValidationCodeImage = ms;

            // Stop then Start restarts the full expiry interval for the new image. The timer is
            // null before InitRefreshValidateCodeTimer runs and after DisposeViewModel.
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
                m_RefreshValidateCodeTimer.Start();
            }
            return true;
        }

        /// <summary>
        /// 获取随机数
        /// </summary>
        private bool GetRandomId()
        {
            // A null or empty seed counts as a failure.
            string randomId = CommonRequest.GetRandomId();
            if (string.IsNullOrEmpty(randomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");

                // With no session the process exits after a restart message; with a session a
                // network message is shown and this window closes.
                if (GlobalValues.IsLogined == 0)
                {
                    // 重新启动的UI
                    CTSMessageBox.Show(TipMessages.NetErrorWithRestart);
                    Environment.Exit(0);
                }
                else
                {
                    // 登录成功时获取随机数失败，则显示提示并关闭登录界面
                    CTSMessageBox.Show(TipMessages.NetError);
                    m_LoginModuleService.CloseWindow();
                }
                return false;
            }

            // Only a non-empty seed replaces the previous one.
            m_RandomId = randomId;
            return true;
        }

        /// <summary>
        /// 释放登录界面资源信息
        /// </summary>
        public void DisposeViewModel()
        {
            // 释放计时器
            if (m_RefreshValidateCodeTimer != null)
            {
                // Stopping the timer before dropping it ends the Elapsed callbacks. The control
                // and host references are cleared as well, so this view model no longer holds the
                // hosted controls.
                m_RefreshValidateCodeTimer.Stop();
                m_RefreshValidateCodeTimer = null;
            }
            //清除登录响应体
            loginResponse = null;

            ctrPWD = null;
            ctrVCode = null;

            ctrPWDHost = null;
            ctrVCodeHost = null;
        }

        /// <summary>
        /// 输出日志
        /// </summary>
        /// <param name="msg"></param>
        private void WriteRuntimeLog(string msg)
        {
            // Prefixes each message with the class name.
            LogHelper.WriteRuntimeLog("[LoginViewModel] " + msg);
        }

        /// <summary>
        /// 通过行情地址和交易地址的字符串来产生地址和端口号分离的字符串
        /// </summary>
        /// <returns></returns>
        private string GetServerList()
        {
            // Builds one '|' separated string: each guest server gets "*1", each user server "*2",
            // and the HTTP service address always comes last with "*3". Example: guest "a:80|b:80"
            // and user "c:90" give "a:80*1|b:80*1|c:90*2|" followed by the root and service
            // address with "*3".
            string iPList = string.Empty;

            string[] quotaGuestServerPorts = GlobalValues.QuotaGuestServerList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // j counts entries across both lists, so only the very first entry has no leading '|';
            // with both lists empty the result is just the "*3" entry.
            int j = 0;
            foreach (var quotaGuestServer in quotaGuestServerPorts)
            {
                j++;
                if (j == 1)
                {
                    iPList = quotaGuestServer + "*1";
                }
                else
                {
                    iPList = iPList + "|" + quotaGuestServer + "*1";
                }
            }

            string[] quotaUserServerPorts = GlobalValues.QuotaUserServerList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var quotaUserServer in quotaUserServerPorts)
            {
                j++;
                if (j == 1)
                {
                    iPList = quotaUserServer + "*2";
                }
                else
                {
                    iPList = iPList + "|" + quotaUserServer + "*2";
                }
            }

            if (j == 0)
            {
                iPList = DefaultValues.ServerRoot + DefaultValues.QuotaHttpService + "*3";
            }
            else
            {
                iPList = iPList + "|" + DefaultValues.ServerRoot + DefaultValues.QuotaHttpService + "*3";
            }

            return iPList;
        }

        /// <summary>
        /// 卡账号格式校验，判断是否为合法的卡账号
        /// 账号类型：(16)1021 0bbb bbbb bbbb 作废
        ///           (16)1112 0bbb bbbb bbbb 作废
        ///           (16)2112 0bbb bbbb bbbb
        ///           (16)2112 0ccc cccc cccc
        ///           (19)xxxxxx bbbb bbbb bbbb b 作废
        ///           (19)xxxxxx ffff ffff ffff f          
        /// </summary>
        /// <param name="inputNum"></param>
        /// <returns></returns>
        private bool CheckAcctCard(string inputNum)
        {
            // Null or empty is invalid.
            if (string.IsNullOrEmpty(inputNum))
            {
                return false;
            }

            if (inputNum.Length == 16)
            {
                return Card2112Check16(inputNum);
            }

            // 16 characters use only the 16-digit card checksum. 19 characters try the card
            // checksum first, then the account check digits. Any length other than 16 ends in
            // AcctCheck19, which reads characters 0 to 18.
            if (inputNum.Length == 19)
            {
                if (Card2112Check19(inputNum))
                {
                    return true;
                }
            }

            return AcctCheck19(inputNum);
        }

        private bool Card2112Check16(string inputNum)
        {
            // Builds two weighted digit sums over the first 15 digits: temp doubles the digits at
            // even positions (0, 2, ...) and temp1 those at odd positions. A doubled value counts
            // as its digit sum, so 7 doubled is 14 and adds 1+4=5. Any non-digit fails.
            int temp = 0;
            int temp1 = 0;
            for (int i = 0; i < 15; i++)
            {
                int temp2 = 0;
                if (int.TryParse(inputNum.Substring(i, 1), out temp2))
                {
                    temp = temp + (((i + 1) % 2 + 1) * temp2 / 10 + ((i + 1) % 2 + 1) * temp2 % 10);
                    temp1 = temp1 + ((i % 2 + 1) * temp2 / 10 + (i % 2 + 1) * temp2 % 10);
                }
                else
                {
                    return false;
                }
            }
            int lastNum = 0;
            if (int.TryParse(inputNum.Substring(15, 1), out lastNum))
            {
                // The last digit passes when it brings either sum to a multiple of 10, that is,
                // when (10 - last) % 10 equals sum % 10. Example: a sum of 47 needs last digit 3,
                // since (10-3)%10 = 7; a sum ending in 0 needs last digit 0.
                if ((temp % 10 - (10 - lastNum) % 10 == 0) || (temp1 % 10 - (10 - lastNum) % 10 == 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        private bool Card2112Check19(string inputNum)
        {
            int temp = 0;
            // Walks the first 18 digits from right to left, starting with the digit just before
            // the last: i=0 reads index 17 and doubles it, i=1 reads index 16 with weight 1, and
            // so on. Each product counts as its digit sum, and a non-digit fails.
            for (int i = 0; i < 18; i++)
            {
                int temp2 = 0;
                if (int.TryParse(inputNum.Substring(17 - i, 1), out temp2))
                {
                    temp = temp + (((i + 1) % 2 + 1) * temp2 / 10 + ((i + 1) % 2 + 1) * temp2 % 10);
                }
                else
                {
                    return false;
                }
            }
            int lastNum = 0;
            if (int.TryParse(inputNum.Substring(18, 1), out lastNum))
            {
                // Same rule as the 16-digit check: the last digit must bring the sum to a multiple
                // of 10.
                if ((temp % 10 - (10 - lastNum) % 10 == 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        private bool AcctCheck19(string inputNum)
        {
            // One weight for each of the first 17 digit positions.
            int[] cardNumWeight = { 11, 13, 17, 19, 23, 29, 31, 37, 41, 43, 47, 53, 59, 61, 67, 71, 73 };

            int sum = 0;
            int temp = 0;
            int cal = 0;
            for (int i = 0; i < 17; i++)
            {
                temp = cardNumWeight[i];
                // A non-digit parses as 0 instead of failing the check.
                int.TryParse(inputNum.Substring(i, 1), out cal);
                sum = sum + temp * cal;
            }
            // The result is 97 minus the remainder, between 1 and 97, and its tens and units must
            // equal digits 17 and 18. Example: a weighted sum of 200 gives 200 % 97 = 6 and 97 - 6
            // = 91, so the last two digits must be 9 and 1. A result of 5 needs "05", and a sum
            // divisible by 97 gives 97.
            sum = 97 - sum % 97;

            int checkNum = sum / 10;
            int lastNum = sum % 10;
            int.TryParse(inputNum.Substring(17, 1), out temp);
            int.TryParse(inputNum.Substring(18, 1), out cal);

            if (checkNum != temp || lastNum != cal)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 账号格式化
        /// </summary>        
        public void FormatCardNum()
        {
            // 先将标志初始化为false
            m_IsInputAcctCard = false;

            // 将不可能是数字的字符去掉之后再判断
            if (!string.IsNullOrEmpty(m_InputUserName))
            {
                // The flag is reset first, so a non-numeric name always leaves it false. Spaces
                // are removed and only all-digit values are regrouped; an empty value matches the
                // digit pattern but no length branch, so nothing changes.
                bool blIsDigit = false;
                string inputNo = m_InputUserName.Replace(" ", "");
                Regex p = new Regex("^[0-9]*$");
                // 判断是否全为数字
                if (p.IsMatch(inputNo))
                {
                    int inputNoLen = inputNo.Length;
                    // 卡号格式化(格式://FTFNNN_NNNNNNNNNNN_S_HHHHHHHH)
                    if (inputNoLen == 13 || inputNoLen == 14 || inputNoLen == 15)
                    {
                        // 13 to 15 digits become first 4, middle, last 4; for example
                        // 123456789012345 becomes "1234 5678901 2345".
                        inputNo = inputNo.Substring(0, 4) + " " + inputNo.Substring(4, inputNoLen - 8) + " " + inputNo.Substring(inputNoLen - 4);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 16)
                    {
                        // 16 digits become four groups of 4.
                        inputNo = inputNo.Substring(0, 4) + " " + inputNo.Substring(4, 4) + " " + inputNo.Substring(8, 4) + " " + inputNo.Substring(12);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 17)
                    {
                        // 17 digits become groups of 6, 7 and 4, for example "123456 7890123
                        // 4567".
                        inputNo = inputNo.Substring(0, 6) + " " + inputNo.Substring(6, 7) + " " + inputNo.Substring(13);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 18 || inputNoLen == 19)
                    {
                        // 18 or 19 digits become the first 6, then the rest as one group.
                        inputNo = inputNo.Substring(0, 6) + " " + inputNo.Substring(6);
                        blIsDigit = true;
                    }
                    // Other lengths, such as 12 or 20, leave both the box and the flag unchanged.
                    if (blIsDigit)
                    {
                        // 格式为：HHHHHH 2220 HBBB BBBB BBSS S
                        InputUserName = inputNo;
                        m_IsInputAcctCard = true;
                    }
                }
            }
        }

        /// <summary>
        /// 账号格式化特殊处理
        /// </summary>        
        public void FormatCardNum(string userName)
        {
            // 先将标志初始化为false
            m_IsInputAcctCard = false;

            // 将不可能是数字的字符去掉之后再判断
            if (!string.IsNullOrEmpty(userName))
            {
                // Same classification as FormatCardNum(), but applied to the remembered real name,
                // and the displayed text is left alone because the box shows the masked form; only
                // m_IsInputAcctCard is set.
                bool blIsDigit = false;
                string inputNo = userName.Replace(" ", "");
                Regex p = new Regex("^[0-9]*$");
                // 判断是否全为数字
                if (p.IsMatch(inputNo))
                {
                    int inputNoLen = inputNo.Length;
                    // 卡号格式化(格式://FTFNNN_NNNNNNNNNNN_S_HHHHHHHH)
                    if (inputNoLen == 13 || inputNoLen == 14 || inputNoLen == 15)
                    {
                        inputNo = inputNo.Substring(0, 4) + " " + inputNo.Substring(4, inputNoLen - 8) + " " + inputNo.Substring(inputNoLen - 4);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 16)
                    {
                        inputNo = inputNo.Substring(0, 4) + " " + inputNo.Substring(4, 4) + " " + inputNo.Substring(8, 4) + " " + inputNo.Substring(12);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 17)
                    {
                        inputNo = inputNo.Substring(0, 6) + " " + inputNo.Substring(6, 7) + " " + inputNo.Substring(13);
                        blIsDigit = true;
                    }
                    else if (inputNoLen == 18 || inputNoLen == 19)
                    {
                        inputNo = inputNo.Substring(0, 6) + " " + inputNo.Substring(6);
                        blIsDigit = true;
                    }

                    if (blIsDigit)
                    {
                        // 格式为：HHHHHH 2220 HBBB BBBB BBSS S
                        m_IsInputAcctCard = true;
                    }
                }
            }
        }

        /// <summary>
        /// 登录成功处理
        /// </summary>
        private void LoginSuccessed()
        {

            // 保存登录后相关的信息
            GlobalValues.SessionId = loginResponse.Sessionid;
            // The session id and page addresses from the response become global state.
            GlobalValues.UnLockUrl = loginResponse.UnlockPage;
            GlobalValues.HeartbeatUrl = loginResponse.HeartbeatPage;
            GlobalValues.UpdateUrl = loginResponse.UpdateServer;
            // LoginedName keeps the real name. A typed name is masked here for
            // LoginedNameWithCover, and a name already shown masked is kept as it is.
            GlobalValues.LoginedName = m_UserNameWithoutCover;
            if (!m_InputUserName.Contains("*"))
            {
                m_InputUserName = setDisplayLoginName(m_InputUserName);
            }
            GlobalValues.LoginedNameWithCover = m_InputUserName;
            if (loginResponse.CusName != null)
            {
                GlobalValues.CustomerName = loginResponse.CusName;
            }
            
            GlobalValues.AreaChangeUrl = loginResponse.AreaChangePage;
            GlobalValues.AreaList = loginResponse.AreaMsg;
            GlobalValues.RepClickLimit = loginResponse.RepFreLimit;

            // 交易行情数据的获取逻辑
            GlobalValues.TransQuoteDataGetType = loginResponse.TransQuoteDataGetType == "1" ? false : true;

            // loginResponse.AreaMsg的格式为：id1-name1|id2-name2|……|idn-namen|
            // 其中id为上送的Id(用于地区切换接口的"Area"赋值)，name为要显示的地区名称

            GlobalValues.TransMenus = new List<ConfigMenu>(loginResponse.MenuPage);
            // The customer number set here is read by queryGrayscale just below and names the
            // per-customer tips log.
            GlobalValues.CustomerCISNO = loginResponse.CisNo;

            // 查询客户号是否在灰度发布名单内,并储存
            queryGrayscale();

            // Both risk statuses are reset to the same fixed value on every login.
            GlobalValues.RiskStatus = "4";
            GlobalValues.AcctFXRiskStatus = "4";
            //风险提示语TXT，BO单独处理
            if (!string.IsNullOrEmpty(GlobalValues.CustomerCISNO))
            {
                // The tips log path is per customer, ./Logs/<customer number>.log; without a
                // customer number the earlier path stays.
                GlobalValues.FreignTipsLog = "./Logs/" + GlobalValues.CustomerCISNO + ".log";
            }

            // Same TryParse-with-default pattern as InitStartInfo: an unparsable value is replaced
            // by the matching DefaultValues entry.
            if (!int.TryParse(loginResponse.ScreenLockTime, out GlobalValues.LockTime))
            {
                GlobalValues.LockTime = DefaultValues.LockTime;
            }

            if (!int.TryParse(loginResponse.HeartbeatTime, out GlobalValues.HeartbeatTime))
            {
                GlobalValues.HeartbeatTime = DefaultValues.HeartbeatTime;
            }

            if (!int.TryParse(loginResponse.HeartbeatReTime, out GlobalValues.HeartbeatResendTime))
            {
                GlobalValues.HeartbeatResendTime = DefaultValues.HeartbeatResendTime;
            }

            if (!int.TryParse(loginResponse.CheckUpdateTime, out GlobalValues.UpdateTime))
            {
                GlobalValues.UpdateTime = DefaultValues.UpdateTime;
            }

            if (!int.TryParse(loginResponse.OverTime, out GlobalValues.OverTime))
            {
                GlobalValues.OverTime = DefaultValues.OverTime;
            }

            if (!int.TryParse(loginResponse.LoadingTime, out GlobalValues.LoadingTime))
            {
                GlobalValues.LoadingTime = DefaultValues.LoadingTime;
            }

            // The login window is hidden before any tip page or message appears. If the user
            // cancels the message, the window is closed and not shown again.
            m_LoginModuleService.LoginWindowVisiblity(Visibility.Collapsed);

            // NeedTips "1" opens a tips page under the server root.
            if (loginResponse.NeedTips == "1")
            {
                CommonHelper.OpenPageWithIE(DefaultValues.ServerRoot + loginResponse.TipsPage);
            }
            if (loginResponse.NeedTipsMsg == "1")
            {
                CTSMessageBoxResult rs = CTSMessageBox.Show("系统提示", loginResponse.TipsMessage, "确定", "取消");
                // Cancelling the message ends the new session on the server, logs any logout
                // failure and closes the window; IsLogined is left unchanged.
                if (rs == CTSMessageBoxResult.Cancel)
                {
                    // 登录账户未获验证成功的情况下，用返回的seessionId调用logoutrequest
                    LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                    if (logoutResponse == null)
                    {
                        WriteRuntimeLog("调用方法[LoginSuccessed]异常，显示客户预留验证信息后客户点击取消，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                    }
                    else if (logoutResponse.TradeFlag != "0")
                    {
                        WriteRuntimeLog("调用方法[LoginSuccessed]异常，显示客户预留验证信息后客户点击取消，调用登出接口失败，TradeFlag不为0。ErrorCode：" + logoutResponse.ErrorCode + "，ErrorMsg：" + logoutResponse.ErrorMsg);
                    }
                    m_LoginModuleService.CloseWindow();
                    return;
                }
            }
            // IsLogined 0 means there is no guest session, so the quote shell opens now. Otherwise
            // a guest session exists, and ShowType decides which extra screen opens.
            if (GlobalValues.IsLogined == 0)
            {
                if (m_QuotaShellModuleService.ShowWindow(false))
                {
                    // 2 marks an account session; it is set only after the quote shell has opened.
                    GlobalValues.IsLogined = 2;
                    CommonViewModel.LoginedBroadcast();
                    m_LoginModuleService.CloseWindow();
                    CommonViewModel.LogonChanged((int)GlobalValues.IsLogined, false);

                    // AreaList looks like "id1-name1|id2-name2|", and only the first entry is
                    // used. That entry must split into exactly two parts on '-', so "10-North"
                    // calls AreaChanged("10"). A name containing '-' gives more parts and is only
                    // logged.
                    if (!string.IsNullOrEmpty(GlobalValues.AreaList))
                    {
                        string[] areaArray = GlobalValues.AreaList.Split(new char[] { '|' });
                        if (areaArray.Length > 0)
                        {
                            string areainfo = areaArray[0];
                            if (!string.IsNullOrEmpty(areainfo))
                            {
                                string[] current = areainfo.Split('-');
                                if (current.Length == 2)
                                {
                                    if (!string.IsNullOrEmpty(current[0]))
                                    {
                                        NativeMethods.AreaChanged(current[0]);
                                    }
                                    else
                                    {
                                        WriteRuntimeLog("调用方法[LoginSuccessed]，返回的默认地区信息格式不正确。areainfo为：" + areainfo);
                                    }
                                }
                                else
                                {
                                    WriteRuntimeLog("调用方法[LoginSuccessed]，返回的默认地区信息格式不正确。areainfo为：" + areainfo);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //显示登录界面
                    m_LoginModuleService.LoginWindowVisiblity(Visibility.Visible);

                    // The quote shell failed to open. The window is shown again with cleared
                    // inputs, a new seed and a new captcha, and IsLogined stays 0.
                    if (ctrPWD != null)
                    {
                        ctrPWD.clear();
                    }
                    if (ctrVCode != null)
                    {
                        ctrVCode.clear();
                    }
                    // 刷新随机数
                    if (!GetRandomId())
                    {
                        return;
                    }
                    // 重新获取验证码并显示
                    if (!CreateNewValidationCode())
                    {
                        return;
                    }
                    if (ctrPWD != null)
                    {
                        ctrPWD.Focus();
                    }
                }
            }
            else
            {
                // 登录成功
                GlobalValues.IsLogined = 2;
                // With a guest session already active, the state moves to 2 at once and the login
                // is broadcast before the window closes.
                CommonViewModel.LoginedBroadcast();
                if (m_ShowType == 4)
                {
                    // Set on the field before CloseWindow, so it already reads true while the
                    // window is closing; the matching quick-trade broadcast is sent further below.
                    m_IsQuickTradeSuccessClosing = true;
                }
                m_LoginModuleService.CloseWindow();
                
                // LogonChanged gets true on this path and false on the first-login path above.
                CommonViewModel.LogonChanged((int)GlobalValues.IsLogined, true);
                
                // 使用返回的地区信息初始化地区信息，以免未点标卡查询或账户未获验证前日期或地区初始化失败
                if (!string.IsNullOrEmpty(GlobalValues.AreaList))
                {
                    // Same first-area rule as in the first-login branch.
                    string[] areaArray = GlobalValues.AreaList.Split(new char[] { '|' });
                    if (areaArray.Length > 0)
                    {
                        string areainfo = areaArray[0];
                        if (!string.IsNullOrEmpty(areainfo))
                        {
                            string[] current = areainfo.Split('-');
                            if (current.Length == 2)
                            {
                                if (!string.IsNullOrEmpty(current[0]))
                                {
                                    NativeMethods.AreaChanged(current[0]);
                                }
                                else
                                {
                                    WriteRuntimeLog("调用方法[LoginSuccessed]，返回的默认地区信息格式不正确。areainfo为：" + areainfo);
                                }
                            }
                            else
                            {
                                WriteRuntimeLog("调用方法[LoginSuccessed]，返回的默认地区信息格式不正确。areainfo为：" + areainfo);
                            }
                        }
                    }
                }


                // ShowType 2 opens the trade shell plus a product menu page when a key is set.
                if (m_ShowType == 2)
                {
                    // 显示并初始化交易界面
                    if (!m_TransShellModuleService.ShowWindow(false))
                    {
                        // A failed open only shows a message; the menu page is still requested.
                        CTSMessageBox.Show("打开交易端失败。");
                    }
                    if (!string.IsNullOrEmpty(m_ShowTradeMenuKey))
                    {
                        m_TransShellModuleService.OpenPoductMenuPage(m_ShowTradeMenuKey, true);
                    }
                }
                // ShowType 3 opens the trade shell plus a system menu page, which is requested
                // even when the key is empty.
                if (m_ShowType == 3)
                {
                    // 显示并初始化交易界面
                    if (!m_TransShellModuleService.ShowWindow(false))
                    {
                        CTSMessageBox.Show("打开交易端失败。");
                    }
                    
                    m_TransShellModuleService.OpenSystemMenuPage(m_ShowTradeMenuKey);
                }
                // ShowType 4 is quick trade: the trade shell is opened but kept hidden, then the
                // key, product id, orientation and price flag are broadcast.
                if (m_ShowType == 4)
                {
                    GlobalValues.isQuickTransDone = false;
                    // 显示并初始化交易界面
                    if (!m_TransShellModuleService.ShowWindow(false))
                    {
                        CTSMessageBox.Show("打开交易端失败。");
                    }
                    m_TransShellModuleService.ShellWindowVisiblity(Visibility.Collapsed);
                    CommonViewModel.QuickTradeBroadcast(ShowTradeMenuKey, TradeProductId, false, Orientation, PriceShow);
                }
                // ShowType 5 opens a product page in the quote shell instead, and only when a key
                // is set.
                if (m_ShowType == 5)
                {
                    if (!string.IsNullOrEmpty(ShowTradeMenuKey))
                    {
                        m_QuotaShellModuleService.OpenPoductMenuPage(ShowTradeMenuKey, true);
                    }
                }
            }
        }

        /// <summary>
        /// 显示遮盖层
        /// </summary>
        /// <param name="isShow"></param>
        private void ShowOverlay(bool isShow)
        {
            // Needs ctrPWDHost and ctrVCodeHost to have been set by OnLogin or OnTouristLogin. The
            // hosts are hidden because WPF content cannot cover a WindowsFormsHost, and the login
            // window is disabled while a worker runs.
            if (isShow)
            {
                ctrPWDHost.Visibility = System.Windows.Visibility.Hidden;
                ctrVCodeHost.Visibility = System.Windows.Visibility.Hidden;
                // 禁用按钮
                m_LoginModuleService.LoginWindowEnabled(false);
                // 显示遮盖层
                OverlayVisibility = Visibility.Visible;
            }
            else
            {
                // The reverse: hosts visible, window enabled, overlay collapsed.
                ctrPWDHost.Visibility = System.Windows.Visibility.Visible;
                ctrVCodeHost.Visibility = System.Windows.Visibility.Visible;
                // 启用按钮
                m_LoginModuleService.LoginWindowEnabled(true);
                // 隐藏遮盖层
                OverlayVisibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region 扩展单独执行基金查询灰度方式

        public void queryGrayscale()
        {
            //获取MAC地址
            string mac = CommonHelper.getMac();
            // Sends the MAC address, the customer number and the first area id; each is empty when
            // unavailable.
            string cisno = string.Empty;
            string arean = string.Empty;

            if (!string.IsNullOrEmpty(GlobalValues.CustomerCISNO))
            {
                cisno = GlobalValues.CustomerCISNO;
            }
            // The area id uses the same first-entry, two-part rule as LoginSuccessed, but an
            // invalid entry is skipped without logging.
            if (!string.IsNullOrEmpty(GlobalValues.AreaList))
            {
                string[] areaArray = GlobalValues.AreaList.Split(new char[] { '|' });
                if (areaArray.Length > 0)
                {
                    string areainfo = areaArray[0];
                    if (!string.IsNullOrEmpty(areainfo))
                    {
                        string[] current = areainfo.Split('-');
                        if (current.Length == 2 && !string.IsNullOrEmpty(current[0]))
                        {
                            arean = current[0];
                        }
                    }
                }
            }

            GrayBeanOut grayBeanOut = LoginRequest.queryGrayRequest(mac, cisno, arean);
            // IsGray changes only on a non-null response with a non-empty value; otherwise the
            // earlier global value stays.
            if (grayBeanOut != null && !string.IsNullOrEmpty(grayBeanOut.isGray))
            {
                GlobalValues.IsGray = grayBeanOut.isGray;
                WriteRuntimeLog("登陆获取的IsGray：" + GlobalValues.IsGray);
            }
        }

        #endregion
    }
}
