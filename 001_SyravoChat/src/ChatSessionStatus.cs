/*
 * Maps the five constants of the Java enum syravo/chat/ChatSessionStatus onto managed static
 * properties: CONFIGURING, ENDED, ENDING, INITIALIZING and STARTED. ValueOf and Values forward to
 * the enum's static methods. Each property looks up its JNI field ID once, caches it in a static
 * field, and on every read fetches the constant through class_ref and wraps it in a managed peer.
 * The _members descriptor supplies class_ref, the static method calls and the peer-type overrides.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using Syravo.Chat;

namespace Syravo.Chat
{
    [global::Android.Runtime.Register("syravo/chat/ChatSessionStatus", DoNotGenerateAcw = true)]
    public sealed partial class ChatSessionStatus : global::Java.Lang.Enum
    {

        /// <summary>
        /// Zero until Configuring is first read; the JNI field ID stays valid while the class is
        /// loaded, so the lookup is not repeated.
        /// </summary>
        static IntPtr CONFIGURING_jfieldId;
        [global::Android.Runtime.Register("CONFIGURING")]
        public static global::Syravo.Chat.ChatSessionStatus Configuring
        {
            get
            {
                if (CONFIGURING_jfieldId == IntPtr.Zero)
                    CONFIGURING_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "CONFIGURING", "Lsyravo/chat/ChatSessionStatus;");
                // Nothing but the field ID is cached: each read fetches the constant again and
                // lets GetObject take over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(JNIEnv.GetStaticObjectField(class_ref, CONFIGURING_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached the same way for ENDED; the same holds for ENDING, INITIALIZING and STARTED
        /// below.
        /// </summary>
        static IntPtr ENDED_jfieldId;
        [global::Android.Runtime.Register("ENDED")]
        public static global::Syravo.Chat.ChatSessionStatus Ended
        {
            get
            {
                if (ENDED_jfieldId == IntPtr.Zero)
                    ENDED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ENDED", "Lsyravo/chat/ChatSessionStatus;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(JNIEnv.GetStaticObjectField(class_ref, ENDED_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr ENDING_jfieldId;
        [global::Android.Runtime.Register("ENDING")]
        public static global::Syravo.Chat.ChatSessionStatus Ending
        {
            get
            {
                if (ENDING_jfieldId == IntPtr.Zero)
                    ENDING_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "ENDING", "Lsyravo/chat/ChatSessionStatus;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(JNIEnv.GetStaticObjectField(class_ref, ENDING_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr INITIALIZING_jfieldId;
        [global::Android.Runtime.Register("INITIALIZING")]
        public static global::Syravo.Chat.ChatSessionStatus Initializing
        {
            get
            {
                if (INITIALIZING_jfieldId == IntPtr.Zero)
                    INITIALIZING_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "INITIALIZING", "Lsyravo/chat/ChatSessionStatus;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(JNIEnv.GetStaticObjectField(class_ref, INITIALIZING_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr STARTED_jfieldId;
        [global::Android.Runtime.Register("STARTED")]
        public static global::Syravo.Chat.ChatSessionStatus Started
        {
            get
            {
                if (STARTED_jfieldId == IntPtr.Zero)
                    STARTED_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "STARTED", "Lsyravo/chat/ChatSessionStatus;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(JNIEnv.GetStaticObjectField(class_ref, STARTED_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Binds the Java enum name to this managed type; its StaticMethods resolve valueOf and
        /// values by name.signature keys.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatSessionStatus", typeof(ChatSessionStatus));

        /// <summary>
        /// JNI class handle used by the field lookups in the constant properties.
        /// </summary>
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
        /// Internal on a sealed class, so new instances only come from the runtime wrapping
        /// existing Java constants.
        /// </summary>
        internal ChatSessionStatus(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lsyravo/chat/ChatSessionStatus;", "")]
        public static unsafe global::Syravo.Chat.ChatSessionStatus ValueOf(string name)
        {
            // The name becomes a local Java string, deleted in finally even if valueOf throws.
            // Matching is exact, so "ENDED" works while "Ended" or "ended" throws.
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lsyravo/chat/ChatSessionStatus;", __args);
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [global::Android.Runtime.Register("values", "()[Lsyravo/chat/ChatSessionStatus;", "")]
        public static unsafe global::Syravo.Chat.ChatSessionStatus[] Values()
        {
            const string __id = "values.()[Lsyravo/chat/ChatSessionStatus;";
            try {
                // Values returns the five constants in the Java enum's declaration order, which
                // need not match the alphabetical order of the properties here. GetArray builds
                // the managed array and takes over the local reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                return (global::Syravo.Chat.ChatSessionStatus[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Syravo.Chat.ChatSessionStatus));
            } finally {
            }
        }

    }
}
