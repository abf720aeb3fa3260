// AxAxInputControl: the Windows Forms AxHost wrapper of the vendor's password input ActiveX control.
namespace AxINPUTCONTROLLib {
    using System;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Hosts the control given by the CLSID below; the control itself is installed by the product.
    /// Members of the typed interface IAxInputControl are called through it. The properties it
    /// lacks (rule, keyName, isPassword, minLength, maxLength, CryptAlg) are reached by name
    /// through IDispatch, so no DispId or vtable slot is guessed.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{21649964-8983-4eca-8db5-ccc42a8ab0e8}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.ComponentModel.DefaultEvent("OnFocus2")]
    public class AxAxInputControl : System.Windows.Forms.AxHost {
        
        private INPUTCONTROLLib.IAxInputControl ocx;
        
        private AxAxInputControlEventMulticaster eventMulticaster;
        
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        public AxAxInputControl() : 
                base("21649964-8983-4eca-8db5-ccc42a8ab0e8") {
        }
        
        /// <summary>
        /// Password rule: five flags for digits, upper case, lower case, symbols and Chinese, e.g. "10111".
        /// </summary>
        public virtual string rule {
            get {
                return Convert.ToString(this.GetByName("rule"));
            }
            set {
                this.SetByName("rule", value);
            }
        }
        
        /// <summary>
        /// The field name the input is submitted under.
        /// </summary>
        public virtual string keyName {
            get {
                return Convert.ToString(this.GetByName("keyName"));
            }
            set {
                this.SetByName("keyName", value);
            }
        }
        
        /// <summary>
        /// 1 for encrypted (password) input, 0 for plain input.
        /// </summary>
        public virtual int isPassword {
            get {
                return Convert.ToInt32(this.GetByName("isPassword"));
            }
            set {
                this.SetByName("isPassword", value);
            }
        }
        
        public virtual int minLength {
            get {
                return Convert.ToInt32(this.GetByName("minLength"));
            }
            set {
                this.SetByName("minLength", value);
            }
        }
        
        public virtual int maxLength {
            get {
                return Convert.ToInt32(this.GetByName("maxLength"));
            }
            set {
                this.SetByName("maxLength", value);
            }
        }
        
        /// <summary>
        /// The encryption algorithm flag; callers pass GlobalValues.ControlFlag.
        /// </summary>
        public virtual int CryptAlg {
            get {
                return Convert.ToInt32(this.GetByName("CryptAlg"));
            }
            set {
                this.SetByName("CryptAlg", value);
            }
        }
        
        public event System.EventHandler OnFocus2;
        
        public event System.EventHandler OnBlur2;
        
        public virtual void clear() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("clear", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.clear();
        }
        
        public virtual int getLength() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getLength", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.getLength();
        }
        
        public virtual int isValid() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("isValid", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.isValid();
        }
        
        /// <summary>
        /// pInputControl is another control's OCX (its GetOcx()), passed on as IUnknown.
        /// </summary>
        public virtual int commitKeyPart(object pInputControl) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("commitKeyPart", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.commitKeyPart(pInputControl);
        }
        
        public virtual void updateSeed(string seed) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("updateSeed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.updateSeed(seed);
        }
        
        public virtual string getInfo() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("getInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.getInfo();
        }
        
        public virtual void SetIP(string iP) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetIP", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetIP(iP);
        }
        
        public virtual void SetIP2(string iP2) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetIP2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetIP2(iP2);
        }
        
        public virtual void SetIP3(string iP3) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetIP3", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetIP3(iP3);
        }
        
        public virtual void SetMAC(string mAC) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMAC", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMAC(mAC);
        }
        
        public virtual void SetMAC2(string mAC2) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMAC2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMAC2(mAC2);
        }
        
        public virtual void SetMAC3(string mAC3) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMAC3", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMAC3(mAC3);
        }
        
        /// <summary>
        /// Connects the multicaster to the control's _IAxInputControlEvents connection point, so
        /// that the control's OnFocus2/OnBlur2 calls raise this wrapper's events.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxAxInputControlEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(INPUTCONTROLLib._IAxInputControlEvents));
            }
            catch (System.Exception) {
            }
        }
        
        protected override void DetachSink() {
            try {
                if ((this.cookie != null)) {
                    this.cookie.Disconnect();
                    this.cookie = null;
                }
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Runs once the control is created; until then ocx is null and every member throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((INPUTCONTROLLib.IAxInputControl)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        internal void RaiseOnOnFocus2(object sender, System.EventArgs e) {
            if ((this.OnFocus2 != null)) {
                this.OnFocus2(sender, e);
            }
        }
        
        internal void RaiseOnOnBlur2(object sender, System.EventArgs e) {
            if ((this.OnBlur2 != null)) {
                this.OnBlur2(sender, e);
            }
        }
        
        /// <summary>
        /// Reads a property by name through IDispatch (GetIDsOfNames, then Invoke).
        /// </summary>
        private object GetByName(string name) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException(name, System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
            }
            try {
                return this.ocx.GetType().InvokeMember(name, BindingFlags.GetProperty, null, this.ocx, null);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null) {
                // Surface the control's own error (a COMException), as an early-bound call would.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
        
        /// <summary>
        /// Writes a property by name through IDispatch (GetIDsOfNames, then Invoke with PROPERTYPUT).
        /// </summary>
        private void SetByName(string name, object value) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException(name, System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
            }
            try {
                this.ocx.GetType().InvokeMember(name, BindingFlags.SetProperty, null, this.ocx, new object[] { value });
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null) {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
