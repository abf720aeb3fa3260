/*
 * Content of the system options dialog. OK asks the embedded cpdzControl to save and closes the
 * hosting popup only when Save returns true. Cancel closes the popup without saving.
 */
using System.Windows;
using System.Windows.Controls;

using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShell_XTXXControl.xaml 的交互逻辑：系统选项对话框，承载产品定制（CPDZ）
    /// </summary>
    public partial class QuotaShell_XTXXControl : UserControl
    {
        /// <summary>
        /// 承载本控件的弹出窗口
        /// </summary>
        private CTSEjectWindow m_ParentWindow;

        public QuotaShell_XTXXControl(CTSEjectWindow parentWindow)
        {
            InitializeComponent();
            // The popup is passed in because this control closes its own host window.
            m_ParentWindow = parentWindow;
        }

        /// <summary>
        /// 保存成功才关闭；保存失败（一个版块都没选）时对话框保持打开
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (cpdzControl.Save())
            {
                m_ParentWindow.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            m_ParentWindow.Close();
        }
    }
}
