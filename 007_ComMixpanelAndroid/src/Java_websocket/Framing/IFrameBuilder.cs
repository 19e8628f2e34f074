/*
 * Binds the Java FrameBuilder interface, the writable counterpart of IFramedata. Each setter
 * forwards to the Java method named in its attribute, and the handler string names the invoker
 * type that connects Java calls back to a managed implementation.
 */
using Android.Runtime;
using Java.Nio;

namespace Com.Mixpanel.Android.Java_websocket.Framing
{
    [Register("com/mixpanel/android/java_websocket/framing/FrameBuilder", "", "Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilderInvoker")]
    public interface IFrameBuilder : IFramedata
    {
        /// <summary>
        /// The signature (Z)V means one boolean argument and no return value.
        /// </summary>
        [Register("setFin", "(Z)V", "GetSetFin_ZHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetFin(bool p0);

        /// <summary>
        /// The opcode crosses as the nested Java enum Framedata$Opcode, which the binding exposes
        /// as FramedataOpcode.
        /// </summary>
        [Register("setOptcode", "(Lcom/mixpanel/android/java_websocket/framing/Framedata$Opcode;)V", "GetSetOptcode_Lcom_mixpanel_android_java_websocket_framing_Framedata_Opcode_Handler:Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetOptcode(FramedataOpcode p0);

        [Register("setPayload", "(Ljava/nio/ByteBuffer;)V", "GetSetPayload_Ljava_nio_ByteBuffer_Handler:Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetPayload(ByteBuffer p0);

        [Register("setTransferemasked", "(Z)V", "GetSetTransferemasked_ZHandler:Com.Mixpanel.Android.Java_websocket.Framing.IFrameBuilderInvoker, MixpanelSDK.Binding.Android")]
        void SetTransferemasked(bool p0);
    }
}
