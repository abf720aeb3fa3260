/*
 * Runs the accrual trade input panel against MetalAccrualViewModel. Its captions and unit switch
 * between entry by amount and entry by quantity, a minimum-unit hint shows while the amount box
 * has focus, and the view model computes the total when focus leaves. Loaded hooks the view
 * model's PropertyChanged, creates a stopped five-second timer, resets the input without touching
 * the product and sets the captions. The handler reacts to focus requests, reset requests and
 * accrual-type changes. Unloaded unhooks the handler, stops the timer and clears DataContext. The
 * fee button starts the timer and stays non-clickable until its first tick.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.MetalAccrual.ViewModels.ViewModels;
using CustomerTradingSystem.MetalAccrual.Models;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.MetalAccrual.Views.Views
{
    /// <summary>
    /// MetalAccrualTradeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TradeControl_AccrualTradeControl : UserControl
    {
        private MetalAccrualViewModel ViewModel;
        /// <summary>
        /// Cooldown in seconds before the fee button becomes clickable again.
        /// </summary>
        private double m_RepFreLimit_FreeTime = 5;             // 免息刷新时间(单位：秒)
        private DispatcherTimer m_TabFreeTimer;
        public TradeControl_AccrualTradeControl()
        {
            InitializeComponent();
            Loaded += TradeControl_AccrualTradeControl_Loaded;
            Unloaded += TradeControl_AccrualTradeControl_Unloaded;
        }

        /// <summary>
        /// The view model can outlive this control, so the handler must be removed here or the view
        /// model keeps the control and keeps driving it.
        /// </summary>
        private void TradeControl_AccrualTradeControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel = null;
            }
            if (m_TabFreeTimer != null)
            {
                m_TabFreeTimer.Stop();
                m_TabFreeTimer = null;
            }
            DataContext = null;
        }

        private void TradeControl_AccrualTradeControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = DataContext as MetalAccrualViewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // This DispatcherTimer constructor starts the timer immediately, so the following Stop
            // keeps it idle until the fee button is clicked.
            m_TabFreeTimer = new DispatcherTimer(TimeSpan.FromSeconds(m_RepFreLimit_FreeTime), DispatcherPriority.Normal, TabFreeTimer_Tick, Dispatcher);
            m_TabFreeTimer.Stop();
            Reset(false);

            OnChangeAccrualType();
        }

        /// <summary>
        /// Focus requests act only when their flag is true, while Trade_Reset resets on either
        /// value: true also resets the product, false does not.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Trade_TransAmtFocus")
            {
                if (ViewModel.Trade_TransAmtFocus)
                {
                    txtAmt.Focus();
                }
            }
            if (e.PropertyName == "Trade_Reset")
            {
                if (ViewModel.Trade_Reset)
                {
                    Reset(true);
                }
                else
                {
                    Reset(false);
                }
            }
            if (e.PropertyName == "Trade_TransCodeFocus")
            {
                if (ViewModel.Trade_TransCodeFocus)
                {
                    txtCode.Focus();
                }
            }
            if (e.PropertyName == "AccrualType")
            {
                OnChangeAccrualType();
            }

        }

        /// <summary>
        /// Both branches show the total panel and swap only the captions and unit. The amount and
        /// total are cleared because a number typed in one mode means something else in the other.
        /// </summary>
        private void OnChangeAccrualType()
        {
            if (ViewModel.AccrualType == E_AccrualType.ByAmount)
            {// 积存金额
                txtAmtCaption.Text = "积存金额：";
                tbCaption_TotalPrice.Text = "积存份额：";
                txtAmtCaptionTell.Text = ViewModel.Trade_CurrName;
                spTrade_TotalPrice.Visibility = Visibility.Visible;
            }
            else
            {// 积存份额
                txtAmtCaption.Text = "积存份额：";
                tbCaption_TotalPrice.Text = "积存金额：";
                txtAmtCaptionTell.Text = ViewModel.PreciousGoldUnit;

                spTrade_TotalPrice.Visibility = Visibility.Visible;
            }
            ViewModel.Trade_TransAmt = string.Empty;
            ViewModel.Trade_TotalPrice = string.Empty;
        }

        /// <summary>
        /// 重置交易界面
        /// </summary>
        /// <param name="isResetProduct"></param>
        public void Reset(bool isResetProduct)
        {
            // The product is reset only when the caller asks and the flag allows it; the flag is
            // set back to true at the end, so clearing it skips only the next product reset.
            if (isResetProduct && ViewModel.isSmallModeResetProduct)
            {
                ViewModel.ResetProduct();
            }

            // The trade price is refreshed from the currently selected product on every reset.
            ViewModel.AccrualTrade_TradePrice = ViewModel.RealtimeTrade_GetTradePrice(ViewModel.Trade_SelectedProduct);
            ViewModel.Trade_TransAmt = string.Empty;
            ViewModel.Trade_TotalPrice = string.Empty;
            ViewModel.Trade_TransCode = string.Empty;
            ViewModel.Average_AccrualVisibility = Visibility.Visible;
            ViewModel.isSmallModeResetProduct = true;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btRest_Click(object sender, RoutedEventArgs e)
        {
            // 切换产品
            Reset(true);
        }

        private void txtAmt_GotFocus(object sender, RoutedEventArgs e)
        {
            spTradeTip.Visibility = Visibility.Visible;
            if (ViewModel.AccrualType == E_AccrualType.ByAmount)
            {
                // A value that fails to parse becomes 0: with all three unparsable, the market
                // value is 0, and 0 >= 0 picks the longer message showing a market price of 0.
                double minAmt, price, amtMingm;
                double.TryParse(ViewModel.Trade_MinAmt, out minAmt);
                double.TryParse(ViewModel.Trade_currentPrice, out price);
                double.TryParse(ViewModel.Trade_activeAmtMingm, out amtMingm);
                decimal factAmt = (decimal)price * (decimal)amtMingm;
                // Example: a price of 485.37 and a minimum of 0.1 units give 48.537. With a
                // minimum amount of 40 the value is rounded up to 49 and shown as the market
                // price; with a minimum amount of 50 the shorter text is shown.
                if (factAmt >= (decimal)minAmt)
                {
                    factAmt = Math.Ceiling(factAmt);
                    txtTradeTip.Text = string.Format("（最小业务单位：{0}{1}，（市价{2}{3}）；\n 最低追加金额：{4}{5}）", ViewModel.Trade_activeAmtMingm, ViewModel.PreciousGoldUnit, factAmt, ViewModel.Trade_CurrName, ViewModel.Trade_Step, ViewModel.Trade_CurrName);
                }
                else
                {
                    txtTradeTip.Text = string.Format("（最小业务单位：{0}{1}，最低追加金额：{2}{3}）", ViewModel.Trade_MinAmt, ViewModel.Trade_CurrName, ViewModel.Trade_Step, ViewModel.Trade_CurrName);
                }
            }
            else
            {
                txtTradeTip.Text = string.Format("（最小克数：{0}{1} 最低追加克数：{2}{3}）", ViewModel.Trade_MinQty, ViewModel.PreciousGoldUnit, ViewModel.Trade_StepQty, ViewModel.PreciousGoldUnit);
            }
        }

        private void txtAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                // The shared querying flag is set to "1" before the request; by amount the total
                // price is computed, otherwise the total amount.
                MetalAccrualValues.IsQueryingTotalPrice = "1";
                if (ViewModel.AccrualType == E_AccrualType.ByAmount)
                    ViewModel.RealtimeTrade_CalculateTotalPrice(ViewModel.Trade_TransAmt, ViewModel.Trade_SelectedProduct.productID);
                else
                    ViewModel.RealtimeTrade_CalculateTotalAmount(ViewModel.Trade_TransAmt, ViewModel.Trade_SelectedProduct.productID);
            }
            spTradeTip.Visibility = Visibility.Hidden;
        }

        #region 业务逻辑

        /// <summary>
        /// The prefix identifies this control's entries in the runtime log.
        /// </summary>
        private void WriteRuntimeLog(string msg)
        {
            LogHelper.WriteRuntimeLog("[TradeControl_AccrualTradeControl] " + msg);
        }

        private void searchAverage_Accrual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ViewModel.Average_AccrualVisibility = Visibility.Hidden;
            gridAverage_AccrualResult.Visibility = Visibility.Hidden;
            gridAverage_AccrualLoading.Visibility = Visibility.Visible;
            // Posting the query at Background priority lets the loading grid render first.
            // GetAvgPrice then runs on the UI thread, and a false result shows the query link
            // again so the user can retry.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if(!ViewModel.GetAvgPrice(ViewModel.Trade_SelectedProduct.productID))
                {
                    ViewModel.Average_AccrualVisibility = Visibility.Visible;
                }
                gridAverage_AccrualResult.Visibility = Visibility.Visible;
                gridAverage_AccrualLoading.Visibility = Visibility.Hidden;
                
            }), DispatcherPriority.Background);
        }
        #endregion


        /// <summary>
        /// tb点击免息触发事件;
        /// 免息刷新时间(单位：秒):m_RepFreLimit_FreeTime
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MetalAccrualFee_Click(object sender, RoutedEventArgs e)
        {
            // The fee request is sent, then the button is swapped for its non-clickable version
            // until the timer's first tick.
            ViewModel.OnTradeFee(1);
            m_TabFreeTimer.Start();        // 执行免息刷新倒计时
            gdFeeClickable.Visibility = Visibility.Hidden;
            gdFeeUnClickable.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// 免息选项卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabFreeTimer_Tick(object sender, EventArgs e)
        {
            // The tick restores the clickable button and stops the timer, so it fires once per
            // click.
            gdFeeClickable.Visibility = Visibility.Visible;
            gdFeeUnClickable.Visibility = Visibility.Hidden;
            m_TabFreeTimer.Stop();
        }
    }
}
