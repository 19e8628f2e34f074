/*
 * Wraps the Java class syravo/chat/ChatProvidersConfiguration and its nested Builder, so managed
 * code can read a department name and visitor info and assemble new configurations. To build one,
 * call InvokeBuilder, either empty or seeded from an existing configuration, chain WithDepartment
 * and WithVisitorInfo, and finish with Build. Each step is a JNI call on the Java object behind
 * the wrapper. Every overridable member pairs a managed virtual, which calls into Java by a
 * name.signature key, with a static n_ callback and a cached delegate through which Java reaches a
 * managed override. Each of the two types keeps its own _members descriptor for these calls.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using Syravo.Chat;

namespace Syravo.Chat
{
    [global::Android.Runtime.Register("syravo/chat/ChatProvidersConfiguration", DoNotGenerateAcw = true)]
    public partial class ChatProvidersConfiguration : global::Java.Lang.Object
    {

        /// <summary>
        /// Descriptor for the outer Java class; both getters and both static builder factories
        /// dispatch through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatProvidersConfiguration", typeof(ChatProvidersConfiguration));

        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Lets the runtime wrap a Java instance it already holds; transfer says whether this
        /// wrapper takes over the given reference.
        /// </summary>
        protected ChatProvidersConfiguration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Built once and reused. The Register attribute on DepartmentName names
        /// GetGetDepartmentNameHandler as the connector that hands this delegate to the runtime
        /// when Java dispatches getDepartmentName to a managed subclass.
        /// </summary>
        static Delegate cb_getDepartmentName;
#pragma warning disable 0169
        static Delegate GetGetDepartmentNameHandler()
        {
            if (cb_getDepartmentName == null)
                cb_getDepartmentName = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetDepartmentName);
            return cb_getDepartmentName;
        }

        /// <summary>
        /// Entry point from Java. It finds the managed peer without taking ownership of
        /// native__this, because that reference belongs to the calling JNI frame, reads the
        /// possibly overridden DepartmentName, and returns it as a new Java string local reference.
        /// </summary>
        static IntPtr n_GetDepartmentName(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.ChatProvidersConfiguration __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.DepartmentName);
        }
#pragma warning restore 0169

        public virtual unsafe string DepartmentName
        {
            [Register ("getDepartmentName", "()Ljava/lang/String;", "GetGetDepartmentNameHandler")]
            get {
                const string __id = "getDepartmentName.()Ljava/lang/String;";

                try {
                    // The id joins the method name and its JNI signature: no parameters, returning
                    // java.lang.String.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // GetString converts the Java string to a managed string and takes over its
                    // local reference.
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        static Delegate cb_getVisitorInfo;
#pragma warning disable 0169
        static Delegate GetGetVisitorInfoHandler()
        {
            if (cb_getVisitorInfo == null)
                cb_getVisitorInfo = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetVisitorInfo);
            return cb_getVisitorInfo;
        }

        static IntPtr n_GetVisitorInfo(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.ChatProvidersConfiguration __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle returns the peer's Java object as a new local reference, which is
            // the form a JNI native method hands back.
            return JNIEnv.ToLocalJniHandle (__this.VisitorInfo);
        }
#pragma warning restore 0169

        public virtual unsafe global::Syravo.Chat.VisitorInfo VisitorInfo
        {
            [Register ("getVisitorInfo", "()Lsyravo/chat/VisitorInfo;", "GetGetVisitorInfoHandler")]
            get {
                const string __id = "getVisitorInfo.()Lsyravo/chat/VisitorInfo;";

                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // Wraps the returned Java VisitorInfo in a managed peer and takes over the
                    // local reference.
                    return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        /// <summary>
        /// The empty third argument means there is no connector, so Java cannot route this static
        /// factory to managed code; the result wraps whatever builder() creates.
        /// </summary>
        [global::Android.Runtime.Register("builder", "()Lsyravo/chat/ChatProvidersConfiguration$Builder;", "")]
        public static unsafe global::Syravo.Chat.ChatProvidersConfiguration.Builder InvokeBuilder()
        {
            const string __id = "builder.()Lsyravo/chat/ChatProvidersConfiguration$Builder;";
            try {
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }
        [global::Android.Runtime.Register("builder", "(Lsyravo/chat/ChatProvidersConfiguration;)Lsyravo/chat/ChatProvidersConfiguration$Builder;", "")]
        public static unsafe global::Syravo.Chat.ChatProvidersConfiguration.Builder InvokeBuilder(global::Syravo.Chat.ChatProvidersConfiguration chatProvidersConfiguration)
        {
            const string __id = "builder.(Lsyravo/chat/ChatProvidersConfiguration;)Lsyravo/chat/ChatProvidersConfiguration$Builder;";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null configuration is passed to Java as IntPtr.Zero, which is a Java null.
                __args [0] = new JniArgumentValue ((chatProvidersConfiguration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) chatProvidersConfiguration).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the managed argument reachable until the Java call returns, so its wrapper
                // cannot be collected and release the handle while Java still uses it.
                GC.KeepAlive (chatProvidersConfiguration);
            }
        }

        [global::Android.Runtime.Register ("syravo/chat/ChatProvidersConfiguration$Builder", DoNotGenerateAcw=true)]
        public partial class Builder : global::Java.Lang.Object
        {

            /// <summary>
            /// The Builder's own descriptor; ChatProvidersConfiguration$Builder is the JNI name of
            /// the nested Java class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatProvidersConfiguration$Builder", typeof(Builder));

            internal static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get
                {
                    return _members;
                }
            }


            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType
            {
                get
                {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Wraps an existing Java builder; the public parameterless constructor below creates a
            /// new one instead.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register (".ctor", "()V", "")]
            public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // If Java constructed a managed subclass first, the handle is already set when
                // this runs, and returning here avoids creating a second Java object.
                if (Handle != IntPtr.Zero)
                    return;

                // Allocates the Java object for GetType() rather than Builder, so a managed
                // subclass gets its own Java counterpart.
                var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // SetHandle must run before FinishCreateInstance calls the ()V constructor, so the
                // Java object already has its managed peer during construction.
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            }

            static Delegate cb_build;
#pragma warning disable 0169
            static Delegate GetBuildHandler()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_Build);
                return cb_build;
            }

            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                global::Syravo.Chat.ChatProvidersConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Runs the possibly overridden Build and returns the configuration to Java as a
                // new local reference.
                return JNIEnv.ToLocalJniHandle (__this.Build ());
            }
#pragma warning restore 0169

            [Register ("build", "()Lsyravo/chat/ChatProvidersConfiguration;", "GetBuildHandler")]
            public virtual unsafe global::Syravo.Chat.ChatProvidersConfiguration Build()
            {
                const string __id = "build.()Lsyravo/chat/ChatProvidersConfiguration;";

                try {
                    // The wrapper holds no fields of its own, so everything set through the
                    // with-methods lives on the Java builder that build() reads.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_withDepartment_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetWithDepartment_Ljava_lang_String_Handler()
            {
                if (cb_withDepartment_Ljava_lang_String_ == null)
                    cb_withDepartment_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDepartment_Ljava_lang_String_);
                return cb_withDepartment_Ljava_lang_String_;
            }

            static IntPtr n_WithDepartment_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_departmentName)
            {
                global::Syravo.Chat.ChatProvidersConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // DoNotTransfer is used because the argument reference belongs to the JNI frame
                // and is freed when the callback returns.
                string departmentName = JNIEnv.GetString (native_departmentName, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.WithDepartment (departmentName));
            }
#pragma warning restore 0169

            [Register ("withDepartment", "(Ljava/lang/String;)Lsyravo/chat/ChatProvidersConfiguration$Builder;", "GetWithDepartment_Ljava_lang_String_Handler")]
            public virtual unsafe global::Syravo.Chat.ChatProvidersConfiguration.Builder WithDepartment(string departmentName)
            {
                const string __id = "withDepartment.(Ljava/lang/String;)Lsyravo/chat/ChatProvidersConfiguration$Builder;";

                // The local string is deleted in finally after Java has received it, whether
                // withDepartment returns or throws.
                IntPtr native_departmentName = JNIEnv.NewString (departmentName);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_departmentName);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    // The returned handle is wrapped as a fresh Builder peer, so further chained
                    // calls act on whatever builder Java handed back.
                    return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_departmentName);
                }
            }

            static Delegate cb_withVisitorInfo_Lsyravo_chat_VisitorInfo_;
#pragma warning disable 0169
            static Delegate GetWithVisitorInfo_Lsyravo_chat_VisitorInfo_Handler()
            {
                if (cb_withVisitorInfo_Lsyravo_chat_VisitorInfo_ == null)
                    cb_withVisitorInfo_Lsyravo_chat_VisitorInfo_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithVisitorInfo_Lsyravo_chat_VisitorInfo_);
                return cb_withVisitorInfo_Lsyravo_chat_VisitorInfo_;
            }

            static IntPtr n_WithVisitorInfo_Lsyravo_chat_VisitorInfo_(IntPtr jnienv, IntPtr native__this, IntPtr native_visitorInfo)
            {
                global::Syravo.Chat.ChatProvidersConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The visitor info argument is wrapped without taking ownership, for the same
                // reason as native__this.
                global::Syravo.Chat.VisitorInfo visitorInfo = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo>(native_visitorInfo, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.WithVisitorInfo (visitorInfo));
            }
#pragma warning restore 0169

            [Register ("withVisitorInfo", "(Lsyravo/chat/VisitorInfo;)Lsyravo/chat/ChatProvidersConfiguration$Builder;", "GetWithVisitorInfo_Lsyravo_chat_VisitorInfo_Handler")]
            public virtual unsafe global::Syravo.Chat.ChatProvidersConfiguration.Builder WithVisitorInfo(global::Syravo.Chat.VisitorInfo visitorInfo)
            {
                const string __id = "withVisitorInfo.(Lsyravo/chat/VisitorInfo;)Lsyravo/chat/ChatProvidersConfiguration$Builder;";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null visitorInfo goes to Java as IntPtr.Zero, a Java null.
                    __args [0] = new JniArgumentValue ((visitorInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) visitorInfo).Handle);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatProvidersConfiguration.Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    // Keeps visitorInfo alive until withVisitorInfo has returned, so its Java
                    // handle is not released during the call.
                    GC.KeepAlive (visitorInfo);
                }
            }

        }
    }
}
