/*
 * Binds the Java WrappedByteChannel interface, a byte channel that is both readable and writable
 * and also reports whether it blocks and whether more reading or writing is pending. ReadMore and
 * WriteMore forward to the Java readMore and writeMore methods.
 */
using Android.Runtime;
using Java.Nio.Channels;
using Java.Nio;
using Javax.Net.Ssl;
using Java.IO;

namespace Com.Mixpanel.Android.Java_websocket
{
    [Register("com/mixpanel/android/java_websocket/WrappedByteChannel", "", "Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker")]
    public interface IWrappedByteChannel : IByteChannel, IReadableByteChannel, IChannel, ICloseable, IJavaObject, IWritableByteChannel
    {
        bool IsBlocking { [Register("isBlocking", "()Z", "GetIsBlockingHandler:Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsNeedRead { [Register("isNeedRead", "()Z", "GetIsNeedReadHandler:Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker, MixpanelSDK.Binding.Android")]get; }

        bool IsNeedWrite { [Register("isNeedWrite", "()Z", "GetIsNeedWriteHandler:Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker, MixpanelSDK.Binding.Android")]get; }

        [Register("readMore", "(Ljava/nio/ByteBuffer;)I", "GetReadMore_Ljava_nio_ByteBuffer_Handler:Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker, MixpanelSDK.Binding.Android")]
        int ReadMore(ByteBuffer p0);

        [Register("writeMore", "()V", "GetWriteMoreHandler:Com.Mixpanel.Android.Java_websocket.IWrappedByteChannelInvoker, MixpanelSDK.Binding.Android")]
        void WriteMore();
    }
}
