/*
 * Binds a Java interface with one method, ReportTrack, whose signature (Ljava/lang/String;)V takes
 * a string and returns nothing, so C# code can pass a string to any Java object that implements
 * it.
 */
using Java.Lang;
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Mixpanel.Android.Viewcrawler
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.viewcrawler']/interface[@name='TrackingDebug']"
    [Register ("com/mixpanel/android/viewcrawler/TrackingDebug", "", "Com.Mixpanel.Android.Viewcrawler.ITrackingDebugInvoker")]
	public interface ITrackingDebug : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
        
        [Register ("reportTrack", "(Ljava/lang/String;)V", "GetReportTrack_Ljava_lang_String_Handler:Com.Mixpanel.Android.Viewcrawler.ITrackingDebugInvoker, MixpanelSDK.Binding.Android")]
        void ReportTrack (string p0);

    }
}
