/*
 * Shows a cancellation result bound through DataContext and sets DataContext to null on unload, so
 * the detached control no longer holds the bound object.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 撤单结果
    /// </summary>
    public partial class SearchStayControl_RepealResult : UserControl
    {
        public SearchStayControl_RepealResult()
        {
            InitializeComponent();
            Unloaded += SearchStayControl_RepealResult_Unloaded;
        }

        private void SearchStayControl_RepealResult_Unloaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }
    }
}
