using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.FuturesGold.ViewModels.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// ListQuoteControl.xaml 的交互逻辑
    /// </summary>
    public partial class ListQuoteControl : UserControl
    {
        /// <summary>
        /// Set only on Loaded and cleared on Unloaded, so it is null outside that window even when
        /// a DataContext exists.
        /// </summary>
        FuturesGoldViewModel ViewModel;
        public ListQuoteControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ListQuoteControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ListQuoteControl_Unloaded);
        }

        void ListQuoteControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Dropping both references on unload lets the control release the view model it was
            // bound to.
            ViewModel = null;
            this.DataContext = null;
        }

        void ListQuoteControl_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel = this.DataContext as FuturesGoldViewModel;
        }
    }
}
