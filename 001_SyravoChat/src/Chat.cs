/*
 * Exposes the Java enum syravo/chat/Chat to C#, so that its INSTANCE constant can be fetched and
 * its Java methods called. Every member finds its Java field or method in the shared _members
 * table by a key made of the Java name, a dot and the JNI signature. Instance calls go through
 * InvokeAbstract* on the wrapped Java object, and static calls go through StaticMethods. Managed
 * objects are passed as their JNI handles, with null sent as IntPtr.Zero. Temporary Java strings
 * are created before each call and deleted in a finally block, and returned references are wrapped
 * by GetObject with TransferLocalRef, so the wrapper takes over each local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
    /// <summary>
    /// Binds the Java enum syravo/chat/Chat. DoNotGenerateAcw means no Java wrapper is generated,
    /// so the Java class must already exist in the bound library.
    /// </summary>
    [global::Android.Runtime.Register("syravo/chat/Chat", DoNotGenerateAcw = true)]
    public sealed class Chat : global::Java.Lang.Enum
    {
        /// <summary>
        /// Caches the JNI class and its member lookups for every property and method below; a key
        /// that does not match the Java declaration fails only when that member is first used.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("syravo/chat/Chat", typeof (Chat));

        [global::Android.Runtime.Register ("INSTANCE")]
        public static global::Syravo.Chat.Chat Instance {
            // Reads the static field on every access rather than caching it; the part after the
            // dot is the field's JNI type descriptor and must name this class, and GetObject may
            // hand back an existing peer for the same Java object.
            get { return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Chat>(_members.StaticFields.GetObjectValue ("INSTANCE.Lsyravo/chat/Chat;").Handle, JniHandleOwnership.TransferLocalRef); }
        }

        /// <summary>
        /// Raw jclass handle for other bindings in this assembly; 'new' hides the base member of
        /// the same name.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            // Lets the base Java.Lang.Object resolve members through this class's table instead of
            // its own.
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // Together with ThresholdType, tells the base class which Java class and managed type
            // this binding stands for when it decides how to dispatch calls.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java reference, with transfer saying whether the
        /// wrapper owns the handle; it is internal because a Java enum constant cannot be created
        /// from outside Java.
        /// </summary>
        internal Chat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Each get and each set is a separate JNI call to the Java getter or setter; nothing is
        /// stored on the managed side.
        /// </summary>
        public unsafe global::Syravo.Chat.ChatProvidersConfiguration ChatProvidersConfiguration {
            [global::Android.Runtime.Register ("getChatProvidersConfiguration", "()Lsyravo/chat/ChatProvidersConfiguration;", "")]
            get {
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration>(_members.InstanceMethods.InvokeAbstractObjectMethod ("getChatProvidersConfiguration.()Lsyravo/chat/ChatProvidersConfiguration;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setChatProvidersConfiguration", "(Lsyravo/chat/ChatProvidersConfiguration;)V", "")]
            set {
                const string __id = "setChatProvidersConfiguration.(Lsyravo/chat/ChatProvidersConfiguration;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // A null value becomes IntPtr.Zero, which JNI reads as a Java null.
                    __args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeAbstractVoidMethod(__id, this, __args);
                } finally {
                    // Keeps the managed wrapper reachable until the Java call returns, so its
                    // handle is not released while Java is still using it.
                    global::System.GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Asks the Java object on every read whether an identity is set; the answer is not cached.
        /// </summary>
        public unsafe bool HasIdentity {
            [global::Android.Runtime.Register ("hasIdentity", "()Z", "")]
            get {
                return _members.InstanceMethods.InvokeAbstractBooleanMethod ("hasIdentity.()Z", this, null);
            }
        }

        [global::Android.Runtime.Register ("clearCache", "()V", "")]
        public unsafe void ClearCache ()
        {
            const string __id = "clearCache.()V";
            try {
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
            } finally {
            }
        }

        [global::Android.Runtime.Register ("init", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public unsafe void Init (global::Android.Content.Context context, string accountKey)
        {
            const string __id = "init.(Landroid/content/Context;Ljava/lang/String;)V";
            // Creates a Java string local reference before the try, so the finally block can
            // always delete it.
            IntPtr native_accountKey = JNIEnv.NewString (accountKey);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                __args [1] = new JniArgumentValue (native_accountKey);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Frees the temporary string even when the Java call throws; the context handle
                // was borrowed and is not freed here.
                JNIEnv.DeleteLocalRef (native_accountKey);
                global::System.GC.KeepAlive (context);
            }
        }

        [global::Android.Runtime.Register ("init", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe void Init (global::Android.Content.Context context, string accountKey, string appId)
        {
            // Same as the two-argument Init but with an app id; both strings are converted before
            // the try and both are deleted after the call.
            const string __id = "init.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V";
            IntPtr native_accountKey = JNIEnv.NewString (accountKey);
            IntPtr native_appId = JNIEnv.NewString (appId);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                __args [1] = new JniArgumentValue (native_accountKey);
                __args [2] = new JniArgumentValue (native_appId);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_accountKey);
                JNIEnv.DeleteLocalRef (native_appId);
                global::System.GC.KeepAlive (context);
            }
        }

        [global::Android.Runtime.Register ("providers", "()Lsyravo/chat/Providers;", "")]
        public unsafe global::Syravo.Chat.IProviders Providers ()
        {
            const string __id = "providers.()Lsyravo/chat/Providers;";
            try {
                // The Java return value is wrapped as the IProviders interface, and
                // TransferLocalRef gives GetObject ownership of the local reference.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders>(_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        [global::Android.Runtime.Register ("resetIdentity", "()V", "")]
        public unsafe void ResetIdentity ()
        {
            const string __id = "resetIdentity.()V";
            try {
                // Overload without a callback, so the caller is not told when the reset finishes.
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
            } finally {
            }
        }

        [global::Android.Runtime.Register ("resetIdentity", "(Lsyravo/chat/CompletionCallback;)V", "")]
        public unsafe void ResetIdentity (global::Syravo.Chat.ICompletionCallback completionCallback)
        {
            const string __id = "resetIdentity.(Lsyravo/chat/CompletionCallback;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Passes the callback's handle so the Java side can report completion; a null
                // callback is sent as Java null.
                __args [0] = new JniArgumentValue (completionCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) completionCallback).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Holds the managed callback only until this call returns.
                global::System.GC.KeepAlive (completionCallback);
            }
        }

        [global::Android.Runtime.Register ("setIdentity", "(Lsyravo/chat/JwtAuthenticator;)V", "")]
        public unsafe void SetIdentity (global::Syravo.Chat.IJwtAuthenticator jwtAuthenticator)
        {
            const string __id = "setIdentity.(Lsyravo/chat/JwtAuthenticator;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null authenticator is sent as Java null; what Java does with it is decided
                // there.
                __args [0] = new JniArgumentValue (jwtAuthenticator == null ? IntPtr.Zero : ((global::Java.Lang.Object) jwtAuthenticator).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                global::System.GC.KeepAlive (jwtAuthenticator);
            }
        }

        [global::Android.Runtime.Register ("setIdentity", "(Lsyravo/chat/JwtAuthenticator;Lsyravo/chat/CompletionCallback;)V", "")]
        public unsafe void SetIdentity (global::Syravo.Chat.IJwtAuthenticator jwtAuthenticator, global::Syravo.Chat.ICompletionCallback completionCallback)
        {
            const string __id = "setIdentity.(Lsyravo/chat/JwtAuthenticator;Lsyravo/chat/CompletionCallback;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (jwtAuthenticator == null ? IntPtr.Zero : ((global::Java.Lang.Object) jwtAuthenticator).Handle);
                __args [1] = new JniArgumentValue (completionCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) completionCallback).Handle);
                // Both handles are passed in declaration order, matching the JNI signature in
                // __id.
                _members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
            } finally {
                // Both managed objects must stay alive until the call returns, so each gets its
                // own KeepAlive.
                global::System.GC.KeepAlive (jwtAuthenticator);
                global::System.GC.KeepAlive (completionCallback);
            }
        }

        [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/Chat;", "")]
        public static unsafe global::Syravo.Chat.Chat ValueOf (string name)
        {
            const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/chat/Chat;";
            // Converted to a Java string because Java valueOf compares the name exactly against
            // the constant names and throws for a name that no constant has.
            IntPtr native_name = JNIEnv.NewString (name);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // Takes over the returned local reference; for a known name this is the same
                // constant that Instance or Values yields.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Chat>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_name);
            }
        }

        [global::Android.Runtime.Register ("values", "()[Lsyravo/chat/Chat;", "")]
        public static unsafe global::Syravo.Chat.Chat[] Values ()
        {
            const string __id = "values.()[Lsyravo/chat/Chat;";
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            // Java values() returns a new array on each call, which JNIEnv.GetArray converts into
            // a managed Chat array while taking over the array reference.
            return (global::Syravo.Chat.Chat[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.Chat));
        }

    }
}
