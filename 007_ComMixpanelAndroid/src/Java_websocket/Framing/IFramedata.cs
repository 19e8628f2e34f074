/*
 * Binds the read-only Java Framedata interface. The fin flag, opcode, payload buffer and masking
 * flag are each exposed as a managed property whose getter calls the Java accessor named in its
 * attribute, so reading a property is a JNI call, not a field read.
 */
using Android.Runtime;
using Java.Nio;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
    [Register("com/mixpanel/android/java_websocket/framing/Framedata", "", "Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker")]
    public interface IFramedata : IJavaObject
    {
        bool IsFin { [Register("isFin", "()Z", "GetIsFinHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, MixpanelSDK.Binding.Android")]get; }

        FramedataOpcode Opcode { [Register("getOpcode", "()Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;", "GetGetOpcodeHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, MixpanelSDK.Binding.Android")]get; }

        ByteBuffer PayloadData { [Register("getPayloadData", "()Ljava/nio/ByteBuffer;", "GetGetPayloadDataHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, MixpanelSDK.Binding.Android")]get; }

        bool TransfereMasked { [Register("getTransfereMasked", "()Z", "GetGetTransfereMaskedHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, MixpanelSDK.Binding.Android")]get; }

        /// <summary>
        /// Takes another Framedata as its argument; because the parameter is this same interface,
        /// any bound frame type can be passed in.
        /// </summary>
        [Register("append", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)V", "GetAppend_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler:Com.Mixpanel.Android.Java_websocket.Framing.IFramedataInvoker, MixpanelSDK.Binding.Android")]
        void Append(IFramedata p0);
    }
}
