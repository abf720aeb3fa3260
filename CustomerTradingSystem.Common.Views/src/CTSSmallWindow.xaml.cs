using System;
using System.Windows;
using System.Windows.Input;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 交易小窗口：图形或列表报价方式，置顶显示。打开期间由交易端模块服务登记并复用，关闭后再次打开时新建；
    /// 关闭按钮和交易关闭小窗口广播触发CloseEvent，由订阅者清理后关闭
    /// </summary>
    public partial class CTSSmallWindow : Window
    {
        public delegate void CloseHandler();
        public delegate void ChangeModeHandler();
        public delegate void MaxHandler();

        /// <summary>
        /// 请求关闭时触发
        /// </summary>
        public event CloseHandler CloseEvent;
        /// <summary>
        /// 切换报价方式
        /// </summary>
        public event ChangeModeHandler ChangeModeEvent;
        /// <summary>
        /// 还原大窗口
        /// </summary>
        public event MaxHandler MaxEvent;

        /// <summary>
        /// 报价方式："0"图形，"1"列表
        /// </summary>
        public string SmallPriceMode { get; set; }

        public CTSSmallWindow()
        {
            InitializeComponent();
            CommonViewModel.TransCloseSmallWindowEvent += RequestClose;
            Activated += (s, e) => CommonViewModel.SmallWindowActivatedBroadcast();
            IsVisibleChanged += CTSSmallWindow_IsVisibleChanged;
        }

        public Visibility ContentPicVisibility
        {
            get { return ContentPicPresenter.Visibility; }
            set { ContentPicPresenter.Visibility = value; }
        }

        public Visibility ContentListVisibility
        {
            get { return ContentListPresenter.Visibility; }
            set { ContentListPresenter.Visibility = value; }
        }

        /// <summary>
        /// 显示或隐藏加载遮罩
        /// </summary>
        public void ShowOverlay(bool isShow)
        {
            overlay.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 移除窗口事件的全部订阅
        /// </summary>
        public void RemoveAllHandler()
        {
            CloseEvent = null;
            ChangeModeEvent = null;
            MaxEvent = null;
        }

        /// <summary>
        /// 显示时登记为打开的CTS窗口，隐藏时移除
        /// </summary>
        private void CTSSmallWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            GlobalValues.OpenedWindow.Remove(this);
            if (IsVisible)
            {
                GlobalValues.OpenedWindow.Add(this);
            }
        }

        /// <summary>
        /// 关闭后不再接收关闭小窗口广播
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            CommonViewModel.TransCloseSmallWindowEvent -= RequestClose;
        }

        private void RequestClose()
        {
            if (CloseEvent != null)
            {
                CloseEvent();
            }
            else
            {
                Close();
            }
        }

        private void btnChangeMode_Click(object sender, RoutedEventArgs e)
        {
            if (ChangeModeEvent != null)
            {
                ChangeModeEvent();
            }
        }

        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            if (MaxEvent != null)
            {
                MaxEvent();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            RequestClose();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
