/*
 * Wraps the Java enum syravo/chat/PreChatFormFieldStatus, which has the constants HIDDEN, OPTIONAL
 * and REQUIRED. Each constant property reads the matching Java static field through the shared
 * _members cache and wraps the returned reference with GetObject. ValueOf and Values call the
 * enum's static Java methods through the same cache. The class reference and threshold overrides
 * also read _members, so they depend on it being initialised.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	[Register ("syravo/chat/PreChatFormFieldStatus", DoNotGenerateAcw=true)]
	public sealed class PreChatFormFieldStatus : global::Java.Lang.Enum {

		[Register ("HIDDEN")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Hidden {
			get {
				// The lookup key is the field name followed by the field's type descriptor; each
				// get fetches the field again. TransferLocalRef passes ownership of the local
				// reference to GetObject, so the caller does not delete it.
				return Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (global::Syravo.Chat.PreChatFormFieldStatus._members.StaticFields.GetObjectValue ("HIDDEN.Lsyravo/chat/PreChatFormFieldStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("OPTIONAL")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Optional {
			get {
				return Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (global::Syravo.Chat.PreChatFormFieldStatus._members.StaticFields.GetObjectValue ("OPTIONAL.Lsyravo/chat/PreChatFormFieldStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("REQUIRED")]
		public static global::Syravo.Chat.PreChatFormFieldStatus Required {
			get {
				return Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (global::Syravo.Chat.PreChatFormFieldStatus._members.StaticFields.GetObjectValue ("REQUIRED.Lsyravo/chat/PreChatFormFieldStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Handle of the Java class object, taken from the same _members cache that the instance
		/// overrides below use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Shared JNI member cache keyed by the Java class name, which must match the Register
		/// attribute above; every field read and static call in this class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PreChatFormFieldStatus", typeof (PreChatFormFieldStatus));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Supplies the Java class and managed type for this binding to the base
			// Java.Lang.Object machinery.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by GetObject to wrap an existing Java reference; transfer tells the base class
		/// whether it takes ownership of that handle.
		/// </summary>
		internal PreChatFormFieldStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/PreChatFormFieldStatus;", "")]
		public static unsafe global::Syravo.Chat.PreChatFormFieldStatus ValueOf (string name)
		{
			// Creates a Java string holding a local reference. The finally block deletes it
			// whether valueOf returns or throws, as Java valueOf does for an unknown name;
			// "OPTIONAL" yields the Optional constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				// One stack slot, matching the single String parameter in the descriptor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lsyravo/chat/PreChatFormFieldStatus;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lsyravo/chat/PreChatFormFieldStatus;", "")]
		public static unsafe global::Syravo.Chat.PreChatFormFieldStatus[] Values ()
		{
			// Java values() returns a new array; GetArray takes its local reference and converts
			// each element into a managed wrapper.
			return (global::Syravo.Chat.PreChatFormFieldStatus[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lsyravo/chat/PreChatFormFieldStatus;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.PreChatFormFieldStatus));
		}
		
	}
}
