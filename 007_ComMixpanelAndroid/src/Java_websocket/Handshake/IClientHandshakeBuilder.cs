/*
 * Combines the client handshake reader with the generic handshake builder and adds only a setter
 * for the resource descriptor, so one object can both hold and fill in a client request's fields.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilderInvoker")]
    public interface IClientHandshakeBuilder : IClientHandshake, IHandshakedata, IHandshakeBuilder
    {

        [Register("setResourceDescriptor", "(Ljava/lang/String;)V", "GetSetResourceDescriptor_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetResourceDescriptor(string p0);
    }
}
