/*
 * Binds the Java WebSocket interface: connection state flags, socket addresses, the draft in use,
 * and the close and send operations. Each member calls the Java method named in its Register
 * attribute; where Java has overloads, the JNI signature in the attribute chooses which one runs.
 */
using System;
using Android.Runtime;
using Com.Mixpanel.Android.Java_websocket.Framing;
using Com.Mixpanel.Android.Java_websocket.Drafts;
using Java.Net;
using Java.Nio;
using Com.Mixpanel.Android.Java_websocket.Exceptions;
using Java.IO;

namespace Com.Mixpanel.Android.Java_websocket
{
    [Register("com/mixpanel/android/java_websocket/WebSocket", "", "Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker")]
    public interface IWebSocket : IJavaObject
    {
        /// <summary>
        /// Returns the Draft object that the Java connection reports through getDraft.
        /// </summary>
        Draft Draft { [Register("getDraft", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetGetDraftHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool HasBufferedData { [Register("hasBufferedData", "()Z", "GetHasBufferedDataHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsClosed { [Register("isClosed", "()Z", "GetIsClosedHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsClosing { [Register("isClosing", "()Z", "GetIsClosingHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsConnecting { [Register("isConnecting", "()Z", "GetIsConnectingHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsFlushAndClose { [Register("isFlushAndClose", "()Z", "GetIsFlushAndCloseHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsOpen { [Register("isOpen", "()Z", "GetIsOpenHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        InetSocketAddress LocalSocketAddress { [Register("getLocalSocketAddress", "()Ljava/net/InetSocketAddress;", "GetGetLocalSocketAddressHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        /// <summary>
        /// The state is a Java WebSocket$READYSTATE enum object, which the binding exposes as
        /// WebSocketREADYSTATE.
        /// </summary>
        WebSocketREADYSTATE ReadyState { [Register("getReadyState", "()Lcom/mixpanel/android/java_websocket/WebSocket$READYSTATE;", "GetGetReadyStateHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        InetSocketAddress RemoteSocketAddress { [Register("getRemoteSocketAddress", "()Ljava/net/InetSocketAddress;", "GetGetRemoteSocketAddressHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        string ResourceDescriptor { [Register("getResourceDescriptor", "()Ljava/lang/String;", "GetGetResourceDescriptorHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]get; }

        /// <summary>
        /// The three Close overloads map to three Java close overloads, told apart only by their
        /// signatures: ()V, (I)V and (ILjava/lang/String;)V.
        /// </summary>
        [Register("close", "()V", "GetCloseHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Close();

        [Register("close", "(I)V", "GetClose_IHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Close(int p0);

        [Register("close", "(ILjava/lang/String;)V", "GetClose_ILjava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Close(int p0, string p1);

        /// <summary>
        /// Shares its (ILjava/lang/String;)V signature with the two-argument Close but binds to the
        /// separate Java method closeConnection.
        /// </summary>
        [Register("closeConnection", "(ILjava/lang/String;)V", "GetCloseConnection_ILjava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void CloseConnection(int p0, string p1);

        /// <summary>
        /// The three Send overloads take a byte array ([B), a String or a java.nio.ByteBuffer, and
        /// each goes to the Java send overload with the matching signature.
        /// </summary>
        [Register("send", "([B)V", "GetSend_arrayBHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Send(byte[] p0);

        [Register("send", "(Ljava/lang/String;)V", "GetSend_Ljava_lang_String_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Send(string p0);

        [Register("send", "(Ljava/nio/ByteBuffer;)V", "GetSend_Ljava_nio_ByteBuffer_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void Send(ByteBuffer p0);

        /// <summary>
        /// Arguments in Java order: an opcode enum, a ByteBuffer payload and a boolean, matching
        /// the signature's final Z.
        /// </summary>
        [Register("sendFragmentedFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;Ljava/nio/ByteBuffer;Z)V", "GetSendFragmentedFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Ljava_nio_ByteBuffer_ZHandler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void SendFragmentedFrame(FramedataOpcode p0, ByteBuffer p1, bool p2);

        /// <summary>
        /// Takes any bound Framedata, so a frame filled in through IFrameBuilder can be passed
        /// directly.
        /// </summary>
        [Register("sendFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetSendFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketInvoker, MixpanelSDK.Binding.Android")]
        void SendFrame(IFramedata p0);
    }
}
