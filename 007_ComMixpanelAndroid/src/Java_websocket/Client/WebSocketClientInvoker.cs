/*
 * Lets managed code call into a Java WebSocketClient object whose concrete class has no managed
 * binding of its own, by forwarding each abstract callback to the Java object through JNI. All
 * four overrides follow one pattern: convert the arguments to JNI values in a stack-allocated
 * array, invoke the Java method by name and signature through the shared peer-member table, then
 * release or keep alive whatever the arguments needed.
 */
using System;
using Java.Net;
using Javax.Net.Ssl;
using Com.Mixpanel.Android.Java_websocket.Drafts;
using Com.Mixpanel.Android.Java_websocket.Exceptions;
using Com.Mixpanel.Android.Java_websocket.Framing;
using Java.IO;
using Com.Mixpanel.Android.Java_websocket.Handshake;
using Android.Runtime;
using Java.Interop;
using Java.Nio;
using Java.Lang;
using Java.Util.Concurrent;
using Java.Util.Concurrent.Locks;
using Org.Json;

namespace Com.Mixpanel.Android.Java_websocket.Client
{
    /// <summary>
    /// DoNotGenerateAcw stops a Java-side callable wrapper from being generated, so this type only
    /// wraps objects that already exist in Java.
    /// </summary>
    [Register("com/mixpanel/android/java_websocket/client/WebSocketClient", DoNotGenerateAcw = true)]
    internal class WebSocketClientInvoker : WebSocketClient
    {
        /// <summary>
        /// Wraps an existing JNI reference; transfer decides how ownership of that handle passes to
        /// this wrapper.
        /// </summary>
        public WebSocketClientInvoker(IntPtr handle, JniHandleOwnership transfer)
          : base(handle, transfer)
        {
        }

        public override Java.Interop.JniPeerMembers JniPeerMembers => _members;

        protected override System.Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// One member table, keyed by the Java class name, is shared by every instance; both
        /// JniPeerMembers and ThresholdType report it, so calls resolve against that Java class.
        /// </summary>
        static readonly Java.Interop.JniPeerMembers _members =
            new XAPeerMembers("com/mixpanel/android/java_websocket/client/WebSocketClient", typeof(WebSocketClientInvoker));

        [Register("onClose", "(ILjava/lang/String;Z)V", "GetOnClose_ILjava_lang_String_ZHandler")]
        public override unsafe void OnClose(int p0, string p1, bool p2)
        {
            // NewString creates a JNI local reference for the string; the finally block deletes
            // it, otherwise each callback would leak a local reference slot.
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                // Three slots in Java parameter order (int, String, boolean), matching the
                // signature (ILjava/lang/String;Z)V where V means a void return.
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(p0);
                __args[1] = new JniArgumentValue(native_p1);
                __args[2] = new JniArgumentValue(p2);
                // The abstract-method invoke dispatches virtually, so the Java subclass's
                // implementation is the one that runs.
                _members.InstanceMethods.InvokeAbstractVoidMethod("onClose.(ILjava/lang/String;Z)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }


        [Register("onError", "(Ljava/lang/Exception;)V", "GetOnError_Ljava_lang_Exception_Handler")]
        public override unsafe void OnError(Java.Lang.Exception p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null exception is passed as a null JNI reference (IntPtr.Zero) instead of
                // reading Handle from a null object.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onError.(Ljava/lang/Exception;)V", this, __args);
            }
            finally
            {
                // Keeps the managed wrapper reachable until the Java call returns, so its handle
                // cannot be collected while Java is still using it.
                global::System.GC.KeepAlive(p0);
            }
        }

        [Register("onMessage", "(Ljava/lang/String;)V", "GetOnMessage_Ljava_lang_String_Handler")]
        public override unsafe void OnMessage(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onMessage.(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("onOpen", "(Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)V", "GetOnOpen_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_Handler")]
        public override unsafe void OnOpen(IServerHandshake p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("onOpen.(Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)V", this, __args);
            }
            finally
            {
                global::System.GC.KeepAlive(p0);
            }
        }
    }
}
