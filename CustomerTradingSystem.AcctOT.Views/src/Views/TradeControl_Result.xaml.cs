/*
 * Shows the view model's Trade_ResultTipMsg in textTipMsg and draws each section marked with <red>
 * and </red> in red. The view model is read from DataContext and the message is rendered once, on
 * Loaded; Unloaded clears DataContext.
 */
namespace CustomerTradingSystem.AcctOT.Views.Views
{
    /// <summary>
    /// TradeControl_Result.xaml 的交互逻辑
    /// </summary>
	public partial class TradeControl_Result : System.Windows.Controls.UserControl
	{
        private CustomerTradingSystem.AcctOT.ViewModels.ViewModels.AcctOTViewModel ViewModel;
        public TradeControl_Result()
        {
            this.InitializeComponent();

            this.Loaded += new System.Windows.RoutedEventHandler(this.TradeControl_Result_loaded);
            this.Unloaded += new System.Windows.RoutedEventHandler(this.TradeControl_Result_Unloaded);
        }
        private void TradeControl_Result_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DataContext = null;
        }

        #region 点击确认表中的危险选项红色显示的方法

        /// <summary>
        /// 将red标记 显示为红色
        /// </summary>
        private void ChangeRedColor()
        {
            string value = ViewModel.Trade_ResultTipMsg;
            this.textTipMsg.Inlines.Clear();
            // Each pass adds the text before the first <red>, then the marked text in red (5 and 6
            // are the tag lengths), and keeps what follows </red>; e.g. "a<red>b</red>c" gives
            // "a", a red "b", then "c".
            while (value.IndexOf("<red>") >= 0)
            {
                // If a <red> has no closing tag left, everything added so far is discarded and the
                // whole message is shown as plain text, tags included.
                if (value.IndexOf("</red>") < 0)
                {
                    this.textTipMsg.Inlines.Clear();
                    this.textTipMsg.Inlines.Add(new System.Windows.Documents.Run(ViewModel.Trade_ResultTipMsg));
                    return;
                }
                int indexStart = value.IndexOf("<red>");
                int indexEnd = value.IndexOf("</red>");
                this.textTipMsg.Inlines.Add(new System.Windows.Documents.Run(value.Substring(0, indexStart)));
                this.textTipMsg.Inlines.Add(new System.Windows.Documents.Run(value.Substring(indexStart + 5, indexEnd - indexStart - 5)) { Foreground = System.Windows.Media.Brushes.Red });
                value = value.Substring(indexEnd + 6);
            }
            this.textTipMsg.Inlines.Add(new System.Windows.Documents.Run(value));
        }
        #endregion

        private void TradeControl_Result_loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel = this.DataContext as CustomerTradingSystem.AcctOT.ViewModels.ViewModels.AcctOTViewModel;
            // The message is rendered only here, so a later change to Trade_ResultTipMsg does not
            // redraw it.
            ChangeRedColor();
        }
	}
}
