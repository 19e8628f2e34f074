/*
 * Wraps the Java class syravo/chat/ChatSettings and exposes three read-only settings: the allowed
 * file types as a string collection, whether file sending is enabled, and a maximum file size as a
 * 64-bit value. Each getter calls its Java method through _members by a name.signature key. Each
 * also has a cached delegate and a static n_ callback through which Java can reach a managed
 * override.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using Syravo.Chat;

namespace Syravo.Chat
{
    [global::Android.Runtime.Register("syravo/chat/ChatSettings", DoNotGenerateAcw = true)]
    public partial class ChatSettings : global::Java.Lang.Object
    {

        /// <summary>
        /// Descriptor for the Java class; all three getters dispatch through its InstanceMethods.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatSettings", typeof(ChatSettings));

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
        /// Lets the runtime wrap a Java ChatSettings it already holds.
        /// </summary>
        protected ChatSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Created once by GetGetAllowedFileTypesHandler; the Register attribute on
        /// AllowedFileTypes names that method as its connector.
        /// </summary>
        static Delegate cb_getAllowedFileTypes;
#pragma warning disable 0169
        static Delegate GetGetAllowedFileTypesHandler()
        {
            if (cb_getAllowedFileTypes == null)
                cb_getAllowedFileTypes = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetAllowedFileTypes);
            return cb_getAllowedFileTypes;
        }

        static IntPtr n_GetAllowedFileTypes(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.ChatSettings __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSettings>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the collection from the possibly overridden AllowedFileTypes into a Java
            // Set local reference for the Java caller.
            return Android.Runtime.JavaSet<string>.ToLocalJniHandle (__this.AllowedFileTypes);
        }
#pragma warning restore 0169

        public virtual unsafe global::System.Collections.Generic.ICollection<string> AllowedFileTypes
        {
            [Register ("getAllowedFileTypes", "()Ljava/util/Set;", "GetGetAllowedFileTypesHandler")]
            get {
                const string __id = "getAllowedFileTypes.()Ljava/util/Set;";

                try {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // Wraps the returned java.util.Set as ICollection<string> and takes over its
                    // local reference.
                    return JavaSet<string>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }
        }

        static Delegate cb_isFileSendingEnabled;
#pragma warning disable 0169
        static Delegate GetIsFileSendingEnabledHandler()
        {
            if (cb_isFileSendingEnabled == null)
                cb_isFileSendingEnabled = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>) n_IsFileSendingEnabled);
            return cb_isFileSendingEnabled;
        }

        static bool n_IsFileSendingEnabled(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.ChatSettings __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSettings>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsFileSendingEnabled;
        }
#pragma warning restore 0169

        public virtual unsafe bool IsFileSendingEnabled
        {
            [Register ("isFileSendingEnabled", "()Z", "GetIsFileSendingEnabledHandler")]
            get {
                const string __id = "isFileSendingEnabled.()Z";

                try {
                    // A boolean result carries no object reference, so there is nothing to wrap or
                    // release.
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                } finally {
                }
            }
        }

        static Delegate cb_getMaxFileSize;
#pragma warning disable 0169
        static Delegate GetGetMaxFileSizeHandler()
        {
            if (cb_getMaxFileSize == null)
                cb_getMaxFileSize = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, long>) n_GetMaxFileSize);
            return cb_getMaxFileSize;
        }

        static long n_GetMaxFileSize(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.ChatSettings __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSettings>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MaxFileSize;
        }
#pragma warning restore 0169

        public virtual unsafe long MaxFileSize
        {
            [Register ("getMaxFileSize", "()J", "GetGetMaxFileSizeHandler")]
            get {
                const string __id = "getMaxFileSize.()J";

                try {
                    // Both Java long and C# long are 64-bit signed, so a Java value such as
                    // 10485760 arrives unchanged.
                    return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
                } finally {
                }
            }
        }

    }
}
