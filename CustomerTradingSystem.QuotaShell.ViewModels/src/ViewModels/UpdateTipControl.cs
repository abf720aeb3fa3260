/*
 * Builds a centred notice in code telling the user that the running version is too old for the
 * chosen feature, with the system name taken from DefaultValues.SystemTitle. When the constructor
 * flag is set, it adds an upgrade button whose click calls
 * CommonViewModel.ExitWithUpdateBroadcast.
 */
using System.Windows;
using System.Windows.Controls;

using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.QuotaShell.ViewModels.ViewModels
{
    /// <summary>
    /// 版本过低提示：菜单项要求的版本高于当前版本时，代替该页面显示在主窗体的更新区域
    /// </summary>
    public class UpdateTipControl : UserControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isShowUpdateButton">是否显示“立即升级”按钮</param>
        public UpdateTipControl(bool isShowUpdateButton)
        {
            StackPanel panel = new StackPanel();
            panel.HorizontalAlignment = HorizontalAlignment.Center;
            panel.VerticalAlignment = VerticalAlignment.Center;

            TextBlock tbTip = new TextBlock();
            tbTip.Text = "您当前使用的" + DefaultValues.SystemTitle + "版本过低，请升级到最新版本后使用此功能。";
            panel.Children.Add(tbTip);

            // Without the flag only the text is shown, and this view offers no way to start an
            // upgrade.
            if (isShowUpdateButton)
            {
                Button btnUpdate = new Button();
                btnUpdate.Content = "立即升级";
                btnUpdate.HorizontalAlignment = HorizontalAlignment.Center;
                // The 10-unit top margin separates the button from the message above it.
                btnUpdate.Margin = new Thickness(0, 10, 0, 0);
                btnUpdate.Padding = new Thickness(10, 2, 10, 2);
                // 行情窗体收到广播后关闭并启动Starter进行升级
                btnUpdate.Click += (s, e) => CommonViewModel.ExitWithUpdateBroadcast();
                panel.Children.Add(btnUpdate);
            }

            Content = panel;
        }
    }
}
