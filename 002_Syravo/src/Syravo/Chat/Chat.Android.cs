/*
 * Wraps Java classes from a chat package so managed code can call them through JNI: a class of
 * build constants, a configuration class that reports a list of nested configurations, and that
 * configuration's fluent builder. Each wrapper keeps a static JniPeerMembers table keyed by its
 * Java class name. Every managed call looks up its Java method by a name-plus-signature string,
 * packs the arguments into a stack-allocated JniArgumentValue array, invokes the method, and wraps
 * the returned local reference in a managed peer. Overridable members also carry a cached delegate
 * and a static n_ callback, so Java can call back into a managed subclass. The usual order is
 * InvokeBuilder, then any With... calls, then Build. The build values are C# consts, so each
 * assembly that reads them gets the value copied in when it is compiled, and the value does not
 * follow the Java class at run time.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("syravo/chat/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = (bool) false;
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "syravo.chat";
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;
		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = (string) "3.2.0";
		/// <summary>
		/// Raw JNI handle of the Java class, read from the _members table. Because the getter reads
		/// that static field, the type's static initialization has run before the handle is
		/// returned.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this type's own member table, so method and constructor
		/// lookups resolve against the Java BuildConfig class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, names the Java class and managed type this wrapper was
		/// written for, so the base class can compare an instance's real type against them.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered in _members, which is BuildConfig itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer decides whether this wrapper takes
		/// over the given reference and releases it later, or leaves it with the caller.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.chat']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor that takes no arguments and returns void.
			const string __id = "()V";
			// A nonzero handle means a Java object is already attached to this peer, so a second
			// Java object must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			// Creates the Java object for the runtime type, which may be a managed subclass rather
			// than BuildConfig itself. The new object comes back as a local reference.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// SetHandle takes ownership of that local reference, so this constructor does not
			// delete it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the new object. It comes after SetHandle so that this
			// peer already holds the handle the call uses.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// One table per wrapper type, bound to the slash-form JNI class name. Every member above
		/// reads the class handle and method lookups from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/BuildConfig", typeof (BuildConfig));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']"
	[global::Android.Runtime.Register ("syravo/chat/ChatConfiguration", DoNotGenerateAcw=true)]
	public class ChatConfiguration : global::Java.Lang.Object, global::Syravo.Configurations.IConfiguration, global::Java.IO.ISerializable {
		/// <summary>
		/// JNI class handle for ChatConfiguration. It follows the same pattern as BuildConfig: each
		/// wrapper type reads from its own _members table, not from a shared one.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base class at the ChatConfiguration member table. This matters for
			// virtual calls such as getConfigurations.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The Java class this wrapper was written for. The base class compares an instance's
			// real class against it.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type paired with ThresholdClass. A managed subclass of ChatConfiguration
			// will differ from it.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor is protected, so outside managed code gets instances from Build,
		/// from Java, or by wrapping a reference in a subclass. It does not create a new Java
		/// object.
		/// </summary>
		protected ChatConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached marshaling delegate for the getConfigurations callback. It stays null until
		/// GetGetConfigurationsHandler first runs.
		/// </summary>
		static Delegate cb_getConfigurations;
#pragma warning disable 0169
		static Delegate GetGetConfigurationsHandler ()
		{
			// The delegate is built on the first request and then reused, so types that never need
			// the callback never allocate it.
			if (cb_getConfigurations == null)
				cb_getConfigurations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConfigurations);
			return cb_getConfigurations;
		}

		/// <summary>
		/// Java reaches this method when getConfigurations runs on a Java object backed by a
		/// managed instance.
		/// </summary>
		static IntPtr n_GetConfigurations (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for Java's this. DoNotTransfer is used because the reference
			// belongs to the JNI call frame, not to the wrapper.
			global::Syravo.Chat.ChatConfiguration __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list to a Java list and returns a new local reference, which
			// becomes the Java method's return value.
			return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.ToLocalJniHandle (__this.Configurations);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read calls Java's getConfigurations again and wraps the java.util.List it returns.
		/// Nothing is cached on the managed side, so two reads can return two different wrappers.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> Configurations {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='getConfigurations' and count(parameter)=0]"
			[Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler")]
			get {
				// The virtual invocation dispatches through Java, so a Java subclass that
				// overrides getConfigurations is used. TransferLocalRef hands the returned
				// reference to the JavaList wrapper to own.
				return global::Android.Runtime.JavaList<global::Syravo.Configurations.IConfiguration>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getConfigurations.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='builder' and count(parameter)=0]"
		[Register ("builder", "()Lsyravo/chat/ChatConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Chat.ChatConfiguration.Builder InvokeBuilder ()
		{
			// Calls the static Java builder() with a null argument pointer, because it has no
			// parameters, and wraps the Builder it returns. The wrapper takes ownership of the
			// local reference.
			return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (_members.StaticMethods.InvokeObjectMethod ("builder.()Lsyravo/chat/ChatConfiguration$Builder;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration']/method[@name='builder' and count(parameter)=1 and parameter[1][@type='syravo.chat.ChatConfiguration']]"
		[Register ("builder", "(Lsyravo/chat/ChatConfiguration;)Lsyravo/chat/ChatConfiguration$Builder;", "")]
		public static unsafe global::Syravo.Chat.ChatConfiguration.Builder InvokeBuilder (global::Syravo.Chat.ChatConfiguration chatConfiguration)
		{
			// Overload that starts a builder from an existing configuration. The lookup key joins
			// the method name and its JNI signature with a dot.
			const string __id = "builder.(Lsyravo/chat/ChatConfiguration;)Lsyravo/chat/ChatConfiguration$Builder;";
			try {
				// Space for one argument on the stack. It is freed when the method returns, so it
				// is only valid during the call below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null chatConfiguration is sent to Java as a null reference. Only the handle
				// crosses to Java, not the managed wrapper.
				__args [0] = new JniArgumentValue (chatConfiguration == null ? IntPtr.Zero : ((global::Java.Lang.Object) chatConfiguration).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the wrapper reachable until the Java call has returned, so its handle
				// cannot be released while __args still refers to it.
				GC.KeepAlive (chatConfiguration);
			}
		}

		/// <summary>
		/// Member table for ChatConfiguration. The nested Builder below keeps a separate table for
		/// its own Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatConfiguration", typeof (ChatConfiguration));
		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']"
		[global::Android.Runtime.Register ("syravo/chat/ChatConfiguration$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Builder wraps the nested Java class ChatConfiguration$Builder, where the dollar sign
			/// is the JNI form of a nested class name. Its handle comes from Builder's own
			/// _members, not from the outer class.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns Builder's own member table, so the With... and build lookups resolve on
				// the nested Java class.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// The Java class of the builder, used by the base class to compare against an
				// instance's real type.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// The managed Builder type registered with _members.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder reference. Builders are normally obtained from
			/// InvokeBuilder rather than constructed directly.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Cached callback delegate for build. It stays null until the handler method below
			/// first runs.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on Build names this method. It creates the native callback
			/// delegate the first time it is needed.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Java enters here when build runs on a builder whose managed peer overrides Build.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// Looks up the managed builder without taking ownership of the JNI frame's
				// reference.
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the managed result as a new local reference to its Java object. That
				// reference becomes build's Java return value.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/chat/ChatConfiguration;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration Build ()
			{
				// Method name and JNI signature, joined with a dot, form the lookup key.
				const string __id = "build.()Lsyravo/chat/ChatConfiguration;";
				try {
					// Passes no arguments. The virtual dispatch means a Java override of build is
					// honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the resulting ChatConfiguration and takes ownership of the returned
					// local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached callback delegate for withAgentAvailabilityEnabled.
			/// </summary>
			static Delegate cb_withAgentAvailabilityEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on first use. Its Func type matches the callback's parameters:
			/// environment pointer, this handle, the bool, and the returned handle.
			/// </summary>
			static Delegate GetWithAgentAvailabilityEnabled_ZHandler ()
			{
				if (cb_withAgentAvailabilityEnabled_Z == null)
					cb_withAgentAvailabilityEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithAgentAvailabilityEnabled_Z);
				return cb_withAgentAvailabilityEnabled_Z;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithAgentAvailabilityEnabled. The
			/// bool arrives already converted from jboolean.
			/// </summary>
			static IntPtr n_WithAgentAvailabilityEnabled_Z (IntPtr jnienv, IntPtr native__this, bool agentAvailabilityEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Hands the builder returned by the managed override back to Java as a local
				// reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithAgentAvailabilityEnabled (agentAvailabilityEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withAgentAvailabilityEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withAgentAvailabilityEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithAgentAvailabilityEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithAgentAvailabilityEnabled (bool agentAvailabilityEnabled)
			{
				// The Z in the signature is JNI's code for a boolean parameter.
				const string __id = "withAgentAvailabilityEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is stored as a JNI boolean, which matches Z in the signature.
					__args [0] = new JniArgumentValue (agentAvailabilityEnabled);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the builder that Java returns, which allows chained calls. Whether it
					// is the same Java object as this is decided on the Java side.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached callback delegate for withChatMenuActions, whose parameter is a Java array.
			/// </summary>
			static Delegate cb_withChatMenuActions_arrayLsyravo_chat_ChatMenuAction_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the callback delegate on first use. The middle IntPtr in its Func type is the
			/// Java array handle.
			/// </summary>
			static Delegate GetWithChatMenuActions_arrayLsyravo_chat_ChatMenuAction_Handler ()
			{
				if (cb_withChatMenuActions_arrayLsyravo_chat_ChatMenuAction_ == null)
					cb_withChatMenuActions_arrayLsyravo_chat_ChatMenuAction_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithChatMenuActions_arrayLsyravo_chat_ChatMenuAction_);
				return cb_withChatMenuActions_arrayLsyravo_chat_ChatMenuAction_;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithChatMenuActions.
			/// </summary>
			static IntPtr n_WithChatMenuActions_arrayLsyravo_chat_ChatMenuAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_chatMenuActions)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the Java array into a new managed ChatMenuAction array. DoNotTransfer
				// leaves the array reference with Java.
				global::Syravo.Chat.ChatMenuAction[] chatMenuActions = (global::Syravo.Chat.ChatMenuAction[]) JNIEnv.GetArray (native_chatMenuActions, JniHandleOwnership.DoNotTransfer, typeof (global::Syravo.Chat.ChatMenuAction));
				var __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithChatMenuActions (chatMenuActions));
				// Copies any changes the managed override made back into the Java array, so the
				// Java caller sees them. This step is skipped when the array came out as null.
				if (chatMenuActions != null)
					JNIEnv.CopyArray (chatMenuActions, native_chatMenuActions);
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withChatMenuActions' and count(parameter)=1 and parameter[1][@type='syravo.chat.ChatMenuAction[]']]"
			[Register ("withChatMenuActions", "([Lsyravo/chat/ChatMenuAction;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithChatMenuActions_arrayLsyravo_chat_ChatMenuAction_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithChatMenuActions (params global::Syravo.Chat.ChatMenuAction[] chatMenuActions)
			{
				const string __id = "withChatMenuActions.([Lsyravo/chat/ChatMenuAction;)Lsyravo/chat/ChatConfiguration$Builder;";
				// Makes a Java array from the managed params array before the call. The handle is
				// a local reference that this method must release.
				IntPtr native_chatMenuActions = JNIEnv.NewArray (chatMenuActions);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Only the array handle is passed, so Java works on its own array, not on the
					// managed one.
					__args [0] = new JniArgumentValue (native_chatMenuActions);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder and takes ownership of its local reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Copy-back and cleanup run only when a managed array was supplied. They sit
					// in finally, so they also run when the Java call throws.
					if (chatMenuActions != null) {
						// Copies elements back from the Java array, so any changes Java made to
						// the array appear in the caller's managed array.
						JNIEnv.CopyArray (native_chatMenuActions, chatMenuActions);
						// Releases the temporary array's local reference. Leaving it would use up
						// the JNI local-reference table across many calls.
						JNIEnv.DeleteLocalRef (native_chatMenuActions);
					}
					// Keeps the managed array alive until the copy-back has finished.
					GC.KeepAlive (chatMenuActions);
				}
			}

			/// <summary>
			/// Cached callback delegate for withDepartmentFieldStatus.
			/// </summary>
			static Delegate cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate on first use. The status travels as a Java object handle.
			/// </summary>
			static Delegate GetWithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithDepartmentFieldStatus.
			/// </summary>
			static IntPtr n_WithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the incoming status object without taking ownership. A null handle gives a
				// null status.
				global::Syravo.Chat.PreChatFormFieldStatus status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				// Passes the builder returned by the managed override back to Java as a local
				// reference.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithDepartmentFieldStatus (status));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withDepartmentFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withDepartmentFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithDepartmentFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithDepartmentFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus status)
			{
				// Lookup key for withDepartmentFieldStatus, which takes a PreChatFormFieldStatus
				// object.
				const string __id = "withDepartmentFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null status is sent to Java as a null reference. Otherwise the wrapper's
					// handle is sent.
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the returned builder for chaining and takes ownership of its
					// reference.
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the status wrapper alive until Java has used its handle.
					GC.KeepAlive (status);
				}
			}

			/// <summary>
			/// Cached callback delegate for withEmailFieldStatus. It follows the same pattern as
			/// the department field.
			/// </summary>
			static Delegate cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithEmailFieldStatus. It wraps
			/// both handles without taking ownership.
			/// </summary>
			static IntPtr n_WithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.PreChatFormFieldStatus status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithEmailFieldStatus (status));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withEmailFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withEmailFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithEmailFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithEmailFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus status)
			{
				// Lookup key for withEmailFieldStatus.
				const string __id = "withEmailFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null maps to a Java null reference. Otherwise the status wrapper's handle is
					// passed.
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status reachable until the invocation has returned.
					GC.KeepAlive (status);
				}
			}

			/// <summary>
			/// Cached callback delegate for withNameFieldStatus.
			/// </summary>
			static Delegate cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithNameFieldStatus.
			/// </summary>
			static IntPtr n_WithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.PreChatFormFieldStatus status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithNameFieldStatus (status));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withNameFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withNameFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithNameFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithNameFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus status)
			{
				// Lookup key for withNameFieldStatus.
				const string __id = "withNameFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passes the status handle, or a Java null reference when status is null.
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status reachable for the length of the Java call.
					GC.KeepAlive (status);
				}
			}

			/// <summary>
			/// Cached callback delegate for withOfflineFormEnabled.
			/// </summary>
			static Delegate cb_withOfflineFormEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithOfflineFormEnabled_ZHandler ()
			{
				if (cb_withOfflineFormEnabled_Z == null)
					cb_withOfflineFormEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithOfflineFormEnabled_Z);
				return cb_withOfflineFormEnabled_Z;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithOfflineFormEnabled.
			/// </summary>
			static IntPtr n_WithOfflineFormEnabled_Z (IntPtr jnienv, IntPtr native__this, bool offlineFormEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithOfflineFormEnabled (offlineFormEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withOfflineFormEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withOfflineFormEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithOfflineFormEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithOfflineFormEnabled (bool offlineFormEnabled)
			{
				// Lookup key for withOfflineFormEnabled. Its boolean parameter is coded as Z.
				const string __id = "withOfflineFormEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The flag is passed by value, so no GC.KeepAlive is needed, unlike the object
					// arguments.
					__args [0] = new JniArgumentValue (offlineFormEnabled);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached callback delegate for withPhoneFieldStatus.
			/// </summary>
			static Delegate cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
#pragma warning disable 0169
			static Delegate GetWithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler ()
			{
				if (cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ == null)
					cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_WithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_);
				return cb_withPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithPhoneFieldStatus.
			/// </summary>
			static IntPtr n_WithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_ (IntPtr jnienv, IntPtr native__this, IntPtr native_status)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Syravo.Chat.PreChatFormFieldStatus status = global::Java.Lang.Object.GetObject<global::Syravo.Chat.PreChatFormFieldStatus> (native_status, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithPhoneFieldStatus (status));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withPhoneFieldStatus' and count(parameter)=1 and parameter[1][@type='syravo.chat.PreChatFormFieldStatus']]"
			[Register ("withPhoneFieldStatus", "(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithPhoneFieldStatus_Lsyravo_chat_PreChatFormFieldStatus_Handler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithPhoneFieldStatus (global::Syravo.Chat.PreChatFormFieldStatus status)
			{
				// Lookup key for withPhoneFieldStatus.
				const string __id = "withPhoneFieldStatus.(Lsyravo/chat/PreChatFormFieldStatus;)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Sends null as a Java null reference. Otherwise the status wrapper's handle
					// is sent.
					__args [0] = new JniArgumentValue (status == null ? IntPtr.Zero : ((global::Java.Lang.Object) status).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps status reachable until Java returns.
					GC.KeepAlive (status);
				}
			}

			/// <summary>
			/// Cached callback delegate for withPreChatFormEnabled.
			/// </summary>
			static Delegate cb_withPreChatFormEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithPreChatFormEnabled_ZHandler ()
			{
				if (cb_withPreChatFormEnabled_Z == null)
					cb_withPreChatFormEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithPreChatFormEnabled_Z);
				return cb_withPreChatFormEnabled_Z;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithPreChatFormEnabled.
			/// </summary>
			static IntPtr n_WithPreChatFormEnabled_Z (IntPtr jnienv, IntPtr native__this, bool preChatFormEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithPreChatFormEnabled (preChatFormEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withPreChatFormEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withPreChatFormEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithPreChatFormEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithPreChatFormEnabled (bool preChatFormEnabled)
			{
				// Lookup key for withPreChatFormEnabled.
				const string __id = "withPreChatFormEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the flag as a JNI boolean.
					__args [0] = new JniArgumentValue (preChatFormEnabled);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Cached callback delegate for withTranscriptEnabled.
			/// </summary>
			static Delegate cb_withTranscriptEnabled_Z;
#pragma warning disable 0169
			static Delegate GetWithTranscriptEnabled_ZHandler ()
			{
				if (cb_withTranscriptEnabled_Z == null)
					cb_withTranscriptEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_WithTranscriptEnabled_Z);
				return cb_withTranscriptEnabled_Z;
			}

			/// <summary>
			/// Java calls this when a managed subclass overrides WithTranscriptEnabled.
			/// </summary>
			static IntPtr n_WithTranscriptEnabled_Z (IntPtr jnienv, IntPtr native__this, bool transcriptEnabled)
			{
				global::Syravo.Chat.ChatConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.WithTranscriptEnabled (transcriptEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/class[@name='ChatConfiguration.Builder']/method[@name='withTranscriptEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("withTranscriptEnabled", "(Z)Lsyravo/chat/ChatConfiguration$Builder;", "GetWithTranscriptEnabled_ZHandler")]
			public virtual unsafe global::Syravo.Chat.ChatConfiguration.Builder WithTranscriptEnabled (bool transcriptEnabled)
			{
				// Lookup key for withTranscriptEnabled.
				const string __id = "withTranscriptEnabled.(Z)Lsyravo/chat/ChatConfiguration$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Packs the flag as a JNI boolean, the only argument in the one-slot array.
					__args [0] = new JniArgumentValue (transcriptEnabled);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Chat.ChatConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Builder's own member table, bound to the nested Java class name. Every Builder
			/// member above resolves through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatConfiguration$Builder", typeof (Builder));
		}
	}
}
