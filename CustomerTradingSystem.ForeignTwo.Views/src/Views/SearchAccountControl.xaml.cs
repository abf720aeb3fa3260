/*
 * Code-behind for the account information panel; it only loads the XAML layout, and bindings come
 * from the DataContext.
 */
using System.Windows.Controls;

namespace CustomerTradingSystem.ForeignTwo.Views.Views
{
    /// <summary>
    /// 账户信息：卡号、账户与开户日期，"我的账户"打开账户页面
    /// </summary>
    public partial class SearchAccountControl : UserControl
    {
        public SearchAccountControl()
        {
            InitializeComponent();
        }
    }
}
