/*
 * Lets managed code use three Java classes from the syravo/messaging package through JNI, and lets
 * Java code call managed overrides. Each class keeps one static JniPeerMembers keyed by its Java
 * class name, and every call to Java goes through it by a fixed name-and-signature id.
 * BelvedereMediaHolder also runs the other way: each Register attribute names a handler getter
 * that lazily builds a delegate around a static n_ method, which finds the managed peer and calls
 * its virtual member. BuildConfig exposes constants, and EngineListRegistry wraps a Java enum
 * whose Register and RetrieveEngineList turn a list of engines into a string and a string back
 * into a list. A Java object must exist, through a constructor or a wrapped reference, before any
 * instance call.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop {

	/// <summary>
	/// Holds the package-level type registration for this assembly; RegisterPackages passes empty
	/// package and converter arrays, so it adds no Java-to-managed mappings.
	/// </summary>
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (new string[] {  }, new global::System.Converter<string, global::System.Type>[] {  });
		}

		/// <summary>
		/// Asks TypeManager for the managed type name mapped to javaType within mappings; a missing
		/// mapping gives null, and otherwise Type.GetType resolves the name, returning null when no
		/// such type loads.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			var n = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			return n == null ? null : Type.GetType (n);
		}
	}
}
namespace Syravo.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']"
	[global::Android.Runtime.Register ("syravo/messaging/BelvedereMediaHolder", DoNotGenerateAcw=true)]
	public class BelvedereMediaHolder : global::Java.Lang.Object {
		/// <summary>
		/// Per-class JNI lookup state shared by every instance; all method ids, field ids and the
		/// class handle below are resolved through it by the Java name given here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/BelvedereMediaHolder", typeof (BelvedereMediaHolder));

		internal static new IntPtr class_ref {
			get {
				// This is the JNI class handle for syravo/messaging/BelvedereMediaHolder, held
				// by _members.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static _members so the Java.Lang.Object base resolves methods against this
		/// Java class rather than its own.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		/// <summary>
		/// Gives the base class the Java class handle this binding represents, taken from the same
		/// _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the base class the managed binding type recorded in _members.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}



		/// <summary>
		/// Wraps a Java object that already exists; transfer states whether this wrapper takes
		/// ownership of javaReference. The static n_ callbacks reach instances made this way when
		/// Java hands over an object.
		/// </summary>
		protected BelvedereMediaHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/constructor[@name='BelvedereMediaHolder' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BelvedereMediaHolder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this instance, so
			// creating a second one would orphan it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passes GetType() so that when a managed subclass is being built the runtime can
				// create the matching Java type; the result is a local reference.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes over the local reference here, so it must not be deleted
				// separately.
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes construction once the handle is attached; the sequence Start,
				// SetHandle, Finish has to stay in this order.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getSelectedMedia; null until the handler getter first
		/// runs, then reused.
		/// </summary>
		static Delegate cb_getSelectedMedia;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on SelectedMedia; the runtime calls it when binding the
		/// Java method to managed code, and it builds the delegate on first use only.
		/// </summary>
		static Delegate GetGetSelectedMediaHandler ()
		{
			if (cb_getSelectedMedia == null)
				cb_getSelectedMedia = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSelectedMedia);
			return cb_getSelectedMedia;
		}

		/// <summary>
		/// Entry point when Java calls getSelectedMedia; the peer is looked up without taking
		/// ownership of native__this, and reading the virtual property lets a managed override
		/// supply the answer, which is turned into a new local Java list handle for Java to
		/// receive.
		/// </summary>
		static IntPtr n_GetSelectedMedia (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.BelvedereMediaHolder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.BelvedereMediaHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.ToLocalJniHandle (__this.SelectedMedia);
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read makes a fresh Java call through virtual dispatch, and the returned local
		/// reference is owned by the list wrapper.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult> SelectedMedia {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/method[@name='getSelectedMedia' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSelectedMedia", "()Ljava/util/List;", "GetGetSelectedMediaHandler")]
			get {
				const string __id = "getSelectedMedia.()Ljava/util/List;";
			
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to getSelectedMediaCount, built on first request.
		/// </summary>
		static Delegate cb_getSelectedMediaCount;
#pragma warning disable 0169
		static Delegate GetGetSelectedMediaCountHandler ()
		{
			if (cb_getSelectedMediaCount == null)
				cb_getSelectedMediaCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSelectedMediaCount);
			return cb_getSelectedMediaCount;
		}

		/// <summary>
		/// Resolves the managed peer and returns the virtual property, so an override's count goes
		/// straight back to Java as a JNI int.
		/// </summary>
		static int n_GetSelectedMediaCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.BelvedereMediaHolder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.BelvedereMediaHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SelectedMediaCount;
		}
#pragma warning restore 0169

		/// <summary>
		/// The int comes back by value, so no reference needs releasing.
		/// </summary>
		public virtual unsafe int SelectedMediaCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/method[@name='getSelectedMediaCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSelectedMediaCount", "()I", "GetGetSelectedMediaCountHandler")]
			get {
				const string __id = "getSelectedMediaCount.()I";
			
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to addAll, built on first request.
		/// </summary>
		static Delegate cb_addAll_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetAddAll_Ljava_util_List_Handler ()
		{
			if (cb_addAll_Ljava_util_List_ == null)
				cb_addAll_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddAll_Ljava_util_List_);
			return cb_addAll_Ljava_util_List_;
		}

		/// <summary>
		/// Java owns the incoming list reference, so it is wrapped with DoNotTransfer and left for
		/// Java to release; the call then goes to the virtual AddAll.
		/// </summary>
		static void n_AddAll_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaList)
		{
			global::Syravo.Messaging.BelvedereMediaHolder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.BelvedereMediaHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult> mediaList = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.FromJniHandle (native_mediaList, JniHandleOwnership.DoNotTransfer);
			__this.AddAll (mediaList);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/method[@name='addAll' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("addAll", "(Ljava/util/List;)V", "GetAddAll_Ljava_util_List_Handler")]
		public virtual unsafe void AddAll (global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult> mediaList)
		{
			// The id joins the Java method name and its JNI signature, a List argument and a void
			// return.
			const string __id = "addAll.(Ljava/util/List;)V";
			// Converts the managed list into a local Java list reference that Java can read.
			IntPtr native_mediaList = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.ToLocalJniHandle (mediaList);
			try {
				// One argument slot on the stack matches the single List parameter in the
				// signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mediaList);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even if Java throws, so the local reference never leaks; KeepAlive keeps
				// mediaList reachable until the Java call has returned.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mediaList);
				GC.KeepAlive (mediaList);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to clear, built on first request.
		/// </summary>
		static Delegate cb_clear;
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Clear);
			return cb_clear;
		}

		/// <summary>
		/// Lets a managed override of Clear handle a call that starts in Java.
		/// </summary>
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Syravo.Messaging.BelvedereMediaHolder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.BelvedereMediaHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/method[@name='clear' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			// No arguments or result cross the boundary, so nothing has to be converted or
			// released.
			const string __id = "clear.()V";
			
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java calls to removeAll, built on first request.
		/// </summary>
		static Delegate cb_removeAll_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetRemoveAll_Ljava_util_List_Handler ()
		{
			if (cb_removeAll_Ljava_util_List_ == null)
				cb_removeAll_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveAll_Ljava_util_List_);
			return cb_removeAll_Ljava_util_List_;
		}

		/// <summary>
		/// Handles the incoming list like n_AddAll: wrapped without ownership, then passed to the
		/// virtual RemoveAll.
		/// </summary>
		static void n_RemoveAll_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaList)
		{
			global::Syravo.Messaging.BelvedereMediaHolder __this = global::Java.Lang.Object.GetObject<global::Syravo.Messaging.BelvedereMediaHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult> mediaList = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.FromJniHandle (native_mediaList, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAll (mediaList);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='BelvedereMediaHolder']/method[@name='removeAll' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("removeAll", "(Ljava/util/List;)V", "GetRemoveAll_Ljava_util_List_Handler")]
		public virtual unsafe void RemoveAll (global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult> mediaList)
		{
			// Marshals the same way as AddAll: a local Java list built for the call and released
			// in finally.
			const string __id = "removeAll.(Ljava/util/List;)V";
			IntPtr native_mediaList = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult>.ToLocalJniHandle (mediaList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mediaList);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mediaList);
				GC.KeepAlive (mediaList);
			}
		}

	}
}
namespace Syravo.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("syravo/messaging/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// Lookup state for this class; the constants below are C# const values copied into callers
		/// at compile time, so reading them never calls into Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/BuildConfig", typeof (BuildConfig));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[global::Android.Runtime.Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "syravo.messaging";

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 53;

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = (string) "5.1.0";

		/// <summary>
		/// Wraps an existing Java reference; internal, so outside code builds instances only
		/// through the public constructor.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.messaging']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached, following the same Start,
			// SetHandle, Finish order as below.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
namespace Syravo.Messaging {
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']"
	[global::Android.Runtime.Register ("syravo/messaging/EngineListRegistry", DoNotGenerateAcw=true)]
	public sealed class EngineListRegistry : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']/field[@name='INSTANCE']"
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Syravo.Messaging.EngineListRegistry Instance {
			// Reads the Java static INSTANCE field on every access instead of caching it.
			get {
				// The id pairs the field name with its JNI type, this enum class.
				const string __id = "INSTANCE.Lsyravo/messaging/EngineListRegistry;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					// The local reference from the field read passes to the returned wrapper.
					return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineListRegistry> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lookup state for this enum class, used by both static and instance members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/EngineListRegistry", typeof (EngineListRegistry));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Ret sync")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so managed code cannot create enum constants and only receives ones made in
		/// Java.
		/// </summary>
		internal EngineListRegistry (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']/method[@name='register' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("register", "(Ljava/util/List;)Ljava/lang/String;", "")]
		public unsafe string Register (global::System.Collections.Generic.IList<global::Syravo.Messaging.IEngine> engines)
		{
			// Sends a list of engines to Java and returns the string Java produces for it.
			const string __id = "register.(Ljava/util/List;)Ljava/lang/String;";
			// Converts the managed engines list into a local Java list reference.
			IntPtr native_engines = global::Android.Runtime.JavaList<global::Syravo.Messaging.IEngine>.ToLocalJniHandle (engines);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_engines);
				// The class is sealed, so the call always goes through Java's virtual dispatch
				// without checking for a managed subclass.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// Copies the Java string into a managed string and releases its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only the argument reference, and even when Java throws; KeepAlive keeps
				// engines reachable until the call ends.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_engines);
				GC.KeepAlive (engines);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']/method[@name='retrieveEngineList' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("retrieveEngineList", "(Ljava/lang/String;)Ljava/util/List;", "")]
		public unsafe global::System.Collections.Generic.IList<global::Syravo.Messaging.IEngine> RetrieveEngineList (string registryKey)
		{
			// Takes a string and asks Java for the matching list of engines, the reverse direction
			// of Register.
			const string __id = "retrieveEngineList.(Ljava/lang/String;)Ljava/util/List;";
			// Builds a local Java string from registryKey for the single argument.
			IntPtr native_registryKey = JNIEnv.NewString (registryKey);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_registryKey);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// The returned list's local reference is owned by the wrapper, so only the key
				// string is released below.
				return global::Android.Runtime.JavaList<global::Syravo.Messaging.IEngine>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_registryKey);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lsyravo/messaging/EngineListRegistry;", "")]
		public static unsafe global::Syravo.Messaging.EngineListRegistry ValueOf (string name)
		{
			// Static call to the enum's Java valueOf; a name matching no constant makes Java
			// throw, and the exception reaches managed code.
			const string __id = "valueOf.(Ljava/lang/String;)Lsyravo/messaging/EngineListRegistry;";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The local reference to the constant passes to the returned wrapper.
				return global::Java.Lang.Object.GetObject<global::Syravo.Messaging.EngineListRegistry> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/class[@name='EngineListRegistry']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lsyravo/messaging/EngineListRegistry;", "")]
		public static unsafe global::Syravo.Messaging.EngineListRegistry[] Values ()
		{
			// Static call to the enum's Java values, which builds a new array on each call.
			const string __id = "values.()[Lsyravo/messaging/EngineListRegistry;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// Copies the Java array into a managed array of wrappers and releases the array's
			// local reference.
			return (global::Syravo.Messaging.EngineListRegistry[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Syravo.Messaging.EngineListRegistry));
		}

	}
}
