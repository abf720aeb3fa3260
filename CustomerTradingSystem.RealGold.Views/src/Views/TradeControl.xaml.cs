/*
 * Hosts the order entry page in the brdTrade border: a TradeControl_StayTradeControl is built the
 * first time the control loads and is dropped when it unloads, so each load after an unload
 * creates a fresh page.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.RealGold.Views.Views
{
    /// <summary>
    /// 下单面板：承载委托下单(TradeControl_StayTradeControl)，随数据上下文使用模块视图模型
    /// </summary>
    public partial class TradeControl : UserControl
    {
        public TradeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_Unloaded);
        }

        private void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            //首次加载时生成委托下单界面(它在Loaded中读取视图模型)
            if (brdTrade.Child == null)
            {
                brdTrade.Child = new TradeControl_StayTradeControl();
            }
        }

        private void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the child here is what makes the null check in Loaded build a new page on
            // the next load.
            brdTrade.Child = null;
        }
    }
}
