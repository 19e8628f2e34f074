/*
 * Exposes a Java Android activity to .NET by forwarding each field access, constructor and method
 * call through JNI to the Java class it is registered against. All of those calls resolve their
 * targets through the one static peer-member table declared at the end of the class. The two
 * protected virtual methods also have static native callbacks, so Java code calling
 * handleRouteIntent or trackTapAction reaches a .NET override when a subclass supplies one.
 * handleRouteIntent maps one Intent to another, while trackTapAction returns nothing.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Android.Util;
using Android.Content;

namespace Com.Mixpanel.Android.Mpmetrics
{
    [Register("com/mixpanel/android/mpmetrics/MixpanelNotificationRouteActivity", DoNotGenerateAcw = true)]
    public class MixpanelNotificationRouteActivity : global::Android.App.Activity
    {
        
        /// <summary>
        /// Reads and writes the Java instance field LOGTAG directly, so each access crosses JNI
        /// rather than using a cached .NET copy.
        /// </summary>
        [Register("LOGTAG")]
        protected string Logtag {
            get {
                // The field comes back as a Java string reference; GetString converts it and,
                // under TransferLocalRef, takes ownership of that local reference so it is
                // released here.
                var __v = _members.InstanceFields.GetObjectValue ("LOGTAG.Ljava/lang/String;", this);
                return global::Android.Runtime.JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // NewString creates a local Java string that SetValue only borrows, so the finally
                // block deletes it even if the field write throws.
                var __ptr = global::Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("LOGTAG.Ljava/lang/String;", this, new JniObjectReference (__ptr));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (__ptr);
                }
            }
        }
        
        /// <summary>
        /// Handle of the Java class object, the same value ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            // ThresholdClass and ThresholdType name the Java and .NET classes at this level of the
            // hierarchy, which the base binding compares against a subclass's runtime type.
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override System.Type ThresholdType {
            get {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object; transfer says whether this wrapper
        /// takes over the given reference.
        /// </summary>
        protected MixpanelNotificationRouteActivity (System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        
        [global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
        public unsafe MixpanelNotificationRouteActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A subclass constructor may already have created the Java object and set Handle, and
            // creating another here would leave a second, unused Java peer.
            if (Handle != IntPtr.Zero)
                return;
            
            // The runtime type is passed so a .NET subclass gets its own Java peer; SetHandle
            // binds the new reference before FinishCreateInstance runs the Java constructor.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached once per process, so later registration lookups reuse the same marshalling
        /// delegate instead of building a new one.
        /// </summary>
        static Delegate cb_handleRouteIntent_Landroid_content_Intent_;
#pragma warning disable 0169
        static Delegate GetHandleRouteIntent_Landroid_content_Intent_Handler ()
        {
            if (cb_handleRouteIntent_Landroid_content_Intent_ == null)
                cb_handleRouteIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_HandleRouteIntent_Landroid_content_Intent_);
            return cb_handleRouteIntent_Landroid_content_Intent_;
        }

        /// <summary>
        /// Entry point called from Java. It wraps the raw this and intent pointers without taking
        /// ownership, runs the .NET HandleRouteIntent, and returns that result as a new local JNI
        /// reference.
        /// </summary>
        private static IntPtr n_HandleRouteIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_routeIntent)
        {
            MixpanelNotificationRouteActivity __this = global::Java.Lang.Object.GetObject<MixpanelNotificationRouteActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Intent routeIntent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_routeIntent, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.HandleRouteIntent (routeIntent));
            return __ret;
        }
#pragma warning restore 0169
        
        /// <summary>
        /// Calls the Java handleRouteIntent virtually through its signature string; a null intent
        /// is passed as a zero handle.
        /// </summary>
        [Register ("handleRouteIntent", "(Landroid/content/Intent;)Landroid/content/Intent;", "GetHandleRouteIntent_Landroid_content_Intent_Handler")]
        protected virtual unsafe global::Android.Content.Intent HandleRouteIntent (global::Android.Content.Intent routeIntent)
        {
            const string __id = "handleRouteIntent.(Landroid/content/Intent;)Landroid/content/Intent;";
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((routeIntent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) routeIntent).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // The returned local reference is handed to the wrapper built here, so no separate
                // delete is needed.
                return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the managed intent alive until the Java call finishes, since only its raw
                // handle was placed in the argument buffer.
                GC.KeepAlive (routeIntent);
            }
        }

        static Delegate cb_trackTapAction_Landroid_content_Intent_;
#pragma warning disable 0169
        static Delegate GetTrackTapAction_Landroid_content_Intent_Handler ()
        {
            if (cb_trackTapAction_Landroid_content_Intent_ == null)
                cb_trackTapAction_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_TrackTapAction_Landroid_content_Intent_);
            return cb_trackTapAction_Landroid_content_Intent_;
        }

        /// <summary>
        /// Java-to-.NET callback for trackTapAction, with the same wrapping as the route callback
        /// but no value to return.
        /// </summary>
        private static void n_TrackTapAction_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_routeIntent)
        {
            MixpanelNotificationRouteActivity __this = global::Java.Lang.Object.GetObject<MixpanelNotificationRouteActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Intent routeIntent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_routeIntent, JniHandleOwnership.DoNotTransfer);
            __this.TrackTapAction (routeIntent);
        }
#pragma warning restore 0169
        
        /// <summary>
        /// Same argument marshalling as HandleRouteIntent, but it invokes the void Java method
        /// trackTapAction.
        /// </summary>
        [Register ("trackTapAction", "(Landroid/content/Intent;)V", "GetTrackTapAction_Landroid_content_Intent_Handler")]
        protected virtual unsafe void TrackTapAction (global::Android.Content.Intent routeIntent)
        {
            const string __id = "trackTapAction.(Landroid/content/Intent;)V";
            try {
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((routeIntent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) routeIntent).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (routeIntent);
            }
        }

        /// <summary>
        /// Resolves the Java class by its JNI name once, at type initialization; every field,
        /// constructor and method lookup above goes through this table.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/mixpanel/android/mpmetrics/MixpanelNotificationRouteActivity", typeof (MixpanelNotificationRouteActivity));
    }
}
