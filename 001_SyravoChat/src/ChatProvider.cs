/*
 * Wraps the Java class syravo/chat/ChatVisitorClient so that C# code can open chat sessions on it
 * through three CreateNewSession overloads. A call from C# turns its strings into JNI local
 * references and packs them, with the handles of any object arguments, into a stack array in
 * signature order. It then invokes the Java method virtually through the shared _members table and
 * wraps the returned reference as an IChatSession. Calls from Java into a managed subclass take
 * the reverse path: each overload's Register attribute names a static Get...Handler, which lazily
 * builds and caches a delegate over a static n_ callback that unwraps the JNI handles and calls
 * the virtual method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient']"
	[global::Android.Runtime.Register("syravo/chat/ChatVisitorClient", DoNotGenerateAcw=true)]
	public partial class ChatVisitorClient : global::Java.Lang.Object
	{
		/// <summary>
		/// Hides the base class_ref so this type resolves the JNI class
		/// syravo/chat/ChatVisitorClient rather than java/lang/Object.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning _members here lets the Java.Lang.Object base resolve method IDs against this
		/// Java class instead of its own, and every instance shares that one static table.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1822:MarkMembersAsStatic", Justification="Explicit instance reference when hiding.")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and which managed
		/// type this binding level stands for, so both must name the same pair that _members was
		/// built from.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1822:MarkMembersAsStatic", Justification="Explicit instance reference when hiding.")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1822:MarkMembersAsStatic", Justification="Explicit instance reference when hiding.")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// over the reference in javaReference or leaves it with the caller. Because it is
		/// protected, outside code gets instances from Builder.Build, from the runtime, or by
		/// subclassing.
		/// </summary>
		protected ChatVisitorClient (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate cache for the four-argument overload's Java-to-managed entry point; it stays
		/// null until the handler below is first asked for it.
		/// </summary>
		static Delegate cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first use and returns the same one after that.
		/// JNINativeWrapper.CreateDelegate wraps n_CreateNewSession so that a managed exception is
		/// handed back to Java instead of crossing the native boundary. The cast type must match
		/// n_'s parameters: two IntPtrs for the environment and receiver, four for the arguments,
		/// and one IntPtr returned.
		/// </summary>
		static Delegate GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Handler ()
		{
			if (cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ == null)
				cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_);
			return cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_;
		}

		/// <summary>
		/// Runs when Java calls createNewSession on an object backed by a managed subclass. Each
		/// incoming handle is a reference that Java still owns, hence DoNotTransfer on every
		/// conversion. The strings are copied into managed strings, and the receiver and
		/// visitorPath are mapped to their managed wrappers, before the virtual CreateNewSession is
		/// called.
		/// </summary>
		static IntPtr n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountKey, IntPtr native_appId, IntPtr native__ref, IntPtr native_visitorPath)
		{
			global::Syravo.Chat.ChatVisitorClient __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string accountKey = Android.Runtime.JNIEnv.GetString (native_accountKey, JniHandleOwnership.DoNotTransfer);
			string appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
			string @ref = Android.Runtime.JNIEnv.GetString (native__ref, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.VisitorPath visitorPath = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (native_visitorPath, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a new JNI local reference, which is what Java receives as
			// the method's return value.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateNewSession (accountKey, appId, @ref, visitorPath));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient']/method[@name='createNewSession' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='syravo.chat.VisitorPath']]"
		[Register ("createNewSession", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;)Lsyravo/chat/ChatSession;", "GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Handler")]
		public virtual unsafe global::Syravo.Chat.IChatSession CreateNewSession (string accountKey, string appId, string @ref, global::Syravo.Chat.VisitorPath visitorPath)
		{
			// Each NewString call creates a Java string local reference. The finally block
			// releases these even when the Java call throws, because local references are a
			// limited resource that would otherwise live until the native frame ends.
			IntPtr native_accountKey = JNIEnv.NewString (accountKey);
			IntPtr native_appId = JNIEnv.NewString (appId);
			IntPtr native__ref = JNIEnv.NewString (@ref);
			try {
				// The slots follow the JNI signature order exactly: accountKey, appId, ref,
				// visitorPath. Swapping two string slots would still call the method, but the
				// values would reach the wrong parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_accountKey);
				__args [1] = new JniArgumentValue (native_appId);
				__args [2] = new JniArgumentValue (native__ref);
				// A null visitorPath is passed as a null Java reference rather than failing on the
				// managed side.
				__args [3] = new JniArgumentValue ((visitorPath == null) ? IntPtr.Zero : ((global::Java.Lang.Object) visitorPath).Handle);
				// The method is invoked virtually by its name-and-signature string, so a Java
				// subclass that overrides createNewSession has its override run.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createNewSession.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;)Lsyravo/chat/ChatSession;", this, __args);
			// TransferLocalRef hands the returned local reference to the wrapper, which frees it.
			// The Java return type is the ChatSession class, but the value is exposed here through
			// the IChatSession interface.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountKey);
				JNIEnv.DeleteLocalRef (native_appId);
				JNIEnv.DeleteLocalRef (native__ref);
				// Keeps the managed visitorPath wrapper reachable until the Java call has
				// returned, so that a collection midway through the call cannot release its
				// Handle.
				GC.KeepAlive (visitorPath);
			}
		}

		/// <summary>
		/// Cache for the five-argument overload's delegate; it uses the same lazy pattern as the
		/// four-argument one, with one more reference parameter in the marshal type.
		/// </summary>
		static Delegate cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_;
#pragma warning disable 0169
		static Delegate GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_Handler ()
		{
			if (cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_ == null)
				cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_L) n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_);
			return cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_;
		}

		/// <summary>
		/// Performs the same unwrapping as the four-argument callback, plus jwtAuthenticator, which
		/// is mapped to its IJwtAuthenticator managed wrapper.
		/// </summary>
		static IntPtr n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountKey, IntPtr native_appId, IntPtr native__ref, IntPtr native_visitorPath, IntPtr native_jwtAuthenticator)
		{
			global::Syravo.Chat.ChatVisitorClient __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string accountKey = Android.Runtime.JNIEnv.GetString (native_accountKey, JniHandleOwnership.DoNotTransfer);
			string appId = Android.Runtime.JNIEnv.GetString (native_appId, JniHandleOwnership.DoNotTransfer);
			string @ref = Android.Runtime.JNIEnv.GetString (native__ref, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.VisitorPath visitorPath = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (native_visitorPath, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.IJwtAuthenticator jwtAuthenticator = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IJwtAuthenticator> (native_jwtAuthenticator, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateNewSession (accountKey, appId, @ref, visitorPath, jwtAuthenticator));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient']/method[@name='createNewSession' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='syravo.chat.VisitorPath'] and parameter[5][@type='syravo.chat.JwtAuthenticator']]"
		[Register ("createNewSession", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;Lsyravo/chat/JwtAuthenticator;)Lsyravo/chat/ChatSession;", "GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Lsyravo_chat_JwtAuthenticator_Handler")]
		public virtual unsafe global::Syravo.Chat.IChatSession CreateNewSession (string accountKey, string appId, string @ref, global::Syravo.Chat.VisitorPath visitorPath, global::Syravo.Chat.IJwtAuthenticator jwtAuthenticator)
		{
			IntPtr native_accountKey = JNIEnv.NewString (accountKey);
			IntPtr native_appId = JNIEnv.NewString (appId);
			IntPtr native__ref = JNIEnv.NewString (@ref);
			try {
				// Five slots: the four of the shorter overload in the same order, then
				// jwtAuthenticator; a null authenticator is sent as a null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_accountKey);
				__args [1] = new JniArgumentValue (native_appId);
				__args [2] = new JniArgumentValue (native__ref);
				__args [3] = new JniArgumentValue ((visitorPath == null) ? IntPtr.Zero : ((global::Java.Lang.Object) visitorPath).Handle);
				// The interface value is cast to Java.Lang.Object to read its Handle, so an
				// implementation that is not a Java.Lang.Object subclass throws
				// InvalidCastException here.
				__args [4] = new JniArgumentValue ((jwtAuthenticator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) jwtAuthenticator).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createNewSession.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;Lsyravo/chat/JwtAuthenticator;)Lsyravo/chat/ChatSession;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountKey);
				JNIEnv.DeleteLocalRef (native_appId);
				JNIEnv.DeleteLocalRef (native__ref);
				GC.KeepAlive (visitorPath);
				// Both object arguments are kept alive until after the call, for the same reason
				// as visitorPath in the shorter overload.
				GC.KeepAlive (jwtAuthenticator);
			}
		}

		/// <summary>
		/// Cache for the three-argument overload's delegate; this overload has no appId.
		/// </summary>
		static Delegate cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_;
#pragma warning disable 0169
		static Delegate GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Handler ()
		{
			if (cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ == null)
				cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_);
			return cb_createNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_;
		}

		/// <summary>
		/// Java passes accountKey, ref and visitorPath in that order, and this callback has no
		/// appId handle.
		/// </summary>
		static IntPtr n_CreateNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_ (IntPtr jnienv, IntPtr native__this, IntPtr native_accountKey, IntPtr native__ref, IntPtr native_visitorPath)
		{
			global::Syravo.Chat.ChatVisitorClient __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string accountKey = Android.Runtime.JNIEnv.GetString (native_accountKey, JniHandleOwnership.DoNotTransfer);
			string @ref = Android.Runtime.JNIEnv.GetString (native__ref, JniHandleOwnership.DoNotTransfer);
			global::Syravo.Chat.VisitorPath visitorPath = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (native_visitorPath, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateNewSession (accountKey, @ref, visitorPath));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient']/method[@name='createNewSession' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='syravo.chat.VisitorPath']]"
		[Register ("createNewSession", "(Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;)Lsyravo/chat/ChatSession;", "GetCreateNewSession_Ljava_lang_String_Ljava_lang_String_Lsyravo_chat_VisitorPath_Handler")]
		public virtual unsafe global::Syravo.Chat.IChatSession CreateNewSession (string accountKey, string @ref, global::Syravo.Chat.VisitorPath visitorPath)
		{
			IntPtr native_accountKey = JNIEnv.NewString (accountKey);
			IntPtr native__ref = JNIEnv.NewString (@ref);
			try {
				// Three slots: accountKey, ref, visitorPath. Only two strings are created, so only
				// two local references are deleted below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_accountKey);
				__args [1] = new JniArgumentValue (native__ref);
				__args [2] = new JniArgumentValue ((visitorPath == null) ? IntPtr.Zero : ((global::Java.Lang.Object) visitorPath).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createNewSession.(Ljava/lang/String;Ljava/lang/String;Lsyravo/chat/VisitorPath;)Lsyravo/chat/ChatSession;", this, __args);
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatSession> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_accountKey);
				JNIEnv.DeleteLocalRef (native__ref);
				GC.KeepAlive (visitorPath);
			}
		}
		/// <summary>
		/// A single static table that names the Java class and the managed type. Every member above
		/// looks up the class handle and the createNewSession method IDs through it, using their
		/// name-and-signature strings. Static field initializers run before any static field is
		/// first read, so the table is ready even though it is declared last.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/chat/ChatVisitorClient", typeof (global::Syravo.Chat.ChatVisitorClient));

	}
}
