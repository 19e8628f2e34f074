/*
 * Maps the two constants of the Java enum syravo/chat/ChatRating, BAD and GOOD, onto managed
 * static properties, and forwards ValueOf and Values to the enum's static methods. Each property
 * caches its JNI field ID on first read, then fetches the constant through class_ref, which comes
 * from the _members descriptor.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using Syravo.Chat;

namespace Syravo.Chat
{
    [global::Android.Runtime.Register("syravo/chat/ChatRating", DoNotGenerateAcw = true)]
    public sealed partial class ChatRating : global::Java.Lang.Enum
    {

        /// <summary>
        /// Zero until Bad is first read; the cached field ID then serves every later read of BAD.
        /// </summary>
        static IntPtr BAD_jfieldId;
        [global::Android.Runtime.Register("BAD")]
        public static global::Syravo.Chat.ChatRating Bad
        {
            get
            {
                if (BAD_jfieldId == IntPtr.Zero)
                    BAD_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "BAD", "Lsyravo/chat/ChatRating;");
                // The field is read again on each access; TransferLocalRef lets GetObject take
                // over the local reference from GetStaticObjectField.
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating>(JNIEnv.GetStaticObjectField(class_ref, BAD_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Same lazy caching as BAD_jfieldId, for GOOD.
        /// </summary>
        static IntPtr GOOD_jfieldId;
        [global::Android.Runtime.Register("GOOD")]
        public static global::Syravo.Chat.ChatRating Good
        {
            get
            {
                if (GOOD_jfieldId == IntPtr.Zero)
                    GOOD_jfieldId = JNIEnv.GetStaticFieldID(class_ref, "GOOD", "Lsyravo/chat/ChatRating;");
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating>(JNIEnv.GetStaticObjectField(class_ref, GOOD_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Descriptor for the Java enum class; ValueOf and Values find their static methods in it
        /// by name.signature keys.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ChatRating", typeof(ChatRating));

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
        /// Only the runtime wraps Java constants through this internal constructor of a sealed
        /// class.
        /// </summary>
        internal ChatRating(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lsyravo/chat/ChatRating;", "")]
        public static unsafe global::Syravo.Chat.ChatRating ValueOf(string name)
        {
            // The Java string is deleted in finally, whether valueOf returns a constant or throws
            // because the name matches none exactly, for example "good" rather than "GOOD".
            IntPtr native_name = JNIEnv.NewString(name);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_name);
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lsyravo/chat/ChatRating;", __args);
                return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_name);
            }
        }

        [global::Android.Runtime.Register("values", "()[Lsyravo/chat/ChatRating;", "")]
        public static unsafe global::Syravo.Chat.ChatRating[] Values()
        {
            const string __id = "values.()[Lsyravo/chat/ChatRating;";
            try {
                // values() yields both constants in Java declaration order; GetArray builds a
                // managed ChatRating[] of length 2 and takes over the Java array's local
                // reference.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                return (global::Syravo.Chat.ChatRating[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Syravo.Chat.ChatRating));
            } finally {
            }
        }

    }
}
