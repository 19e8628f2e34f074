/*
 * Managed peer of the Java class syravo.chat.MachineIdStorage$InMemory. The public constructor
 * creates the backing Java object, and each method forwards to Java through _members by virtual
 * dispatch. The methods are virtual and registered with handler names, so Java can route calls
 * through the n_ handlers back into managed code. A managed subclass that overrides these methods
 * therefore receives the calls Java makes on the object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='MachineIdStorage.InMemory']"
	[global::Android.Runtime.RegisterAttribute ("syravo/chat/MachineIdStorage$InMemory", DoNotGenerateAcw=true)]
	public class MachineIdStorageInMemory : global::Java.Lang.Object, global::Syravo.Chat.IMachineIdStorage {
		/// <summary>
		/// This is the Java class handle for syravo/chat/MachineIdStorage$InMemory, taken from
		/// _members and shared by all instances.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap an existing Java object; transfer says whether the wrapper takes over the
		/// reference.
		/// </summary>
		protected MachineIdStorageInMemory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe MachineIdStorageInMemory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the handle is already set, this peer is bound to an existing Java object, and no
			// new Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// Creation is split into steps. Passing GetType() makes a subclass get its own Java
			// type, and the handle is stored before FinishCreateInstance because that step works
			// on this object's Java instance.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		static Delegate cb_clearMachineId;
#pragma warning disable 0169
		/// <summary>
		/// The delegate is created on first use and cached, so all registrations share one
		/// instance.
		/// </summary>
		static Delegate GetClearMachineIdHandler ()
		{
			if (cb_clearMachineId == null)
				cb_clearMachineId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearMachineId);
			return cb_clearMachineId;
		}

		static void n_ClearMachineId (IntPtr jnienv, IntPtr native__this)
		{
			// Java calls in here, and the Java object is mapped to its managed peer without taking
			// ownership, so an override in a subclass runs.
			global::Syravo.Chat.MachineIdStorageInMemory __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.MachineIdStorageInMemory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearMachineId ();
		}
#pragma warning restore 0169

		[Android.Runtime.Register ("clearMachineId", "()V", "GetClearMachineIdHandler")]
		public unsafe virtual void ClearMachineId ()
		{
			// The key combines the method name and the JNI signature, and _members uses it to find
			// and cache the method ID.
			const string __id = "clearMachineId.()V";
			
			// The dispatch is virtual on the Java side, and null is passed because the method
			// takes no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_loadMachineId;
#pragma warning disable 0169
		static Delegate GetLoadMachineIdHandler ()
		{
			if (cb_loadMachineId == null)
				cb_loadMachineId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_LoadMachineId);
			return cb_loadMachineId;
		}

		static IntPtr n_LoadMachineId (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Chat.MachineIdStorageInMemory __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.MachineIdStorageInMemory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new Java string made from the managed result to the Java caller.
			return JNIEnv.NewString (__this.LoadMachineId ());
		}
#pragma warning restore 0169

		[Android.Runtime.Register ("loadMachineId", "()Ljava/lang/String;", "GetLoadMachineIdHandler")]
		public unsafe virtual string LoadMachineId ()
		{
			const string __id = "loadMachineId.()Ljava/lang/String;";
			
			// The returned object's handle is a local reference; TransferLocalRef lets GetString
			// read it and then release it.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_saveMachineId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSaveMachineId_Ljava_lang_String_Handler ()
		{
			if (cb_saveMachineId_Ljava_lang_String_ == null)
				cb_saveMachineId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SaveMachineId_Ljava_lang_String_);
			return cb_saveMachineId_Ljava_lang_String_;
		}

		static void n_SaveMachineId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_machineId)
		{
			global::Syravo.Chat.MachineIdStorageInMemory __this = global::Java.Lang.Object.GetObject<global::Syravo.Chat.MachineIdStorageInMemory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string reference belongs to the caller, so it is read with DoNotTransfer and not
			// freed here.
			string machineId = JNIEnv.GetString (native_machineId, JniHandleOwnership.DoNotTransfer);
			__this.SaveMachineId (machineId);
		}
#pragma warning restore 0169

		[Android.Runtime.Register ("saveMachineId", "(Ljava/lang/String;)V", "GetSaveMachineId_Ljava_lang_String_Handler")]
		public unsafe virtual void SaveMachineId (string machineId)
		{
			const string __id = "saveMachineId.(Ljava/lang/String;)V";
			// The new local reference is freed in the finally block, so it is released even if the
			// Java call throws.
			IntPtr native_machineId = JNIEnv.NewString (machineId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_machineId);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_machineId);
			}
		}

		/// <summary>
		/// Binds this type to syravo/chat/MachineIdStorage$InMemory and serves the method lookups
		/// and the class handle used above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/MachineIdStorage$InMemory", typeof (MachineIdStorageInMemory));
	}
}
