/*
 * Binds the Java WebSocketFactory interface, whose createWebSocket overloads build an IWebSocket
 * from an adapter, a draft choice and a java.net.Socket.
 */
using Android.Runtime;
using Com.Mixpanel.Android.Java_websocket.Drafts;
using Java.Net;
using Com.Mixpanel.Android.Java_websocket.Exceptions;
using Com.Mixpanel.Android.Java_websocket.Handshake;
using Com.Mixpanel.Android.Java_websocket;

namespace Com.Mixpanel.Android.Java_websocket
{
    [Register("com/mixpanel/android/java_websocket/WebSocketFactory", "", "Com.Mixpanel.Android.Java_websocket.IWebSocketFactoryInvoker")]
    public interface IWebSocketFactory : IJavaObject
    {

        /// <summary>
        /// The overload that takes a single Draft, selected on the Java side by the Draft type in
        /// its signature.
        /// </summary>
        [Register("createWebSocket", "(Lcom/mixpanel/android/java_websocket/WebSocketAdapter;Lcom/mixpanel/android/java_websocket/drafts/Draft;Ljava/net/Socket;)Lcom/mixpanel/android/java_websocket/WebSocket;", "GetCreateWebSocket_Lcom_mixpanel_android_java_websocket_WebSocketAdapter_Lcom_mixpanel_android_java_websocket_drafts_Draft_Ljava_net_Socket_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketFactoryInvoker, MixpanelSDK.Binding.Android")]
        IWebSocket CreateWebSocket(WebSocketAdapter p0, Draft p1, Socket p2);

        /// <summary>
        /// The overload whose signature takes a java.util.List of drafts; the binding exposes it as
        /// IList&lt;Draft&gt;, and it resolves to a different Java method than the single-Draft
        /// overload.
        /// </summary>
        [Register("createWebSocket", "(Lcom/mixpanel/android/java_websocket/WebSocketAdapter;Ljava/util/List;Ljava/net/Socket;)Lcom/mixpanel/android/java_websocket/WebSocket;", "GetCreateWebSocket_Lcom_mixpanel_android_java_websocket_WebSocketAdapter_Ljava_util_List_Ljava_net_Socket_Handler:Com.Mixpanel.Android.Java_websocket.IWebSocketFactoryInvoker, MixpanelSDK.Binding.Android")]
        IWebSocket CreateWebSocket(WebSocketAdapter p0, System.Collections.Generic.IList<Draft> p1, Socket p2);
    }
}
