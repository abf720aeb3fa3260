/*
 * Limits how often the user may switch tabs in the wrapped TabControl. Each selection change of
 * the tab control itself is counted, and a repeating timer clears the count every configured
 * window. When the count passes the limit, LimitClick disables the tabs and shows an overlay with
 * a per-second countdown. A second timer lifts the lock after the configured lock time and
 * restarts counting. The limits are read from GlobalValues.RepClickLimit on each load, the timers
 * exist only when that setting turns control on, and unload stops and drops them.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Models;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// ClickLimitTabControl.xaml 的交互逻辑
    /// </summary>
    public partial class ClickLimitTabControl : UserControl
    {
        private int m_TabSelectionCount; //Tab切换次数
        private DispatcherTimer m_TabSelectionTimer; //Tab切换记数定时器
        private DispatcherTimer m_TabFreeTimer; //禁用Tab控件定时器
        private DispatcherTimer m_TabRemainTimer; //剩余时间定时器
        /// <summary>
        /// Counts down once per second during a lock, starting at m_RepFreLimit_FreeTime.
        /// </summary>
        private double m_RemainTime;//剩余时间
        private bool isControl; //是否需要进行访问控制

        /// <summary>
        /// Gives callers the inner tabControl declared in the XAML.
        /// </summary>
        public TabControl TabContrl
        {
            get
            {
                return tabControl;
            }
        }

        /// <summary>
        /// 时间间隔(单位：秒)
        /// </summary>
        private double m_RepFreLimit_CalTime = 60;

        /// <summary>
        /// 数量
        /// </summary>
        private int m_RepFreLimit_ClickCount = 10;

        /// <summary>
        /// 禁用取得的时间(单位：秒)
        /// </summary>
        private double m_RepFreLimit_FreeTime = 30;

        /// <summary>
        /// 构造
        /// </summary>
        public ClickLimitTabControl()
        {
            InitializeComponent();
            Loaded += ClickLimitTabControl_Loaded;
            Unloaded += new RoutedEventHandler(ClickLimitTabControl_Unloaded);
        }

        /// <summary>
        /// 载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ClickLimitTabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every load, so GlobalValues.RepClickLimit must be set before the control is
            // loaded for it to take effect.
            InitControlConfig(); //初始化控件配置
            tabControl.SelectionChanged += new SelectionChangedEventHandler(tabControl_SelectionChanged);
        }

        /// <summary>
        /// 卸载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ClickLimitTabControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a new delegate for the same method and instance detaches the handler added
            // in Loaded; the timers are recreated by InitTimer on the next load.
            tabControl.SelectionChanged -= new SelectionChangedEventHandler(tabControl_SelectionChanged);
            if (m_TabSelectionTimer != null)
            {
                m_TabSelectionTimer.Stop();
                m_TabSelectionTimer = null;
            }
            if (m_TabFreeTimer != null)
            {
                m_TabFreeTimer.Stop();
                m_TabFreeTimer = null;
            }
            if (m_TabRemainTimer != null)
            {
                m_TabRemainTimer.Stop();
                m_TabRemainTimer = null;
            }
        }

        void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the tabs, such as lists or
            // combo boxes; the OriginalSource check counts only the tab control's own switches.
            if (isControl && e.OriginalSource == tabControl)
            {
                m_TabSelectionCount++;
                // Strictly greater: with a limit of 10, the 11th switch inside one window triggers
                // the lock.
                if (m_TabSelectionCount > m_RepFreLimit_ClickCount) //判断是否已经超过控制值
                {
                    LimitClick(true);
                }
            }
        }

        /// <summary>
        /// 初始化控件设置
        /// </summary>
        private void InitControlConfig()
        {
            // Expected as three '|'-separated parts: window seconds, switch count and lock
            // seconds, e.g. "60|10|30"; a first part of "-1", a different part count, or an empty
            // setting leaves control off.
            if (!string.IsNullOrEmpty(GlobalValues.RepClickLimit))
            {
                //获取访问控制值
                string[] values = GlobalValues.RepClickLimit.Split(new char[] { '|' });
                if (values.Length == 3 && values[0] != "-1") //需要进行控制
                {
                    isControl = true;
                    // A failed TryParse writes 0 into the field, so the default is assigned again.
                    if (!double.TryParse(values[0], out m_RepFreLimit_CalTime))
                    {
                        m_RepFreLimit_CalTime = 60;
                    }
                    if (!int.TryParse(values[1], out m_RepFreLimit_ClickCount))
                    {
                        m_RepFreLimit_ClickCount = 10;
                    }
                    if (!double.TryParse(values[2], out m_RepFreLimit_FreeTime))
                    {
                        m_RepFreLimit_FreeTime = 30;
                    }
                }
            }
            if (isControl)
            {
                InitTimer(); //初始化计时器
            }
        }

        #region Timer

        /// <summary>
        /// 初始化计时器
        /// </summary>
        private void InitTimer()
        {
            // Fixed windows: the count is cleared every m_RepFreLimit_CalTime seconds from start,
            // whenever the switches happened.
            m_TabSelectionTimer = new DispatcherTimer(TimeSpan.FromSeconds(m_RepFreLimit_CalTime),
                 DispatcherPriority.Normal, new EventHandler(TabSelectionTimer_Tick), this.Dispatcher);
            m_TabSelectionTimer.Start();

            m_TabFreeTimer = new DispatcherTimer(TimeSpan.FromSeconds(m_RepFreLimit_FreeTime),
                 DispatcherPriority.Normal, new EventHandler(TabFreeTimer_Tick), this.Dispatcher);
            // Lock and countdown timers stay idle until LimitClick starts them.
            m_TabFreeTimer.Stop();

            m_TabRemainTimer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Normal, new EventHandler(TabRemainTimer_Tick), this.Dispatcher);
            m_TabRemainTimer.Stop();
        }

        /// <summary>
        /// Tab切换计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabSelectionTimer_Tick(object sender, EventArgs e)
        {
            m_TabSelectionCount = 0;
        }

        /// <summary>
        /// 解除Tab控件禁用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabFreeTimer_Tick(object sender, EventArgs e)
        {
            LimitClick(false);
        }

        /// <summary>
        /// 剩余时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabRemainTimer_Tick(object sender, EventArgs e)
        {
            // Post-decrement shows the value and then lowers it: with a lock time of 30, the text
            // reads 30 at lock, then 29, 28 and so on each second.
            tbFreeTip.Text = "您的查询操作过于频繁，请在" + m_RemainTime-- + "秒后再尝试。";
        }

        #endregion

        /// <summary>
        /// 访问限制
        /// </summary>
        /// <param name="isLimit">true:开始限制;false:解除限制</param>
        private void LimitClick(bool isLimit)
        {
            if (isLimit)
            {
                this.tabControl.IsEnabled = false;
                this.gridOverlay.Visibility = Visibility.Visible;
                // Counting pauses during the lock; the count is cleared so the next window starts
                // from zero.
                m_TabSelectionTimer.Stop();
                m_TabSelectionCount = 0;
                m_TabFreeTimer.Start();
                m_TabRemainTimer.Start();
                // Set before the direct tick so the tip shows the full lock time at once instead
                // of after the first second.
                m_RemainTime = m_RepFreLimit_FreeTime;
                TabRemainTimer_Tick(null, null);
            }
            else
            {
                this.tabControl.IsEnabled = true;
                this.gridOverlay.Visibility = Visibility.Collapsed;
                m_TabFreeTimer.Stop();
                m_TabRemainTimer.Stop();
                // Starting the stopped timer begins a fresh counting window at the moment of
                // unlock.
                m_TabSelectionTimer.Start();
            }
        }
    }
}
