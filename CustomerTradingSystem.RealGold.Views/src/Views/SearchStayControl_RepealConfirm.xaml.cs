/*
 * Shows the cancel-order confirmation with two hosted WinForms input controls, one for the trade
 * password and one for the validation code, and drives the validation code image through the
 * RealGoldViewModel taken from DataContext. The constructor places the controls in their hosts,
 * hooks the arrow-key handlers and gives both hosts the trade shell's main window as owner. Loaded
 * then configures the inputs and asks the view model, in order, for a random id, the refresh timer
 * and a new code image. ViewModel_PropertyChanged keeps the image and the refresh link from being
 * enabled together, and Unloaded detaches from the view model and clears DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.RealGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 撤单确认：显示撤单确认信息，需要时输入交易密码和验证码(与委托确认TradeControl_Confirm相同的安控控件)
    /// </summary>
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        private System.Windows.Window TransShellWindowInstance
        {
            get
            {
                // Looked up through the module registry on every access, so the owner is whatever
                // main window the trade shell module returns at the moment of the call.
                return ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow();
            }
        }
        /// <summary>
        /// Set in Loaded from DataContext and cleared in Unloaded; the click handler checks it for
        /// null because an event can arrive outside that span.
        /// </summary>
        private RealGoldViewModel ViewModel = null;

        /// <summary>
        /// Created together with this control and configured in InitSafeInputControl each time
        /// Loaded runs.
        /// </summary>
        AxINPUTCONTROLLib.AxAxInputControl m_InputPwdControl = new AxINPUTCONTROLLib.AxAxInputControl();
        AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();

        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();
            safePwdHost.Child = m_InputPwdControl;
            safeVCHost.Child = m_InputValidationCodeControl;
            // Only the validation code control has its WinForms handle created here, before the
            // host is shown.
            safeVCHost.Child.CreateControl();
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Unloaded);
            this.Loaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Loaded);
            // When the shell returns no main window, both hosts keep their default owner.
            if (TransShellWindowInstance != null)
            {
                safePwdHost.OwnerWindow = TransShellWindowInstance;
                safeVCHost.OwnerWindow = TransShellWindowInstance;
            }
            // Both input controls share the same two key handlers, so the arrow-key rules below
            // apply equally to the password and the code field.
            safePwdHost.Child.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safePwdHost.Child.KeyDown += new System.Windows.Forms.KeyEventHandler(Child_KeyDown);
            safeVCHost.Child.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(Child_PreviewKeyDown);
            safeVCHost.Child.KeyDown += new System.Windows.Forms.KeyEventHandler(Child_KeyDown);
        }

        /// <summary>
        /// 屏蔽安控控件的方向键
        /// </summary>
        private void Child_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Marking an arrow as an input key keeps WinForms from using it for focus navigation
            // and delivers it to KeyDown, where Child_KeyDown then swallows it; other keys follow
            // normal WinForms processing.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    e.IsInputKey = true;
                    break;
            }
        }

        private void Child_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    // Handled stops the arrow before the input control's own processing, so arrows
                    // have no effect inside either field.
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// 初始化安控控件(与TradeControl_Confirm相同)
        /// </summary>
        private void InitSafeInputControl()
        {
            //交易密码
            m_InputPwdControl.rule = "10111";
            // Password input: masked because isPassword is 1 and accepted from 4 to 30 characters;
            // the IP and MAC setters receive fixed strings exactly as written.
            m_InputPwdControl.keyName = "tmpPayPass";
            m_InputPwdControl.isPassword = 1;
            m_InputPwdControl.minLength = 4;
            m_InputPwdControl.maxLength = 30;
            m_InputPwdControl.Height = 25;
            m_InputPwdControl.CryptAlg = GlobalValues.ControlFlag;
            m_InputPwdControl.SetIP("currentip");
            m_InputPwdControl.SetIP2("firstip");
            m_InputPwdControl.SetIP3("secondip");
            m_InputPwdControl.SetMAC("currentmac");
            m_InputPwdControl.SetMAC2("firstmac");
            m_InputPwdControl.SetMAC3("secondmac");

            //验证码
            m_InputValidationCodeControl.rule = "10111";
            // Shown in clear because isPassword is 0, and limited to exactly 4 characters because
            // minLength and maxLength are both 4.
            m_InputValidationCodeControl.isPassword = 0;
            m_InputValidationCodeControl.minLength = 4;
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";
            m_InputValidationCodeControl.Height = 25;
            // Both controls take the same algorithm setting from GlobalValues.ControlFlag.
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;
        }

        private void SearchStayControl_RepealConfirm_Loaded(object sender, RoutedEventArgs e)
        {
            // Precondition: by Loaded, DataContext must be a RealGoldViewModel, since the lines
            // below dereference ViewModel without a check.
            ViewModel = this.DataContext as RealGoldViewModel;
            // Subscribed before ValidationCodeImageVisiblity is set at the end of this method, so
            // a change notification from that set reaches ViewModel_PropertyChanged and enables
            // the image.
            ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
            InitSafeInputControl();
            ViewModel.GetRandomId(false);
            ViewModel.InitRefreshValidateCodeTimer();
            ViewModel.CreateNewValidationCode(false);
            ViewModel.ValidationCodeImageVisiblity = Visibility.Visible;
        }

        private void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler added in Loaded.
                ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            // Clearing DataContext drops this control's reference to the view model; a later
            // Loaded needs a DataContext supplied again.
            DataContext = null;
        }

        /// <summary>
        /// 验证码图片显示时点击图片刷新；图片超时隐藏后用"刷新"链接刷新
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                // Exactly one of the two is enabled: while the image is visible, clicking it
                // refreshes the code; once it is hidden, only the refresh link does.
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

        private void imgVC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // Marked handled only when a refresh was actually requested; with no view model
                // attached, the event keeps routing.
                ViewModel.OnRefreshValidationCode();
                e.Handled = true;
            }
        }
    }
}
