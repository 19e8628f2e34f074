/*
 * Exposes a Java push-notification class to .NET through JNI, with every property and method
 * forwarding to the Java field or method of the same name through the shared static _members
 * table. Each overridable member also has a static n_ callback and a Get...Handler named in its
 * Register attribute. When a managed subclass overrides a member, Java reaches the override
 * through that handler, which caches a delegate over the n_ method. That method finds the managed
 * peer for the Java this, calls the virtual member and marshals the result back as a JNI value.
 * Construction either wraps an existing Java object or asks Java to create one in two steps,
 * StartCreateInstance then FinishCreateInstance.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Mixpanel.Android.Mpmetrics
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']"
	[Register ("com/mixpanel/android/mpmetrics/MixpanelPushNotification", DoNotGenerateAcw=true)]
	public partial class MixpanelPushNotification : global::Java.Lang.Object {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/field[@name='ROUTING_REQUEST_CODE']"
		[Register ("ROUTING_REQUEST_CODE")]
		protected int RoutingRequestCode {
			get {
				return _members.InstanceFields.GetInt32Value ("ROUTING_REQUEST_CODE.I", this);
			}
			// Writes straight into the Java object's field, so Java code and later reads of this
			// property see the new value at once.
			set {
				_members.InstanceFields.SetValue ("ROUTING_REQUEST_CODE.I", this, value);
			}
		}
        /// <summary>
        /// JNI handle of the Java class that _members resolved from the class name; ThresholdClass
        /// returns the same handle.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Alias safety")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Alias safety")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type registered with _members, which is this class's own type. An
			// instance of a managed subclass has a different GetType(), and that difference is how
			// an override is told apart from this class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, such as the this passed
		/// into an n_ callback. transfer says whether the wrapper takes over the given reference or
		/// leaves it with the caller.
		/// </summary>
		protected MixpanelPushNotification (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the getAppInfo callback. It stays null until the handler is first
		/// requested and is then reused for every later request.
		/// </summary>
		static Delegate? cb_getAppInfo_L;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on AppInfo, so the runtime finds it by name when it
		/// registers native methods for a managed subclass. JNINativeWrapper.CreateDelegate wraps
		/// n_GetAppInfo so that a managed exception is passed on to Java instead of unwinding into
		/// native code.
		/// </summary>
		static Delegate GetGetAppInfoHandler ()
		{
			if (cb_getAppInfo_L == null)
				cb_getAppInfo_L = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAppInfo);
			return cb_getAppInfo_L;
		}

		/// <summary>
		/// Java passes its own this reference, which belongs to the JNI call. DoNotTransfer makes
		/// the lookup borrow that reference rather than take it over, since Java releases it when
		/// the callback returns.
		/// </summary>
		static IntPtr n_GetAppInfo (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle creates a new local reference to the returned ApplicationInfo for
			// Java to receive as the return value, independent of the managed wrapper's own
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.AppInfo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getAppInfo' and count(parameter)=0]"
		protected virtual unsafe global::Android.Content.PM.ApplicationInfo? AppInfo {
			[Register ("getAppInfo", "()Landroid/content/pm/ApplicationInfo;", "GetGetAppInfoHandler")]
			get {
				// When the instance is exactly this class, the Java method is called virtually.
				// For a managed subclass, this class's Java implementation is called
				// non-virtually, so an override that calls base does not loop back into itself.
				// TransferLocalRef makes the wrapper take over the returned local reference, and a
				// null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Android.Content.PM.ApplicationInfo> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getAppInfo.()Landroid/content/pm/ApplicationInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for getCanonicalIdentifier, filled the first time its handler is
		/// requested.
		/// </summary>
		static Delegate? cb_getCanonicalIdentifier_L;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name from the Register attribute on CanonicalIdentifier, not called
		/// directly from the code shown.
		/// </summary>
		static Delegate GetGetCanonicalIdentifierHandler ()
		{
			if (cb_getCanonicalIdentifier_L == null)
				cb_getCanonicalIdentifier_L = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCanonicalIdentifier);
			return cb_getCanonicalIdentifier_L;
		}

		/// <summary>
		/// Runs when Java calls getCanonicalIdentifier on an object whose managed class overrides
		/// CanonicalIdentifier.
		/// </summary>
		static IntPtr n_GetCanonicalIdentifier (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString copies the managed string into a new Java string and returns a local
			// reference to it as the callback result.
			return JNIEnv.NewString (__this.CanonicalIdentifier);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getCanonicalIdentifier' and count(parameter)=0]"
		protected virtual unsafe string CanonicalIdentifier {
			[Register ("getCanonicalIdentifier", "()Ljava/lang/String;", "GetGetCanonicalIdentifierHandler")]
			get {
				// GetString with TransferLocalRef copies the Java string into a managed string and
				// releases the local reference, so repeated reads do not build up references.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getCanonicalIdentifier.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for getDefaultIcon; the _I suffix, like _L and _Z elsewhere, follows the
		/// JNI return kind of the wrapped method.
		/// </summary>
		static Delegate? cb_getDefaultIcon_I;
#pragma warning disable 0169
		static Delegate GetGetDefaultIconHandler ()
		{
			if (cb_getDefaultIcon_I == null)
				cb_getDefaultIcon_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDefaultIcon);
			return cb_getDefaultIcon_I;
		}

		/// <summary>
		/// Primitive results cross JNI by value, so unlike the object-returning callbacks this one
		/// needs no reference creation or cleanup.
		/// </summary>
		static int n_GetDefaultIcon (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Whatever int the override returns is handed to Java unchanged.
			return __this.DefaultIcon;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getDefaultIcon' and count(parameter)=0]"
		protected virtual unsafe int DefaultIcon {
			[Register ("getDefaultIcon", "()I", "GetGetDefaultIconHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getDefaultIcon.()I", this, null);
			}
		}

		/// <summary>
		/// Cached delegate for getDefaultTitle, created on first handler request.
		/// </summary>
		static Delegate? cb_getDefaultTitle_L;
#pragma warning disable 0169
		static Delegate GetGetDefaultTitleHandler ()
		{
			if (cb_getDefaultTitle_L == null)
				cb_getDefaultTitle_L = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDefaultTitle);
			return cb_getDefaultTitle_L;
		}

		/// <summary>
		/// Returns the formatted title to Java. A subclass changes the title Java sees by
		/// overriding DefaultTitleFormatted, because DefaultTitle is not virtual and only reads it.
		/// </summary>
		static IntPtr n_GetDefaultTitle (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// CharSequence.ToLocalJniHandle turns the managed ICharSequence into a Java local
			// reference for the return value.
			return global::Android.Runtime.CharSequence.ToLocalJniHandle (__this.DefaultTitleFormatted);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getDefaultTitle' and count(parameter)=0]"
		protected virtual unsafe Java.Lang.ICharSequence? DefaultTitleFormatted {
			[Register ("getDefaultTitle", "()Ljava/lang/CharSequence;", "GetGetDefaultTitleHandler")]
			get {
				// GetObject<ICharSequence> wraps whatever CharSequence implementation Java returns
				// behind the interface, taking over the returned local reference.
				return global::Java.Lang.Object.GetObject<Java.Lang.ICharSequence> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDefaultTitle.()Ljava/lang/CharSequence;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// String view over DefaultTitleFormatted, with no Register attribute, so Java never calls
		/// it.
		/// </summary>
		protected string? DefaultTitle {
			get {
				// Reads the formatted title once so the null check and the conversion act on the
				// same value.
				var __v = DefaultTitleFormatted;
				// Null stays null; otherwise ToString() flattens the sequence to plain text,
				// dropping any styling it carried.
				return __v == null ? (string?) null : __v.ToString();
			}
		}

		/// <summary>
		/// Cached delegate for getDeleteIntent, created on first handler request.
		/// </summary>
		static Delegate? cb_getDeleteIntent_L;
#pragma warning disable 0169
		static Delegate GetGetDeleteIntentHandler ()
		{
			if (cb_getDeleteIntent_L == null)
				cb_getDeleteIntent_L = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeleteIntent);
			return cb_getDeleteIntent_L;
		}

		/// <summary>
		/// Same object-return path as n_GetAppInfo, here for the Intent returned by DeleteIntent.
		/// </summary>
		static IntPtr n_GetDeleteIntent (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle hands Java its own local reference to the Intent as the return
			// value.
			return JNIEnv.ToLocalJniHandle (__this.DeleteIntent);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getDeleteIntent' and count(parameter)=0]"
		protected virtual unsafe global::Android.Content.Intent? DeleteIntent {
			[Register ("getDeleteIntent", "()Landroid/content/Intent;", "GetGetDeleteIntentHandler")]
			get {
				// The returned Intent reference is taken over by the wrapper; a null Java result
				// yields null.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDeleteIntent.()Landroid/content/Intent;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for isValid, created on first handler request.
		/// </summary>
		static Delegate? cb_isValid_Z;
#pragma warning disable 0169
		static Delegate GetIsValidHandler ()
		{
			if (cb_isValid_Z == null)
				cb_isValid_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsValid);
			return cb_isValid_Z;
		}

		/// <summary>
		/// Lets a managed override of IsValid answer Java's isValid calls.
		/// </summary>
		static bool n_IsValid (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bool crosses JNI by value, like the int results.
			return __this.IsValid;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='isValid' and count(parameter)=0]"
		protected virtual unsafe bool IsValid {
			[Register ("isValid", "()Z", "GetIsValidHandler")]
			get {
				// Calls isValid on the Java object using the ()Z boolean signature.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isValid.()Z", this, null);
			}
		}

		/// <summary>
		/// Cached delegate for getNotificationId, created on first handler request.
		/// </summary>
		static Delegate? cb_getNotificationId_I;
#pragma warning disable 0169
		static Delegate GetGetNotificationIdHandler ()
		{
			if (cb_getNotificationId_I == null)
				cb_getNotificationId_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetNotificationId);
			return cb_getNotificationId_I;
		}

		/// <summary>
		/// Routes Java's getNotificationId call to the managed override of NotificationId.
		/// </summary>
		static int n_GetNotificationId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int comes straight from the override with no conversion.
			return __this.NotificationId;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='getNotificationId' and count(parameter)=0]"
		protected virtual unsafe int NotificationId {
			[Register ("getNotificationId", "()I", "GetGetNotificationIdHandler")]
			get {
				// Calls getNotificationId on the Java object and returns its int unchanged.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getNotificationId.()I", this, null);
			}
		}

		/// <summary>
		/// Cached delegate for buildNotificationFromData, created on first handler request.
		/// </summary>
		static Delegate? cb_buildNotificationFromData_V;
#pragma warning disable 0169
		static Delegate GetBuildNotificationFromDataHandler ()
		{
			if (cb_buildNotificationFromData_V == null)
				cb_buildNotificationFromData_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_BuildNotificationFromData);
			return cb_buildNotificationFromData_V;
		}

		/// <summary>
		/// Java reaches a managed override of BuildNotificationFromData through here. Whether the
		/// Java implementation also runs depends on the override calling base.
		/// </summary>
		static void n_BuildNotificationFromData (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The method takes no arguments and returns nothing, so no marshalling happens in
			// either direction.
			__this.BuildNotificationFromData ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='buildNotificationFromData' and count(parameter)=0]"
		[Register ("buildNotificationFromData", "()V", "GetBuildNotificationFromDataHandler")]
		protected virtual unsafe void BuildNotificationFromData ()
		{
			// A null argument pointer matches the ()V signature, which has no parameters; any
			// effect happens on the Java side.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("buildNotificationFromData.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeAddActionButtons, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeAddActionButtons_V;
#pragma warning disable 0169
		static Delegate GetMaybeAddActionButtonsHandler ()
		{
			if (cb_maybeAddActionButtons_V == null)
				cb_maybeAddActionButtons_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeAddActionButtons);
			return cb_maybeAddActionButtons_V;
		}

		/// <summary>
		/// Routes Java's maybeAddActionButtons call to the managed override.
		/// </summary>
		static void n_MaybeAddActionButtons (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeAddActionButtons ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeAddActionButtons' and count(parameter)=0]"
		[Register ("maybeAddActionButtons", "()V", "GetMaybeAddActionButtonsHandler")]
		protected virtual unsafe void MaybeAddActionButtons ()
		{
			// Forwards to the Java method with no arguments; dispatch follows the same virtual or
			// non-virtual rule as the getters.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeAddActionButtons.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetChannel, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetChannel_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetChannelHandler ()
		{
			if (cb_maybeSetChannel_V == null)
				cb_maybeSetChannel_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetChannel);
			return cb_maybeSetChannel_V;
		}

		/// <summary>
		/// Routes Java's maybeSetChannel call to the managed override.
		/// </summary>
		static void n_MaybeSetChannel (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetChannel ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetChannel' and count(parameter)=0]"
		[Register ("maybeSetChannel", "()V", "GetMaybeSetChannelHandler")]
		protected virtual unsafe void MaybeSetChannel ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetChannel.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetCustomIconColor, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetCustomIconColor_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetCustomIconColorHandler ()
		{
			if (cb_maybeSetCustomIconColor_V == null)
				cb_maybeSetCustomIconColor_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetCustomIconColor);
			return cb_maybeSetCustomIconColor_V;
		}

		/// <summary>
		/// Routes Java's maybeSetCustomIconColor call to the managed override.
		/// </summary>
		static void n_MaybeSetCustomIconColor (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetCustomIconColor ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetCustomIconColor' and count(parameter)=0]"
		[Register ("maybeSetCustomIconColor", "()V", "GetMaybeSetCustomIconColorHandler")]
		protected virtual unsafe void MaybeSetCustomIconColor ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetCustomIconColor.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetExpandableNotification, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetExpandableNotification_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetExpandableNotificationHandler ()
		{
			if (cb_maybeSetExpandableNotification_V == null)
				cb_maybeSetExpandableNotification_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetExpandableNotification);
			return cb_maybeSetExpandableNotification_V;
		}

		/// <summary>
		/// Routes Java's maybeSetExpandableNotification call to the managed override.
		/// </summary>
		static void n_MaybeSetExpandableNotification (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetExpandableNotification ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetExpandableNotification' and count(parameter)=0]"
		[Register ("maybeSetExpandableNotification", "()V", "GetMaybeSetExpandableNotificationHandler")]
		protected virtual unsafe void MaybeSetExpandableNotification ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetExpandableNotification.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetLargeIcon, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetLargeIcon_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetLargeIconHandler ()
		{
			if (cb_maybeSetLargeIcon_V == null)
				cb_maybeSetLargeIcon_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetLargeIcon);
			return cb_maybeSetLargeIcon_V;
		}

		/// <summary>
		/// Routes Java's maybeSetLargeIcon call to the managed override.
		/// </summary>
		static void n_MaybeSetLargeIcon (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetLargeIcon ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetLargeIcon' and count(parameter)=0]"
		[Register ("maybeSetLargeIcon", "()V", "GetMaybeSetLargeIconHandler")]
		protected virtual unsafe void MaybeSetLargeIcon ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetLargeIcon.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetNotificationBadge, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetNotificationBadge_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetNotificationBadgeHandler ()
		{
			if (cb_maybeSetNotificationBadge_V == null)
				cb_maybeSetNotificationBadge_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetNotificationBadge);
			return cb_maybeSetNotificationBadge_V;
		}

		/// <summary>
		/// Routes Java's maybeSetNotificationBadge call to the managed override.
		/// </summary>
		static void n_MaybeSetNotificationBadge (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetNotificationBadge ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetNotificationBadge' and count(parameter)=0]"
		[Register ("maybeSetNotificationBadge", "()V", "GetMaybeSetNotificationBadgeHandler")]
		protected virtual unsafe void MaybeSetNotificationBadge ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetNotificationBadge.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetNotificationBarIcon, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetNotificationBarIcon_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetNotificationBarIconHandler ()
		{
			if (cb_maybeSetNotificationBarIcon_V == null)
				cb_maybeSetNotificationBarIcon_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetNotificationBarIcon);
			return cb_maybeSetNotificationBarIcon_V;
		}

		/// <summary>
		/// Routes Java's maybeSetNotificationBarIcon call to the managed override.
		/// </summary>
		static void n_MaybeSetNotificationBarIcon (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetNotificationBarIcon ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetNotificationBarIcon' and count(parameter)=0]"
		[Register ("maybeSetNotificationBarIcon", "()V", "GetMaybeSetNotificationBarIconHandler")]
		protected virtual unsafe void MaybeSetNotificationBarIcon ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetNotificationBarIcon.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetSubText, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetSubText_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetSubTextHandler ()
		{
			if (cb_maybeSetSubText_V == null)
				cb_maybeSetSubText_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetSubText);
			return cb_maybeSetSubText_V;
		}

		/// <summary>
		/// Routes Java's maybeSetSubText call to the managed override.
		/// </summary>
		static void n_MaybeSetSubText (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetSubText ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetSubText' and count(parameter)=0]"
		[Register ("maybeSetSubText", "()V", "GetMaybeSetSubTextHandler")]
		protected virtual unsafe void MaybeSetSubText ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetSubText.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetTime, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetTime_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetTimeHandler ()
		{
			if (cb_maybeSetTime_V == null)
				cb_maybeSetTime_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetTime);
			return cb_maybeSetTime_V;
		}

		/// <summary>
		/// Routes Java's maybeSetTime call to the managed override.
		/// </summary>
		static void n_MaybeSetTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetTime ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetTime' and count(parameter)=0]"
		[Register ("maybeSetTime", "()V", "GetMaybeSetTimeHandler")]
		protected virtual unsafe void MaybeSetTime ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetTime.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for maybeSetVisibility, created on first handler request.
		/// </summary>
		static Delegate? cb_maybeSetVisibility_V;
#pragma warning disable 0169
		static Delegate GetMaybeSetVisibilityHandler ()
		{
			if (cb_maybeSetVisibility_V == null)
				cb_maybeSetVisibility_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MaybeSetVisibility);
			return cb_maybeSetVisibility_V;
		}

		/// <summary>
		/// Routes Java's maybeSetVisibility call to the managed override.
		/// </summary>
		static void n_MaybeSetVisibility (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.MaybeSetVisibility ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='maybeSetVisibility' and count(parameter)=0]"
		[Register ("maybeSetVisibility", "()V", "GetMaybeSetVisibilityHandler")]
		protected virtual unsafe void MaybeSetVisibility ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("maybeSetVisibility.()V", this, null);
		}

		/// <summary>
		/// Cached delegate for setBigPictureStyle. It uses the _PPL_V shape because the callback
		/// takes one object argument besides the environment and this.
		/// </summary>
		static Delegate? cb_setBigPictureStyle_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		static Delegate GetSetBigPictureStyle_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_setBigPictureStyle_Landroid_graphics_Bitmap_ == null)
				cb_setBigPictureStyle_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBigPictureStyle_Landroid_graphics_Bitmap_);
			return cb_setBigPictureStyle_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Both the this reference and the bitmap reference belong to the JNI call, so each is
		/// wrapped without taking it over.
		/// </summary>
		static void n_SetBigPictureStyle_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imageBitmap)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// No null-forgiving operator is used here, so a null bitmap from Java reaches the
			// override as null.
			var imageBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_imageBitmap, JniHandleOwnership.DoNotTransfer);
			__this.SetBigPictureStyle (imageBitmap);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='setBigPictureStyle' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("setBigPictureStyle", "(Landroid/graphics/Bitmap;)V", "GetSetBigPictureStyle_Landroid_graphics_Bitmap_Handler")]
		protected virtual unsafe void SetBigPictureStyle (global::Android.Graphics.Bitmap imageBitmap)
		{
			// The try makes the KeepAlive below run even when the Java call throws.
			try {
				// One argument slot is stack-allocated for the single parameter; it lives only for
				// this call and needs no freeing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The slot stores only the bitmap's JNI handle, not the managed wrapper.
				__args [0] = new JniArgumentValue (imageBitmap);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBigPictureStyle.(Landroid/graphics/Bitmap;)V", this, __args);
			} finally {
				// Keeps the managed Bitmap reachable until the Java call has finished. Without it,
				// the wrapper, and with it the Java reference in the argument slot, could be
				// collected mid-call.
				global::System.GC.KeepAlive (imageBitmap);
			}
		}

		/// <summary>
		/// Cached delegate for setBigTextStyle, created on first handler request.
		/// </summary>
		static Delegate? cb_setBigTextStyle_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetBigTextStyle_Ljava_lang_String_Handler ()
		{
			if (cb_setBigTextStyle_Ljava_lang_String_ == null)
				cb_setBigTextStyle_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBigTextStyle_Ljava_lang_String_);
			return cb_setBigTextStyle_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts Java's string argument before handing it to the override.
		/// </summary>
		static void n_SetBigTextStyle_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString with DoNotTransfer copies the text into a managed string and leaves the
			// Java reference for Java to release.
			var message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer)!;
			__this.SetBigTextStyle (message);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='setBigTextStyle' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setBigTextStyle", "(Ljava/lang/String;)V", "GetSetBigTextStyle_Ljava_lang_String_Handler")]
		protected virtual unsafe void SetBigTextStyle (string message)
		{
			// NewString creates a Java copy of message behind a local reference owned only by this
			// method.
			IntPtr native_message = JNIEnv.NewString (message);
			// The try ties the lifetime of native_message to this call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The argument slot holds the raw string handle created above.
				__args [0] = new JniArgumentValue (native_message);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBigTextStyle.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleting the local reference in finally frees it whether or not the Java call
				// throws. Otherwise repeated calls from a long-lived native frame would keep
				// filling the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Cached delegate for trackCampaignReceived, created on first handler request.
		/// </summary>
		static Delegate? cb_trackCampaignReceived_V;
#pragma warning disable 0169
		static Delegate GetTrackCampaignReceivedHandler ()
		{
			if (cb_trackCampaignReceived_V == null)
				cb_trackCampaignReceived_V = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TrackCampaignReceived);
			return cb_trackCampaignReceived_V;
		}

		/// <summary>
		/// Routes Java's trackCampaignReceived call to the managed override.
		/// </summary>
		static void n_TrackCampaignReceived (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Mpmetrics.MixpanelPushNotification> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TrackCampaignReceived ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/method[@name='trackCampaignReceived' and count(parameter)=0]"
		[Register ("trackCampaignReceived", "()V", "GetTrackCampaignReceivedHandler")]
		protected virtual unsafe void TrackCampaignReceived ()
		{
			// Forwards to the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("trackCampaignReceived.()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/field[@name='PUSH_DISMISS_ACTION']"
		[Register ("PUSH_DISMISS_ACTION")]
		public const string PushDismissAction = (string) "com.mixpanel.push_notification_dismissed";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/field[@name='PUSH_TAP_ACTION']"
		[Register ("PUSH_TAP_ACTION")]
		public const string PushTapAction = (string) "com.mixpanel.push_notification_tap";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/field[@name='TAP_TARGET_BUTTON']"
		[Register ("TAP_TARGET_BUTTON")]
		protected const string TapTargetButton = (string) "button";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/field[@name='TAP_TARGET_NOTIFICATION']"
		[Register ("TAP_TARGET_NOTIFICATION")]
		protected const string TapTargetNotification = (string) "notification";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/constructor[@name='MixpanelPushNotification' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe MixpanelPushNotification (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with a zero handle, so a non-zero Handle here means the runtime
			// is building this managed peer for a Java object that already exists. Returning early
			// stops a second Java object from being created.
			if (Handle != IntPtr.Zero)
				return;

			// The finally keeps context alive through both creation steps, even if one of them
			// throws.
			try {
				// One stack-allocated slot carries the context handle to the Java constructor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context);
				// Passing GetType() means a managed subclass gets a Java object of its own Java
				// class, not of this one, so Java calls reach its overrides.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				// Binds the new Java object to this wrapper and takes over the local reference.
				// This must happen before FinishCreateInstance, which works on this wrapper.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction with the same signature and arguments used to start it;
				// the two calls must agree.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// The argument slot holds only the context's handle, so the managed Context is
				// kept reachable until creation has finished.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='MixpanelPushNotification']/constructor[@name='MixpanelPushNotification' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.app.Notification.Builder'] and parameter[3][@type='long']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/app/Notification$Builder;J)V", "")]
		public unsafe MixpanelPushNotification (global::Android.Content.Context context, global::Android.App.Notification.Builder builder, long now) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the one-argument constructor when a Java object is already
			// bound.
			if (Handle != IntPtr.Zero)
				return;

			// The finally keeps both object arguments alive through creation, even on failure.
			try {
				// Three slots hold the arguments in the order the JNI signature lists them:
				// context, builder, then the long.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (context);
				__args [1] = new JniArgumentValue (builder);
				// now is a 64-bit value (J in the signature) and is copied into the slot by value,
				// so it needs no KeepAlive.
				__args [2] = new JniArgumentValue (now);
				// As in the one-argument constructor, GetType() lets a managed subclass get a Java
				// object of its own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/app/Notification$Builder;J)V", GetType (), __args);
				// The handle is set before the Java constructor finishes, matching the order of
				// the one-argument constructor.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// The signature string must match the one passed to StartCreateInstance exactly.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/app/Notification$Builder;J)V", this, __args);
			} finally {
				// Keeps the managed Context reachable until the Java side has finished using its
				// handle.
				global::System.GC.KeepAlive (context);
				// Likewise keeps the Notification.Builder wrapper reachable until creation
				// returns.
				global::System.GC.KeepAlive (builder);
			}
		}

		/// <summary>
		/// The single lookup table for every field, method and constructor call in this class,
		/// keyed by the JNI class name and tied to this managed type. C# initializes this static
		/// field before its first use, so every property and method above can rely on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/mixpanel/android/mpmetrics/MixpanelPushNotification", typeof (MixpanelPushNotification));
	}
}
