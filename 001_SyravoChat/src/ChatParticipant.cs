/*
 * Exposes the four constants of the Java enum syravo/chat/ChatParticipant to managed code through
 * JNI. Each constant property caches its JNI field ID in a static field on first read. After that,
 * every read fetches the static field through class_ref and wraps the returned local reference in
 * a managed peer. ValueOf and Values forward to the enum's static valueOf and values methods
 * through the shared _members descriptor, which also backs class_ref and the peer-type overrides.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using Syravo.Chat;

namespace Syravo.Chat
{
    [global::Android.Runtime.Register("syravo/chat/ChatParticipant", DoNotGenerateAcw = true)]
    public sealed partial class ChatParticipant : global::Java.Lang.Enum
    {

        /// <summary>
        /// Zero until Agent is first read; after that it holds the JNI field ID, which stays valid
        /// while the class is loaded, so the lookup runs once.
        /// </summary>
        static IntPtr AGENT_jfieldId;
        [global::Android.Runtime.Register("AGENT")]
        public static global::Syravo.Chat.ChatParticipant Agent
        {
            get
            {
                if (AGENT_jfieldId == IntPtr.Zero)
                    AGENT_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "AGENT", "Lsyravo/chat/ChatParticipant;");
                // The field is read again on every access; TransferLocalRef lets GetObject take
                // over the local reference that GetStaticObjectField returns.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatParticipant>(JNIEnv.GetStaticObjectField(class_ref, AGENT_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached like AGENT_jfieldId. Inside this class the simple name System resolves to the
        /// property below, so any reference to the System namespace here needs the global:: prefix.
        /// </summary>
        static IntPtr SYSTEM_jfieldId;
        [global::Android.Runtime.Register("SYSTEM")]
        public static global::Syravo.Chat.ChatParticipant System
        {
            get
            {
                if (SYSTEM_jfieldId == IntPtr.Zero)
                    SYSTEM_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "SYSTEM", "Lsyravo/chat/ChatParticipant;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatParticipant>(JNIEnv.GetStaticObjectField(class_ref, SYSTEM_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr TRIGGER_jfieldId;
        [global::Android.Runtime.Register("TRIGGER")]
        public static global::Syravo.Chat.ChatParticipant Trigger
        {
            get
            {
                if (TRIGGER_jfieldId == IntPtr.Zero)
                    TRIGGER_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "TRIGGER", "Lsyravo/chat/ChatParticipant;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatParticipant>(JNIEnv.GetStaticObjectField(class_ref, TRIGGER_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        static IntPtr VISITOR_jfieldId;
        [global::Android.Runtime.Register("VISITOR")]
        public static global::Syravo.Chat.ChatParticipant Visitor
        {
            get
            {
                if (VISITOR_jfieldId == IntPtr.Zero)
                    VISITOR_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "VISITOR", "Lsyravo/chat/ChatParticipant;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatParticipant>(JNIEnv.GetStaticObjectField(class_ref, VISITOR_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Binds the Java class name to this managed type; StaticMethods finds methods by a
        /// name.signature key such as values.()[Lsyravo/chat/ChatParticipant;.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatParticipant", typeof(ChatParticipant));

        /// <summary>
        /// JNI class handle that GetStaticFieldID and GetStaticObjectField need for the constant
        /// lookups.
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
        /// Lets the runtime wrap an existing Java constant; with the class sealed and this
        /// constructor internal, no code outside the assembly can create instances.
        /// </summary>
        internal ChatParticipant(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lsyravo/chat/ChatParticipant;", "")]
        public static unsafe global::Syravo.Chat.ChatParticipant ValueOf(string name)
        {
            // The name becomes a JNI local string that the finally block deletes whether valueOf
            // returns or throws. Java matches names exactly, so "Agent" instead of "AGENT" makes
            // valueOf throw.
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lsyravo/chat/ChatParticipant;", __args);
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatParticipant>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [global::Android.Runtime.Register("values", "()[Lsyravo/chat/ChatParticipant;", "")]
        public static unsafe global::Syravo.Chat.ChatParticipant[] Values()
        {
            const string __id = "values.()[Lsyravo/chat/ChatParticipant;";
            try {
                // values() returns every constant in Java declaration order; GetArray builds a
                // managed ChatParticipant[] from it and takes over the local array reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                return (global::Syravo.Chat.ChatParticipant[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Syravo.Chat.ChatParticipant));
            } finally {
            }
        }

    }
}
