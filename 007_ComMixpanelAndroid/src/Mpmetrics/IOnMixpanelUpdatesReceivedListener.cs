/*
 * Binds a Java listener interface with one callback, onMixpanelUpdatesReceived, which takes no
 * arguments and returns nothing, per its ()V signature.
 */
using Android.Runtime;

namespace Com.Mixpanel.Android.Mpmetrics
{
    [Register("com/mixpanel/android/mpmetrics/OnMixpanelUpdatesReceivedListener", "", "Com.Mixpanel.Android.Mpmetrics.IOnMixpanelUpdatesReceivedListenerInvoker")]
    public interface IOnMixpanelUpdatesReceivedListener : IJavaObject
    {

        [Register("onMixpanelUpdatesReceived", "()V", "GetOnMixpanelUpdatesReceivedHandler:Com.Mixpanel.Android.Mpmetrics.IOnMixpanelUpdatesReceivedListenerInvoker, MixpanelSDK.Binding.Android")]
        void OnMixpanelUpdatesReceived();
    }
}
