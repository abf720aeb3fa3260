#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Views
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Threading;

    using CustomerTradingSystem.Common.Models;
    using CustomerTradingSystem.Common.ViewModels;
    using CustomerTradingSystem.Common.Views.Views;
    using CustomerTradingSystem.TransShell.Views.Services;
    using CustomerTradingSystem.TransShell.ViewModels.ViewModels;

    /// <summary>
    /// TransShell_WebBrowserControl.xaml 的交互逻辑
    /// </summary>
    public partial class TransShell_WebBrowserControl : System.Windows.Controls.UserControl
    {
    }
}

#pragma warning restore 1591
