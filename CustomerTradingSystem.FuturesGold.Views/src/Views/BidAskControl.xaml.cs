/*
 * Shows the five-level bid and ask quote of the futures gold product picked in the combo box, and
 * turns a click on a price cell into order input for the shared FuturesGoldViewModel. The
 * control's DataContext is the Quote for the selected product, refreshed on load and whenever the
 * selection changes. When PriceMode is "0", a click takes its price from the clicked cell's name.
 * It then either fills the order fields (Trade) or, on a double click within 300 ms, places the
 * order at once (FastTrade). The overlay grid and mask image follow visibility values held by the
 * parent FuturesGoldControl.
 */
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.FuturesGold.Models;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// BidAskControl.xaml 的交互逻辑
    /// </summary>
    public partial class BidAskControl : UserControl
    {
        /// <summary>
        /// Quick-order click counter: a second click before the 300 ms timer resets it makes the
        /// count even and fires the order.
        /// </summary>
        int mouseDownNum;
        /// <summary>
        /// Quote for the selected product, also used as DataContext; while it is null a price click
        /// shows Trade_Error1 instead of trading.
        /// </summary>
        CustomerTradingSystem.FuturesGold.Models.Quote m_Quote;
        FuturesGoldControl parent;

        public BidAskControl(FuturesGoldControl parent)
        {
            InitializeComponent();
            this.parent = parent;
            this.Loaded += new RoutedEventHandler(BidAskControl_Loaded);
            this.Unloaded += new RoutedEventHandler(BidAskControl_Unloaded);
        }

        void BidAskControl_Unloaded(object sender, RoutedEventArgs e)
        {
            m_Quote = null;
            if (parent != null)
            {
                parent = null;
            }
            this.DataContext = null;
            // Removed here and added again in Loaded, so a control that is unloaded and loaded
            // again keeps a single subscription.
            cbTradeProduct.SelectionChanged -= new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);
        }

        void BidAskControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo box gets the view model as its own DataContext because the control's
            // DataContext is replaced by the Quote just below.
            cbTradeProduct.DataContext = ViewModel;
            cbTradeProduct.SelectionChanged += new SelectionChangedEventHandler(cbTradeProduct_SelectionChanged);

            if (cbTradeProduct.SelectedItem != null && ViewModel != null)
            {
                // The quote is found by Trade_SelectedProduct's prodcode, not by the combo box's
                // SelectedItem object.
                m_Quote = ViewModel.GetFuturesGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                this.DataContext = m_Quote;
            }
        }

        void cbTradeProduct_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (cbTradeProduct.SelectedItem != null && ViewModel != null)
            {
                m_Quote = ViewModel.GetFuturesGoldQuoteByID(ViewModel.Trade_SelectedProduct.prodcode);
                this.DataContext = m_Quote;
            }
        }

        private FuturesGoldViewModel ViewModel
        {
            get
            {
                // Resolved on every access from ModuleManager.ModuleDic under the FUTURESGOLD key;
                // the cast throws if that entry is not a FuturesGoldModuleService.
                return ((CustomerTradingSystem.FuturesGold.Views.Services.FuturesGoldModuleService)ModuleManager.ModuleDic[ModuleName.FUTURESGOLD.ToString()]).FuturesGoldViewModel;
            }
        }

        private void BidAsk_MouseDown(object sender, RoutedEventArgs e)
        {
            // Price clicks do nothing unless PriceMode is "0".
            if (ViewModel.PriceMode == "0")
            {
                TextBlock t = sender as TextBlock;
                string s = t.Name;
                string stayTransPrice = string.Empty;
                // Side code: 10 for ask cells, 20 when the clicked TextBlock's name contains
                // "bid".
                int orient = 10;
                if (s.Contains("bid"))
                {
                    orient = 20;
                }
                if (m_Quote == null)
                {
                    CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                    return;
                }
                // Cells are matched by substring of the TextBlock name and later checks overwrite
                // earlier ones, e.g. a name containing "bid1" takes m_Quote.bid1; a name matching
                // none leaves the price empty.
                if (s.Contains("ask5"))
                {
                    stayTransPrice = m_Quote.ask5;
                }
                if (s.Contains("ask4"))
                {
                    stayTransPrice = m_Quote.ask4;
                }
                if (s.Contains("ask3"))
                {
                    stayTransPrice = m_Quote.ask3;
                }
                if (s.Contains("ask2"))
                {
                    stayTransPrice = m_Quote.ask2;
                }
                if (s.Contains("ask1"))
                {
                    stayTransPrice = m_Quote.ask1;
                }
                if (s.Contains("bid1"))
                {
                    stayTransPrice = m_Quote.bid1;
                }
                if (s.Contains("bid2"))
                {
                    stayTransPrice = m_Quote.bid2;
                }
                if (s.Contains("bid3"))
                {
                    stayTransPrice = m_Quote.bid3;
                }
                if (s.Contains("bid4"))
                {
                    stayTransPrice = m_Quote.bid4;
                }
                if (s.Contains("bid5"))
                {
                    stayTransPrice = m_Quote.bid5;
                }
                // Flag 2 only fills the order form through Trade; any other flag goes through the
                // double-click quick-order path.
                if (ViewModel.TradeWay_Flag == 2)
                {
                    // With type_num 1 the side code moves to 21 for bid and 11 for ask.
                    if (ViewModel.CurApply_Type.type_num == 1)
                    {
                        //止损下单
                        if (s.Contains("bid"))
                        {
                            orient = 21;
                        }
                        else if (s.Contains("ask"))
                        {
                            orient = 11;
                        }
                    }
                    Trade(orient, stayTransPrice);
                }
                else
                {
                    //快速下单代码
                    mouseDownNum++;
                    // Each click makes its own timer, which stops itself and resets the counter
                    // 300 ms after it starts, so a lone click never trades.
                    DispatcherTimer timer = new DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
                    timer.Tick += (ts, ee) => { timer.IsEnabled = false; mouseDownNum = 0; };
                    timer.IsEnabled = true;
                    // Trace: a first click sets the count to 1 (odd, so it waits); a second within
                    // 300 ms makes it 2, stops this timer, resets to 0 and trades.
                    if (mouseDownNum % 2 == 0)
                    {
                        timer.IsEnabled = false;
                        mouseDownNum = 0;
                        // In quick order, flag 1 shifts the side code to 21 for bid or 11 for ask,
                        // as type_num 1 does above.
                        if (ViewModel.TradeWay_Flag == 1)
                        {
                            //止损下单
                            if (s.Contains("bid"))
                            {
                                orient = 21;
                            }
                            else if (s.Contains("ask"))
                            {
                                orient = 11;
                            }
                        }
                        FastTrade(orient, stayTransPrice);
                    }
                }
            }
        }

        private void FastTrade(int Trade_Orientation, string stayTransPrice)
        {
            if (ViewModel.Trade_SelectedProduct == null)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                return;
            }
            ViewModel.Trade_Orientation = Trade_Orientation;
            // A price of "--" shows Trade_Error3 and places nothing, though the orientation set
            // above stays on the view model.
            if ("--" == stayTransPrice)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error3);
                return;
            }
            ViewModel.Trade_StayTransPrice = stayTransPrice;
            // Submission is left to ViewModel.Trade, using the orientation and price set just
            // above.
            ViewModel.Trade();
        }
        private void Trade(int Trade_Orientation, string stayTransPrice)
        {
            if (ViewModel.Trade_SelectedProduct == null)
            {
                CTSMessageBox.Show(FuturesGoldTipMessages.Trade_Error1);
                return;
            }
            ViewModel.Trade_Orientation = Trade_Orientation;
            ViewModel.Trade_StayTransPrice = stayTransPrice;
            // The clicked price goes into both price and trigger price; nothing is submitted here.
            ViewModel.Trade_TriggerPrice = stayTransPrice;
        }

        private void grdOverlay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Depends on the parent passed to the constructor, which Unloaded sets to null.
            parent.showNum++;
            parent.MaskShowNum();
        }

        public void BidAskCallBack()
        {
            // Copies the parent's current mask visibilities onto this control's overlay grid and
            // third mask image.
            grdOverlay.Visibility = parent.maskShowVisible;
            maskImageThree.Visibility = parent.maskThreeVisible;
        }
    }
}
