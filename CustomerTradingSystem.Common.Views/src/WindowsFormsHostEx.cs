/*
 * WPF host for a Windows Forms control that activates its OwnerWindow whenever the host gains
 * keyboard focus.
 */
using System.Windows;
using System.Windows.Forms.Integration;

namespace CustomerTradingSystem.Common.Views.Views
{
    /// <summary>
    /// 承载Windows Forms控件（如安全输入控件）的宿主：控件获得焦点时激活所属窗口
    /// </summary>
    public class WindowsFormsHostEx : WindowsFormsHost
    {
        /// <summary>
        /// 所属窗口
        /// </summary>
        public Window OwnerWindow { get; set; }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Skips when no owner is set or the window is already active, so focus moves inside an
            // active window do not reactivate it.
            if (OwnerWindow != null && !OwnerWindow.IsActive)
            {
                OwnerWindow.Activate();
            }
        }
    }
}
