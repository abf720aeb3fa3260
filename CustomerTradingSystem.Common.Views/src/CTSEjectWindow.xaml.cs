using System;
using System.Windows;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 弹出窗口：承载确认、结果等视图；关闭CTS窗口广播时关闭
    /// </summary>
    public partial class CTSEjectWindow : Window
    {
        public delegate void CloseHandler();

        /// <summary>
        /// 窗口关闭后触发
        /// </summary>
        public event CloseHandler CloseEvent;

        /// <summary>
        /// 点击关闭按钮时触发
        /// </summary>
        public event CloseHandler SelfCloseBtn;

        public CTSEjectWindow()
        {
            InitializeComponent();
            GlobalValues.OpenedWindow.Add(this);
            CommonViewModel.CloseCTSWindowsEvent += Close;
            Closed += CTSEjectWindow_Closed;
        }

        /// <summary>
        /// 关闭按钮是否显示
        /// </summary>
        public Visibility IsShowCloseButton
        {
            get { return btnClose.Visibility; }
            set { btnClose.Visibility = value; }
        }

        private void CTSEjectWindow_Closed(object sender, EventArgs e)
        {
            CommonViewModel.CloseCTSWindowsEvent -= Close;
            GlobalValues.OpenedWindow.Remove(this);
            // Fires on every close: button, broadcast or code.
            if (CloseEvent != null)
            {
                CloseEvent();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Fires only for the button and before Close, so its handlers run while the window is
            // still open and before CloseEvent.
            if (SelfCloseBtn != null)
            {
                SelfCloseBtn();
            }
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
