/*
 * Exposes a Java websocket handshake and framing class to .NET as a managed peer. Each public
 * method packs its arguments into JNI argument values, calls the Java method of the same name
 * through the shared _members table, and wraps the Java reference that comes back as a managed
 * object. Calls also run the other way. For each overridable method, a static connector lazily
 * creates and caches a delegate to an n_ callback. Java calls to a managed subclass's override
 * arrive through that callback, which unwraps the raw references, dispatches to the override and
 * turns its result back into a local JNI reference. A Java instance must exist before any instance
 * method runs; the public constructor creates one when no handle is attached yet.
 */
using Android.Runtime;
using System;
using Com.Mixpanel.Android.Java_websocket.Framing;
using Com.Mixpanel.Android.Java_websocket.Handshake;
using Java.Interop;
using Java.Nio;
using Java.Lang;
using Java.Util;
using System.Collections.Generic;


namespace Com.Mixpanel.Android.Java_websocket.Drafts
{
    /// <java-name>com/mixpanel/android/java_websocket/drafts/Draft_10</java-name>
    [global::Android.Runtime.Register("com/mixpanel/android/java_websocket/drafts/Draft_10", DoNotGenerateAcw = true)]
    public class Draft_10 : global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft
    {
        /// <summary>
        /// Returns the JNI class reference for this Java class, taken from _members. The new
        /// modifier hides the parent's member of the same name, so code in this type gets
        /// Draft_10's class rather than the parent's.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }


        /// <java-name>
        /// Draft_10
        /// </java-name>
        [Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe Draft_10() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Passing IntPtr.Zero to the base leaves the peer unbound. If a handle is attached by
            // this point, the Java object already exists and this peer is being bound to it, so
            // creating another Java instance would give one peer two objects.
            if (Handle != IntPtr.Zero)
                return;

            // Allocates the Java object without running its constructor. Passing GetType() lets a
            // managed subclass get an instance of its own Java class rather than plain Draft_10.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            // The handle is attached before the Java constructor runs, so any call into managed
            // code made from that constructor can already find this peer. TransferLocalRef hands
            // the local reference to the peer, which takes over releasing it.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the no-argument Java constructor on the object allocated above, which completes
            // creation; the two steps must stay in this order.
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        /// <summary>
        /// Delegate caches, one per overridable Java method. Each starts null, is filled on first
        /// use by its connector below, and is then reused; being static, every instance shares one
        /// delegate per method.
        /// </summary>
        private static Delegate cb_acceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_;
        private static Delegate cb_acceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
        private static Delegate cb_copyInstance;
        private static Delegate cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
        private static Delegate cb_createFrames_Ljava_lang_String_Z;
        private static Delegate cb_createFrames_Ljava_nio_ByteBuffer_Z;
        private static Delegate cb_getCloseHandshakeType;
        private static Delegate cb_postProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_;
        private static Delegate cb_postProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_;
        private static Delegate cb_reset;
        private static Delegate cb_translateFrame_Ljava_nio_ByteBuffer_;
        private static Delegate cb_translateSingleFrame_Ljava_nio_ByteBuffer_;

        /// <summary>
        /// Connector named in AcceptHandshakeAsClient's Register attribute. The runtime calls it
        /// when a managed subclass overrides that method, to get the delegate it binds to the Java
        /// native method. Two threads racing on the null check can each create a delegate; the last
        /// write is kept, and both wrap the same callback.
        /// </summary>
        private static Delegate GetAcceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_Handler()
        {
            // CreateDelegate wraps the callback so that a managed exception thrown inside it is
            // handed back to Java instead of crossing the native boundary. The _JniMarshal_PPLL_L
            // cast fixes the shape: environment and this pointers, two object references in, one
            // reference out.
            if (cb_acceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_ == null)
                cb_acceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_AcceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_);
            return cb_acceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_;
        }

        /// <summary>
        /// Entry point for Java calls. It turns the raw this, request and response references into
        /// managed objects and calls AcceptHandshakeAsClient virtually, so a managed override runs.
        /// DoNotTransfer is used because these references belong to the incoming JNI frame and Java
        /// releases them when the call returns.
        /// </summary>
        private static IntPtr n_AcceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_(IntPtr jnienv, IntPtr native__this, IntPtr native_request, IntPtr native_response)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake>(native_request, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshake response = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshake>(native_response, JniHandleOwnership.DoNotTransfer);
            // The HandshakeState result goes back as a new local reference, which Java owns once
            // the native call returns.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AcceptHandshakeAsClient(request, response));
            return __ret;
        }

        [global::Android.Runtime.Register("acceptHandshakeAsClient", "(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;", "GetAcceptHandshakeAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshake_Handler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState AcceptHandshakeAsClient(global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request, global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshake response)
        {
            try
            {
                // Argument slots are taken from the stack, so no heap allocation is made per call.
                // A null argument is sent as a zero handle, which Java receives as null.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object)request).Handle);
                __args[1] = new JniArgumentValue((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object)response).Handle);
                // Names the Java method by name plus JNI signature; _members resolves the method
                // ID on first use and caches it. When this is a managed subclass, the call is made
                // non-virtually, so an override that calls base reaches the Java code instead of
                // looping back into itself.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("acceptHandshakeAsClient.(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshake;)Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;", this, __args);
                // TransferLocalRef makes the returned wrapper own and free the local reference the
                // call produced.
                return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the argument wrappers reachable until the JNI call has returned. Without
                // this they could be collected, and their Java references released, while Java
                // still uses the raw handles passed above.
                GC.KeepAlive(request);
                GC.KeepAlive(response);
            }
        }

        /// <summary>
        /// Same lazy, cached connector as the client-side one, but its delegate shape
        /// _JniMarshal_PPL_L carries a single object argument.
        /// </summary>
        private static Delegate GetAcceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler()
        {
            if (cb_acceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ == null)
                cb_acceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_AcceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_);
            return cb_acceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_;
        }

        /// <summary>
        /// Unwraps the incoming client handshake and calls AcceptHandshakeAsServer virtually, so a
        /// managed override decides the HandshakeState Java receives.
        /// </summary>
        private static IntPtr n_AcceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_(IntPtr jnienv, IntPtr native__this, IntPtr native_handshakedata)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake handshakedata = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake>(native_handshakedata, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.AcceptHandshakeAsServer(handshakedata));
            return __ret;
        }

        [global::Android.Runtime.Register("acceptHandshakeAsServer", "(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;", "GetAcceptHandshakeAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Handler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState AcceptHandshakeAsServer(global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake handshakedata)
        {
            try
            {
                // One slot for the client handshake; a null handshakedata goes to Java as a zero
                // handle.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((handshakedata == null) ? IntPtr.Zero : ((global::Java.Lang.Object)handshakedata).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("acceptHandshakeAsServer.(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;)Lcom/mixpanel/android/java_websocket/drafts/Draft$HandshakeState;", this, __args);
                // Wraps the Java HandshakeState result, taking ownership of its local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.HandshakeState>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Holds handshakedata alive until Java has finished with its raw handle.
                GC.KeepAlive(handshakedata);
            }
        }

        /// <summary>
        /// Connector for copyInstance. It uses the _JniMarshal_PP_L shape, which has no arguments
        /// besides the environment and this.
        /// </summary>
        private static Delegate GetCopyInstanceHandler()
        {
            if (cb_copyInstance == null)
                cb_copyInstance = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_CopyInstance);
            return cb_copyInstance;
        }

        /// <summary>
        /// Passes whatever Draft the managed override returns back to Java as a new local
        /// reference.
        /// </summary>
        private static IntPtr n_CopyInstance(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.CopyInstance());
        }

        [global::Android.Runtime.Register("copyInstance", "()Lcom/mixpanel/android/java_websocket/drafts/Draft;", "GetCopyInstanceHandler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft CopyInstance()
        {
            // No arguments, so null is passed as the argument pointer, and there is nothing to
            // keep alive afterwards.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("copyInstance.()Lcom/mixpanel/android/java_websocket/drafts/Draft;", this, null);
            // The result is wrapped as the base Draft type, whatever concrete Draft the Java
            // method returned.
            return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Connector for createBinaryFrame, delegate shape with one object argument and one object
        /// result.
        /// </summary>
        private static Delegate GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler()
        {
            if (cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ == null)
                cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_);
            return cb_createBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_;
        }

        /// <summary>
        /// Unwraps the frame object Java passed in and hands it to the managed CreateBinaryFrame,
        /// returning its ByteBuffer as a local reference.
        /// </summary>
        private static IntPtr n_CreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_(IntPtr jnienv, IntPtr native__this, IntPtr native_framedata)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata framedata = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>(native_framedata, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.CreateBinaryFrame(framedata));
            return __ret;
        }

        [global::Android.Runtime.Register("createBinaryFrame", "(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;", "GetCreateBinaryFrame_Lcom_mixpanel_android_java_websocket_framing_Framedata_Handler")]
        public override unsafe global::Java.Nio.ByteBuffer CreateBinaryFrame(global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata framedata)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null framedata is sent as a zero handle; what Java does with it is up to the
                // Java method.
                __args[0] = new JniArgumentValue((framedata == null) ? IntPtr.Zero : ((global::Java.Lang.Object)framedata).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("createBinaryFrame.(Lcom/mixpanel/android/java_websocket/framing/Framedata;)Ljava/nio/ByteBuffer;", this, __args);
                // Wraps the java.nio.ByteBuffer the Java method built. Only the reference is
                // wrapped; the buffer's bytes are not copied into a managed array here.
                return global::Java.Lang.Object.GetObject<Java.Nio.ByteBuffer>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(framedata);
            }
        }

        /// <summary>
        /// Connector for the String overload of createFrames. The Z in the delegate shape is the
        /// JNI boolean mask argument.
        /// </summary>
        private static Delegate GetCreateFrames_Ljava_lang_String_ZHandler()
        {
            if (cb_createFrames_Ljava_lang_String_Z == null)
                cb_createFrames_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLZ_L)n_CreateFrames_Ljava_lang_String_Z);
            return cb_createFrames_Ljava_lang_String_Z;
        }

        private static IntPtr n_CreateFrames_Ljava_lang_String_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_text, bool mask)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a managed string, so the text does not depend
            // on the incoming reference after the call.
            string text = JNIEnv.GetString(native_text, JniHandleOwnership.DoNotTransfer);
            // The managed IList of frames is converted to a java.util.List local reference for the
            // Java caller.
            IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle(__this.CreateFrames(text, mask));
            return __ret;
        }

        [global::Android.Runtime.Register("createFrames", "(Ljava/lang/String;Z)Ljava/util/List;", "GetCreateFrames_Ljava_lang_String_ZHandler")]
        public override unsafe global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames(string text, bool mask)
        {
            // A managed string is not a Java object, so a new Java string is made for each call.
            // Its local reference is deleted in the finally block, because JNI local reference
            // tables are limited and repeated calls from managed code would otherwise fill them.
            IntPtr native_text = JNIEnv.NewString(text);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_text);
                // mask is passed as a JNI boolean alongside the string.
                __args[1] = new JniArgumentValue(mask);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("createFrames.(Ljava/lang/String;Z)Ljava/util/List;", this, __args);
                // FromJniHandle wraps the returned java.util.List as an IList of frames and takes
                // ownership of the local reference.
                return JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_text);
            }
        }

        /// <summary>
        /// Connector for the ByteBuffer overload of createFrames. It has the same delegate shape as
        /// the String overload; the two are kept apart by the JNI signatures in their Register
        /// attributes.
        /// </summary>
        private static Delegate GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler()
        {
            if (cb_createFrames_Ljava_nio_ByteBuffer_Z == null)
                cb_createFrames_Ljava_nio_ByteBuffer_Z = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLZ_L)n_CreateFrames_Ljava_nio_ByteBuffer_Z);
            return cb_createFrames_Ljava_nio_ByteBuffer_Z;
        }

        private static IntPtr n_CreateFrames_Ljava_nio_ByteBuffer_Z(IntPtr jnienv, IntPtr native__this, IntPtr native_binary, bool mask)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The buffer is wrapped without copying, so a managed override reads the same Java
            // ByteBuffer, including its position and limit.
            global::Java.Nio.ByteBuffer binary = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer>(native_binary, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle(__this.CreateFrames(binary, mask));
            return __ret;
        }

        [global::Android.Runtime.Register("createFrames", "(Ljava/nio/ByteBuffer;Z)Ljava/util/List;", "GetCreateFrames_Ljava_nio_ByteBuffer_ZHandler")]
        public override unsafe global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> CreateFrames(global::Java.Nio.ByteBuffer binary, bool mask)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // A null binary buffer is sent as a zero handle. Unlike the String overload, no
                // new Java object is created, so there is no local reference to delete.
                __args[0] = new JniArgumentValue((binary == null) ? IntPtr.Zero : ((global::Java.Lang.Object)binary).Handle);
                __args[1] = new JniArgumentValue(mask);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("createFrames.(Ljava/nio/ByteBuffer;Z)Ljava/util/List;", this, __args);
                // Wraps the resulting java.util.List of frames, taking ownership of the returned
                // reference.
                return JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(binary);
            }
        }

        /// <summary>
        /// Connector for getCloseHandshakeType, a no-argument method that returns an object.
        /// </summary>
        private static Delegate GetGetCloseHandshakeTypeHandler()
        {
            if (cb_getCloseHandshakeType == null)
                cb_getCloseHandshakeType = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetCloseHandshakeType);
            return cb_getCloseHandshakeType;
        }

        private static IntPtr n_GetCloseHandshakeType(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed override's CloseHandshakeType to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle(__this.GetCloseHandshakeType());
        }

        [global::Android.Runtime.Register("getCloseHandshakeType", "()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", "GetGetCloseHandshakeTypeHandler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType GetCloseHandshakeType()
        {
            // No arguments are passed; the call goes through _members like every other instance
            // method.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("getCloseHandshakeType.()Lcom/mixpanel/android/java_websocket/drafts/Draft$CloseHandshakeType;", this, null);
            // Wraps the Java CloseHandshakeType value as the managed nested type.
            return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft.CloseHandshakeType>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Connector for postProcessHandshakeRequestAsClient, shape with one object argument and
        /// one object result.
        /// </summary>
        private static Delegate GetPostProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_Handler()
        {
            if (cb_postProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_ == null)
                cb_postProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_PostProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_);
            return cb_postProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_;
        }

        private static IntPtr n_PostProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_(IntPtr jnienv, IntPtr native__this, IntPtr native_request)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the incoming builder as a managed interface view on the same Java object, so
            // changes an override makes through it act on Java's builder.
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilder request = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilder>(native_request, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.PostProcessHandshakeRequestAsClient(request));
            return __ret;
        }

        [global::Android.Runtime.Register("postProcessHandshakeRequestAsClient", "(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;)Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;", "GetPostProcessHandshakeRequestAsClient_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshakeBuilder_Handler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilder PostProcessHandshakeRequestAsClient(global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilder request)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null request is sent as a zero handle.
                __args[0] = new JniArgumentValue((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object)request).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("postProcessHandshakeRequestAsClient.(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;)Lcom/mixpanel/android/java_websocket/handshake/ClientHandshakeBuilder;", this, __args);
                // The returned ClientHandshakeBuilder is wrapped anew; the shown code does not
                // settle whether it is the same Java object as request.
                return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshakeBuilder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(request);
            }
        }

        /// <summary>
        /// Connector for postProcessHandshakeResponseAsServer, shape with two object arguments and
        /// one object result.
        /// </summary>
        private static Delegate GetPostProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_Handler()
        {
            if (cb_postProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_ == null)
                cb_postProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_PostProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_);
            return cb_postProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_;
        }

        private static IntPtr n_PostProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_(IntPtr jnienv, IntPtr native__this, IntPtr native_request, IntPtr native_response)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake>(native_request, JniHandleOwnership.DoNotTransfer);
            global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilder response = global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilder>(native_response, JniHandleOwnership.DoNotTransfer);
            // The override's HandshakeBuilder result goes back to Java as a local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.PostProcessHandshakeResponseAsServer(request, response));
            return __ret;
        }

        [global::Android.Runtime.Register("postProcessHandshakeResponseAsServer", "(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshakeBuilder;)Lcom/mixpanel/android/java_websocket/handshake/HandshakeBuilder;", "GetPostProcessHandshakeResponseAsServer_Lcom_mixpanel_android_java_websocket_handshake_ClientHandshake_Lcom_mixpanel_android_java_websocket_handshake_ServerHandshakeBuilder_Handler")]
        public override unsafe global::Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakeBuilder PostProcessHandshakeResponseAsServer(global::Com.Mixpanel.Android.Java_websocket.Handshake.IClientHandshake request, global::Com.Mixpanel.Android.Java_websocket.Handshake.IServerHandshakeBuilder response)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object)request).Handle);
                // Both the client request and the server builder are passed by handle, with a null
                // argument becoming a zero handle.
                __args[1] = new JniArgumentValue((response == null) ? IntPtr.Zero : ((global::Java.Lang.Object)response).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("postProcessHandshakeResponseAsServer.(Lcom/mixpanel/android/java_websocket/handshake/ClientHandshake;Lcom/mixpanel/android/java_websocket/handshake/ServerHandshakeBuilder;)Lcom/mixpanel/android/java_websocket/handshake/HandshakeBuilder;", this, __args);
                // The Java return type is HandshakeBuilder, which is broader than the
                // ServerHandshakeBuilder argument, so the result is wrapped as that more general
                // interface.
                return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakeBuilder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Both argument wrappers stay alive until the JNI call completes.
                GC.KeepAlive(request);
                GC.KeepAlive(response);
            }
        }

        /// <summary>
        /// Static method with an empty connector in its Register attribute, so it has no callback
        /// and cannot be overridden. The call goes through StaticMethods on the class and needs no
        /// instance.
        /// </summary>
        [global::Android.Runtime.Register("readVersion", "(Lcom/mixpanel/android/java_websocket/handshake/Handshakedata;)I", "")]
        public static unsafe int ReadVersion(global::Com.Mixpanel.Android.Java_websocket.Handshake.IHandshakedata handshakedata)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((handshakedata == null) ? IntPtr.Zero : ((global::Java.Lang.Object)handshakedata).Handle);
                // An int comes back as a plain value, so there is no reference to own or release.
                var __rm = _members.StaticMethods.InvokeInt32Method("readVersion.(Lcom/mixpanel/android/java_websocket/handshake/Handshakedata;)I", __args);
                return __rm;
            }
            finally
            {
                GC.KeepAlive(handshakedata);
            }
        }

        /// <summary>
        /// Connector for reset, using the _JniMarshal_PP_V shape: no arguments and no result.
        /// </summary>
        private static Delegate GetResetHandler()
        {
            if (cb_reset == null)
                cb_reset = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_Reset);
            return cb_reset;
        }

        private static void n_Reset(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls Reset virtually, so a managed override runs; nothing is returned to Java.
            __this.Reset();
        }

        [global::Android.Runtime.Register("reset", "()V", "GetResetHandler")]
        public override unsafe void Reset()
        {
            // Void call with no arguments, so no result is converted back.
            _members.InstanceMethods.InvokeVirtualVoidMethod("reset.()V", this, null);
        }

        /// <summary>
        /// Connector for translateFrame, which takes a buffer and returns a list of frames.
        /// </summary>
        private static Delegate GetTranslateFrame_Ljava_nio_ByteBuffer_Handler()
        {
            if (cb_translateFrame_Ljava_nio_ByteBuffer_ == null)
                cb_translateFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_TranslateFrame_Ljava_nio_ByteBuffer_);
            return cb_translateFrame_Ljava_nio_ByteBuffer_;
        }

        private static IntPtr n_TranslateFrame_Ljava_nio_ByteBuffer_(IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Nio.ByteBuffer buffer = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer>(native_buffer, JniHandleOwnership.DoNotTransfer);
            // Converts the override's IList of frames into a java.util.List local reference for
            // Java.
            IntPtr __ret = JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.ToLocalJniHandle(__this.TranslateFrame(buffer));
            return __ret;
        }

        [global::Android.Runtime.Register("translateFrame", "(Ljava/nio/ByteBuffer;)Ljava/util/List;", "GetTranslateFrame_Ljava_nio_ByteBuffer_Handler")]
        public override unsafe global::System.Collections.Generic.IList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata> TranslateFrame(global::Java.Nio.ByteBuffer buffer)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The buffer is passed by handle; a null buffer becomes a zero handle.
                __args[0] = new JniArgumentValue((buffer == null) ? IntPtr.Zero : ((global::Java.Lang.Object)buffer).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("translateFrame.(Ljava/nio/ByteBuffer;)Ljava/util/List;", this, __args);
                // The list Java produced from the buffer is wrapped as an IList of frames, taking
                // ownership of the local reference.
                return JavaList<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(buffer);
            }
        }

        /// <summary>
        /// Connector for translateSingleFrame, which takes one buffer and returns one frame object.
        /// </summary>
        private static Delegate GetTranslateSingleFrame_Ljava_nio_ByteBuffer_Handler()
        {
            if (cb_translateSingleFrame_Ljava_nio_ByteBuffer_ == null)
                cb_translateSingleFrame_Ljava_nio_ByteBuffer_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_TranslateSingleFrame_Ljava_nio_ByteBuffer_);
            return cb_translateSingleFrame_Ljava_nio_ByteBuffer_;
        }

        private static IntPtr n_TranslateSingleFrame_Ljava_nio_ByteBuffer_(IntPtr jnienv, IntPtr native__this, IntPtr native_buffer)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Java.Nio.ByteBuffer buffer = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer>(native_buffer, JniHandleOwnership.DoNotTransfer);
            // Returns the override's single frame to Java as a local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.TranslateSingleFrame(buffer));
            return __ret;
        }

        /// <summary>
        /// Declared virtual rather than override, so this method is introduced at this level.
        /// Subclasses can override it, and Java calls then reach the override through the connector
        /// above.
        /// </summary>
        [global::Android.Runtime.Register("translateSingleFrame", "(Ljava/nio/ByteBuffer;)Lcom/mixpanel/android/java_websocket/framing/Framedata;", "GetTranslateSingleFrame_Ljava_nio_ByteBuffer_Handler")]
        public virtual unsafe global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata TranslateSingleFrame(global::Java.Nio.ByteBuffer buffer)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((buffer == null) ? IntPtr.Zero : ((global::Java.Lang.Object)buffer).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("translateSingleFrame.(Ljava/nio/ByteBuffer;)Lcom/mixpanel/android/java_websocket/framing/Framedata;", this, __args);
                // Wraps the frame the Java method parsed from the buffer, taking ownership of its
                // local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Mixpanel.Android.Java_websocket.Framing.IFramedata>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the buffer wrapper alive until Java has finished reading through its
                // handle.
                GC.KeepAlive(buffer);
            }
        }

        /// <summary>
        /// Built once for the type from the Java class name and the managed type. Every invoke
        /// above, and the class_ref, ThresholdClass, ThresholdType and JniPeerMembers properties,
        /// read from it. It is declared last, but as a static readonly field it is initialized
        /// before it is first read.
        /// </summary>
        static readonly JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/mixpanel/android/java_websocket/drafts/Draft_10", typeof(global::Com.Mixpanel.Android.Java_websocket.Drafts.Draft_10));

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            // Reports Draft_10's own Java class to the base object machinery, paired with
            // ThresholdType below.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            // The managed type recorded in _members, which is Draft_10 even when the instance is a
            // subclass.
            get { return _members.ManagedPeerType; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override JniPeerMembers JniPeerMembers
        {
            // Hands base-class code this type's member table, so calls it makes resolve against
            // Draft_10's class and method cache.
            get { return _members; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists, such as a Draft_10
        /// returned from Java. No Java constructor runs here; transfer states whether the new
        /// wrapper takes over releasing javaReference.
        /// </summary>
        protected Draft_10(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

    }
}
