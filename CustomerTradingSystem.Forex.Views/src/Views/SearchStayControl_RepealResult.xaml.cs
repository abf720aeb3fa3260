/*
 * Shows a repeal-order result and sets DataContext to null on Unloaded, so the view drops its
 * bindings and its reference to the data object once it leaves the tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.Forex.Views.Views
{
    /// <summary>
    /// 撤销挂单结果
    /// </summary>
    public partial class SearchStayControl_RepealResult : UserControl
    {
        public SearchStayControl_RepealResult()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealResult_Unloaded);
        }

        void SearchStayControl_RepealResult_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
