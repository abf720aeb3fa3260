/*
 * A user control with no behaviour beyond its markup, except that it sets DataContext to null when
 * unloaded, which detaches its bindings from the bound object.
 */
#region

using System.Windows;
using System.Windows.Controls;

#endregion

namespace CustomerTradingSystem.AcctFX.Views.Views
{
	/// <summary>
	/// SearchStayControl_RepealConfirm.xaml 的交互逻辑
	/// </summary>
	public partial class SearchStayControl_RepealConfirm : UserControl
	{
		public SearchStayControl_RepealConfirm()
		{
			InitializeComponent();
			Unloaded += SearchStayControl_RepealConfirm_Unloaded;
		}

		private void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
		{
			DataContext = null;
		}
	}
}
