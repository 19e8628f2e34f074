/*
 * Wraps the Java nested class ChatVisitorClient$Builder, the route the shown code offers for
 * getting a ChatVisitorClient. A caller creates a Builder, which creates its Java object, then
 * calls With* methods that pass URLs, app and SDK details, storage objects, a connectivity object
 * and a scheduled executor to the Java builder, and finally calls Build. Each With* method returns
 * the Builder that the Java method returned, wrapped from its handle, and this is what allows
 * calls to be chained. String arguments become JNI local references that are freed in finally
 * blocks, while object arguments travel by handle and are kept alive across the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	public partial class ChatVisitorClient
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']"
		[global::Android.Runtime.Register("syravo/chat/ChatVisitorClient$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object
		{
			/// <summary>
			/// Shadows the outer class's class_ref so that code in this nested type resolves
			/// syravo/chat/ChatVisitorClient$Builder through this type's own _members.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class this type's own _members, not the outer ChatVisitorClient's, so
			/// that method IDs are looked up on the builder class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1822:MarkMembersAsStatic", Justification="Explicit instance reference when hiding.")]
			[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType must name the same Java class and managed type that
			/// _members was created with.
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
			/// Wraps an existing Java builder handle. This is the constructor shape the runtime
			/// uses when it turns a Java reference, such as a With* return value, into a managed
			/// object.
			/// </summary>
			protected Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/constructor[@name='ChatVisitorClient.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call starts with no handle. If a handle is already set when this body
				// runs, a Java object for this wrapper already exists, so the constructor returns
				// without creating a second one.
				if (Handle != IntPtr.Zero)
					return;
				// StartCreateInstance receives GetType(), so a managed subclass gets its own Java
				// class created rather than plain ChatVisitorClient$Builder. The null argument
				// list matches the no-argument signature ()V.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the new local reference before the Java constructor
				// finishes, so the Java object is already tied to this instance if construction
				// calls back into managed code.
				SetHandle (__r.Handle,  JniHandleOwnership.TransferLocalRef);
				// Completes construction for the same ()V signature. It must come after SetHandle,
				// which in turn must come after StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Cache for the build callback delegate; it stays null until GetBuildHandler first
			/// runs.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Returns the cached delegate and creates it on the first call. _JniMarshal_PP_L
			/// matches n_Build's environment and receiver parameters and its single returned
			/// reference.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Entry point when Java calls build on a managed subclass. The receiver is looked up
			/// without taking ownership of Java's reference, and the built client goes back to Java
			/// as a new local reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Build ());
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/chat/ChatVisitorClient;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient Build ()
			{
				// The id string joins the Java method name and its JNI signature with a dot;
				// _members uses it to find the method.
				const string __id = "build.()Lsyravo/chat/ChatVisitorClient;";
				// No arguments are marshaled, so there is nothing to release or keep alive after
				// the call.
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned reference is handed to the ChatVisitorClient wrapper, which
					// owns and frees it from then on.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cache for the withAppInfo callback delegate, whose marshal type carries two string
			/// parameters.
			/// </summary>
			static Delegate cb_withAppInfo_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithAppInfo_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_withAppInfo_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_withAppInfo_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_WithAppInfo_Ljava_lang_String_Ljava_lang_String_);
				return cb_withAppInfo_Ljava_lang_String_Ljava_lang_String_;
			}

			/// <summary>
			/// Java's two string references are copied into managed strings without being taken
			/// over, and the Builder returned by the managed WithAppInfo is sent back as a new
			/// local reference.
			/// </summary>
			static IntPtr n_WithAppInfo_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_appName, IntPtr native_appVersion)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string appName = Android.Runtime.JNIEnv.GetString (native_appName, JniHandleOwnership.DoNotTransfer);
				string appVersion = Android.Runtime.JNIEnv.GetString (native_appVersion, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithAppInfo (appName, appVersion));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withAppInfo' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("withAppInfo", "(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithAppInfo_Ljava_lang_String_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithAppInfo (string appName, string appVersion)
			{
				const string __id = "withAppInfo.(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;";
				// Both Java strings are created before the call and deleted in finally, whether or
				// not the call throws.
				IntPtr native_appName = JNIEnv.NewString (appName);
				IntPtr native_appVersion = JNIEnv.NewString (appVersion);
				try {
					// The slot order follows the signature: appName first, then appVersion.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_appName);
					__args [1] = new JniArgumentValue (native_appVersion);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The result is whatever Builder withAppInfo returned on the Java side; the
					// returned wrapper owns that reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_appName);
					JNIEnv.DeleteLocalRef (native_appVersion);
				}
			}

			/// <summary>
			/// Cache for the withAuthenticationStorage callback delegate.
			/// </summary>
			static Delegate cb_withAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_;
#pragma warning disable 0169
			static Delegate GetWithAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_Handler ()
			{
				if (cb_withAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_ == null)
					cb_withAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_);
				return cb_withAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_;
			}

			/// <summary>
			/// Java's storage reference is mapped to its IAuthenticationStorage managed wrapper
			/// before the managed WithAuthenticationStorage runs.
			/// </summary>
			static IntPtr n_WithAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_authenticationStorage)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.IAuthenticationStorage authenticationStorage = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IAuthenticationStorage> (native_authenticationStorage, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithAuthenticationStorage (authenticationStorage));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withAuthenticationStorage' and count(parameter)=1 and parameter[1][@type='syravo.chat.AuthenticationStorage']]"
			[Register ("withAuthenticationStorage", "(Lsyravo/chat/AuthenticationStorage;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithAuthenticationStorage_Lsyravo_chat_AuthenticationStorage_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithAuthenticationStorage (global::Syravo.Chat.IAuthenticationStorage authenticationStorage)
			{
				const string __id = "withAuthenticationStorage.(Lsyravo/chat/AuthenticationStorage;)Lsyravo/chat/ChatVisitorClient$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// No Java string is created here; the storage object is passed by its own
					// Handle, or as a null reference when authenticationStorage is null. Because
					// of the cast, the implementation must be a Java.Lang.Object subclass,
					// otherwise InvalidCastException is thrown.
					__args [0] = new JniArgumentValue ((authenticationStorage == null) ? IntPtr.Zero : ((global::Java.Lang.Object) authenticationStorage).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// There is nothing to delete. Keeping authenticationStorage reachable until
					// the call returns stops its Handle from being released mid-call.
					GC.KeepAlive (authenticationStorage);
				}
			}

			/// <summary>
			/// Cache for the withBaseAuthUrl callback delegate.
			/// </summary>
			static Delegate cb_withBaseAuthUrl_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithBaseAuthUrl_Ljava_lang_String_Handler ()
			{
				if (cb_withBaseAuthUrl_Ljava_lang_String_ == null)
					cb_withBaseAuthUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithBaseAuthUrl_Ljava_lang_String_);
				return cb_withBaseAuthUrl_Ljava_lang_String_;
			}

			/// <summary>
			/// Copies the URL from Java's string reference and passes it to the managed
			/// WithBaseAuthUrl; the returned Builder goes back as a new local reference.
			/// </summary>
			static IntPtr n_WithBaseAuthUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseAuthUrl)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string baseAuthUrl = Android.Runtime.JNIEnv.GetString (native_baseAuthUrl, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithBaseAuthUrl (baseAuthUrl));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withBaseAuthUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withBaseAuthUrl", "(Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithBaseAuthUrl_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithBaseAuthUrl (string baseAuthUrl)
			{
				const string __id = "withBaseAuthUrl.(Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;";
				// The URL is sent as a Java string local reference, which is deleted in finally
				// after the call.
				IntPtr native_baseAuthUrl = JNIEnv.NewString (baseAuthUrl);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_baseAuthUrl);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// From here on, the returned Builder reference is owned by its new wrapper.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_baseAuthUrl);
				}
			}

			/// <summary>
			/// Cache for the withBaseUrl callback delegate; it has the same single-string shape as
			/// withBaseAuthUrl.
			/// </summary>
			static Delegate cb_withBaseUrl_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithBaseUrl_Ljava_lang_String_Handler ()
			{
				if (cb_withBaseUrl_Ljava_lang_String_ == null)
					cb_withBaseUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithBaseUrl_Ljava_lang_String_);
				return cb_withBaseUrl_Ljava_lang_String_;
			}

			/// <summary>
			/// Mirrors the withBaseAuthUrl callback, for the baseUrl argument.
			/// </summary>
			static IntPtr n_WithBaseUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUrl)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string baseUrl = Android.Runtime.JNIEnv.GetString (native_baseUrl, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithBaseUrl (baseUrl));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withBaseUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("withBaseUrl", "(Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithBaseUrl_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithBaseUrl (string baseUrl)
			{
				// WithBaseUrl marshals exactly like WithBaseAuthUrl and differs only in the Java
				// method this id names. Swapping the two id strings would send each URL to the
				// other setting.
				const string __id = "withBaseUrl.(Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;";
				IntPtr native_baseUrl = JNIEnv.NewString (baseUrl);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_baseUrl);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The string reference is freed whether or not the Java call throws.
					JNIEnv.DeleteLocalRef (native_baseUrl);
				}
			}

			/// <summary>
			/// Cache for the withMachineIdStorage callback delegate.
			/// </summary>
			static Delegate cb_withMachineIdStorage_Lsyravo_chat_MachineIdStorage_;
#pragma warning disable 0169
			static Delegate GetWithMachineIdStorage_Lsyravo_chat_MachineIdStorage_Handler ()
			{
				if (cb_withMachineIdStorage_Lsyravo_chat_MachineIdStorage_ == null)
					cb_withMachineIdStorage_Lsyravo_chat_MachineIdStorage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithMachineIdStorage_Lsyravo_chat_MachineIdStorage_);
				return cb_withMachineIdStorage_Lsyravo_chat_MachineIdStorage_;
			}

			/// <summary>
			/// Maps Java's storage reference to its IMachineIdStorage wrapper without taking
			/// ownership, then calls the managed WithMachineIdStorage.
			/// </summary>
			static IntPtr n_WithMachineIdStorage_Lsyravo_chat_MachineIdStorage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_machineIdStorage)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.IMachineIdStorage machineIdStorage = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IMachineIdStorage> (native_machineIdStorage, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithMachineIdStorage (machineIdStorage));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withMachineIdStorage' and count(parameter)=1 and parameter[1][@type='syravo.chat.MachineIdStorage']]"
			[Register ("withMachineIdStorage", "(Lsyravo/chat/MachineIdStorage;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithMachineIdStorage_Lsyravo_chat_MachineIdStorage_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithMachineIdStorage (global::Syravo.Chat.IMachineIdStorage machineIdStorage)
			{
				const string __id = "withMachineIdStorage.(Lsyravo/chat/MachineIdStorage;)Lsyravo/chat/ChatVisitorClient$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passed by handle like the authentication storage: a null value becomes a
					// null reference, and an implementation that is not a Java.Lang.Object throws
					// InvalidCastException.
					__args [0] = new JniArgumentValue ((machineIdStorage == null) ? IntPtr.Zero : ((global::Java.Lang.Object) machineIdStorage).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps machineIdStorage alive until after the Java call.
					GC.KeepAlive (machineIdStorage);
				}
			}
			
			/// <summary>
			/// Cache for the withNetworkConnectivity callback delegate.
			/// </summary>
			static Delegate cb_withNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_;
#pragma warning disable 0169
			static Delegate GetWithNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_Handler ()
			{
				if (cb_withNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_ == null)
					cb_withNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_);
				return cb_withNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_;
			}
			
			/// <summary>
			/// NetworkConnectivity is a class rather than an interface here, so the Java reference
			/// is mapped directly to that class's wrapper.
			/// </summary>
			static IntPtr n_WithNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_networkConnectivity)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.NetworkConnectivity networkConnectivity = global::Java.Lang.Object.GetObject<global::Syravo.Chat.NetworkConnectivity> (native_networkConnectivity, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithNetworkConnectivity (networkConnectivity));
				return __ret;
			}
#pragma warning restore 0169
			
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withNetworkConnectivity' and count(parameter)=1 and parameter[1][@type='syravo.chat.NetworkConnectivity']]"
			[Register ("withNetworkConnectivity", "(Lsyravo/chat/NetworkConnectivity;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithNetworkConnectivity_Lsyravo_chat_NetworkConnectivity_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithNetworkConnectivity (global::Syravo.Chat.NetworkConnectivity networkConnectivity)
			{
				const string __id = "withNetworkConnectivity.(Lsyravo/chat/NetworkConnectivity;)Lsyravo/chat/ChatVisitorClient$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The cast to Java.Lang.Object is only used to reach the Handle; a null
					// networkConnectivity is passed as a null reference.
					__args [0] = new JniArgumentValue ((networkConnectivity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) networkConnectivity).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps networkConnectivity alive until after the Java call.
					GC.KeepAlive (networkConnectivity);
				}
			}
			
			/// <summary>
			/// Cache for the withScheduledExecutorService callback delegate.
			/// </summary>
			static Delegate cb_withScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_;
#pragma warning disable 0169
			static Delegate GetWithScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_Handler ()
			{
				if (cb_withScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_ == null)
					cb_withScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_);
				return cb_withScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_;
			}
			
			/// <summary>
			/// The executor reference is mapped to the IScheduledExecutorService binding of
			/// java.util.concurrent before the managed WithScheduledExecutorService is called.
			/// </summary>
			static IntPtr n_WithScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_ (IntPtr jnienv, IntPtr native__this, IntPtr native_executorService)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Util.Concurrent.IScheduledExecutorService executorService = global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IScheduledExecutorService> (native_executorService, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithScheduledExecutorService (executorService));
				return __ret;
			}
#pragma warning restore 0169
			
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withScheduledExecutorService' and count(parameter)=1 and parameter[1][@type='java.util.concurrent.ScheduledExecutorService']]"
			[Register ("withScheduledExecutorService", "(Ljava/util/concurrent/ScheduledExecutorService;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithScheduledExecutorService_Ljava_util_concurrent_ScheduledExecutorService_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithScheduledExecutorService (global::Java.Util.Concurrent.IScheduledExecutorService executorService)
			{
				const string __id = "withScheduledExecutorService.(Ljava/util/concurrent/ScheduledExecutorService;)Lsyravo/chat/ChatVisitorClient$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The executor goes to Java by its handle, or as a null reference when
					// executorService is null.
					__args [0] = new JniArgumentValue ((executorService == null) ? IntPtr.Zero : ((global::Java.Lang.Object) executorService).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps executorService alive until after the Java call.
					GC.KeepAlive (executorService);
				}
			}
			
			/// <summary>
			/// Cache for the withSdkInfo callback delegate; like withAppInfo, it has two string
			/// parameters.
			/// </summary>
			static Delegate cb_withSdkInfo_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetWithSdkInfo_Ljava_lang_String_Ljava_lang_String_Handler ()
			{
				if (cb_withSdkInfo_Ljava_lang_String_Ljava_lang_String_ == null)
					cb_withSdkInfo_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_WithSdkInfo_Ljava_lang_String_Ljava_lang_String_);
				return cb_withSdkInfo_Ljava_lang_String_Ljava_lang_String_;
			}
			
			/// <summary>
			/// Copies sdkName and sdkVersion from Java's references and calls the managed
			/// WithSdkInfo.
			/// </summary>
			static IntPtr n_WithSdkInfo_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sdkName, IntPtr native_sdkVersion)
			{
				global::Syravo.Chat.ChatVisitorClient.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string sdkName = Android.Runtime.JNIEnv.GetString (native_sdkName, JniHandleOwnership.DoNotTransfer);
				string sdkVersion = Android.Runtime.JNIEnv.GetString (native_sdkVersion, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.WithSdkInfo (sdkName, sdkVersion));
				return __ret;
			}
#pragma warning restore 0169
			
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatVisitorClient.Builder']/method[@name='withSdkInfo' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
			[Register ("withSdkInfo", "(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;", "GetWithSdkInfo_Ljava_lang_String_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatVisitorClient.Builder WithSdkInfo (string sdkName, string sdkVersion)
			{
				const string __id = "withSdkInfo.(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/ChatVisitorClient$Builder;";
				// Uses the same two-string marshaling as WithAppInfo: sdkName goes in the first
				// slot and sdkVersion in the second, and both are deleted in finally.
				IntPtr native_sdkName = JNIEnv.NewString (sdkName);
				IntPtr native_sdkVersion = JNIEnv.NewString (sdkVersion);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_sdkName);
					__args [1] = new JniArgumentValue (native_sdkVersion);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatVisitorClient.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_sdkName);
					JNIEnv.DeleteLocalRef (native_sdkVersion);
				}
			}
			/// <summary>
			/// A static table for ChatVisitorClient$Builder, separate from the outer class's table;
			/// the $ marks a nested class in JNI names. Every method above finds its Java method
			/// through this table by name and signature.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("syravo/chat/ChatVisitorClient$Builder", typeof (global::Syravo.Chat.ChatVisitorClient.Builder));
		}
	}
}
