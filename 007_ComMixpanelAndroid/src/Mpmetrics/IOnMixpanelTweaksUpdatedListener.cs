/*
 * Binds a Java listener interface that receives a set of tweak names through
 * onMixpanelTweakUpdated.
 */
using Android.Runtime;

namespace Com.Mixpanel.Android.Mpmetrics
{
    [Register("com/mixpanel/android/mpmetrics/OnMixpanelTweaksUpdatedListener", "", "Com.Mixpanel.Android.Mpmetrics.IOnMixpanelTweaksUpdatedListenerInvoker")]
    public interface IOnMixpanelTweaksUpdatedListener : IJavaObject
    {

        /// <summary>
        /// The Java parameter is a java.util.Set, which the binding exposes as
        /// ICollection&lt;string&gt;.
        /// </summary>
        [Register("onMixpanelTweakUpdated", "(Ljava/util/Set;)V", "GetOnMixpanelTweakUpdated_Ljava_util_Set_Handler:Com.Mixpanel.Android.Mpmetrics.IOnMixpanelTweaksUpdatedListenerInvoker, MixpanelSDK.Binding.Android")]
        void OnMixpanelTweakUpdated(System.Collections.Generic.ICollection<string> p0);
    }
}
