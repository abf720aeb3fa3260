/*
 * Receives focus and blur callbacks from the COM input control through its event interface and
 * forwards each to the owning AxAxInputControl, which raises the matching .NET event with itself
 * as sender.
 */
namespace AxINPUTCONTROLLib {
    using System;
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// No class interface is generated, so COM sees only the implemented event interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxAxInputControlEventMulticaster : INPUTCONTROLLib._IAxInputControlEvents {
        
        private AxAxInputControl parent;
        
        public AxAxInputControlEventMulticaster(AxAxInputControl parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// The COM callback carries no data, so a fresh empty EventArgs is passed on.
        /// </summary>
        public virtual void OnFocus2() {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnFocus2(parent, e);
        }
        
        public virtual void OnBlur2() {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnBlur2(parent, e);
        }
    }
}
