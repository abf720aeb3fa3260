/*
 * Shows a security-settings panel whose text blocks are filled on Loaded from the configured
 * system title. Its two clickable links open the e-bank login page in the browser by POST,
 * prefilled with the logged-in name. After opening the page, each link closes the hosting
 * CTSEjectWindow held in parentWindows, which the header control assigns before calling
 * ShowDialog; when the field is null the panel stays open.
 */
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.TransShell.Views.Services;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CustomerTradingSystem.TransShell.Views.Views
{
    /// <summary>
    /// SecurityControl.xaml 的交互逻辑
    /// </summary>
    public partial class SecurityControl : UserControl
    {
        public SecurityControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SecurityControl_Loaded);
        }

        //编码
        private static System.Text.Encoding enCoding = System.Text.Encoding.GetEncoding("GBK");    
        
        //父窗口
        public CTSEjectWindow parentWindows; 

        void SecurityControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbPwdTip.Text = DefaultValues.SystemTitle + "密码与网银密码一致，您可以登录";
            tbPwdTip1.Text = "修改；";

            tbVerifyTip.Text = DefaultValues.SystemTitle + "预留验证信息同网银预留验证信息，请您登录";
            tbVerifyTip1.Text = "修改。";

            tbTip.Text = "修改完成后，您需要重新登录" + DefaultValues.SystemTitle + "。";
        }

        /// <summary>
        /// 网银预留验证信息
        /// </summary>
        private void tbVeryfyEBank_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Spaces are stripped from the name before it goes into the query string;
            // ObligatePathData is posted here, while the password link posts PasswordPathData.
            CommonHelper.OpenPageWithIEByPost(DefaultValues.EBankLoginUrl + "?lastUserName=" + GlobalValues.LoginedName.Replace(" ", ""), GlobalValues.ObligatePathData, enCoding);

            //关闭弹出对话框
            if(parentWindows != null)
                parentWindows.Close();
        }
        
        /// <summary>
        /// 网银修改密码
        /// </summary>
        private void tbPwdEBank_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CommonHelper.OpenPageWithIEByPost(DefaultValues.EBankLoginUrl + "?lastUserName=" + GlobalValues.LoginedName.Replace(" ", ""), GlobalValues.PasswordPathData, enCoding);

            //关闭父窗口
            if (parentWindows != null)
                parentWindows.Close();
        }



    }
}
