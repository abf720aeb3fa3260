/*
 * Code-behind for the raised temporary limit result. It only loads its XAML and sets the
 * DataContext to null on Unloaded to drop its bindings.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    /// <summary>
    /// 调高临时限额结果
    /// </summary>
    public partial class UpLimitControl_Result : UserControl
    {
        public UpLimitControl_Result()
        {
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(UpLimitControl_Result_Unloaded);
        }

        void UpLimitControl_Result_Unloaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = null;
        }
    }
}
