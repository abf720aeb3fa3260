/*
 * Builds the control from its XAML and, on each Unloaded event, sets its DataContext to null so
 * the control's bindings let go of the attached object.
 */
using CustomerTradingSystem.AcctMetal.Models;
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    ///确认交易
    /// </summary>
    public partial class TradeControl_Confirm : UserControl
    {
        public TradeControl_Confirm()
        {
            InitializeComponent();

            // Attached once in the constructor, so the DataContext is cleared on every unload for
            // the life of the instance.
            this.Unloaded += new RoutedEventHandler(TradeControl_Confirm_Unloaded);
        }

        void TradeControl_Confirm_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;  //这里必须置空，否则InitializeComponent()的ElementName绑定失效，导致整个UserControl都不正常
        }
    }
}
