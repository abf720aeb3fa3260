/*
 * Code-behind for the stop-loss/take-profit cancel result view; apart from building its XAML
 * content, it only clears its DataContext when it is unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CustomerTradingSystem.AcctOT.ViewModels.ViewModels;

using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.AcctOT.Models;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.Views.Views;

namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// 止损止盈撤单Result
    /// </summary>
    public partial class SearchStayControl_RepealResult : UserControl
    {
        public SearchStayControl_RepealResult()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealResult_Unloaded);
        }

        #region Unloaded

        /// <summary>
        /// Unloaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchStayControl_RepealResult_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext drops this control's reference to its view model and
            // detaches its bindings, so a reloaded control must be given a DataContext again.
            this.DataContext = null;
        }

        #endregion
    }
}
