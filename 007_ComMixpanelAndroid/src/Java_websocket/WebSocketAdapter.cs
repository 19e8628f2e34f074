/*
 * Wraps an abstract Java WebSocket callback class so that managed code can call its Java methods
 * and also override them. Each bound method comes in three parts. A public virtual method forwards
 * the call to Java through the shared JniPeerMembers, naming the method by name plus JNI
 * signature. A static n_ callback is what Java invokes when a managed subclass overrides the
 * method; it wraps the raw handles and calls the virtual. A connector builds and caches the
 * delegate for that callback, and the Register attributes tie each Java name and signature to its
 * connector. WebSocketAdapterInvoker is the concrete type used when a Java object of this class
 * must be wrapped without any managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Java_websocket {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']"
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/WebSocketAdapter", DoNotGenerateAcw=true)]
	public abstract class WebSocketAdapter : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for this Java class, shared by the whole type. Every constructor and method
		/// call below resolves its Java member through it by a name-and-signature key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/mixpanel/android/java_websocket/WebSocketAdapter", typeof (WebSocketAdapter));

		/// <summary>
		/// Hides the inherited class_ref with the handle of this Java class. The handle comes from
		/// the same members table, so it always matches the class that the calls below target.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static table, so instances resolve Java members against this Java class. The
		/// invoker below overrides this property with its own table.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1014:Mark members as static", Justification = "JniPeerMembers instance is cached; not every subclass uses each time, so making this static would initialize more than necessary.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class handle at which this binding's type hierarchy stops for the runtime. It
			// is read from the same table as the one used for calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass. Here it is WebSocketAdapter itself; the
			// invoker reports its own type instead.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. The transfer value decides whether
		/// this wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1016:Seal classes where possible", Justification = "Inheritance required for creating subclasses to customize the behavior.")]
		protected WebSocketAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/constructor[@name='WebSocketAdapter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe WebSocketAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached before this body runs, the Java object already
			// exists. Creating a second one would leave one wrapper with two Java objects, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() instead of this class gives a managed subclass an instance of
				// its own Java-side class, which is what makes its overrides reachable from Java.
				// This step only allocates the Java object; it does not run the Java constructor
				// yet.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is bound before the Java constructor runs, so any call the
				// constructor makes into an overridden method already finds this managed object.
				// TransferLocalRef hands the local reference over to the wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the object that is already bound,
				// completing the start, bind, finish order. Reordering these steps would let
				// constructor callbacks reach Java before a managed peer exists.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getFlashPolicy. Because the field is static, the delegate
		/// stays referenced and is not collected while Java still holds a pointer to it.
		/// </summary>
		static Delegate? cb_getFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on GetFlashPolicy. The runtime calls it when a
		/// managed subclass overrides that method and registers the returned delegate as the native
		/// implementation.
		/// </summary>
		static Delegate GetGetFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_Handler ()
		{
			// Created on the first request and reused afterward, so repeated registrations receive
			// the same delegate. The cast selects the marshal shape with one reference argument
			// and a reference result.
			if (cb_getFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_ == null)
				cb_getFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_);
			return cb_getFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_;
		}

		/// <summary>
		/// Entry point Java calls when the method is overridden. It finds the managed peer for the
		/// Java object, wraps the connection handle, and calls the virtual method so the override
		/// runs. The returned managed string is then turned into a Java string reference for the
		/// caller.
		/// </summary>
		static IntPtr n_GetFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn)
		{
			// DoNotTransfer because the incoming handles belong to the calling JNI frame, so the
			// wrappers must not release them.
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			// Creates a new local Java string from the override's result; that reference is handed
			// back to Java as the return value.
			var __ret = JNIEnv.NewString (__this.GetFlashPolicy (conn));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='getFlashPolicy' and count(parameter)=1 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket']]"
		[global::Android.Runtime.Register ("getFlashPolicy", "(Lcom/mixpanel/android/java_websocket/WebSocket;)Ljava/lang/String;", "GetGetFlashPolicy_Lcom_mixpanel_android_java_websocket_WebSocket_Handler")]
		public virtual unsafe string GetFlashPolicy (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn)
		{
			try {
				// Argument buffer on the stack with one slot, matching the single parameter in the
				// Java signature.
				var __args = stackalloc JniArgumentValue [1];
				// A null connection is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				// The key is the Java method name, a dot, then its JNI signature. It must match
				// the Java declaration exactly, or the lookup fails when the call is made.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getFlashPolicy.(Lcom/mixpanel/android/java_websocket/WebSocket;)Ljava/lang/String;", this, __args);
				// Converts the returned Java string to a managed one; TransferLocalRef releases
				// the local reference afterward.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps conn's wrapper alive until the JNI call has returned, so collection cannot
				// free its handle while Java is still using it.
				GC.KeepAlive (conn);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketHandshakeReceivedAsClient, kept in a static field for the
		/// same reason as the one above.
		/// </summary>
		static Delegate? cb_onWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the client handshake-received callback. The cast picks the void shape with
		/// three reference arguments, matching the Java signature.
		/// </summary>
		static Delegate GetOnWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_Handler ()
		{
			if (cb_onWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_ == null)
				cb_onWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_);
			return cb_onWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_;
		}

		/// <summary>
		/// Wraps the connection, request and response handles in Java parameter order, then calls
		/// the virtual method. Nothing is returned to Java.
		/// </summary>
		static void n_OnWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_request, IntPtr native_response)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			var request = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake> (native_request, JniHandleOwnership.DoNotTransfer)!;
			var response = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshake> (native_response, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWebsocketHandshakeReceivedAsClient (conn, request, response);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketHandshakeReceivedAsClient' and count(parameter)=3 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.handshake.ClientHandshake'] and parameter[3][@type='com.mixpanel.android.java_websocket.handshake.ServerHandshake']]"
		[global::Android.Runtime.Register ("onWebsocketHandshakeReceivedAsClient", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)V", "GetOnWebsocketHandshakeReceivedAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_Handler")]
		public virtual unsafe void OnWebsocketHandshakeReceivedAsClient (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request, global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshake response)
		{
			try {
				// Three slots, one for each Java parameter, filled in declaration order.
				var __args = stackalloc JniArgumentValue [3];
				// Each null argument becomes a zero handle, so Java receives null in that
				// position.
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				__args [2] = new JniArgumentValue ((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object) response).Handle);
				// Void dispatch: only a thrown Java exception can come back from this call.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onWebsocketHandshakeReceivedAsClient.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)V", this, __args);
			} finally {
				// All three arguments are kept alive until the call finishes; dropping any one of
				// them could free a handle that Java is still reading.
				GC.KeepAlive (conn);
				GC.KeepAlive (request);
				GC.KeepAlive (response);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketHandshakeReceivedAsServer, the one callback in this group
		/// besides getFlashPolicy that returns an object.
		/// </summary>
		static Delegate? cb_onWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
#pragma warning disable 0169
		static Delegate GetOnWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler ()
		{
			// Built on first use with the three-reference shape that returns a reference, then
			// reused.
			if (cb_onWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ == null)
				cb_onWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_OnWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_);
			return cb_onWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
		}

		/// <summary>
		/// Wraps the connection, draft and request in Java order and calls the virtual method. The
		/// builder it returns goes back to Java.
		/// </summary>
		static IntPtr n_OnWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_draft, IntPtr native_request)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			var draft = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft> (native_draft, JniHandleOwnership.DoNotTransfer)!;
			var request = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake> (native_request, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a fresh local reference to the returned builder, or a
			// zero handle when the override returns null.
			var __ret = JNIEnv.ToLocalJniHandle (__this.OnWebsocketHandshakeReceivedAsServer (conn, draft, request));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketHandshakeReceivedAsServer' and count(parameter)=3 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.drafts.Draft'] and parameter[3][@type='com.mixpanel.android.java_websocket.handshake.ClientHandshake']]"
		[global::Android.Runtime.Register ("onWebsocketHandshakeReceivedAsServer", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/drafts/Draft;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)Lcom/mixpanel/android/java_websocket/handshake/ServerHandshakeBuilder;", "GetOnWebsocketHandshakeReceivedAsServer_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_drafts_Draft_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler")]
		public virtual unsafe global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilder? OnWebsocketHandshakeReceivedAsServer (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft draft, global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request)
		{
			try {
				// Three-slot buffer in the order connection, draft, request, matching the
				// signature string below.
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((draft == null) ? IntPtr.Zero : ((global::Java.Lang.Object) draft).Handle);
				__args [2] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// The key string carries the builder return type, so the lookup must use the
				// object-returning invoke, not a void one.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("onWebsocketHandshakeReceivedAsServer.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/drafts/Draft;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)Lcom/mixpanel/android/java_websocket/handshake/ServerHandshakeBuilder;", this, __args);
				// Wraps the result as the builder interface and takes over its local reference. A
				// null Java result gives null, which is why the return type is nullable.
				return global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps all three arguments alive until the Java call has returned.
				GC.KeepAlive (conn);
				GC.KeepAlive (draft);
				GC.KeepAlive (request);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketHandshakeSentAsClient.
		/// </summary>
		static Delegate? cb_onWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the two-argument void callback, which is invoked after a client handshake
		/// has been sent.
		/// </summary>
		static Delegate GetOnWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler ()
		{
			if (cb_onWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ == null)
				cb_onWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_);
			return cb_onWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
		}

		/// <summary>
		/// Wraps the connection and request, then passes them in that order to the virtual method.
		/// </summary>
		static void n_OnWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_request)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			var request = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake> (native_request, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWebsocketHandshakeSentAsClient (conn, request);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketHandshakeSentAsClient' and count(parameter)=2 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.handshake.ClientHandshake']]"
		[global::Android.Runtime.Register ("onWebsocketHandshakeSentAsClient", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)V", "GetOnWebsocketHandshakeSentAsClient_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler")]
		public virtual unsafe void OnWebsocketHandshakeSentAsClient (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request)
		{
			try {
				// Two slots, one each for the connection and the request.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				// Void dispatch keyed by name and signature; nothing comes back.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onWebsocketHandshakeSentAsClient.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)V", this, __args);
			} finally {
				// Both arguments are kept alive until the Java call ends.
				GC.KeepAlive (conn);
				GC.KeepAlive (request);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketMessageFragment.
		/// </summary>
		static Delegate? cb_onWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
#pragma warning disable 0169
		/// <summary>
		/// Connector with the same two-reference void shape as the sent-as-client callback, but
		/// bound to the fragment handler.
		/// </summary>
		static Delegate GetOnWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_onWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_onWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_onWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		/// <summary>
		/// Wraps the connection and the frame data handle, then hands them to the virtual method,
		/// where a subclass can inspect each fragment.
		/// </summary>
		static void n_OnWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_frame)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			// The frame is wrapped as the framing interface, not as a concrete class, so any Java
			// implementation of Framedata can be passed through.
			var frame = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_frame, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWebsocketMessageFragment (conn, frame);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketMessageFragment' and count(parameter)=2 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[global::Android.Runtime.Register ("onWebsocketMessageFragment", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetOnWebsocketMessageFragment_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public virtual unsafe void OnWebsocketMessageFragment (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata frame)
		{
			try {
				// Two slots, in the order connection then frame, as the Java signature expects.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((frame == null) ? IntPtr.Zero : ((global::Java.Lang.Object) frame).Handle);
				// Void call into the Java implementation; this is the path taken when no managed
				// override replaces it.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onWebsocketMessageFragment.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", this, __args);
			} finally {
				// Both wrappers are kept alive for the whole duration of the call.
				GC.KeepAlive (conn);
				GC.KeepAlive (frame);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketPing.
		/// </summary>
		static Delegate? cb_onWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the ping callback, using the two-reference void shape.
		/// </summary>
		static Delegate GetOnWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_onWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_onWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_onWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		/// <summary>
		/// Wraps the connection and the ping frame, named f here as in the Java parameter, then
		/// calls the virtual method.
		/// </summary>
		static void n_OnWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_f)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			var f = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_f, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWebsocketPing (conn, f);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketPing' and count(parameter)=2 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[global::Android.Runtime.Register ("onWebsocketPing", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetOnWebsocketPing_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public virtual unsafe void OnWebsocketPing (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata f)
		{
			try {
				// Two slots, in the order connection then frame.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((f == null) ? IntPtr.Zero : ((global::Java.Lang.Object) f).Handle);
				// Forwards the ping to the Java implementation by name and signature.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onWebsocketPing.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", this, __args);
			} finally {
				// Keeps both arguments alive until Java returns.
				GC.KeepAlive (conn);
				GC.KeepAlive (f);
			}
		}

		/// <summary>
		/// Cached delegate for onWebsocketPong.
		/// </summary>
		static Delegate? cb_onWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the pong callback, with the same shape as the ping connector.
		/// </summary>
		static Delegate GetOnWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler ()
		{
			if (cb_onWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
				cb_onWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
			return cb_onWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
		}

		/// <summary>
		/// Wraps the connection and the pong frame, then calls the virtual method so an override
		/// can react.
		/// </summary>
		static void n_OnWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_conn, IntPtr native_f)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.WebSocketAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var conn = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.IWebSocket> (native_conn, JniHandleOwnership.DoNotTransfer)!;
			var f = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> (native_f, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWebsocketPong (conn, f);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketAdapter']/method[@name='onWebsocketPong' and count(parameter)=2 and parameter[1][@type='com.mixpanel.android.java_websocket.WebSocket'] and parameter[2][@type='com.mixpanel.android.java_websocket.framing.Framedata']]"
		[global::Android.Runtime.Register ("onWebsocketPong", "(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetOnWebsocketPong_Lcom_mixpanel_android_java_websocket_WebSocket_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
		public virtual unsafe void OnWebsocketPong (global::Com.Mixpanel.Android.Java_websocket.IWebSocket conn, global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata f)
		{
			try {
				// Two slots, in the order connection then frame.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((conn == null) ? IntPtr.Zero : ((global::Java.Lang.Object) conn).Handle);
				__args [1] = new JniArgumentValue ((f == null) ? IntPtr.Zero : ((global::Java.Lang.Object) f).Handle);
				// Forwards the pong to the Java implementation.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onWebsocketPong.(Lcom/mixpanel/android/java_websocket/WebSocket;Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", this, __args);
			} finally {
				// Keeps both arguments alive until Java returns.
				GC.KeepAlive (conn);
				GC.KeepAlive (f);
			}
		}
	}

	/// <summary>
	/// Concrete subclass of the abstract wrapper, registered under the same Java class. It lets the
	/// runtime wrap a Java instance even when no managed subclass exists, and it inherits every
	/// forwarding method unchanged.
	/// </summary>
	[global::Android.Runtime.Register ("com/mixpanel/android/java_websocket/WebSocketAdapter", DoNotGenerateAcw=true)]
	internal class WebSocketAdapterInvoker : WebSocketAdapter {
		/// <summary>
		/// The only constructor wraps an existing handle, so this type never creates a new Java
		/// object itself.
		/// </summary>
		public WebSocketAdapterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Separate table for the same Java class, keyed to the invoker type, so the invoker
		/// reports itself as the managed peer type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/mixpanel/android/java_websocket/WebSocketAdapter", typeof (WebSocketAdapterInvoker));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1014:Mark members as static", Justification = "JniPeerMembers instance is cached; not every subclass uses each time, so making this static would initialize more than necessary.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Calls made through an invoker resolve against this table instead of the base class's
			// table.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the invoker type, while ThresholdClass is still inherited from the base
			// class.
			get { return _members.ManagedPeerType; }
		}

	}
}
