#pragma warning disable 1591

namespace CustomerTradingSystem.TransShell.Views.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using CustomerTradingSystem.Common.Models;

    /// <summary>
    /// Security_PasswordChangeControl.xaml 的交互逻辑
    /// </summary>
    public partial class Security_PasswordChangeControl : UserControl
    {

    }
}

#pragma warning restore 1591
