// Binding of the chat SDK's chat engine and menu action classes (Java package syravo.chat), written in the generator's style for the members the other
// binding files use.
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatEngine']"
	[global::Android.Runtime.Register ("syravo/chat/ChatEngine", DoNotGenerateAcw=true)]
	public class ChatEngine : global::Java.Lang.Object, global::Syravo.Messaging.IEngine {
		/// <summary>
		/// One static peer members object for syravo/chat/ChatEngine; every call below goes through
		/// it by name and JNI signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatEngine", typeof (ChatEngine));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected: ChatEngine instances come from Java, for example through Engine().
		/// </summary>
		protected ChatEngine (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatEngine']/method[@name='engine' and count(parameter)=0]"
		[Register ("engine", "()Lsyravo/messaging/Engine;", "")]
		public static unsafe global::Syravo.Messaging.IEngine Engine ()
		{
			// A static Java method, so the call goes through StaticMethods, needs no instance, and
			// passes null for the arguments.
			const string __id = "engine.()Lsyravo/messaging/Engine;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// The returned local reference is wrapped as a ChatEngine and released by
			// TransferLocalRef. The method still declares IEngine as its return type, and a Java
			// null gives null.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatEngine> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// These members carry Register attributes with an empty connector, so no Java-to-managed
		/// handler is registered for them. An override in a managed subclass is used by managed
		/// callers only, not when Java itself calls the method.
		/// </summary>
		public virtual unsafe string Id {
			[Register ("getId", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getId.()Ljava/lang/String;", this, null);
				// GetString converts the Java string and, through TransferLocalRef, deletes the
				// local reference; a Java null becomes null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe bool IsConversationOngoing {
			[Register ("isConversationOngoing", "()Z", "")]
			get {
				// The Java boolean comes back directly, with no reference to release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isConversationOngoing.()Z", this, null);
			}
		}

		public virtual unsafe global::Syravo.Messaging.EngineTransferOptionDescription TransferOptionDescription {
			[Register ("getTransferOptionDescription", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getTransferOptionDescription.()Lsyravo/messaging/Engine$TransferOptionDescription;", this, null);
				// Wrapped like Engine()'s result, taking ownership of the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineTransferOptionDescription> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same Java name as the IsConversationOngoing getter but a different signature, taking a
		/// callback and returning void. The managed name differs so it does not clash with the
		/// property, and its answer can only arrive through p0.
		/// </summary>
		[Register ("isConversationOngoing", "(Lsyravo/messaging/Engine$ConversationOnGoingCallback;)V", "")]
		public virtual unsafe void InvokeIsConversationOngoing (global::Syravo.Messaging.IEngineConversationOnGoingCallback p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// As with every argument here, a null p0 is sent as a Java null, and a non-null
				// one must be a Java.Lang.Object or the cast throws.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("isConversationOngoing.(Lsyravo/messaging/Engine$ConversationOnGoingCallback;)V", this, __args);
			} finally {
				// As in the callback bindings, KeepAlive keeps the wrapper, and with it the Java
				// reference, alive until the call returns.
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("notifyObservers", "(Lsyravo/messaging/Update;)V", "")]
		public virtual unsafe void NotifyObservers (global::Syravo.Messaging.Update p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyObservers.(Lsyravo/messaging/Update;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "")]
		public virtual unsafe void OnEvent (global::Syravo.Messaging.Event p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onEvent.(Lsyravo/messaging/Event;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Returns the boolean from Java registerObserver as is; this binding attaches no meaning
		/// to it.
		/// </summary>
		[Register ("registerObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "")]
		public virtual unsafe bool RegisterObserver (global::Syravo.Messaging.IEngineUpdateObserver p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("registerObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Passes the messaging API object under the same null and cast rules as the other
		/// single-argument calls.
		/// </summary>
		[Register ("start", "(Lsyravo/messaging/MessagingApi;)V", "")]
		public virtual unsafe void Start (global::Syravo.Messaging.IMessagingApi p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("start.(Lsyravo/messaging/MessagingApi;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[Register ("stop", "()V", "")]
		public virtual unsafe void Stop ()
		{
			// No arguments, so null is passed for the argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
		}

		/// <summary>
		/// Mirror of RegisterObserver, with the same argument rules.
		/// </summary>
		[Register ("unregisterObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "")]
		public virtual unsafe bool UnregisterObserver (global::Syravo.Messaging.IEngineUpdateObserver p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("unregisterObserver.(Lsyravo/messaging/Engine$UpdateObserver;)Z", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatMenuAction']"
	[global::Android.Runtime.Register ("syravo/chat/ChatMenuAction", DoNotGenerateAcw=true)]
	public sealed class ChatMenuAction : global::Java.Lang.Enum {
		/// <summary>
		/// Binding of the Java enum ChatMenuAction. It derives from Java.Lang.Enum and is sealed,
		/// so it cannot be subclassed in managed code.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatMenuAction", typeof (ChatMenuAction));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot create a ChatMenuAction; only the runtime
		/// wraps the Java enum objects it receives.
		/// </summary>
		internal ChatMenuAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
