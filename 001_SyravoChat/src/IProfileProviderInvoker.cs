/*
 * Wraps a Java object that implements the ProfileProvider Java interface, so managed code can call
 * it through JNI. It also supplies static entry points for calls that come from Java into managed
 * code. The constructor checks the handle's Java class, then keeps a global reference to the
 * object's runtime class. Each managed method looks up its JNI method ID against that class on its
 * first call and reuses the ID afterwards, passing arguments in a stack-allocated JValue array.
 * The n_ methods find the managed peer for the Java "this" and forward the call; the Get...Handler
 * methods create and cache the delegates that bind them.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Syravo.Service;
using Java.Interop;
using Java.Lang;
using JavaObject = Java.Lang.Object;
using SyravoCallback = Com.Syravo.Service.SyravoCallback;

namespace Syravo.Chat
{
    /// <summary>
    /// DoNotGenerateAcw tells the Android build not to emit a Java callable wrapper for this class,
    /// because it only wraps objects that Java has already created.
    /// </summary>
    [global::Android.Runtime.Register("syravo/chat/ProfileProvider", DoNotGenerateAcw = true)]
    internal class IProfileProviderInvoker : JavaObject, IProfileProvider
    {
        /// <summary>
        /// Member table keyed by the Java interface name and shared by every instance;
        /// java_class_ref and the JniPeerMembers override both read from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("syravo/chat/ProfileProvider", typeof(IProfileProviderInvoker));

        /// <summary>
        /// The interface's own class reference, used only by Validate for the instance-of check. It
        /// differs from class_ref, which is the wrapped object's concrete class.
        /// </summary>
        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns the shared static member table, so every instance reports the same peer members,
        /// whatever its concrete Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Returns the per-instance class_ref rather than the shared interface class, so after
        /// Dispose this reports IntPtr.Zero.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's runtime class. It is set in the constructor and
        /// released in Dispose. Each GetMethodID call in this class resolves against it, so method
        /// IDs come from the implementing class, not the interface.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns the managed peer for a raw handle; transfer states whether the caller's
        /// reference passes to the returned object or stays with the caller.
        /// </summary>
        public static IProfileProvider GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return GetObject<IProfileProvider>(handle, transfer);
        }

        /// <summary>
        /// Runs inside the base-constructor call, so a handle whose Java object does not implement
        /// the interface throws InvalidCastException before any peer is built. The message names
        /// the object's actual Java class next to the expected interface name.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance(handle), "syravo.chat.ProfileProvider"));
            return handle;
        }

        /// <summary>
        /// Releases the class reference before the base class disposes the object handle itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The guard and the reset to zero let Dispose run more than once: a second call finds
            // IntPtr.Zero and skips the delete.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handle is already set by the base constructor when this body runs, so the class lookup
        /// below reads the validated object.
        /// </summary>
        public IProfileProviderInvoker(IntPtr handle, JniHandleOwnership transfer)
            : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference, which is valid only in the current JNI
            // frame. It is promoted to a global reference so that later method lookups can use it,
            // and the local copy is deleted at once so it does not occupy a local reference slot.
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            this.class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        /// <summary>
        /// The delegate cache is static and shared by all instances; the method ID below is per
        /// instance because it is resolved against that instance's class_ref.
        /// </summary>
        static Delegate cb_getVisitorInfo;
        IntPtr id_getVisitorInfo;

        /// <summary>
        /// Builds the delegate for n_GetVisitorInfo on first request and returns the same cached
        /// delegate on every later request.
        /// </summary>
        static Delegate GetGetVisitorInfoHandler()
        {
            if (cb_getVisitorInfo == null)
                cb_getVisitorInfo = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetVisitorInfo);
            return cb_getVisitorInfo;
        }

        /// <summary>
        /// Entry point for calls from Java. The Java "this" reference belongs to the JNI caller,
        /// hence DoNotTransfer. The property value becomes a local JNI handle, which Java receives
        /// as the method's return value.
        /// </summary>
        static IntPtr n_GetVisitorInfo(IntPtr jnienv, IntPtr native__this)
        {
            return JNIEnv.ToLocalJniHandle(JavaObject.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).VisitorInfo);
        }

        public VisitorInfo VisitorInfo
        {
            get
            {
                // Resolved once per instance; the signature names a method with no parameters that
                // returns a VisitorInfo.
                if (id_getVisitorInfo == IntPtr.Zero)
                    id_getVisitorInfo = JNIEnv.GetMethodID(class_ref, "getVisitorInfo", "()Lsyravo/chat/VisitorInfo;");
                // TransferLocalRef hands the local reference returned by the call to the resulting
                // wrapper, so this method does not delete it.
                return GetObject<VisitorInfo>(JNIEnv.CallObjectMethod(Handle, id_getVisitorInfo), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Delegate cache and per-instance method ID for addVisitorTags, which takes a list and a
        /// callback.
        /// </summary>
        static Delegate cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;

        static Delegate GetAddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == null)
                cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_AddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_);
            return cb_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// The Java list is wrapped without taking ownership, since the reference belongs to the
        /// JNI caller. The callback peer is looked up the same way before both are forwarded to the
        /// managed implementation.
        /// </summary>
        static void n_AddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IList<string> p0 = JavaList<string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.AddVisitorTags(p0, p1);
        }

        /// <summary>
        /// Resolves the two-argument method ID on first use and reuses it afterwards.
        /// </summary>
        public unsafe void AddVisitorTags(IList<string> p0, SyravoCallback p1)
        {
            if (id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "addVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V");
            // Builds a Java list from p0 and returns a local reference to it. That reference is
            // deleted after the call, so the list is not kept on the managed side.
            IntPtr native_p0 = JavaList<string>.ToLocalJniHandle(p0);
            // Two slots, filled in the order of the JNI signature: list first, then callback. The
            // stack array lasts only for this call.
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            // A null callback is passed to Java as a null reference. A non-null one passes its
            // existing handle, which its managed peer still owns, so it is not deleted here.
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_addVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate cb_appendVisitorNote_Ljava_lang_String_;
        IntPtr id_appendVisitorNote_Ljava_lang_String_;

        static Delegate GetAppendVisitorNote_Ljava_lang_String_Handler()
        {
            if (cb_appendVisitorNote_Ljava_lang_String_ == null)
                cb_appendVisitorNote_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_AppendVisitorNote_Ljava_lang_String_);
            return cb_appendVisitorNote_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Java string into a managed string without taking the caller's reference,
        /// then forwards to the one-argument overload.
        /// </summary>
        static void n_AppendVisitorNote_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AppendVisitorNote(p0);
        }

        /// <summary>
        /// Creates a temporary Java string from p0, passes it as the only argument, and deletes the
        /// local reference once the call returns.
        /// </summary>
        public unsafe void AppendVisitorNote(string p0)
        {
            if (id_appendVisitorNote_Ljava_lang_String_ == IntPtr.Zero)
                id_appendVisitorNote_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "appendVisitorNote", "(Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            JNIEnv.CallVoidMethod(Handle, id_appendVisitorNote_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// This overload shares its Java method name with the one-argument version. JNI method IDs
        /// depend on the full signature, so it keeps its own ID field and does its own lookup.
        /// </summary>
        static Delegate cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        [global::System.ObsoleteAttribute]
        static Delegate GetAppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
                cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_AppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
            return cb_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Forwards both the converted string and the callback peer to the two-argument managed
        /// overload.
        /// </summary>
        [global::System.ObsoleteAttribute]
        static void n_AppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.AppendVisitorNote(p0, p1);
        }

        /// <summary>
        /// Differs from the one-argument overload only in the callback slot, which follows the same
        /// null-to-zero rule as the other callbacks in this class.
        /// </summary>
        public unsafe void AppendVisitorNote(string p0, SyravoCallback p1)
        {
            if (id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "appendVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_appendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
            // Only the string was created here, so it is the only reference this method deletes;
            // the callback handle is left untouched.
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate cb_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_;

        static Delegate GetClearVisitorNotes_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_ == null)
                cb_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_ClearVisitorNotes_Lcom_syravo_service_SyravoCallback_);
            return cb_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Only the callback reaches the managed implementation; no other argument is converted.
        /// </summary>
        static void n_ClearVisitorNotes_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p0 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ClearVisitorNotes(p0);
        }

        /// <summary>
        /// Nothing temporary is created, so there is no local reference to release after the call.
        /// </summary>
        public unsafe void ClearVisitorNotes(SyravoCallback p0)
        {
            if (id_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "clearVisitorNotes", "(Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod(Handle, id_clearVisitorNotes_Lcom_syravo_service_SyravoCallback_, __args);
        }

        static Delegate cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
        IntPtr id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;

        static Delegate GetObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler()
        {
            if (cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == null)
                cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_ObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_);
            return cb_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_;
        }

        /// <summary>
        /// Resolves the scope and observer peers from their handles without taking ownership, then
        /// forwards both.
        /// </summary>
        static void n_ObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            ObservationScope p0 = global::Java.Lang.Object.GetObject<ObservationScope>(native_p0, JniHandleOwnership.DoNotTransfer);
            IObserver p1 = global::Java.Lang.Object.GetObject<IObserver>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ObserveVisitorInfo(p0, p1);
        }

        /// <summary>
        /// Both arguments already have Java handles, so they are passed as they are, with null
        /// becoming a null reference.
        /// </summary>
        public unsafe void ObserveVisitorInfo(ObservationScope p0, IObserver p1)
        {
            if (id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ == IntPtr.Zero)
                id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_ = JNIEnv.GetMethodID(class_ref, "observeVisitorInfo", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_observeVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_, __args);
        }

        /// <summary>
        /// Delegate cache and method ID for removeVisitorTags, which has the same parameter shape
        /// as addVisitorTags.
        /// </summary>
        static Delegate cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;

        static Delegate GetRemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == null)
                cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_RemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_);
            return cb_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Same conversion path as the add-tags entry point: a non-owning list wrapper plus a
        /// callback peer.
        /// </summary>
        static void n_RemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            IList<string> p0 = JavaList<string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.RemoveVisitorTags(p0, p1);
        }

        /// <summary>
        /// Same order of steps as AddVisitorTags: lazy ID lookup, a temporary Java list, the call,
        /// then deletion of the list reference.
        /// </summary>
        public unsafe void RemoveVisitorTags(IList<string> p0, SyravoCallback p1)
        {
            if (id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "removeVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V");
            IntPtr native_p0 = JavaList<string>.ToLocalJniHandle(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_removeVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;

        static Delegate GetSetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ == null)
                cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_SetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_);
            return cb_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Resolves the VisitorInfo and callback peers from the Java arguments and forwards them
        /// unchanged.
        /// </summary>
        static void n_SetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            VisitorInfo p0 = global::Java.Lang.Object.GetObject<VisitorInfo>(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetVisitorInfo(p0, p1);
        }

        /// <summary>
        /// Both arguments are existing Java objects, so no local references are made or freed here.
        /// </summary>
        public unsafe void SetVisitorInfo(VisitorInfo p0, SyravoCallback p1)
        {
            if (id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "setVisitorInfo", "(Lsyravo/chat/VisitorInfo;Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_setVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_, __args);
        }

        static Delegate cb_setVisitorNote_Ljava_lang_String_;
        IntPtr id_setVisitorNote_Ljava_lang_String_;

        static Delegate GetSetVisitorNote_Ljava_lang_String_Handler()
        {
            if (cb_setVisitorNote_Ljava_lang_String_ == null)
                cb_setVisitorNote_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SetVisitorNote_Ljava_lang_String_);
            return cb_setVisitorNote_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Java string argument and forwards it to the one-argument managed overload.
        /// </summary>
        static void n_SetVisitorNote_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetVisitorNote(p0);
        }

        /// <summary>
        /// Same pattern as the one-argument AppendVisitorNote, but it targets setVisitorNote: a
        /// temporary string reference is created, passed, and deleted after the call.
        /// </summary>
        public unsafe void SetVisitorNote(string p0)
        {
            if (id_setVisitorNote_Ljava_lang_String_ == IntPtr.Zero)
                id_setVisitorNote_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setVisitorNote", "(Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            JNIEnv.CallVoidMethod(Handle, id_setVisitorNote_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        /// <summary>
        /// The ID field above is separate from the one-argument setVisitorNote ID, because the two
        /// overloads have different JNI signatures.
        /// </summary>
        [global::System.ObsoleteAttribute]
        static Delegate GetSetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == null)
                cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_SetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_);
            return cb_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_;
        }

        [global::System.ObsoleteAttribute]
        static void n_SetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetVisitorNote(p0, p1);
        }

        /// <summary>
        /// The temporary string reference is deleted after the call; the callback handle stays
        /// owned by its managed peer.
        /// </summary>
        public unsafe void SetVisitorNote(string p0, SyravoCallback p1)
        {
            if (id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "setVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_setVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        static Delegate cb_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;
        IntPtr id_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;

        static Delegate GetTrackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_Handler()
        {
            if (cb_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ == null)
                cb_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_V)n_TrackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_);
            return cb_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_;
        }

        /// <summary>
        /// Looks up the path and callback peers without taking ownership and forwards them to the
        /// managed implementation.
        /// </summary>
        static void n_TrackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            IProfileProvider __this = global::Java.Lang.Object.GetObject<IProfileProvider>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            VisitorPath p0 = global::Java.Lang.Object.GetObject<VisitorPath>(native_p0, JniHandleOwnership.DoNotTransfer);
            SyravoCallback p1 = global::Java.Lang.Object.GetObject<SyravoCallback>(native_p1, JniHandleOwnership.DoNotTransfer);
            __this.TrackVisitorPath(p0, p1);
        }

        /// <summary>
        /// Both handles are passed directly, in signature order (path first, then callback), and a
        /// null argument becomes a Java null.
        /// </summary>
        public unsafe void TrackVisitorPath(VisitorPath p0, SyravoCallback p1)
        {
            if (id_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ == IntPtr.Zero)
                id_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_ = JNIEnv.GetMethodID(class_ref, "trackVisitorPath", "(Lsyravo/chat/VisitorPath;Lcom/syravo/service/SyravoCallback;)V");
            JValue* __args = stackalloc JValue[2];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args[1] = new JValue(p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod(Handle, id_trackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_, __args);
        }
    }
}
