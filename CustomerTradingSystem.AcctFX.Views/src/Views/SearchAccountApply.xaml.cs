/*
 * Puts keyboard focus in the amount text box as soon as the control loads, so typing starts there
 * without a click.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.AcctFX.Views.Views
{
    /// <summary>
    /// 资金申领（模拟账户）
    /// </summary>
    public partial class SearchAccountApply : UserControl
    {
        public SearchAccountApply()
        {
            InitializeComponent();
            Loaded += SearchAccountApply_Loaded;
        }

        private void SearchAccountApply_Loaded(object sender, RoutedEventArgs e)
        {
            textAmount.Focus();
        }
    }
}
