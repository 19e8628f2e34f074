/*
 * Exposes a Java chat-state object to managed code and lets Java call back into managed overrides
 * of its getters. Each getter builds a key from the Java method name and JNI signature, calls that
 * method through the shared _members table, and turns the returned reference into a managed value.
 * In the other direction, each n_ method is the entry point Java reaches when a managed subclass
 * overrides a getter: it finds the managed peer, reads the property, and converts the result into
 * a JNI value. The Get…Handler methods create and cache those callback delegates on first request,
 * and RebuildWithChatStatus is a plain static call into Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	/// <summary>
	/// The attribute ties this type to the Java class syravo/chat/ChatState, and DoNotGenerateAcw
	/// marks that Java class as already existing, so no Java wrapper class is generated for it.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/chat/ChatState", DoNotGenerateAcw=true)]
	public class ChatState : global::Java.Lang.Object {

		/// <summary>
		/// Raw JNI class handle taken from the shared _members table, the same value ThresholdClass
		/// reports.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Handing the runtime _members makes every instance and static invocation resolve
			// against syravo/chat/ChatState.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java reference; transfer says
		/// whether the new wrapper takes over the handle. No public constructor exists, so managed
		/// instances come from Java, for example as the result of RebuildWithChatStatus.
		/// </summary>
		protected ChatState (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate, null until GetGetAgentsHandler first runs.
		/// </summary>
		static Delegate cb_getAgents;

		static Delegate GetGetAgentsHandler ()
		{
			// Created lazily without a lock, so two threads making the first call at once may each
			// build a delegate, and the last assignment is kept.
			if (cb_getAgents == null)
				cb_getAgents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAgents);
			return cb_getAgents;
		}

		static IntPtr n_GetAgents (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the handle belongs to the Java caller, so the wrapper must not
			// release it.
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed list into a new Java list and returns a local reference that Java
			// then owns.
			return global::Android.Runtime.JavaList<global::Syravo.Chat.Agent>.ToLocalJniHandle (__this.Agents);
		}

		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Chat.Agent> Agents {
			[global::Android.Runtime.Register ("getAgents", "()Ljava/util/List;", "GetGetAgentsHandler")]
			get {
				// The key is the method name plus its JNI signature; _members uses it to look up
				// and cache the Java method ID.
				const string __id = "getAgents.()Ljava/util/List;";
				try {
					// TransferLocalRef gives the returned local reference to the list wrapper,
					// which becomes responsible for releasing it; the finally block is empty
					// because no argument references were created.
					return global::Android.Runtime.JavaList<global::Syravo.Chat.Agent>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getChatComment;

		static Delegate GetGetChatCommentHandler ()
		{
			if (cb_getChatComment == null)
				cb_getChatComment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChatComment);
			return cb_getChatComment;
		}

		static IntPtr n_GetChatComment (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A new Java string is built from the managed value and returned to Java as a local
			// reference.
			return JNIEnv.NewString (__this.ChatComment);
		}

		public virtual unsafe string ChatComment {
			[global::Android.Runtime.Register ("getChatComment", "()Ljava/lang/String;", "GetGetChatCommentHandler")]
			get {
				const string __id = "getChatComment.()Ljava/lang/String;";
				try {
					// GetString copies the Java string into a managed string and, because of
					// TransferLocalRef, releases the local reference.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getChatId;

		static Delegate GetGetChatIdHandler ()
		{
			if (cb_getChatId == null)
				cb_getChatId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChatId);
			return cb_getChatId;
		}

		static IntPtr n_GetChatId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ChatId);
		}

		public virtual unsafe string ChatId {
			[global::Android.Runtime.Register ("getChatId", "()Ljava/lang/String;", "GetGetChatIdHandler")]
			get {
				const string __id = "getChatId.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getChatLogs;

		static Delegate GetGetChatLogsHandler ()
		{
			if (cb_getChatLogs == null)
				cb_getChatLogs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChatLogs);
			return cb_getChatLogs;
		}

		static IntPtr n_GetChatLogs (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Syravo.Chat.ChatLog>.ToLocalJniHandle (__this.ChatLogs);
		}

		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Chat.ChatLog> ChatLogs {
			[global::Android.Runtime.Register ("getChatLogs", "()Ljava/util/List;", "GetGetChatLogsHandler")]
			get {
				const string __id = "getChatLogs.()Ljava/util/List;";
				try {
					return global::Android.Runtime.JavaList<global::Syravo.Chat.ChatLog>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getChatRating;

		static Delegate GetGetChatRatingHandler ()
		{
			if (cb_getChatRating == null)
				cb_getChatRating = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChatRating);
			return cb_getChatRating;
		}

		static IntPtr n_GetChatRating (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed peer's underlying Java object as a new local reference for the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.ChatRating);
		}

		public virtual unsafe global::Syravo.Chat.ChatRating ChatRating {
			[global::Android.Runtime.Register ("getChatRating", "()Lsyravo/chat/ChatRating;", "GetGetChatRatingHandler")]
			get {
				const string __id = "getChatRating.()Lsyravo/chat/ChatRating;";
				try {
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getChatSessionStatus;

		static Delegate GetGetChatSessionStatusHandler ()
		{
			if (cb_getChatSessionStatus == null)
				cb_getChatSessionStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChatSessionStatus);
			return cb_getChatSessionStatus;
		}

		static IntPtr n_GetChatSessionStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ChatSessionStatus);
		}

		public virtual unsafe global::Syravo.Chat.ChatSessionStatus ChatSessionStatus {
			[global::Android.Runtime.Register ("getChatSessionStatus", "()Lsyravo/chat/ChatSessionStatus;", "GetGetChatSessionStatusHandler")]
			get {
				const string __id = "getChatSessionStatus.()Lsyravo/chat/ChatSessionStatus;";
				try {
					// GetObject reuses or creates the managed wrapper for the returned Java object
					// and takes over its local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatSessionStatus> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getDepartment;

		static Delegate GetGetDepartmentHandler ()
		{
			if (cb_getDepartment == null)
				cb_getDepartment = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDepartment);
			return cb_getDepartment;
		}

		static IntPtr n_GetDepartment (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Department);
		}

		public virtual unsafe global::Syravo.Chat.Department Department {
			[global::Android.Runtime.Register ("getDepartment", "()Lsyravo/chat/Department;", "GetGetDepartmentHandler")]
			get {
				const string __id = "getDepartment.()Lsyravo/chat/Department;";
				try {
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Department> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_isChatting;

		static Delegate GetIsChattingHandler ()
		{
			if (cb_isChatting == null)
				cb_isChatting = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsChatting);
			return cb_isChatting;
		}

		static bool n_IsChatting (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A bool passes back to Java as a JNI boolean directly, with no handle conversion.
			return __this.IsChatting;
		}

		public virtual unsafe bool IsChatting {
			[global::Android.Runtime.Register ("isChatting", "()Z", "GetIsChattingHandler")]
			get {
				const string __id = "isChatting.()Z";
				try {
					// Primitive results come back by value, so there is no reference to release.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// As a C# const, the value -1 is compiled into callers rather than read from the Java
		/// field NO_QUEUE_POSITION.
		/// </summary>
		[global::Android.Runtime.Register ("NO_QUEUE_POSITION")]
		public const int NoQueuePosition = -1;

		static Delegate cb_getQueuePosition;

		static Delegate GetGetQueuePositionHandler ()
		{
			if (cb_getQueuePosition == null)
				cb_getQueuePosition = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetQueuePosition);
			return cb_getQueuePosition;
		}

		static int n_GetQueuePosition (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.QueuePosition;
		}

		public virtual unsafe int QueuePosition {
			[global::Android.Runtime.Register ("getQueuePosition", "()I", "GetGetQueuePositionHandler")]
			get {
				const string __id = "getQueuePosition.()I";
				try {
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		static Delegate cb_getAgentByNick_Ljava_lang_String_;

		static Delegate GetGetAgentByNick_Ljava_lang_String_Handler ()
		{
			if (cb_getAgentByNick_Ljava_lang_String_ == null)
				cb_getAgentByNick_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAgentByNick_Ljava_lang_String_);
			return cb_getAgentByNick_Ljava_lang_String_;
		}

		static IntPtr n_GetAgentByNick_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_nick)
		{
			global::Syravo.Chat.ChatState __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The nick handle is borrowed from Java, so it is copied into a managed string without
			// being released here.
			string nick = JNIEnv.GetString (native_nick, JniHandleOwnership.DoNotTransfer);
			// Dispatches virtually, so a managed subclass override of GetAgentByNick is what Java
			// ends up calling.
			global::Syravo.Chat.Agent __ret = __this.GetAgentByNick (nick);
			return JNIEnv.ToLocalJniHandle (__ret);
		}

		[global::Android.Runtime.Register ("getAgentByNick", "(Ljava/lang/String;)Lsyravo/chat/Agent;", "GetGetAgentByNick_Ljava_lang_String_Handler")]
		public virtual unsafe global::Syravo.Chat.Agent GetAgentByNick (string nick)
		{
			const string __id = "getAgentByNick.(Ljava/lang/String;)Lsyravo/chat/Agent;";
			// Creates a local Java string reference for the argument; it must be deleted after the
			// call, which the finally block does.
			IntPtr native_nick = JNIEnv.NewString (nick);
			try {
				// The signature (Ljava/lang/String;)Lsyravo/chat/Agent; takes one String argument,
				// so one argument slot is allocated on the stack, needing no heap memory or
				// cleanup.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_nick);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Agent reference and takes ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.Agent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even if the Java call throws, so the argument string reference is released
				// on every path.
				JNIEnv.DeleteLocalRef (native_nick);
			}
		}

		/// <summary>
		/// The empty connector means no callback handler is registered; as a static method it
		/// cannot be overridden, so Java never calls back into managed code for it.
		/// </summary>
		[global::Android.Runtime.Register ("rebuildWithChatStatus", "(Lsyravo/chat/ChatState;Lsyravo/chat/ChatSessionStatus;)Lsyravo/chat/ChatState;", "")]
		public static unsafe global::Syravo.Chat.ChatState RebuildWithChatStatus (global::Syravo.Chat.ChatState chatState, global::Syravo.Chat.ChatSessionStatus chatSessionStatus)
		{
			const string __id = "rebuildWithChatStatus.(Lsyravo/chat/ChatState;Lsyravo/chat/ChatSessionStatus;)Lsyravo/chat/ChatState;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null managed argument is passed as IntPtr.Zero, which Java receives as null.
				__args [0] = new JniArgumentValue ((chatState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) chatState).Handle);
				__args [1] = new JniArgumentValue ((chatSessionStatus == null) ? IntPtr.Zero : ((global::Java.Lang.Object) chatSessionStatus).Handle);
				// Invoked on the class through StaticMethods, so no instance is needed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both wrappers reachable until the Java call has finished, so their
				// handles, read into the argument slots, are not released by garbage collection in
				// the middle of the call.
				global::System.GC.KeepAlive (chatState);
				global::System.GC.KeepAlive (chatSessionStatus);
			}
		}

		/// <summary>
		/// Shared lookup table for this class's Java methods, keyed by the __id strings above; as a
		/// static readonly field it is set when the type is initialized, before any member here can
		/// use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatState", typeof (ChatState));
	}
}
