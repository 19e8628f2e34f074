/*
 * Binds the Java Handshakedata interface shared by the client and server handshakes: content
 * bytes, single field lookups and iteration over all HTTP fields, each forwarded to the Java
 * method named in its attribute.
 */
using System;
using Android.Runtime;
using Java.Util;

namespace Com.Mixpanel.Android.Java_websocket.Handshake
{
    [Register("com/mixpanel/android/java_websocket/handshake/Handshakedata", "", "Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedataInvoker")]
    public interface IHandshakedata : IJavaObject
    {
        [Register("getContent", "()[B", "GetGetContentHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedataInvoker, MixpanelSDK.Binding.Android")]
        byte[] GetContent();

        [Register("getFieldValue", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetFieldValue_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedataInvoker, MixpanelSDK.Binding.Android")]
        string GetFieldValue(string p0);

        [Register("hasFieldValue", "(Ljava/lang/String;)Z", "GetHasFieldValue_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedataInvoker, MixpanelSDK.Binding.Android")]
        bool HasFieldValue(string p0);

        /// <summary>
        /// Returns a java.util.Iterator wrapper (IIterator) rather than a managed enumerable, so
        /// callers step through it with HasNext and Next.
        /// </summary>
        [Register("iterateHttpFields", "()Ljava/util/Iterator;", "GetIterateHttpFieldsHandler:Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedataInvoker, MixpanelSDK.Binding.Android")]
        IIterator IterateHttpFields();
    }
}
