/*
 * Shows the result of cancelling stay orders. On load it shows either a single result line or a
 * batch tips panel, depending on the flag given to the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomerTradingSystem.FuturesGold.Views.Views
{
    public partial class SearchStayControl_RepealResult : UserControl
    {
        /// <summary>
        /// Read only in Loaded, so changing it after load has no visible effect.
        /// </summary>
        public bool IsShowTipsInBatch { get; set; }
        public SearchStayControl_RepealResult(bool isShowTipsInBatch)
        {
            IsShowTipsInBatch = isShowTipsInBatch;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Loaded);
            this.Unloaded += new RoutedEventHandler(SearchStayControl_RepealConfirm_Unloaded);
        }

        void SearchStayControl_RepealConfirm_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext on unload drops the result bindings.
            this.DataContext = null;
        }

        void SearchStayControl_RepealConfirm_Loaded(object sender, RoutedEventArgs e)
        {
            // The tips panel starts Collapsed; in a batch it takes the single result line's place,
            // and this never switches back.
            if (IsShowTipsInBatch)
            {
                tipsInBatch.Visibility = Visibility.Visible;
                tbResult.Visibility = Visibility.Collapsed;
            }
        }
    }
}
