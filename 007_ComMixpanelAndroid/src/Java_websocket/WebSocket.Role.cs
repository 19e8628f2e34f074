/*
 * Presents the Java enum WebSocket$Role, with its CLIENT and SERVER constants, as a managed peer
 * class. The static _members table resolves each Java field or method from a string key, and every
 * call crosses JNI again. Returned Java objects are wrapped through GetObject, and the wrapper
 * takes ownership of each local reference.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Mixpanel.Android.Java_websocket
{
    [Register("com/mixpanel/android/java_websocket/WebSocket$Role", DoNotGenerateAcw = true)]
    public sealed class WebSocketRole : Java.Lang.Enum
    {
        /// <summary>
        /// Every JNI lookup below depends on this Java class path matching the registered one.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/mixpanel/android/java_websocket/WebSocket$Role", typeof(WebSocketRole));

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
            // ThresholdClass and ThresholdType both name Role, so the base class treats this type
            // as the declaring type.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Runs when an existing Java Role reference needs a managed wrapper; transfer decides who
        /// releases the reference.
        /// </summary>
        internal WebSocketRole(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register("CLIENT")]
        public static WebSocketRole Client
        {
            // GetObjectValue reads the static CLIENT field anew on each access. The returned local
            // handle is handed to the wrapper and not freed here.
            get { return GetObject<WebSocketRole>(_members.StaticFields.GetObjectValue("CLIENT.Lcom/mixpanel/android/java_websocket/WebSocket$Role;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        [Register("SERVER")]
        public static WebSocketRole Server
        {
            get { return GetObject<WebSocketRole>(_members.StaticFields.GetObjectValue("SERVER.Lcom/mixpanel/android/java_websocket/WebSocket$Role;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket.Role']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("valueOf", "(Ljava/lang/String;)Lcom/mixpanel/android/java_websocket/WebSocket$Role;", "")]
        public static unsafe WebSocketRole ValueOf(string name)
        {
            // The Java string is a local reference. Deleting it in finally keeps it from leaking
            // when the Java call throws.
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                // For a name other than CLIENT or SERVER, Java's valueOf throws
                // IllegalArgumentException, which is raised in the managed caller.
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/mixpanel/android/java_websocket/WebSocket$Role;", __args);
                return GetObject<WebSocketRole>(__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket.Role']/method[@name='values' and count(parameter)=0]"
        [Register("values", "()[Lcom/mixpanel/android/java_websocket/WebSocket$Role;", "")]
        public static unsafe WebSocketRole[] Values()
        {
            const string __id = "values.()[Lcom/mixpanel/android/java_websocket/WebSocket$Role;";
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // Converts the Java array of constants into a managed WebSocketRole array and frees
            // the array's local reference.
            return (WebSocketRole[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(WebSocketRole));
        }
    }
}
