/*
 * Binds the Java ServerHandshake interface, adding to the shared handshake fields the HTTP status
 * code and status message.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/ServerHandshake", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeInvoker")]
    public interface IServerHandshake : IHandshakedata
    {
        /// <summary>
        /// The signature ()S means the Java getter returns a short, which is why HttpStatus is
        /// 16-bit; a status such as 101 fits easily.
        /// </summary>
        short HttpStatus { [Register("getHttpStatus", "()S", "GetGetHttpStatusHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeInvoker, MixpanelSDK.Binding.Android")]get; }

        string HttpStatusMessage { [Register("getHttpStatusMessage", "()Ljava/lang/String;", "GetGetHttpStatusMessageHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeInvoker, MixpanelSDK.Binding.Android")]get; }

    }
}
