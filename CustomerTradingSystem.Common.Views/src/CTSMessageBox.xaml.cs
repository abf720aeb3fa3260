using System;
using System.Windows;
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 系统消息框：一个或两个按钮，模态显示，返回点击的按钮
    /// </summary>
    public partial class CTSMessageBox : Window
    {
        private const string DefaultTitle = "系统提示";
        private const string DefaultOK = "确定";
        private const string DefaultCancel = "取消";

        /// <summary>
        /// Stays None when the box is closed by the close button or the system menu.
        /// </summary>
        private CTSMessageBoxResult m_Result = CTSMessageBoxResult.None;

        private CTSMessageBox()
        {
            InitializeComponent();
        }

        #region 显示方法

        public static CTSMessageBoxResult Show(string msg)
        {
            return ShowBox(DefaultTitle, msg, DefaultOK, null, true, null);
        }

        public static CTSMessageBoxResult Show(string title, string msg)
        {
            return ShowBox(title, msg, DefaultOK, null, true, null);
        }

        public static CTSMessageBoxResult Show(string msg, string okText, string cancelText)
        {
            return ShowBox(DefaultTitle, msg, okText, cancelText, true, null);
        }

        /// <summary>
        /// 按钮文字依次为第一、第二个按钮
        /// </summary>
        public static CTSMessageBoxResult Show(string title, string msg, string[] buttons)
        {
            // A null array throws; an empty one gives a single default OK button.
            return ShowBox(title, msg, buttons.Length > 0 ? buttons[0] : DefaultOK, buttons.Length > 1 ? buttons[1] : null, true, null);
        }

        public static CTSMessageBoxResult Show(string title, string msg, string okText, string cancelText)
        {
            return ShowBox(title, msg, okText, cancelText, true, null);
        }

        /// <summary>
        /// 必须选择一个按钮的消息框
        /// </summary>
        /// <param name="isMustChoose">为true时不显示关闭按钮</param>
        public static CTSMessageBoxResult Show(string title, string msg, string okText, string cancelText, bool isMustChoose)
        {
            // The flag is inverted: a must-choose box hides the close button.
            return ShowBox(title, msg, okText, cancelText, !isMustChoose, null);
        }

        /// <summary>
        /// 无标题的消息框
        /// </summary>
        /// <param name="isShowRight">是否显示第二个按钮</param>
        /// <param name="isShowClose">是否显示关闭按钮</param>
        public static CTSMessageBoxResult ShowWithoutTitle(string msg, string leftText, string rightText, bool isShowRight, bool isShowClose)
        {
            // rightText is ignored unless isShowRight is true.
            return ShowBox(string.Empty, msg, leftText, isShowRight ? rightText : null, isShowClose, null);
        }

        /// <summary>
        /// 退出登录确认：勾选“不再提示”并确定后，以后不再提示
        /// </summary>
        public static CTSMessageBoxResult ShowLoginout(string title, string msg, string okText, string cancelText)
        {
            return ShowBox(title, msg, okText, cancelText, true, UserDataUtility.LoginOutTipKey);
        }

        /// <summary>
        /// 退出系统确认：勾选“不再提示”并确定后，以后不再提示
        /// </summary>
        public static CTSMessageBoxResult ShowLoginoff(string title, string msg, string okText, string cancelText)
        {
            return ShowBox(title, msg, okText, cancelText, true, UserDataUtility.LogOffTipKey);
        }

        #endregion

        /// <summary>
        /// 在界面线程上显示消息框
        /// </summary>
        /// <param name="noMoreTipKey">“不再提示”保存的用户配置Key，为null时不显示该选项</param>
        private static CTSMessageBoxResult ShowBox(string title, string msg, string okText, string cancelText, bool isShowClose, string noMoreTipKey)
        {
            // Calls from other threads are marshaled synchronously and block until the dialog
            // closes. Without an Application the box is shown on the calling thread.
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                return (CTSMessageBoxResult)Application.Current.Dispatcher.Invoke(new Func<CTSMessageBoxResult>(() => ShowBox(title, msg, okText, cancelText, isShowClose, noMoreTipKey)));
            }

            CTSMessageBox box = new CTSMessageBox();
            box.Title = string.IsNullOrEmpty(title) ? DefaultTitle : title;
            // The window caption falls back to the default title, but the header shows the given
            // text as is, so an empty title leaves the header blank.
            box.tbTitle.Text = title;
            box.tbMessage.Text = msg;
            box.btnOK.Content = string.IsNullOrEmpty(okText) ? DefaultOK : okText;
            box.btnCancel.Content = cancelText;
            // With no second button, the result can only be OK or None.
            box.btnCancel.Visibility = string.IsNullOrEmpty(cancelText) ? Visibility.Collapsed : Visibility.Visible;
            box.btnClose.Visibility = isShowClose ? Visibility.Visible : Visibility.Collapsed;
            box.cbNoMoreTip.Visibility = noMoreTipKey == null ? Visibility.Collapsed : Visibility.Visible;
            // Blocks until a button or close sets the result and closes the window.
            box.ShowDialog();

            // The choice is saved only on OK with the box ticked; Cancel or close with it ticked
            // saves nothing.
            if (noMoreTipKey != null && box.m_Result == CTSMessageBoxResult.OK && box.cbNoMoreTip.IsChecked == true)
            {
                UserDataUtility.SaveUserDataConfig(noMoreTipKey, "0");
            }
            return box.m_Result;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            m_Result = CTSMessageBoxResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            m_Result = CTSMessageBoxResult.Cancel;
            Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
