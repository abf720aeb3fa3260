/*
 * Declares Win32 user32 entry points, window-message and style constants, and the exports of two
 * native libraries, UIInterface.dll and CTSSecurity.dll, so managed code can create, embed and
 * drive native windows. Constants such as GWL_STYLE, the WS_ style bits and the SWP_ flags are
 * arguments for the matching user32 calls. The WM_ values above WM_USER are application-defined
 * message ids exchanged through PostMessage and SendMessage. The UIInterface exports pass a
 * commodity either as a UI_CommodityIdent struct by reference or as a raw pointer, and return
 * results as ints, handles or caller-supplied buffers. Two helpers split a 32-bit value into its
 * 16-bit halves.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;


namespace CustomerTradingSystem.Common.ViewModels
{
    /// <summary>
    /// Every member is static or constant, so the class is used without an instance; each DllImport
    /// binds its library by name at the first call of that entry point, so a missing DLL raises
    /// DllNotFoundException only then.
    /// </summary>
    public class NativeMethods
    {
        public const string MSGFLAG_START = "CustomerTradingSystemStartMsgFlag";

        /// <summary>
        /// GWL_STYLE is the index GetWindowLong and SetWindowLong use to read and write a window's
        /// style; the WS_ values below are single bits in that style, added with | and removed with
        /// &amp; ~, e.g. style | WS_CHILD | WS_VISIBLE.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int WS_CHILD = 0x40000000;
        public const int WS_VISIBLE = 0x10000000;
        public const int WS_VSCROLL = (int)0x200000;
        public const int WS_BORDER = (int)0x800000;

        /// <summary>
        /// Standard Win32 message numbers, as compared against a window procedure's message
        /// argument or passed to SendMessage, PostMessage and MfcPreTranslateMessage.
        /// </summary>
        public const int WM_SIZE = 0x0005;
        public const int WM_COMMAND = 0x0111; //273
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        /// <summary>
        /// These flags are ORed into the last argument of SetWindowPos: SWP_NOMOVE makes it ignore
        /// x and y, and SWP_NOZORDER makes it ignore hwndInsertAfter, so SWP_NOMOVE | SWP_NOZORDER
        /// resizes a window where it stands.
        /// </summary>
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;
        public const uint SWP_SHOWWINDOW = 0x0040;
        public const uint SWP_NOOWNERZORDER = 0x0200;

        /// <summary>
        /// Virtual-key codes as carried in wParam of WM_KEYDOWN; VK_SHIFT's value 16 also serves as
        /// the shift count in GetHiword.
        /// </summary>
        public const int VK_TAB = 0x09; // TAB
        public const int VK_SHIFT = 0x10; // SHIFT
        public const int VK_UP = 0x26; // UP ARROW
        public const int VK_DOWN = 0x28; // DOWN ARROW

        /// <summary>
        /// Private message ids start at WM_USER; the ids below sit 101 to 123 above it (1125 = 1024
        /// + 101, 1147 = 1024 + 123), and sender and receiver must use the same number, since
        /// nothing else ties a message to its handler.
        /// </summary>
        public const int WM_USER = 1024;
        public const int WM_SWITCH2REALCHART = 1125; // 实时图表
        public const int WM_SWITCH2HISCHART = 1126; // 历史图表
        public const int WM_SWITCH2PRICETBL = 1127; // 报价表
        public const int WM_TRADEORDERSELL = 1130; // 交易下单卖
        public const int WM_TRADEORDERBUY = 1131; // 交易下单买
        public const int WM_SWITCH2MULTICHART = 1132; // 多品种窗口
        public const int WM_COMMODITYCHANGED = 1134; // 商品切换
        public const int WM_POPUPHISREAL = 1135; // 即时历史图表左右弹出
        public const int WM_SWITCH2INFORMATION = 1136; // 切换资讯
        public const int WM_TRADEORDER = 1137; // 进入下单界面
        public const int WM_FASTTRADE = 1138; // 极速交易工具栏双击下单
        public const int WM_ICBCKEYDOWN2FRAME = 1139; // iGenius 发送 KEYDOWN 消息
        public const int WM_ADDOVERLAY = 1140; // 添加叠加商品
        public const int WM_MODALNOACTIVELOCK = 1141; // 模态对话框无操作恢复锁定
        public const int WM_SHORTCUT_KEY = 1142; // 快捷键
        public const int WM_MEASURETOOL_STATUS = 1143; // 测量工具条状态
        public const int WM_NET_STATUS = 1144; // 网络状态
        public const int WM_SWITCH2COLLIGATECHART = 1145; // 切换到综合走势图
        public const int WM_SWITCH2ZXGREALCHART = 1146; // 自选股实时图表
        public const int WM_SWITCH2ZXGHISCHART = 1147; // 自选股历史图表

        /// <summary>
        /// PostMessage queues the message and returns at once, with nonzero meaning it was queued,
        /// while SendMessage waits until the target window has handled the message.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns an id in the range 0xC000 to 0xFFFF that is the same in every process
        /// registering the same string, or zero on failure.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int RegisterWindowMessage(string lpProcName);

        /// <summary>
        /// With no CharSet given, both strings are marshaled as ANSI; a null argument matches any
        /// class or title, and IntPtr.Zero comes back when no top-level window matches.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr DefWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// pvParam uses AsAny, so the marshaler picks how to pass it from its runtime type; style
        /// takes WS_ bits, and WS_CHILD together with a non-zero hwndParent creates the window
        /// inside that parent.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr CreateWindowEx(
            int exStyle,
            string className,
            string windowName,
            int style,
            int x, int y,
            int width, int height,
            IntPtr hwndParent,
            IntPtr hMenu,
            IntPtr hInstance,
            [MarshalAsAttribute(UnmanagedType.AsAny)] Object pvParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetFocus();

        /// <summary>
        /// Three SendMessage overloads bind to one user32 entry point with different parameter
        /// types: raw pointers, an int plus a StringBuilder that the target fills as UTF-16 text,
        /// and a string passed in; the StringBuilder's capacity sets the size of the buffer the
        /// window may write into.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(
            IntPtr hwnd,
            int message,
            IntPtr wParam,
            IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int message, int wParam, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hwnd, int message, IntPtr wParam, string lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetFocus(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowPos(
            IntPtr hwnd,
            IntPtr hwndInsertAfter,
            int x, int y,
            uint width, uint height,
            uint flags);

        [DllImport("user32.dll")]
        public static extern int SetParent(IntPtr hChild, IntPtr hParent);

        /// <summary>
        /// Returns the previous value at nIndex, or zero on failure; with GWL_STYLE that is the old
        /// style, which a caller can keep to restore later.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern uint SetWindowLong(IntPtr hwnd, int nIndex, uint newLong);

        [DllImport("user32.dll")]
        public static extern uint GetWindowLong(IntPtr hwnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        /// <summary>
        /// From here on the imports use default marshaling, so every string argument goes out as
        /// ANSI text.
        /// </summary>
        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2NullWindow(IntPtr HWnd);

        [DllImport("UIInterface.dll")]
        public static extern int InitGraph(IntPtr HWnd);

        [DllImport("UIInterface.dll")]
        public static extern int InitGraphAndData(IntPtr HWnd, int nLogonState, string csServerList);

        [DllImport("UIInterface.dll")]
        public static extern int LogonChanged(int nLogonStatus, string cisno);

        [DllImport("UIInterface.dll")]
        public static extern int AreaChanged(string csAreaCode);

        [DllImport("UIInterface.dll")]
        public static extern int FrameMenuChanged(string csMenuXmlString);

        [DllImport("UIInterface.dll")]
        public static extern int UnInitGraph();

        [DllImport("UIInterface.dll")]
        public static extern int UIEndExistModal();

        /// <summary>
        /// Passing UI_CommodityIdent by ref hands native code the address of the caller's struct;
        /// the variants that take nCommodity as IntPtr, such as Switch2ColligateChart2, leave it to
        /// the caller to supply that pointer.
        /// </summary>
        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2HisChart(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nBlockId, int nPeriod);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2RealChart(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nBlockId);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2ColligateChart2(IntPtr hParent, int nBlockId, IntPtr nCommodity, string csHttpUrl);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2PriceTblChart2(IntPtr hParent, int nBlockId, IntPtr nCommodity, int nTblType);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2PriceTblChart3(IntPtr hParent, int nBlockId, IntPtr nCommodity, int nTblType, int nSelType);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2MultiWindows(IntPtr hParent, int nWinCount, int nWorkType, ref UI_CommodityIdent nCommodity, int nBlockId, int nPeriod);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2Information2(IntPtr hParent, IntPtr nCommodity, int nBlockId, string csHttpUrl);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2ZxgHisChart(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nBlockId, int nPeriod);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2ZxgRealChart(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nBlockId);

        [DllImport("UIInterface.dll")]
        public static extern int EnableDrawLine();

        [DllImport("UIInterface.dll")]
        public static extern int EnableKLineMeasure(int bEnable);

        [DllImport("UIInterface.dll")]
        public static extern int EnableKLineMove(int bEnable);

        [DllImport("UIInterface.dll")]
        public static extern int AlertSetupDialog();

        [DllImport("UIInterface.dll")]
        public static extern int FlashAlertSetup(ref UI_CommodityIdent nCommodity);

        [DllImport("UIInterface.dll")]
        public static extern int ShowFlashAlertList();

        [DllImport("UIInterface.dll")]
        public static extern int DataExportDialog();

        [DllImport("UIInterface.dll")]
        public static extern int HotKeySetupDialog();

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2CommodityInfo3(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nBlockId, string csUrl);

        [DllImport("UIInterface.dll")]
        public static extern int GetGraphParam(ref UI_GraphParam graphParam);

        [DllImport("UIInterface.dll")]
        public static extern int PopupHisRealChart(IntPtr hParent, ref UI_CommodityIdent nCommodity, int nHisDate);

        [DllImport("UIInterface.dll")]
        public static extern int SelectColorScheme(IntPtr hParent);

        [DllImport("UIInterface.dll")]
        public static extern int FrameMenuId2DataBlockId(string csMenuId);

        /// <summary>
        /// Native code writes an ANSI string into the StringBuilder here and in GetFontStyle; its
        /// Capacity must be set before the call large enough for the result, because that capacity
        /// is the size of the buffer handed over.
        /// </summary>
        [DllImport("UIInterface.dll")]
        public static extern int DataBlockId2FrameMenuId(int nBlockId, [MarshalAs(UnmanagedType.LPStr)] StringBuilder csMenuId);

        [DllImport("UIInterface.dll")]
        public static extern int GetFontStyle([MarshalAs(UnmanagedType.LPStr)] StringBuilder szFontStyle);

        [DllImport("UIInterface.dll")]
        public static extern int ColorSchemeChanged(string csSchName);

        [DllImport("UIInterface.dll")]
        public static extern int GetCommodityBlockId(ref UI_CommodityIdent nCommodity);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr Switch2Commodity(ref UI_CommodityIdent nCommodity);

        /// <summary>
        /// The message is passed field by field (handle, id, wParam, lParam, cursor x and y, time)
        /// rather than as a MSG struct, with wParam and lParam narrowed to uint.
        /// </summary>
        [DllImport("UIInterface.dll")]
        public static extern int MfcPreTranslateMessage(IntPtr hWnd, uint nMsg, uint wParam, uint lParam, int x, int y, uint time);

        [DllImport("UIInterface.dll")]
        public static extern int IsKeyGeniusVisible();

        [DllImport("UIInterface.dll")]
        public static extern int OpenKeyGeniusDlg(string csInput);

        [DllImport("UIInterface.dll")]
        public static extern IntPtr CreateKeyGeniusEdit(IntPtr hWnd, int x, int y, int width, int height);

        /// <summary>
        /// The price data comes back as an unmanaged pointer written through pJsonResult rather
        /// than as a managed string, so the caller has to convert it with a Marshal string method.
        /// </summary>
        [DllImport("UIInterface.dll")]
        public static extern int Quote_GetPriceData(string marketType, string productList, int quoteType, ref IntPtr pJsonResult);

        [DllImport("UIInterface.dll")]
        public static extern int Quote_Register(string regMarketType, string regProductList, string unregMarketType, string unregProductList);


        [DllImport("UIInterface.dll")]
        public static extern int SysParamChanged(string csSysParam);


        [DllImport("UIInterface.dll")]
        public static extern int EnableNoActiveTimer(int bEnable);


        [DllImport("UIInterface.dll")]
        public static extern int IsAnyModalWindowShow();

        [DllImport("UIInterface.dll")]
        public static extern int SetFocus2CurrentWnd();

        [DllImport("UIInterface.dll")]
        public static extern int EndExistUIMenu();

        [DllImport("UIInterface.dll")]
        public static extern void DispatchMessageToFrame();

        [DllImport("CTSSecurity.dll")]
        public static extern int IsDebugging();

        [DllImport("CTSSecurity.dll")]
        public static extern int CheckSigInPath(string strPath, string strSig);

        /// <summary>
        /// Like the UIInterface calls above, this returns text through an ANSI StringBuilder whose
        /// capacity the caller sizes; GetDecryptContent below does the same.
        /// </summary>
        [DllImport("CTSSecurity.dll")]
        public static extern int GetFileHashList(string lpFileMap, string lpOrder, [MarshalAs(UnmanagedType.LPStr)] StringBuilder sbReault);

        [DllImport("CTSSecurity.dll")]
        public static extern int GetDecryptContent(string lpEncryptContent, string lpCredential, [MarshalAs(UnmanagedType.LPStr)] StringBuilder lpDecryptContent);

        public static uint GetHiword(int doubleWord)
        {
            // >> binds before &, so this is ((uint)x >> 16) & 0xffff; e.g. 0x00050003 gives 5, and
            // the cast to uint makes the shift logical, so -1 gives 0xFFFF.
            return ((uint)doubleWord >> (int)NativeMethods.VK_SHIFT & 0xffff);
        }

        public static uint GetLoword(int doubleWord)
        {
            // Keeps the low 16 bits: 0x00050003 gives 3, and -1 gives 0xFFFF.
            return ((uint)doubleWord & 0xffff);
        }

        /// <summary>
        /// The values are ShowWindow's nCmdShow codes; ShowMaximized and Maximize share 3, so
        /// turning 3 back into a name can yield either.
        /// </summary>
        public enum WindowShowStyle : uint
        {
            Hide = 0,
            ShowNormal = 1,
            ShowMinimized = 2,
            ShowMaximized = 3,
            Maximize = 3,
            ShowNormalNoActivate = 4,
            Show = 5,
            Minimize = 6,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            Restore = 9,
            ShowDefault = 10,
            ForceMinimized = 11
        }
    }
}
