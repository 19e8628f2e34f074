/*
 * Presents the Java enum WebSocket$READYSTATE with its five constants to C# as a managed peer
 * class that holds JNI references. Every member goes through the shared _members table, which
 * locates Java fields and methods by a "name.descriptor" key. Each constant property, ValueOf and
 * Values makes a fresh JNI call and wraps the returned Java object with GetObject. Because
 * TransferLocalRef is passed, the wrapper takes over the returned local reference.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Mixpanel.Android.Java_websocket
{
    [Register("com/mixpanel/android/java_websocket/WebSocket$READYSTATE", DoNotGenerateAcw = true)]
    public sealed class WebSocketREADYSTATE : Java.Lang.Enum
    {
        /// <summary>
        /// The class name must match the Register attribute, because the JNI class, field and
        /// method lookups in this class resolve against it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/mixpanel/android/java_websocket/WebSocket$READYSTATE", typeof(WebSocketREADYSTATE));

        /// <summary>
        /// Gives internal callers the raw JNI class handle, read from the same peer type as
        /// ThresholdClass.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // Both threshold overrides point at this exact Java class and managed type, so
            // base-class member lookups resolve against READYSTATE and not a parent class.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Used when wrapping an existing Java reference; transfer tells the base class whether to
        /// take over, copy or leave that JNI reference.
        /// </summary>
        internal WebSocketREADYSTATE(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("CLOSED")]
        public static WebSocketREADYSTATE Closed
        {
            // The key joins the field name CLOSED with its JNI type descriptor. No wrapper is
            // cached here, so every read performs a static field lookup.
            get { return GetObject<WebSocketREADYSTATE>(_members.StaticFields.GetObjectValue("CLOSED.Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("CLOSING")]
        public static WebSocketREADYSTATE Closing
        {
            get { return GetObject<WebSocketREADYSTATE>(_members.StaticFields.GetObjectValue("CLOSING.Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("CONNECTING")]
        public static WebSocketREADYSTATE Connecting
        {
            get { return GetObject<WebSocketREADYSTATE>(_members.StaticFields.GetObjectValue("CONNECTING.Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("NOT_YET_CONNECTED")]
        public static WebSocketREADYSTATE NotYetConnected
        {
            get { return GetObject<WebSocketREADYSTATE>(_members.StaticFields.GetObjectValue("NOT_YET_CONNECTED.Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("OPEN")]
        public static WebSocketREADYSTATE Open
        {
            get { return GetObject<WebSocketREADYSTATE>(_members.StaticFields.GetObjectValue("OPEN.Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket.READYSTATE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("valueOf", "(Ljava/lang/String;)Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", "")]
        public static unsafe WebSocketREADYSTATE ValueOf(string name)
        {
            // NewString makes a JNI local reference that must be released, which the finally block
            // does whether valueOf returns or throws.
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                // One stack slot holds the single string argument for the duration of the call.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", __args);
                // Java's Enum.valueOf throws IllegalArgumentException for a name that matches no
                // constant, so an unknown name surfaces as an exception and not as null.
                return GetObject<WebSocketREADYSTATE>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket.READYSTATE']/method[@name='values' and count(parameter)=0]"
        [Register("values", "()[Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", "")]
        public static unsafe WebSocketREADYSTATE[] Values()
        {
            // Java's values() returns a new array on each call; GetArray copies it into a managed
            // array of wrappers and releases the Java array's local reference.
            const string __id = "values.()[Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;";
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            return (WebSocketREADYSTATE[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(WebSocketREADYSTATE));
        }
    }
}
