/*
 * TextBox that broadcasts through CommonViewModel on every key press, before normal key handling
 * runs.
 */
using System.Windows.Controls;
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 价格、数量输入框：键盘输入时通知行情窗口，按键不再交给行情快捷键
    /// </summary>
    public class PrecisionTextBox : TextBox
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Runs before the base handler, so the broadcast happens even if the key is later
            // handled.
            CommonViewModel.TextBoxInputBroadcast();
            base.OnPreviewKeyDown(e);
        }
    }
}
