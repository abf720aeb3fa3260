/*
 * Code-behind for the notice about changing reserved verification information. It fills two tip
 * texts with the system title and, when the link text is clicked, passes the online-banking login
 * address to CommonHelper.OpenPageWithIE.
 */
#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using CustomerTradingSystem.Common.Models;    
    using CustomerTradingSystem.Common.ViewModels;
    using CustomerTradingSystem.TransShell.Views.Services;

    /// <summary>
    /// Security_VertifyMessageChangeControl.xaml 的交互逻辑
    /// </summary>
    public partial class Security_VertifyMessageChangeControl : UserControl
    {
        public Security_VertifyMessageChangeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(Security_VertifyMessageChangeControl_Loaded);
        }

        private void Security_VertifyMessageChangeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so both texts are rebuilt each time the control is
            // placed in the tree.
            tbTip.Text = "您好，" + DefaultValues.SystemTitle + "预留验证信息同网银预留验证信息，请您登录";
            tbTip1.Text = "并在“安全中心-修改预留验证信息”栏目下修改，修改完成后，您需要重新登录" + DefaultValues.SystemTitle + "。"; 
        }

        private void tbEBank_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Spaces are stripped from the login name before it is appended as lastUserName, so 'A
            // B' becomes 'AB'.
            CommonHelper.OpenPageWithIE(DefaultValues.EBankLoginUrl + "?lastUserName=" + GlobalValues.LoginedName.Replace(" ", ""));
        }
    }
}

#pragma warning restore 1591
