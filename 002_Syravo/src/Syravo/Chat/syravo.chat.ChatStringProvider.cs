/*
 * Wraps a Java object of type syravo.chat.ChatStringProvider so managed code can call its 24
 * string-returning methods through JNI. It also provides native callbacks by which Java can call a
 * managed implementation of the same methods. The constructor first checks that the handle really
 * is an instance of that Java type, then keeps a global reference to the object's runtime class.
 * Each managed method looks up its Java method ID on that class once per wrapper, calls it, and
 * converts the returned Java string into a .NET string. Each static GetXHandler and n_X pair runs
 * the other way, caching one delegate that maps the Java receiver to its managed object and hands
 * the managed result back as a new Java string. Dispose releases the class reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	/// <summary>
	/// Maps this type to the Java name syravo/chat/ChatStringProvider. DoNotGenerateAcw stops the
	/// build from emitting a Java wrapper class for it, since this type only wraps Java objects
	/// that already exist.
	/// </summary>
	[Register ("syravo/chat/ChatStringProvider", DoNotGenerateAcw=true)]
	internal class IChatStringProviderInvoker : Java.Lang.Object, IChatStringProvider {
		/// <summary>
		/// Shared by all instances and describes the Java type to the runtime; java_class_ref and
		/// ThresholdType are both read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatStringProvider", typeof (IChatStringProviderInvoker));

		/// <summary>
		/// Global reference to the concrete class of the wrapped object. It is set in the
		/// constructor, used for every GetMethodID lookup below, and deleted and reset to zero by
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Handle of the ChatStringProvider type itself, not of the instance's class. Only Validate
		/// uses it, to test whether a handle implements that type.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Reports class_ref, so the value is zero once Dispose has run.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed object for a Java handle, typed as IChatStringProvider. transfer
		/// says whether this call takes over the JNI reference, for example TransferLocalRef, or
		/// leaves it with the caller with DoNotTransfer.
		/// </summary>
		public static global::Syravo.Chat.IChatStringProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument of the base constructor call, so a handle of the wrong Java type
		/// throws InvalidCastException before the base object or class_ref exist. The message names
		/// the instance's actual class and the target type; a handle to a java.lang.Integer would
		/// report that class alongside "syravo.chat.ChatStringProvider".
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "syravo.chat.ChatStringProvider"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference first and then lets the base class dispose of the
		/// object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing after deletion means a second Dispose call skips DeleteGlobalRef instead of
			// deleting the same reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Handle is only usable after the base constructor has run with the validated handle, so
		/// the class lookup happens in the body.
		/// </summary>
		public IChatStringProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that ends with the current JNI frame. It is
			// promoted to a global one for the lifetime of this wrapper, and the local copy is
			// freed at once so it does not occupy the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of departmentFieldPrompt. Because it is held
		/// in a static field, the same delegate object is reused for every registration and stays
		/// reachable while native code holds a pointer to it.
		/// </summary>
		static Delegate cb_departmentFieldPrompt;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first call only and returns the cached one afterwards.
		/// _JniMarshal_PP_L is the shape of a JNI method that takes the environment and receiver
		/// pointers and returns an object reference.
		/// </summary>
		static Delegate GetDepartmentFieldPromptHandler ()
		{
			if (cb_departmentFieldPrompt == null)
				cb_departmentFieldPrompt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DepartmentFieldPrompt);
			return cb_departmentFieldPrompt;
		}

		/// <summary>
		/// Entry point that Java calls. It looks up the managed object behind native__this without
		/// taking ownership of that reference, because the caller's JNI frame owns it. It then
		/// calls DepartmentFieldPrompt on that object and returns a new Java string as the method's
		/// result.
		/// </summary>
		static IntPtr n_DepartmentFieldPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DepartmentFieldPrompt ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for this wrapper, where zero means not yet looked up. IDs are found on
		/// class_ref, so they belong to the wrapped object's concrete class.
		/// </summary>
		IntPtr id_departmentFieldPrompt;
		public string DepartmentFieldPrompt ()
		{
			if (id_departmentFieldPrompt == IntPtr.Zero)
				id_departmentFieldPrompt = JNIEnv.GetMethodID (class_ref, "departmentFieldPrompt", "()Ljava/lang/String;");
			// CallObjectMethod returns a local reference to the Java string. TransferLocalRef lets
			// GetString delete that reference after copying the text, so repeated calls do not
			// accumulate local references.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_departmentFieldPrompt), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_emailFieldHint;
#pragma warning disable 0169
		static Delegate GetEmailFieldHintHandler ()
		{
			if (cb_emailFieldHint == null)
				cb_emailFieldHint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EmailFieldHint);
			return cb_emailFieldHint;
		}

		/// <summary>
		/// The managed object found here is whichever peer the runtime maps native__this to. It may
		/// be a user implementation of IChatStringProvider rather than an invoker like this one.
		/// </summary>
		static IntPtr n_EmailFieldHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.EmailFieldHint ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Because this is an instance field, the ID is looked up again for each new wrapper, even
		/// one that wraps an object of the same class.
		/// </summary>
		IntPtr id_emailFieldHint;
		public string EmailFieldHint ()
		{
			// The "()Ljava/lang/String;" signature, with no parameters and a String result, must
			// match the Java declaration exactly, or the lookup here fails before any call is
			// made.
			if (id_emailFieldHint == IntPtr.Zero)
				id_emailFieldHint = JNIEnv.GetMethodID (class_ref, "emailFieldHint", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_emailFieldHint), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_emailFieldPrompt;
#pragma warning disable 0169
		static Delegate GetEmailFieldPromptHandler ()
		{
			if (cb_emailFieldPrompt == null)
				cb_emailFieldPrompt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EmailFieldPrompt);
			return cb_emailFieldPrompt;
		}

		static IntPtr n_EmailFieldPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.EmailFieldPrompt ());
		}
#pragma warning restore 0169

		IntPtr id_emailFieldPrompt;
		/// <summary>
		/// Calls Java emailFieldPrompt(). It differs from EmailFieldHint only in the Java method it
		/// names and the ID field it caches.
		/// </summary>
		public string EmailFieldPrompt ()
		{
			if (id_emailFieldPrompt == IntPtr.Zero)
				id_emailFieldPrompt = JNIEnv.GetMethodID (class_ref, "emailFieldPrompt", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_emailFieldPrompt), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_expectCommentComposerHint;
#pragma warning disable 0169
		static Delegate GetExpectCommentComposerHintHandler ()
		{
			if (cb_expectCommentComposerHint == null)
				cb_expectCommentComposerHint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ExpectCommentComposerHint);
			return cb_expectCommentComposerHint;
		}

		static IntPtr n_ExpectCommentComposerHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ExpectCommentComposerHint ());
		}
#pragma warning restore 0169

		IntPtr id_expectCommentComposerHint;
		/// <summary>
		/// Calls Java expectCommentComposerHint() with no arguments and returns its result as a
		/// .NET string.
		/// </summary>
		public string ExpectCommentComposerHint ()
		{
			if (id_expectCommentComposerHint == IntPtr.Zero)
				id_expectCommentComposerHint = JNIEnv.GetMethodID (class_ref, "expectCommentComposerHint", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_expectCommentComposerHint), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_handoverWelcomeMessage;
#pragma warning disable 0169
		static Delegate GetHandoverWelcomeMessageHandler ()
		{
			if (cb_handoverWelcomeMessage == null)
				cb_handoverWelcomeMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_HandoverWelcomeMessage);
			return cb_handoverWelcomeMessage;
		}

		/// <summary>
		/// The .NET string returned by HandoverWelcomeMessage is copied into a fresh Java string.
		/// That string's local reference becomes the native return value handed back to the Java
		/// caller.
		/// </summary>
		static IntPtr n_HandoverWelcomeMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.HandoverWelcomeMessage ());
		}
#pragma warning restore 0169

		IntPtr id_handoverWelcomeMessage;
		public string HandoverWelcomeMessage ()
		{
			if (id_handoverWelcomeMessage == IntPtr.Zero)
				id_handoverWelcomeMessage = JNIEnv.GetMethodID (class_ref, "handoverWelcomeMessage", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_handoverWelcomeMessage), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_invalidEmailMessage;
#pragma warning disable 0169
		static Delegate GetInvalidEmailMessageHandler ()
		{
			if (cb_invalidEmailMessage == null)
				cb_invalidEmailMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvalidEmailMessage);
			return cb_invalidEmailMessage;
		}

		static IntPtr n_InvalidEmailMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.InvalidEmailMessage ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Set by the first InvalidEmailMessage call on this wrapper and read by every later call.
		/// </summary>
		IntPtr id_invalidEmailMessage;
		public string InvalidEmailMessage ()
		{
			if (id_invalidEmailMessage == IntPtr.Zero)
				id_invalidEmailMessage = JNIEnv.GetMethodID (class_ref, "invalidEmailMessage", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_invalidEmailMessage), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_nameFieldHint;
#pragma warning disable 0169
		static Delegate GetNameFieldHintHandler ()
		{
			if (cb_nameFieldHint == null)
				cb_nameFieldHint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_NameFieldHint);
			return cb_nameFieldHint;
		}

		static IntPtr n_NameFieldHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NameFieldHint ());
		}
#pragma warning restore 0169

		IntPtr id_nameFieldHint;
		/// <summary>
		/// Calls Java nameFieldHint(). Each of the Hint and Prompt pairs for name, email and phone
		/// keeps its own delegate and ID cache.
		/// </summary>
		public string NameFieldHint ()
		{
			if (id_nameFieldHint == IntPtr.Zero)
				id_nameFieldHint = JNIEnv.GetMethodID (class_ref, "nameFieldHint", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_nameFieldHint), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_nameFieldPrompt;
#pragma warning disable 0169
		static Delegate GetNameFieldPromptHandler ()
		{
			if (cb_nameFieldPrompt == null)
				cb_nameFieldPrompt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_NameFieldPrompt);
			return cb_nameFieldPrompt;
		}

		static IntPtr n_NameFieldPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.NameFieldPrompt ());
		}
#pragma warning restore 0169

		IntPtr id_nameFieldPrompt;
		public string NameFieldPrompt ()
		{
			if (id_nameFieldPrompt == IntPtr.Zero)
				id_nameFieldPrompt = JNIEnv.GetMethodID (class_ref, "nameFieldPrompt", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_nameFieldPrompt), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The Java method is spelled offLineFormIntroduction, with a capital L, unlike the
		/// offlineForm methods below. GetMethodID matches names case-sensitively, so this spelling
		/// must stay as it is.
		/// </summary>
		static Delegate cb_offLineFormIntroduction;
#pragma warning disable 0169
		static Delegate GetOffLineFormIntroductionHandler ()
		{
			if (cb_offLineFormIntroduction == null)
				cb_offLineFormIntroduction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OffLineFormIntroduction);
			return cb_offLineFormIntroduction;
		}

		static IntPtr n_OffLineFormIntroduction (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OffLineFormIntroduction ());
		}
#pragma warning restore 0169

		IntPtr id_offLineFormIntroduction;
		public string OffLineFormIntroduction ()
		{
			if (id_offLineFormIntroduction == IntPtr.Zero)
				id_offLineFormIntroduction = JNIEnv.GetMethodID (class_ref, "offLineFormIntroduction", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_offLineFormIntroduction), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_offlineFormCompletionAcknowledgement;
#pragma warning disable 0169
		static Delegate GetOfflineFormCompletionAcknowledgementHandler ()
		{
			if (cb_offlineFormCompletionAcknowledgement == null)
				cb_offlineFormCompletionAcknowledgement = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OfflineFormCompletionAcknowledgement);
			return cb_offlineFormCompletionAcknowledgement;
		}

		static IntPtr n_OfflineFormCompletionAcknowledgement (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OfflineFormCompletionAcknowledgement ());
		}
#pragma warning restore 0169

		IntPtr id_offlineFormCompletionAcknowledgement;
		public string OfflineFormCompletionAcknowledgement ()
		{
			if (id_offlineFormCompletionAcknowledgement == IntPtr.Zero)
				id_offlineFormCompletionAcknowledgement = JNIEnv.GetMethodID (class_ref, "offlineFormCompletionAcknowledgement", "()Ljava/lang/String;");
			// The Java result goes through the same local-reference handoff as every other
			// no-argument method here.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_offlineFormCompletionAcknowledgement), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_offlineFormMessagePrompt;
#pragma warning disable 0169
		static Delegate GetOfflineFormMessagePromptHandler ()
		{
			if (cb_offlineFormMessagePrompt == null)
				cb_offlineFormMessagePrompt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OfflineFormMessagePrompt);
			return cb_offlineFormMessagePrompt;
		}

		static IntPtr n_OfflineFormMessagePrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OfflineFormMessagePrompt ());
		}
#pragma warning restore 0169

		IntPtr id_offlineFormMessagePrompt;
		public string OfflineFormMessagePrompt ()
		{
			if (id_offlineFormMessagePrompt == IntPtr.Zero)
				id_offlineFormMessagePrompt = JNIEnv.GetMethodID (class_ref, "offlineFormMessagePrompt", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_offlineFormMessagePrompt), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_offlineFormWelcomeMessage;
#pragma warning disable 0169
		static Delegate GetOfflineFormWelcomeMessageHandler ()
		{
			if (cb_offlineFormWelcomeMessage == null)
				cb_offlineFormWelcomeMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OfflineFormWelcomeMessage);
			return cb_offlineFormWelcomeMessage;
		}

		static IntPtr n_OfflineFormWelcomeMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the result of OfflineFormWelcomeMessage on the managed peer, converted for
			// JNI.
			return JNIEnv.NewString (__this.OfflineFormWelcomeMessage ());
		}
#pragma warning restore 0169

		IntPtr id_offlineFormWelcomeMessage;
		public string OfflineFormWelcomeMessage ()
		{
			if (id_offlineFormWelcomeMessage == IntPtr.Zero)
				id_offlineFormWelcomeMessage = JNIEnv.GetMethodID (class_ref, "offlineFormWelcomeMessage", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_offlineFormWelcomeMessage), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_offlineMessage;
#pragma warning disable 0169
		static Delegate GetOfflineMessageHandler ()
		{
			if (cb_offlineMessage == null)
				cb_offlineMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_OfflineMessage);
			return cb_offlineMessage;
		}

		static IntPtr n_OfflineMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.OfflineMessage ());
		}
#pragma warning restore 0169

		IntPtr id_offlineMessage;
		/// <summary>
		/// Calls Java offlineMessage(). It is a separate Java method from the four offlineForm
		/// methods above and has its own ID cache.
		/// </summary>
		public string OfflineMessage ()
		{
			if (id_offlineMessage == IntPtr.Zero)
				id_offlineMessage = JNIEnv.GetMethodID (class_ref, "offlineMessage", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_offlineMessage), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_phoneFieldHint;
#pragma warning disable 0169
		static Delegate GetPhoneFieldHintHandler ()
		{
			if (cb_phoneFieldHint == null)
				cb_phoneFieldHint = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PhoneFieldHint);
			return cb_phoneFieldHint;
		}

		static IntPtr n_PhoneFieldHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PhoneFieldHint ());
		}
#pragma warning restore 0169

		IntPtr id_phoneFieldHint;
		public string PhoneFieldHint ()
		{
			if (id_phoneFieldHint == IntPtr.Zero)
				id_phoneFieldHint = JNIEnv.GetMethodID (class_ref, "phoneFieldHint", "()Ljava/lang/String;");
			// Calls phoneFieldHint() through the cached ID on the wrapped Java object.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_phoneFieldHint), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_phoneFieldPrompt;
#pragma warning disable 0169
		static Delegate GetPhoneFieldPromptHandler ()
		{
			if (cb_phoneFieldPrompt == null)
				cb_phoneFieldPrompt = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PhoneFieldPrompt);
			return cb_phoneFieldPrompt;
		}

		static IntPtr n_PhoneFieldPrompt (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PhoneFieldPrompt ());
		}
#pragma warning restore 0169

		IntPtr id_phoneFieldPrompt;
		public string PhoneFieldPrompt ()
		{
			if (id_phoneFieldPrompt == IntPtr.Zero)
				id_phoneFieldPrompt = JNIEnv.GetMethodID (class_ref, "phoneFieldPrompt", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_phoneFieldPrompt), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_preChatFormIntroduction;
#pragma warning disable 0169
		static Delegate GetPreChatFormIntroductionHandler ()
		{
			if (cb_preChatFormIntroduction == null)
				cb_preChatFormIntroduction = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PreChatFormIntroduction);
			return cb_preChatFormIntroduction;
		}

		static IntPtr n_PreChatFormIntroduction (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PreChatFormIntroduction ());
		}
#pragma warning restore 0169

		IntPtr id_preChatFormIntroduction;
		public string PreChatFormIntroduction ()
		{
			if (id_preChatFormIntroduction == IntPtr.Zero)
				id_preChatFormIntroduction = JNIEnv.GetMethodID (class_ref, "preChatFormIntroduction", "()Ljava/lang/String;");
			// Calls Java preChatFormIntroduction() and returns the resulting text.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_preChatFormIntroduction), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_preChatFormWelcomeMessage;
#pragma warning disable 0169
		static Delegate GetPreChatFormWelcomeMessageHandler ()
		{
			if (cb_preChatFormWelcomeMessage == null)
				cb_preChatFormWelcomeMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PreChatFormWelcomeMessage);
			return cb_preChatFormWelcomeMessage;
		}

		static IntPtr n_PreChatFormWelcomeMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PreChatFormWelcomeMessage ());
		}
#pragma warning restore 0169

		IntPtr id_preChatFormWelcomeMessage;
		public string PreChatFormWelcomeMessage ()
		{
			if (id_preChatFormWelcomeMessage == IntPtr.Zero)
				id_preChatFormWelcomeMessage = JNIEnv.GetMethodID (class_ref, "preChatFormWelcomeMessage", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_preChatFormWelcomeMessage), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_preChatResponseAcceptedMessage;
#pragma warning disable 0169
		static Delegate GetPreChatResponseAcceptedMessageHandler ()
		{
			if (cb_preChatResponseAcceptedMessage == null)
				cb_preChatResponseAcceptedMessage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PreChatResponseAcceptedMessage);
			return cb_preChatResponseAcceptedMessage;
		}

		static IntPtr n_PreChatResponseAcceptedMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PreChatResponseAcceptedMessage ());
		}
#pragma warning restore 0169

		IntPtr id_preChatResponseAcceptedMessage;
		public string PreChatResponseAcceptedMessage ()
		{
			if (id_preChatResponseAcceptedMessage == IntPtr.Zero)
				id_preChatResponseAcceptedMessage = JNIEnv.GetMethodID (class_ref, "preChatResponseAcceptedMessage", "()Ljava/lang/String;");
			// Calls Java preChatResponseAcceptedMessage().
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_preChatResponseAcceptedMessage), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// requestTranscript, requestTranscriptEmailText and requestTranscriptText are three
		/// distinct Java methods. Each gets its own delegate, callback and ID field, so renaming
		/// one affects only its own group.
		/// </summary>
		static Delegate cb_requestTranscript;
#pragma warning disable 0169
		static Delegate GetRequestTranscriptHandler ()
		{
			if (cb_requestTranscript == null)
				cb_requestTranscript = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_RequestTranscript);
			return cb_requestTranscript;
		}

		static IntPtr n_RequestTranscript (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RequestTranscript ());
		}
#pragma warning restore 0169

		IntPtr id_requestTranscript;
		public string RequestTranscript ()
		{
			if (id_requestTranscript == IntPtr.Zero)
				id_requestTranscript = JNIEnv.GetMethodID (class_ref, "requestTranscript", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_requestTranscript), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_requestTranscriptEmailText;
#pragma warning disable 0169
		static Delegate GetRequestTranscriptEmailTextHandler ()
		{
			if (cb_requestTranscriptEmailText == null)
				cb_requestTranscriptEmailText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_RequestTranscriptEmailText);
			return cb_requestTranscriptEmailText;
		}

		static IntPtr n_RequestTranscriptEmailText (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RequestTranscriptEmailText ());
		}
#pragma warning restore 0169

		IntPtr id_requestTranscriptEmailText;
		public string RequestTranscriptEmailText ()
		{
			if (id_requestTranscriptEmailText == IntPtr.Zero)
				id_requestTranscriptEmailText = JNIEnv.GetMethodID (class_ref, "requestTranscriptEmailText", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_requestTranscriptEmailText), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_requestTranscriptText;
#pragma warning disable 0169
		static Delegate GetRequestTranscriptTextHandler ()
		{
			if (cb_requestTranscriptText == null)
				cb_requestTranscriptText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_RequestTranscriptText);
			return cb_requestTranscriptText;
		}

		static IntPtr n_RequestTranscriptText (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.RequestTranscriptText ());
		}
#pragma warning restore 0169

		IntPtr id_requestTranscriptText;
		public string RequestTranscriptText ()
		{
			if (id_requestTranscriptText == IntPtr.Zero)
				id_requestTranscriptText = JNIEnv.GetMethodID (class_ref, "requestTranscriptText", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_requestTranscriptText), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The managed name is Skip, and the Java method it binds to is skip.
		/// </summary>
		static Delegate cb_skip;
#pragma warning disable 0169
		static Delegate GetSkipHandler ()
		{
			if (cb_skip == null)
				cb_skip = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Skip);
			return cb_skip;
		}

		static IntPtr n_Skip (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Skip ());
		}
#pragma warning restore 0169

		IntPtr id_skip;
		public string Skip ()
		{
			if (id_skip == IntPtr.Zero)
				id_skip = JNIEnv.GetMethodID (class_ref, "skip", "()Ljava/lang/String;");
			// Calls Java skip(), which returns a String rather than performing an action, as its
			// signature above shows.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_skip), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The field name encodes the Java parameter list, a single java.lang.String, so it stays
		/// distinct from the no-argument methods.
		/// </summary>
		static Delegate cb_transcriptConfirmation_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetTranscriptConfirmation_Ljava_lang_String_Handler ()
		{
			if (cb_transcriptConfirmation_Ljava_lang_String_ == null)
				cb_transcriptConfirmation_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_TranscriptConfirmation_Ljava_lang_String_);
			return cb_transcriptConfirmation_Ljava_lang_String_;
		}

		/// <summary>
		/// Unlike the other callbacks, this one receives a Java string argument. native_p0 is read
		/// with DoNotTransfer because the caller's frame owns it, and the text is copied into p0
		/// before the managed call.
		/// </summary>
		static IntPtr n_TranscriptConfirmation_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TranscriptConfirmation (p0));
		}
#pragma warning restore 0169

		IntPtr id_transcriptConfirmation_Ljava_lang_String_;
		/// <summary>
		/// This is the only method here that passes an argument to Java, so it builds an argument
		/// array instead of calling CallObjectMethod with just the receiver and ID.
		/// </summary>
		public unsafe string TranscriptConfirmation (string p0)
		{
			if (id_transcriptConfirmation_Ljava_lang_String_ == IntPtr.Zero)
				id_transcriptConfirmation_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "transcriptConfirmation", "(Ljava/lang/String;)Ljava/lang/String;");
			// p0 becomes a new local Java string that this method owns for the duration of the
			// call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A one-slot argument array on the stack matches the single String parameter in the
			// signature; it lives only until this method returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			string __rm = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_transcriptConfirmation_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			// The argument reference is deleted only after the call and the result conversion,
			// since Java reads it during the call. The result is held in __rm so it can be
			// returned after this cleanup.
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for the transferString callback; it is built and reused in the same way
		/// as the others.
		/// </summary>
		static Delegate cb_transferString;
#pragma warning disable 0169
		static Delegate GetTransferStringHandler ()
		{
			if (cb_transferString == null)
				cb_transferString = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TransferString);
			return cb_transferString;
		}

		static IntPtr n_TransferString (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.IChatStringProvider __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IChatStringProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TransferString ());
		}
#pragma warning restore 0169

		IntPtr id_transferString;
		/// <summary>
		/// Calls Java transferString() on the wrapped object. Like every no-argument method here,
		/// it relies on class_ref, so it can only be used before Dispose.
		/// </summary>
		public string TransferString ()
		{
			if (id_transferString == IntPtr.Zero)
				id_transferString = JNIEnv.GetMethodID (class_ref, "transferString", "()Ljava/lang/String;");
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_transferString), JniHandleOwnership.TransferLocalRef);
		}

	}
}
