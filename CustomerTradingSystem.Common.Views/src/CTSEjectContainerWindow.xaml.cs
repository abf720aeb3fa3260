using System;
using System.Windows;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 置顶的容器窗口，如锁屏后的解锁窗口
    /// </summary>
    public partial class CTSEjectContainerWindow : Window
    {
        /// <param name="isShowCloseButton">是否显示关闭按钮</param>
        public CTSEjectContainerWindow(bool isShowCloseButton)
        {
            InitializeComponent();
            btnClose.Visibility = isShowCloseButton ? Visibility.Visible : Visibility.Collapsed;
            GlobalValues.OpenedWindow.Add(this);
            // The static event holds this window until Closed unsubscribes it; the broadcast
            // closes every registered window.
            CommonViewModel.CloseCTSWindowsEvent += Close;
            Closed += CTSEjectContainerWindow_Closed;
        }

        private void CTSEjectContainerWindow_Closed(object sender, EventArgs e)
        {
            CommonViewModel.CloseCTSWindowsEvent -= Close;
            // Runs however the window closes, so the list and the static subscription never keep a
            // closed window.
            GlobalValues.OpenedWindow.Remove(this);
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
