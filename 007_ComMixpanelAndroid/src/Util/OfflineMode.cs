/*
 * Exposes a Java interface with one read-only boolean property to C#. The getter, not the
 * property, carries the Register attribute, because the Java side is the isOffline() method with
 * signature ()Z.
 */
using Android.Net;
using Java.Lang;
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Mixpanel.Android.Util
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='OfflineMode']"
	[Register ("com/mixpanel/android/util/OfflineMode", "", "Com.Mixpanel.Android.Util.IOfflineModeInvoker")]
	public interface IOfflineMode : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
        
        
        bool IsOffline {
            [Register ("isOffline", "()Z", "GetIsOfflineHandler:Com.Mixpanel.Android.Util.IOfflineModeInvoker, MixpanelSDK.Binding.Android")]
            get;
        }

    }
}
