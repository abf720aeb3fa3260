/*
 * Loading window that adds itself to the shared GlobalValues.OpenedWindow collection when
 * constructed, removes itself on close, and shows its tip text through TipMessage.
 */
using System.Windows;
using CustomerTradingSystem.Common.Models;
namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// CTSLoadingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CTSLoadingWindow : Window
    {
        public CTSLoadingWindow()
        {
            InitializeComponent();
            // Subscribing to Closed here pairs the Add below with a Remove, so the shared list
            // drops the window once it closes.
            this.Closed += new System.EventHandler(CTSLoadingWindow_Closed);
            GlobalValues.OpenedWindow.Add(this);

        }

        void CTSLoadingWindow_Closed(object sender, System.EventArgs e)
        {
            GlobalValues.OpenedWindow.Remove(this);
        }

        public string TipMessage
        {
            get { return tbLoading.Text; }
            set
            {
                tbLoading.Text = value;
            }
        }
    }
}
