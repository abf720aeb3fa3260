/*
 * Code-behind for the login window. It hosts two WinForms input controls, one for the password and
 * one for the validation code, and configures them once the window has loaded. Keyboard flow:
 * Enter in the user name moves to the password, Enter in the password moves to the validation
 * code, and Enter in the validation code or on the window runs the login button's command. On
 * Loaded it takes the LoginViewModel from DataContext and listens for focus and validation-code
 * changes; on Unloaded it detaches again. Closing is refused while the overlay shows, and Closed
 * asks the login module service to dispose the window and view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Login.ViewModels.ViewModels;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Interop;
using CustomerTradingSystem.Common.ViewModels;
using System.Windows.Forms;


namespace CustomerTradingSystem.Login.Views.Views
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    /// 
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Read from DataContext in LoginWindow_Loaded. The DataContext must already hold a
        /// LoginViewModel at that point, or subscribing to PropertyChanged fails. The field is null
        /// before Loaded, which the Closing, LostFocus and image-click handlers check.
        /// </summary>
        LoginViewModel ViewModel;
        /// <summary>
        /// Looked up by module name in the constructor. It is used only by the Closing handler to
        /// call ShowLoading(false).
        /// </summary>
        CustomerTradingSystem.Common.ViewModels.Services.IModuleService m_QuotaShellModuleService;
        //登登交易密码输入控件
        AxINPUTCONTROLLib.AxAxInputControl m_InputPwdControl = new AxINPUTCONTROLLib.AxAxInputControl();
        //验证码输入控件
        AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();

        public LoginWindow()
        {
            InitializeComponent();

            //快客交易壳模块服务
            m_QuotaShellModuleService = ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];

            // The controls must be placed in the hosts first, because the key handlers below are
            // attached through safePwdHost.Child and safeVCHost.Child.
            safePwdHost.Child = m_InputPwdControl;
            safeVCHost.Child = m_InputValidationCodeControl;
            //加载事件
            this.Loaded += new RoutedEventHandler(LoginWindow_Loaded);
            //关闭界面枷锁事件
            this.Unloaded += new RoutedEventHandler(LoginWindow_Unloaded);
            safePwdHost.OwnerWindow = this;
            safeVCHost.OwnerWindow = this;

            //添加键盘事件
            safePwdHost.Child.PreviewKeyDown += new PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safePwdHost.Child.KeyDown += new System.Windows.Forms.KeyEventHandler(Child_KeyDown);
            
            safeVCHost.Child.PreviewKeyDown += new PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safeVCHost.Child.KeyDown += Child_KeyDown;
            //回车：密码→验证码，验证码→登录
            m_InputPwdControl.PreviewKeyDown += m_InputPwdControl_PreviewKeyDown;
            // These subscriptions add to the arrow-key handlers attached above, so both sets run
            // on each key press in these controls.
            m_InputValidationCodeControl.PreviewKeyDown += m_InputValidationCodeControl_PreviewKeyDown;

            //绑定窗口键盘事件
            this.KeyDown += LoginWindow_KeyDown;
            Closing += new System.ComponentModel.CancelEventHandler(LoginWindow_Closing);
            Closed += new EventHandler(LoginWindow_Closed);
        }

        void LoginWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // Passes the password host first, then the validation-code host, as a
                    // List<object>. The validation-code Enter handler builds the same list, so
                    // every Enter path hands the command the same argument.
                    btLogin.Command.Execute(new List<object> { safePwdHost, safeVCHost });
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理密码输入控件键盘事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Child_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Down:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Left:
                    // Setting IsInputKey makes WinForms send the arrow keys to the control as
                    // input instead of using them to move focus.
                    e.IsInputKey = true;
                    break;
                default:
                    break;
            }
        }

        void Child_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Down:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Left:
                    // The arrow key has already reached the control, and marking it handled stops
                    // any further processing of that key.
                    e.Handled = true;
                    break;
                default:
                    break;
            }

        }

        void LoginWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.OverlayVisibility == Visibility.Visible)
                {
                    // While the overlay is visible the close is cancelled, the window stays open
                    // and Closed does not fire. The shell loading below is still stopped unless
                    // IsQuickTradeSuccessClosing is set.
                    e.Cancel = true;
                }
                if (!ViewModel.IsQuickTradeSuccessClosing)
                {
                    //关闭快速交易壳
                    m_QuotaShellModuleService.ShowLoading(false);
                }
            }
            else
            {
                //关闭快速交易壳
                m_QuotaShellModuleService.ShowLoading(false);
            }
        }

        /// <summary>
        /// 关闭登陆窗口时，释放登录模块中的窗口
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void LoginWindow_Closed(object sender, EventArgs e)
        {
            //释放登录模块
            CustomerTradingSystem.Common.ViewModels.Services.IModuleService m_LoginModuleService = ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()];
            if (m_LoginModuleService != null)
            {
                // DisposeWindow clears the login module's window and view model references, so its
                // next ShowLoginWindow call creates a new window.
                m_LoginModuleService.DisposeWindow();
            }
        }

        /// <summary>
        /// 解锁登陆界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Unloaded(object sender, RoutedEventArgs e)
        {

            // Removing with a newly created delegate works because delegates compare equal by
            // target and method, so it matches the one added in Loaded.
            if (ViewModel != null)
            {
                //解除属性解绑
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            }
            //账户焦点事件
            txtUserName.LostFocus -= new RoutedEventHandler(txtUserName_LostFocus);
            // Clearing DataContext drops the bindings to the view model. If the window loads
            // again, Loaded would then read a null DataContext.
            this.DataContext = null;
        }

        /// <summary>
        /// 加载登陆界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //加载viewmodel
            ViewModel = this.DataContext as LoginViewModel;
            //绑定
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            //账户焦点事件
            txtUserName.LostFocus += new RoutedEventHandler(txtUserName_LostFocus);

            //加载安全控件
            InitSafeInputControl();

            //启动唯一实例控制
            CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);


            //显示登陆焦点由账户转到密码输入框
            if (!string.IsNullOrEmpty(ViewModel.InputUserName))
            {
                // When a user name is already filled in, the window is focused first and then the
                // hosted password control, so typing starts in the password.
                this.Focus();
                m_InputPwdControl.Focus();
            }

            //登录显示类型 为0 游客登录
            if (ViewModel.ShowType == 0)
            {
                // Only ShowType 0 shows and enables the tourist login link. Any other value, such
                // as 1, hides and disables it.
                tbTouristLogin.Visibility = Visibility.Visible;
                hlTouristLogin.IsEnabled = true;
            }
            else
            {
                tbTouristLogin.Visibility = Visibility.Hidden;
                hlTouristLogin.IsEnabled = false;
            }
        }

        /// <summary>
        /// Viewmodel 属性改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //账户焦点
            if (e.PropertyName == "IsUserNameFocus" && ViewModel.IsUserNameFocus)
            {
                // Focus moves only when IsUserNameFocus becomes true. Setting it to false, as
                // txtUserName_KeyDown does, changes nothing here.
                txtUserName.Focus();
            }
            //验证码变化
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                if (ViewModel.ValidationCodeImageVisiblity == Visibility.Visible)
                {
                    // While the validation-code image is visible, clicking the image refreshes the
                    // code and the refresh link is disabled. When it is hidden, the link is
                    // enabled and the image is not.
                    imgVC.IsEnabled = true;
                    hlRefreshValidationCode.IsEnabled = false;
                }
                else
                {
                    imgVC.IsEnabled = false;
                    hlRefreshValidationCode.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// 账户失去焦点，格式化卡号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void txtUserName_LostFocus(object sender, RoutedEventArgs e)
        {
            // FormatCardNum runs only when the entered user name contains no '*' character.
            if (ViewModel != null && !ViewModel.InputUserName.Contains("*"))
            {
                ViewModel.FormatCardNum();
            }
        }

        /// <summary>
        /// 加载登登密码控件 和 验证码输入控件
        /// </summary>
        private void InitSafeInputControl()
        {
            //密码
            this.m_InputPwdControl.rule = "11111";
            this.m_InputPwdControl.keyName = "logonCardPass";
            this.m_InputPwdControl.isPassword = 1;
            // The password must be between 4 and 30 characters. The validation code below has
            // minimum and maximum both set to 4, so it takes exactly four characters.
            this.m_InputPwdControl.minLength = 4;
            this.m_InputPwdControl.maxLength = 30;

            this.m_InputPwdControl.Height = 25;

            // Both controls take their CryptAlg from GlobalValues.ControlFlag as it stands when
            // the window loads, not when it is constructed.
            this.m_InputPwdControl.CryptAlg = CustomerTradingSystem.Common.Models.GlobalValues.ControlFlag;
            //绑定IP
            this.m_InputPwdControl.SetIP("currentip");
            this.m_InputPwdControl.SetIP2("firstip");
            this.m_InputPwdControl.SetIP3("secondip");
            //绑定mac地址
            this.m_InputPwdControl.SetMAC("currentmac");
            this.m_InputPwdControl.SetMAC2("firstmac");
            this.m_InputPwdControl.SetMAC3("secondmac");

            //验证码
            this.m_InputValidationCodeControl.isPassword = 0;
            this.m_InputValidationCodeControl.minLength = 4;
            this.m_InputValidationCodeControl.maxLength = 4;
            this.m_InputValidationCodeControl.keyName = "verifyCode";

            this.m_InputValidationCodeControl.Height = 25;

            this.m_InputValidationCodeControl.CryptAlg = CustomerTradingSystem.Common.Models.GlobalValues.ControlFlag;
        }
        /// <summary>
        /// 鼠标左键拖动登登界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left mouse button is no longer pressed. The empty catch
                // ignores that case.
                this.DragMove();
            }
            catch
            {
            }
        }


        /// <summary>
        /// 验证码按回车 从插件获取值(相应登录事件)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_InputValidationCodeControl_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // This is the same command call as the window's Enter key, so Enter in the
                // validation-code box submits the login.
                btLogin.Command.Execute(new List<object> { this.safePwdHost, this.safeVCHost });
            }
        }




        /// <summary>
        /// 密码按回车（获取相应值）-》焦点验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_InputPwdControl_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // Enter in the password moves focus to the validation-code control rather than
                // submitting.
                m_InputValidationCodeControl.Focus();
            }
        }

        /// <summary>
        /// 用户名按回车（焦点-》密码）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtUserName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // With IsUserNameFocus false, Enter jumps to the password control. With it true,
                // Enter only clears the flag, so a second Enter then moves to the password.
                if (!ViewModel.IsUserNameFocus)
                {
                    m_InputPwdControl.Focus();
                    return;
                }
                ViewModel.IsUserNameFocus = false;
            }
        }


        /// <summary>
        /// 窗口是否可用
        /// </summary>
        /// <param name="isEnabled"></param>
        public void WindowEnabled(bool isEnabled)
        {
            this.IsEnabled = isEnabled;
            // The three controls are set explicitly. After WindowEnabled(true), both imgVC and the
            // refresh link are enabled whatever ValidationCodeImageVisiblity last set.
            imgVC.IsEnabled = this.IsEnabled;
            hlRefreshValidationCode.IsEnabled = this.IsEnabled;
            hlRegistEBank.IsEnabled = this.IsEnabled;
        }


        /// <summary>
        /// 鼠标单击切换验证码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnChangeValidationCode();
                // Marking the click handled stops it bubbling up to the window's own mouse-down
                // handling.
                e.Handled = true;
            }
        }


    }
}
