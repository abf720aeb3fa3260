/*
 * Code-behind that puts keyboard focus in the textAmount element once the view has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CustomerTradingSystem.AcctMetal.Views.Views
{
    /// <summary>
    /// SearchAccountApply.xaml 的交互逻辑
    /// </summary>
    public partial class SearchAccountApply
    {
        public SearchAccountApply()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchAccountApplyControl_Loaded);
        }

        private void SearchAccountApplyControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is set in Loaded rather than the constructor, because before then the element
            // is not yet in a visual tree.
            textAmount.Focus();
        }
    }
}
