/*
 * Hosts an ActiveX code-input control inside a WindowsFormsHost. Each time the panel is loaded, it
 * configures the control and has ForeignTwoViewModel fetch a random id, start the expiry timer and
 * load a code image. The host's owner is the main window of the TransShellModule service when one
 * is returned. Clicking the code image asks the view model for a new image.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 实时交易验证码输入（isFxBlackList为"1"的客户）
    /// </summary>
    public partial class TradeControl_VerifyInput : UserControl
    {
        /// <summary>
        /// Created together with the panel, so one input instance lives as long as this view. Its
        /// settings are applied again on every Loaded.
        /// </summary>
        private AxAxInputControl m_InputValidationCodeControl = new AxAxInputControl();
        private ForeignTwoViewModel ViewModel;

        public TradeControl_VerifyInput()
        {
            InitializeComponent();
            safeVCHost.Child = m_InputValidationCodeControl;
            // CreateControl right after assigning Child makes the ActiveX instance exist before
            // Loaded sets its properties.
            safeVCHost.Child.CreateControl();
            // The shell module service is looked up by name. If GetMainWindow returns null, the
            // host gets no owner window.
            Window mainWindow = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow();
            if (mainWindow != null)
            {
                safeVCHost.OwnerWindow = mainWindow;
            }
            this.Loaded += new RoutedEventHandler(TradeControl_VerifyInput_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_VerifyInput_Unloaded);
        }

        private void TradeControl_VerifyInput_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForeignTwoViewModel;
            if (ViewModel == null)
            {
                return;
            }
            m_InputValidationCodeControl.rule = "10111";        // 第1位-数字类,第2位-大写英文类,第3位-小写英文类，第4位-特殊控制符号，第5位-中文类
            m_InputValidationCodeControl.isPassword = 0;        // 非加密输入
            // minLength and maxLength are both 4, so only exactly four characters are accepted.
            m_InputValidationCodeControl.minLength = 4;
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";
            m_InputValidationCodeControl.Height = 25;
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;
            // The random id is requested before the image and the timer is set up before
            // CreateNewValidationCode, keeping the order the view model's code requests run in.
            ViewModel.GetRandomId(false);
            ViewModel.InitRefreshValidateCodeTimer();
            ViewModel.CreateNewValidationCode(false);
            ViewModel.ValidationCodeImageVisiblity = Visibility.Visible;
        }

        private void TradeControl_VerifyInput_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
        }

        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.OnRefreshValidationCode();
                // The click is marked handled only when a view model exists, so parents do not
                // also react to it.
                e.Handled = true;
            }
        }
    }
}
