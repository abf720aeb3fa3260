/*
 * Shows a notice, built on Loaded from the configured system title, that the terminal password
 * matches the e-bank password, and opens the e-bank login page when its link is clicked.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomerTradingSystem.TransShell.Views.Views
{
    /// <summary>
    /// Security_PasswordChangeControl.xaml 的交互逻辑
    /// </summary>
    public partial class Security_PasswordChangeControl : UserControl
    {
        public Security_PasswordChangeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Security_PasswordChangeControl_Loaded);
        }

        void Security_PasswordChangeControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbTip.Text = "您好，" + DefaultValues.SystemTitle + "密码同网银密码，请您登录";
            tbTip1.Text = "并在“安全中心-修改密码”栏目下修改，修改完成后，您需要重新登录" + DefaultValues.SystemTitle + "。";
        }

        private void tbEBank_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Plain browser open with the logged-in name, spaces removed, as lastUserName; unlike
            // SecurityControl, no POST data is sent and no window is closed.
            CommonHelper.OpenPageWithIE(DefaultValues.EBankLoginUrl + "?lastUserName=" + GlobalValues.LoginedName.Replace(" ", ""));
        }

        
    }
}
