/*
 * Wraps the Java VisitorInfo class, which exposes a visitor's name, email and phone number, and
 * its nested Builder. Reading a property calls the Java getter over JNI and copies the returned
 * Java string into a managed string. Values are set on a Builder from InvokeBuilder: each With
 * call sends a new Java string, returns a Builder wrapper and frees the string, and Build returns
 * the finished VisitorInfo. The n_ methods carry calls the other way, from Java into the managed
 * property or method, using delegates that the Get...Handler methods create once and cache.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	[global::Android.Runtime.RegisterAttribute ("syravo/chat/VisitorInfo", DoNotGenerateAcw=true)]
	public class VisitorInfo : global::Java.Lang.Object {
		/// <summary>
		///   <para>Returns user’s phone number.</para>
		/// </summary>
		/// <returns>
		/// <para><c>String</c> </para>
		/// </returns>
		/// <java-name>getPhoneNumber</java-name>
		public virtual unsafe string PhoneNumber {
			// The third Register argument names the method that supplies the native callback,
			// which is used when a managed subclass overrides this getter.
			[Register ("getPhoneNumber", "()Ljava/lang/String;", "GetGetPhoneNumberHandler")]
			get {
				// TransferLocalRef lets GetString delete the Java local reference after copying
				// the characters, so repeated reads do not pile up references.
				return Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getPhoneNumber.()Ljava/lang/String;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the delegate after the first request, so every later registration reuses it
		/// instead of wrapping n_GetPhoneNumber again.
		/// </summary>
		static Delegate cb_getPhoneNumber;
		/// <summary>
		/// Called from Java. It finds the managed wrapper for the Java object, reads PhoneNumber
		/// (possibly an override), and returns the value as a new Java local string.
		/// </summary>
		static IntPtr n_GetPhoneNumber (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to Java's call frame, so the
			// wrapper must not delete it.
			global::Syravo.Chat.VisitorInfo __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewString (__this.PhoneNumber);
		}

		static Delegate GetGetPhoneNumberHandler ()
		{
			// The delegate is built lazily on the first request; JNINativeWrapper wraps
			// n_GetPhoneNumber so it can be called from native code.
			if (cb_getPhoneNumber == null)
				cb_getPhoneNumber = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPhoneNumber);
			return cb_getPhoneNumber;
		}

		/// <summary>
		///   <para>Returns user’s email.</para>
		/// </summary>
		/// <returns>
		/// <para><c>String</c> </para>
		/// </returns>
		/// <java-name>getEmail</java-name>
		public virtual unsafe string Email {
			[Register ("getEmail", "()Ljava/lang/String;", "GetGetEmailHandler")]
			get {
				// Same path as PhoneNumber: a virtual Java call to getEmail, with the returned
				// local reference copied into a managed string and then deleted.
				return Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getEmail.()Ljava/lang/String;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getEmail;
		static IntPtr n_GetEmail (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.VisitorInfo __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString gives Java a fresh local reference to the managed Email value; Java takes
			// over that reference once this callback returns.
			return global::Android.Runtime.JNIEnv.NewString (__this.Email);
		}

		static Delegate GetGetEmailHandler ()
		{
			if (cb_getEmail == null)
				cb_getEmail = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEmail);
			return cb_getEmail;
		}

		/// <summary>
		///   <para>Returns user’s name.</para>
		/// </summary>
		/// <returns>
		/// <para><c>String</c> </para>
		/// </returns>
		/// <java-name>getName</java-name>
		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				// Reads getName the same way as the other getters, so the three values come from
				// the Java object each time and are not cached in managed code.
				return Android.Runtime.JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getName;
		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.VisitorInfo __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading Name here dispatches to a managed override if one exists, which is how a
			// subclass's value reaches Java.
			return global::Android.Runtime.JNIEnv.NewString (__this.Name);
		}

		static Delegate GetGetNameHandler ()
		{
			// The cast fixes the delegate shape: the JNI environment and the Java this in, a Java
			// reference out.
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetName);
			return cb_getName;
		}

		/// <summary>
		///   <para>Returns VisitorInfo Builder.</para>
		/// </summary>
		/// <returns>
		/// <para><c>VisitorInfo.Builder</c> </para>
		/// </returns>
		/// <java-name>builder</java-name>
		[Register ("builder", "()Lsyravo/chat/VisitorInfo$Builder;", "")]
		public static unsafe global::Syravo.Chat.VisitorInfo.Builder InvokeBuilder ()
		{
			// The static builder() call returns a local reference that GetObject takes over.
			// GetObject reuses a wrapper already registered for that Java object, or otherwise
			// creates one.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (_members.StaticMethods.InvokeObjectMethod ("builder.()Lsyravo/chat/VisitorInfo$Builder;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		///   <para>Creates VisitorInfo.Builder with fields from an existing VisitorInfo.</para>
		/// </summary>
		/// <returns>
		/// <para><c>VisitorInfo.Builder</c> </para>
		/// </returns>
		/// <param name="visitorInfo">
		///   <para><c>VisitorInfo</c> </para>
		/// </param>
		/// <java-name>builder</java-name>
		[Register ("builder", "(Lsyravo/chat/VisitorInfo;)Lsyravo/chat/VisitorInfo$Builder;", "")]
		public static unsafe global::Syravo.Chat.VisitorInfo.Builder InvokeBuilder (global::Syravo.Chat.VisitorInfo visitorInfo)
		{
			// This signature selects the builder overload that takes an existing VisitorInfo, as
			// opposed to the one with no arguments above.
			const string __id = "builder.(Lsyravo/chat/VisitorInfo;)Lsyravo/chat/VisitorInfo$Builder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null visitorInfo is sent as a zero handle, which is Java null.
				__args [0] = new JniArgumentValue ((object) visitorInfo == null ? IntPtr.Zero : ((global::Java.Lang.Object) visitorInfo).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps visitorInfo reachable until after the Java call, so its handle stays valid
				// throughout.
				GC.KeepAlive (visitorInfo);
			}
		}

		/// <summary>
		/// Shared by all VisitorInfo wrappers; it identifies the Java class whose getters and
		/// static builder methods are called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/VisitorInfo", typeof (global::Syravo.Chat.VisitorInfo));

		internal static IntPtr class_ref {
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
		/// Used by the runtime to wrap a Java VisitorInfo, such as one returned from Builder.Build.
		/// </summary>
		protected VisitorInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		///   <para>Class VisitorInfo.Builder, builds a VisitorInfo instance.</para>
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("syravo/chat/VisitorInfo$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			///   <para>Sets visitor’s email.</para>
			/// </summary>
			/// <returns>
			/// <para><c>VisitorInfo.Builder</c> </para>
			/// </returns>
			/// <param name="email">
			///   <para><c>String</c> </para>
			/// </param>
			/// <java-name>withEmail</java-name>
			[Register ("withEmail", "(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", "GetWithEmail_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.VisitorInfo.Builder WithEmail (string email)
			{
				// Copies the managed email into a new Java string whose local reference this
				// method owns and must release.
				IntPtr native_email = Android.Runtime.JNIEnv.NewString (email);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_email);
					// The call returns a Builder so calls can chain. If Java returns the same
					// builder object, GetObject gives back the wrapper already registered for it.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withEmail.(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// This runs even if the call throws, so the Java string's local reference is
					// always freed; JNI limits how many local references a native frame can hold.
					JNIEnv.DeleteLocalRef (native_email);
				}
			}

			static Delegate cb_withEmail_Ljava_lang_String_;
			static IntPtr n_WithEmail_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_email)
			{
				global::Syravo.Chat.VisitorInfo.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the Java argument without deleting it, because the Java caller still owns
				// that reference.
				string email = Android.Runtime.JNIEnv.GetString (native_email, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle gives Java a new local reference to the returned builder and
				// leaves the managed wrapper's own reference untouched.
				return JNIEnv.ToLocalJniHandle (__this.WithEmail (email));
			}

			static Delegate GetWithEmail_Ljava_lang_String_Handler ()
			{
				if (cb_withEmail_Ljava_lang_String_ == null)
					cb_withEmail_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEmail_Ljava_lang_String_);
				return cb_withEmail_Ljava_lang_String_;
			}

			/// <summary>
			///   <para>Sets visitor’s name.</para>
			/// </summary>
			/// <returns>
			/// <para><c>VisitorInfo.Builder</c> </para>
			/// </returns>
			/// <param name="name">
			///   <para><c>String</c> </para>
			/// </param>
			/// <java-name>withName</java-name>
			[Register ("withName", "(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", "GetWithName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.VisitorInfo.Builder WithName (string name)
			{
				IntPtr native_name = Android.Runtime.JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Same round trip as WithEmail: the name is sent as a temporary Java string,
					// and the builder Java returns is wrapped.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withName.(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			static Delegate cb_withName_Ljava_lang_String_;
			static IntPtr n_WithName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_name)
			{
				global::Syravo.Chat.VisitorInfo.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// A null Java string here becomes a null managed name before WithName is called.
				string name = Android.Runtime.JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.WithName (name));
			}

			static Delegate GetWithName_Ljava_lang_String_Handler ()
			{
				if (cb_withName_Ljava_lang_String_ == null)
					cb_withName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithName_Ljava_lang_String_);
				return cb_withName_Ljava_lang_String_;
			}

			/// <summary>
			///   <para>Sets visitor’s phone number.</para>
			/// </summary>
			/// <returns>
			/// <para><c>VisitorInfo.Builder</c> </para>
			/// </returns>
			/// <param name="phoneNumber">
			///   <para><c>String</c> </para>
			/// </param>
			/// <java-name>withPhoneNumber</java-name>
			[Register ("withPhoneNumber", "(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", "GetWithPhoneNumber_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Chat.VisitorInfo.Builder WithPhoneNumber (string phoneNumber)
			{
				IntPtr native_phoneNumber = Android.Runtime.JNIEnv.NewString (phoneNumber);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_phoneNumber);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("withPhoneNumber.(Ljava/lang/String;)Lsyravo/chat/VisitorInfo$Builder;", this, __args);
					// The returned reference is taken over by the wrapper, so no separate delete
					// of it is needed.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_phoneNumber);
				}
			}

			static Delegate cb_withPhoneNumber_Ljava_lang_String_;
			static IntPtr n_WithPhoneNumber_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_phoneNumber)
			{
				global::Syravo.Chat.VisitorInfo.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string phoneNumber = Android.Runtime.JNIEnv.GetString (native_phoneNumber, JniHandleOwnership.DoNotTransfer);
				// The builder returned by a possible managed override goes back to Java as a local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.WithPhoneNumber (phoneNumber));
			}

			static Delegate GetWithPhoneNumber_Ljava_lang_String_Handler ()
			{
				if (cb_withPhoneNumber_Ljava_lang_String_ == null)
					cb_withPhoneNumber_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithPhoneNumber_Ljava_lang_String_);
				return cb_withPhoneNumber_Ljava_lang_String_;
			}

			/// <summary>
			///   <para>Build a new VisitorInfo instance.</para>
			/// </summary>
			/// <returns>
			/// <para><c>VisitorInfo</c> </para>
			/// </returns>
			/// <java-name>build</java-name>
			[Register ("build", "()Lsyravo/chat/VisitorInfo;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Chat.VisitorInfo Build ()
			{
				// Build takes no arguments, so no argument array or KeepAlive is needed; only the
				// returned VisitorInfo reference is taken over.
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo> (_members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lsyravo/chat/VisitorInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_build;
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Syravo.Chat.VisitorInfo.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorInfo.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The VisitorInfo from a managed Build override goes back to Java as a fresh local
				// reference.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// The nested class has its own peer members, keyed by the JNI name with '$', so
			/// Builder method lookups resolve against the Java Builder class and not against
			/// VisitorInfo.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/VisitorInfo$Builder", typeof (global::Syravo.Chat.VisitorInfo.Builder));

			internal static IntPtr class_ref {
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
			/// Used by the runtime to wrap Java builders, such as those returned from InvokeBuilder
			/// and the With methods.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}
}
