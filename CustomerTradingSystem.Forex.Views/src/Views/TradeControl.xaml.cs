/*
 * Hosts one of two trade panels, the real-time one or the stay one, inside the brdTrade border and
 * keeps that choice in step with a ForexViewModel taken from DataContext. Loaded subscribes to the
 * view model and radio buttons, picks the starting type and fills the border if it is empty. After
 * that, TradeType changes set the radio buttons, and checking a button writes TradeType back and
 * swaps in a fresh panel. A PriceMode other than "0" empties the border. Unloaded detaches from
 * the view model so it no longer calls this control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Forex.ViewModels.ViewModels;
using CustomerTradingSystem.Common.ViewModels.Services;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// TradeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeControl : UserControl
    {
        /// <summary>
        /// Set in Loaded and cleared in Unloaded, so it is null whenever the control is not loaded.
        /// </summary>
        private ForexViewModel ViewModel;
        private TradeControl_RealtimeTradeControl realTimeTrade;
        private TradeControl_StayTradeControl stayTrade;
        private IModuleService m_transShellModuleService;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TradeControl()
        {

            InitializeComponent();
            this.Loaded += new RoutedEventHandler(TradeControl_Loaded);
            this.Unloaded += new RoutedEventHandler(TradeControl_Unloaded);
            // Looked up from the shared module dictionary once, when the control is created.
            m_transShellModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
        }

        /// <summary>
        /// 该控件Unload的时候执行，主要解除属性更改的绑定
        /// </summary>
        void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
           
            if (ViewModel != null)
            {
                // A new delegate wrapping the same method on the same instance compares equal, so
                // this removes the handler that Loaded added.
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
            this.DataContext = null;
        }

        /// <summary>
        /// 该控件加载的时候执行，主要用于设置该控件加载后的各项属性或者事件的订阅
        /// </summary>
        void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForexViewModel;
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
         
            rbRealTimeTrade.Checked+=new RoutedEventHandler(rbRealTimeTrade_Checked);
            rbStayTradeTrade.Checked += new RoutedEventHandler(rbStayTradeTrade_Checked);

            // Small-window mode always starts on real-time trading and ignores the region's saved
            // trade type.
            if (ViewModel.isSmallWindowMode)
                ViewModel.TradeType = true;
            else
                ViewModel.TradeType = ViewModel.TradeRegionTradeType;

            // The border keeps its child across an unload and reload, so a panel is built only
            // when none is present.
            if (this.brdTrade.Child == null)
            {
                if (ViewModel.TradeType)
                {
                    this.realTimeTrade = new TradeControl_RealtimeTradeControl();
                    this.brdTrade.Child = this.realTimeTrade;
                }
                else
                {
                    this.stayTrade = new TradeControl_StayTradeControl();
                    this.brdTrade.Child = this.stayTrade;
                }
            }
        }


        /// <summary>
        /// 当ViewModel的属性发生改变的时候发生
        /// </summary>
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TradeType")
            {
                // IsChecked is a nullable bool, so the null test also resets an indeterminate
                // button. For example, with TradeType true, the real-time button becomes checked
                // and the stay button is cleared below.
                if (this.rbRealTimeTrade.IsChecked != ViewModel.TradeType || this.rbRealTimeTrade.IsChecked == null)
                    this.rbRealTimeTrade.IsChecked = ViewModel.TradeType;

                if (this.rbStayTradeTrade.IsChecked == ViewModel.TradeType)
                    this.rbStayTradeTrade.IsChecked = !ViewModel.TradeType;
            }

            if (e.PropertyName == "PriceMode")
            {
                // Mode "0" rebuilds the panel for the current trade type by calling the matching
                // Checked handler directly with null arguments.
                if (ViewModel.PriceMode == "0")
                {
                    if (ViewModel.TradeType)
                        rbRealTimeTrade_Checked(null, null);
                    else
                        rbStayTradeTrade_Checked(null, null);
                }
                else
                {
                    //移除当前的控件
                    if (this.realTimeTrade != null)
                        this.realTimeTrade = null;
                    if (this.stayTrade != null)
                        this.stayTrade = null;

                    // Any other price mode shows no trade panel until the mode returns to "0".
                    this.brdTrade.Child = null;
                }
            }
        }

        /// <summary>
        /// 实时交易radioButtion事件
        /// </summary>
        void rbRealTimeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // Writing TradeType raises the view model's change notification, which lets
            // ViewModel_PropertyChanged sync the radio buttons.
            if (!ViewModel.TradeType)
                ViewModel.TradeType = true;
            if (ViewModel != null)
            {
                //如果有留仓交易控件存在，则remove
                if (this.stayTrade != null)
                    this.stayTrade = null;

                // Each call creates a new panel and replaces the border's child, so no earlier
                // panel instance is reused.
                this.realTimeTrade = new TradeControl_RealtimeTradeControl();
                this.brdTrade.Child = this.realTimeTrade;
            }

        }

        /// <summary>
        /// 留仓交易radioButtion事件
        /// </summary>
        private void rbStayTradeTrade_Checked(object sender, RoutedEventArgs e)
        {
            // Mirrors the real-time handler: TradeType is set false first, then a fresh stay panel
            // takes the border.
            if (ViewModel.TradeType)
                ViewModel.TradeType = false;
            if (ViewModel != null)
            {
                //如果有实时交易控件存在，则remove
                if (this.realTimeTrade != null)
                    this.realTimeTrade = null;

                this.stayTrade = new TradeControl_StayTradeControl();
                this.brdTrade.Child = this.stayTrade;
            }

        }
    }

}
