/*
 * Hosts the native chart area inside WPF and switches what it shows. BuildWindowCore gets an
 * initial window from native code under the WPF parent. Each Switch2 method asks native code for a
 * new window, usually passing this host's Handle, and LoadWin32Handle then makes that window a
 * child of Handle and records it as CurrentWnd. The int-returning methods pass their arguments to
 * native calls and return the result unchanged. CurrentWnd is used for focus on tab-in, and
 * TranslateAccelerator lets native code pre-process each keyboard message first.
 */
using System;
using System.Text;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Input;
using CustomerTradingSystem.Common.ViewModels;


namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    public class Win32Host : HwndHost, IKeyboardInputSink
    {
        /// <summary>
        /// Stays IntPtr.Zero until a Switch2 method or LoadWin32Handle runs, because the window
        /// from BuildWindowCore is not recorded here.
        /// </summary>
        public IntPtr CurrentWnd { get { return m_CurrentWnd; } }

        IntPtr m_CurrentWnd = IntPtr.Zero;

        public Win32Host()
        {
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            // The returned window becomes Handle, the parent that later Switch2 calls pass to
            // native code and reparent into.
            IntPtr hwnd = NativeMethods.Switch2NullWindow(hwndParent.Handle);
            return new HandleRef(this, hwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // Calls native UnInitGraph and nothing else, so the hosted window is not destroyed
            // here.
            NativeMethods.UnInitGraph();
            
        }

        public void LoadWin32Handle(IntPtr win32Handle,IntPtr parentHandle)
        {
            // WS_CHILD is ORed into the existing style so the other style bits survive. It is
            // applied before SetParent, so the window already has the child style when it gets its
            // new parent.
            uint oldStyle = NativeMethods.GetWindowLong(win32Handle, NativeMethods.GWL_STYLE);
            uint newStyle = oldStyle;

            newStyle |= NativeMethods.WS_CHILD;

            NativeMethods.SetWindowLong(win32Handle, NativeMethods.GWL_STYLE, newStyle);
            NativeMethods.SetParent(win32Handle, parentHandle);
            // Recording the handle lets TabInto focus the latest chart window.
            m_CurrentWnd = win32Handle;
        }
        public void Switch2HisChart(UI_CommodityIdent nCommodity, int nBlockId, int nPeriod)
        {
            // Handle is the window built in BuildWindowCore, so these switch calls only make sense
            // after the host has been built.
            IntPtr win32Handle=NativeMethods.Switch2HisChart(Handle, ref nCommodity, nBlockId, nPeriod);
            LoadWin32Handle(win32Handle,Handle);
        }
        public void Switch2RealChart(UI_CommodityIdent nCommodity, int nBlockId)
        {
            IntPtr win32Handle=NativeMethods.Switch2RealChart(Handle, ref nCommodity, nBlockId);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2ColligateChart2(int nBlockId, IntPtr nCommodity, [MarshalAs(UnmanagedType.LPTStr)] string csHttpUrl)
        {

            IntPtr win32Handle=NativeMethods.Switch2ColligateChart2(Handle, nBlockId, nCommodity,  csHttpUrl);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2PriceTblChart2(int nBlockId, IntPtr nCommodity, int nTblType)
        {

            IntPtr win32Handle=NativeMethods.Switch2PriceTblChart2(Handle, nBlockId, nCommodity,  nTblType);
            LoadWin32Handle(win32Handle, Handle);
        }

       

        public void Switch2PriceTblChart3(int nBlockId, IntPtr nCommodity, int nTblType, int nSelType)
        {
            IntPtr win32Handle = NativeMethods.Switch2PriceTblChart3(Handle, nBlockId,  nCommodity,  nTblType, nSelType);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2MultiWindows(int nWinCount, int nWorkType, UI_CommodityIdent nCommodity, int nBlockId, int nPeriod)
        {
            IntPtr win32Handle = NativeMethods.Switch2MultiWindows(Handle, nWinCount, nWorkType, ref nCommodity, nBlockId, nPeriod);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2Information2(IntPtr nCommodity, int nBlockId, [MarshalAs(UnmanagedType.LPTStr)] string csHttpUrl)
        {
            IntPtr win32Handle = NativeMethods.Switch2Information2(Handle, nCommodity, nBlockId,  csHttpUrl);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2Commodity(UI_CommodityIdent nCommodity)
        {
            // Unlike the other switches, this native call takes no parent, yet the result is still
            // reparented under Handle.
            IntPtr win32Handle = NativeMethods.Switch2Commodity(ref nCommodity);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2CommodityInfo3(UI_CommodityIdent nCommodity, int nBlockId, [MarshalAs(UnmanagedType.LPTStr)] string csHttpUrl)
        {
            IntPtr win32Handle = NativeMethods.Switch2CommodityInfo3(Handle, ref nCommodity, nBlockId,  csHttpUrl);
            LoadWin32Handle(win32Handle, Handle);
        }
        public int GetGraphParam(ref UI_GraphParam graphParam)
        {
            // graphParam is passed by reference, so native code fills the caller's variable
            // directly.
            int retValue = NativeMethods.GetGraphParam(ref graphParam);
            return retValue;
        }
        public int PopupHisRealChart(UI_CommodityIdent nCommodity, int nHisDate)
        {
            int retValue = NativeMethods.PopupHisRealChart(Handle, ref nCommodity, nHisDate);
            return retValue;
        }
        public int EnableDrawLine()
        {
            int retValue = NativeMethods.EnableDrawLine();
            return retValue;
        }

        public int EnableKLineMeasure(int bEnable)
        {
            int retValue = NativeMethods.EnableKLineMeasure(bEnable);
            return retValue;
        }
        public int EnableKLineMove(int bEnable)
        {
            int retValue = NativeMethods.EnableKLineMove(bEnable);
            return retValue;
        }
        public int FlashAlertSetup(UI_CommodityIdent nCommodity)
        {
            int retValue = NativeMethods.FlashAlertSetup(ref nCommodity);
            return retValue;
        }
        /// <summary>
        /// This parameterless overload shows the alert list instead of setting up an alert for one
        /// commodity.
        /// </summary>
        public int FlashAlertSetup()
        {
            int retValue = NativeMethods.ShowFlashAlertList();
            return retValue;
        }
        public int SelectColorScheme()
        {
            int retValue = NativeMethods.SelectColorScheme(Handle);
            return retValue;
        }
        /// <summary>
        /// The caller supplies the StringBuilder that native code writes into.
        /// </summary>
        public int GetFontStyle(System.Text.StringBuilder szFontStyle)
        {
            int retValue = NativeMethods.GetFontStyle(szFontStyle);
            return retValue;
        }
        public int FrameMenuId2DataBlockId(string csMenuId)
        {
            int retValue = NativeMethods.FrameMenuId2DataBlockId(csMenuId);
            return retValue;
        }
        /// <summary>
        /// The menu id is written into the caller's StringBuilder, and the int result is whatever
        /// the native call returns.
        /// </summary>
        public int DataBlockId2FrameMenuId(int nBlockId, System.Text.StringBuilder csMenuId)
        {
            int retValue = NativeMethods.DataBlockId2FrameMenuId(nBlockId, csMenuId);
            return retValue;
        }
        public int GetCommodityBlockId(UI_CommodityIdent nCommodity)
        {
            int retValue = NativeMethods.GetCommodityBlockId(ref nCommodity);;
            return retValue;
        }
        public int ColorSchemeChanged(string csSchName)
        {
            int retValue = NativeMethods.ColorSchemeChanged(csSchName);
            return retValue;
        }

        public void Switch2ZxgRealChart(UI_CommodityIdent nCommodity, int nBlockId)
        {
            IntPtr win32Handle=NativeMethods.Switch2ZxgRealChart(Handle, ref nCommodity, nBlockId);
            LoadWin32Handle(win32Handle, Handle);
        }
        public void Switch2ZxgHisChart(UI_CommodityIdent nCommodity, int nBlockId, int nPeriod)
        {
            IntPtr win32Handle=NativeMethods.Switch2ZxgHisChart(Handle, ref nCommodity, nBlockId, nPeriod);
            LoadWin32Handle(win32Handle, Handle); 
        }


        bool IKeyboardInputSink.TabInto(TraversalRequest request)
        {
            NativeMethods.SetFocus(m_CurrentWnd);
            return true;
        }

        bool IKeyboardInputSink.TranslateAccelerator(ref System.Windows.Interop.MSG msg, System.Windows.Input.ModifierKeys modifiers)
        {
            int nRet = NativeMethods.MfcPreTranslateMessage(msg.hwnd, (uint)msg.message, (uint)msg.wParam,
                (uint)msg.lParam, msg.pt_x, msg.pt_y, (uint)msg.time);
            // Zero means native code did not take the message. A message whose wParam equals
            // Keys.F10 (121) is still claimed as handled so WPF does not act on it, and any other
            // message is passed back to WPF.
            if(nRet==0)
            {

                if ((int)msg.wParam == (int)System.Windows.Forms.Keys.F10)
                {
                    return true;
                }

                return false;
            }
            // Any nonzero native result reports the message as handled.
            return true;


        }
    }
}
