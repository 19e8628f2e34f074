/*
 * Exposes the Java WebSocket port constants 80 and 443 as C# compile-time values. It also keeps
 * WebSocketConsts, which is registered to the same Java class, and marking it obsolete as an error
 * makes any use of it fail at compile time.
 */
using Android.Runtime;
using System;

namespace Com.Mixpanel.Android.Java_websocket
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket']"
    [Register("com/mixpanel/android/java_websocket/WebSocket", DoNotGenerateAcw = true)]
    public abstract class WebSocket : Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket']/field[@name='DEFAULT_PORT']"
        [Register("DEFAULT_PORT")]
        public const int DefaultPort = (int)80;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocket']/field[@name='DEFAULT_WSS_PORT']"
        [Register("DEFAULT_WSS_PORT")]
        public const int DefaultWssPort = (int)443;

        /// <summary>
        /// The internal constructor stops code outside this assembly from deriving from WebSocket.
        /// </summary>
        internal WebSocket()
        {
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='com.mixpanel.android.java_websocket']/class[@name='WebSocketConsts']"
    [global::System.Obsolete(@"Use the 'WebSocket' type. This type will be removed in a future release.", true)]
    [Register("com/mixpanel/android/java_websocket/WebSocket", DoNotGenerateAcw = true)]
    public abstract class WebSocketConsts : WebSocket
    {
        /// <summary>
        /// The private constructor means the only subclass of WebSocketConsts that could exist is
        /// one nested inside it.
        /// </summary>
        private WebSocketConsts()
        {
        }
    }
}
