/*
 * Lets managed code call a Java object that implements the ChatSession interface through JNI, and
 * lets Java call back into a managed IChatSession implementation. The constructor checks the
 * handle against the interface's Java class, then keeps a global reference to the object's runtime
 * class. Each public member resolves its JNI method ID against that class on first use, packs its
 * arguments into a stack-allocated JValue array, calls through JNIEnv and frees any local
 * references it created. Each static n_ method runs the opposite way: it wraps borrowed JNI
 * handles as managed objects and forwards to the managed implementation. Its delegate is built
 * once per process by the matching Get...Handler method. Dispose releases the class reference
 * before the base type releases the object handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat{

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']"
	[Register ("syravo/chat/ChatSession", DoNotGenerateAcw=true)]
	internal class IChatSessionInvoker : global::Java.Lang.Object, global::Syravo.Chat.IChatSession {

		/// <summary>
		/// Wraps a Java object that implements syravo.chat.ChatSession so managed code can call
		/// it. This field holds a JNI global reference to the runtime class of that object, not to
		/// the interface. Every method ID below is looked up against it. It stays valid across JNI
		/// frames and threads until Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Turns a raw JNI handle into an IChatSession by forwarding to Java.Lang.Object.GetObject.
		/// The transfer value tells that call how much of the caller's reference ownership is
		/// handed over. This method does no type check of its own; the instance-of check happens in
		/// Validate when an invoker is constructed.
		/// </summary>
		public static IChatSession GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument expression of the base constructor call. A handle whose object does
		/// not implement the Java interface is therefore rejected before any wrapper stores it or
		/// takes ownership of it. On success the same handle is returned unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The test is against the interface class held by _members, not against a concrete
			// class. Any Java object whose class implements ChatSession passes, whatever its
			// concrete type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "syravo.chat.ChatSession"));
			// Returning the handle lets this method sit inline in the constructor's base call.
			return handle;
		}

		/// <summary>
		/// Frees this wrapper's own JNI state, the global class reference, before handing over to
		/// the base class.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset below mean a second Dispose finds IntPtr.Zero and skips
			// the delete, so the global reference is deleted at most once.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// After this reset ThresholdClass also reports IntPtr.Zero.
			this.class_ref = IntPtr.Zero;
			// Called last, after this class's reference is gone, so the base class releases the
			// object handle only once the class reference has been handled.
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first in the base-call list; only a handle that passes reaches the base
		/// constructor, which stores it as Handle under the given ownership. The body then reads
		/// the class from that stored Handle.
		/// </summary>
		public IChatSessionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns the concrete class of the wrapped object, not the interface,
			// as a local reference. That reference is only valid in the current JNI frame and
			// thread.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promoting the class to a global reference lets later calls resolve method IDs
			// against the concrete class from any frame or thread.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is not needed once the global copy exists. Deleting it now keeps
			// it from occupying a slot in the caller's local-reference table until that frame
			// ends.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so one delegate serves every instance; it stays null until
		/// GetGetConnectionStatusHandler first runs.
		/// </summary>
		static Delegate cb_getConnectionStatus;
		#pragma warning disable 0169
		/// <summary>
		/// Builds the Java-to-managed delegate on first use and returns the same object afterwards.
		/// JNINativeWrapper.CreateDelegate wraps n_GetConnectionStatus with the signature
		/// Func&lt;IntPtr, IntPtr, IntPtr&gt;: JNI environment, this, and an object handle as the
		/// result.
		/// </summary>
		static Delegate GetGetConnectionStatusHandler ()
		{
			if (cb_getConnectionStatus == null)
				cb_getConnectionStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionStatus);
			return cb_getConnectionStatus;
		}

		/// <summary>
		/// Entry point used when Java calls getConnectionStatus on a managed implementation.
		/// DoNotTransfer leaves native__this owned by the JNI caller, because JNI passes it as a
		/// borrowed reference that is valid only for this call.
		/// </summary>
		static IntPtr n_GetConnectionStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a new local reference to the returned status object as
			// the native method's result.
			return JNIEnv.ToLocalJniHandle (__this.ConnectionStatus);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the method ID; IntPtr.Zero means it has not been looked up yet.
		/// It is an instance field because it is resolved against this object's own class_ref, and
		/// that class can differ from one instance to the next.
		/// </summary>
		IntPtr id_getConnectionStatus;
		/// <summary>
		/// Read-only property backed by the Java getter getConnectionStatus; each read makes a
		/// fresh JNI call rather than caching a value.
		/// </summary>
		public global::Syravo.Chat.ConnectionStatus ConnectionStatus {
			get {
				// The method ID is looked up only on the first read; later reads reuse the cached
				// value.
				if (id_getConnectionStatus == IntPtr.Zero)
					id_getConnectionStatus = JNIEnv.GetMethodID (class_ref, "getConnectionStatus", "()Lsyravo/chat/ConnectionStatus;");
				// CallObjectMethod returns a fresh local reference. TransferLocalRef makes the
				// resulting managed wrapper responsible for it, which is why no DeleteLocalRef
				// follows here, unlike the string arguments in other methods.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ConnectionStatus> (JNIEnv.CallObjectMethod  (Handle, id_getConnectionStatus), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Callback slot for the Java-to-managed path of addVisitorTags(List, SyravoCallback).
		/// </summary>
		static Delegate cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Uses the same lazy pattern as the other handler getters. Its delegate type
		/// Action&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; matches n_AddVisitorTags: JNI environment,
		/// this, list handle and callback handle, with no return value.
		/// </summary>
		static Delegate GetAddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == null)
				cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_);
			return cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Every handle here is borrowed from the Java caller, so each conversion passes
		/// DoNotTransfer and nothing is deleted on return.
		/// </summary>
		static void n_AddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList<string>.FromJniHandle turns the Java list handle into the IList<string>
			// that the managed interface method expects.
			global::System.Collections.Generic.IList<string> p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// The callback arrives as a Java object; GetObject returns it typed as SyravoCallback,
			// or uses the handle as it stands if the Java side passed null.
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AddVisitorTags (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for addVisitorTags, filled on the first managed call.
		/// </summary>
		IntPtr id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Managed-to-Java call of addVisitorTags. The tag list has to become a Java list handle
		/// before the call, and that handle is freed afterwards; the callback needs no conversion
		/// because it already wraps a Java object.
		/// </summary>
		public unsafe void AddVisitorTags (global::System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			// Descriptor (Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V: a List and a
			// callback, returning void. A different descriptor would fail the lookup against
			// class_ref.
			if (id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "addVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V");
			// ToLocalJniHandle yields a local reference to a Java list holding the tags; this
			// method owns it and deletes it after the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			// stackalloc keeps the two-slot argument array on the stack for the duration of this
			// method, with no heap allocation. Slot order must match the descriptor's parameter
			// order: list first, callback second.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// A null callback becomes a null Java reference. A non-null one is passed by its
			// existing Handle, which its managed wrapper keeps owning, so nothing is deleted for
			// it afterwards.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_, __args);
			// Frees the list reference made above. Without this, each call would leave one local
			// reference in the current JNI frame until that frame ends.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate slot for Java calling appendVisitorNote on a managed implementation;
		/// built once and shared by every instance.
		/// </summary>
		static Delegate cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_AppendVisitorNote; the delegate shape carries a string handle and a callback
		/// handle after the environment and this.
		/// </summary>
		static Delegate GetAppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// JNIEnv.GetString reads the Java string into a managed string. DoNotTransfer keeps the
		/// caller's reference alive, as JNI expects for arguments.
		/// </summary>
		static void n_AppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AppendVisitorNote (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for appendVisitorNote.
		/// </summary>
		IntPtr id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Passes the note as a new Java string. Example: AppendVisitorNote("vip", cb) creates one
		/// local string reference, calls appendVisitorNote with it and with cb's handle, then
		/// deletes only the string reference.
		/// </summary>
		public unsafe void AppendVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "appendVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			// NewString creates a Java string as a local reference that this method owns and must
			// free.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			// The delete waits until after CallVoidMethod because Java reads the string during the
			// call; the callback handle is not deleted because this method never created it.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling connect on a managed implementation.
		/// </summary>
		static Delegate cb_connect;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_Connect as Action&lt;IntPtr, IntPtr&gt;: only the environment and this, since
		/// connect takes no arguments.
		/// </summary>
		static Delegate GetConnectHandler ()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Connect);
			return cb_connect;
		}

		/// <summary>
		/// Needs no argument conversion: it only resolves the managed object from native__this and
		/// calls Connect on it.
		/// </summary>
		static void n_Connect (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Connect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for connect.
		/// </summary>
		IntPtr id_connect;
		/// <summary>
		/// With no arguments there is no JValue array, so this method uses the CallVoidMethod
		/// overload without one and is not marked unsafe.
		/// </summary>
		public void Connect ()
		{
			// Descriptor ()V: no parameters, void result.
			if (id_connect == IntPtr.Zero)
				id_connect = JNIEnv.GetMethodID (class_ref, "connect", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_connect);
		}

		/// <summary>
		/// Static delegate for Java calling deleteFailedChatLog on a managed implementation.
		/// </summary>
		static Delegate cb_deleteFailedChatLog_Ljava_lang_String_;
		#pragma warning disable 0169
		/// <summary>
		/// The delegate type Func&lt;IntPtr, IntPtr, IntPtr, bool&gt; lets the managed bool go
		/// straight back to Java as the boolean result, with no handle conversion.
		/// </summary>
		static Delegate GetDeleteFailedChatLog_Ljava_lang_String_Handler ()
		{
			if (cb_deleteFailedChatLog_Ljava_lang_String_ == null)
				cb_deleteFailedChatLog_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_DeleteFailedChatLog_Ljava_lang_String_);
			return cb_deleteFailedChatLog_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the string argument, calls the managed method and returns its bool unchanged.
		/// </summary>
		static bool n_DeleteFailedChatLog_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.DeleteFailedChatLog (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for deleteFailedChatLog.
		/// </summary>
		IntPtr id_deleteFailedChatLog_Ljava_lang_String_;
		/// <summary>
		/// Descriptor ending in Z means a Java boolean result, so CallBooleanMethod is used instead
		/// of CallVoidMethod.
		/// </summary>
		public unsafe bool DeleteFailedChatLog (string p0)
		{
			if (id_deleteFailedChatLog_Ljava_lang_String_ == IntPtr.Zero)
				id_deleteFailedChatLog_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "deleteFailedChatLog", "(Ljava/lang/String;)Z");
			// The id string becomes a local Java string reference owned by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// The result is kept in a local so the argument reference can be freed before
			// returning.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_deleteFailedChatLog_Ljava_lang_String_, __args);
			// Deleted after the call, since Java may read the string until the call returns.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Static delegate for Java calling disconnect on a managed implementation.
		/// </summary>
		static Delegate cb_disconnect;
		#pragma warning disable 0169
		/// <summary>
		/// Same shape as GetConnectHandler: Action&lt;IntPtr, IntPtr&gt; around n_Disconnect.
		/// </summary>
		static Delegate GetDisconnectHandler ()
		{
			if (cb_disconnect == null)
				cb_disconnect = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Disconnect);
			return cb_disconnect;
		}

		/// <summary>
		/// Resolves the managed implementation from the borrowed this handle and calls Disconnect;
		/// there are no arguments to convert.
		/// </summary>
		static void n_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Disconnect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for disconnect.
		/// </summary>
		IntPtr id_disconnect;
		/// <summary>
		/// Argument-free call like Connect: no array, no references to free.
		/// </summary>
		public void Disconnect ()
		{
			if (id_disconnect == IntPtr.Zero)
				id_disconnect = JNIEnv.GetMethodID (class_ref, "disconnect", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_disconnect);
		}

		/// <summary>
		/// Static delegate for Java calling endChat on a managed implementation.
		/// </summary>
		static Delegate cb_endChat_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_EndChat with one handle argument after the environment and this.
		/// </summary>
		static Delegate GetEndChat_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_endChat_Lcom_syravo_service_SyravoCallback_ == null)
				cb_endChat_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EndChat_Lcom_syravo_service_SyravoCallback_);
			return cb_endChat_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Wraps the borrowed callback handle with DoNotTransfer and passes it to the managed
		/// EndChat.
		/// </summary>
		static void n_EndChat_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EndChat (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for endChat.
		/// </summary>
		IntPtr id_endChat_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// The only argument is an existing Java object passed by handle, so this method creates no
		/// local references and deletes none.
		/// </summary>
		public unsafe void EndChat (global::Com.Syravo.Service.SyravoCallback p0)
		{
			if (id_endChat_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_endChat_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "endChat", "(Lcom/syravo/service/SyravoCallback;)V");
			// One slot, matching the single parameter in the descriptor.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_endChat_Lcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling observeAccount on a managed implementation.
		/// </summary>
		static Delegate cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_ObserveAccount; the two IntPtr arguments after this carry the scope and observer
		/// handles.
		/// </summary>
		static Delegate GetObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		/// <summary>
		/// ObserveAccount, ObserveChatSettings, ObserveChatState, ObserveConnectionStatus and
		/// ObserveVisitorInfo all share this shape: a scope object and an observer, both borrowed
		/// from the Java caller and wrapped with DoNotTransfer.
		/// </summary>
		static void n_ObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The observer arrives as a Java object; GetObject returns it typed as IObserver for
			// the managed implementation.
			global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveAccount (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for observeAccount.
		/// </summary>
		IntPtr id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		/// <summary>
		/// Both arguments are existing Java objects passed by Handle, so this method creates and
		/// frees no references; either may be null, which reaches Java as a null reference.
		/// </summary>
		public unsafe void ObserveAccount (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			// Descriptor takes an ObservationScope and an Observer and returns void.
			if (id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeAccount", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_observeAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling observeChatSettings on a managed implementation.
		/// </summary>
		static Delegate cb_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		#pragma warning disable 0169
		/// <summary>
		/// Same Action&lt;IntPtr, IntPtr, IntPtr, IntPtr&gt; shape as the other observe handlers.
		/// </summary>
		static Delegate GetObserveChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		/// <summary>
		/// Wraps the borrowed scope and observer handles and forwards them to the managed
		/// ObserveChatSettings.
		/// </summary>
		static void n_ObserveChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveChatSettings (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for observeChatSettings.
		/// </summary>
		IntPtr id_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		/// <summary>
		/// Same two-handle pattern as ObserveAccount, targeting the Java method
		/// observeChatSettings.
		/// </summary>
		public unsafe void ObserveChatSettings (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			if (id_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeChatSettings", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			// Slot 0 holds the scope and slot 1 the observer, in descriptor order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_observeChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling observeChatState on a managed implementation.
		/// </summary>
		static Delegate cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_ObserveChatState; built once on first request.
		/// </summary>
		static Delegate GetObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		/// <summary>
		/// Wraps the borrowed scope and observer handles and forwards them to the managed
		/// ObserveChatState.
		/// </summary>
		static void n_ObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveChatState (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for observeChatState.
		/// </summary>
		IntPtr id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		/// <summary>
		/// Same two-handle pattern as ObserveAccount, targeting observeChatState.
		/// </summary>
		public unsafe void ObserveChatState (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			if (id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeChatState", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_observeChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling observeConnectionStatus on a managed implementation.
		/// </summary>
		static Delegate cb_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_ObserveConnectionStatus; built once on first request.
		/// </summary>
		static Delegate GetObserveConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		/// <summary>
		/// Wraps the borrowed scope and observer handles and forwards them to the managed
		/// ObserveConnectionStatus.
		/// </summary>
		static void n_ObserveConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveConnectionStatus (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for observeConnectionStatus.
		/// </summary>
		IntPtr id_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		/// <summary>
		/// Same two-handle pattern as ObserveAccount, targeting observeConnectionStatus. This
		/// registers an observer, unlike the ConnectionStatus property, which reads a single value.
		/// </summary>
		public unsafe void ObserveConnectionStatus (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			if (id_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeConnectionStatus", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_observeConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling observeVisitorInfo on a managed implementation.
		/// </summary>
		static Delegate cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_ObserveVisitorInfo; built once on first request.
		/// </summary>
		static Delegate GetObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler ()
		{
			if (cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
				cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
			return cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		}

		/// <summary>
		/// Wraps the borrowed scope and observer handles and forwards them to the managed
		/// ObserveVisitorInfo.
		/// </summary>
		static void n_ObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ObservationScope p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ObservationScope> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IObserver p1 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ObserveVisitorInfo (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for observeVisitorInfo.
		/// </summary>
		IntPtr id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
		/// <summary>
		/// Same two-handle pattern as ObserveAccount, targeting observeVisitorInfo.
		/// </summary>
		public unsafe void ObserveVisitorInfo (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1)
		{
			if (id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
				id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID (class_ref, "observeVisitorInfo", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling removeVisitorTags on a managed implementation.
		/// </summary>
		static Delegate cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Same delegate shape as the addVisitorTags handler: list handle and callback handle, no
		/// return.
		/// </summary>
		static Delegate GetRemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == null)
				cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_);
			return cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Mirrors n_AddVisitorTags: the Java list becomes an IList&lt;string&gt; and the callback
		/// is wrapped, both without taking ownership.
		/// </summary>
		static void n_RemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<string> p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RemoveVisitorTags (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for removeVisitorTags.
		/// </summary>
		IntPtr id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Mirrors AddVisitorTags: the tags are turned into a temporary Java list that is freed
		/// after removeVisitorTags returns.
		/// </summary>
		public unsafe void RemoveVisitorTags (global::System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "removeVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V");
			// Local list reference owned by this method until the delete after the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_, __args);
			// Frees the temporary list so repeated calls in one frame do not pile up local
			// references.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling requestChat on a managed implementation.
		/// </summary>
		static Delegate cb_requestChat;

		/// <summary>
		/// The Obsolete attribute sits on this getter and on n_RequestChat, so referring to either
		/// from other code raises a compiler warning.
		/// </summary>
		[global::System.Obsolete]
#pragma warning disable 0169
		static Delegate GetRequestChatHandler ()
		{
			if (cb_requestChat == null)
				cb_requestChat = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RequestChat);
			return cb_requestChat;
		}

		/// <summary>
		/// Argument-free forwarder to the managed RequestChat, like n_Connect.
		/// </summary>
		[global::System.Obsolete]
		static void n_RequestChat (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RequestChat ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for requestChat.
		/// </summary>
		IntPtr id_requestChat;
		/// <summary>
		/// Argument-free Java call like Connect: no array and no references to free.
		/// </summary>
		public void RequestChat ()
		{
			if (id_requestChat == IntPtr.Zero)
				id_requestChat = JNIEnv.GetMethodID (class_ref, "requestChat", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_requestChat);
		}

		/// <summary>
		/// Static delegate for Java calling resendFailedFile on a managed implementation.
		/// </summary>
		static Delegate cb_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		#pragma warning disable 0169
		/// <summary>
		/// The Func has five IntPtr parameters (environment, this, id string, callback, listener)
		/// and an IntPtr result for the returned message handle.
		/// </summary>
		static Delegate GetResendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_Handler ()
		{
			if (cb_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ == null)
				cb_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ResendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_);
			return cb_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		}

		/// <summary>
		/// Converts the three borrowed arguments, calls the managed ResendFailedFile and hands its
		/// AttachmentMessage back to Java as a new local reference.
		/// </summary>
		static IntPtr n_ResendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped typed as IFileUploadListener, the interface the managed
			// method expects.
			global::Syravo.Chat.IFileUploadListener p2 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IFileUploadListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ChatLog.AttachmentMessage __ret = __this.ResendFailedFile (p0, p1, p2);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for resendFailedFile.
		/// </summary>
		IntPtr id_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		/// <summary>
		/// Three arguments: the string becomes a new local reference, while the callback and
		/// listener go by their handles. The returned AttachmentMessage is wrapped with
		/// TransferLocalRef before the string is deleted.
		/// </summary>
		public unsafe global::Syravo.Chat.ChatLog.AttachmentMessage ResendFailedFile (string p0, global::Com.Syravo.Service.SyravoCallback p1, global::Syravo.Chat.IFileUploadListener p2)
		{
			// In the result type, $ separates the outer class ChatLog from the nested class
			// AttachmentMessage, matching ChatLog.AttachmentMessage on the C# side.
			if (id_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ == IntPtr.Zero)
				id_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ = JNIEnv.GetMethodID (class_ref, "resendFailedFile", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Three slots, in descriptor order: string, callback, listener.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// CallObjectMethod returns a local reference that the new wrapper takes over through
			// TransferLocalRef.
			global::Syravo.Chat.ChatLog.AttachmentMessage __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.AttachmentMessage> (JNIEnv.CallObjectMethod  (Handle, id_resendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_, __args), JniHandleOwnership.TransferLocalRef);
			// Only the string reference is freed here; the result reference now belongs to __ret.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Static delegate for Java calling resendFailedMessage on a managed implementation.
		/// </summary>
		static Delegate cb_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// The Func has four IntPtr parameters and an IntPtr result carrying the returned message
		/// handle.
		/// </summary>
		static Delegate GetResendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ResendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the string and callback, calls the managed ResendFailedMessage and returns its
		/// Message as a new local reference.
		/// </summary>
		static IntPtr n_ResendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ChatLog.Message __ret = __this.ResendFailedMessage (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for resendFailedMessage.
		/// </summary>
		IntPtr id_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Like ResendFailedFile without the listener: the string goes in as a temporary local
		/// reference, and a ChatLog.Message comes back wrapped with TransferLocalRef.
		/// </summary>
		public unsafe global::Syravo.Chat.ChatLog.Message ResendFailedMessage (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "resendFailedMessage", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)Lsyravo/chat/ChatLog$Message;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The result is wrapped before the argument string is freed; the two references are
			// independent.
			global::Syravo.Chat.ChatLog.Message __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.Message> (JNIEnv.CallObjectMethod  (Handle, id_resendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Static delegate for Java calling sendChatComment on a managed implementation.
		/// </summary>
		static Delegate cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendChatComment with the string-plus-callback shape.
		/// </summary>
		static Delegate GetSendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the comment string and callback from borrowed handles and forwards them to the
		/// managed SendChatComment.
		/// </summary>
		static void n_SendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendChatComment (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendChatComment.
		/// </summary>
		IntPtr id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// String-plus-callback pattern: a temporary Java string is created, passed and deleted;
		/// the callback goes by handle or as null.
		/// </summary>
		public unsafe void SendChatComment (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendChatComment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling sendChatRating on a managed implementation.
		/// </summary>
		static Delegate cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendChatRating; both arguments after this are object handles.
		/// </summary>
		static Delegate GetSendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_);
			return cb_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Wraps the borrowed ChatRating and callback handles and forwards them to the managed
		/// SendChatRating.
		/// </summary>
		static void n_SendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ChatRating p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatRating> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendChatRating (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendChatRating.
		/// </summary>
		IntPtr id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Both arguments are Java objects passed by handle, so nothing is created or freed here.
		/// </summary>
		public unsafe void SendChatRating (global::Syravo.Chat.ChatRating p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendChatRating", "(Lsyravo/chat/ChatRating;Lcom/syravo/service/SyravoCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling sendEmailTranscript on a managed implementation.
		/// </summary>
		static Delegate cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendEmailTranscript with the string-plus-callback shape.
		/// </summary>
		static Delegate GetSendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the string and callback from borrowed handles and forwards them to the managed
		/// SendEmailTranscript.
		/// </summary>
		static void n_SendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendEmailTranscript (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendEmailTranscript.
		/// </summary>
		IntPtr id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// String-plus-callback pattern; the temporary Java string is deleted only after
		/// sendEmailTranscript returns.
		/// </summary>
		public unsafe void SendEmailTranscript (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendEmailTranscript", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling sendFile on a managed implementation.
		/// </summary>
		static Delegate cb_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		#pragma warning disable 0169
		/// <summary>
		/// Same five-parameter Func shape as the resendFailedFile handler, with a java.io.File
		/// handle in place of the string.
		/// </summary>
		static Delegate GetSendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_Handler ()
		{
			if (cb_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ == null)
				cb_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_);
			return cb_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		}

		/// <summary>
		/// Wraps the borrowed File, callback and listener handles, calls the managed SendFile and
		/// returns its AttachmentMessage to Java as a new local reference.
		/// </summary>
		static IntPtr n_SendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.File p0 = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IFileUploadListener p2 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IFileUploadListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ChatLog.AttachmentMessage __ret = __this.SendFile (p0, p1, p2);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendFile.
		/// </summary>
		IntPtr id_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_;
		/// <summary>
		/// Unlike ResendFailedFile, every argument here is already a Java object, so there is no
		/// temporary reference to free; only the result is taken over through TransferLocalRef.
		/// </summary>
		public unsafe global::Syravo.Chat.ChatLog.AttachmentMessage SendFile (global::Java.IO.File p0, global::Com.Syravo.Service.SyravoCallback p1, global::Syravo.Chat.IFileUploadListener p2)
		{
			if (id_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ == IntPtr.Zero)
				id_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_ = JNIEnv.GetMethodID (class_ref, "sendFile", "(Ljava/io/File;Lcom/syravo/service/SyravoCallback;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;");
			// Three slots: file, callback, listener.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			global::Syravo.Chat.ChatLog.AttachmentMessage __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.AttachmentMessage> (JNIEnv.CallObjectMethod  (Handle, id_sendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Static delegate for Java calling sendMessage on a managed implementation.
		/// </summary>
		static Delegate cb_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// The Func returns an IntPtr so the managed Message can be handed back to Java.
		/// </summary>
		static Delegate GetSendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the message text and callback, calls the managed SendMessage and returns its
		/// Message as a new local reference.
		/// </summary>
		static IntPtr n_SendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.ChatLog.Message __ret = __this.SendMessage (p0, p1);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendMessage.
		/// </summary>
		IntPtr id_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Same flow as ResendFailedMessage with a different Java method: temporary string in,
		/// wrapped ChatLog.Message out.
		/// </summary>
		public unsafe global::Syravo.Chat.ChatLog.Message SendMessage (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendMessage", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)Lsyravo/chat/ChatLog$Message;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The wrapper owns the returned local reference, so no separate delete is needed for
			// it.
			global::Syravo.Chat.ChatLog.Message __ret = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatLog.Message> (JNIEnv.CallObjectMethod  (Handle, id_sendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Static delegate for Java calling sendOfflineForm on a managed implementation.
		/// </summary>
		static Delegate cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendOfflineForm; the two handles carry the form and the callback.
		/// </summary>
		static Delegate GetSendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_);
			return cb_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Wraps the borrowed OfflineForm and callback handles and forwards them to the managed
		/// SendOfflineForm.
		/// </summary>
		static void n_SendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.OfflineForm p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.OfflineForm> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendOfflineForm (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendOfflineForm.
		/// </summary>
		IntPtr id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Both arguments are existing Java objects passed by handle; no references are created.
		/// </summary>
		public unsafe void SendOfflineForm (global::Syravo.Chat.OfflineForm p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendOfflineForm", "(Lsyravo/chat/OfflineForm;Lcom/syravo/service/SyravoCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling sendPushToken on a managed implementation.
		/// </summary>
		static Delegate cb_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendPushToken with the string-plus-callback shape.
		/// </summary>
		static Delegate GetSendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the token string and callback from borrowed handles and forwards them to the
		/// managed SendPushToken.
		/// </summary>
		static void n_SendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendPushToken (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendPushToken.
		/// </summary>
		IntPtr id_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// String-plus-callback pattern; the token travels as a temporary Java string that is
		/// deleted after the call.
		/// </summary>
		public unsafe void SendPushToken (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendPushToken", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling sendTyping on a managed implementation.
		/// </summary>
		static Delegate cb_sendTyping_Z;
		#pragma warning disable 0169
		/// <summary>
		/// The delegate carries a plain bool after the environment and this, since a JNI boolean
		/// needs no handle.
		/// </summary>
		static Delegate GetSendTyping_ZHandler ()
		{
			if (cb_sendTyping_Z == null)
				cb_sendTyping_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SendTyping_Z);
			return cb_sendTyping_Z;
		}

		/// <summary>
		/// The bool arrives by value, so only native__this needs wrapping.
		/// </summary>
		static void n_SendTyping_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SendTyping (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendTyping.
		/// </summary>
		IntPtr id_sendTyping_Z;
		/// <summary>
		/// A single primitive argument: the bool is stored directly in the JValue, and there is no
		/// reference to create or free.
		/// </summary>
		public unsafe void SendTyping (bool p0)
		{
			// Descriptor (Z)V: one Java boolean parameter, void result.
			if (id_sendTyping_Z == IntPtr.Zero)
				id_sendTyping_Z = JNIEnv.GetMethodID (class_ref, "sendTyping", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_sendTyping_Z, __args);
		}

		/// <summary>
		/// Static delegate for Java calling sendVisitorPath on a managed implementation.
		/// </summary>
		static Delegate cb_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SendVisitorPath; the two handles carry the path object and the callback.
		/// </summary>
		static Delegate GetSendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ == null)
				cb_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_);
			return cb_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Wraps the borrowed VisitorPath and callback handles and forwards them to the managed
		/// SendVisitorPath.
		/// </summary>
		static void n_SendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.VisitorPath p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendVisitorPath (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for sendVisitorPath.
		/// </summary>
		IntPtr id_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Both arguments are Java objects passed by handle; nothing is freed afterwards.
		/// </summary>
		public unsafe void SendVisitorPath (global::Syravo.Chat.VisitorPath p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "sendVisitorPath", "(Lsyravo/chat/VisitorPath;Lcom/syravo/service/SyravoCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling the String overload of setDepartment on a managed
		/// implementation.
		/// </summary>
		static Delegate cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SetDepartment for the String overload only; the long overload has its own
		/// delegate below.
		/// </summary>
		static Delegate GetSetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the string and callback and calls the managed string overload; C# overload
		/// resolution picks it because p0 is a string.
		/// </summary>
		static void n_SetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetDepartment (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate ID cache from the long overload, because the two Java methods share a name but
		/// have different descriptors and so different method IDs.
		/// </summary>
		IntPtr id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Overload that takes a department given as a string. It resolves to the (String,
		/// SyravoCallback) variant of setDepartment.
		/// </summary>
		public unsafe void SetDepartment (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			// Descriptor with Ljava/lang/String; selects the String overload of setDepartment.
			if (id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "setDepartment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static delegate for Java calling the long overload of setDepartment on a managed
		/// implementation.
		/// </summary>
		static Delegate cb_setDepartment_JLcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// The delegate carries a long by value in place of a handle, matching the J in the Java
		/// descriptor.
		/// </summary>
		static Delegate GetSetDepartment_JLcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_setDepartment_JLcom_syravo_service_SyravoCallback_ == null)
				cb_setDepartment_JLcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, IntPtr>) n_SetDepartment_JLcom_syravo_service_SyravoCallback_);
			return cb_setDepartment_JLcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// The long arrives by value and only the callback needs wrapping; calling SetDepartment
		/// with a long picks the numeric overload.
		/// </summary>
		static void n_SetDepartment_JLcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetDepartment (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// ID cache for the long overload of setDepartment.
		/// </summary>
		IntPtr id_setDepartment_JLcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// The department is a Java long passed directly in the JValue, so no local reference is
		/// made, unlike the string overload.
		/// </summary>
		public unsafe void SetDepartment (long p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			// In this descriptor, J is a Java long; only J versus Ljava/lang/String; distinguishes
			// it from the other overload.
			if (id_setDepartment_JLcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_setDepartment_JLcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "setDepartment", "(JLcom/syravo/service/SyravoCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setDepartment_JLcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling setVisitorInfo on a managed implementation.
		/// </summary>
		static Delegate cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SetVisitorInfo; the two handles carry the VisitorInfo and the callback.
		/// </summary>
		static Delegate GetSetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ == null)
				cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_);
			return cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Wraps the borrowed VisitorInfo and callback handles and forwards them to the managed
		/// SetVisitorInfo.
		/// </summary>
		static void n_SetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.VisitorInfo p0 = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetVisitorInfo (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setVisitorInfo.
		/// </summary>
		IntPtr id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Both arguments are Java objects passed by handle; nothing is created or freed.
		/// </summary>
		public unsafe void SetVisitorInfo (global::Syravo.Chat.VisitorInfo p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "setVisitorInfo", "(Lsyravo/chat/VisitorInfo;Lcom/syravo/service/SyravoCallback;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_, __args);
		}

		/// <summary>
		/// Static delegate for Java calling setVisitorNote on a managed implementation.
		/// </summary>
		static Delegate cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		#pragma warning disable 0169
		/// <summary>
		/// Wraps n_SetVisitorNote with the string-plus-callback shape.
		/// </summary>
		static Delegate GetSetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler ()
		{
			if (cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
				cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
			return cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		}

		/// <summary>
		/// Converts the note string and callback and forwards them to the managed SetVisitorNote.
		/// </summary>
		static void n_SetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Syravo.Chat.IChatSession __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Syravo.Service.SyravoCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Syravo.Service.SyravoCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetVisitorNote (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setVisitorNote, kept apart from the appendVisitorNote ID.
		/// </summary>
		IntPtr id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
		/// <summary>
		/// Same string-plus-callback flow as AppendVisitorNote, but it targets the Java method
		/// setVisitorNote.
		/// </summary>
		public unsafe void SetVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1)
		{
			if (id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
				id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID (class_ref, "setVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Binds the Java interface name to this managed type. It resolves the interface class, not
		/// the runtime class, which is why Validate checks against it while the instance methods
		/// resolve their IDs on class_ref.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatSession", typeof (IChatSessionInvoker));
		/// <summary>
		/// Handle of the interface's Java class held by _members; within this class, only Validate
		/// reads it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the shared static _members, so member lookups made through the base type use the
		/// interface's Java name.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the runtime class captured in the constructor rather than the interface class;
		/// it reads IntPtr.Zero after Dispose.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// The managed type registered in _members, which is typeof(IChatSessionInvoker) as passed
		/// to its constructor.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
