/*
 * Drives the unlock screen, where the user types a password and a validation code into two ActiveX
 * input controls hosted in WPF. The constructor attaches the controls, wires handlers that swallow
 * arrow keys, and hooks Loaded and Unloaded. Loaded subscribes to the view model and configures
 * and clears both inputs, and Unloaded undoes the subscription. View model changes end the lock or
 * swap which validation-code element is enabled. Exit runs a native call on a background worker
 * before closing windows.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.QuotaShell.Views.Services;
using CustomerTradingSystem.Common.Models;
using AxINPUTCONTROLLib;
using CustomerTradingSystem.Common.Views.Views;
using System.ComponentModel;
using System.Windows.Forms;
using CustomerTradingSystem.Common.Views.Models;
namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShell_UnLockControl.xaml 的交互逻辑
    /// </summary>
    public partial class QuotaShell_UnLockControl : System.Windows.Controls.UserControl
    {
        private AxAxInputControl m_InputPwdControl = new AxAxInputControl();
        private AxAxInputControl m_InputValidationCodeControl = new AxAxInputControl();
        
        public QuotaShell_UnLockControl()
        {
            InitializeComponent();

            safePwdHost.Child = m_InputPwdControl;
            // CreateControl forces each ActiveX control's window to be created as soon as it is
            // hosted, rather than when it is first shown.
            safePwdHost.Child.CreateControl();

            safeVCHost.Child = m_InputValidationCodeControl;
            safeVCHost.Child.CreateControl();

            //屏蔽方向键
            safePwdHost.Child.PreviewKeyDown += Child_PreviewKeyDown;
            safePwdHost.Child.KeyDown += Child_KeyDown;
            safeVCHost.Child.PreviewKeyDown += Child_PreviewKeyDown;
            safeVCHost.Child.KeyDown += Child_KeyDown;


            this.Loaded += QuotaShell_UnLockControl_Loaded;
            this.Unloaded += QuotaShell_UnLockControl_Unloaded;

            //设置Owner 使用SDK输入框能跳出自己的提示框
            safePwdHost.OwnerWindow = QuotaShellWindowInstance;
            safeVCHost.OwnerWindow = QuotaShellWindowInstance;
            
        }

        private void Child_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    // Marking an arrow key as an input key makes WinForms raise KeyDown for it
                    // instead of treating it as navigation, so Child_KeyDown below can then
                    // swallow it.
                    e.IsInputKey = true;
                    break;
                default:
                    break;
            }
        }

        private void Child_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    // Setting Handled stops the arrow key from reaching the input control.
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        private void QuotaShell_UnLockControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Unsubscribing must come before DataContext is cleared, because ViewModel reads
                // DataContext and would return null afterwards, leaving the handler attached.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
            this.DataContext = null;
        }

        private void QuotaShell_UnLockControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            }
            // Settings are reapplied and both fields emptied on every load, so text typed before
            // an unload does not show when the screen is loaded again.
            InitSafeInputControl();
            m_InputPwdControl.clear();
            m_InputValidationCodeControl.clear();
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
            // Only a change to true triggers the broadcast, and a change back to false is ignored.
            if (e.PropertyName == "UnLockSuccess" && ViewModel.UnLockSuccess)
            {
                CommonViewModel.LockScreenBroadcast(false, 1);
            }
            if (e.PropertyName == "ValidationCodeImageVisiblity")
            {
                // The image and the refresh link always end up in opposite enabled states: a
                // visible image enables clicking it and disables the link.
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

        private void InitSafeInputControl()
        {
            // Sets up the password input as masked, 4 to 30 characters long, with its CryptAlg
            // taken from GlobalValues.ControlFlag and fixed string arguments passed to the IP and
            // MAC setters.
            m_InputPwdControl.rule = "11111";
            m_InputPwdControl.keyName = "logonCardPass";
            m_InputPwdControl.isPassword = 1;
            m_InputPwdControl.minLength = 4;
            m_InputPwdControl.maxLength = 30;
            m_InputPwdControl.Height = 25;
            m_InputPwdControl.CryptAlg =  GlobalValues.ControlFlag;
            m_InputPwdControl.SetIP("currentip");
            m_InputPwdControl.SetIP2("firstip");
            m_InputPwdControl.SetIP3("secondip");
            m_InputPwdControl.SetMAC("currentmac");
            m_InputPwdControl.SetMAC2("firstmac");
            m_InputPwdControl.SetMAC3("secondmac");

            m_InputValidationCodeControl.isPassword = 0;
            m_InputValidationCodeControl.minLength = 4;
            // Equal minimum and maximum lengths fix the validation code at exactly 4 characters,
            // entered unmasked.
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";
            m_InputValidationCodeControl.Height = 25;
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;
            
        }

        private QuotaShellWindow QuotaShellWindowInstance
        {
            get
            {
                return (QuotaShellWindow)((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellWindow;
            }
        }

        QuotaShellViewModel QuotaShellViewModel
        {
            get
            {
                return (QuotaShellViewModel)((QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()]).QuotaShellViewModel;
            }
        }

        /// <summary>
        /// Casts DataContext directly. A null DataContext yields null, but a DataContext of any
        /// other type throws InvalidCastException.
        /// </summary>
        private QuotaShell_UnlockControlViewModel ViewModel { get { return (QuotaShell_UnlockControlViewModel)this.DataContext; } }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            // The shell window handles the cancel first, and both inputs are then cleared so typed
            // text is not left behind.
            QuotaShellWindowInstance.UnLockScreen_CancelClick();
            m_InputPwdControl.clear();
            m_InputValidationCodeControl.clear();
        }

        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            CTSMessageBoxResult result = CTSMessageBox.Show("退出提示", "您即将退出" + DefaultValues.SystemTitle + "，请确认", "确定", "取消");
            if (result == CTSMessageBoxResult.OK)
            {
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(exitWorker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exitWorker_RunWorkerCompleted);
                // UIEndExistModal runs off the UI thread. Because the worker starts from the UI
                // thread, RunWorkerCompleted, and with it ExitProgram, runs back on that thread
                // after the native call returns.
                worker.RunWorkerAsync();
            }
        }

        void exitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.UIEndExistModal();
        }

        void exitWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ExitProgram();
        }

        private void ExitProgram()
        {
            // Looks up the TransShellModule service despite the variable's name. The small window
            // is closed first, then that module's main window, each only if it exists.
            CustomerTradingSystem.Common.ViewModels.Services.IModuleService QuotaModule = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
            Window smallWindow = GlobalValues.TransSmallWindow;
            if (smallWindow != null)
            {
                smallWindow.Close();
            }
            Window mainWindow = QuotaModule.GetMainWindow();
            if (mainWindow != null)
            {
                mainWindow.Close();
            }
            QuotaShellWindowInstance.CloseUnlockWindow();
            QuotaShellViewModel.IsScreenLocked = true;
            QuotaShellViewModel.CloseWindow();
        }

        public void DisposeControl()
        {
            // Detaches the children before disposing the controls and swallows any disposal
            // exception. Afterwards the hosts and input fields are null, so call this only once
            // the control will not be loaded or clicked again.
            this.safePwdHost.Child = null;
            this.safeVCHost.Child = null;
            safePwdHost = null;
            safeVCHost = null;
            try
            {
                this.m_InputPwdControl.Dispose();
                this.m_InputValidationCodeControl.Dispose();
            }
            catch {
 
            }
            m_InputPwdControl = null;
            m_InputValidationCodeControl = null;
        }

        private void imgVC_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ViewModel != null)
            {
                // The click is marked handled only when a view model is present to refresh the
                // code.
                ViewModel.OnRefreshValidationCode();
                e.Handled = true;
            }
        }

        
    }
}
