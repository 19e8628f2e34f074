/*
 * Exposes the Java class syravo/belvedere/Belvedere and its nested Builder to managed code as peer
 * objects that forward every call over JNI. Calls flow in two directions. Managed callers invoke
 * the public methods, which pack arguments into JniArgumentValue slots and call the Java method
 * through the shared JniPeerMembers. Java code reaches managed overrides through static n_
 * methods, whose delegates are built lazily by the Get…Handler methods named in each Register
 * attribute. Both directions follow the same handle rules: references the code creates are deleted
 * in finally blocks, arguments are kept alive with GC.KeepAlive until the call returns, and
 * returned references are adopted with TransferLocalRef.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Belvedere {

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']"
	[global::Android.Runtime.Register ("syravo/belvedere/Belvedere", DoNotGenerateAcw=true)]
	public class Belvedere : global::Java.Lang.Object {
		/// <summary>
		/// Single lookup table for the Java class, shared by all instances and by every method
		/// below. It resolves and caches method IDs keyed by the "name.descriptor" strings held in
		/// each __id constant.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/belvedere/Belvedere", typeof (Belvedere));

		/// <summary>
		/// Raw JNI class handle taken from the same peer type that ThresholdClass returns, so both
		/// always name one Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member table, so base-class JNI plumbing
		/// resolves members against syravo/belvedere/Belvedere rather than java/lang/Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle the runtime compares against when deciding how to dispatch a call made on
		/// an instance of this type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass; together they let the runtime tell an exact
		/// Belvedere from a managed subclass of it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object rather than creating one; transfer says whether this peer
		/// takes over the given reference (TransferLocalRef/TransferGlobalRef) or only borrows it
		/// (DoNotTransfer).
		/// </summary>
		protected Belvedere (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached marshalling delegate for camera(), built on first request and then reused for the
		/// rest of the process.
		/// </summary>
		static Delegate cb_camera;
		/// <summary>
		/// Connector named in Camera's Register attribute, so the runtime can fetch the delegate
		/// when a managed subclass overrides Camera and Java must call into it.
		/// </summary>
		static Delegate GetCameraHandler ()
		{
			if (cb_camera == null)
				cb_camera = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Camera));
			return cb_camera;
		}

		/// <summary>
		/// Entry point when Java invokes camera() on an object backed by a managed subclass: it
		/// finds the managed peer and runs the managed Camera, which may be an override.
		/// </summary>
		static IntPtr n_Camera (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this-reference belongs to the JNI call frame; this method
			// only borrows it and must not delete it.
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java expects a reference it can own, so the managed result is returned as a new
			// local handle; a null result becomes a null Java reference.
			return JNIEnv.ToLocalJniHandle (__this.Camera ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='camera' and count(parameter)=0]"
		[Register ("camera", "()Lsyravo/belvedere/MediaIntent$CameraIntentBuilder;", "GetCameraHandler")]
		public unsafe virtual global::Syravo.Belvedere.MediaIntent.CameraIntentBuilder Camera ()
		{
			// The key is the Java method name, a dot, then the JNI descriptor;
			// "()Lsyravo/belvedere/MediaIntent$CameraIntentBuilder;" reads as no arguments,
			// returning the nested CameraIntentBuilder class.
			const string __id = "camera.()Lsyravo/belvedere/MediaIntent$CameraIntentBuilder;";
			// Null is passed as the argument pointer because the Java method takes no parameters.
			// A virtual call on a managed subclass that calls base.Camera() still reaches the Java
			// body rather than looping back into the override.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef makes the returned wrapper take over the local reference from the
			// call, so no separate delete is needed here.
			return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.CameraIntentBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Same lazy delegate cache as cb_camera, for the void clearStorage() method.
		/// </summary>
		static Delegate cb_clearStorage;
		static Delegate GetClearStorageHandler ()
		{
			if (cb_clearStorage == null)
				cb_clearStorage = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ClearStorage));
			return cb_clearStorage;
		}

		/// <summary>
		/// Returns nothing to Java because the descriptor "()V" declares a void result; the managed
		/// ClearStorage runs for its side effects only.
		/// </summary>
		static void n_ClearStorage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearStorage ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='clearStorage' and count(parameter)=0]"
		[Register ("clearStorage", "()V", "GetClearStorageHandler")]
		public unsafe virtual void ClearStorage ()
		{
			const string __id = "clearStorage.()V";
			// Void form of the virtual call; nothing comes back, so there is no reference to adopt
			// or release.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Lazy delegate cache for document(), the counterpart of camera() that yields a
		/// DocumentIntentBuilder.
		/// </summary>
		static Delegate cb_document;
		static Delegate GetDocumentHandler ()
		{
			if (cb_document == null)
				cb_document = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Document));
			return cb_document;
		}

		/// <summary>
		/// Mirrors n_Camera: finds the managed peer and hands Java a fresh local reference to the
		/// DocumentIntentBuilder it returns.
		/// </summary>
		static IntPtr n_Document (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Document ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='document' and count(parameter)=0]"
		[Register ("document", "()Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;", "GetDocumentHandler")]
		public unsafe virtual global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder Document ()
		{
			// Descriptor differs from camera() only in the return type,
			// MediaIntent$DocumentIntentBuilder, so the two calls resolve to separate cached
			// method IDs.
			const string __id = "document.()Lsyravo/belvedere/MediaIntent$DocumentIntentBuilder;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaIntent.DocumentIntentBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Static, so the Register attribute names no connector: Java cannot route a static call to
		/// a managed override, and the call goes straight to the Java class through StaticMethods.
		/// </summary>
		[Register ("from", "(Landroid/content/Context;)Lsyravo/belvedere/Belvedere;", "")]
		public static unsafe global::Syravo.Belvedere.Belvedere From (global::Android.Content.Context context)
		{
			const string __id = "from.(Landroid/content/Context;)Lsyravo/belvedere/Belvedere;";
			try {
				// One stack slot for the single Context argument. The slot lives only for this
				// call and is never freed by hand.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference; the cast to
				// Java.Lang.Object reaches the JNI handle of the Context peer.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java result is adopted with TransferLocalRef; a null Java result maps to a
				// null managed Belvedere.
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context peer reachable until Java has finished with its raw handle;
				// without it the collector could finalize the peer mid-call and leave Java holding
				// a dead reference.
				GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// Field and connector names encode the Java overload (two String parameters), keeping them
		/// unique if more getFile overloads are bound.
		/// </summary>
		static Delegate cb_getFile_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetGetFile_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_getFile_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_getFile_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_GetFile_Ljava_lang_String_Ljava_lang_String_));
			return cb_getFile_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for getFile: both Java strings are turned into managed strings
		/// before the override runs.
		/// </summary>
		static IntPtr n_GetFile_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dir, IntPtr native_fileName)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string's characters into a managed string; DoNotTransfer
			// leaves the caller's reference in place for JNI to release.
			var dir = JNIEnv.GetString (native_dir, JniHandleOwnership.DoNotTransfer);
			var fileName = JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetFile (dir, fileName));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='getFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("getFile", "(Ljava/lang/String;Ljava/lang/String;)Lsyravo/belvedere/MediaResult;", "GetGetFile_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual global::Syravo.Belvedere.MediaResult GetFile (string dir, string fileName)
		{
			const string __id = "getFile.(Ljava/lang/String;Ljava/lang/String;)Lsyravo/belvedere/MediaResult;";
			// Each managed string becomes a new local Java string reference owned by this method,
			// which is why both are deleted in the finally block.
			IntPtr native_dir = JNIEnv.NewString (dir);
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_dir);
				__args [1] = new JniArgumentValue (native_fileName);
				// Arguments go in declaration order, slot 0 dir and slot 1 fileName, matching the
				// two Ljava/lang/String; entries in the descriptor.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.MediaResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Local references are released even when the Java call throws. Code that calls
				// this often in a loop could otherwise fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_dir);
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		/// <summary>
		/// One cached delegate for the four-argument getFilesFromActivityOnResult overload; the
		/// five-argument overload keeps its own cache below.
		/// </summary>
		static Delegate cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_;
		static Delegate GetGetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Handler ()
		{
			if (cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_ == null)
				cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIILL_V (n_GetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_));
			return cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_;
		}

		/// <summary>
		/// Primitive int arguments arrive as plain values, while the Intent and Callback arrive as
		/// handles that are looked up as borrowed peers before calling the managed method.
		/// </summary>
		static void n_GetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_ (IntPtr jnienv, IntPtr native__this, int requestCode, int resultCode, IntPtr native_data, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var data = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_data, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Callback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.GetFilesFromActivityOnResult (requestCode, resultCode, data, callback);
		}

		/// <summary>
		/// Descriptor (IILandroid/content/Intent;Lsyravo/belvedere/Callback;)V reads as int, int,
		/// Intent, Callback, returning void; the parameter order must stay aligned with the __args
		/// slots below.
		/// </summary>
		[Register ("getFilesFromActivityOnResult", "(IILandroid/content/Intent;Lsyravo/belvedere/Callback;)V", "GetGetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Handler")]
		public unsafe virtual void GetFilesFromActivityOnResult (int requestCode, int resultCode, global::Android.Content.Intent data, global::Syravo.Belvedere.Callback callback)
		{
			const string __id = "getFilesFromActivityOnResult.(IILandroid/content/Intent;Lsyravo/belvedere/Callback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Integers are stored directly in the argument slots; only reference types need
				// handles.
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (resultCode);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				// callback is typed as Syravo.Belvedere.Callback, so its Handle is read without a
				// cast; a null callback goes to Java as a null reference.
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both reference arguments are kept alive past the call. The ints need no such
				// care because they are copied into the slots.
				GC.KeepAlive (data);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Separate cache for the overload with a trailing boolean, marked by the Z in the field
		/// name and in the JNI descriptor.
		/// </summary>
		static Delegate cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z;
		static Delegate GetGetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_ZHandler ()
		{
			if (cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z == null)
				cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIILLZ_V (n_GetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z));
			return cb_getFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z;
		}

		/// <summary>
		/// The trailing bool resolveFiles arrives already converted from the Java boolean and is
		/// passed through unchanged.
		/// </summary>
		static void n_GetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_Z (IntPtr jnienv, IntPtr native__this, int requestCode, int resultCode, IntPtr native_data, IntPtr native__callback, bool resolveFiles)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var data = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_data, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Callback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.GetFilesFromActivityOnResult (requestCode, resultCode, data, callback, resolveFiles);
		}

		/// <summary>
		/// Differs from the four-argument form only by the final Z (boolean) parameter, so each
		/// overload resolves to its own Java method ID.
		/// </summary>
		[Register ("getFilesFromActivityOnResult", "(IILandroid/content/Intent;Lsyravo/belvedere/Callback;Z)V", "GetGetFilesFromActivityOnResult_IILandroid_content_Intent_Lsyravo_belvedere_Callback_ZHandler")]
		public unsafe virtual void GetFilesFromActivityOnResult (int requestCode, int resultCode, global::Android.Content.Intent data, global::Syravo.Belvedere.Callback callback, bool resolveFiles)
		{
			const string __id = "getFilesFromActivityOnResult.(IILandroid/content/Intent;Lsyravo/belvedere/Callback;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (requestCode);
				__args [1] = new JniArgumentValue (resultCode);
				__args [2] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [3] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				// Fifth slot carries resolveFiles; with 5 slots, indexes 0 to 4 match the five
				// descriptor entries in order.
				__args [4] = new JniArgumentValue (resolveFiles);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (data);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Lazy delegate cache for getShareIntent(Uri, String); it shares the _JniMarshal_PPLL_L
		/// delegate shape with getFile and getViewIntent, since all take two references and return
		/// one.
		/// </summary>
		static Delegate cb_getShareIntent_Landroid_net_Uri_Ljava_lang_String_;
		static Delegate GetGetShareIntent_Landroid_net_Uri_Ljava_lang_String_Handler ()
		{
			if (cb_getShareIntent_Landroid_net_Uri_Ljava_lang_String_ == null)
				cb_getShareIntent_Landroid_net_Uri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_GetShareIntent_Landroid_net_Uri_Ljava_lang_String_));
			return cb_getShareIntent_Landroid_net_Uri_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Uri handle to its peer and the content-type handle to a managed string,
		/// then returns the override's Intent as a new local reference.
		/// </summary>
		static IntPtr n_GetShareIntent_Landroid_net_Uri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri, IntPtr native_contentType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			var contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetShareIntent (uri, contentType));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='getShareIntent' and count(parameter)=2 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='java.lang.String']]"
		[Register ("getShareIntent", "(Landroid/net/Uri;Ljava/lang/String;)Landroid/content/Intent;", "GetGetShareIntent_Landroid_net_Uri_Ljava_lang_String_Handler")]
		public unsafe virtual global::Android.Content.Intent GetShareIntent (global::Android.Net.Uri uri, string contentType)
		{
			const string __id = "getShareIntent.(Landroid/net/Uri;Ljava/lang/String;)Landroid/content/Intent;";
			// Only the string needs a new Java reference; the Uri already has one through its
			// peer.
			IntPtr native_contentType = JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null uri becomes a Java null, and a null Intent result maps back to null.
				__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				__args [1] = new JniArgumentValue (native_contentType);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The string reference is deleted and the uri kept alive only after the call has
				// returned, because Java reads both during the call.
				JNIEnv.DeleteLocalRef (native_contentType);
				GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Lazy delegate cache for getViewIntent, which has the same parameter shape as
		/// getShareIntent but calls a different Java method.
		/// </summary>
		static Delegate cb_getViewIntent_Landroid_net_Uri_Ljava_lang_String_;
		static Delegate GetGetViewIntent_Landroid_net_Uri_Ljava_lang_String_Handler ()
		{
			if (cb_getViewIntent_Landroid_net_Uri_Ljava_lang_String_ == null)
				cb_getViewIntent_Landroid_net_Uri_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_L (n_GetViewIntent_Landroid_net_Uri_Ljava_lang_String_));
			return cb_getViewIntent_Landroid_net_Uri_Ljava_lang_String_;
		}

		static IntPtr n_GetViewIntent_Landroid_net_Uri_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri, IntPtr native_contentType)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			var contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
			// Same handle rules as n_GetShareIntent: borrowed inputs, with a new local reference
			// handed back to Java.
			return JNIEnv.ToLocalJniHandle (__this.GetViewIntent (uri, contentType));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='getViewIntent' and count(parameter)=2 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='java.lang.String']]"
		[Register ("getViewIntent", "(Landroid/net/Uri;Ljava/lang/String;)Landroid/content/Intent;", "GetGetViewIntent_Landroid_net_Uri_Ljava_lang_String_Handler")]
		public unsafe virtual global::Android.Content.Intent GetViewIntent (global::Android.Net.Uri uri, string contentType)
		{
			const string __id = "getViewIntent.(Landroid/net/Uri;Ljava/lang/String;)Landroid/content/Intent;";
			// The new string reference is released in the finally block below, as in
			// GetShareIntent.
			IntPtr native_contentType = JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				__args [1] = new JniArgumentValue (native_contentType);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_contentType);
				GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Cache for the void two-reference overload grantPermissionsForUri(Intent, Uri).
		/// </summary>
		static Delegate cb_grantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_;
		static Delegate GetGrantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_Handler ()
		{
			if (cb_grantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_ == null)
				cb_grantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_V (n_GrantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_));
			return cb_grantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_;
		}

		/// <summary>
		/// Both arguments are borrowed peers; Java owns their references, so nothing is deleted
		/// here.
		/// </summary>
		static void n_GrantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_uri)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			var uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			__this.GrantPermissionsForUri (intent, uri);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='grantPermissionsForUri' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.net.Uri']]"
		[Register ("grantPermissionsForUri", "(Landroid/content/Intent;Landroid/net/Uri;)V", "GetGrantPermissionsForUri_Landroid_content_Intent_Landroid_net_Uri_Handler")]
		public unsafe virtual void GrantPermissionsForUri (global::Android.Content.Intent intent, global::Android.Net.Uri uri)
		{
			const string __id = "grantPermissionsForUri.(Landroid/content/Intent;Landroid/net/Uri;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// No new JNI references are made in this method, so the finally block only needs
				// GC.KeepAlive, with no DeleteLocalRef.
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (intent);
				GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Cache for resolveUris, which takes a java.util.List, a String and a Callback.
		/// </summary>
		static Delegate cb_resolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_;
		static Delegate GetResolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_Handler ()
		{
			if (cb_resolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_ == null)
				cb_resolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLL_V (n_ResolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_));
			return cb_resolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_;
		}

		static void n_ResolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uris, IntPtr native_directory, IntPtr native__callback)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Presents the Java list handle as a managed IList of Uri without taking ownership of
			// the list reference.
			var uris = global::Android.Runtime.JavaList<global::Android.Net.Uri>.FromJniHandle (native_uris, JniHandleOwnership.DoNotTransfer);
			var directory = JNIEnv.GetString (native_directory, JniHandleOwnership.DoNotTransfer);
			var callback = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Callback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.ResolveUris (uris, directory, callback);
		}

		[Register ("resolveUris", "(Ljava/util/List;Ljava/lang/String;Lsyravo/belvedere/Callback;)V", "GetResolveUris_Ljava_util_List_Ljava_lang_String_Lsyravo_belvedere_Callback_Handler")]
		public unsafe virtual void ResolveUris (global::System.Collections.Generic.IList<global::Android.Net.Uri> uris, string directory, global::Syravo.Belvedere.Callback callback)
		{
			const string __id = "resolveUris.(Ljava/util/List;Ljava/lang/String;Lsyravo/belvedere/Callback;)V";
			// The managed list is turned into a local Java list reference for the call; it is
			// owned here and deleted in the finally block.
			IntPtr native_uris = global::Android.Runtime.JavaList<global::Android.Net.Uri>.ToLocalJniHandle (uris);
			IntPtr native_directory = JNIEnv.NewString (directory);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_uris);
				__args [1] = new JniArgumentValue (native_directory);
				__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : callback.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both locally created references, the list and the directory string, are deleted;
				// the callback is only kept alive because its reference belongs to its peer.
				JNIEnv.DeleteLocalRef (native_uris);
				JNIEnv.DeleteLocalRef (native_directory);
				GC.KeepAlive (uris);
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cache for the single-argument revokePermissionsForUri, the counterpart of
		/// grantPermissionsForUri.
		/// </summary>
		static Delegate cb_revokePermissionsForUri_Landroid_net_Uri_;
		static Delegate GetRevokePermissionsForUri_Landroid_net_Uri_Handler ()
		{
			if (cb_revokePermissionsForUri_Landroid_net_Uri_ == null)
				cb_revokePermissionsForUri_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RevokePermissionsForUri_Landroid_net_Uri_));
			return cb_revokePermissionsForUri_Landroid_net_Uri_;
		}

		/// <summary>
		/// Looks up the borrowed Uri peer and forwards it to the managed method, which may be
		/// overridden.
		/// </summary>
		static void n_RevokePermissionsForUri_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
			__this.RevokePermissionsForUri (uri);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere']/method[@name='revokePermissionsForUri' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("revokePermissionsForUri", "(Landroid/net/Uri;)V", "GetRevokePermissionsForUri_Landroid_net_Uri_Handler")]
		public unsafe virtual void RevokePermissionsForUri (global::Android.Net.Uri uri)
		{
			const string __id = "revokePermissionsForUri.(Landroid/net/Uri;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One slot, since the descriptor (Landroid/net/Uri;)V has a single reference
				// parameter and a void result.
				__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (uri);
			}
		}

		/// <summary>
		/// Static like From, so the Register attribute names no connector and no managed override
		/// can intercept the call.
		/// </summary>
		[Register ("setSingletonInstance", "(Lsyravo/belvedere/Belvedere;)V", "")]
		public static unsafe void SetSingletonInstance (global::Syravo.Belvedere.Belvedere belvedere)
		{
			const string __id = "setSingletonInstance.(Lsyravo/belvedere/Belvedere;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null belvedere is passed to Java as a null reference; the Belvedere peer's
				// Handle is used directly, with no cast.
				__args [0] = new JniArgumentValue ((belvedere == null) ? IntPtr.Zero : belvedere.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (belvedere);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere.Builder']"
		[global::Android.Runtime.Register ("syravo/belvedere/Belvedere$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// The nested class has its own member table for syravo/belvedere/Belvedere$Builder, so
			/// its method IDs are cached apart from the outer class's.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/belvedere/Belvedere$Builder", typeof (Builder));

			/// <summary>
			/// Raw JNI class handle for Belvedere$Builder, matching the Builder's ThresholdClass.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Points the base class at the Builder's member table rather than the outer
				// Belvedere one.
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
			/// Wraps an existing Java Builder; the Context constructor below is the one that
			/// creates a new Java object.
			/// </summary>
			protected Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere.Builder']/constructor[@name='Belvedere.Builder' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
			[Register (".ctor", "(Landroid/content/Context;)V", "")]
			public unsafe Builder (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call starts with no handle. If a Java object is already attached to
				// this peer at this point, returning here avoids creating a second one.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
					// Creates the Java object for the runtime type, which can be a managed
					// subclass of Builder, using the (Context)V constructor descriptor.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
					// The handle must be attached before FinishCreateInstance, because finishing
					// the construction needs this peer as its target.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction with the same descriptor and arguments as
					// StartCreateInstance; the two must agree or a different Java constructor
					// would be looked up.
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
				} finally {
					// Keeps the context peer alive across both construction calls, since Java
					// reads its raw handle in each.
					GC.KeepAlive (context);
				}
			}

			/// <summary>
			/// Lazy delegate cache for build(), letting Java call a managed override of Build.
			/// </summary>
			static Delegate cb_build;
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Build));
				return cb_build;
			}

			/// <summary>
			/// Returns the Belvedere that the managed Build produced to Java as a new local
			/// reference.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lsyravo/belvedere/Belvedere;", "GetBuildHandler")]
			public unsafe virtual global::Syravo.Belvedere.Belvedere Build ()
			{
				const string __id = "build.()Lsyravo/belvedere/Belvedere;";
				// No arguments; the returned Belvedere reference is adopted by the wrapper on the
				// next line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cache for debug(boolean), named with the Z suffix of its one boolean parameter.
			/// </summary>
			static Delegate cb_debug_Z;
			static Delegate GetDebug_ZHandler ()
			{
				if (cb_debug_Z == null)
					cb_debug_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_L (n_Debug_Z));
				return cb_debug_Z;
			}

			/// <summary>
			/// Passes the Java boolean straight through and returns the Builder from the override
			/// as a new local reference, keeping the fluent chain intact on the Java side.
			/// </summary>
			static IntPtr n_Debug_Z (IntPtr jnienv, IntPtr native__this, bool debug)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Debug (debug));
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='Belvedere.Builder']/method[@name='debug' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("debug", "(Z)Lsyravo/belvedere/Belvedere$Builder;", "GetDebug_ZHandler")]
			public unsafe virtual global::Syravo.Belvedere.Belvedere.Builder Debug (bool debug)
			{
				const string __id = "debug.(Z)Lsyravo/belvedere/Belvedere$Builder;";
				// No try/finally is needed here: a bool creates no JNI reference and there is no
				// object to keep alive.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (debug);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returns whatever Builder the Java method returned, wrapped as a peer, so calls
				// such as new Builder(ctx).Debug(true).Build() can chain.
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.Belvedere.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
