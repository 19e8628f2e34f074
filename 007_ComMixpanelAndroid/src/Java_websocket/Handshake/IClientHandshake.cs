/*
 * Binds the Java ClientHandshake interface, which adds to the shared handshake fields a resource
 * descriptor string read through getResourceDescriptor.
 */
using System;
using Android.Runtime;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/ClientHandshake", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeInvoker")]
    public interface IClientHandshake : IHandshakedata
    {
        string ResourceDescriptor { [Register("getResourceDescriptor", "()Ljava/lang/String;", "GetGetResourceDescriptorHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeInvoker, MixpanelSDK.Binding.Android")]get; }

    }
}
