// The tlbimp-style coclass interface, event interface and coclass events of the input control.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INPUTCONTROLLib
{
    /// <summary>
    /// The coclass interface: it carries the default interface's IID, and `new AxInputControl()`
    /// creates an AxInputControlClass through the CoClass attribute.
    /// </summary>
    [ComImport]
    [Guid("D23AF34B-DBB1-4640-90C8-671CD8185484")]
    [CoClass(typeof(AxInputControlClass))]
    public interface AxInputControl : IAxInputControl, _IAxInputControlEvents_Event
    {
    }

    /// <summary>
    /// The managed event view of _IAxInputControlEvents. The runtime routes += and -= on a COM
    /// object to a _IAxInputControlEvents_EventProvider, which advises one sink per handler.
    /// </summary>
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComEventInterface(typeof(_IAxInputControlEvents), typeof(_IAxInputControlEvents_EventProvider))]
    public interface _IAxInputControlEvents_Event
    {
        event _IAxInputControlEvents_OnFocus2EventHandler OnFocus2;

        event _IAxInputControlEvents_OnBlur2EventHandler OnBlur2;
    }

    public partial class AxInputControlClass
    {
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IAxInputControlEvents_OnFocus2EventHandler OnFocus2;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IAxInputControlEvents_OnBlur2EventHandler OnBlur2;
    }
}
