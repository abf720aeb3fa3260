/*
 * Hosts a native edit window inside WPF. The constructor stores its position and size, and
 * BuildWindowCore asks native code to create the window under the WPF parent and records its
 * handle. The keyboard-sink members then use that handle for focus and message routing.
 */
using System;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;

namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    internal class KeyGeniusHost : HwndHost, IKeyboardInputSink
    {
        int m_x;
        int m_y;
        int m_width;
        int m_height;

        IntPtr m_CurrentWnd = IntPtr.Zero;

        public KeyGeniusHost(int x, int y, int width, int height)
        {
            m_x = x;
            m_y = y;
            m_width = width;
            m_height = height;
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            IntPtr hwndWindow = NativeMethods.CreateKeyGeniusEdit(hwndParent.Handle, m_x, m_y, m_width, m_height);
            m_CurrentWnd = hwndWindow;
            return new HandleRef(this, hwndWindow);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }

        bool IKeyboardInputSink.TabInto(TraversalRequest request)
        {
            // Depends on m_CurrentWnd, which is set only once BuildWindowCore has run.
            NativeMethods.SetFocus(m_CurrentWnd);
            return true;
        }

        bool IKeyboardInputSink.TranslateAccelerator(ref System.Windows.Interop.MSG msg, System.Windows.Input.ModifierKeys modifiers)
        {
            int nRet = NativeMethods.MfcPreTranslateMessage(msg.hwnd, (uint)msg.message, (uint)msg.wParam,
                 (uint)msg.lParam, msg.pt_x, msg.pt_y, (uint)msg.time);

            // A nonzero native result tells WPF the message was consumed, while zero lets normal
            // WPF handling continue.
            return nRet != 0;
        }
    }
}
