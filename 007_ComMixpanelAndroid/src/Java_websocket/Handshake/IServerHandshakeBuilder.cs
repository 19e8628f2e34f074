/*
 * Binds the Java ServerHandshakeBuilder interface, merging the generic builder with the server
 * handshake reader and adding setters for the status code and message.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/ServerHandshakeBuilder", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilderInvoker")]
    public interface IServerHandshakeBuilder : IHandshakeBuilder, IHandshakedata, IServerHandshake
    {

        /// <summary>
        /// Takes a short to match the (S)V signature, mirroring the short returned by HttpStatus.
        /// </summary>
        [Register("setHttpStatus", "(S)V", "GetSetHttpStatus_SHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetHttpStatus(short p0);

        [Register("setHttpStatusMessage", "(Ljava/lang/String;)V", "GetSetHttpStatusMessage_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetHttpStatusMessage(string p0);
    }
}
