/*
 * Collects a four-character verification code through an ActiveX input control hosted in
 * safeVCHost. The control is created per instance and attached to the host in the constructor, and
 * the host is owned by the trading shell's main window when there is one. On Loaded the control is
 * configured and the view model is asked, in order, for a random id, the expiry timer and a new
 * code image. A PropertyChanged handler then enables either the image or the refresh link
 * depending on whether the image is visible.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.AcctFX.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 实时交易验证码输入：安全输入控件放在 safeVCHost 中，作为 TradeVerify_OKCommand 的参数
    /// </summary>
    public partial class TradeControl_VerifyInput : UserControl
    {
        private AcctFXViewModel ViewModel;

        /// <summary>
        /// As a field initialiser this runs before the constructor body, so the control exists when
        /// it is assigned to safeVCHost.
        /// </summary>
        private AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();

        public TradeControl_VerifyInput()
        {
            InitializeComponent();
            safeVCHost.Child = m_InputValidationCodeControl;
            // CreateControl forces the hosted control to be created now instead of when it is
            // first shown.
            safeVCHost.Child.CreateControl();
            Window shell = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow();
            if (shell != null)
            {
                safeVCHost.OwnerWindow = shell;
            }
            Loaded += TradeControl_VerifyInput_Loaded;
            Unloaded += TradeControl_VerifyInput_Unloaded;
        }

        /// <summary>
        /// 先取随机标识并启动验证码过期计时，再取验证码图片
        /// </summary>
        private void TradeControl_VerifyInput_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as AcctFXViewModel;
            if (ViewModel == null)
            {
                return;
            }
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Equal minimum and maximum lengths of 4 limit entry to exactly four characters, and
            // isPassword 0 leaves them readable. CryptAlg comes from GlobalValues.ControlFlag.
            m_InputValidationCodeControl.rule = "10111";
            m_InputValidationCodeControl.isPassword = 0;
            m_InputValidationCodeControl.minLength = 4;
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";
            m_InputValidationCodeControl.Height = 25;
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;
            ViewModel.GetRandomId(false);
            ViewModel.InitRefreshValidateCodeTimer();
            ViewModel.CreateNewValidationCode(false);
            ViewModel.ValidationCodeImageVisiblity = Visibility.Visible;
            m_InputValidationCodeControl.Focus();
        }

        private void TradeControl_VerifyInput_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            // DataContext is cleared as well, so the unloaded control drops the view model's
            // bindings.
            DataContext = null;
        }

        /// <summary>
        /// 验证码图片过期隐藏后只能用“刷新”取新图片
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                // Example: when the view model sets the image to Collapsed, the image is disabled
                // and the refresh link enabled; Visible does the reverse.
                bool isShown = ViewModel.ValidationCodeImageVisiblity == Visibility.Visible;
                imgVC.IsEnabled = isShown;
                hlRefreshValidationCode.IsEnabled = !isShown;
            }
        }

        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnChangeValidationCode();
                // The click is marked handled so parent elements do not process it too.
                e.Handled = true;
            }
        }
    }
}
