/*
 * Declares a Java interface for network work that C# code can call: a no-argument check, an online
 * test taking an Android Context and an IOfflineMode, and a request returning raw bytes.
 */
using Android.Content;
using Android.Net;
using Java.Lang;
using Java.Interop;
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Util
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='RemoteService']"
    [Register ("com/mixpanel/android/util/RemoteService", "", "Com.Mixpanel.Android.Util.IRemoteServiceInvoker")]
	public interface IRemoteService : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
                        
        [Register ("checkIsMixpanelBlocked", "()V", "GetCheckIsMixpanelBlockedHandler:Com.Mixpanel.Android.Util.IRemoteServiceInvoker, MixpanelSDK.Binding.Android")]
        void CheckIsMixpanelBlocked ();

        /// <summary>
        /// p1 uses the IOfflineMode binding in this namespace, whose registered Java type
        /// com/mixpanel/android/util/OfflineMode matches this JNI signature.
        /// </summary>
        [Register ("isOnline", "(Landroid/content/Context;Lcom/mixpanel/android/util/OfflineMode;)Z", "GetIsOnline_Landroid_content_Context_Lcom_mixpanel_android_util_OfflineMode_Handler:Com.Mixpanel.Android.Util.IRemoteServiceInvoker, MixpanelSDK.Binding.Android")]
        bool IsOnline (global::Android.Content.Context p0, global::Com.Mixpanel.Android.Util.IOfflineMode p1);


        /// <summary>
        /// The Java side takes a java.util.Map, exposed here as IDictionary&lt;string,
        /// Java.Lang.Object&gt;, so values in p1 must be Java objects; the Java byte array ([B)
        /// comes back as a C# byte array.
        /// </summary>
        [Register ("performRequest", "(Ljava/lang/String;Ljava/util/Map;Ljavax/net/ssl/SSLSocketFactory;)[B", "GetPerformRequest_Ljava_lang_String_Ljava_util_Map_Ljavax_net_ssl_SSLSocketFactory_Handler:Com.Mixpanel.Android.Util.IRemoteServiceInvoker, MixpanelSDK.Binding.Android")]
        byte [] PerformRequest (string p0, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p1, global::Javax.Net.Ssl.SSLSocketFactory p2);

    }
}
