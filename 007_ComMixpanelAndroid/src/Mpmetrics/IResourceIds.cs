/*
 * Declares a C# view of a Java interface so managed code can call Java objects that implement it.
 * Each member's Register attribute gives the Java method name, its JNI signature, and a handler in
 * an invoker type that routes the call across the bridge. Implementers also carry IJavaObject and
 * IJavaPeerable, so each instance is tied to a Java peer and is disposable.
 */
using Java.Lang;
using Android.Runtime;
using System;




namespace Com.Mixpanel.Android.Mpmetrics
{ 
    [global::Android.Runtime.RegisterAttribute ("com/mixpanel/android/mpmetrics/ResourceIds", "", "Com.Mixpanel.Android.Mpmetrics.IResourceIdsInvoker")]
    public interface IResourceIds : global::Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable {
            
		[global::Android.Runtime.RegisterAttribute ("idFromName", "(Ljava/lang/String;)I", "GetIdFromName_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.IResourceIdsInvoker, MixpanelSDK.Binding.Android")]
		int IdFromName (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceIds']/method[@name='knownIdName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.RegisterAttribute ("knownIdName", "(Ljava/lang/String;)Z", "GetKnownIdName_Ljava_lang_String_Handler:Com.Mixpanel.Android.Mpmetrics.IResourceIdsInvoker, MixpanelSDK.Binding.Android")]
		bool KnownIdName (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.mpmetrics']/class[@name='ResourceIds']/method[@name='nameForId' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.RegisterAttribute ("nameForId", "(I)Ljava/lang/String;", "GetNameForId_IHandler:Com.Mixpanel.Android.Mpmetrics.IResourceIdsInvoker, MixpanelSDK.Binding.Android")]
		string NameForId (int p0);

    }



}
