/*
 * Wraps a Java class and its two nested builder classes so that managed code can call them, and so
 * that managed subclasses can be called from Java. Managed-to-Java calls look up each Java method
 * by its "name.signature" key in a per-class JniPeerMembers table. They then invoke it on the Java
 * object and convert arguments and results between JNI handles and managed objects.
 * Java-to-managed calls go the other way: each Register attribute names a static handler getter
 * that lazily builds a marshaling delegate around an n_ callback, which finds the managed peer and
 * forwards to the virtual member. Build on either builder yields a MediaIntent, which can be
 * opened against an Activity or written to a Parcel.
 */
namespace Syravo.Belvedere
{
	/// <summary>
	/// DoNotGenerateAcw = true binds this managed type to the named Java class without emitting a
	/// Java callable wrapper, because the Java class is expected to exist already. The name must
	/// match the Java class exactly, or type lookup fails when _members is first used.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/belvedere/MediaIntent", DoNotGenerateAcw = true)]
	public class MediaIntent : global::Java.Lang.Object, global::Android.OS.IParcelable
	{
		/// <summary>
		/// Cached marshaling delegates, one for each overridable Java method of this class. Each
		/// starts null and is filled on first request by its matching Get...Handler method, then
		/// reused by every instance because the field is static.
		/// </summary>
		static global::System.Delegate cb_getIntent;
		static global::System.Delegate cb_isAvailable;
		static global::System.Delegate cb_getPermission;
		static global::System.Delegate cb_getTarget;
		static global::System.Delegate cb_describeContents;
		static global::System.Delegate cb_open_Landroid_app_Activity_;
		static global::System.Delegate cb_writeToParcel_Landroid_os_Parcel_I;

		/// <summary>
		/// Lookup table shared by every member below. It resolves the Java class from this name and
		/// caches method and field IDs, keyed by strings of the form "method.(args)return". A key
		/// that does not match the Java signature is only detected when that member is first
		/// called.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/belvedere/MediaIntent", typeof (MediaIntent));

		/// <summary>
		/// Reads the Java static field CREATOR, which Parcelable classes expose so that Android can
		/// rebuild instances from a Parcel.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// The field key is the field name, a dot, and its JNI type signature, here the
				// Parcelable$Creator interface.
				var __v = _members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;");
				// TransferLocalRef hands the local reference returned by the field read to the
				// wrapper, which releases it, so the caller has nothing to free.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw JNI handle of the resolved Java class, taken from the same _members table that all
		/// calls use.
		/// </summary>
		internal static global::System.IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object reference; transfer states whether this wrapper takes over
		/// ownership of that handle. No public constructor is shown, so managed code gets instances
		/// from Java, for example from a builder's Build.
		/// </summary>
		protected MediaIntent (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Named as the connector in the Register attribute on the Intent getter. The runtime calls
		/// it when it registers native methods for a managed subclass, and it creates the delegate
		/// only once.
		/// </summary>
		static global::System.Delegate GetGetIntentHandler ()
		{
			if (cb_getIntent == null)
				cb_getIntent = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetIntent));
			return cb_getIntent;
		}

		/// <summary>
		/// Entry point for Java calls to getIntent on a managed subclass. DoNotTransfer is used
		/// because the this reference belongs to the JNI caller and must not be released here.
		/// </summary>
		static global::System.IntPtr n_GetIntent (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a new local reference that Java receives as the method
			// result, so the managed Intent wrapper keeps its own handle.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Intent);
		}

		/// <summary>
		/// Virtual so that a managed subclass can override it. Java calls then reach the override
		/// through n_GetIntent, while the base getter below calls the Java method.
		/// </summary>
		public virtual unsafe global::Android.Content.Intent Intent {
			[global::Android.Runtime.Register ("getIntent", "()Landroid/content/Intent;", "GetGetIntentHandler")]
			get {
				// No arguments are passed, so null is given for the argument pointer; the key must
				// match the Java method name and signature exactly.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getIntent.()Landroid/content/Intent;", this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for isAvailable; it builds its delegate once and returns the cached one on
		/// later calls.
		/// </summary>
		static global::System.Delegate GetIsAvailableHandler ()
		{
			if (cb_isAvailable == null)
				cb_isAvailable = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsAvailable));
			return cb_isAvailable;
		}

		/// <summary>
		/// Java boolean results marshal directly as bool, so no handle conversion is needed on the
		/// way back.
		/// </summary>
		static bool n_IsAvailable (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.IsAvailable;
		}

		/// <summary>
		/// Returns the Java method's boolean result unchanged; the Java side decides what
		/// "available" means.
		/// </summary>
		public virtual unsafe bool IsAvailable {
			[global::Android.Runtime.Register ("isAvailable", "()Z", "GetIsAvailableHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isAvailable.()Z", this, null);
			}
		}

		/// <summary>
		/// Connector for getPermission, following the same lazy-cache pattern as the other
		/// handlers.
		/// </summary>
		static global::System.Delegate GetGetPermissionHandler ()
		{
			if (cb_getPermission == null)
				cb_getPermission = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPermission));
			return cb_getPermission;
		}

		/// <summary>
		/// Converts the managed string from the override into a new Java string local reference,
		/// which Java receives as the return value.
		/// </summary>
		static global::System.IntPtr n_GetPermission (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewString (__this.Permission);
		}

		/// <summary>
		/// The permission is read from Java on every access; it is not cached on the managed side.
		/// </summary>
		public virtual unsafe string Permission {
			[global::Android.Runtime.Register ("getPermission", "()Ljava/lang/String;", "GetGetPermissionHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPermission.()Ljava/lang/String;", this, null);
				// GetString copies the Java string into a managed string and, because of
				// TransferLocalRef, deletes the local reference afterwards.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getTarget; int results need no wrapping, so the delegate uses the
		/// _JniMarshal_PP_I shape.
		/// </summary>
		static global::System.Delegate GetGetTargetHandler ()
		{
			if (cb_getTarget == null)
				cb_getTarget = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetTarget));
			return cb_getTarget;
		}

		static int n_GetTarget (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.Target;
		}

		/// <summary>
		/// Returns the Java int as is; no range or meaning is checked on the managed side.
		/// </summary>
		public virtual unsafe int Target {
			[global::Android.Runtime.Register ("getTarget", "()I", "GetGetTargetHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getTarget.()I", this, null);
			}
		}

		/// <summary>
		/// Connector for describeContents, part of the Parcelable contract that this class
		/// implements.
		/// </summary>
		static global::System.Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_DescribeContents));
			return cb_describeContents;
		}

		static int n_DescribeContents (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.DescribeContents ();
		}

		/// <summary>
		/// Part of the Parcelable interface; the returned bit mask comes straight from the Java
		/// implementation.
		/// </summary>
		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("describeContents.()I", this, null);
		}

		static global::System.Delegate GetOpen_Landroid_app_Activity_Handler ()
		{
			if (cb_open_Landroid_app_Activity_ == null)
				cb_open_Landroid_app_Activity_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Open_Landroid_app_Activity_));
			return cb_open_Landroid_app_Activity_;
		}

		/// <summary>
		/// Java-to-managed bridge for open. Both the receiver and the Activity are looked up with
		/// DoNotTransfer because the caller still owns those references.
		/// </summary>
		static void n_Open_Landroid_app_Activity_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_activity)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Open (activity);
		}

		/// <summary>
		/// Forwards to the Java open method with the given Activity.
		/// </summary>
		[global::Android.Runtime.Register ("open", "(Landroid/app/Activity;)V", "GetOpen_Landroid_app_Activity_Handler")]
		public virtual unsafe void Open (global::Android.App.Activity activity)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Activity is passed as a zero handle, which Java sees as null; no check is
				// made here.
				__args [0] = new global::Java.Interop.JniArgumentValue ((activity == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("open.(Landroid/app/Activity;)V", this, __args);
			} finally {
				// Keeps the managed Activity wrapper reachable until the Java call has returned,
				// so its handle cannot be collected while Java is still using it.
				global::System.GC.KeepAlive (activity);
			}
		}

		static global::System.Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_V (n_WriteToParcel_Landroid_os_Parcel_I));
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Bridge for writeToParcel; the Parcel wrapper does not take ownership of the caller's
		/// reference.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_dest, int native_flags)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The raw int is cast to the flags enum; a bit combination without a named member is
			// carried through unchanged, as C# enum casts do not validate.
			var flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			__this.WriteToParcel (dest, flags);
		}

		/// <summary>
		/// Serialises this object into the given Parcel through the Java implementation; the flags
		/// go to Java as their underlying int.
		/// </summary>
		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null Parcel becomes a zero handle, that is Java null, and is passed on without
				// a check.
				__args [0] = new global::Java.Interop.JniArgumentValue ((dest == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
			} finally {
				// Only dest needs KeepAlive, because flags is a plain value copied into the
				// argument array.
				global::System.GC.KeepAlive (dest);
			}
		}

		/// <summary>
		/// Peer for the nested Java class MediaIntent$DocumentIntentBuilder. It has its own member
		/// table and delegate caches, separate from those of the outer class.
		/// </summary>
		[global::Android.Runtime.Register ("syravo/belvedere/MediaIntent$DocumentIntentBuilder", DoNotGenerateAcw = true)]
		public class DocumentIntentBuilder : global::Java.Lang.Object
		{
			/// <summary>
			/// Delegate caches for this builder's overridable methods, kept apart from the outer
			/// class's fields of the same names.
			/// </summary>
			static global::System.Delegate cb_allowMultiple_Z;
			static global::System.Delegate cb_build;
			static global::System.Delegate cb_contentType_Ljava_lang_String_;
			static global::System.Delegate cb_contentTypes_Ljava_util_List_;
			static global::System.Delegate cb_open_Landroid_app_Activity_;

			/// <summary>
			/// Resolves the nested Java class; the '$' in the name is how JNI spells a nested
			/// class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/belvedere/MediaIntent$DocumentIntentBuilder", typeof (DocumentIntentBuilder));

			internal static global::System.IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// As with the outer class, instances only wrap an existing Java reference.
			/// </summary>
			protected DocumentIntentBuilder (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static global::System.Delegate GetAllowMultiple_ZHandler ()
			{
				if (cb_allowMultiple_Z == null)
					cb_allowMultiple_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_L (n_AllowMultiple_Z));
				return cb_allowMultiple_Z;
			}

			/// <summary>
			/// Java boolean arguments arrive as bool. The builder returned by the override goes
			/// back to Java as a new local reference.
			/// </summary>
			static global::System.IntPtr n_AllowMultiple_Z (global::System.IntPtr jnienv, global::System.IntPtr native__this, bool allowMultiple)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.AllowMultiple (allowMultiple));
			}

			[global::Android.Runtime.Register ("allowMultiple", "(Z)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", "GetAllowMultiple_ZHandler")]
			public virtual unsafe global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder AllowMultiple (bool allowMultiple)
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (allowMultiple);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("allowMultiple.(Z)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", this, __args);
				// GetObject with TransferLocalRef either finds the existing managed peer for the
				// returned Java object or creates one, and releases the local reference either
				// way.
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

			static global::System.Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Build));
				return cb_build;
			}

			/// <summary>
			/// Bridge for build; the MediaIntent the override produces goes back to Java as a new
			/// local reference.
			/// </summary>
			static global::System.IntPtr n_Build (global::System.IntPtr jnienv, global::System.IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			[global::Android.Runtime.Register ("build", "()Lsyravo/belvedere/MediaIntent;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Belvedere.MediaIntent Build ()
			{
				// Asks the Java builder to produce a MediaIntent, which is then wrapped as a
				// managed peer.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lsyravo/belvedere/MediaIntent;", this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

			static global::System.Delegate GetContentType_Ljava_lang_String_Handler ()
			{
				if (cb_contentType_Ljava_lang_String_ == null)
					cb_contentType_Ljava_lang_String_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_ContentType_Ljava_lang_String_));
				return cb_contentType_Ljava_lang_String_;
			}

			static global::System.IntPtr n_ContentType_Ljava_lang_String_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_contentType)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// The incoming Java string is copied into a managed string without taking
				// ownership, because the caller frees its own argument.
				var contentType = global::Android.Runtime.JNIEnv.GetString (native_contentType, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ContentType (contentType));
			}

			[global::Android.Runtime.Register ("contentType", "(Ljava/lang/String;)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", "GetContentType_Ljava_lang_String_Handler")]
			public virtual unsafe global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder ContentType (string contentType)
			{
				// This code creates the Java string, so it owns that local reference and must
				// delete it in the finally block even if the call throws.
				global::System.IntPtr native_contentType = global::Android.Runtime.JNIEnv.NewString (contentType);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_contentType);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("contentType.(Ljava/lang/String;)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deleting the argument reference here keeps it from using up the local
					// reference table when the method is called repeatedly.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentType);
				}
			}

			static global::System.Delegate GetContentTypes_Ljava_util_List_Handler ()
			{
				if (cb_contentTypes_Ljava_util_List_ == null)
					cb_contentTypes_Ljava_util_List_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_ContentTypes_Ljava_util_List_));
				return cb_contentTypes_Ljava_util_List_;
			}

			/// <summary>
			/// Bridge for contentTypes; the Java List is wrapped as a managed IList&lt;string&gt;
			/// without taking ownership.
			/// </summary>
			static global::System.IntPtr n_ContentTypes_Ljava_util_List_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_contentTypes)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				// JavaList wraps the Java list and accesses it through JNI, so changes the
				// override makes to it act on the Java list.
				var contentTypes = global::Android.Runtime.JavaList<string>.FromJniHandle (native_contentTypes, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ContentTypes (contentTypes));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='MediaIntent.DocumentIntentBuilder']/method[@name='contentTypes' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
			[global::Android.Runtime.Register("contentTypes", "(Ljava/util/List;)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", "GetContentTypes_Ljava_util_List_Handler")]
			public unsafe virtual global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder ContentTypes(global::System.Collections.Generic.IList<string> contentTypes)
			{
				// Converts the managed list into a Java List local reference, which is owned here
				// and released in the finally block.
				global::System.IntPtr native_contentTypes = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (contentTypes);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_contentTypes);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("contentTypes.(Ljava/util/List;)Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (__result.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_contentTypes);
					// Keeps the managed list reachable until the Java call has finished with the
					// converted handle.
					global::System.GC.KeepAlive (contentTypes);
				}
			}

			static global::System.Delegate GetOpen_Landroid_app_Activity_Handler ()
			{
				if (cb_open_Landroid_app_Activity_ == null)
					cb_open_Landroid_app_Activity_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Open_Landroid_app_Activity_));
				return cb_open_Landroid_app_Activity_;
			}

			/// <summary>
			/// Bridge for the builder's own open, separate from MediaIntent.Open, with its own
			/// cached delegate.
			/// </summary>
			static void n_Open_Landroid_app_Activity_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_activity)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.Open (activity);
			}

			[global::Android.Runtime.Register ("open", "(Landroid/app/Activity;)V", "GetOpen_Landroid_app_Activity_Handler")]
			public virtual unsafe void Open (global::Android.App.Activity activity)
			{
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// A null Activity is sent as a zero handle, meaning Java null.
					__args [0] = new global::Java.Interop.JniArgumentValue ((activity == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("open.(Landroid/app/Activity;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (activity);
				}
			}

		}

		/// <summary>
		/// Peer for the nested class MediaIntent$CameraIntentBuilder. It binds only build and open,
		/// so it has no content-type or multi-select setters.
		/// </summary>
		[global::Android.Runtime.Register ("syravo/belvedere/MediaIntent$CameraIntentBuilder", DoNotGenerateAcw = true)]
		public class CameraIntentBuilder : global::Java.Lang.Object
		{
			static global::System.Delegate cb_build;
			static global::System.Delegate cb_open_Landroid_app_Activity_;

			/// <summary>
			/// Member table for the camera builder; it shares nothing with the document builder's
			/// table apart from the method key format.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("syravo/belvedere/MediaIntent$CameraIntentBuilder", typeof (CameraIntentBuilder));

			internal static global::System.IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference; no public constructor is shown, so managed code
			/// can only get this builder from Java.
			/// </summary>
			protected CameraIntentBuilder (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static global::System.Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Build));
				return cb_build;
			}

			/// <summary>
			/// Bridge for build, returning the override's MediaIntent to Java as a new local
			/// reference.
			/// </summary>
			static global::System.IntPtr n_Build (global::System.IntPtr jnienv, global::System.IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.CameraIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			[global::Android.Runtime.Register ("build", "()Lsyravo/belvedere/MediaIntent;", "GetBuildHandler")]
			public virtual unsafe global::Syravo.Belvedere.MediaIntent Build ()
			{
				// Produces a MediaIntent from the Java builder; the method key and result wrapping
				// match DocumentIntentBuilder.Build.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lsyravo/belvedere/MediaIntent;", this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}

			static global::System.Delegate GetOpen_Landroid_app_Activity_Handler ()
			{
				if (cb_open_Landroid_app_Activity_ == null)
					cb_open_Landroid_app_Activity_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Open_Landroid_app_Activity_));
				return cb_open_Landroid_app_Activity_;
			}

			/// <summary>
			/// Bridge for open; the receiver and Activity references remain owned by the Java
			/// caller.
			/// </summary>
			static void n_Open_Landroid_app_Activity_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_activity)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.CameraIntentBuilder> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				var activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
				__this.Open (activity);
			}

			[global::Android.Runtime.Register ("open", "(Landroid/app/Activity;)V", "GetOpen_Landroid_app_Activity_Handler")]
			public virtual unsafe void Open (global::Android.App.Activity activity)
			{
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// Null becomes a zero handle, which Java receives as null; KeepAlive below
					// holds the wrapper until the Java call returns.
					__args [0] = new global::Java.Interop.JniArgumentValue ((activity == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("open.(Landroid/app/Activity;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (activity);
				}
			}
		}
	}
}
