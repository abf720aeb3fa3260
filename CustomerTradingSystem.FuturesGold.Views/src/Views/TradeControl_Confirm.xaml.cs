/*
 * Hosts two Windows Forms secure-input controls, one for a password and one for a verification
 * code, inside WPF WindowsFormsHost elements. It drives the verification-code image through a
 * FuturesGoldViewModel taken from DataContext. The constructor attaches both controls, gives their
 * hosts the shell window as owner, and hooks handlers that swallow arrow keys. Loaded subscribes
 * to the view model, configures both inputs and requests a new code. Unloaded unsubscribes and
 * clears DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels;
using WFH = System.Windows.Forms.Integration.WindowsFormsHost;
using WF = System.Windows.Forms;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
	/// 添加保存期货开户输入信息界面项目视图。
	/// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        /// <summary>
        /// Looks up the shell module by the string form of its enum name and returns that module's
        /// main window again on every read.
        /// </summary>
        private Window TransShellWindowInstance
        {
            get { return ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow(); }
        }

        /// <summary>
        /// Created with the instance so the constructor can attach it to its host; its input rules
        /// are applied later, in InitSafeInputControl during Loaded.
        /// </summary>
        private AxINPUTCONTROLLib.AxAxInputControl m_InputPwdControl = new AxINPUTCONTROLLib.AxAxInputControl();
        private AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();
        /// <summary>
        /// Assigned only in Loaded and cleared in Unloaded, which is why the click handler checks
        /// it for null.
        /// </summary>
        private FuturesGoldViewModel ViewModel;

        /// <summary>
        /// 添加保存期货开户输入信息界面项目视图类构造方法。
        /// </summary>
        public TradeControl_Confirm()
        {
            InitializeComponent();
            safePwdHost.Child = m_InputPwdControl;
            safeVCHost.Child = m_InputValidationCodeControl;
            ((WFH)safeVCHost).Child.CreateControl();
            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
            this.Loaded += new RoutedEventHandler(TradeControl_Confirm_Loaded);
            // Both hosts get an owner window only when the shell module returns one; otherwise
            // they keep their default owner.
            if (TransShellWindowInstance != null)
            {
                safePwdHost.OwnerWindow = TransShellWindowInstance ;
                safeVCHost.OwnerWindow = TransShellWindowInstance;
            }
            //屏蔽密控控件的方向健功能
            safePwdHost.Child.PreviewKeyDown += Child_PreviewKeyDown;
            safePwdHost.Child.KeyDown += Child_KeyDown;
            safeVCHost.Child.PreviewKeyDown += Child_PreviewKeyDown;
            safeVCHost.Child.KeyDown += Child_KeyDown;
        }


        /// <summary>
        /// Marking an arrow key as an input key lets it reach the control's KeyDown as an ordinary
        /// key, so Child_KeyDown can see it and mark it handled.
        /// </summary>
        void Child_PreviewKeyDown(object sender, WF.PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case WF.Keys.Left:
                case WF.Keys.Right:
                case WF.Keys.Up:
                case WF.Keys.Down:
                    e.IsInputKey = true;
                    break;
            }
        }

        /// <summary>
        /// Marking arrow keys handled here stops the secure-input control from acting on them.
        /// </summary>
        void Child_KeyDown(object sender, WF.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case WF.Keys.Left:
                case WF.Keys.Up:
                case WF.Keys.Right:
                case WF.Keys.Down:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// 初始化控件参数。
        /// </summary>
        private void InitSafeInputControl()
        {
            m_InputPwdControl.rule = "10111";                                                  // 密文控件规则控制参数(第1位-数字类,第2位-大写英文类,第3位-小写英文类，第4位-特殊控制符号，第5位-中文类)
            m_InputPwdControl.keyName = "tmpPayPass";                                          // key
            m_InputPwdControl.isPassword = 1;                                                  // 0为非加密输入(假密码方式)，1为加密(真密码方式)
            m_InputPwdControl.minLength = 4;                                                   // 密码最小长度
            m_InputPwdControl.maxLength = 30;                                                  // 密码最大长度
            m_InputPwdControl.Height = 25;
            m_InputPwdControl.CryptAlg = GlobalValues.ControlFlag;

            m_InputPwdControl.SetIP("currentip");
            m_InputPwdControl.SetIP2("firstip");
            m_InputPwdControl.SetIP3("secondip");

            m_InputPwdControl.SetMAC("currentmac");
            m_InputPwdControl.SetMAC2("firstmac");
            m_InputPwdControl.SetMAC3("secondmac");
                        
            m_InputValidationCodeControl.rule = "10111";//密文控件规则控制参数(第1位-数字类,第2位-大写英文类,第3位-小写英文类，第4位-特殊控制符号，第5位-中文类)
            m_InputValidationCodeControl.isPassword = 0;                               // 0为非加密输入
            m_InputValidationCodeControl.minLength = 4;
            // Minimum and maximum are both 4, so the verification code must be exactly four
            // characters.
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";                        // 保存到数据库时字段名
            m_InputValidationCodeControl.Height = 25;			                        // 控件的高度
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;  // 为了统一,这里的CryptALG值与其余的加密项一致,
        }

        /// <summary>
        /// 加载用户控件。
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">路由事件参数</param>
        private void TradeControl_Confirm_Loaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a FuturesGoldViewModel, Loaded stops here: nothing is
            // subscribed or configured, and clicking the image does nothing.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            if (ViewModel == null)
            {
                return;
            }
            // Subscribing before the visibility is set on the last line lets
            // ViewModel_PropertyChanged set the enabled states, if the view model raises
            // PropertyChanged for that property.
            ViewModel.PropertyChanged +=new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            InitSafeInputControl();
            ViewModel.GetRandomId(false);
            ViewModel.InitRefreshValidateCodeTimer();
            ViewModel.CreateNewValidationCode(false);
            ViewModel.ValidationCodeImageVisiblity = System.Windows.Visibility.Visible;//图片控件可点击
        }

        /// <summary>
        /// 卸载用户控件。
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">路由事件参数</param>
        private void TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // A new delegate built from the same target and method compares equal to the one
                // added in Loaded, so this detaches that subscription.
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            // Once DataContext is cleared, a later Loaded finds no view model unless the context
            // is set again.
            this.DataContext = null;
        }

        /// <summary>
        /// 当视图模型属性值发生变化时，相应执行行为。
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">属性修改事件参数</param>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                // Exactly one control is clickable: when Visible, the image is enabled and the
                // refresh link disabled; any other value reverses both.
                if (ViewModel.ValidationCodeImageVisiblity == Visibility.Visible)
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

        /// <summary>
        /// Asks the view model to refresh the code only while a view model is attached; marking the
        /// event handled stops it from bubbling to parent elements.
        /// </summary>
        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(ViewModel != null)
            {
                ViewModel.OnRefreshValidationCode();
                e.Handled = true;
            }
        }
    }
}
