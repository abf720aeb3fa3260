/*
 * Code-behind for a confirmation user control that builds its XAML and then clears its DataContext
 * whenever the control is unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// UpLimitControl_Confirm.xaml 的交互逻辑
    /// </summary>
    public partial class UpLimitControl_Confirm : UserControl
    {

        public UpLimitControl_Confirm()
        {
            InitializeComponent();

            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
        }

        /// <summary>
        /// 页面卸载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting null drops the control's reference to the data object it was showing, so its
            // bindings no longer point at that object.
            this.DataContext = null;
        }
    }
}
