/*
 * WPF user control code-behind that only loads its paired XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.TransShell.Views.Views
{
    /// <summary>
    /// TransShellWindowFooterControl.xaml 的交互逻辑
    /// </summary>
    public partial class TransShellWindowFooterControl : UserControl
    {
        public TransShellWindowFooterControl()
        {
            // Builds the XAML-defined child elements; named parts stay null until this runs.
            InitializeComponent();
        }
    }
}
