/*
 * Wraps a Java object that implements syravo.chat.Observer and exposes its single update(Object)
 * method. Managed calls go out through Update, and Java calls come in through
 * n_Update_Ljava_lang_Object_. The constructor validates the handle and caches a global reference
 * to the object's class, which Update uses for its method lookup and Dispose releases.
 */
using System;
using Android.Runtime;

namespace Syravo.Chat
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Observer']"
    [global::Android.Runtime.Register("syravo/chat/Observer", DoNotGenerateAcw = true)]
    internal class IObserverInvoker : global::Java.Lang.Object, global::Syravo.Chat.IObserver
    {
        /// <summary>
        /// This is the interface class from _members, used only by Validate; the per-instance
        /// class_ref holds the object's concrete class.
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
            // Follows class_ref, so it reflects the concrete class of this particular wrapped
            // object.
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global class reference owned by this wrapper; it is set in the constructor and is zero
        /// once disposed.
        /// </summary>
        IntPtr class_ref;

        public static new global::Syravo.Chat.IObserver GetObject(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // The check runs before the base constructor stores the handle. An object not
            // implementing syravo.chat.Observer throws InvalidCastException.
            if (!global::Android.Runtime.JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format(
                    "Unable to convert instance of type '{0}' to type '{1}'.",
                    global::Android.Runtime.JNIEnv.GetClassNameFromInstance(handle),
                    "syravo.chat.Observer"
                ));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // The zero check and the reset after it keep a second Dispose from deleting the
            // reference again.
            if (this.class_ref != IntPtr.Zero)
                global::Android.Runtime.JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IObserverInvoker(IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // The local class reference is valid only in the current frame, so a global copy is
            // kept and the local one is freed at once.
            IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef(local_ref);
            global::Android.Runtime.JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_update_Ljava_lang_Object_;
#pragma warning disable 0169
        static Delegate GetUpdate_Ljava_lang_Object_Handler()
        {
            // The delegate is created once per type and reused for every later registration
            // request.
            if (cb_update_Ljava_lang_Object_ == null)
                cb_update_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_Update_Ljava_lang_Object_);
            return cb_update_Ljava_lang_Object_;
        }

        static void n_Update_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Syravo.Chat.IObserver __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.IObserver>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument is mapped to a managed Java.Lang.Object without taking ownership,
            // because the reference belongs to the Java caller.
            global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Update(p0);
        }
#pragma warning restore 0169

        IntPtr id_update_Ljava_lang_Object_;
        public unsafe void Update(global::Java.Lang.Object p0)
        {
            // The method ID is looked up on the first call and cached on this instance for every
            // later call.
            if (id_update_Ljava_lang_Object_ == IntPtr.Zero)
                id_update_Ljava_lang_Object_ = JNIEnv.GetMethodID(class_ref, "update", "(Ljava/lang/Object;)V");
            // ToLocalJniHandle gives a fresh local reference to p0, and the call below releases it
            // once the Java method returns.
            IntPtr native_p0 = JNIEnv.ToLocalJniHandle(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            JNIEnv.CallVoidMethod(((Java.Lang.Object)this).Handle, id_update_Ljava_lang_Object_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
        }

        /// <summary>
        /// Ties this type to the Java name syravo/chat/Observer, which is the source of
        /// java_class_ref and the peer type.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("syravo/chat/Observer", typeof(IObserverInvoker));
    }
}
