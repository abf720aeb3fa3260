/*
 * Drives the main quote shell window: it builds three levels of menu buttons from the view model,
 * hosts the header, footer, search box and tray icon, and shows the state of the quote-network
 * connection. A system-wide low-level keyboard hook records the last plain letter or digit
 * pressed, and the window's KeyDown handler passes that key to the native search dialog. Four
 * DispatcherTimers watch for idle input or loss of focus and raise screen-lock and timeout
 * broadcasts through CommonViewModel. The window subscribes to CommonViewModel's static events in
 * its constructor and removes those subscriptions in Closed. Per-window flags make a lock or
 * timeout wait until every open shell window has reported it. The Closing handler chooses between
 * a silent exit, a confirmation prompt and cancelling the close, and logs out the session when
 * needed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using CustomerTradingSystem.Common.Models;
using CustomerTradingSystem.Common.ViewModels;
using CustomerTradingSystem.QuotaShell.ViewModels.ViewModels;
using CustomerTradingSystem.Common.Views.Views;
using CustomerTradingSystem.QuotaShell.Views.Services;
using System.ComponentModel;
using CustomerTradingSystem.QuotaShell.ViewModels;
using System.Windows.Media.Animation;
using System.IO;
using CustomerTradingSystem.Common.ViewModels.Services;
namespace CustomerTradingSystem.QuotaShell.Views.Views
{
    /// <summary>
    /// QuotaShellWindow.xaml 的交互逻辑
    /// </summary>
    public partial class QuotaShellWindow : Window
    {
        #region 键盘钩子
        /// <summary>
        /// Sequential layout so Marshal.PtrToStructure can map the record that a low-level keyboard
        /// hook passes through lParam. The field order must stay as it is. Only vkCode is read, in
        /// MethodHookProc.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct KeyInfoStruct
        {
            public int vkCode; // 是一个虚拟键码 取值范围1-254
            public int scanCode; // 一个硬件扫描码
            public int flags;
            public int time;
            public int dwExtraInfo;
        }
        /// <summary>
        /// Signature that SetWindowsHookEx expects for a hook callback. The instance passed to
        /// native code is kept in the KeyCallBack field so the garbage collector cannot reclaim the
        /// delegate while the hook is installed.
        /// </summary>
        public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Returns the hook handle as an int, and zero on failure. SetKeyboardHook checks for zero
        /// and aborts startup when it sees it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook, HookProc hProc, IntPtr hMod, int dwThreadId);

        /// <summary>
        /// Passes the event on to the next hook in the chain. MethodHookProc always returns this
        /// result, so recording a key never swallows it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(int hHook, int nCode, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns true on success. UnKeyboardHook clears hHook only in that case, so a failed
        /// unhook leaves the handle available for a later attempt.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int hHook);

        /// <summary>
        /// Supplies the hMod argument of SetWindowsHookEx, looked up by the name of the current
        /// process's main module.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        #endregion

        #region 非托管接口
        /// <summary>
        /// GetWindowLong and SetWindowLong are used once in the Loaded handler to read the native
        /// window style and write it back with the WS_SYSMENU bit cleared.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;

        /// <summary>
        /// Fills dwTime with the tick count of the last keyboard or mouse input. Both NoInput timer
        /// handlers compare this value with the current tick count to measure idle time.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// cbSize must be set to the marshalled size of this struct before GetLastInputInfo is
        /// called. Both timer handlers do this right after creating the struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cbSize;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 dwTime;
        }
        #endregion

        private int m_WindowState = DefaultValues.QuotaWindowState;
        /// <summary>
        /// When true, a change to quote-network status 2 pops up a reconnect dialog.
        /// btnQuotaConnect_Click sets it to false, so a failure after a manual retry only changes
        /// the status text. Status 1 sets it back to true.
        /// </summary>
        private bool m_IsQuotaNetMessageBoxShow = true; 

        /// <summary>
        /// Written by the hook on each key-down and consumed by QuotaShellWindow_KeyDown. Because
        /// the hook is global, keys typed in other programs also land here. For that reason
        /// Activated, Deactivated and KeyDown all reset it to an empty string.
        /// </summary>
        private string m_HookPressedKey = string.Empty;

        /// <summary>
        /// m_Header and m_Footer stay null until InitializeHeader and InitializeFooter run in the
        /// Loaded handler. Handlers that use them without null checks are wired up only after that
        /// point.
        /// </summary>
        private QuotaShellWindowHeaderControl m_Header = null;
        private QuotaShellWindowFooterControl m_Footer = null;

        /// <summary>
        /// Applies the window style before any template part is looked up. It then subscribes to
        /// thirteen static CommonViewModel events. A static event keeps this window reachable until
        /// the handler is removed, and QuotaShellWindow_Closed removes each of these thirteen. Any
        /// subscription added here needs a matching removal there.
        /// </summary>
        public QuotaShellWindow()
        {
            InitializeComponent();
            InitializeStyle();
            Loaded += new RoutedEventHandler(QuotaShellWindow_Loaded);
            Closing += new System.ComponentModel.CancelEventHandler(QuotaShellWindow_Closing);
            Closed += new EventHandler(QuotaShellWindow_Closed);

            //注册事件CommonViewModel_LogoutWithErrorEvent，方法为“LogoutWithError”，方法中处理行情网关的登出消息（包括报错）
            CommonViewModel.LogoutWithErrorEvent += new CommonViewModel.LogoutWithErrorHandle(CommonViewModel_LogoutWithErrorEvent);
            //显示消息框
            CommonViewModel.CTSMessageBoxShowEvent += new CommonViewModel.CTSMessageBoxShowHandle(CommonViewModel_CTSMessageBoxShowEvent);
            // The confirm handler returns an int rather than void: 1 for OK, 0 for Cancel and -1
            // for any other result.
            CommonViewModel.CTSMessageBoxShowConfirmEvent += CommonViewModel_CTSMessageBoxShowConfirmEvent;
            CommonViewModel.ExitWithUpdateEvent += new CommonViewModel.ExitWithUpdateHandle(CommonViewModel_ExitWithUpdateEvent);
            CommonViewModel.LoginedEvent += new CommonViewModel.LoginedHandle(CommonViewModel_LoginedEvent);
            CommonViewModel.LogoutEvent += new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            CommonViewModel.LockScreenEvent += new CommonViewModel.LockScreenHandle(CommonViewModel_LockScreenEvent);
            CommonViewModel.TransShellWindowActivatedEvent += new CommonViewModel.TransShellWindowActivatedHandle(CommonViewModel_TransShellWindowActivatedEvent);
            CommonViewModel.SmallWindowActivatedEvent += new CommonViewModel.SmallWindowActivatedHandle(CommonViewModel_SmallWindowActivatedEvent);
            CommonViewModel.OverTimerEvent += new CommonViewModel.OverTimeHandle(CommonViewModel_OverTimerEvent);
            CommonViewModel.AutoLockScreenChangeEvent += new CommonViewModel.AutoLockScreenChangeHandle(CommonViewModel_AutoLockScreenChangeEvent);
            CommonViewModel.TextBoxInputEvent += new CommonViewModel.TextBoxInputHandle(CommonViewModel_TextBoxInputEvent);
            CommonViewModel.QuotaNetStatusChangeEvent += new CommonViewModel.QuotaNetStatusChangeHandle(CommonViewModel_QuotaNetStatusChangeEvent);
        }

        #region 窗口属性
        /// <summary>
        /// Exposes the header control created in InitializeHeader. Before Loaded it returns null.
        /// </summary>
        public QuotaShellWindowHeaderControl Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }

        /// <summary>
        /// Looked up on every access: the module service registered under the QuotaShellModule name
        /// is cast to QuotaShellModuleService and its view model is returned. Nothing is cached, so
        /// the null checks elsewhere test whatever that service currently holds.
        /// </summary>
        private QuotaShellViewModel ViewModel
        {
            get
            {
                QuotaShellModuleService uiModuleService = (QuotaShellModuleService)ModuleManager.ModuleDic[ModuleName.QuotaShellModule.ToString()];
                return uiModuleService.QuotaShellViewModel;
            }
        }
        #endregion

        #region 窗口事件
        /// <summary>
        /// A negative nCode must be passed straight on, so the record is read only for nCode &gt;=
        /// 0, and only WM_KEYDOWN changes the pending key. Low-level hooks run before the key
        /// reaches the window, so the value stored here is already set when WPF raises KeyDown for
        /// the same key. A key that HookPressedKey rejects stores an empty string and clears any
        /// earlier pending key.
        /// </summary>
        public int MethodHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0)
            {
                KeyInfoStruct KHookStruct = (KeyInfoStruct)Marshal.PtrToStructure(lParam, typeof(KeyInfoStruct));
                if (wParam == (IntPtr)WM_KEYDOWN)
                {
                    m_HookPressedKey = HookPressedKey((System.Windows.Forms.Keys)KHookStruct.vkCode);
                }
            }
            return (CallNextHookEx(hHook, nCode, wParam, lParam));
        }
        /// <summary>
        /// Holds the hook delegate for as long as the hook is installed. A delegate created inline
        /// would be collectable while native code still calls it.
        /// </summary>
        private HookProc KeyCallBack;
        /// <summary>
        /// Zero means no hook is installed. SetKeyboardHook and UnKeyboardHook both test this
        /// value, which makes each of them safe to call twice.
        /// </summary>
        int hHook = 0;
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYUP = 0x0101;//257
        private const int WM_KEYDOWN = 0x0100;//256
        /// <summary>
        /// Installs a global (thread id 0) low-level keyboard hook only if none exists. On failure
        /// it logs, tells the user, sets IsStartSuccess to false and closes the window. With
        /// IsStartSuccess false, QuotaShellWindow_Closing returns at once, so there is no logout or
        /// exit prompt. The Loaded handler ignores the return value.
        /// </summary>
        private bool SetKeyboardHook()
        {
            if (hHook == 0)
            {
                KeyCallBack = new HookProc(MethodHookProc);
                hHook = SetWindowsHookEx(WH_KEYBOARD_LL, KeyCallBack, GetModuleHandle(Process.GetCurrentProcess().MainModule.ModuleName), 0);
                if (hHook == 0)
                {
                    WriteRuntimeLog("设置Hook失败");
                    CTSMessageBox.Show("客户端启动失败，请重试。");
                    ViewModel.IsStartSuccess = false;
                    ViewModel.CloseWindow();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Called from Closed. If UnhookWindowsHookEx fails, hHook keeps its value and only a log
        /// line is written.
        /// </summary>
        private void UnKeyboardHook()
        {
            if (hHook != 0)
            {
                if (UnhookWindowsHookEx(hHook))
                    hHook = 0;
                else
                    WriteRuntimeLog("卸载Hook失败");
            }
        }
        /// <summary>
        /// Places a KeyGeniusHost at the screen coordinates of the gridKeyGenius placeholder, with
        /// a fixed 150 by 20 size. This has to run in Loaded: PointToScreen throws if the visual is
        /// not yet connected to a presentation source.
        /// </summary>
        private void InitKeyGeniusControl()
        {
            Point pt = getSerchPosition();
            KeyGeniusHost m_KeyGeniusHost = new KeyGeniusHost((int)pt.X, (int)pt.Y, 150, 20);
            gridKeyGenius.Children.Add(m_KeyGeniusHost);
        }
        /// <summary>
        /// Returns the top-left corner of gridKeyGenius in screen coordinates, found by
        /// transforming the local origin (0,0).
        /// </summary>
        public Point getSerchPosition()
        {
            Point pt = gridKeyGenius.PointToScreen(new Point());
            return pt;
        }
        /// <summary>
        /// Finds named parts of the window's control template with this window as the templated
        /// parent. This only works once the template has been applied, which is why Loaded calls
        /// it. A missing part name makes the cast operate on null and the handler wiring fail.
        /// </summary>
        private void InitializeEvent()
        {
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];

            Button minBtn = (Button)baseWindowTemplate.FindName("btnMin", this);
            minBtn.Click += (s, e) =>
            {
                this.WindowState = WindowState.Minimized;
            };

            Button maxBtn = (Button)baseWindowTemplate.FindName("btnMax", this);
            // Toggles between Normal and Maximized only. When the window is Minimized, this button
            // does nothing.
            maxBtn.Click += (s, e) =>
            {
                if (this.WindowState == WindowState.Normal)
                {
                    this.WindowState = WindowState.Maximized;
                }
                else if (this.WindowState == WindowState.Maximized)
                {
                    this.WindowState = WindowState.Normal;
                }
            };

            Button closeBtn = (Button)baseWindowTemplate.FindName("btnClose", this);
            closeBtn.Click += (s, e) =>
            {
                this.Close();
            };

            Border TopBorder = (Border)baseWindowTemplate.FindName("TopBorder", this);
            // A double-click on the title border toggles maximize only while the max button is
            // enabled, so disabling that button also blocks this shortcut. Any other press starts
            // DragMove. DragMove throws when the left button is no longer down, and the empty
            // catch keeps that exception inside the handler.
            TopBorder.MouseLeftButtonDown += (s, e) =>
            {
                if (e.ClickCount == 2)
                {
                    Image maxImage = (Image)baseWindowTemplate.FindName("maxImage", this);
                    if (maxBtn.IsEnabled)
                    {
                        if (this.WindowState == WindowState.Normal)
                        {
                            this.WindowState = WindowState.Maximized;
                        }
                        else if (this.WindowState == WindowState.Maximized)
                        {
                            this.WindowState = WindowState.Normal;
                        }
                    }
                }
                else
                {
                    try
                    {
                        this.DragMove();
                    }
                    catch
                    {
                    }
                }
            };
        }

        /// <summary>
        /// The style comes from application resources and carries the
        /// QuotaShellWindowControlTemplate whose named parts InitializeEvent, InitializeHeader and
        /// the overlay methods look up.
        /// </summary>
        private void InitializeStyle()
        {
            this.Style = (Style)Application.Current.Resources["NewQuotaShellWindowStyle"]; 
        }

        /// <summary>
        /// Public entry points that forward to the view model. OpenMyOptional and MenuInformation
        /// ask for the product menu page with the given key, and each does nothing when ViewModel
        /// is null.
        /// </summary>
        public void OpenMyOptional()
        {
            if (ViewModel != null)
            {
                ViewModel.OpenPoductMenuPage("menuMyOptional", true);
            }
        }

        public void MenuTrade()
        {
            if (ViewModel != null)
            {
                ViewModel.OpenSystemMenuPage("menuTrade");
            }
        }

        /// <summary>
        /// Goes through Close, so QuotaShellWindow_Closing decides whether to prompt, log out or
        /// cancel.
        /// </summary>
        public void Quit()
        {
            Close();
        }

        public void OpenCalculator()
        {
            CommonHelper.OpenCalculator();
        }

        /// <summary>
        /// Opens the system options dialog as a modal child owned by this window and sized from its
        /// QuotaShell_XTXXControl content. ShowDialog blocks this method until the dialog closes.
        /// </summary>
        public void OpenCPDZ()
        {
            CTSEjectWindow childWindow = new CTSEjectWindow();
            childWindow.Owner = this;
            childWindow.Topmost = false;
            childWindow.ShowInTaskbar = false;
            childWindow.CloseEvent += delegate() { };

            QuotaShell_XTXXControl userControl = new QuotaShell_XTXXControl(childWindow);

            childWindow.Title = "系统选项";
            childWindow.Width = userControl.Width;
            childWindow.Height = userControl.Height;
            childWindow.ContentPresenter.Content = userControl;

            childWindow.ShowDialog();

        }

        public void MenuInformation()
        {
            if (ViewModel != null)
            {
                ViewModel.OpenPoductMenuPage("menuInformation", true);
            }
        }
        #endregion

        #region 处理CommonViewModel事件

        /// <summary>
        /// 自动锁屏开关发生变化
        /// </summary>
        /// <param name="isLock"></param>
        private void CommonViewModel_AutoLockScreenChangeEvent(bool isLock)
        {
            // Assigning AutoScreenLock raises ViewModel_PropertyChanged, which broadcasts the
            // setting again and starts or stops the lock timers. The inequality check stops an
            // unchanged value from being assigned again.
            if (ViewModel.AutoScreenLock != isLock)
            {
                ViewModel.AutoScreenLock = isLock;
            }

            if (ViewModel.IsLogined)
            {
                // The setting is saved as "1" or "0" only while logged in.
                // CommonViewModel_LoginedEvent reads it back, treating an empty value or any value
                // other than "0" as on.
                UserDataUtility.SaveUserDataConfig(UserDataUtility.AutoLockKey, (!isLock ? "0" : "1"));
            }
        }

        /// <summary>
        /// 超时
        /// </summary>
        /// <param name="triggerType"></param>
        private void CommonViewModel_OverTimerEvent(int triggerType)
        {
            //行情网络已中断，停止行情条碰撞事件
            if (GlobalValues.QuotaNetStatus == 3)
            {
                return;
            }

            // While a native modal window is open, timeout triggers other than 3 and 5 are
            // dropped. Those two pass through regardless.
            if (triggerType != 3 && triggerType != 5)
            {
                if (NativeMethods.IsAnyModalWindowShow() == 1) //有模式对话框，则不存在锁定界面
                {
                    return;
                }
            }

            // With IsLogined at 2, types 1, 2 and 6 each set one window's timeout flag, and every
            // other type, including the 4 this method broadcasts, goes straight to OverTimeHandle.
            // With any other IsLogined value, every type runs OverTimeHandle.
            if (GlobalValues.IsLogined == 2)
            {
                if (triggerType == 1)
                {
                    m_Timeout_Quotation = true;
                }
                else if (triggerType == 2)
                {
                    m_Timeout_Transaction = true;
                }
                else if (triggerType == 6)
                {
                    m_Timeout_SmallWindow = true;
                }
                else
                {
                    OverTimeHandle();
                    return;
                }

                // The broadcast waits until all open shell windows have timed out. With the small
                // window open, the quotation and small-window flags must both be set. Otherwise,
                // with the transaction shell shown, the quotation and transaction flags must both
                // be set. Otherwise the quotation flag alone is enough. For example, with the
                // transaction shell shown, type 1 sets the quotation flag and returns; a later
                // type 2 completes the pair and broadcasts 4.
                if (triggerType == 1 || triggerType == 2 || triggerType == 6)
                {
                    if (GlobalValues.TransSmallWindow != null)
                    {
                        if (!(m_Timeout_Quotation && m_Timeout_SmallWindow))
                        {
                            return;
                        }
                    }

                    else if (ViewModel.IsTransShellWindowShow)
                    {
                        if (!(m_Timeout_Quotation && m_Timeout_Transaction))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!m_Timeout_Quotation)
                        {
                            return;
                        }
                    }
                }

                CommonViewModel.OverTimeBroadcast(4);
            }
            else
            {
                OverTimeHandle();
            }
        }

        /// <summary>
        /// 超时处理
        /// </summary>
        private void OverTimeHandle()
        {
            // Setting IsOverTime stops both timeout timers from raising again and makes
            // QuotaShellWindow_Closing take its no-prompt path. The no-input poll is stopped
            // outright.
            ViewModel.IsOverTime = true;
            m_TimeoutTimer_NoInput.Stop();

            // Iterates over a copy because closing a window may change GlobalValues.OpenedWindow,
            // and changing a list while enumerating it throws. The list is cleared afterwards in
            // any case.
            List<Window> boardGetTransaction = new List<Window>(GlobalValues.OpenedWindow);
            foreach (var item in boardGetTransaction)
            {
                if (item != null)
                    item.Close();
            }
            boardGetTransaction.Clear();
            boardGetTransaction = null;
            GlobalValues.OpenedWindow.Clear();

            //关闭登录窗口
            Window loginWindow = ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()].GetMainWindow();
            if (loginWindow != null)
            {
                loginWindow.Close();
            }
            // Resets the guard so a later lock failure can show its dialog again.
            m_IsLockScreenErrorMessageBoxShowing = false;

            // DoWork runs UIEndExistModal on a thread-pool thread. RunWorkerCompleted comes back
            // on the UI thread, so the timeout dialog or logout starts only after the native modal
            // windows have been ended.
            BackgroundWorker closeWindowsWorkerWithOverTime = new BackgroundWorker();
            closeWindowsWorkerWithOverTime.WorkerSupportsCancellation = true;
            closeWindowsWorkerWithOverTime.DoWork += new DoWorkEventHandler(closeWindowsWorkerWithOverTime_DoWork);
            closeWindowsWorkerWithOverTime.RunWorkerCompleted += new RunWorkerCompletedEventHandler(closeWindowsWorkerWithOverTime_RunWorkerCompleted);
            closeWindowsWorkerWithOverTime.RunWorkerAsync();
        }

        private void closeWindowsWorkerWithOverTime_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // In the IsLogined == 2 case, any lock is lifted first and then logout type 4 is
            // broadcast. CommonViewModel_LogoutEvent shows the timeout message for that type.
            if (GlobalValues.IsLogined == 2)
            {
                if (ViewModel.IsScreenLocked)
                {
                    CommonViewModel.LockScreenBroadcast(false, 1);
                }
                CommonViewModel.LogoutBroadcast(4, string.Empty);
                return;
            }

            CommonViewModel.LogonChanged(0, true);
            NativeMethods.EnableNoActiveTimer(0);
            // The shown minutes are GuestOverTime in seconds divided by 60 and rounded down. For
            // example, 1800 shows "30" and 90 shows "1". The no-active timer stays disabled while
            // this modal box is open.
            CTSMessageBoxResult msgRes = CTSMessageBox.Show("系统提示", "对不起，您无任何鼠标键盘操作已达" + Math.Floor(GlobalValues.GuestOverTime / 60d).ToString() + "分钟，操作已超时，感谢您使用示例银行" + DefaultValues.SystemTitle + "。", "重新登录", "立即退出", true);
            // Cancel ends native modal windows on a worker and then calls ExitProgram. IsOverTime
            // stays true, so the resulting close skips the exit prompt.
            if (msgRes == CTSMessageBoxResult.Cancel)
            {
                BackgroundWorker exitWorker = new BackgroundWorker();
                exitWorker.WorkerSupportsCancellation = true;
                exitWorker.DoWork += new DoWorkEventHandler(exitWorker_DoWork);
                exitWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exitWorker_RunWorkerCompleted);
                exitWorker.RunWorkerAsync();
                return;
            }

            // Any other result restores the session: IsOverTime is cleared so the timers can fire
            // again, the no-input poll restarts, and the window is brought back through
            // HandleRunningInstance.
            CommonViewModel.LogonChanged(1, true);
            ViewModel.IsOverTime = false;
            m_TimeoutTimer_NoInput.Start();
            CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);
            NativeMethods.EnableNoActiveTimer(1);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Its completion handler calls ExitProgram on the UI thread
        /// once the native modal windows are gone.
        /// </summary>
        private void exitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.UIEndExistModal();
        }

        private void exitWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ExitProgram();
        }

        /// <summary>
        /// Maps the message box result to 1 for OK, 0 for Cancel and -1 for anything else.
        /// </summary>
        private int CommonViewModel_CTSMessageBoxShowConfirmEvent(string msg, string btnok, string btncancel)
        {
            CTSMessageBoxResult res = CTSMessageBox.Show(msg, btnok, btncancel);
            if (res == CTSMessageBoxResult.OK)
                return 1;
            else if (res == CTSMessageBoxResult.Cancel)
                return 0;
            else
                return -1;
        }

        /// <summary>
        /// Marks that a text box took the input, so the next KeyDown discards the hooked key
        /// instead of opening the search dialog.
        /// </summary>
        private void CommonViewModel_TextBoxInputEvent()
        {
            m_IsTextBoxInputing = true;
        }

        /// <summary>
        /// Accepts only top-row digits, numpad digits and letters, and only when Keyboard.Modifiers
        /// is None. For digits the last character of the enum name is kept: D5 gives "5" and
        /// NumPad7 gives "7". Letters keep their enum name, so A gives "A". Every other key, and
        /// any key held with Shift, Ctrl, Alt or Windows, gives an empty string.
        /// </summary>
        private string HookPressedKey(System.Windows.Forms.Keys PressedKey)
        {
            string pressedKey = string.Empty;
            if (((PressedKey >= System.Windows.Forms.Keys.D0 && PressedKey <= System.Windows.Forms.Keys.D9)
                || (PressedKey >= System.Windows.Forms.Keys.NumPad0 && PressedKey <= System.Windows.Forms.Keys.NumPad9)
                || (PressedKey >= System.Windows.Forms.Keys.A && PressedKey <= System.Windows.Forms.Keys.Z)
                )
                && Keyboard.Modifiers == ModifierKeys.None)
            {
                if ((PressedKey >= System.Windows.Forms.Keys.D0 && PressedKey <= System.Windows.Forms.Keys.D9) || (PressedKey >= System.Windows.Forms.Keys.NumPad0 && PressedKey <= System.Windows.Forms.Keys.NumPad9))
                    pressedKey = PressedKey.ToString().Substring(PressedKey.ToString().Length - 1);
                else
                    pressedKey = PressedKey.ToString();
            }
            return pressedKey;
        }

        private void QuotaShellWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The text-box flag holds for exactly one KeyDown. It is cleared here along with the
            // pending key.
            if (m_IsTextBoxInputing)
            {
                m_IsTextBoxInputing = false;
                m_HookPressedKey = string.Empty;
                return;
            }

            // The search dialog opens only if the hook recorded an accepted key and the dialog is
            // not already visible. With ImeProcessed the IME is composing, so the raw key is not
            // passed and the dialog opens empty. Otherwise the key is passed and the event is
            // marked handled so the focused element does not also receive it. The pending key is
            // cleared either way.
            if (!string.IsNullOrEmpty(m_HookPressedKey))
            {
                if (NativeMethods.IsKeyGeniusVisible() == 0)
                {
                    if (e.Key == Key.ImeProcessed)
                    {
                        NativeMethods.OpenKeyGeniusDlg(string.Empty);

                    }
                    else
                    {
                        NativeMethods.OpenKeyGeniusDlg(m_HookPressedKey);
                        e.Handled = true;
                    }
                }
                m_HookPressedKey = string.Empty;
            }
        }


        #endregion



        #region 窗口操作
        /// <summary>
        /// Types 5 and 6 are the only types this handler broadcasts itself. Returning on them stops
        /// a rebroadcast from running the logout a second time.
        /// </summary>
        private void CommonViewModel_LogoutEvent(int logoutType, string tipMessage)
        {
            //处理返回密码错误次数
            if (logoutType == 5 || logoutType == 6)
            {
                return;
            }

            // Types 1 and 2 are rebroadcast as 6, and every other type as 5.
            if (logoutType == 1 || logoutType == 2)
            {
                CommonViewModel.LogoutBroadcast(6, string.Empty);
            }
            else
            {
                CommonViewModel.LogoutBroadcast(5, string.Empty);
            }

            // Setting GlobalValues.IsLogined to 1 is what later selects the guest timers at the
            // end of this method and the GuestOverTime limit in the no-input poll.
            ViewModel.IsLogined = false;
            ViewModel.AutoScreenLock = false;
            GlobalValues.IsLogined = 1;
            GlobalValues.SimMenuActionRedirect.Clear();


            //如果是模拟版
            if (GlobalValues.IsSimulationInterface)
            {
                //如果ViewModel不为空，选中的一级菜单，刷新左侧导航栏
                if ((ViewModel != null) && (ViewModel.m_CurrentFirstMenuItem != null) && (ViewModel.m_CurrentFirstMenuItem.Key.Equals(DefaultValues.simulationGameMenuKey)))
                {
                    ViewModel.OpenPoductMenuPage(DefaultValues.simulationGameMenuKey, true);
                }
            }

            CommonViewModel.LogonChanged(1, true);

            GlobalValues.CurrentArea = null;

            // Tells the native side the guest timeout. For example, a GuestOverTime of 1800 sends
            // "OverTimeDelay=1800".
            string delaySysParam = "OverTimeDelay=" + GlobalValues.GuestOverTime;
            NativeMethods.SysParamChanged(delaySysParam);


            // A synchronous request on the UI thread. A null response or a TradeFlag other than
            // "0" is only logged, and the local logout carries on regardless.
            LogoutResponse logoutResponse = CommonRequest.LogoutRequest();

            if (logoutResponse == null)
            {
                WriteRuntimeLog("调用方法[CommonViewModel_LogoutEvent]异常，调用登出接口失败。logoutResponse为null，超时或网络异常。");
            }
            else if(logoutResponse.TradeFlag != "0")
            {
                WriteRuntimeLog("调用方法[CommonViewModel_LogoutEvent]异常，调用登出接口失败。ErrorCode：" 
                + logoutResponse.ErrorCode
                + "，ErrorMsg：" 
                + logoutResponse.ErrorMsg);
            }

            //处理操作超时
            if (logoutType == 4)
            {
                // Type 4 shows the timeout message with the OverTime limit in whole minutes: 600
                // seconds shows "10". IsOverTimeMessageBoxShowing is true only while this modal
                // box is open.
                CommonViewModel.LogonChanged(0, true);

                NativeMethods.EnableNoActiveTimer(0);

                GlobalValues.IsOverTimeMessageBoxShowing = true;
                CTSMessageBoxResult msgRes = CTSMessageBox.Show("系统提示", "对不起，您无任何鼠标键盘操作已达" + Math.Floor(GlobalValues.OverTime / 60d).ToString() + "分钟，操作已超时，感谢您使用示例银行" + DefaultValues.SystemTitle + "。", "重新登录", "立即退出", true);
                GlobalValues.IsOverTimeMessageBoxShowing = false;
                // OK reopens the login dialog and turns the no-active timer back on.
                if (msgRes == CTSMessageBoxResult.OK)//再次登录
                {
                    CommonViewModel.LogonChanged(1, true);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);
                    ViewModel.ShowLogin(true, 1, string.Empty, string.Empty, true, string.Empty);
                    NativeMethods.EnableNoActiveTimer(1);
                }
                else if (msgRes == CTSMessageBoxResult.Cancel)
                {
                    // close current modal window to run the following thread

                    BackgroundWorker closeWindowsWorkerWithOverTime = new BackgroundWorker();
                    closeWindowsWorkerWithOverTime.WorkerSupportsCancellation = true;
                    closeWindowsWorkerWithOverTime.DoWork += new DoWorkEventHandler(exitWorker_DoWork);
                    closeWindowsWorkerWithOverTime.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exitWorker_RunWorkerCompleted);
                    closeWindowsWorkerWithOverTime.RunWorkerAsync();
                    return;
                }
                else
                {
                    CommonViewModel.LogonChanged(1, true);
                    CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);
                    NativeMethods.EnableNoActiveTimer(1);
                }
            }
            // Cleared so both timeout timers can fire again for the now-guest session.
            ViewModel.IsOverTime = false;
            //处理游客超时
            if (GlobalValues.IsLogined == 1)
            {
                // Restarts the idle poll with the guest limit. Lock timers are stopped because
                // guests get no screen lock.
                InitTimerWithGuest();
            }
            if (!string.IsNullOrEmpty(tipMessage))
            {
                CTSMessageBox.Show(tipMessage);
            }


        }

        private void CommonViewModel_LoginedEvent()
        {
            // Switches the timers to the OverTime limit and prepares the lock timers, which stay
            // stopped until AutoScreenLock is set.
            InitTimer();
            if (ViewModel != null)
            {
                ViewModel.IsLogined = true;
            }
            // An empty stored value turns the auto lock on; "0" turns it off and any other value
            // turns it on. Each assignment raises ViewModel_PropertyChanged, which starts or stops
            // the lock timers.
            var autoLock = UserDataUtility.GetUserDataConfig(UserDataUtility.AutoLockKey);
            if (string.IsNullOrEmpty(autoLock))
            {
                ViewModel.AutoScreenLock = true;
            }
            else
            {
                ViewModel.AutoScreenLock = (autoLock == "0" ? false : true);
            }

            //如果模拟版
            if (GlobalValues.IsSimulationInterface)
            {
                //如果ViewModel不为空，选中的一级菜单，刷新左侧导航栏
                if ((ViewModel != null) && (ViewModel.m_CurrentFirstMenuItem != null) && (ViewModel.m_CurrentFirstMenuItem.Key.Equals(DefaultValues.simulationGameMenuKey)))
                {
                    ViewModel.OpenPoductMenuPage(DefaultValues.simulationGameMenuKey, true);
                }
            }
        }

        /// <summary>
        /// 有更新退出
        /// </summary>
        private void CommonViewModel_ExitWithUpdateEvent()
        {
            // IsExitWithUpdate makes QuotaShellWindow_Closing skip the prompt and launch the
            // starter program after logging out.
            ViewModel.IsExitWithUpdate = true;
            ViewModel.CloseWindow();
        }

        /// <summary>
        /// 行情窗口关闭
        /// </summary>
        private void QuotaShellWindow_Closed(object sender, EventArgs e)
        {
            // Removing with a new delegate instance works because delegates compare equal when
            // their target and method match. These thirteen removals mirror the constructor's
            // subscriptions.
            CommonViewModel.LogoutWithErrorEvent -= new CommonViewModel.LogoutWithErrorHandle(CommonViewModel_LogoutWithErrorEvent);
            CommonViewModel.CTSMessageBoxShowEvent -= new CommonViewModel.CTSMessageBoxShowHandle(CommonViewModel_CTSMessageBoxShowEvent);
            CommonViewModel.CTSMessageBoxShowConfirmEvent -= CommonViewModel_CTSMessageBoxShowConfirmEvent;
            CommonViewModel.ExitWithUpdateEvent -= new CommonViewModel.ExitWithUpdateHandle(CommonViewModel_ExitWithUpdateEvent);
            CommonViewModel.LoginedEvent -= new CommonViewModel.LoginedHandle(CommonViewModel_LoginedEvent);
            CommonViewModel.LogoutEvent -= new CommonViewModel.LogoutHandle(CommonViewModel_LogoutEvent);
            CommonViewModel.LockScreenEvent -= new CommonViewModel.LockScreenHandle(CommonViewModel_LockScreenEvent);
            CommonViewModel.TransShellWindowActivatedEvent -= new CommonViewModel.TransShellWindowActivatedHandle(CommonViewModel_TransShellWindowActivatedEvent);
            CommonViewModel.SmallWindowActivatedEvent -= new CommonViewModel.SmallWindowActivatedHandle(CommonViewModel_SmallWindowActivatedEvent);
            CommonViewModel.OverTimerEvent -= new CommonViewModel.OverTimeHandle(CommonViewModel_OverTimerEvent);
            CommonViewModel.AutoLockScreenChangeEvent -= new CommonViewModel.AutoLockScreenChangeHandle(CommonViewModel_AutoLockScreenChangeEvent);
            CommonViewModel.TextBoxInputEvent -= new CommonViewModel.TextBoxInputHandle(CommonViewModel_TextBoxInputEvent);
            CommonViewModel.QuotaNetStatusChangeEvent -= new CommonViewModel.QuotaNetStatusChangeHandle(CommonViewModel_QuotaNetStatusChangeEvent);
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }
            // Detaches the data context and then removes the keyboard hook, which otherwise
            // outlives the window.
            DataContext = null;

            UnKeyboardHook();
        }

        private void CommonViewModel_LogoutWithErrorEvent(string msg)
        {
            // Forwards to LogoutWithError, which lifts any screen lock before broadcasting logout
            // type 3 with the message.
            LogoutWithError(msg);
        }

        private void CommonViewModel_CTSMessageBoxShowEvent(string msg)
        {
            CTSMessageBox.Show(msg);
        }

        /// <summary>
        /// The order here matters. The search host needs screen coordinates, so it comes first. The
        /// keyboard hook and KeyDown are deferred to ContextIdle so they attach once pending
        /// higher-priority dispatcher work has run. Template parts are read after the template is
        /// applied. PropertyChanged is subscribed before InitMenus so the menu changes build
        /// buttons, and the header exists before that because the FirstMenus handler calls into it.
        /// Activated and Deactivated are wired last because their handlers assume the footer and
        /// the timeout timer exist.
        /// </summary>
        private void QuotaShellWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //搜索栏
            InitKeyGeniusControl();
            ((HwndSource)PresentationSource.FromVisual(this)).AddHook(new HwndSourceHook(WndProc));
            //键盘钩子
            this.Dispatcher.BeginInvoke
                (DispatcherPriority.ContextIdle, new Action(() =>
            {
                this.KeyDown += new System.Windows.Input.KeyEventHandler(QuotaShellWindow_KeyDown);
                SetKeyboardHook();
            }));
            InitializeEvent();
            // Reads the native style, clears only the WS_SYSMENU bit (0x00080000) with a bitwise
            // AND, and writes the result back.
            SetWindowLong(new WindowInteropHelper(this).Handle, GWL_STYLE,
                GetWindowLong(new WindowInteropHelper(this).Handle, GWL_STYLE) & ~WS_SYSMENU);//去掉系统菜单
            Title = DefaultValues.QuotaShellWindowTitle;
            // Sets the minimum and default sizes, then always opens maximized.
            InitializeWindowSize();
            ViewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            InitializeSystemLogo();
            InitializeHeader();
            InitializeFooter();
            InitializeQuotaNetStatus();
            ViewModel.InitMenus();

            //处理顶部线程
            if (GlobalValues.IsLogined == 2)
            {
                InitTimer();
            }
            else
            {
                InitTimerWithGuest();
            }

            Deactivated += new EventHandler(QuotaShellWindow_Deactivated);
            Activated += new EventHandler(QuotaShellWindow_Activated);
            m_Header.CheckHomeMenu();

            if (ViewModel == null)
            {
                return;
            }

            // The tray icon is created only when a view model exists. LockScreen(false), WndProc
            // and ShowTrayIcon use notifyIcon, so those paths depend on this call having run.
            InitTray();

            InitEntrustTradeHelpIntros();
        }

        /// <summary>
        /// 后台获取委托交易帮助信息
        /// </summary>
        private void InitEntrustTradeHelpIntros()
        {
            // Fires a request on a thread-pool thread with no completion handler. Whatever the
            // request produces is handled inside QuotaShellRequest.
            BackgroundWorker initEntrustTradeHelpWorker = new BackgroundWorker();
            initEntrustTradeHelpWorker.WorkerSupportsCancellation = true;
            initEntrustTradeHelpWorker.DoWork += new DoWorkEventHandler(initEntrustTradeHelpWorker_DoWork);
            initEntrustTradeHelpWorker.RunWorkerAsync();
        }

        private void initEntrustTradeHelpWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            QuotaShellRequest.EntrustTradeHelpIntrosRequest();
        }

        /// <summary>
        /// Stops repeated lock failures from stacking dialogs. It is reset only when the user
        /// presses OK on that dialog or when OverTimeHandle runs.
        /// </summary>
        private bool m_IsLockScreenErrorMessageBoxShowing = false;
        /// <summary>
        /// 锁定界面
        /// </summary>
        /// <param name="isLock">是否锁定</param>
        private void CommonViewModel_LockScreenEvent(bool isLock, int triggerType)
        {
            //行情网络已中断，停止行情条碰撞事件
            if (GlobalValues.QuotaNetStatus == 3)
            {
                return;
            }

            //如果不是超时、退出类型触发的锁定界面
            if (triggerType != 3 && triggerType != 4 && triggerType != 5)
            {
                // While a native modal window is open, lock triggers other than 3, 4 and 5 are
                // ignored.
                if (NativeMethods.IsAnyModalWindowShow() == 1) //有模式对话框，则不存在锁定界面
                {
                    return;
                }
            }

            if (isLock)
            {
                // Types 1, 2 and 6 each set one window's lock flag and lock only when every open
                // window has reported, using the same rule as the timeout handler. Any other lock
                // type skips this check and locks at once. An unlock clears all three flags.
                if (triggerType == 1)
                {
                    m_ScreenLock_Quotation = true;
                }
                else if (triggerType == 2)
                {
                    m_ScreenLock_Transaction = true;
                }
                else if (triggerType == 6)
                {
                    m_ScreenLock_SmallWindow = true;
                }

                if (triggerType == 1 || triggerType == 2 || triggerType == 6)
                {
                    if (GlobalValues.TransSmallWindow != null)
                    {
                        if (!(m_ScreenLock_Quotation && m_ScreenLock_SmallWindow))
                        {
                            return;
                        }
                    }

                    else if (ViewModel.IsTransShellWindowShow)
                    {
                        if (!(m_ScreenLock_Quotation && m_ScreenLock_Transaction))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!m_ScreenLock_Quotation)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                m_ScreenLock_Quotation = false;
                m_ScreenLock_Transaction = false;
                m_ScreenLock_SmallWindow = false;
            }

            if (isLock)
            {
                // A second lock request while already locked does nothing.
                if (ViewModel.IsScreenLocked)
                {
                    return;
                }

                // The unlock view model is created before locking. If it could not get its random
                // id, it is disposed and the screen stays unlocked. The error dialog appears only
                // once until acknowledged, and the no-active timer is turned back on only if the
                // user presses OK.
                quotaShell_UnlockControlViewModel = new QuotaShell_UnlockControlViewModel();
                if (!quotaShell_UnlockControlViewModel.IsGetRandomIdSuccess)
                {
                    if (quotaShell_UnlockControlViewModel != null)
                    {
                        quotaShell_UnlockControlViewModel.DisposeViewModel();
                        quotaShell_UnlockControlViewModel = null;
                    }

                    if (!m_IsLockScreenErrorMessageBoxShowing)
                    {
                        m_IsLockScreenErrorMessageBoxShowing = true;
                        NativeMethods.EnableNoActiveTimer(0);
                        CTSMessageBoxResult res = CTSMessageBox.Show(TipMessages.NetErrorWithLockScreen);
                        if (res == CTSMessageBoxResult.OK)
                        {
                            m_IsLockScreenErrorMessageBoxShowing = false;
                            CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);
                            NativeMethods.EnableNoActiveTimer(1);
                        }
                    }
                    return;
                }

                //控制ActiveTimer
                NativeMethods.EnableNoActiveTimer(0);

                BackgroundWorker closeWindowWorker = new BackgroundWorker();
                closeWindowWorker.WorkerSupportsCancellation = true;
                closeWindowWorker.DoWork += new DoWorkEventHandler(closeWindowWorker_DoWork);
                closeWindowWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(closeWindowWorker_RunWorkerCompleted);
                closeWindowWorker.RunWorkerAsync();
                return;
            }

            //如果中转小窗口已经开启，中转小窗口也需要处理锁定界面
            if (ViewModel.IsTransShellWindowShow)
            {
                IModuleService uiModuleService = (IModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
                uiModuleService.LockScreen(isLock);
            }

            LockScreen(isLock);
        }

        /// <summary>
        /// Back on the UI thread after the modal windows are gone: the no-active timer is
        /// re-enabled, then the transaction shell (if shown) and this window are locked.
        /// </summary>
        private void closeWindowWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //控制ActiveTimer
            NativeMethods.EnableNoActiveTimer(1);

            //如果中转小窗口已经开启，中转小窗口也需要处理锁定界面
            if (ViewModel.IsTransShellWindowShow)
            {
                IModuleService uiModuleService = (IModuleService)ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];
                uiModuleService.LockScreen(true);
            }

            LockScreen(true);
        }



        void closeWindowWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.UIEndExistModal();
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        private void ExitProgram()
        {
            // The transaction shell service is fetched before anything is closed. The small window
            // and transaction shell close first and this window closes last, through the view
            // model. The resulting Closing sees IsOverTime still set and exits without a prompt.
            IModuleService listUINewAppModuleService = ModuleManager.ModuleDic[ModuleName.TransShellModule.ToString()];

            Window smallWindow = GlobalValues.TransSmallWindow;
            if (smallWindow != null)
            {
                smallWindow.Close();
            }

            //关闭中转窗口
            Window transShellWindow = listUINewAppModuleService.GetMainWindow();
            if (transShellWindow != null)
            {
                transShellWindow.Close();
            }




            //最后关闭行情窗口
            ViewModel.CloseWindow();

        }

        void closeWindowsWorkerWithOverTime_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.UIEndExistModal();
        }

        /// <summary>
        /// DoWork runs on a worker thread, so the login module's window is closed through
        /// Dispatcher.Invoke on the UI thread. Invoke blocks the worker until that close finishes.
        /// </summary>
        void closeLoginWindowWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action
               (() =>
               {
                   //取出modules中的窗口，并close
                   IModuleService uiModuleService = ModuleManager.ModuleDic[ModuleName.LoginModule.ToString()];

                   if (uiModuleService != null)
                   {
                       uiModuleService.CloseWindow();
                   }
               }));
        }

        void closeLoginWindowWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ViewModel.CloseWindow();
        }

        private void CommonViewModel_TransShellWindowActivatedEvent()
        {
            // Activating the transaction shell counts as activity there, so its lock and timeout
            // flags are cleared. This window's footer stays disabled until this window is
            // activated again.
            m_ScreenLock_Transaction = false;
            m_Timeout_Transaction = false;
            if (m_Footer != null)
            {
                m_Footer.IsEnabled = false;
            }
        }

        private void CommonViewModel_SmallWindowActivatedEvent()
        {
            // Activating the small window clears its lock and timeout flags, so a later
            // all-windows check waits for it to report again.
            m_ScreenLock_SmallWindow = false;
            m_Timeout_SmallWindow = false;
        }

        /// <summary>
        /// One lock flag and one timeout flag per shell window. Each is set by a trigger coming
        /// from that window and cleared when that window is activated or the screen is unlocked.
        /// </summary>
        private bool m_ScreenLock_Quotation = false;
        private bool m_ScreenLock_Transaction = false;
        private bool m_ScreenLock_SmallWindow = false;
        /// <summary>
        /// The NoInput timers poll GetLastInputInfo every 500 ms. The Deactivated timers run only
        /// between this window losing focus and regaining it, with an interval equal to the lock or
        /// timeout limit.
        /// </summary>
        private DispatcherTimer m_ScreenLockTimer_NoInput = null;
        private DispatcherTimer m_ScreenLockTimer_Deactivated = null;
        private bool m_Timeout_Quotation = false;
        private bool m_Timeout_Transaction = false;
        private bool m_Timeout_SmallWindow = false;

        private DispatcherTimer m_TimeoutTimer_NoInput = null;
        private DispatcherTimer m_TimeoutTimer_Deactivated = null;
        /// <summary>
        /// Set by CommonViewModel_TextBoxInputEvent and cleared by the next KeyDown.
        /// </summary>
        private bool m_IsTextBoxInputing = false;
        System.Windows.Forms.NotifyIcon notifyIcon;

        #region 锁定界面
        /// <summary>
        /// 访客超时线程
        /// </summary>
        private void InitTimerWithGuest()
        {
            // The guest setup stops both lock timers without discarding them. The timeout
            // deactivation timer gets the GuestOverTime interval, whether it is newly created or
            // reused.
            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }

            if (m_ScreenLockTimer_NoInput != null)
            {
                m_ScreenLockTimer_NoInput.Stop();
            }

            if (m_TimeoutTimer_Deactivated == null)
            {
                // The DispatcherTimer constructor that takes a handler starts the timer at once.
                // The Stop right after keeps it idle until QuotaShellWindow_Deactivated starts it.
                m_TimeoutTimer_Deactivated = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.GuestOverTime), DispatcherPriority.Normal, new EventHandler(TimeoutTimer_Deactivated_Tick), this.Dispatcher);
            }
            else
            {
                m_TimeoutTimer_Deactivated.Interval = TimeSpan.FromSeconds(GlobalValues.GuestOverTime);
            }
            m_TimeoutTimer_Deactivated.Stop();

            if (m_TimeoutTimer_NoInput == null)
            {
                m_TimeoutTimer_NoInput = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Normal, new EventHandler(TimeoutTimer_NoInputTimer_Tick), this.Dispatcher);
            }
            // Stop followed by Start restarts the idle poll even if it was already running.
            m_TimeoutTimer_NoInput.Stop();
            m_TimeoutTimer_NoInput.Start();
        }

        /// <summary>
        /// 停止所有线程
        /// </summary>
        private void StopTimer()
        {
            // Stops all four timers but keeps the instances, unlike DisposeWindow, which also
            // nulls them.
            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }

            if (m_ScreenLockTimer_NoInput != null)
            {
                m_ScreenLockTimer_NoInput.Stop();
            }

            if (m_TimeoutTimer_Deactivated != null)
            {
                m_TimeoutTimer_Deactivated.Stop();
            }

            if (m_TimeoutTimer_NoInput != null)
            {
                m_TimeoutTimer_NoInput.Stop();
            }
        }

        /// <summary>
        /// 初始化线程
        /// </summary>
        private void InitTimer()
        {
            // The lock deactivation timer takes LockTime only when it is first created. The
            // no-input lock poll is left stopped; it starts when AutoScreenLock becomes true in
            // ViewModel_PropertyChanged.
            if (m_ScreenLockTimer_Deactivated == null)
            {
                m_ScreenLockTimer_Deactivated = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.LockTime), DispatcherPriority.Normal, new EventHandler(ScreenLockTimer_Deactivated_Tick), this.Dispatcher);
            }
            m_ScreenLockTimer_Deactivated.Stop();

            if (m_ScreenLockTimer_NoInput == null)
            {
                m_ScreenLockTimer_NoInput = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Normal, new EventHandler(ScreenLockTimer_NoInputTimer_Tick), this.Dispatcher);
            }
            m_ScreenLockTimer_NoInput.Stop();

            if (m_TimeoutTimer_Deactivated == null)
            {
                m_TimeoutTimer_Deactivated = new DispatcherTimer(TimeSpan.FromSeconds(GlobalValues.OverTime), DispatcherPriority.Normal, new EventHandler(TimeoutTimer_Deactivated_Tick), this.Dispatcher);
            }
            else
            {
                // Overwrites any guest interval. For example, after a guest session with 1800
                // seconds, logging in with an OverTime of 600 leaves a 600-second deactivation
                // timeout.
                m_TimeoutTimer_Deactivated.Interval = TimeSpan.FromSeconds(GlobalValues.OverTime);
            }
            m_TimeoutTimer_Deactivated.Stop();

            if (m_TimeoutTimer_NoInput == null)
            {
                m_TimeoutTimer_NoInput = new DispatcherTimer(TimeSpan.FromMilliseconds(500), DispatcherPriority.Normal, new EventHandler(TimeoutTimer_NoInputTimer_Tick), this.Dispatcher);
            }
            m_TimeoutTimer_NoInput.Stop();
            m_TimeoutTimer_NoInput.Start();
        }

        /// <summary>
        /// A外线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenLockTimer_Deactivated_Tick(object sender, EventArgs e)
        {
            // Fires LockTime seconds after this window lost focus. It stops itself before
            // broadcasting, so each deactivation raises lock type 1 at most once.
            if (ViewModel == null)
            {
                return;
            }

            if (!ViewModel.IsScreenLocked)
            {
                m_ScreenLockTimer_Deactivated.Stop();
                CommonViewModel.LockScreenBroadcast(true, 1);
            }
        }

        /// <summary>
        /// B内线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenLockTimer_NoInputTimer_Tick(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            LASTINPUTINFO lastInput = new LASTINPUTINFO();
            lastInput.cbSize = Marshal.SizeOf(typeof(LASTINPUTINFO));
            // Get the Tick count when the last input occurred
            if (GetLastInputInfo(ref lastInput))
            {
                // The unchecked uint subtraction stays correct when the 32-bit tick count wraps.
                // For example, a current value of 5,000 against a dwTime of 4,294,966,000 gives
                // 6,296 ms. The limit is in milliseconds: a LockTime of 300 locks after more than
                // 300,000 ms idle. It keeps broadcasting type 3 on each tick until IsScreenLocked
                // becomes true.
                if (!ViewModel.IsScreenLocked && unchecked((uint)Environment.TickCount - lastInput.dwTime) > GlobalValues.LockTime * 1000)
                {
                    CommonViewModel.LockScreenBroadcast(true, 3);
                }
            }
        }

        /// <summary>
        /// C外线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeoutTimer_Deactivated_Tick(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            // Once IsOverTime is set, further ticks are ignored until a restore or logout clears
            // it.
            if (ViewModel.IsOverTime)
            {
                return;
            }

            Timeout(1);
        }

        /// <summary>
        /// D内线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeoutTimer_NoInputTimer_Tick(object sender, EventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            LASTINPUTINFO lastInput = new LASTINPUTINFO();
            lastInput.cbSize = Marshal.SizeOf(typeof(LASTINPUTINFO));
            // Get the Tick count when the last input occurred

            if (GetLastInputInfo(ref lastInput))
            {
                // IsLogined == 2 compares idle time with OverTime, and any other value with
                // GuestOverTime, both in seconds times 1000. For example, an OverTime of 600 fires
                // after 600,001 ms without input. Type 3 reaches OverTimeHandle directly in
                // CommonViewModel_OverTimerEvent, which sets IsOverTime and stops this poll.
                if (GlobalValues.IsLogined == 2)
                {
                    if (!ViewModel.IsOverTime && unchecked((uint)Environment.TickCount - lastInput.dwTime) > GlobalValues.OverTime * 1000)
                    {
                        Timeout(3);
                    }
                }
                else
                {
                    if (!ViewModel.IsOverTime && unchecked((uint)Environment.TickCount - lastInput.dwTime) > GlobalValues.GuestOverTime * 1000)
                    {
                        Timeout(3);
                    }
                }
            }
        }

        /// <summary>
        /// 超时
        /// </summary>
        /// <param name="triggerType"></param>
        private void Timeout(int triggerType)
        {
            // Stops the deactivation timer so it does not repeat the broadcast every interval. The
            // no-input poll keeps running until OverTimeHandle stops it.
            m_TimeoutTimer_Deactivated.Stop();
            CommonViewModel.OverTimeBroadcast(triggerType);
        }

        /// <summary>
        /// 销毁线程、释放内存
        /// </summary>
        private void DisposeWindow()
        {
            // Stops and drops all four timers. It then unsubscribes Activated and Deactivated,
            // whose handlers use m_TimeoutTimer_Deactivated without a null check. Finally it
            // disposes the tray icon and footer and unloads the graphics library. Every Closing
            // path that lets the window close calls it before the logout request.
            if (m_ScreenLockTimer_NoInput != null)
            {
                m_ScreenLockTimer_NoInput.Stop();
            }

            if (m_TimeoutTimer_NoInput != null)
            {
                m_TimeoutTimer_NoInput.Stop();
            }

            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }

            if (m_TimeoutTimer_Deactivated != null)
            {
                m_TimeoutTimer_Deactivated.Stop();
            }

            m_ScreenLockTimer_NoInput = null;
            m_TimeoutTimer_NoInput = null;
            m_ScreenLockTimer_Deactivated = null;
            m_TimeoutTimer_Deactivated = null;

            Deactivated -= new EventHandler(QuotaShellWindow_Deactivated);
            Activated -= new EventHandler(QuotaShellWindow_Activated);

            if (notifyIcon != null)
            {
                notifyIcon.Dispose();
            }

            m_Header = null;
            if (m_Footer != null)
            {
                m_Footer.DisposeControl();
            }
            m_Footer = null;

            //卸载图形库

            NativeMethods.UnInitGraph();
        }
        #endregion

        /// <summary>
        /// 强制登出
        /// </summary>
        private void LogoutWithError(string tipMsg)
        {
            // The lock is lifted before the logout so the unlock window is not left open over a
            // logged-out session. Type 3 then reaches CommonViewModel_LogoutEvent, which
            // rebroadcasts 5 and shows tipMsg at the end.
            if (ViewModel.IsScreenLocked)
            {
                //解锁界面
                CommonViewModel.LockScreenBroadcast(false, 1);
            }

            CommonViewModel.LogoutBroadcast(3, tipMsg);
        }

        /// <summary>
        /// 退出时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotaShellWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A failed start skips all exit work, including logout.
            if (!ViewModel.IsStartSuccess)
                return;

            // Timeout, exit for update and quote-network status 3 all close without asking. Open
            // windows are closed from a copy of the list, and the session is logged out if still
            // logged in.
            if (ViewModel.IsOverTime || ViewModel.IsExitWithUpdate || (GlobalValues.QuotaNetStatus == 3))
            {
                CommonViewModel.QuotaShellCloseBroadcast();

                List<Window> boardGetTransaction = new List<Window>(GlobalValues.OpenedWindow);
                foreach (var item in boardGetTransaction)
                {
                    if (item != null)
                        item.Close();
                }
                boardGetTransaction.Clear();
                boardGetTransaction = null;
                GlobalValues.OpenedWindow.Clear();

                DisposeWindow();

                if (ViewModel.IsLogined)
                {
                    LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                    if (logoutResponse == null)
                    {
                        WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                    }
                    else if (logoutResponse.TradeFlag != "0")
                    {
                        WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。ErrorCode：" 
                        + logoutResponse.ErrorCode 
                        + "，ErrorMsg：" 
                        + logoutResponse.ErrorMsg);
                    }
                }

                if (ViewModel.IsExitWithUpdate)
                {
                    //如果是退出时更新，这里还要做Starter启动。
                    Process exe = new Process();
                    // The starter path is relative to the current directory. Its working directory
                    // is everything before the last backslash: for a path ending in
                    // \\Starter\\run.exe, the working directory ends in \\Starter.
                    string openPath = System.IO.Path.Combine(Environment.CurrentDirectory, DefaultValues.StarterPath);
                    exe.StartInfo.FileName = openPath;
                    exe.StartInfo.WorkingDirectory = openPath.Substring(0, openPath.LastIndexOf("\\"));
                    exe.Start();
                }
            }
            //如果是退出界面锁定
            else if (ViewModel.IsScreenLocked)
            {
                // Closing while locked also skips the prompt. The returns after a failed logout
                // only end the handler; the window still closes because e.Cancel stays false.
                CommonViewModel.QuotaShellCloseBroadcast();
                DisposeWindow();

                if (ViewModel.IsLogined)
                {
                    LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                    if (logoutResponse == null)
                    {
                        WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                        return;
                    }
                    else if (logoutResponse.TradeFlag != "0")
                    {
                        WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。ErrorCode：" 
                        + logoutResponse.ErrorCode 
                        + "，ErrorMsg：" 
                        + logoutResponse.ErrorMsg);
                        return;
                    }
                }
            }
            else
            {
                //从快捷键直接退出
                if (GlobalValues.TransWindowQuitFlag == 1)
                {
                    Application.Current.Dispatcher.Invoke(new Action
                       (() =>
                       {
                           List<Window> boardGetTransaction = new List<Window>(GlobalValues.OpenedWindow);
                           foreach (var item in boardGetTransaction)
                           {
                               if (item != null)
                                   item.Close();
                           }
                           boardGetTransaction.Clear();
                           boardGetTransaction = null;

                           GlobalValues.OpenedWindow.Clear();
                       }), DispatcherPriority.ContextIdle);
                }

                //如果使用快捷键时，不出提示直接关闭程序时
                string logOffFlag = UserDataUtility.GetUserDataConfig(UserDataUtility.LogOffTipKey);
                // A stored "0" exits with no prompt. An empty or other value shows the
                // confirmation.
                if (!string.IsNullOrEmpty(logOffFlag) && logOffFlag.Equals("0"))
                {
                    // Flag 0 broadcasts the shell close and flag 1 moves to 2. Other values change
                    // nothing, and the window still closes.
                    if (GlobalValues.TransWindowQuitFlag == 0)
                    {
                        CommonViewModel.QuotaShellCloseBroadcast();
                    }

                    if (GlobalValues.TransWindowQuitFlag == 1)
                    {
                        GlobalValues.TransWindowQuitFlag = 2;
                    }

                    DisposeWindow();

                    if (ViewModel.IsLogined)
                    {
                        LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                        if (logoutResponse == null)
                        {
                            WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                            return;
                        }
                        else if (logoutResponse.TradeFlag != "0")
                        {
                            WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。ErrorCode：" 
                            + logoutResponse.ErrorCode 
                            + "，ErrorMsg：" 
                            + logoutResponse.ErrorMsg);
                            return;
                        }
                    }
                }
                else
                {
                    CTSMessageBoxResult resultObdevanClosed = CTSMessageBox.ShowLoginoff("退出提示", "您即将退出" + DefaultValues.SystemTitle + "，请确认", "确定", "取消");
                    if (resultObdevanClosed == CTSMessageBoxResult.OK)
                    {
                        if (GlobalValues.TransWindowQuitFlag == 0)
                        {
                            CommonViewModel.QuotaShellCloseBroadcast();
                        }

                        if (GlobalValues.TransWindowQuitFlag == 1)
                        {
                            GlobalValues.TransWindowQuitFlag = 2;
                        }

                        DisposeWindow();

                        if (ViewModel.IsLogined)
                        {
                            LogoutResponse logoutResponse = CommonRequest.LogoutRequest();
                            if (logoutResponse == null)
                            {
                                WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。logoutResponse为null，超时或网络异常。");
                                return;
                            }
                            else if (logoutResponse.TradeFlag != "0")
                            {
                                WriteRuntimeLog("调用方法[QuotaShellWindow_Closing]异常，调用登出接口失败。ErrorCode：" 
                                + logoutResponse.ErrorCode 
                                + "，ErrorMsg：" 
                                + logoutResponse.ErrorMsg);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Cancel keeps the window open by setting e.Cancel, and moves
                        // TransWindowQuitFlag from 1 to 3.
                        if (GlobalValues.TransWindowQuitFlag == 1)
                        {
                            GlobalValues.TransWindowQuitFlag = 3;
                        }
                        e.Cancel = true;
                        return;
                    }
                }


            }
        }


        #region 事件
        /// <summary>
        /// 属性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each menu level rebuilds its buttons when the view model raises that property.
            // FirstMenus also clears the header's system-menu check.
            if (e.PropertyName == "FirstMenus")
            {
                m_Header.UnCheckSystemMenu();
                InitFirstMenus();
            }

            if (e.PropertyName == "SecondMenus")
            {
                InitSecondMenus();
            }

            if (e.PropertyName == "LeftMenus")
            {
                InitLeftMenus();
            }

            if (e.PropertyName == "AutoScreenLock")
            {
                // AutoScreenLock on sends "LockDelay=" plus LockTime, for example "LockDelay=300",
                // and starts the no-input lock poll. Off sends "LockDelay=0" and stops both lock
                // timers. The null checks cover changes made before InitTimer has created them.
                CommonViewModel.AutoLockScreenChangeBroadcast(ViewModel.AutoScreenLock);
                if (ViewModel.AutoScreenLock)
                {
                    string delaySysParam = "LockDelay=" + GlobalValues.LockTime;
                    NativeMethods.SysParamChanged(delaySysParam);
                    if (m_ScreenLockTimer_NoInput != null)
                    {
                        m_ScreenLockTimer_NoInput.Start();
                    }
                }
                else
                {
                    string delaySysParam = "LockDelay=0";
                    NativeMethods.SysParamChanged(delaySysParam);
                    if (m_ScreenLockTimer_NoInput != null)
                    {
                        m_ScreenLockTimer_NoInput.Stop();
                    }
                    if (m_ScreenLockTimer_Deactivated != null)
                    {
                        m_ScreenLockTimer_Deactivated.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotaShellWindow_Activated(object sender, EventArgs e)
        {
            // Re-enables the footer that TransShellWindowActivated disabled, and moves focus both
            // in WPF and natively. Activity here clears this window's flags and stops both
            // deactivation timers. m_TimeoutTimer_Deactivated is assumed non-null, which holds
            // because the Loaded handler creates it before subscribing.
            m_Footer.IsEnabled = true;
            Focus();
            NativeMethods.SetFocus2CurrentWnd();

            CommonViewModel.QuotaShellWindowActivatedBroadcast();
            m_HookPressedKey = string.Empty;
            m_ScreenLock_Quotation = false;
            m_Timeout_Quotation = false;
            if (m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Stop();
            }
            m_TimeoutTimer_Deactivated.Stop();
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuotaShellWindow_Deactivated(object sender, EventArgs e)
        {
            // Clears the pending key so a key typed in another program cannot open the search
            // dialog later. The lock countdown starts only with auto lock on; the timeout
            // countdown always starts.
            m_HookPressedKey = string.Empty;
            if (ViewModel == null)
            {
                return;
            }

            if (ViewModel.AutoScreenLock && m_ScreenLockTimer_Deactivated != null)
            {
                m_ScreenLockTimer_Deactivated.Start();
            }

            m_TimeoutTimer_Deactivated.Start();
        }

        #endregion

        #region UI
        private void InitializeWindowSize()
        {
            // Sets the minimum and default sizes from DefaultValues. The default Width and Height
            // apply when the user restores the window from maximized.
            this.MinWidth = DefaultValues.QuotaMinWindowWidth;
            this.MinHeight = DefaultValues.QuotaMinWindowHeight;
            this.Width = DefaultValues.QuotaWindowWidth;
            this.Height = DefaultValues.QuotaWindowHeight;

            //QuotaShell开启时，总是最大化
            this.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// 初始化一级菜单
        /// </summary>
        private void InitFirstMenus()
        {
            // Rebuilds the top menu from FirstMenus, skipping items with Visible or UserVisible
            // false. The item to check is m_OpenFirstMenuItem if set, otherwise the first visible
            // item. While m_IsInitingMenu is true, every button is left unchecked.
            FirstMenuPresenter.Children.Clear();
            ConfigMenuItem firstConfigMenuItem = null;

            //存在首页等菜单，OpenFirstMenuItem设置了，firstConfigMenuItem为OpenFirstMenuItem
            if (ViewModel.m_OpenFirstMenuItem != null)
            {
                firstConfigMenuItem = ViewModel.m_OpenFirstMenuItem;
            }

            foreach (ConfigMenuItem cMenuItem in ViewModel.FirstMenus)
            {
                if (cMenuItem.Visible && cMenuItem.UserVisible)
                {
                    ToggleButton item = new ToggleButton();
                    item.Cursor = Cursors.Hand;
                    item.HorizontalAlignment = HorizontalAlignment.Left;
                    if (GlobalValues.IsSimulationInterface)
                    {
                        item.Style = (Style)Application.Current.Resources["SimFirstMenuToggleButton"];
                    }
                    else
                    {
                        item.Style = (Style)Application.Current.Resources["FirstMenuToggleButton"];
                    }
                    item.Content = cMenuItem.Title;
                    MenuButton menuButton = new MenuButton(1, cMenuItem);
                    item.Tag = menuButton;
                    item.Click += new RoutedEventHandler(btMenu_Click);

                    if (firstConfigMenuItem == null)
                    {
                        firstConfigMenuItem = cMenuItem;
                        item.IsChecked = true;
                    }
                    else if (firstConfigMenuItem == cMenuItem)
                    {
                        item.IsChecked = true;
                    }

                    //菜单栏构件时，点击首页
                    if (ViewModel.m_IsInitingMenu)
                    {
                        item.IsChecked = false;
                    }

                    FirstMenuPresenter.Children.Add(item);
                }
            }

            // With nothing open at any level, the default item is clicked unless it has sub-items
            // or menus are still being built. For example, with FirstMenus B and C visible and
            // nothing open, B is checked, and if B has no children MenuClick(1, B, false) runs.
            if ((ViewModel.m_OpenFirstMenuItem == null)
                && (ViewModel.m_OpenSecondMenuItem == null)
                && (ViewModel.m_OpenLeftMenuItem == null)
                && (firstConfigMenuItem != null))
            {
                //有子菜单时不加载默认的菜单
                if (firstConfigMenuItem.MenuItems != null && firstConfigMenuItem.MenuItems.Count > 0)
                {
                    return;
                }

                //菜单栏构件时，点击首页
                if (!ViewModel.m_IsInitingMenu)
                {
                    ViewModel.MenuClick(1, firstConfigMenuItem, false);
                }
            }
        }

        /// <summary>
        /// 初始化二级菜单
        /// </summary>
        private void InitSecondMenus()
        {
            // Same pattern for the second level. m_CurrentFirstMenuItem must be non-null here
            // because its Key is read unconditionally.
            SecondMenuPresenter.Children.Clear();

            ConfigMenuItem secondConfigMenuItem = null;

            if (ViewModel.m_OpenSecondMenuItem != null)
            {
                secondConfigMenuItem = ViewModel.m_OpenSecondMenuItem;
            }

            // Under the information menu with no open second item, the last-used key from
            // GetLastInfoMenuKey is preselected, but only if a visible item has that key.
            if (secondConfigMenuItem == null && ViewModel.m_CurrentFirstMenuItem.Key == "menuInformation")
            {
                string keyLastInfoMenu = ViewModel.GetLastInfoMenuKey();
                if (!string.IsNullOrEmpty(keyLastInfoMenu))
                {
                    foreach (ConfigMenuItem cMenuItem in ViewModel.SecondMenus)
                    {
                        if (cMenuItem.Visible && cMenuItem.UserVisible && cMenuItem.Key == keyLastInfoMenu)
                        {
                            secondConfigMenuItem = cMenuItem;
                            break;
                        }
                    }
                }
            }

            foreach (ConfigMenuItem cMenuItem in ViewModel.SecondMenus)
            {
                if (cMenuItem.Visible && cMenuItem.UserVisible)
                {
                    ToggleButton item = new ToggleButton();
                    item.Cursor = Cursors.Hand;
                    item.HorizontalAlignment = HorizontalAlignment.Left;
                    if (GlobalValues.IsSimulationInterface)
                    {
                        item.Style = (Style)Application.Current.Resources["SimSecondMenuToggleButton"];
                    }
                    else
                    {
                        item.Style = (Style)Application.Current.Resources["SecondMenuToggleButton"];
                    }
                    item.Content = cMenuItem.Title;
                    MenuButton menuButton = new MenuButton(2, cMenuItem);
                    item.Tag = menuButton;
                    item.Click += new RoutedEventHandler(btMenu_Click);

                    if (secondConfigMenuItem == null)
                    {
                        secondConfigMenuItem = cMenuItem;
                        item.IsChecked = true;
                    }
                    else if (secondConfigMenuItem == cMenuItem)
                    {
                        item.IsChecked = true;
                    }

                    //菜单栏构件时，点击首页
                    if (ViewModel.m_IsInitingMenu)
                    {
                        item.IsChecked = false;
                    }

                    SecondMenuPresenter.Children.Add(item);
                }
            }

            if ((ViewModel.m_OpenSecondMenuItem == null)
                && (ViewModel.m_OpenLeftMenuItem == null)
                && (secondConfigMenuItem != null))
            {
                // A default second-level item with children builds the left menu instead of being
                // clicked.
                if (secondConfigMenuItem.MenuItems != null && secondConfigMenuItem.MenuItems.Count > 0)
                {
                    ViewModel.InitLeftMenus(secondConfigMenuItem);
                    return;
                }

                //菜单栏构件时，点击首页
                if (!ViewModel.m_IsInitingMenu)
                {
                    ViewModel.MenuClick(2, secondConfigMenuItem, false);
                }
            }
        }

        /// <summary>
        /// 初始化侧边栏
        /// </summary>
        private void InitLeftMenus()
        {
            // Items whose MenuItems is not null become an Expander holding level-4 toggles; other
            // items become level-3 toggles. The first qualifying item, or m_OpenLeftMenuItem, is
            // checked and its expander expanded, unless menus are still being built.
            LeftMenuPresenter.Children.Clear();
            ConfigMenuItem leftConfigMenuItem = null;

            if (ViewModel.m_OpenLeftMenuItem != null)
            {
                leftConfigMenuItem = ViewModel.m_OpenLeftMenuItem;
            }

            foreach (ConfigMenuItem cMenuItem in ViewModel.LeftMenus)
            {
                if (cMenuItem.Visible && cMenuItem.UserVisible)
                {
                    if (cMenuItem.MenuItems != null)
                    {
                        Expander expander = new Expander();
                        expander.Cursor = Cursors.Hand;
                        expander.Header = cMenuItem.Title;
                        expander.Style = (Style)Application.Current.Resources["LeftMenuExpanderStyle"];
                        StackPanel stackPanel = new StackPanel();
                        stackPanel.Orientation = Orientation.Vertical;
                        expander.Content = stackPanel;
                        foreach (ConfigMenuItem subMenuItem in cMenuItem.MenuItems)
                        {
                            if (subMenuItem.Visible && cMenuItem.UserVisible)
                            {
                                ToggleButton subToggle = new ToggleButton();
                                subToggle.Cursor = Cursors.Hand;
                                subToggle.HorizontalAlignment = HorizontalAlignment.Left;
                                subToggle.Style = (Style)Application.Current.Resources["LeftMenuFourToggleButton"];
                                subToggle.Content = subMenuItem.Title;
                                MenuButton menuButton = new MenuButton(4, subMenuItem);
                                subToggle.Tag = menuButton;
                                subToggle.Click += new RoutedEventHandler(btMenu_Click);

                                if (leftConfigMenuItem == null)
                                {
                                    leftConfigMenuItem = subMenuItem;
                                    expander.IsExpanded = true;
                                    subToggle.IsChecked = true;
                                }
                                else if (leftConfigMenuItem == subMenuItem)
                                {
                                    expander.IsExpanded = true;
                                    subToggle.IsChecked = true;
                                }

                                //菜单栏构件时，点击首页
                                if (ViewModel.m_IsInitingMenu)
                                {
                                    expander.IsExpanded = false;
                                    subToggle.IsChecked = false;
                                }

                                stackPanel.Children.Add(subToggle);
                            }
                        }
                        LeftMenuPresenter.Children.Add(expander);
                    }
                    else
                    {
                        ToggleButton singleToggle = new ToggleButton();
                        singleToggle.Cursor = Cursors.Hand;
                        singleToggle.HorizontalAlignment = HorizontalAlignment.Left;
                        singleToggle.Style = (Style)Application.Current.Resources["LeftMenuThirdToggleButton"];
                        singleToggle.Content = cMenuItem.Title;
                        MenuButton menuButton = new MenuButton(3, cMenuItem);
                        singleToggle.Tag = menuButton;
                        singleToggle.Click += new RoutedEventHandler(btMenu_Click);

                        if (leftConfigMenuItem == null)
                        {
                            leftConfigMenuItem = cMenuItem;
                            singleToggle.IsChecked = true;
                        }
                        else if (leftConfigMenuItem == cMenuItem)
                        {
                            singleToggle.IsChecked = true;
                        }

                        //菜单栏构件时，点击首页
                        if (ViewModel.m_IsInitingMenu)
                        {
                            singleToggle.IsChecked = false;
                        }

                        LeftMenuPresenter.Children.Add(singleToggle);
                    }
                }
            }

            //是第一级菜单是常用菜单的菜单选项时，如果有第一个，则第一个选中
            if ((ViewModel.m_OpenSecondMenuItem == null)
                    && (ViewModel.m_OpenLeftMenuItem == null))
            {
                if (ViewModel.m_OpenFirstMenuItem != null)
                {
                    if (!ViewModel.m_IsInitingMenu && leftConfigMenuItem != null)
                    {
                        ViewModel.MenuClick(5, leftConfigMenuItem, false);
                    }
                }
                else
                {
                    if (!ViewModel.m_IsInitingMenu && leftConfigMenuItem != null)
                    {
                        ViewModel.MenuClick(5, leftConfigMenuItem, false);
                    }
                }
            }
        }

        /// <summary>
        /// 点击菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btMenu_Click(object sender, RoutedEventArgs e)
        {
            // The Tag is the MenuButton that the Init*Menus methods attach, holding the level and
            // the menu item.
            ToggleButton toggle = sender as ToggleButton;

            MenuButton menuButton = (MenuButton)toggle.Tag;

            //积存贵金属业务已停用
            if (toggle.Content.Equals("积存贵金属"))
            {
                // A button with this title is unchecked and shows a notice instead of opening a
                // page.
                toggle.IsChecked = false;

                CTSMessageBox.Show("系统提示", "       尊敬的客户，因软件改版升级，示例银行客户端原积存金业务版块已停用。如需通过线上渠道办理积存金业务，可使用示例银行手机银行或网上银行。感谢您的理解与支持！", "我知道了", "");
                return;
            }

            // reset menu states
            if (menuButton.MenuLevel == 1)
            {
                // Level 1 clears the header's system menu and every top button. In the simulation
                // interface, when IsLogined is not 2, the game menu key opens the login dialog
                // with that key and stops here.
                m_Header.UnCheckSystemMenu();

                foreach (var t in this.FirstMenuPresenter.Children)
                {
                    ToggleButton tb = ((ToggleButton)(object)t);
                    tb.IsChecked = false;
                }

                // 模拟是游客的情况下，点击玩游戏时，跳到模拟登陆界面，需要传递菜单key进去。
                if (GlobalValues.IsSimulationInterface && GlobalValues.IsLogined != 2)
                {
                    string firstKey = menuButton.CMenuItem.Key;
                    if (firstKey.Equals(DefaultValues.simulationGameMenuKey))
                    {
                        ViewModel.ShowLogin(true, 5, firstKey, string.Empty, true, string.Empty);
                        return;
                    }
                }
            }
            else if (menuButton.MenuLevel == 2)
            {
                // Level 2 clears every second-level button. The same simulation check applies for
                // the two game sub-keys.
                foreach (var t in this.SecondMenuPresenter.Children)
                {
                    ToggleButton tb = ((ToggleButton)(object)t);
                    tb.IsChecked = false;
                }


                // 模拟是游客的情况下，点击玩游戏时，跳到模拟登陆界面，需要传递菜单key进去。
                if (GlobalValues.IsSimulationInterface && GlobalValues.IsLogined != 2)
                {
                    string secondKey = menuButton.CMenuItem.Key;
                    if (secondKey.Equals(DefaultValues.simulationGamePersonalKey) || secondKey.Equals(DefaultValues.simulationGameAllKey))
                    {
                        ViewModel.ShowLogin(true, 5, secondKey, string.Empty, true, string.Empty);
                        return;
                    }
                }
            }
            else if (menuButton.MenuLevel == 3)
            {
                // Levels 3 and 4 collapse every expander and uncheck every left toggle. The casts
                // assume the left panel holds only Expanders with a StackPanel of toggles, and
                // single toggles, as InitLeftMenus builds it.
                foreach (var t in this.LeftMenuPresenter.Children)
                {
                    if (((UIElement)t).GetType() == typeof(Expander))
                    {
                        Expander ex = (Expander)(UIElement)t;
                        ex.IsExpanded = false;
                        StackPanel sp = (StackPanel)ex.Content;
                        foreach (var t2 in sp.Children)
                        {
                            ToggleButton tb = ((ToggleButton)(object)t2);
                            tb.IsChecked = false;
                        }

                        continue;
                    }

                    ToggleButton tb2 = ((ToggleButton)(object)t);
                    tb2.IsChecked = false;
                }
            }
            else if (menuButton.MenuLevel == 4)
            {
                foreach (var t in this.LeftMenuPresenter.Children)
                {
                    if (((UIElement)t).GetType() == typeof(Expander))
                    {
                        Expander ex = (Expander)(UIElement)t;
                        ex.IsExpanded = false;
                        StackPanel sp = (StackPanel)ex.Content;
                        foreach (var t2 in sp.Children)
                        {
                            ToggleButton tb = ((ToggleButton)(object)t2);
                            tb.IsChecked = false;
                        }

                        continue;
                    }

                    ToggleButton tb2 = ((ToggleButton)(object)t);
                    tb2.IsChecked = false;
                }

                // For level 4, the clicked toggle's expander is found through the parents that
                // InitLeftMenus set up (toggle, StackPanel, Expander) and expanded again.
                StackPanel stackPanel = (StackPanel)toggle.Parent;
                Expander expander = (Expander)stackPanel.Parent;
                expander.IsExpanded = true;
            }

            // Forced to true so clicking an already-checked item keeps it checked instead of
            // toggling it off.
            toggle.IsChecked = true;
            ViewModel.MenuClick(menuButton.MenuLevel, menuButton.CMenuItem, false);

        }

        /// <summary>
        /// 取消选择顶部菜单
        /// </summary>
        public void UnCheckFirstMenus()
        {
            // Unchecks every button in the top menu panel without changing the view model's
            // selection.
            foreach (var t in this.FirstMenuPresenter.Children)
            {
                ToggleButton tb = ((ToggleButton)(object)t);
                tb.IsChecked = false;
            }
        }

        /// <summary>
        /// 取消选择次级菜单
        /// </summary>
        public void UnCheckSecondMenus()
        {
            // Same for the second-level panel.
            foreach (var t in this.SecondMenuPresenter.Children)
            {
                ToggleButton tb = ((ToggleButton)(object)t);
                tb.IsChecked = false;
            }
        }

        /// <summary>
        /// 处理收起展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void brdCollapsed_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Collapsing the left menu frees its space in layout. The arrow image and tooltip
            // switch to match.
            if (LeftMenuPresenter.Visibility == Visibility.Visible)
            {
                LeftMenuPresenter.Visibility = Visibility.Collapsed;
                imgCollaspedArrow.Source = (ImageSource)Application.Current.Resources["QuotaShell_CollapsedArrow2"];
                brdCollapsed.ToolTip = "展开导航栏";
            }
            else
            {
                LeftMenuPresenter.Visibility = Visibility.Visible;
                imgCollaspedArrow.Source = (ImageSource)Application.Current.Resources["QuotaShell_CollapsedArrow"];
                brdCollapsed.ToolTip = "收起导航栏";
            }
        }

        #endregion

        /// <summary>
        /// 初始化系统logo
        /// </summary>
        private void InitializeSystemLogo()
        {
            SystemLogo.Cursor = Cursors.Hand;
            SystemLogo.ToolTip = "打开示例银行门户网站";
            // Opens the home page only on a single click. The press is marked handled for every
            // click count, so it goes no further up the element tree.
            SystemLogo.PreviewMouseLeftButtonDown += (s, e) =>
            {
                if (e.ClickCount == 1)
                {
                    CommonHelper.OpenPageWithIE(DefaultValues.OBDEVANHomeUrl);
                }
                e.Handled = true;
            };
        }

        /// <summary>
        /// 初始化窗口头
        /// </summary>
        private void InitializeHeader()
        {
            // Each call creates a new header and places it in the template's SystemMenuPresenter
            // border, replacing any earlier one.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Border systemMenuPresenter = (Border)baseWindowTemplate.FindName("SystemMenuPresenter", this);
            m_Header = new QuotaShellWindowHeaderControl();
            systemMenuPresenter.Child = m_Header;
        }

        /// <summary>
        /// 初始化窗口尾
        /// </summary>
        private void InitializeFooter()
        {
            // Each call creates a new footer in the template's FooterPresenter border.
            // DisposeWindow later calls DisposeControl on it.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Border footerPresenter = (Border)baseWindowTemplate.FindName("FooterPresenter", this);
            m_Footer = new QuotaShellWindowFooterControl();
            footerPresenter.Child = m_Footer;
        }

        /// <summary>
        /// 初始化行情网络状态
        /// </summary>
        private void InitializeQuotaNetStatus()
        {
            // Starts in the same connecting display that status 0 shows.
            brdQuotaNetConnected.Visibility = Visibility.Hidden;
            spQuotaConnect.Visibility = Visibility.Visible;
            btnQuotaConnect.Visibility = Visibility.Hidden;
            tbQuotaConnect.Text = "正在连接，请稍候...";
        }

        private void btnQuotaConnect_Click(object sender, RoutedEventArgs e)
        {
            // A manual reconnect turns off the popup for the next failure, calls LogonChanged with
            // 0 and then with the current IsLogined value, and resets the status to 0.
            m_IsQuotaNetMessageBoxShow = false;
            btnQuotaConnect.Visibility = Visibility.Hidden;
            tbQuotaConnect.Text = "正在连接，请稍候...";
            CommonViewModel.LogonChanged(0, false);
            CommonViewModel.LogonChanged(GlobalValues.IsLogined, false);
            GlobalValues.QuotaNetStatus = 0;
        }

        /// <summary>
        /// 行情网络状态发生变化
        /// </summary>
        private void CommonViewModel_QuotaNetStatusChangeEvent(string errorcode)
        {
            //初始化状态
            if (GlobalValues.QuotaNetStatus == 0)
            {
                // Each status sets the connected badge, connecting panel and retry button
                // together. Status 0 hides the button while connecting.
                WriteRuntimeLog("与行情网关的连接断开，GlobalValues.QuotaNetStatus==0，错误码：" + errorcode);
                brdQuotaNetConnected.Visibility = Visibility.Hidden;
                spQuotaConnect.Visibility = Visibility.Visible;
                btnQuotaConnect.Visibility = Visibility.Hidden;
                tbQuotaConnect.Text = "正在连接，请稍候...";

            }
            //成功登录
            else if (GlobalValues.QuotaNetStatus == 1)
            {
                // Status 1 shows the connected badge and turns the failure popup back on.
                m_IsQuotaNetMessageBoxShow = true;
                brdQuotaNetConnected.Visibility = Visibility.Visible;
                spQuotaConnect.Visibility = Visibility.Hidden;
            }
            //登录失败
            else if (GlobalValues.QuotaNetStatus == 2)
            {
                WriteRuntimeLog("与行情网关的连接失败，GlobalValues.QuotaNetStatus==2，错误码：" + errorcode);

                brdQuotaNetConnected.Visibility = Visibility.Hidden;
                spQuotaConnect.Visibility = Visibility.Visible;
                btnQuotaConnect.Visibility = Visibility.Visible;

                // On status 2, with the popup enabled, the user may reconnect from the dialog,
                // which does what the retry button does. With the popup off, only the failure text
                // appears.
                if (m_IsQuotaNetMessageBoxShow)
                {
                    tbQuotaConnect.Text = "行情已断开";

                    CTSMessageBoxResult res = CTSMessageBox.Show("行情连接已断开，请重新连接。", "连接", "取消");
                    if (res == CTSMessageBoxResult.OK)
                    {
                        m_IsQuotaNetMessageBoxShow = true;
                        btnQuotaConnect.Visibility = Visibility.Hidden;
                        tbQuotaConnect.Text = "正在连接，请稍候...";
                        CommonViewModel.LogonChanged(0, false);
                        CommonViewModel.LogonChanged(GlobalValues.IsLogined, false);
                        GlobalValues.QuotaNetStatus = 0;
                        
                    }
                }
                else
                {
                    tbQuotaConnect.Text = "连接失败，请重试";
                }
            }
            //多端登录同时过期，退出
            else if (GlobalValues.QuotaNetStatus == 3)
            {
                // Status 3 closes every opened window from a copy of the list and shows the error.
                // The worker then ends native modal windows, unloads the graphics library and
                // calls Environment.Exit, so QuotaShellWindow_Closing and its logout request do
                // not run on this path.
                List<Window> boardGetTransaction = new List<Window>(GlobalValues.OpenedWindow);
                foreach (var item in boardGetTransaction)
                {
                    if (item != null)
                        item.Close();
                }
                boardGetTransaction.Clear();
                boardGetTransaction = null;
                GlobalValues.OpenedWindow.Clear();

                WriteRuntimeLog(TipMessages.QuotaMaxConnectedError);
                CTSMessageBox.Show(TipMessages.QuotaMaxConnectedError);

                BackgroundWorker exitWithMaxConnectWorker = new BackgroundWorker();
                exitWithMaxConnectWorker.WorkerSupportsCancellation = true;
                exitWithMaxConnectWorker.DoWork += new DoWorkEventHandler(exitWithMaxConnectWorker_DoWork);
                exitWithMaxConnectWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(exitWithMaxConnectWorker_RunWorkerCompleted);
                exitWithMaxConnectWorker.RunWorkerAsync();
                return;
            }
            else if (GlobalValues.QuotaNetStatus == 4)
            {
                // Status 4 shows the disconnected text and retry button without a dialog. Any
                // status outside 0 to 4 changes nothing.
                brdQuotaNetConnected.Visibility = Visibility.Hidden;
                spQuotaConnect.Visibility = Visibility.Visible;
                btnQuotaConnect.Visibility = Visibility.Visible;

                tbQuotaConnect.Text = "行情已断开";
            }
        }

        private void exitWithMaxConnectWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            NativeMethods.UIEndExistModal();
        }

        private void exitWithMaxConnectWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //卸载图形库
            NativeMethods.UnInitGraph();
            // Ends the process with exit code 0 after the graphics library is unloaded.
            Environment.Exit(0);
        }

        /// <summary>
        /// 处理解锁消息
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // RegisterWindowMessage returns the same id for the same name within the session, so
            // registering on every call still matches what the sender registered.
            int customerTradingSystemStartMsgFalg = 0;
            customerTradingSystemStartMsgFalg = NativeMethods.RegisterWindowMessage("CustomerTradingSystemStartMsgFlag");

            if (msg == customerTradingSystemStartMsgFalg)
            {
                //解锁
                if (lParam.ToInt32() == 999 && wParam.ToInt32() == 999)
                {
                    if (ViewModel.IsScreenLocked)
                    {
                        if (notifyIcon != null && notifyIcon.Visible)
                        {
                            ShowUnLockScreen();
                        }
                    }
                }

                handled = true;

            }

            return hwnd;
        }

        private void InitTray()
        {
            // The icon stays invisible until ShowTrayIcon(true). Double-clicking it and the single
            // menu entry both call ShowUnLockScreen.
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            notifyIcon.BalloonTipTitle = DefaultValues.SystemTitle;
            notifyIcon.BalloonTipText = "系统锁定，双击图标或选择右键菜单解锁";
            notifyIcon.Text = DefaultValues.SystemTitle;
            notifyIcon.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("pack://application:,,,/CustomerTradingSystem.Common.Views;component/Resources/Images/Icon2.ico")).Stream);
            notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            System.Windows.Forms.MenuItem resetLockMenuItem = new System.Windows.Forms.MenuItem("解锁");
            resetLockMenuItem.Click += (s, e) =>
            {
                ShowUnLockScreen();
            };
            System.Windows.Forms.MenuItem[] menuItems = { resetLockMenuItem };
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(menuItems);
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            ShowUnLockScreen();
        }

        /// <summary>
        /// 显示、隐藏通知区域
        /// </summary>
        /// <param name="isShow"></param>
        private void ShowTrayIcon(bool isShow)
        {
            // Showing the icon also shows the balloon text with a 2000 ms timeout. Hiding only
            // clears Visible.
            if (isShow)
            {
                notifyIcon.Visible = true;
                notifyIcon.ShowBalloonTip(2000);
            }
            else
            {
                notifyIcon.Visible = false;
            }
        }

        /// <summary>
        /// 显示、隐藏窗口蒙版
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowOverlay(bool isShow)
        {
            // A dimming overlay at 0.6 opacity. Hiding leaves that opacity in place, so the next
            // ShowOverlay or ShowLoading sets its own.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Border Overlay = (Border)baseWindowTemplate.FindName("Overlay", this);
            if (isShow)
            {
                Overlay.Opacity = 0.6;
                Overlay.Visibility = Visibility.Visible;
            }
            else
            {
                Overlay.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 显示、隐藏部分窗口蒙版
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowLoading(bool isShow)
        {
            // The same overlay at opacity 0 blocks input without dimming while the loading control
            // is shown. The footer is disabled and re-enabled explicitly along with it.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Border Overlay = (Border)baseWindowTemplate.FindName("Overlay", this);
            Border OverlayLoadingControl = (Border)baseWindowTemplate.FindName("OverlayLoadingControl", this);
            if (isShow)
            {
                Overlay.Opacity = 0;
                Overlay.Visibility = Visibility.Visible;
                OverlayLoadingControl.Visibility = Visibility.Visible;
                m_Footer.IsEnabled = false;
            }
            else
            {
                Overlay.Visibility = Visibility.Hidden;
                OverlayLoadingControl.Visibility = Visibility.Hidden;
                m_Footer.IsEnabled = true;
            }
        }

        private void ShowOverlayControl(bool isShow)
        {
            if (isShow)
            {
                // The unlock control is reused. If it still has a parent, it is still inside an
                // earlier unlock window, and no second window is opened. The view model created in
                // CommonViewModel_LockScreenEvent is reused when present.
                if (m_UnlockControl == null)
                {
                    m_UnlockControl = new QuotaShell_UnLockControl();
                }
                else
                {
                    if (m_UnlockControl.Parent != null)
                    {
                        return;
                    }
                }

                if (quotaShell_UnlockControlViewModel == null)
                {
                    quotaShell_UnlockControlViewModel = new QuotaShell_UnlockControlViewModel();
                }
                m_UnlockControl.DataContext = quotaShell_UnlockControlViewModel;

                m_UnLockWindow = new CTSEjectContainerWindow(false);
                m_UnLockWindow.Title = "解锁";
                m_UnLockWindow.Width = m_UnlockControl.Width;
                m_UnLockWindow.Height = m_UnlockControl.Height;
                m_UnLockWindow.ContentPresenter.Content = m_UnlockControl;
                // While IsScreenLocked is true the unlock window refuses to close. Any closing
                // path must clear that flag first.
                m_UnLockWindow.Closing += (s, e) =>
                {
                    if (ViewModel.IsScreenLocked)
                    {
                        e.Cancel = true;
                    }
                };

                m_UnLockWindow.Show();

            }
            else
            {
                // Clearing the content detaches m_UnlockControl, so its Parent becomes null and
                // the next lock can host it again.
                m_UnLockWindow.ContentPresenter.Content = null;
                m_UnLockWindow.DataContext = null;
                m_UnLockWindow.Close();
            }
        }

        private void EnabledWindow(bool isEnabled)
        {
            // Enables or disables the template's top and content borders together, which also
            // disables the title-bar drag and button handlers inside them.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Border ContentBorder = (Border)baseWindowTemplate.FindName("ContentBorder", this);
            Border TopBorder = (Border)baseWindowTemplate.FindName("TopBorder", this);

            TopBorder.IsEnabled = isEnabled;
            ContentBorder.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 锁定界面
        /// </summary>
        /// <param name="isLock"></param>
        public void LockScreen(bool isLock)
        {
            if (isLock)
            {
                // Locking sets the flag before opening the unlock window, hides this window and
                // closes all opened windows from a copy of the list.
                ViewModel.IsScreenLocked = true;
                ShowOverlayControl(true);
                this.Visibility = Visibility.Hidden;

                List<Window> boardGetTransaction = new List<Window>(GlobalValues.OpenedWindow);
                foreach (var item in boardGetTransaction)
                {
                    if (item != null)
                        item.Close();
                }
                boardGetTransaction.Clear();
                boardGetTransaction = null;
                GlobalValues.OpenedWindow.Clear();

            }
            else
            {
                // IsScreenLocked is cleared before ShowOverlayControl(false); otherwise the unlock
                // window's Closing handler would cancel the close. The unlock view model is
                // disposed last and recreated on the next lock.
                notifyIcon.Visible = false;


                ViewModel.IsScreenLocked = false;
                ShowOverlayControl(false);
                this.Visibility = Visibility.Visible;

                //处理锁定界面时，因为使用HWND_TOPMOST而会重叠的问题
                CommonHelper.HandleRunningInstance(new WindowInteropHelper(this).Handle);

                if (quotaShell_UnlockControlViewModel != null)
                {
                    quotaShell_UnlockControlViewModel.DisposeViewModel();
                    quotaShell_UnlockControlViewModel = null;
                }

            }
        }

        public void UnLockScreen_CancelClick()
        {
            // Hides the unlock window instead of closing it and shows the tray icon. The icon, its
            // menu and the WndProc message bring the window back.
            m_UnLockWindow.Visibility = Visibility.Hidden;
            ShowTrayIcon(true);
        }

        private void ShowUnLockScreen()
        {
            // Hides the tray icon and shows the same unlock window again. It assumes a lock has
            // already created m_UnLockWindow.
            ShowTrayIcon(false);
            //解锁窗口
            m_UnLockWindow.Visibility = Visibility.Visible;
        }

        public void CloseUnlockWindow()
        {
            // Clears IsScreenLocked first so the unlock window's Closing handler allows the close,
            // then detaches its content before closing.
            if (m_UnLockWindow != null)
            {
                ViewModel.IsScreenLocked = false;
                m_UnLockWindow.ContentPresenter.Content = null;
                m_UnLockWindow.DataContext = null;
                m_UnLockWindow.Close();
            }
        }

        private void EnableCloseButton(bool isEnable)
        {
            // Finds the close button in the template and sets whether it is enabled.
            ControlTemplate baseWindowTemplate = (ControlTemplate)Application.Current.Resources["QuotaShellWindowControlTemplate"];
            Button closeBtn = (Button)baseWindowTemplate.FindName("btnClose", this);
            closeBtn.IsEnabled = isEnable;
        }

        /// <summary>
        /// The unlock control, its view model and the window hosting them live from a lock until
        /// the matching unlock. The control alone is kept across locks.
        /// </summary>
        private QuotaShell_UnLockControl m_UnlockControl = null;
        private QuotaShell_UnlockControlViewModel quotaShell_UnlockControlViewModel = null;
        private CTSEjectContainerWindow m_UnLockWindow = null;

        #region 封装方法
        private void WriteRuntimeLog(string msg)
        {
            // Adds the class-name prefix so entries from this window can be told apart in the
            // shared runtime log.
            LogHelper.WriteRuntimeLog("[QuotaShellWindow] " + msg);
        }

        #endregion

        #endregion
    }

}
