/*
 * Lets managed code drive a Java WebSocket connection object through JNI, and lets Java call back
 * into managed subclasses. Outgoing calls pass through the shared _members table, which finds each
 * Java field or method by name plus JNI signature, turns arguments into JNI handles and wraps
 * results as managed objects. Incoming calls use the static n_ methods: each Register attribute
 * names a connector that builds and caches a delegate in a cb_ field, and that delegate finds the
 * managed object with GetSelf and runs its virtual member. Java fields are read and written by
 * name on every access, with no managed copy kept.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Java_websocket
{
    /// <summary>
    /// DoNotGenerateAcw = true keeps the build from making a Java-side wrapper class for this type,
    /// because the Java class already exists. The string is the JNI class name that every lookup in
    /// _members resolves against.
    /// </summary>
    [Register("com/mixpanel/android/java_websocket/WebSocketImpl", DoNotGenerateAcw = true)]
    public class WebSocketImpl : Java.Lang.Object, IWebSocket
    {
        /// <summary>
        /// Ties member lookups to the Java class and to this managed type. Every field access and
        /// method call below goes through it, so a name or signature string that does not match the
        /// Java class exactly fails only when that member is first used.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/mixpanel/android/java_websocket/WebSocketImpl", typeof(WebSocketImpl));

        /// <summary>
        /// Connector delegate cache. Each cb_ field starts null, is filled the first time its
        /// Get...Handler connector runs, and is then reused for every later registration, so the
        /// wrapping delegate is built once per member rather than once per instance.
        /// </summary>
        private static Delegate cb_getDraft;
        private static Delegate cb_hasBufferedData;
        private static Delegate cb_isClosed;
        private static Delegate cb_isClosing;
        private static Delegate cb_isConnecting;
        private static Delegate cb_isFlushAndClose;
        private static Delegate cb_isOpen;
        private static Delegate cb_getLocalSocketAddress;
        private static Delegate cb_getReadyState;
        private static Delegate cb_getRemoteSocketAddress;
        private static Delegate cb_getResourceDescriptor;
        private static Delegate cb_close;
        private static Delegate cb_close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_;
        private static Delegate cb_close_I;
        private static Delegate cb_close_ILjava_lang_String_;
        private static Delegate cb_closeConnection;
        private static Delegate cb_closeConnection_IZ;
        private static Delegate cb_closeConnection_ILjava_lang_String_;
        private static Delegate cb_closeConnection_ILjava_lang_String_Z;
        private static Delegate cb_decode_Ljava_nio_ByteBuffer_;
        private static Delegate cb_eot;
        private static Delegate cb_flushAndClose_ILjava_lang_String_Z;
        private static Delegate cb_send_arrayB;
        private static Delegate cb_send_Ljava_lang_String_;
        private static Delegate cb_send_Ljava_nio_ByteBuffer_;
        private static Delegate cb_sendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z;
        private static Delegate cb_sendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
        private static Delegate cb_startHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_;

        /// <summary>
        /// Compile-time copies of the Java DEFAULT_PORT and DEFAULT_WSS_PORT constants. As C#
        /// consts they are built into callers and never read through JNI. 80 and 443 are the
        /// standard ports for plain ws and TLS wss connections.
        /// </summary>
        public static class InterfaceConsts
        {
            [Register("DEFAULT_PORT")]
            public const int DefaultPort = 80;

            [Register("DEFAULT_WSS_PORT")]
            public const int DefaultWssPort = 443;
        }

        /// <summary>
        /// Reads and writes the Java instance field channel directly, without going through any
        /// Java accessor. The lookup key is the field name, a dot, then the JNI type descriptor.
        /// </summary>
        [Register("channel")]
        public Java.Nio.Channels.IByteChannel Channel
        {
            get
            {
                // GetObjectValue returns a new local reference. TransferLocalRef on the next line
                // hands it to the wrapper layer, which deletes it, so no DeleteLocalRef is needed
                // in the getter.
                var field = _members.InstanceFields.GetObjectValue("channel.Ljava/nio/channels/ByteChannel;", this);
                return Java.Lang.Object.GetObject<Java.Nio.Channels.IByteChannel>(field.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // ToLocalJniHandle creates a fresh local reference to pass to SetValue. The
                // finally block deletes it even if SetValue throws, so repeated sets don't fill
                // the JNI local reference table. The Java field keeps its own hold on the object.
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("channel.Ljava/nio/channels/ByteChannel;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// A static field on the Java class, so a set changes the flag for every instance in the
        /// process. Z is the JNI descriptor for boolean.
        /// </summary>
        [Register("DEBUG")]
        public static bool Debug
        {
            get { return _members.StaticFields.GetBooleanValue("DEBUG.Z"); }
            set { _members.StaticFields.SetValue("DEBUG.Z", value); }
        }

        /// <summary>
        /// Read-only from managed code. Each get wraps whatever list the Java static field holds at
        /// that moment, so if Java reassigns the field, the next read sees the new list.
        /// </summary>
        [Register("defaultdraftlist")]
        public static IList Defaultdraftlist
        {
            get
            {
                var field = _members.StaticFields.GetObjectValue("defaultdraftlist.Ljava/util/List;");
                return JavaList.FromJniHandle(field.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same direct field access as Channel, applied to the Java field inQueue. The getter wraps
        /// a local reference it owns, and the setter frees its temporary reference in finally.
        /// </summary>
        [Register("inQueue")]
        public Java.Util.Concurrent.IBlockingQueue InQueue
        {
            get
            {
                // A new wrapper lookup is done on each read, so holding the returned queue and
                // reading the property again can give different objects if Java has reassigned the
                // field.
                var field = _members.InstanceFields.GetObjectValue("inQueue.Ljava/util/concurrent/BlockingQueue;", this);
                return Java.Lang.Object.GetObject<Java.Util.Concurrent.IBlockingQueue>(field.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("inQueue.Ljava/util/concurrent/BlockingQueue;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// Direct access to the Java selection key field, using the same ownership rules as the
        /// other object fields.
        /// </summary>
        [Register("key")]
        public Java.Nio.Channels.SelectionKey Key
        {
            get
            {
                var field = _members.InstanceFields.GetObjectValue("key.Ljava/nio/channels/SelectionKey;", this);
                return Java.Lang.Object.GetObject<Java.Nio.Channels.SelectionKey>(field.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("key.Ljava/nio/channels/SelectionKey;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        /// <summary>
        /// Direct access to the Java outQueue field, following the same get and set pattern as
        /// InQueue.
        /// </summary>
        [Register("outQueue")]
        public Java.Util.Concurrent.IBlockingQueue OutQueue
        {
            get
            {
                var field = _members.InstanceFields.GetObjectValue("outQueue.Ljava/util/concurrent/BlockingQueue;", this);
                return Java.Lang.Object.GetObject<Java.Util.Concurrent.IBlockingQueue>(field.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr handle = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.InstanceFields.SetValue("outQueue.Ljava/util/concurrent/BlockingQueue;", this, new JniObjectReference(handle, JniObjectReferenceType.Invalid));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(handle);
                }
            }
        }

        [Register("RCVBUF")]
        public static int Rcvbuf
        {
            get { return _members.StaticFields.GetInt32Value("RCVBUF.I"); }
            set { _members.StaticFields.SetValue("RCVBUF.I", value); }
        }

        /// <summary>
        /// Handle to the Java class object owned by _members. Being internal, it is visible only
        /// inside this assembly, where it can serve static member lookups.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object the same member table, so helpers in the base class
        /// resolve members against this Java class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// With ThresholdType, records which Java class and managed type this wrapper was declared
        /// for. When the object's actual managed type is a subclass, the InvokeVirtual calls are
        /// made non-virtually against this Java class. An override that calls base then reaches the
        /// Java code instead of looping back through its own n_ callback.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Only wraps an existing Java object and creates no new Java instance. transfer says
        /// whether the wrapper takes over javaReference and later deletes it, or leaves it with the
        /// caller.
        /// </summary>
        protected WebSocketImpl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Maps the Java this pointer of an incoming callback back to its managed wrapper.
        /// DoNotTransfer is required because that reference belongs to the JNI call frame, which
        /// the JVM releases when the callback returns. Taking ownership would release it twice.
        /// </summary>
        private static WebSocketImpl GetSelf(IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<WebSocketImpl>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
        }

        /// <summary>
        /// Connector named in the Register attribute on the Draft getter, called when a managed
        /// subclass needs its native getDraft hook bound. The null check builds the delegate on
        /// first use, and every later call returns the same delegate.
        /// </summary>
        private static Delegate GetGetDraftHandler()
        {
            if (cb_getDraft == null)
                cb_getDraft = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDraft));
            return cb_getDraft;
        }

        /// <summary>
        /// Java-to-managed entry. It runs the Draft getter, which a subclass may override, and
        /// returns a new local reference to the result. Java owns that reference once the call
        /// returns.
        /// </summary>
        private static IntPtr n_GetDraft(IntPtr jnienv, IntPtr native__this)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            return JNIEnv.ToLocalJniHandle(self.Draft);
        }

        public virtual Drafts.Draft Draft
        {
            [Register("getDraft", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetGetDraftHandler")]
            get
            {
                // Passing null as the argument pointer matches the empty parameter list. The
                // returned local reference is given to GetObject with TransferLocalRef, so the
                // caller holds only a managed wrapper.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getDraft.()Lcom/mixpanel/android/java_websocket/drafts/Draft;", this, null);
                return Java.Lang.Object.GetObject<Drafts.Draft>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetHasBufferedDataHandler()
        {
            if (cb_hasBufferedData == null)
                cb_hasBufferedData = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_HasBufferedData));
            return cb_hasBufferedData;
        }

        /// <summary>
        /// The boolean crosses JNI as a plain value, so this callback has no handle to free.
        /// </summary>
        private static bool n_HasBufferedData(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).HasBufferedData;
        }

        /// <summary>
        /// Asks Java on every read and caches nothing, so two reads in a row can differ.
        /// </summary>
        public virtual bool HasBufferedData
        {
            [Register("hasBufferedData", "()Z", "GetHasBufferedDataHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("hasBufferedData.()Z", this, null); }
        }

        private static Delegate GetIsClosedHandler()
        {
            if (cb_isClosed == null)
                cb_isClosed = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsClosed));
            return cb_isClosed;
        }

        /// <summary>
        /// Same pattern as n_HasBufferedData. The managed property is virtual, so an override can
        /// answer Java's isClosed call.
        /// </summary>
        private static bool n_IsClosed(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).IsClosed;
        }

        /// <summary>
        /// Each state flag is its own JNI call. Reading IsOpen and then IsClosing does not give one
        /// consistent snapshot of the connection state.
        /// </summary>
        public virtual bool IsClosed
        {
            [Register("isClosed", "()Z", "GetIsClosedHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("isClosed.()Z", this, null); }
        }

        private static Delegate GetIsClosingHandler()
        {
            if (cb_isClosing == null)
                cb_isClosing = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsClosing));
            return cb_isClosing;
        }

        private static bool n_IsClosing(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).IsClosing;
        }

        /// <summary>
        /// A separate Java call from IsClosed. The two can change between reads.
        /// </summary>
        public virtual bool IsClosing
        {
            [Register("isClosing", "()Z", "GetIsClosingHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("isClosing.()Z", this, null); }
        }

        private static Delegate GetIsConnectingHandler()
        {
            if (cb_isConnecting == null)
                cb_isConnecting = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsConnecting));
            return cb_isConnecting;
        }

        private static bool n_IsConnecting(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).IsConnecting;
        }

        /// <summary>
        /// Reads the Java isConnecting result afresh on every access.
        /// </summary>
        public virtual bool IsConnecting
        {
            [Register("isConnecting", "()Z", "GetIsConnectingHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("isConnecting.()Z", this, null); }
        }

        private static Delegate GetIsFlushAndCloseHandler()
        {
            if (cb_isFlushAndClose == null)
                cb_isFlushAndClose = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsFlushAndClose));
            return cb_isFlushAndClose;
        }

        private static bool n_IsFlushAndClose(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).IsFlushAndClose;
        }

        /// <summary>
        /// Reports the Java flushAndClose state. It is read live, like the other flags.
        /// </summary>
        public virtual bool IsFlushAndClose
        {
            [Register("isFlushAndClose", "()Z", "GetIsFlushAndCloseHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("isFlushAndClose.()Z", this, null); }
        }

        private static Delegate GetIsOpenHandler()
        {
            if (cb_isOpen == null)
                cb_isOpen = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_IsOpen));
            return cb_isOpen;
        }

        private static bool n_IsOpen(IntPtr jnienv, IntPtr native__this)
        {
            return GetSelf(jnienv, native__this).IsOpen;
        }

        /// <summary>
        /// Live Java isOpen query. Test it right before an action that needs an open connection,
        /// not once ahead of time.
        /// </summary>
        public virtual bool IsOpen
        {
            [Register("isOpen", "()Z", "GetIsOpenHandler")]
            get { return _members.InstanceMethods.InvokeVirtualBooleanMethod("isOpen.()Z", this, null); }
        }

        private static Delegate GetGetLocalSocketAddressHandler()
        {
            if (cb_getLocalSocketAddress == null)
                cb_getLocalSocketAddress = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetLocalSocketAddress));
            return cb_getLocalSocketAddress;
        }

        /// <summary>
        /// Returns a new local reference to the address object, which Java owns after the call
        /// returns.
        /// </summary>
        private static IntPtr n_GetLocalSocketAddress(IntPtr jnienv, IntPtr native__this)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            return JNIEnv.ToLocalJniHandle(self.LocalSocketAddress);
        }

        /// <summary>
        /// Each read wraps the address object Java returns at that moment. Nothing is held on the
        /// managed side between reads.
        /// </summary>
        public virtual Java.Net.InetSocketAddress LocalSocketAddress
        {
            [Register("getLocalSocketAddress", "()Ljava/net/InetSocketAddress;", "GetGetLocalSocketAddressHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getLocalSocketAddress.()Ljava/net/InetSocketAddress;", this, null);
                return Java.Lang.Object.GetObject<Java.Net.InetSocketAddress>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetReadyStateHandler()
        {
            if (cb_getReadyState == null)
                cb_getReadyState = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetReadyState));
            return cb_getReadyState;
        }

        /// <summary>
        /// Hands the enum constant back to Java as a new local reference.
        /// </summary>
        private static IntPtr n_GetReadyState(IntPtr jnienv, IntPtr native__this)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            return JNIEnv.ToLocalJniHandle(self.ReadyState);
        }

        /// <summary>
        /// In the JNI name WebSocket$READYSTATE, the $ marks the nested Java enum. The wrapper
        /// returned refers to that Java enum constant.
        /// </summary>
        public virtual WebSocketREADYSTATE ReadyState
        {
            [Register("getReadyState", "()Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", "GetGetReadyStateHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getReadyState.()Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", this, null);
                return Java.Lang.Object.GetObject<WebSocketREADYSTATE>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetRemoteSocketAddressHandler()
        {
            if (cb_getRemoteSocketAddress == null)
                cb_getRemoteSocketAddress = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRemoteSocketAddress));
            return cb_getRemoteSocketAddress;
        }

        private static IntPtr n_GetRemoteSocketAddress(IntPtr jnienv, IntPtr native__this)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            return JNIEnv.ToLocalJniHandle(self.RemoteSocketAddress);
        }

        /// <summary>
        /// Remote peer address, wrapped anew on each read in the same way as LocalSocketAddress.
        /// </summary>
        public virtual Java.Net.InetSocketAddress RemoteSocketAddress
        {
            [Register("getRemoteSocketAddress", "()Ljava/net/InetSocketAddress;", "GetGetRemoteSocketAddressHandler")]
            get
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getRemoteSocketAddress.()Ljava/net/InetSocketAddress;", this, null);
                return Java.Lang.Object.GetObject<Java.Net.InetSocketAddress>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetGetResourceDescriptorHandler()
        {
            if (cb_getResourceDescriptor == null)
                cb_getResourceDescriptor = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetResourceDescriptor));
            return cb_getResourceDescriptor;
        }

        /// <summary>
        /// A managed string can't be returned as-is. NewString copies it into a new Java string
        /// whose local reference passes to Java.
        /// </summary>
        private static IntPtr n_GetResourceDescriptor(IntPtr jnienv, IntPtr native__this)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            return JNIEnv.NewString(self.ResourceDescriptor);
        }

        public virtual string ResourceDescriptor
        {
            [Register("getResourceDescriptor", "()Ljava/lang/String;", "GetGetResourceDescriptorHandler")]
            get
            {
                // GetString with TransferLocalRef copies the Java string into a managed string and
                // deletes the local reference.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("getResourceDescriptor.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(result.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        private static Delegate GetCloseHandler()
        {
            if (cb_close == null)
                cb_close = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Close));
            return cb_close;
        }

        /// <summary>
        /// Called by Java when close() runs on a managed subclass. It forwards to the virtual Close
        /// with no arguments.
        /// </summary>
        private static void n_Close(IntPtr jnienv, IntPtr native__this)
        {
            GetSelf(jnienv, native__this).Close();
        }

        [Register("close", "()V", "GetCloseHandler")]
        public virtual void Close()
        {
            // The no-argument close; null is passed as the argument pointer.
            _members.InstanceMethods.InvokeVirtualVoidMethod("close.()V", this, null);
        }

        private static Delegate GetClose_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_Handler()
        {
            if (cb_close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_ == null)
                cb_close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_));
            return cb_close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_;
        }

        /// <summary>
        /// Wraps the incoming Java exception without taking ownership, since the reference belongs
        /// to the Java call frame. An override then receives a typed InvalidDataException.
        /// </summary>
        private static void n_Close_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_(IntPtr jnienv, IntPtr native__this, IntPtr native_e)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            var error = Java.Lang.Object.GetObject<Exceptions.InvalidDataException>(native_e, JniHandleOwnership.DoNotTransfer);
            self.Close(error);
        }

        [Register("close", "(Lcom/mixpanel/android/java_websocket/exceptions/InvalidDataException;)V", "GetClose_Lcom_mixpanel_android_java_websocket_exceptions_InvalidDataException_Handler")]
        public virtual unsafe void Close(Exceptions.InvalidDataException e)
        {
            try
            {
                // stackalloc holds the single JNI argument for the duration of the call. A null
                // exception is sent as a zero handle, which Java receives as null.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(e == null ? IntPtr.Zero : e.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("close.(Lcom/mixpanel/android/java_websocket/exceptions/InvalidDataException;)V", this, args);
            }
            finally
            {
                // Keeps the exception wrapper, and with it the handle just passed, from being
                // collected while Java still uses it.
                GC.KeepAlive(e);
            }
        }

        private static Delegate GetClose_IHandler()
        {
            if (cb_close_I == null)
                cb_close_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_Close_I));
            return cb_close_I;
        }

        /// <summary>
        /// The int close code passes through unchanged; no conversion is needed for JNI primitives.
        /// </summary>
        private static void n_Close_I(IntPtr jnienv, IntPtr native__this, int code)
        {
            GetSelf(jnienv, native__this).Close(code);
        }

        [Register("close", "(I)V", "GetClose_IHandler")]
        public virtual unsafe void Close(int code)
        {
            // The code is passed as-is. No range check happens on this side before the Java call.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(code);
            _members.InstanceMethods.InvokeVirtualVoidMethod("close.(I)V", this, args);
        }

        private static Delegate GetClose_ILjava_lang_String_Handler()
        {
            if (cb_close_ILjava_lang_String_ == null)
                cb_close_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIL_V(n_Close_ILjava_lang_String_));
            return cb_close_ILjava_lang_String_;
        }

        private static void n_Close_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, int code, IntPtr native_message)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Copies the Java string into a managed string and leaves the caller's reference
            // untouched (DoNotTransfer).
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            self.Close(code, message);
        }

        [Register("close", "(ILjava/lang/String;)V", "GetClose_ILjava_lang_String_Handler")]
        public virtual unsafe void Close(int code, string message)
        {
            // NewString makes a temporary Java copy of message. The finally block deletes that
            // local reference whether or not the Java close throws.
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(code);
                args[1] = new JniArgumentValue(native_message);
                _members.InstanceMethods.InvokeVirtualVoidMethod("close.(ILjava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        private static Delegate GetCloseConnectionHandler()
        {
            if (cb_closeConnection == null)
                cb_closeConnection = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_CloseConnection));
            return cb_closeConnection;
        }

        /// <summary>
        /// Java-side closeConnection() lands here and forwards to the managed virtual.
        /// </summary>
        private static void n_CloseConnection(IntPtr jnienv, IntPtr native__this)
        {
            GetSelf(jnienv, native__this).CloseConnection();
        }

        [Register("closeConnection", "()V", "GetCloseConnectionHandler")]
        public virtual void CloseConnection()
        {
            // The no-argument closeConnection, sent with a null argument pointer.
            _members.InstanceMethods.InvokeVirtualVoidMethod("closeConnection.()V", this, null);
        }

        private static Delegate GetCloseConnection_IZHandler()
        {
            if (cb_closeConnection_IZ == null)
                cb_closeConnection_IZ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIZ_V(n_CloseConnection_IZ));
            return cb_closeConnection_IZ;
        }

        /// <summary>
        /// Carries both JNI primitives straight through. remote arrives as a managed bool.
        /// </summary>
        private static void n_CloseConnection_IZ(IntPtr jnienv, IntPtr native__this, int code, bool remote)
        {
            GetSelf(jnienv, native__this).CloseConnection(code, remote);
        }

        [Register("closeConnection", "(IZ)V", "GetCloseConnection_IZHandler")]
        protected virtual unsafe void CloseConnection(int code, bool remote)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(code);
            args[1] = new JniArgumentValue(remote);
            _members.InstanceMethods.InvokeVirtualVoidMethod("closeConnection.(IZ)V", this, args);
        }

        private static Delegate GetCloseConnection_ILjava_lang_String_Handler()
        {
            if (cb_closeConnection_ILjava_lang_String_ == null)
                cb_closeConnection_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPIL_V(n_CloseConnection_ILjava_lang_String_));
            return cb_closeConnection_ILjava_lang_String_;
        }

        private static void n_CloseConnection_ILjava_lang_String_(IntPtr jnienv, IntPtr native__this, int code, IntPtr native_message)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Copies the Java message into managed form before calling the virtual overload. The
            // Java reference stays owned by the caller.
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            self.CloseConnection(code, message);
        }

        [Register("closeConnection", "(ILjava/lang/String;)V", "GetCloseConnection_ILjava_lang_String_Handler")]
        public virtual unsafe void CloseConnection(int code, string message)
        {
            // Argument order must follow the Java signature (ILjava/lang/String;), int first and
            // string second. Swapping the slots would pass the wrong JNI types.
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(code);
                args[1] = new JniArgumentValue(native_message);
                _members.InstanceMethods.InvokeVirtualVoidMethod("closeConnection.(ILjava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        private static Delegate GetCloseConnection_ILjava_lang_String_ZHandler()
        {
            if (cb_closeConnection_ILjava_lang_String_Z == null)
                cb_closeConnection_ILjava_lang_String_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPILZ_V(n_CloseConnection_ILjava_lang_String_Z));
            return cb_closeConnection_ILjava_lang_String_Z;
        }

        private static void n_CloseConnection_ILjava_lang_String_Z(IntPtr jnienv, IntPtr native__this, int code, IntPtr native_message, bool remote)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Rebuilds the three Java arguments as managed values for the overridable
            // CloseConnection(int, string, bool).
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            self.CloseConnection(code, message, remote);
        }

        [Register("closeConnection", "(ILjava/lang/String;Z)V", "GetCloseConnection_ILjava_lang_String_ZHandler")]
        protected virtual unsafe void CloseConnection(int code, string message, bool remote)
        {
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                // Three slots in signature order: int code, string handle, boolean remote.
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(code);
                args[1] = new JniArgumentValue(native_message);
                args[2] = new JniArgumentValue(remote);
                _members.InstanceMethods.InvokeVirtualVoidMethod("closeConnection.(ILjava/lang/String;Z)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        private static Delegate GetDecode_Ljava_nio_ByteBuffer_Handler()
        {
            if (cb_decode_Ljava_nio_ByteBuffer_ == null)
                cb_decode_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Decode_Ljava_nio_ByteBuffer_));
            return cb_decode_Ljava_nio_ByteBuffer_;
        }

        private static void n_Decode_Ljava_nio_ByteBuffer_(IntPtr jnienv, IntPtr native__this, IntPtr native_socketBuffer)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Wraps the Java buffer without taking ownership, so an override of Decode works on
            // that same buffer object.
            var socketBuffer = Java.Lang.Object.GetObject<Java.Nio.ByteBuffer>(native_socketBuffer, JniHandleOwnership.DoNotTransfer);
            self.Decode(socketBuffer);
        }

        [Register("decode", "(Ljava/nio/ByteBuffer;)V", "GetDecode_Ljava_nio_ByteBuffer_Handler")]
        public virtual unsafe void Decode(Java.Nio.ByteBuffer socketBuffer)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // Sends the handle of the caller's ByteBuffer, so Java works on that same buffer
                // object, not a copy. A null buffer goes over as a zero handle.
                args[0] = new JniArgumentValue(socketBuffer == null ? IntPtr.Zero : socketBuffer.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("decode.(Ljava/nio/ByteBuffer;)V", this, args);
            }
            finally
            {
                // Keeps the buffer wrapper alive until the Java decode call has returned.
                GC.KeepAlive(socketBuffer);
            }
        }

        private static Delegate GetEotHandler()
        {
            if (cb_eot == null)
                cb_eot = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Eot));
            return cb_eot;
        }

        private static void n_Eot(IntPtr jnienv, IntPtr native__this)
        {
            // Java's eot() on a managed subclass comes through here to the virtual Eot.
            GetSelf(jnienv, native__this).Eot();
        }

        [Register("eot", "()V", "GetEotHandler")]
        public virtual void Eot()
        {
            // Takes no arguments, so the argument pointer is null.
            _members.InstanceMethods.InvokeVirtualVoidMethod("eot.()V", this, null);
        }

        private static Delegate GetFlushAndClose_ILjava_lang_String_ZHandler()
        {
            if (cb_flushAndClose_ILjava_lang_String_Z == null)
                cb_flushAndClose_ILjava_lang_String_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPILZ_V(n_FlushAndClose_ILjava_lang_String_Z));
            return cb_flushAndClose_ILjava_lang_String_Z;
        }

        private static void n_FlushAndClose_ILjava_lang_String_Z(IntPtr jnienv, IntPtr native__this, int code, IntPtr native_message, bool remote)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Converts the Java message to a managed string before calling the protected virtual
            // FlushAndClose.
            string message = JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            self.FlushAndClose(code, message, remote);
        }

        [Register("flushAndClose", "(ILjava/lang/String;Z)V", "GetFlushAndClose_ILjava_lang_String_ZHandler")]
        protected virtual unsafe void FlushAndClose(int code, string message, bool remote)
        {
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                // Slots follow (ILjava/lang/String;Z): code, message handle, remote.
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                args[0] = new JniArgumentValue(code);
                args[1] = new JniArgumentValue(native_message);
                args[2] = new JniArgumentValue(remote);
                _members.InstanceMethods.InvokeVirtualVoidMethod("flushAndClose.(ILjava/lang/String;Z)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        private static Delegate GetSend_arrayBHandler()
        {
            if (cb_send_arrayB == null)
                cb_send_arrayB = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Send_arrayB));
            return cb_send_arrayB;
        }

        private static void n_Send_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_bytes)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // GetArray copies the Java byte array into a new managed array. After Send returns,
            // CopyArray writes the managed contents back so any changes made by an override reach
            // the Java caller's array. The write-back is skipped when the incoming array was null.
            var bytes = (byte[])JNIEnv.GetArray(native_bytes, JniHandleOwnership.DoNotTransfer, typeof(byte));
            self.Send(bytes);
            if (bytes != null)
                JNIEnv.CopyArray(bytes, native_bytes);
        }

        [Register("send", "([B)V", "GetSend_arrayBHandler")]
        public virtual unsafe void Send(byte[] bytes)
        {
            // NewArray copies the managed bytes into a new Java array. Java receives that copy,
            // not the managed array itself.
            IntPtr native_bytes = JNIEnv.NewArray(bytes);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(native_bytes);
                _members.InstanceMethods.InvokeVirtualVoidMethod("send.([B)V", this, args);
            }
            finally
            {
                // Only when bytes is non-null, the Java array is copied back into the managed one,
                // so changes made during the Java call become visible to the caller. The local
                // reference is then deleted.
                if (bytes != null)
                {
                    JNIEnv.CopyArray(native_bytes, bytes);
                    JNIEnv.DeleteLocalRef(native_bytes);
                }
                // Keeps the managed array reachable until the copy-back and cleanup have finished.
                GC.KeepAlive(bytes);
            }
        }

        private static Delegate GetSend_Ljava_lang_String_Handler()
        {
            if (cb_send_Ljava_lang_String_ == null)
                cb_send_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Send_Ljava_lang_String_));
            return cb_send_Ljava_lang_String_;
        }

        private static void n_Send_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_text)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // The Java text is copied into a managed string; the caller keeps its reference.
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            self.Send(text);
        }

        [Register("send", "(Ljava/lang/String;)V", "GetSend_Ljava_lang_String_Handler")]
        public virtual unsafe void Send(string text)
        {
            // Builds a temporary Java string from text for the call and deletes its local
            // reference in finally.
            IntPtr native_text = JNIEnv.NewString(text);
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(native_text);
                _members.InstanceMethods.InvokeVirtualVoidMethod("send.(Ljava/lang/String;)V", this, args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
            }
        }

        private static Delegate GetSend_Ljava_nio_ByteBuffer_Handler()
        {
            if (cb_send_Ljava_nio_ByteBuffer_ == null)
                cb_send_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_Send_Ljava_nio_ByteBuffer_));
            return cb_send_Ljava_nio_ByteBuffer_;
        }

        private static void n_Send_Ljava_nio_ByteBuffer_(IntPtr jnienv, IntPtr native__this, IntPtr native_bytes)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Wraps the incoming Java buffer without taking ownership before calling the virtual
            // Send(ByteBuffer).
            var bytes = Java.Lang.Object.GetObject<Java.Nio.ByteBuffer>(native_bytes, JniHandleOwnership.DoNotTransfer);
            self.Send(bytes);
        }

        [Register("send", "(Ljava/nio/ByteBuffer;)V", "GetSend_Ljava_nio_ByteBuffer_Handler")]
        public virtual unsafe void Send(Java.Nio.ByteBuffer bytes)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // Unlike the byte[] overload, nothing is copied: Java receives a handle to the
                // caller's ByteBuffer object itself. Null becomes a zero handle.
                args[0] = new JniArgumentValue(bytes == null ? IntPtr.Zero : bytes.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("send.(Ljava/nio/ByteBuffer;)V", this, args);
            }
            finally
            {
                // Keeps the buffer wrapper from being finalized while Java still holds its handle.
                GC.KeepAlive(bytes);
            }
        }

        private static Delegate GetSendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_ZHandler()
        {
            if (cb_sendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z == null)
                cb_sendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLZ_V(n_SendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z));
            return cb_sendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z;
        }

        private static void n_SendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_op, IntPtr native_buffer, bool fin)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Both object arguments are wrapped without ownership, and fin arrives as a managed
            // bool. The three are then forwarded in signature order.
            var op = Java.Lang.Object.GetObject<Framing.FramedataOpcode>(native_op, JniHandleOwnership.DoNotTransfer);
            var buffer = Java.Lang.Object.GetObject<Java.Nio.ByteBuffer>(native_buffer, JniHandleOwnership.DoNotTransfer);
            self.SendFragmentedFrame(op, buffer, fin);
        }

        [Register("sendFragmentedFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)V", "GetSendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_ZHandler")]
        public virtual unsafe void SendFragmentedFrame(Framing.FramedataOpcode op, Java.Nio.ByteBuffer buffer, bool fin)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                // Slots follow (Framedata$Opcode;ByteBuffer;Z): opcode, payload buffer, fin flag.
                // A null opcode or buffer is sent as a zero handle.
                args[0] = new JniArgumentValue(op == null ? IntPtr.Zero : op.Handle);
                args[1] = new JniArgumentValue(buffer == null ? IntPtr.Zero : buffer.Handle);
                args[2] = new JniArgumentValue(fin);
                _members.InstanceMethods.InvokeVirtualVoidMethod("sendFragmentedFrame.(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)V", this, args);
            }
            finally
            {
                // Both wrappers are kept alive until the Java call returns, because their handles
                // were passed in the argument array.
                GC.KeepAlive(op);
                GC.KeepAlive(buffer);
            }
        }

        private static Delegate GetSendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler()
        {
            if (cb_sendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
                cb_sendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_));
            return cb_sendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
        }

        private static void n_SendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_(IntPtr jnienv, IntPtr native__this, IntPtr native_framedata)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // The Java frame is wrapped through the IFramedata interface, so an override of
            // SendFrame gets an interface-typed value.
            var framedata = Java.Lang.Object.GetObject<Framing.IFramedata>(native_framedata, JniHandleOwnership.DoNotTransfer);
            self.SendFrame(framedata);
        }

        [Register("sendFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetSendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
        public virtual unsafe void SendFrame(Framing.IFramedata framedata)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // IFramedata carries no handle of its own, so the value is cast to
                // Java.Lang.Object to get one. A non-null value whose type does not derive from
                // Java.Lang.Object makes this cast throw InvalidCastException before Java is
                // called.
                args[0] = new JniArgumentValue(framedata == null ? IntPtr.Zero : ((Java.Lang.Object)framedata).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("sendFrame.(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", this, args);
            }
            finally
            {
                // Keeps the frame object alive while Java uses the handle passed above.
                GC.KeepAlive(framedata);
            }
        }

        private static Delegate GetStartHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_Handler()
        {
            if (cb_startHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_ == null)
                cb_startHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_StartHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_));
            return cb_startHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_;
        }

        private static void n_StartHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_(IntPtr jnienv, IntPtr native__this, IntPtr native_handshakedata)
        {
            WebSocketImpl self = GetSelf(jnienv, native__this);
            // Wraps the incoming handshake builder as its interface type before calling the
            // virtual StartHandshake.
            var handshakedata = Java.Lang.Object.GetObject<Handshake.IClientHandshakeBuilder>(native_handshakedata, JniHandleOwnership.DoNotTransfer);
            self.StartHandshake(handshakedata);
        }

        [Register("startHandshake", "(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;)V", "GetStartHandshake_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_Handler")]
        public virtual unsafe void StartHandshake(Handshake.IClientHandshakeBuilder handshakedata)
        {
            try
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // As with SendFrame, the interface value is cast to Java.Lang.Object to get its
                // handle, so the builder must be a Java-backed object. A null builder is sent as a
                // zero handle.
                args[0] = new JniArgumentValue(handshakedata == null ? IntPtr.Zero : ((Java.Lang.Object)handshakedata).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod("startHandshake.(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;)V", this, args);
            }
            finally
            {
                // Keeps the builder wrapper reachable until the Java startHandshake call
                // completes.
                GC.KeepAlive(handshakedata);
            }
        }
    }
}
