using System;
using Android.Runtime;
using Java.Nio;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
    /// <summary>
    /// Close frame binding; it adds a numeric code and a text message to the base frame data.
    /// </summary>
    [Register("com/mixpanel/android/java_websocket/framing/CloseFrame", "", "Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker")]
    public interface ICloseFrame : IFramedata
    {
        /// <summary>
        /// The code is a raw int, with no managed enum imposed on it.
        /// </summary>
        int CloseCode { [Register("getCloseCode", "()I", "GetGetCloseCodeHandler:Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker, MixpanelSDK.Binding.Android")]get; }

        string Message { [Register("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler:Com.Mixpanel.Android.Java_websocket.Framing.ICloseFrameInvoker, MixpanelSDK.Binding.Android")]get; }

    }
}
