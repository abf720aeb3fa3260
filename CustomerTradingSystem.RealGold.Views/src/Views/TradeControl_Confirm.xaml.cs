/*
 * Code-behind for a trade confirmation panel that hosts two ActiveX secure input boxes, one for
 * the trading password and one for a validation code. The constructor attaches them to their host
 * elements, sets the owner window and wires arrow-key handling. Loaded takes the RealGoldViewModel
 * from DataContext, configures both inputs and asks the view model for a random id and a new
 * validation code. After that, the view model's ValidationCodeImageVisiblity notifications decide
 * whether the code image or the refresh link is clickable, and Unloaded drops the subscription and
 * the DataContext.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using System.Windows.Threading;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    public partial class TradeControl_Confirm : UserControl
    {
        /// <summary>
        /// The window is looked up in the module registry on every access and is not cached, so the
        /// constructor reads it up to three times.
        /// </summary>
        private System.Windows.Window TransShellWindowInstance
        {
            get
            {
                return ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow();
            }
        }
        private RealGoldViewModel ViewModel = null;
        
        /// <summary>
        /// Both ActiveX inputs are created by the field initializers before the constructor body
        /// runs, and they live as long as this control. They are configured later in
        /// InitSafeInputControl on each Loaded.
        /// </summary>
        AxINPUTCONTROLLib.AxAxInputControl m_InputPwdControl = new AxINPUTCONTROLLib.AxAxInputControl();
        AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();
        public TradeControl_Confirm()
        {
            InitializeComponent();
            safePwdHost.Child = m_InputPwdControl;
            safeVCHost.Child = m_InputValidationCodeControl;
            // Forces the validation-code ActiveX child to create its window handle now, before the
            // control is shown.
            safeVCHost.Child.CreateControl();
            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
            this.Loaded += new RoutedEventHandler(TradeControl_Confirm_Loaded);
            // Owner windows are set only when the shell module returns a main window; otherwise
            // the hosts keep their default owner.
            if (TransShellWindowInstance != null)
            {
                safePwdHost.OwnerWindow = TransShellWindowInstance;
                safeVCHost.OwnerWindow = TransShellWindowInstance;
            }
            // Both children share the same two handlers, so arrow keys behave the same way in the
            // password box and in the validation-code box.
            safePwdHost.Child.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safePwdHost.Child.KeyDown += new System.Windows.Forms.KeyEventHandler(Child_KeyDown);
            safeVCHost.Child.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safeVCHost.Child.KeyDown += new System.Windows.Forms.KeyEventHandler(Child_KeyDown);
        }

        /// <summary>
        /// Marking the arrow keys as input keys makes WinForms deliver them to the ActiveX child as
        /// ordinary keystrokes instead of using them for focus navigation. Other keys keep their
        /// default treatment.
        /// </summary>
        private void Child_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    {
                        e.IsInputKey = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Once the child has received an arrow key, Handled stops any further default processing
        /// of it. Other keys pass through untouched.
        /// </summary>
        private void Child_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    {
                        e.Handled = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// 初始化安控控件
        /// </summary>
        private void InitSafeInputControl()
        {
            //交易密码
            m_InputPwdControl.rule = "10111";   //设置口令检测规则
            m_InputPwdControl.keyName = "tmpPayPass";//设置密钥名称
            m_InputPwdControl.isPassword = 1; //设置口令输入模式, 1-密码输入模式,0-键盘输入模式
            m_InputPwdControl.minLength = 4;  //设置最小长度
            m_InputPwdControl.maxLength = 30;  //设置最大长度
            m_InputPwdControl.Height = 25;
            // Both inputs take their algorithm setting from the same global flag.
            m_InputPwdControl.CryptAlg = GlobalValues.ControlFlag;
            m_InputPwdControl.SetIP("currentip");    //设置本机IP地址(由输入框传入)
            m_InputPwdControl.SetIP2("firstip");    //设置用户在登录阶段输入的第一个IP地址(首选)
            m_InputPwdControl.SetIP3("secondip");       //设置用户在登录阶段输入的第二个IP地址
            m_InputPwdControl.SetMAC("currentmac");      //设置本机Mac地址(由输入框传入)
            m_InputPwdControl.SetMAC2("firstmac");      //设置用户在登录阶段输入的第一个Mac地址(首选)
            m_InputPwdControl.SetMAC3("secondmac");     //设置用户在登录阶段输入的第二个Mac地址
         
            //验证码
            m_InputValidationCodeControl.rule = "10111";   //设置口令检测规则
            m_InputValidationCodeControl.isPassword = 0; //设置口令输入模式, 1-密码输入模式,0-键盘输入模式
            m_InputValidationCodeControl.minLength = 4;  //设置最小长度
            // A minimum and maximum of 4 fix the validation code at exactly four characters.
            m_InputValidationCodeControl.maxLength = 4;  //设置最大长度
            m_InputValidationCodeControl.keyName = "verifyCode";//设置密钥名称
            m_InputValidationCodeControl.Height = 25;
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;
        }
        /// <summary>
        /// DataContext must already be a RealGoldViewModel when Loaded fires. The handler
        /// subscribes before calling the view model, so the visibility change made at the end
        /// reaches ViewModel_PropertyChanged and sets the image and link states.
        /// </summary>
        private void TradeControl_Confirm_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as RealGoldViewModel;
	        ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            InitSafeInputControl();
            ViewModel.GetRandomId(false);
            ViewModel.InitRefreshValidateCodeTimer();
            ViewModel.CreateNewValidationCode(false);
            ViewModel.ValidationCodeImageVisiblity = Visibility.Visible;//打开安控控件后，清楚验证码图片，重新绑定
        }
        /// <summary>
        /// Unsubscribing with a new delegate works because delegates compare equal by target and
        /// method. Clearing ViewModel turns the image click handler into a no-op afterwards.
        /// </summary>
        private void TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            // A local null DataContext blocks the inherited value, so a later Loaded needs a
            // RealGoldViewModel set on this control again.
            DataContext = null;
        }
        /// <summary>
        /// Only ValidationCodeImageVisiblity is handled. While the image is visible it is clickable
        /// and the refresh link is disabled; any other visibility reverses both, so exactly one of
        /// the two is enabled at a time.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                if (ViewModel.ValidationCodeImageVisiblity == System.Windows.Visibility.Visible)
                {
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
        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnRefreshValidationCode();
                // Handled is set only when a refresh was requested, which keeps the click from
                // bubbling up to parent elements.
                e.Handled = true;
            }
        }
    }
}
