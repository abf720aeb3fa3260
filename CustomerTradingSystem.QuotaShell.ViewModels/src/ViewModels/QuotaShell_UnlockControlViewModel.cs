/*
 * Backs an unlock dialog in which the user types a password and a verification code into two
 * ActiveX input controls, and sends them with a server-issued random id to
 * QuotaShellRequest.UnlockRequest. The constructor fetches the random id first, because the
 * verification-code image is requested for that id. It then creates the timer before any binding
 * reads ValidationCodeImage, since every successful image fetch stops and restarts it. After
 * DefaultValues.ValidationCodeOverTime seconds the timer collapses the image, and the refresh
 * command fetches a new image and shows it again. A failed unlock fetches a fresh random id and
 * image, UnLockSuccess reports the outcome to the view, and DisposeViewModel stops the timer and
 * drops the control references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Input;

using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.QuotaShell.ViewModels.ViewModels
{
    public class QuotaShell_UnlockControlViewModel : ViewModelBase
    {
        #region 私有变量

        /// <summary>
        /// 登录随机码
        /// </summary>
        private string m_RandomId;

        /// <summary>
        /// Looked up once in ModuleManager.ModuleDic under the QuotaShellModule name; nothing else
        /// in this class reads this private field.
        /// </summary>
        private readonly IModuleService m_QuotaShellModuleService;

        /// <summary>
        /// 登陆账户
        /// </summary>
        private string m_LoginedUserName = string.Empty;

        /// <summary>
        /// 显示登录账号
        /// </summary>
        private string m_DisplayedLoginedUserName = string.Empty;

        /// <summary>
        /// 登陆密码
        /// </summary>
        private string m_InputPassword = string.Empty;

        /// <summary>
        /// 解锁命令
        /// </summary>
        private RelayCommand m_LoginCommand;

        /// <summary>
        /// 验证码改变命令
        /// </summary>
        private RelayCommand m_ChangeValidationCodeCommand;

        /// <summary>
        /// 游客解锁命令
        /// </summary>
        private RelayCommand m_TouristLoginCommand;

        /// <summary>
        /// 密码控件
        /// </summary>
        private AxAxInputControl ctrPWD;

        /// <summary>
        /// 验证码控件
        /// </summary>
        private AxAxInputControl ctrVCode;

        /// <summary>
        /// These hosts wrap the two input controls; they are taken from the command parameter on
        /// each attempt and released in DisposeViewModel.
        /// </summary>
        private WindowsFormsHost ctrPWDHost;
        private WindowsFormsHost ctrVCodeHost;

        /// <summary>
        /// 刷新验证码命令
        /// </summary>
        private RelayCommand m_RefreshValidationCodeCommand;

        /// <summary>
        /// 验证码刷新定时器
        /// </summary>
        private Timer m_RefreshValidateCodeTimer;

        /// <summary>
        /// 是否获取RandomId成功（如获取失败则提示“获取RandomId失败，请退出重试”）
        /// </summary>
        private bool m_IsGetRandomIdSuccess = false;

        /// <summary>
        /// 是否解锁成功
        /// </summary>
        private bool m_UnLockSuccess;

        #endregion 私有变量


        /// <summary>
        /// 构造函数
        /// </summary>
        public QuotaShell_UnlockControlViewModel()
        {
            m_QuotaShellModuleService = Common.ViewModels.ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
            LoginedUserName = GlobalValues.LoginedName;
            DisplayedLoginedUserName = GlobalValues.LoginedNameWithCover;
            // A failure here is only logged, with no message box, and IsGetRandomIdSuccess then
            // stays false.
            GetRandomId(false);
            // CreateNewValidationCode stops and restarts this timer, so the timer must exist
            // before the view first reads ValidationCodeImage.
            InitRefreshValidateCodeTimer();
        }

        /// <summary>
        /// 是否获取RandomId成功（如获取失败则提示“获取RandomId失败，请退出重试”）
        /// </summary>
        public bool IsGetRandomIdSuccess
        {
            get { return m_IsGetRandomIdSuccess; }
            set { m_IsGetRandomIdSuccess = value; }
        }


        #region public

        /// <summary>
        /// 验证码图片
        /// </summary>
        private Stream m_ValidationCodeImageStream;
        /// <summary>
        /// 验证码图片
        /// </summary>
        public Stream ValidationCodeImage
        {
            get
            {
                // The binding's first read fetches an image without a message box. If that fetch
                // fails, the field stays null, the getter returns null and the next read tries
                // again.
                if (m_ValidationCodeImageStream == null)
                {
                    CreateNewValidationCode(false);
                }
                return m_ValidationCodeImageStream;
            }
            set
            {
                m_ValidationCodeImageStream = value;
                base.OnPropertyChanged("ValidationCodeImage");
            }

        }

        /// <summary>
        /// 登录账户
        /// </summary>
        public string LoginedUserName
        {
            get
            {
                return m_LoginedUserName;
            }
            set
            {
                m_LoginedUserName = value;
                base.OnPropertyChanged("LoginedUserName");
            }
        }

        public string DisplayedLoginedUserName
        {
            get
            {
                return m_DisplayedLoginedUserName;
            }
            set
            {
                m_DisplayedLoginedUserName = value;
                base.OnPropertyChanged("DisplayedLoginedUserName");
            }
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string InputPassword
        {
            set { m_InputPassword = value; }
        }

        /// <summary>
        /// 是否解锁成功
        /// </summary>
        public bool UnLockSuccess
        {
            get
            {
                return m_UnLockSuccess;
            }
            set
            {
                m_UnLockSuccess = value;
                base.OnPropertyChanged("UnLockSuccess");
            }
        }

        private System.Windows.Visibility m_ValidationCodeImageVisiblity;
        /// <summary>
        /// 验证码图片显示
        /// </summary>
        public System.Windows.Visibility ValidationCodeImageVisiblity
        {
            get { return m_ValidationCodeImageVisiblity; }
            set
            {
                m_ValidationCodeImageVisiblity = value;
                base.OnPropertyChanged("ValidationCodeImageVisiblity");
            }
        }

        /// <summary>
        /// 解锁命令
        /// </summary>
        public ICommand UnlockCommand
        {
            get
            {
                // Each command is created on first read and cached, so the view gets the same
                // instance on every later read.
                if (m_LoginCommand == null)
                {
                    m_LoginCommand = new RelayCommand(param => this.OnUnlock(param));
                }
                return m_LoginCommand;
            }
        }

        /// <summary>
        /// 游客解锁命令
        /// </summary>
        public ICommand TouristUnlockCommand
        {
            get
            {
                if (m_TouristLoginCommand == null)
                {
                    m_TouristLoginCommand = new RelayCommand(param => this.OnTouristUnlock(param));
                }
                return m_TouristLoginCommand;
            }
        }

        /// <summary>
        /// 验证码改变命令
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

        #endregion public


        #region private

        /// <summary>
        /// Expects param to be a List&lt;object&gt; whose items 0 and 1 are the WindowsFormsHost of
        /// the password control and of the verification-code control, each wrapping an
        /// AxAxInputControl; any other shape throws on the casts. The checks run in order: password
        /// length, password validity, then code length and validity. The first failure shows a
        /// message, focuses that control and returns before any request is sent.
        /// </summary>
        private void OnUnlock(object param)
        {
            // Reset first so that a true from an earlier attempt does not outlive this one.
            UnLockSuccess = false;
            ctrPWDHost = (WindowsFormsHost)((List<object>)param)[0];
            ctrVCodeHost = (WindowsFormsHost)((List<object>)param)[1];
            ctrPWD = (AxAxInputControl)(((WindowsFormsHost)((List<object>)param)[0]).Child);
            ctrVCode = (AxAxInputControl)(((WindowsFormsHost)((List<object>)param)[1]).Child);

            // 密码长度限制
            int pwdLen = ctrPWD.getLength();
            // pwdMax holds the length of the entered verification code, which is checked below
            // against the same minimum of 4 as the password.
            int pwdMax = ctrVCode.getLength();
            // Example: a 3-character password stops here, while a 4-character one goes on to the
            // validity check.
            if (pwdLen < 4)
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
            if (pwdMax < 4 || ctrVCode.isValid() == 0)
            {
                CTSMessageBox.Show("输入的验证码不合法，请重新输入！");
                if (ctrVCode != null)
                {
                    ctrVCode.Focus();
                }
                return;
            }

            string strCollData = string.Empty;
            if (ctrPWD != null && ctrVCode != null)
            {
                // Both controls are seeded with the same random id, then the code control takes
                // the password control's key part, and only then is getInfo read, so this order
                // must stay. The result is the '&'-separated key=value text that UnlockRequest
                // splits into form fields.
                ctrPWD.updateSeed(m_RandomId);
                ctrVCode.updateSeed(m_RandomId);
                ctrVCode.commitKeyPart(ctrPWD.GetOcx());
                strCollData = ctrPWD.getInfo();
            }

            // Spaces are stripped from the login name, so "12 34" becomes "1234". The call blocks
            // until the reply or failure comes back.
            UnlockResponse response = QuotaShellRequest.UnlockRequest(m_RandomId, m_LoginedUserName.Replace(" ", ""), strCollData);

            // 退出时候同时触发的动作(弹出框关闭不是手工操作而是因系统退出引发的后续动作)
            if (ctrPWD == null && ctrVCode == null && m_RefreshValidateCodeTimer == null)
            {
                return;
            }

            // The entries are cleared and a new random id and image are fetched without a second
            // message, since the network error is shown here; the next attempt never reuses the
            // old id.
            if (response == null)
            {
                ctrPWD.clear();
                ctrVCode.clear();
                WriteRuntimeLog("调用方法[OnUnlock]异常，解锁失败。loginResponse为null，超时或网络异常。");
                CTSMessageBox.Show(TipMessages.NetError);
                GetRandomId(false);
                CreateNewValidationCode(false);
                if (ctrPWD != null)
                {
                    ctrPWD.Focus();
                }
                return;
            }
            else
            {
                // Only "0", "1" and "6" are handled. Any other flag leaves UnLockSuccess false and
                // keeps the entries and the image, with no message.
                if (response.TradeFlag == "0")      // 解锁成功
                {
                    UnLockSuccess = true;
                }
                else if (response.TradeFlag == "1") // 解锁失败
                {
                    // Flag "1" logs the error but shows no message box; the inputs are reset and a
                    // new id and image are fetched, as on a null reply.
                    ctrPWD.clear();
                    ctrVCode.clear();
                    WriteRuntimeLog("调用方法[OnUnlock]异常，TradeFlag=1，解锁失败。ErrorCode：" + response.ErrorCode + ",ErrorMsg：" + response.ErrorMsg);
                    GetRandomId(false);
                    CreateNewValidationCode(false);
                    if (ctrPWD != null)
                    {
                        ctrPWD.Focus();
                    }
                }
                else if (response.TradeFlag == "6") // 密码认证失败
                {
                    // Flag "6" does the same reset and also tells the user the password was wrong.
                    ctrPWD.clear();
                    ctrVCode.clear();
                    WriteRuntimeLog("调用方法[OnUnlock]异常，TradeFlag=8，解锁失败。ErrorCode：" + response.ErrorCode + ",ErrorMsg：" + response.ErrorMsg);
                    CTSMessageBox.Show("密码错误");
                    GetRandomId(false);
                    CreateNewValidationCode(false);
                    if (ctrPWD != null)
                    {
                        ctrPWD.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the same two-host parameter as OnUnlock and keeps the controls, but runs no checks
        /// and sends no request. It calls CommonViewModel.LogoutBroadcast and then sets
        /// UnLockSuccess to true.
        /// </summary>
        private void OnTouristUnlock(object param)
        {
            UnLockSuccess = false;
            ctrPWDHost = (WindowsFormsHost)((List<object>)param)[0];
            ctrVCodeHost = (WindowsFormsHost)((List<object>)param)[1];
            ctrPWD = (AxAxInputControl)(((WindowsFormsHost)((List<object>)param)[0]).Child);
            ctrVCode = (AxAxInputControl)(((WindowsFormsHost)((List<object>)param)[1]).Child);
            CommonViewModel.LogoutBroadcast(1, string.Empty);
            UnLockSuccess = true;
        }

        /// <summary>
        /// 创建新验证码
        /// </summary>
        private void OnChangeValidationCode()
        {
            CreateNewValidationCode(true);
        }

        public void OnRefreshValidationCode()
        {
            CreateNewValidationCode(true);
            // The image is made visible even when the fetch fails; the previous image then stays
            // on screen, together with a network-error message.
            ValidationCodeImageVisiblity = System.Windows.Visibility.Visible;
        }

        #endregion private

        #region RefreshValidateCodeTimer
        private void InitRefreshValidateCodeTimer()
        {
            m_RefreshValidateCodeTimer = new Timer();
            // The setting is in seconds, so a value of 60 gives an interval of 60000 ms. AutoReset
            // keeps its default of true, so the event repeats every interval until the timer is
            // stopped.
            m_RefreshValidateCodeTimer.Interval = DefaultValues.ValidationCodeOverTime * 1000;
            // Elapsed is raised on a thread-pool thread, so the visibility change is posted to the
            // UI dispatcher.
            m_RefreshValidateCodeTimer.Elapsed += new ElapsedEventHandler((sender, e) => {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ValidationCodeImageVisiblity = System.Windows.Visibility.Collapsed;
                }));
            });
        }

        /// <summary>
        /// 创建新验证码
        /// </summary>
        /// <returns></returns>
        private void CreateNewValidationCode(bool isShowTipMsg)
        {
            MemoryStream randStream = new MemoryStream();
            randStream = CommonRequest.GetValidateCodeStream(m_RandomId);
            // A null stream is only logged unless isShowTipMsg is set. The getter and the failure
            // paths of OnUnlock pass false, and both commands pass true.
            if (randStream == null)
            {
                WriteRuntimeLog("调用方法[CreateNewValidationCode]异常，获取验证码失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
                return;
            }
            // On success the image is replaced and the timer restarted, so the collapse countdown
            // starts from this image. On failure the old image and the running countdown are kept.
            ValidationCodeImage = randStream;
            m_RefreshValidateCodeTimer.Stop();
            m_RefreshValidateCodeTimer.Start();
        }

        private void GetRandomId(bool isShowTipMsg)
        {
            // On failure m_RandomId keeps its previous value and the success flag is not reset, so
            // after one successful fetch IsGetRandomIdSuccess stays true.
            string randomId = CommonRequest.GetRandomId();
            if (string.IsNullOrEmpty(randomId))
            {
                WriteRuntimeLog("调用方法[GetRandomId]异常，获取RandomId失败");
                if (isShowTipMsg)
                {
                    CTSMessageBox.Show(TipMessages.NetError);
                }
            }
            else
            {
                m_RandomId = randomId;
                m_IsGetRandomIdSuccess = true;
            }
        }
        #endregion RefreshValidateCodeTimer

        #region IDisposable Members
        public void DisposeViewModel()
        {
            // The null timer, together with the nulled controls below, is what OnUnlock checks
            // after its request returns to notice this disposal.
            if (m_RefreshValidateCodeTimer != null)
            {
                m_RefreshValidateCodeTimer.Stop();
                m_RefreshValidateCodeTimer = null;
            }

            ctrPWD = null;
            ctrVCode = null;
            ctrPWDHost = null;
            ctrVCodeHost = null;
        }

        #endregion

        #region Log
        void WriteRuntimeLog(string msg)
        {
            // Each entry is prefixed with the class name so that its log lines can be traced to
            // this view model.
            LogHelper.WriteRuntimeLog("[QuotaShell_UnlockControlViewModel] " + msg);
        }
        #endregion
    }
}
