/*
 * Wraps the Java class syravo/chat/ChatInfo, which C# can create with a boolean and read back
 * through IsChatting. Creating an object from C# builds the Java object through its one-argument
 * constructor. Reading IsChatting calls the Java getter virtually, and the cached delegate with
 * n_IsChatting lets Java calls to isChatting reach an override written in a managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
    /// <summary>
    /// Binds the Java class syravo/chat/ChatInfo. No Java wrapper is generated for it.
    /// </summary>
    [global::Android.Runtime.Register("syravo/chat/ChatInfo", DoNotGenerateAcw = true)]
    public class ChatInfo : global::Java.Lang.Object
    {
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("syravo/chat/ChatInfo", typeof (ChatInfo));

        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; protected so that subclasses can also be activated from a
        /// Java reference.
        /// </summary>
        protected ChatInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "(Z)V", "")]
        public unsafe ChatInfo (bool isChatting) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero handle means the Java object already exists, for example when Java creates
            // a managed subclass and activates its peer, so a second object is not built.
            if (Handle != IntPtr.Zero)
                return;

            const string __id = "(Z)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (isChatting);
                // GetType() rather than typeof(ChatInfo) gives a managed subclass its own Java
                // class; SetHandle binds the new object before FinishCreateInstance runs the Java
                // constructor.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
            }
        }

        /// <summary>
        /// Cached native-callback delegate, built on first request and reused after that.
        /// </summary>
        static Delegate cb_isChatting;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on IsChatting so that the runtime can fetch it when it
        /// registers native methods for a managed subclass.
        /// </summary>
        static Delegate GetIsChattingHandler()
        {
            if (cb_isChatting == null)
                cb_isChatting = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_Z) n_IsChatting);
            return cb_isChatting;
        }

        /// <summary>
        /// Entry point from Java: looks up the managed wrapper without taking ownership of the
        /// handle, then returns its IsChatting, which may be a subclass override.
        /// </summary>
        static bool n_IsChatting(IntPtr jnienv, IntPtr native__this) { return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsChatting; }
#pragma warning restore 0169

        public virtual unsafe bool IsChatting {
            [global::Android.Runtime.Register ("isChatting", "()Z", "GetIsChattingHandler")]
            get {
                const string __id = "isChatting.()Z";
                try {
                    // A virtual call, so a Java subclass that overrides isChatting is honoured.
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
                } finally {
                }
            }
        }

    }
}
