/*
 * Code-behind for a user control whose only logic drops its data context on unload.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.Forex.Views.Views
{
    public partial class SearchStayControl_RepealConfirm : UserControl
    {
        public SearchStayControl_RepealConfirm()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Unloaded);
        }

        /// <summary>
        /// Clearing DataContext removes the bindings to whatever object the host assigned.
        /// </summary>
        void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
