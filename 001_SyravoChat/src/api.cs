/*
 * Exposes a set of Java chat types to managed code over JNI. These are three Java enums
 * (ConnectionStatus, DeliveryStatus, DepartmentStatus), the Department class, and the
 * AccountProvider interface together with an invoker that wraps Java implementations of it. Each
 * type keeps one static JniPeerMembers bound to its Java class name, and members go through it to
 * resolve fields and methods, call across JNI, and wrap any returned local reference in a managed
 * peer that takes ownership. Enum constants are read from the Java static field on each access,
 * and only the field ID is cached. Calls also run from Java into managed code: for Department and
 * the interface, static handlers named in Register attributes build cached delegates that let Java
 * reach managed overrides or implementations.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;
using Com.Syravo.Service;

namespace Syravo.Chat {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']"
	[global::Android.Runtime.Register ("syravo/chat/ConnectionStatus", DoNotGenerateAcw=true)]
	public sealed partial class ConnectionStatus : global::Java.Lang.Enum {

		/// <summary>
		/// Binds this wrapper to its Java enum class by JNI name. Every field lookup, static method
		/// call and class handle in ConnectionStatus goes through this one object, so the name must
		/// match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ConnectionStatus", typeof (ConnectionStatus));

		/// <summary>
		/// Cached JNI field ID for CONNECTED. IntPtr.Zero means it has not been looked up yet. Only
		/// the ID is cached, never the constant's object.
		/// </summary>
		static IntPtr CONNECTED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='CONNECTED']"
		[Register ("CONNECTED")]
		public static global::Syravo.Chat.ConnectionStatus Connected {
			get {
				// On first access the field ID is resolved against class_ref with the enum's own
				// type signature, and later accesses skip the lookup.
				if (CONNECTED_jfieldId == IntPtr.Zero)
					CONNECTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CONNECTED", "Lsyravo/chat/ConnectionStatus;");
				// The static field is read again on every call, so each access returns a wrapper
				// for whatever the Java field currently holds rather than a stored managed
				// instance.
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CONNECTED_jfieldId);
				// TransferLocalRef hands the local reference from GetStaticObjectField to
				// GetObject, which takes ownership of it, so the getter leaves no local reference
				// behind.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy field-ID pattern as CONNECTED. Each constant needs its own ID field and
		/// getter, using the exact Java field name.
		/// </summary>
		static IntPtr CONNECTING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='CONNECTING']"
		[Register ("CONNECTING")]
		public static global::Syravo.Chat.ConnectionStatus Connecting {
			get {
				if (CONNECTING_jfieldId == IntPtr.Zero)
					CONNECTING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CONNECTING", "Lsyravo/chat/ConnectionStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CONNECTING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr DISCONNECTED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='DISCONNECTED']"
		[Register ("DISCONNECTED")]
		public static global::Syravo.Chat.ConnectionStatus Disconnected {
			get {
				if (DISCONNECTED_jfieldId == IntPtr.Zero)
					DISCONNECTED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DISCONNECTED", "Lsyravo/chat/ConnectionStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DISCONNECTED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='FAILED']"
		[Register ("FAILED")]
		public static global::Syravo.Chat.ConnectionStatus Failed {
			get {
				if (FAILED_jfieldId == IntPtr.Zero)
					FAILED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED", "Lsyravo/chat/ConnectionStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr RECONNECTING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='RECONNECTING']"
		[Register ("RECONNECTING")]
		public static global::Syravo.Chat.ConnectionStatus Reconnecting {
			get {
				if (RECONNECTING_jfieldId == IntPtr.Zero)
					RECONNECTING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RECONNECTING", "Lsyravo/chat/ConnectionStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RECONNECTING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Last constant of this enum. Adding a Java constant means adding another ID field and
		/// getter following the same three steps.
		/// </summary>
		static IntPtr UNREACHABLE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/field[@name='UNREACHABLE']"
		[Register ("UNREACHABLE")]
		public static global::Syravo.Chat.ConnectionStatus Unreachable {
			get {
				if (UNREACHABLE_jfieldId == IntPtr.Zero)
					UNREACHABLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNREACHABLE", "Lsyravo/chat/ConnectionStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNREACHABLE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Handle of this enum's Java class, taken from the peer members. The `new` modifier hides
		/// the base class's class_ref, so the field lookups above resolve against this enum and not
		/// against java.lang.Enum.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared peer members, so operations the Java.Lang.Object base performs on an
		/// instance use this class's JNI bindings.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports to the base class the Java class handle this wrapper is bound to, which is the
		/// same handle as class_ref.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with that Java class, read from the same peer members.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer tells the base whether to take over the
		/// reference or leave it with the caller. Being internal, it cannot be called from other
		/// assemblies, and instances normally come from GetObject in the getters.
		/// </summary>
		internal ConnectionStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/ConnectionStatus;", "")]
		public static unsafe global::Syravo.Chat.ConnectionStatus ValueOf (string name)
		{
			// The managed name becomes a Java string local reference before the call. The finally
			// block deletes it whether valueOf returns or throws.
			IntPtr native_name = JNIEnv.NewString (name);
			// JNI name plus signature that the peer members use to find the static valueOf(String)
			// method on the Java class.
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/chat/ConnectionStatus;";
			try {
				// A single argument slot on the stack, holding the Java string handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// A name that matches no constant makes the Java enum's valueOf throw rather than
				// return null. The exception propagates out after the finally block has freed the
				// string.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference is owned by the wrapper that GetObject produces.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ConnectionStatus']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lsyravo/chat/ConnectionStatus;", "")]
		public static unsafe global::Syravo.Chat.ConnectionStatus[] Values ()
		{
			// values() takes no arguments, so null is passed for the argument pointer on the next
			// line.
			const string __id = "values.()[Lsyravo/chat/ConnectionStatus;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray builds a managed array with one wrapper per Java constant, in the order
				// values() returns them, and takes ownership of the Java array's local reference.
				return (global::Syravo.Chat.ConnectionStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.ConnectionStatus));
			} finally {
			}
		}

	}
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']"
	[global::Android.Runtime.Register ("syravo/chat/DeliveryStatus", DoNotGenerateAcw=true)]
	public sealed partial class DeliveryStatus : global::Java.Lang.Enum {

		/// <summary>
		/// Peer members for the DeliveryStatus Java enum. The class has the same structure as
		/// ConnectionStatus: lazy field IDs, class_ref, valueOf and values, plus the static
		/// hasFailed helper.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/DeliveryStatus", typeof (DeliveryStatus));

		/// <summary>
		/// Cached field ID; IntPtr.Zero until the getter first resolves it.
		/// </summary>
		static IntPtr CANCELLED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='CANCELLED']"
		[Register ("CANCELLED")]
		public static global::Syravo.Chat.DeliveryStatus Cancelled {
			get {
				// First access looks the field up by its Java name and enum type signature; every
				// access then reads the current field value.
				if (CANCELLED_jfieldId == IntPtr.Zero)
					CANCELLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CANCELLED", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CANCELLED_jfieldId);
				// The wrapper takes over the local reference returned for the static field.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr DELIVERED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='DELIVERED']"
		[Register ("DELIVERED")]
		public static global::Syravo.Chat.DeliveryStatus Delivered {
			get {
				if (DELIVERED_jfieldId == IntPtr.Zero)
					DELIVERED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DELIVERED", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DELIVERED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The FAILED_* constants each keep a separate cached ID; none shares a lookup with another
		/// constant.
		/// </summary>
		static IntPtr FAILED_FILE_SENDING_DISABLED_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_FILE_SENDING_DISABLED']"
		[Register ("FAILED_FILE_SENDING_DISABLED")]
		public static global::Syravo.Chat.DeliveryStatus FailedFileSendingDisabled {
			get {
				if (FAILED_FILE_SENDING_DISABLED_jfieldId == IntPtr.Zero)
					FAILED_FILE_SENDING_DISABLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_FILE_SENDING_DISABLED", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_FILE_SENDING_DISABLED_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_FILE_SIZE_TOO_LARGE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_FILE_SIZE_TOO_LARGE']"
		[Register ("FAILED_FILE_SIZE_TOO_LARGE")]
		public static global::Syravo.Chat.DeliveryStatus FailedFileSizeTooLarge {
			get {
				if (FAILED_FILE_SIZE_TOO_LARGE_jfieldId == IntPtr.Zero)
					FAILED_FILE_SIZE_TOO_LARGE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_FILE_SIZE_TOO_LARGE", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_FILE_SIZE_TOO_LARGE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_INTERNAL_SERVER_ERROR_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_INTERNAL_SERVER_ERROR']"
		[Register ("FAILED_INTERNAL_SERVER_ERROR")]
		public static global::Syravo.Chat.DeliveryStatus FailedInternalServerError {
			get {
				if (FAILED_INTERNAL_SERVER_ERROR_jfieldId == IntPtr.Zero)
					FAILED_INTERNAL_SERVER_ERROR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_INTERNAL_SERVER_ERROR", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_INTERNAL_SERVER_ERROR_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_RESPONSE_TIMEOUT_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_RESPONSE_TIMEOUT']"
		[Register ("FAILED_RESPONSE_TIMEOUT")]
		public static global::Syravo.Chat.DeliveryStatus FailedResponseTimeout {
			get {
				if (FAILED_RESPONSE_TIMEOUT_jfieldId == IntPtr.Zero)
					FAILED_RESPONSE_TIMEOUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_RESPONSE_TIMEOUT", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_RESPONSE_TIMEOUT_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_UNKNOWN_REASON_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_UNKNOWN_REASON']"
		[Register ("FAILED_UNKNOWN_REASON")]
		public static global::Syravo.Chat.DeliveryStatus FailedUnknownReason {
			get {
				if (FAILED_UNKNOWN_REASON_jfieldId == IntPtr.Zero)
					FAILED_UNKNOWN_REASON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_UNKNOWN_REASON", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_UNKNOWN_REASON_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr FAILED_UNSUPPORTED_FILE_TYPE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='FAILED_UNSUPPORTED_FILE_TYPE']"
		[Register ("FAILED_UNSUPPORTED_FILE_TYPE")]
		public static global::Syravo.Chat.DeliveryStatus FailedUnsupportedFileType {
			get {
				if (FAILED_UNSUPPORTED_FILE_TYPE_jfieldId == IntPtr.Zero)
					FAILED_UNSUPPORTED_FILE_TYPE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FAILED_UNSUPPORTED_FILE_TYPE", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, FAILED_UNSUPPORTED_FILE_TYPE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr PENDING_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/field[@name='PENDING']"
		[Register ("PENDING")]
		public static global::Syravo.Chat.DeliveryStatus Pending {
			get {
				if (PENDING_jfieldId == IntPtr.Zero)
					PENDING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PENDING", "Lsyravo/chat/DeliveryStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PENDING_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// This enum's own Java class handle, hiding the base's class_ref so the field lookups
		/// target DeliveryStatus.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Constructs a wrapper around an existing Java reference, with transfer deciding
		/// ownership. Like the other enums, the constructor is internal.
		/// </summary>
		internal DeliveryStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/method[@name='hasFailed' and count(parameter)=1 and parameter[1][@type='syravo.chat.DeliveryStatus']]"
		[Register ("hasFailed", "(Lsyravo/chat/DeliveryStatus;)Z", "")]
		public static unsafe bool HasFailed (global::Syravo.Chat.DeliveryStatus deliveryStatus)
		{
			// Key for the static hasFailed(DeliveryStatus) method; the trailing Z in the signature
			// is a Java boolean return.
			const string __id = "hasFailed.(Lsyravo/chat/DeliveryStatus;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null status is sent to Java as a null reference (IntPtr.Zero) rather than
				// being rejected here, so the Java side decides what null means.
				__args [0] = new JniArgumentValue (deliveryStatus == null ? IntPtr.Zero : ((global::Java.Lang.Object) deliveryStatus).Handle);
				// The boolean comes back by value, so there is no reference to release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// KeepAlive keeps the managed wrapper reachable until the Java call has returned,
				// so its handle cannot be released by garbage collection while Java is still using
				// it.
				GC.KeepAlive (deliveryStatus);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/DeliveryStatus;", "")]
		public static unsafe global::Syravo.Chat.DeliveryStatus ValueOf (string name)
		{
			// Same pattern as ConnectionStatus.ValueOf: a string local reference is created here
			// and deleted in the finally block.
			IntPtr native_name = JNIEnv.NewString (name);
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/chat/DeliveryStatus;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// A name that matches no constant throws on the Java side instead of yielding
				// null.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DeliveryStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='DeliveryStatus']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lsyravo/chat/DeliveryStatus;", "")]
		public static unsafe global::Syravo.Chat.DeliveryStatus[] Values ()
		{
			const string __id = "values.()[Lsyravo/chat/DeliveryStatus;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the Java array from values() into a managed DeliveryStatus array and
				// takes ownership of the array's local reference.
				return (global::Syravo.Chat.DeliveryStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.DeliveryStatus));
			} finally {
			}
		}

	}
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='Department']"
	[global::Android.Runtime.Register ("syravo/chat/Department", DoNotGenerateAcw=true)]
	public partial class Department : global::Java.Lang.Object {

		/// <summary>
		/// Peer members for the Java Department class. Unlike the enums, the class is not sealed,
		/// so managed subclasses may override its virtual properties.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/Department", typeof (Department));

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='Department']/method[@name='getId' and count(parameter)=0]"
		public virtual unsafe long Id {
			// The handler named in the third Register argument supplies the callback through which
			// Java can reach a managed override of this getter.
			[Register ("getId", "()J", "GetGetIdHandler")]
			get {
				const string __id = "getId.()J";
				try {
					// Calls the Java getId virtually on this instance. The Java long (J) maps
					// directly to a C# long, so nothing needs releasing.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='Department']/method[@name='getName' and count(parameter)=0]"
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				// Key for the instance method getName with no parameters, returning a Java String.
				const string __id = "getName.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString turns the returned Java string into a managed string and frees its
					// local reference. A null Java string yields null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='Department']/method[@name='getStatus' and count(parameter)=0]"
		public virtual unsafe global::Syravo.Chat.DepartmentStatus Status {
			[Register ("getStatus", "()Lsyravo/chat/DepartmentStatus;", "GetGetStatusHandler")]
			get {
				const string __id = "getStatus.()Lsyravo/chat/DepartmentStatus;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned DepartmentStatus constant and takes ownership of its
					// local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DepartmentStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
		/// <summary>
		/// Handle of the Department Java class, hiding the base's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the Java.Lang.Object base use Department's own method bindings when it calls
		/// virtual methods on this instance.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected rather than internal, so subclasses can also wrap existing Java references.
		/// </summary>
		protected Department (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate for the getId callback. It is created on first request and reused afterwards.
		/// </summary>
		static Delegate cb_getId;
		#pragma warning disable 0169
		/// <summary>
		/// Reached by name through the Register attribute on Id's getter rather than through a
		/// direct call in C#.
		/// </summary>
		static Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetId);
			return cb_getId;
		}

		static long n_GetId (IntPtr jnienv, IntPtr native__this)
		{
			// Java passes its own reference to the object. DoNotTransfer leaves that reference
			// with the JNI caller while the managed peer for it is fetched.
			global::Syravo.Chat.Department __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.Department> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual Id, so an override in a managed subclass is what answers the Java
			// call.
			return __this.Id;
		}
		#pragma warning restore 0169

		static Delegate cb_getName;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for the getName callback, named on Name's getter. It caches its delegate the
		/// same way as GetGetIdHandler.
		/// </summary>
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.Department __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.Department> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A managed string cannot cross JNI directly, so NewString creates a Java string local
			// reference to return to the Java caller.
			return JNIEnv.NewString (__this.Name);
		}
		#pragma warning restore 0169

		static Delegate cb_getStatus;
		#pragma warning disable 0169
		/// <summary>
		/// Handler for the getStatus callback; the delegate is created once and then cached in
		/// cb_getStatus.
		/// </summary>
		static Delegate GetGetStatusHandler ()
		{
			if (cb_getStatus == null)
				cb_getStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStatus);
			return cb_getStatus;
		}

		static IntPtr n_GetStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.Department __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.Department> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives the Java caller a local reference to the status's Java
			// object.
			return JNIEnv.ToLocalJniHandle (__this.Status);
		}
		#pragma warning restore 0169

	}
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='DepartmentStatus']"
	[global::Android.Runtime.Register ("syravo/chat/DepartmentStatus", DoNotGenerateAcw=true)]
	public sealed partial class DepartmentStatus : global::Java.Lang.Enum {

		/// <summary>
		/// Peer members for the DepartmentStatus Java enum, which has two constants, OFFLINE and
		/// ONLINE.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/DepartmentStatus", typeof (DepartmentStatus));

		/// <summary>
		/// Lazily filled field ID for OFFLINE.
		/// </summary>
		static IntPtr OFFLINE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DepartmentStatus']/field[@name='OFFLINE']"
		[Register ("OFFLINE")]
		public static global::Syravo.Chat.DepartmentStatus Offline {
			get {
				// The field ID is resolved once per process run, but the field value is fetched on
				// each access.
				if (OFFLINE_jfieldId == IntPtr.Zero)
					OFFLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OFFLINE", "Lsyravo/chat/DepartmentStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OFFLINE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DepartmentStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily filled field ID for ONLINE, which follows the same pattern as OFFLINE.
		/// </summary>
		static IntPtr ONLINE_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='DepartmentStatus']/field[@name='ONLINE']"
		[Register ("ONLINE")]
		public static global::Syravo.Chat.DepartmentStatus Online {
			get {
				if (ONLINE_jfieldId == IntPtr.Zero)
					ONLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ONLINE", "Lsyravo/chat/DepartmentStatus;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ONLINE_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DepartmentStatus> (__ret, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// DepartmentStatus's own Java class handle, which the two constant getters use for their
		/// lookups.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapping constructor. Instances are produced by GetObject from Java references.
		/// </summary>
		internal DepartmentStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='DepartmentStatus']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lsyravo/chat/DepartmentStatus;", "")]
		public static unsafe global::Syravo.Chat.DepartmentStatus ValueOf (string name)
		{
			// The Java string for the name is created before the try block so that the finally
			// block can always delete it.
			IntPtr native_name = JNIEnv.NewString (name);
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/chat/DepartmentStatus;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference is owned by the new wrapper. An unknown name throws
				// on the Java side.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.DepartmentStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='DepartmentStatus']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lsyravo/chat/DepartmentStatus;", "")]
		public static unsafe global::Syravo.Chat.DepartmentStatus[] Values ()
		{
			const string __id = "values.()[Lsyravo/chat/DepartmentStatus;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Produces a managed array holding one wrapper per DepartmentStatus constant.
				return (global::Syravo.Chat.DepartmentStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Chat.DepartmentStatus));
			} finally {
			}
		}

	}
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='AccountProvider']"
	[Register ("syravo/chat/AccountProvider", DoNotGenerateAcw=true)]
	public partial interface IAccountProvider : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='AccountProvider']/method[@name='getAccount' and count(parameter)=0]"
		[Register ("getAccount", "()Lsyravo/chat/Account;", "GetGetAccountHandler:Syravo.Chat.IAccountProviderInvoker, ChatProvider")]
		global::Syravo.Chat.Account Account { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='AccountProvider']/method[@name='getAccount' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback&lt;syravo.chat.Account&gt;']]"
		[Register ("getAccount", "(Lcom/syravo/service/SyravoCallback;)V", "GetGetAccount_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IAccountProviderInvoker, ChatProvider")]
		void GetAccount (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='AccountProvider']/method[@name='observeAccount' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer&lt;syravo.chat.Account&gt;']]"
		[Register ("observeAccount", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IAccountProviderInvoker, ChatProvider")]
		void ObserveAccount (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='AccountProvider']"
	[global::Android.Runtime.Register ("syravo/chat/AccountProvider", DoNotGenerateAcw=true)]
	internal partial class IAccountProviderInvoker : global::Java.Lang.Object, IAccountProvider {

		/// <summary>
		/// Bound to the Java interface name. Its class handle (java_class_ref) is used only by
		/// Validate, while method calls resolve against the wrapped object's own runtime class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/AccountProvider", typeof (IAccountProviderInvoker));

		/// <summary>
		/// Global reference to the wrapped object's runtime Java class. The constructor creates it,
		/// Dispose releases it, and all method IDs in the invoker are looked up on it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for a Java handle typed as IAccountProvider. The `new` modifier
		/// hides the inherited static GetObject.
		/// </summary>
		public static new IAccountProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Syravo.Chat.IAccountProvider> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle whose object does not
		/// implement the Java interface is rejected before the base class takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The exception message names the object's actual Java class next to the interface it
			// failed to match.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "syravo.chat.AccountProvider"));
			return handle;
		}

		/// <summary>
		/// Frees the global class reference before the base disposes the instance handle. Zeroing
		/// the field makes a second Dispose skip the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAccountProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer) {
			// GetObjectClass returns a local reference that lasts only for the current JNI frame.
			// It is therefore promoted to a global reference that lives as long as the invoker,
			// and the local one is deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Class handle of the interface itself; Validate tests instances against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Unlike the enum wrappers, this reports the wrapped instance's own runtime class and not
		/// the interface.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Cached delegate for the getAccount() callback, used when a managed class implements the
		/// interface and Java calls it.
		/// </summary>
		static Delegate cb_getAccount;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on IAccountProvider.Account. It builds the delegate on
		/// first request and reuses it afterwards.
		/// </summary>
		static Delegate GetGetAccountHandler ()
		{
			if (cb_getAccount == null)
				cb_getAccount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccount);
			return cb_getAccount;
		}

		static IntPtr n_GetAccount (IntPtr jnienv, IntPtr native__this)
		{
			// Fetches the managed implementation behind Java's this, leaving the reference owned
			// by the caller.
			Syravo.Chat.IAccountProvider __this = global::Java.Lang.Object.GetObject<Syravo.Chat.IAccountProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Account's Java object for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Account);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID cache, not static, because each invoker may wrap an object of a
		/// different Java class and the ID is looked up on that class.
		/// </summary>
		IntPtr id_getAccount;
		public global::Syravo.Chat.Account Account {
			get {
				// Resolves getAccount() on the wrapped object's class at first use.
				if (id_getAccount == IntPtr.Zero)
					id_getAccount = JNIEnv.GetMethodID (class_ref, "getAccount", "()Lsyravo/chat/Account;");
				// Calls getAccount on the wrapped Java object. The resulting Account wrapper owns
				// the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Account> (JNIEnv.CallObjectMethod (Handle, id_getAccount), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Member names carry the JNI parameter type, so the two getAccount overloads get separate
		/// delegates, handlers and method IDs.
		/// </summary>
		static Delegate cb_getAccount_Lcom_syravo_service_SyravoCallback_;
#pragma warning disable 0169
		static Delegate GetGetAccount_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_getAccount_Lcom_syravo_service_SyravoCallback_ == null)
				cb_getAccount_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetAccount_Lcom_syravo_service_SyravoCallback_);
			return cb_getAccount_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Java-to-managed entry for getAccount(callback): it looks up the implementation and the
		/// callback's peer, then forwards the call.
		/// </summary>
		static void n_GetAccount_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Syravo.Chat.IAccountProvider __this = global::Java.Lang.Object.GetObject<Syravo.Chat.IAccountProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback argument is wrapped without taking ownership, since the reference
			// belongs to the JNI caller.
			Com.Syravo.Service.SyravoCallback p0 = global::Java.Lang.Object.GetObject<Com.Syravo.Service.SyravoCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetAccount (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Kept separate from id_getAccount because this overload has a different signature and so
		/// a different method ID.
		/// </summary>
		IntPtr id_getAccount_Lcom_syravo_service_SyravoCallback_;
		public unsafe void GetAccount (Com.Syravo.Service.SyravoCallback p0)
		{
			// The method is looked up by name and exact signature; with the wrong signature the
			// overload would not resolve.
			if (id_getAccount_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_getAccount_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "getAccount", "(Lcom/syravo/service/SyravoCallback;)V");
			// One JValue slot holding the callback's Java handle.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// A void call, so no result comes back through this method.
			JNIEnv.CallVoidMethod (Handle, id_getAccount_Lcom_syravo_service_SyravoCallback_, __args);
		}

		static Delegate cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute on ObserveAccount; it caches a four-argument
		/// delegate of the form (env, this, scope, observer).
		/// </summary>
		static Delegate GetObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		static void n_ObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Resolves the managed implementation for Java's this without taking its reference.
			Syravo.Chat.IAccountProvider __this = global::Java.Lang.Object.GetObject<Syravo.Chat.IAccountProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Scope and observer are both wrapped with DoNotTransfer before being passed to the
			// managed ObserveAccount.
			Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveAccount (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Instance-level method ID cache for observeAccount, resolved against this object's own
		/// class.
		/// </summary>
		IntPtr id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		public unsafe void ObserveAccount (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			if (id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeAccount", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			// Two slots, filled in the order of the Java signature: scope first, then observer.
			// Swapping them would hand Java arguments of the wrong types.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Invokes observeAccount on the wrapped object and returns once the Java method
			// returns.
			JNIEnv.CallVoidMethod (Handle, id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

	}

}
