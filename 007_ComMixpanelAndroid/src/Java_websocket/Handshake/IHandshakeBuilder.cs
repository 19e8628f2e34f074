/*
 * Binds the Java HandshakeBuilder interface, the writable side of IHandshakedata: Put and
 * SetContent forward to the Java put and setContent methods.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/HandshakeBuilder", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakeBuilderInvoker")]
    public interface IHandshakeBuilder : IHandshakedata
    {
        /// <summary>
        /// The signature (Ljava/lang/String;Ljava/lang/String;)V means two Java strings and no
        /// return value.
        /// </summary>
        [Register("put", "(Ljava/lang/String;Ljava/lang/String;)V", "GetPut_Ljava_lang_String_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakeBuilderInvoker, MixpanelSDK.Binding.Android")]
        void Put(string p0, string p1);

        /// <summary>
        /// In the signature, [B denotes a Java byte array.
        /// </summary>
        [Register("setContent", "([B)V", "GetSetContent_arrayBHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakeBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetContent(byte[] p0);
    }
}
