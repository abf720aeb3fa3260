/*
 * An order panel that builds three order tabs in code and moves one shared
 * TradeControl_StayTradeControl into whichever tab is selected, setting the ViewModel's
 * CurApply_Type to the AllApply_Type entry with the same index. The FuturesGoldViewModel is taken
 * from DataContext at load and released at unload together with the tabs and child control. Clicks
 * on the mask overlay are counted on the parent FuturesGoldControl, which calls
 * TradeControlCallBack back to update the mask's visibility.
 */
using System.ComponentModel;
using System.Windows.Controls;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System.Windows;
using CustomerTradingSystem.Common.ViewModels;


namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 下单面板
    /// </summary>
    public partial class TradeControl : UserControl
    {
        /// <summary>
        /// 下单面板切换tab页
        /// </summary>
        private TabControl tabControl;
        /// <summary>
        /// 黄金的ViewModel
        /// </summary>
        private FuturesGoldViewModel ViewModel;
        /// <summary>
        /// 是否为罚站下面的TradeControl
        /// </summary>
        private bool isPic;
        /// <summary>
        /// 挂单交易界面
        /// </summary>
        private TradeControl_StayTradeControl stayTrade;
        /// <summary>
        /// 用于下单之后的回调
        /// </summary>
        private FuturesGoldControl parent;
        /// <summary>
        /// 构造函数 用于显示tabControl
        /// </summary>
        public TradeControl(FuturesGoldControl parent)
        {
            // The tabs are built and subscribed here but put into the border only at the first
            // Loaded.
            InitializeComponent();
            this.parent = parent;
            InitTabControl();

            tabControl.SelectionChanged += tabControl_SelectionChanged;

            this.Loaded += TradeControl_Loaded;    
            this.Unloaded += TradeControl_Unloaded;
        }
        /// <summary>
        /// 带是否是罚站的构造函数
        /// </summary>
        public TradeControl(FuturesGoldControl parent, bool isPic)
        {
            InitializeComponent();
            this.parent = parent;
            InitTabControl();

            tabControl.SelectionChanged += tabControl_SelectionChanged;

            this.Loaded += TradeControl_Loaded;
            this.Unloaded += TradeControl_Unloaded;

            // Must be set before Loaded, which reads it to pick the stay-trade control variant.
            this.isPic = isPic;
        }

        /// <summary>
        /// Unsubscribes from the ViewModel and drops the parent, tabs and child control, so they
        /// are not kept by the ViewModel's event list.
        /// </summary>
        private void TradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            this.DataContext = null;

            if (parent != null)
            {
                parent = null;
            }

            if (brdTrade.Child != null)
            {
                brdTrade.Child = null;
                tabControl = null;
            }

            if (stayTrade != null)
            {
                stayTrade = null;
            }
        }
        /// <summary>
        /// 下单面板加载的时候生成
        /// </summary>
        private void TradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be a FuturesGoldViewModel here; otherwise ViewModel is null
            // and the next line throws.
            ViewModel = this.DataContext as FuturesGoldViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            //表示首次生成普通下单的TradeControl
            if (brdTrade.Child == null)
            {
                //表明是罚站界面的话 生成TradeControl_StayTradeControl
                if (isPic == true)
                {
                    // The true flag builds the pic variant of the stay-trade control.
                    stayTrade = new TradeControl_StayTradeControl(true);
                }
                else
                {//表明是普通大面板的话 生成TradeControl_StayTradeControl
                    stayTrade = new TradeControl_StayTradeControl();
                }
                // The empty border marks the first load, and the child control starts on the first
                // tab.
                brdTrade.Child = tabControl;
                //首次切换到普通下单那页的时候
                ((TabItem)tabControl.Items[0]).Content = stayTrade;
            }
        }
        /// <summary>
        /// ViewModel中属性变动时互相关闭显示
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any PriceMode other than "0" discards the tab panel and the child control; "0"
            // leaves them unchanged.
            if (e.PropertyName == "PriceMode")
            {
                if (ViewModel.PriceMode == "0")
                {//罚站下单按钮  报价黑色
                    /*Nothing*/
                }
                else
                {//大面板下单按钮  报价浅灰
                    if (stayTrade != null)
                    {
                        stayTrade = null;
                    }
                    brdTrade.Child = null;
                    tabControl = null;
                }
            }
        }
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        private void grdOverlay_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //蒙层显示为1  在罚站下单界面 罚站界面检测这个值的变动 加1
            //显示为2 提取值1
            //显示为3 加1
            parent.showNum++;
            //罚站下单界面检测到了这个值的变动 调用跟新蒙层显示的值
            parent.MaskShowNum();
        }
        /// <summary>
        /// 由parent 也就是罚站下单界面调用 来刷新蒙层显示
        /// </summary>
        public void TradeControlCallBack()
        {
            // Copies the three mask visibilities computed by the parent after its count changed.
            grdOverlay.Visibility = parent.maskShowVisible;
            maskImageOne.Visibility = parent.maskOneVisible;
            maskImageTwo.Visibility = parent.maskTwoVisible;
        }

        /// <summary>
        /// tab切换事件
        /// </summary>
        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the tabs, so only events raised by
            // the TabControl itself switch tabs.
            if (e.Source is TabControl)
            {
                //如果是点击普通下单Tab
                if (tabControl.SelectedIndex == 0)
                {
                    //离开止损挂单的Tab 把stayTrade清空 再回到普通挂单显示出来
                    TabItem tabItem = stayTrade.Parent as TabItem;
                    // The child control is detached from its current tab first, because a WPF
                    // element can have only one logical parent; selecting tab 1 then moves it
                    // there and sets AllApply_Type[1].
                    tabItem.Content = null;
                    ((TabItem)tabControl.Items[0]).Content = stayTrade;
                    ViewModel.CurApply_Type = ViewModel.AllApply_Type[0];
                }
                //如果是止损挂单Tab
                else if (tabControl.SelectedIndex == 1)
                {
                    TabItem tabItem = stayTrade.Parent as TabItem;
                    tabItem.Content = null;
                    ((TabItem)tabControl.Items[1]).Content = stayTrade;
                    ViewModel.CurApply_Type = ViewModel.AllApply_Type[1];
                }
                else
                {//条件挂单tab
                    TabItem tabItem = stayTrade.Parent as TabItem;
                    tabItem.Content = null;
                    ((TabItem)tabControl.Items[2]).Content = stayTrade;
                    ViewModel.CurApply_Type = ViewModel.AllApply_Type[2];
                }
            }
        }
        /// <summary>
        /// 初致化tabControl
        /// </summary>
        private void InitTabControl()
        {
            // Tab order matters: indexes 0, 1 and 2 are matched to AllApply_Type entries by the
            // same index when switching tabs.
            tabControl = new TabControl();
            TabItem t1 = new TabItem();
            t1.Header = "普通委托";
            t1.FontSize = 14;
            t1.Cursor = System.Windows.Input.Cursors.Hand;
            t1.Width = 100;
            tabControl.Items.Add(t1);

            TabItem t2 = new TabItem();
            t2.Header = "止损委托";
            t2.FontSize = 14;
            t2.Cursor = System.Windows.Input.Cursors.Hand;
            t2.Width = 100;
            tabControl.Items.Add(t2);

            TabItem t3 = new TabItem();
            t3.Header = "条件委托";
            t3.FontSize = 14;
            t3.Cursor = System.Windows.Input.Cursors.Hand;
            t3.Width = 100;
            tabControl.Items.Add(t3);
        }
    }
}
