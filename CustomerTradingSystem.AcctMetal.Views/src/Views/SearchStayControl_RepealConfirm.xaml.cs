/*
 * Builds the control from its XAML and, each time the control is unloaded, sets its DataContext to
 * null so its bindings stop pointing at whatever object was attached.
 */
using CustomerTradingSystem.AcctMetal.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;
using System.Windows;
using System.Windows.Controls;
using CustomerTradingSystem.Common.ViewModels;


namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// 当前委托-撤单对话框
    /// </summary>
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();

            // Subscribed once per instance here, so the clear runs on every unload of the same
            // control.
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Unloaded);

        }

        void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;  //这里必须置空，否则InitializeComponent()的ElementName绑定失效，导致整个UserControl都不正常
        }
    }
}
