// Binding of the chat SDK's Providers and PushNotificationsProvider interfaces (Java package
// syravo.chat), written in the generator's style for the members the Android head calls.
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']"
	[Register ("syravo/chat/Providers", "", "Syravo.Chat.IProvidersInvoker")]
	public partial interface IProviders : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Providers']/method[@name='pushNotificationsProvider' and count(parameter)=0]"
		[Register ("pushNotificationsProvider", "()Lsyravo/chat/PushNotificationsProvider;", "GetPushNotificationsProviderHandler:Syravo.Chat.IProvidersInvoker, ChatProvider")]
		global::Syravo.Chat.IPushNotificationsProvider PushNotificationsProvider ();
	}

	[global::Android.Runtime.Register ("syravo/chat/Providers", DoNotGenerateAcw=true)]
	internal partial class IProvidersInvoker : global::Java.Lang.Object, IProviders {
		/// <summary>
		/// Invoker for Java objects that implement Providers. Its peer members name the interface,
		/// so method IDs are looked up on syravo/chat/Providers itself.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/Providers", typeof (IProvidersInvoker));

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

		public IProvidersInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed direction, created on first request.
		/// </summary>
		static Delegate cb_pushNotificationsProvider;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in IProviders' Register attribute, given as the method name followed by
		/// the declaring type and assembly; it is found by that name rather than called directly.
		/// The null check runs without a lock, so two threads may each build a delegate; both wrap
		/// the same method, and the last one stored wins.
		/// </summary>
		static Delegate GetPushNotificationsProviderHandler ()
		{
			if (cb_pushNotificationsProvider == null)
				cb_pushNotificationsProvider = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PushNotificationsProvider);
			return cb_pushNotificationsProvider;
		}

		/// <summary>
		/// Entry point when Java calls pushNotificationsProvider on a managed implementation. The
		/// Java this is wrapped with DoNotTransfer because the JNI frame owns that reference. The
		/// managed result becomes a new local reference that Java receives as the method's result,
		/// or IntPtr.Zero when it is null.
		/// </summary>
		static IntPtr n_PushNotificationsProvider (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IProviders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.PushNotificationsProvider ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Managed-to-Java direction: calls pushNotificationsProvider on the wrapped Java object.
		/// </summary>
		public unsafe global::Syravo.Chat.IPushNotificationsProvider PushNotificationsProvider ()
		{
			const string __id = "pushNotificationsProvider.()Lsyravo/chat/PushNotificationsProvider;";
			// The method takes no arguments, so null is passed for the argument array; abstract
			// dispatch runs the Java object's own implementation.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// TransferLocalRef lets the wrapper take the returned local reference and release it;
			// a Java null comes back as a managed null.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']"
	[Register ("syravo/chat/PushNotificationsProvider", "", "Syravo.Chat.IPushNotificationsProviderInvoker")]
	public partial interface IPushNotificationsProvider : IJavaObject, IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='PushNotificationsProvider']/method[@name='registerPushToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("registerPushToken", "(Ljava/lang/String;)V", "GetRegisterPushToken_Ljava_lang_String_Handler:Syravo.Chat.IPushNotificationsProviderInvoker, ChatProvider")]
		void RegisterPushToken (string p0);
	}

	[global::Android.Runtime.Register ("syravo/chat/PushNotificationsProvider", DoNotGenerateAcw=true)]
	internal partial class IPushNotificationsProviderInvoker : global::Java.Lang.Object, IPushNotificationsProvider {
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/PushNotificationsProvider", typeof (IPushNotificationsProviderInvoker));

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

		public IPushNotificationsProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate cb_registerPushToken_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy pattern for registerPushToken, using the PPL_V signature: environment, this,
		/// one object, no result.
		/// </summary>
		static Delegate GetRegisterPushToken_Ljava_lang_String_Handler ()
		{
			if (cb_registerPushToken_Ljava_lang_String_ == null)
				cb_registerPushToken_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterPushToken_Ljava_lang_String_);
			return cb_registerPushToken_Ljava_lang_String_;
		}

		static void n_RegisterPushToken_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IPushNotificationsProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string argument is converted to a managed string. DoNotTransfer leaves its
			// reference with the JNI frame, which frees it when the call returns.
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RegisterPushToken (p0);
		}
#pragma warning restore 0169

		public unsafe void RegisterPushToken (string p0)
		{
			const string __id = "registerPushToken.(Ljava/lang/String;)V";
			// NewString creates a Java string as a local reference, or IntPtr.Zero for a null p0.
			// It is created before the try, so the finally only ever deletes a reference that
			// exists.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deleted even if the Java call throws, so repeated calls do not pile up local
				// references in the current JNI frame.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
