/*
 * Hosts the two-way RMB trading page and switches it between list quotes with a trade area and
 * tile quotes without one. Two radio buttons and the view model's PriceMode string mirror each
 * other. Checking a button lays out the panels through ChangePicMode and writes "0" or "1" back,
 * while a PriceMode change re-checks the matching button. Handlers are attached on Loaded and
 * detached on Unloaded.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.ForeignTwo.ViewModels.ViewModels;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 人民币双向宝交易页面：报价（列表/图块）、查询、列表模式下的交易区
    /// </summary>
    public partial class ForeignTwoControl : UserControl
    {
        /// <summary>
        /// Cached from DataContext on Loaded and cleared on Unloaded. The radio handlers
        /// dereference it, so they are attached only after it is known to be non-null.
        /// </summary>
        private ForeignTwoViewModel ViewModel;

        public ForeignTwoControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ForeignTwoControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ForeignTwoControl_Unloaded);
        }

        private void ForeignTwoControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as ForeignTwoViewModel;
            // Without a ForeignTwoViewModel no handlers are attached, and the panels keep their
            // XAML layout.
            if (ViewModel == null)
            {
                return;
            }
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            rbListModeChange.Checked += new RoutedEventHandler(rbListModeChange_Checked);
            rbPicModeChange.Checked += new RoutedEventHandler(rbPicModeChange_Checked);
            // Runs after the Checked handlers are attached, so checking a button here also applies
            // the layout. Any PriceMode other than "1", including "0" or null, selects list mode.
            if (ViewModel.PriceMode == "1")
            {
                rbPicModeChange.IsChecked = true;
            }
            else
            {
                rbListModeChange.IsChecked = true;
            }
        }

        private void ForeignTwoControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing newly created delegates works because delegate equality compares target and
            // method, so each later Loaded re-attaches without doubling handlers.
            rbListModeChange.Checked -= new RoutedEventHandler(rbListModeChange_Checked);
            rbPicModeChange.Checked -= new RoutedEventHandler(rbPicModeChange_Checked);
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= new PropertyChangedEventHandler(ViewModel_PropertyChanged);
                ViewModel = null;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "PriceMode")
            {
                // Setting IsChecked on a button that is already checked raises no Checked event,
                // which ends the round trip started when a Checked handler writes PriceMode.
                if (ViewModel.PriceMode == "1")
                {
                    rbPicModeChange.IsChecked = true;
                }
                else
                {
                    rbListModeChange.IsChecked = true;
                }
            }
        }

        private void rbListModeChange_Checked(object sender, RoutedEventArgs e)
        {
            // The layout is switched before PriceMode is written, so a PropertyChanged raised by
            // that write finds the panels already in place.
            ChangePicMode(0);
            ViewModel.PriceMode = "0";
        }

        private void rbPicModeChange_Checked(object sender, RoutedEventArgs e)
        {
            ChangePicMode(1);
            ViewModel.PriceMode = "1";
        }

        /// <summary>
        /// 图块模式在图块上交易，不显示交易区；列表模式显示交易区
        /// </summary>
        private void ChangePicMode(int picMode)
        {
            if (picMode == 1)
            {
                listQuoteControl.Visibility = Visibility.Collapsed;
                picQuoteControl.Visibility = Visibility.Visible;
                // Dropping the content releases the TradeControl, so switching back to list mode
                // builds a new one.
                scrollviewrTrade.Content = null;
                scrollviewrTrade.Visibility = Visibility.Collapsed;
            }
            else
            {
                listQuoteControl.Visibility = Visibility.Visible;
                picQuoteControl.Visibility = Visibility.Collapsed;
                scrollviewrTrade.Visibility = Visibility.Visible;
                // The trade area is created lazily and reused while it stays in place, so repeated
                // list-mode checks do not reset it.
                if (scrollviewrTrade.Content == null)
                {
                    scrollviewrTrade.Content = new TradeControl();
                }
            }
        }
    }
}
