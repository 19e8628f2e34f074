/*
 * Wraps a Java object that implements syravo.chat.MachineIdStorage, so managed code can call its
 * clearMachineId, loadMachineId and saveMachineId over JNI. The static n_ handlers work the other
 * way: Java calls them, and they forward each call to the managed IMachineIdStorage that is bound
 * to the Java object. The constructor first checks the handle against the interface class. It then
 * keeps a global reference to the object's concrete class, and the instance methods use that
 * reference to look up their method IDs the first time they run. Dispose releases that reference.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Syravo.Chat
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']"
    [global::Android.Runtime.Register("syravo/chat/MachineIdStorage", DoNotGenerateAcw = true)]
    internal class IMachineIdStorageInvoker : global::Java.Lang.Object, global::Syravo.Chat.IMachineIdStorage
    {
        /// <summary>
        /// This is the interface class held by _members, and Validate uses it only for the instance
        /// check; class_ref is the concrete runtime class of the wrapped object.
        /// </summary>
        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // Returns the object's own class rather than the interface class, so it tracks
            // class_ref and is zero after Dispose.
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference owned by this instance: created in the constructor, deleted in Dispose,
        /// and reset to zero afterwards.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns the managed wrapper for the handle, and transfer says whether this call takes
        /// over the given reference.
        /// </summary>
        public static new global::Syravo.Chat.IMachineIdStorage GetObject(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IMachineIdStorage>(handle, transfer);
        }

        /// <summary>
        /// This runs inside the base constructor call, so an object that does not implement
        /// syravo.chat.MachineIdStorage is rejected with InvalidCastException before the wrapper
        /// takes the handle.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!global::Android.Runtime.JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format(
                    "Unable to convert instance of type '{0}' to type '{1}'.",
                    global::Android.Runtime.JNIEnv.GetClassNameFromInstance(handle),
                    "syravo.chat.MachineIdStorage"
                ));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // The zero check plus the reset below let Dispose run twice without deleting the same
            // global reference twice.
            if (this.class_ref != IntPtr.Zero)
                global::Android.Runtime.JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IMachineIdStorageInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference that is valid only in the current JNI
            // frame, so it is promoted to a global one for the wrapper's lifetime, and the local
            // one is then freed.
            IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef(local_ref);
            global::Android.Runtime.JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_clearMachineId;
#pragma warning disable 0169
        /// <summary>
        /// The delegate is created on the first request and stored in the static field, so every
        /// later request returns the same instance.
        /// </summary>
        static Delegate GetClearMachineIdHandler()
        {
            if (cb_clearMachineId == null)
                cb_clearMachineId = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_ClearMachineId);
            return cb_clearMachineId;
        }

        static void n_ClearMachineId(IntPtr jnienv, IntPtr native__this)
        {
            // Java calls this with its own object, which is mapped to the managed implementation
            // without taking ownership of that reference before the call is forwarded.
            global::Syravo.Chat.IMachineIdStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IMachineIdStorage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ClearMachineId();
        }
#pragma warning restore 0169

        IntPtr id_clearMachineId;
        public void ClearMachineId()
        {
            // Zero means the ID has not been looked up yet; after the first call the cached ID is
            // reused for every later call on this instance.
            if (id_clearMachineId == IntPtr.Zero)
                id_clearMachineId = JNIEnv.GetMethodID(class_ref, "clearMachineId", "()V");
            JNIEnv.CallVoidMethod(((Java.Lang.Object)this).Handle, id_clearMachineId);
        }

        static Delegate cb_loadMachineId;
#pragma warning disable 0169
        static Delegate GetLoadMachineIdHandler()
        {
            if (cb_loadMachineId == null)
                cb_loadMachineId = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_LoadMachineId);
            return cb_loadMachineId;
        }

        static IntPtr n_LoadMachineId(IntPtr jnienv, IntPtr native__this)
        {
            global::Syravo.Chat.IMachineIdStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IMachineIdStorage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed result is turned into a new Java string, which is handed back to the
            // Java caller as the return value.
            return JNIEnv.NewString(__this.LoadMachineId());
        }
#pragma warning restore 0169

        IntPtr id_loadMachineId;
        public string LoadMachineId()
        {
            if (id_loadMachineId == IntPtr.Zero)
                id_loadMachineId = JNIEnv.GetMethodID(class_ref, "loadMachineId", "()Ljava/lang/String;");
            // CallObjectMethod yields a local reference; TransferLocalRef lets GetString read it
            // and then release it, so repeated loads leave no references behind.
            return JNIEnv.GetString(JNIEnv.CallObjectMethod(((Java.Lang.Object)this).Handle, id_loadMachineId), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_saveMachineId_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSaveMachineId_Ljava_lang_String_Handler()
        {
            if (cb_saveMachineId_Ljava_lang_String_ == null)
                cb_saveMachineId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_SaveMachineId_Ljava_lang_String_);
            return cb_saveMachineId_Ljava_lang_String_;
        }

        static void n_SaveMachineId_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IMachineIdStorage __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IMachineIdStorage>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument reference belongs to the Java caller, so it is only read here and not
            // released.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SaveMachineId(p0);
        }
#pragma warning restore 0169

        IntPtr id_saveMachineId_Ljava_lang_String_;
        public unsafe void SaveMachineId(string p0)
        {
            if (id_saveMachineId_Ljava_lang_String_ == IntPtr.Zero)
                id_saveMachineId_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "saveMachineId", "(Ljava/lang/String;)V");
            // The string becomes a new Java local reference, which is deleted after the call so
            // repeated saves do not fill the local reference table.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            // A one-slot argument array on the stack, matching the single String parameter in the
            // signature.
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            JNIEnv.CallVoidMethod(((Java.Lang.Object)this).Handle, id_saveMachineId_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Binds this type to the Java name syravo/chat/MachineIdStorage; java_class_ref,
        /// JniPeerMembers and ThresholdType all read from it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("syravo/chat/MachineIdStorage", typeof(IMachineIdStorageInvoker));
    }
}
