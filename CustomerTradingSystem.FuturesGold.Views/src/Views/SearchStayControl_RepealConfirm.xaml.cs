/*
 * Code-behind for confirming an order cancellation, hosting two ActiveX input controls: one for
 * the trading password and one for the validation code. The constructor places them in their hosts
 * and ties the hosts to the main window of the TransShellModule module. Loaded configures both
 * controls only when the DataContext is a FuturesGoldViewModel. It then has that view model get a
 * random id, start the refresh timer and create a new validation code, and it shows the code
 * image.
 */
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 撤销委托确认：确认内容，需要时输入交易密码和验证码（密码控件设置与委托确认TradeControl_Confirm相同）
    /// </summary>
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        private AxINPUTCONTROLLib.AxAxInputControl m_InputPwdControl = new AxINPUTCONTROLLib.AxAxInputControl();
        private AxINPUTCONTROLLib.AxAxInputControl m_InputValidationCodeControl = new AxINPUTCONTROLLib.AxAxInputControl();

        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();
            safePwdHost.Child = m_InputPwdControl;
            safeVCHost.Child = m_InputValidationCodeControl;
            // Forces Windows Forms creation of the validation-code control right after it is
            // hosted.
            safeVCHost.Child.CreateControl();
            // The module is looked up by the enum value's name, and the owner is given to the
            // hosts only when the returned main window is not null.
            Window owner = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()].GetMainWindow();
            if (owner != null)
            {
                safePwdHost.OwnerWindow = owner;
                safeVCHost.OwnerWindow = owner;
            }
            this.Loaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Unloaded);
        }

        void SearchStayControl_RepealConfirm_Loaded(object sender, RoutedEventArgs e)
        {
            FuturesGoldViewModel viewModel = this.DataContext as FuturesGoldViewModel;
            if (viewModel == null)
            {
                return;
            }
            // These settings are applied on every Loaded, before the view model calls below. If
            // the DataContext is not a FuturesGoldViewModel, the method returns first and the
            // controls stay unconfigured on the first load.
            m_InputPwdControl.rule = "10111";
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

            m_InputValidationCodeControl.rule = "10111";
            m_InputValidationCodeControl.isPassword = 0;
            m_InputValidationCodeControl.minLength = 4;
            m_InputValidationCodeControl.maxLength = 4;
            m_InputValidationCodeControl.keyName = "verifyCode";
            m_InputValidationCodeControl.Height = 25;
            m_InputValidationCodeControl.CryptAlg = GlobalValues.ControlFlag;

            viewModel.GetRandomId(false);
            viewModel.InitRefreshValidateCodeTimer();
            viewModel.CreateNewValidationCode(false);
            viewModel.ValidationCodeImageVisiblity = Visibility.Visible;
        }

        void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
        {
            // A later reload sees a null DataContext and returns early, so nothing is reconfigured
            // unless the DataContext is set again.
            this.DataContext = null;
        }
    }
}
