/*
 * Exposes a native ActiveX input control to .NET through COM interop. AxInputControlClass is the
 * creatable wrapper: the runtime forwards its extern methods to the native object through the dual
 * IAxInputControl interface, matched by DispId. Events flow the other way. The native object calls
 * OnFocus2 and OnBlur2 on the IDispatch-only _IAxInputControlEvents interface, and
 * _IAxInputControlEvents_SinkHelper implements that interface by invoking whichever of its two
 * delegate fields is set. Strings cross the boundary as BSTRs and object arguments as IUnknown
 * pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INPUTCONTROLLib
{
    /// <summary>
    /// Hidden from type-library browsers, and because of ClassInterfaceType.None no class interface
    /// is generated, so COM reaches the sink only through _IAxInputControlEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IAxInputControlEvents_SinkHelper : _IAxInputControlEvents
    {
        /// <summary>
        /// Invoked by OnFocus2. Null means no subscriber, and the focus event is then dropped.
        /// </summary>
        public _IAxInputControlEvents_OnFocus2EventHandler m_OnFocus2Delegate;
        public _IAxInputControlEvents_OnBlur2EventHandler m_OnBlur2Delegate;
        /// <summary>
        /// Public like the delegate fields, so code outside the class can set and read it. The
        /// constructor starts it at 0.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Reached through IDispatch with DispId 1. Because of the null check, a focus event with
        /// no handler attached returns without throwing.
        /// </summary>
        public void OnFocus2()
        {
            if (m_OnFocus2Delegate != null)
            {
                m_OnFocus2Delegate();
            }
        }

        /// <summary>
        /// Reached through IDispatch with DispId 2 and handled the same way as OnFocus2, using the
        /// blur delegate.
        /// </summary>
        public void OnBlur2()
        {
            if (m_OnBlur2Delegate != null)
            {
                m_OnBlur2Delegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create sinks. Each sink starts with no
        /// handlers, so events arriving before a delegate is assigned do nothing.
        /// </summary>
        internal _IAxInputControlEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnFocus2Delegate = null;
            m_OnBlur2Delegate = null;
        }
    }

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("INPUTCONTROLLib._IAxInputControlEvents\0\0")]
    [Guid("21649964-8983-4ECA-8DB5-CCC42A8AB0E8")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class AxInputControlClass : IAxInputControl, AxInputControl, _IAxInputControlEvents_Event
    {
        /// <summary>
        /// The runtime routes each InternalCall extern member to the matching native method. Each
        /// DispId must equal the one on IAxInputControl and in the type library, or late-bound
        /// calls reach a different member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void clear();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int getLength();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int isValid();

        /// <summary>
        /// The parameter carries an @ because in is a C# keyword. The string is marshalled as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern int compareWith([In] [MarshalAs(UnmanagedType.BStr)] string @in);

        /// <summary>
        /// pOther is passed as an IUnknown pointer, so any COM object can be handed over. The
        /// result is the native int, not a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern int isEqual([In] [MarshalAs(UnmanagedType.IUnknown)] object pOther);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern int AddKeyPart([MarshalAs(UnmanagedType.BStr)] string keyPart);

        /// <summary>
        /// As with isEqual, the argument crosses as IUnknown. The int result comes straight from
        /// the native control and is not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern int commit([In] [MarshalAs(UnmanagedType.IUnknown)] object pSubmit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern int commitKeyPart([In] [MarshalAs(UnmanagedType.IUnknown)] object pInputControl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern int CapsOnOrNot();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern int FocusOrNot();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern void updateSeed([In] [MarshalAs(UnmanagedType.BStr)] string seed);

        /// <summary>
        /// The marshaller converts the returned BSTR into a .NET string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string getInfo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern int setRules([In] [MarshalAs(UnmanagedType.BStr)] string m_bstrSetRules);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern int setChangeRules([In] [MarshalAs(UnmanagedType.BStr)] string m_bstrChangeRules);

        /// <summary>
        /// Each of the three IP setters and three MAC setters passes one BSTR and returns void, so
        /// the call itself gives the caller no status value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern void SetIP([In] [MarshalAs(UnmanagedType.BStr)] string IP);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern void SetIP2([In] [MarshalAs(UnmanagedType.BStr)] string IP2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void SetIP3([In] [MarshalAs(UnmanagedType.BStr)] string IP3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void SetMAC([In] [MarshalAs(UnmanagedType.BStr)] string MAC);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern void SetMAC2([In] [MarshalAs(UnmanagedType.BStr)] string MAC2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern void SetMAC3([In] [MarshalAs(UnmanagedType.BStr)] string MAC3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetLastError();

        /// <summary>
        /// Takes two input BSTRs and returns nothing, so any result of the call must be read
        /// through another member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern void GetVerifyInfo([In] [MarshalAs(UnmanagedType.BStr)] string name, [In] [MarshalAs(UnmanagedType.BStr)] string verifycode);
    }

    /// <summary>
    /// Dual interface, so callers can bind early through its vtable or late through IDispatch. The
    /// declaration order of these methods must match the native vtable, and each DispId must match
    /// the type library.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("D23AF34B-DBB1-4640-90C8-671CD8185484")]
    public interface IAxInputControl
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void clear();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        int getLength();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        int isValid();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        int compareWith([In] [MarshalAs(UnmanagedType.BStr)] string @in);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        int isEqual([In] [MarshalAs(UnmanagedType.IUnknown)] object pOther);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        int AddKeyPart([MarshalAs(UnmanagedType.BStr)] string keyPart);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(15)]
        int commit([In] [MarshalAs(UnmanagedType.IUnknown)] object pSubmit);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        int commitKeyPart([In] [MarshalAs(UnmanagedType.IUnknown)] object pInputControl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        int CapsOnOrNot();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        int FocusOrNot();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        void updateSeed([In] [MarshalAs(UnmanagedType.BStr)] string seed);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getInfo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        int setRules([In] [MarshalAs(UnmanagedType.BStr)] string m_bstrSetRules);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        int setChangeRules([In] [MarshalAs(UnmanagedType.BStr)] string m_bstrChangeRules);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        void SetIP([In] [MarshalAs(UnmanagedType.BStr)] string IP);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        void SetIP2([In] [MarshalAs(UnmanagedType.BStr)] string IP2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        void SetIP3([In] [MarshalAs(UnmanagedType.BStr)] string IP3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        void SetMAC([In] [MarshalAs(UnmanagedType.BStr)] string MAC);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        void SetMAC2([In] [MarshalAs(UnmanagedType.BStr)] string MAC2);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        void SetMAC3([In] [MarshalAs(UnmanagedType.BStr)] string MAC3);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastError();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        void GetVerifyInfo([In] [MarshalAs(UnmanagedType.BStr)] string name, [In] [MarshalAs(UnmanagedType.BStr)] string verifycode);
    }

    /// <summary>
    /// Declared as IDispatch-only, so the native control delivers events through Invoke, and only
    /// the DispIds 1 and 2 decide which method runs.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("DF794639-014F-49D6-9056-6AB7679148FC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IAxInputControlEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void OnFocus2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void OnBlur2();
    }

    /// <summary>
    /// ComVisible(false) keeps these handler types out of COM. They exist only for .NET code that
    /// subscribes to the two events, and their empty signatures match OnFocus2 and OnBlur2.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IAxInputControlEvents_OnBlur2EventHandler();

    [ComVisible(false)]
    public delegate void _IAxInputControlEvents_OnFocus2EventHandler();
}
