/*
 * Declares two unrelated Java interfaces for C# use: one whose Update takes and returns a
 * JSONObject, and a generic one whose Get returns a Java object.
 */
using Android.App;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Mixpanel.Android.Mpmetrics
{
    [Register ("com/mixpanel/android/mpmetrics/SuperPropertyUpdate", "", "Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdateInvoker")]
    public interface ISuperPropertyUpdate : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
        [Register ("update", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "GetUpdate_Lorg_json_JSONObject_Handler:Com.Mixpanel.Android.Mpmetrics.ISuperPropertyUpdateInvoker, MixpanelSDK.Binding.Android")]
        global::Org.Json.JSONObject Update (global::Org.Json.JSONObject p0);
	}

	[Register ("com/mixpanel/android/mpmetrics/Tweak", "", "Com.Mixpanel.Android.Mpmetrics.ITweakInvoker")]
	[JavaTypeParameters (new string [] { "T" })]
	public interface ITweak : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
        [Register ("get", "()Ljava/lang/Object;", "GetGetHandler:Com.Mixpanel.Android.Mpmetrics.ITweakInvoker, MixpanelSDK.Binding.Android")]
		global::Java.Lang.Object Get ();

    }
}
