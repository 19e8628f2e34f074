/*
 * Exposes the Java class syravo/belvedere/BelvedereUi and its nested ImageStreamBuilder and
 * UiConfig classes to C# as JNI peers. Each managed type keeps one static XAPeerMembers table
 * built from its JNI class name, and its handle properties and calls go through that table. The
 * static ImageStream call and every builder and UiConfig method name the Java member with an id of
 * the form name.signature. ImageStream(context) is the entry point: it returns a builder whose
 * With... methods each call the Java method of the same name and wrap the builder Java returns, so
 * calls can be chained. For each virtual method, a static Get...Handler lazily builds a delegate
 * to an n_... callback, so a Java call can reach an override written in a C# subclass. Strings,
 * lists and arrays are turned into JNI local references before a call and released in a finally
 * block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Belvedere
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi']"
	[global::Android.Runtime.Register ("syravo/belvedere/BelvedereUi", DoNotGenerateAcw=true)]
	public class BelvedereUi : global::Java.Lang.Object
	{
		/// <summary>
		/// JNI class handle of syravo/belvedere/BelvedereUi, shared by all instances through
		/// _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle is read from _members on every access rather than stored in a field,
				// so it always refers to the class that _members was built for.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Java.Interop reaches this type's class and method lookups through this property;
		/// returning the static _members means every instance shares one table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, so a subclass that does not
		/// override them still reports the BelvedereUi Java class and managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Built once per type from the JNI class name and the managed type. Every class handle and
		/// member call in BelvedereUi depends on it, so the name must match the Java class exactly,
		/// because the class is looked up by that name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/belvedere/BelvedereUi", typeof (global::Syravo.Belvedere.BelvedereUi));

		/// <summary>
		/// Wraps an existing Java object handle; transfer says whether this wrapper takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		protected BelvedereUi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BelvedereUi () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached to this peer when the body runs, returning here
			// keeps a second Java object from being created for it.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than a fixed type lets a C# subclass get its own Java
			// object. The three steps must keep this order: create the instance with the
			// no-argument signature ()V, bind it with SetHandle, then let FinishCreateInstance
			// complete construction.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this peer, so it is not deleted
			// separately here.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi']/method[@name='imageStream' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("imageStream", "(Landroid/content/Context;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "")]
		public static unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder ImageStream (global::Android.Content.Context context)
		{
			// Passes one JNI argument: the context's handle, or IntPtr.Zero when context is null.
			// It then wraps the Java builder that comes back as an ImageStreamBuilder peer.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("imageStream.(Landroid/content/Context;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", __args);
				// TransferLocalRef gives the returned local reference to the wrapper. If a managed
				// peer already exists for that Java object, GetObject may return that peer instead
				// of a new one.
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps context reachable until the Java call has returned, so the garbage
				// collector cannot collect it and release its handle while Java still holds the
				// raw pointer taken above.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']"
		[global::Android.Runtime.Register ("syravo/belvedere/BelvedereUi$ImageStreamBuilder", DoNotGenerateAcw=true)]
		public class ImageStreamBuilder : global::Java.Lang.Object
		{
			/// <summary>
			/// JNI class handle of the nested Java class BelvedereUi$ImageStreamBuilder. The new
			/// modifier hides the outer class_ref, and this one reads this class's own _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The JNI name uses $ because the Java builder is nested inside BelvedereUi. Every
			/// call in this class goes through this table, not the outer one.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/belvedere/BelvedereUi$ImageStreamBuilder", typeof (global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder));

			/// <summary>
			/// This handle-wrapping constructor is the only one, and it is protected. Outside
			/// subclasses, builders come from ImageStream or from the result of a With... call.
			/// </summary>
			protected ImageStreamBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withCameraIntent' and count(parameter)=0]"
			[global::Android.Runtime.Register ("withCameraIntent", "()Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithCameraIntentHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithCameraIntent ()
			{
				// Calls the Java method virtually with a null argument array, since the signature
				// takes no arguments. The result is the builder object Java returns, wrapped as a
				// peer.
				const string __id = "withCameraIntent.()Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Holds the delegate that GetWithCameraIntentHandler builds on its first call and
			/// returns on later calls.
			/// </summary>
			static Delegate? cb_withCameraIntent;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute on WithCameraIntent. The runtime calls it when it
			/// registers native methods for a C# subclass that overrides WithCameraIntent.
			/// </summary>
			static Delegate GetWithCameraIntentHandler ()
			{
				if (cb_withCameraIntent == null)
					cb_withCameraIntent = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_WithCameraIntent);
				return cb_withCameraIntent;
			}

			/// <summary>
			/// Handles the Java-to-C# direction. It finds the managed peer for the Java this
			/// without taking ownership of that reference, then calls WithCameraIntent, which may
			/// be an override. It returns a fresh local reference to the result for the Java
			/// caller.
			/// </summary>
			static IntPtr n_WithCameraIntent (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithCameraIntent ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withDocumentIntent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
			[global::Android.Runtime.Register ("withDocumentIntent", "(Ljava/lang/String;Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithDocumentIntent_Ljava_lang_String_ZHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithDocumentIntent (string? contentType, bool allowMultiple)
			{
				// contentType becomes a new Java string local reference, and allowMultiple is
				// passed as a JNI boolean (signature Z). The finally block deletes the string
				// reference whether the call returns or throws.
				const string __id = "withDocumentIntent.(Ljava/lang/String;Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				IntPtr native_contentType = JNIEnv.NewString (contentType);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_contentType);
					__args [1] = new JniArgumentValue (allowMultiple);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_contentType);
				}
			}

			/// <summary>
			/// Delegate cache for the string overload of withDocumentIntent. It is kept apart from
			/// the list overload's cache because the two have different JNI signatures.
			/// </summary>
			static Delegate? cb_withDocumentIntent_Ljava_lang_String_Z;
#pragma warning disable 0169
			/// <summary>
			/// Builds the delegate once with the (pointer, pointer, object, boolean) to object
			/// marshal shape and returns the cached one after that.
			/// </summary>
			static Delegate GetWithDocumentIntent_Ljava_lang_String_ZHandler ()
			{
				if (cb_withDocumentIntent_Ljava_lang_String_Z == null)
					cb_withDocumentIntent_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_WithDocumentIntent_Ljava_lang_String_Z);
				return cb_withDocumentIntent_Ljava_lang_String_Z;
			}

			static IntPtr n_WithDocumentIntent_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_contentType, bool allowMultiple)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The string is read without taking ownership, because the Java caller still owns
				// that reference.
				string? contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithDocumentIntent (contentType, allowMultiple));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withDocumentIntent' and count(parameter)=2 and parameter[1][@type='java.util.List'] and parameter[2][@type='boolean']]"
			[global::Android.Runtime.Register ("withDocumentIntent", "(Ljava/util/List;Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithDocumentIntent_Ljava_util_List_ZHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithDocumentIntent (global::System.Collections.Generic.IList<string?>? contentTypes, bool allowMultiple)
			{
				// This overload differs from the string one only by its Java signature, which
				// takes java.util.List. The JNI id must name that signature, or the other overload
				// would be called.
				const string __id = "withDocumentIntent.(Ljava/util/List;Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				// The IList becomes a Java list local reference for the call. The finally block
				// deletes it, and KeepAlive keeps contentTypes reachable until the call has
				// finished.
				IntPtr native_contentTypes = global::Android.Runtime.JavaList<string?>.ToLocalJniHandle (contentTypes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_contentTypes);
					__args [1] = new JniArgumentValue (allowMultiple);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_contentTypes);
					global::System.GC.KeepAlive (contentTypes);
				}
			}

			static Delegate? cb_withDocumentIntent_Ljava_util_List_Z;
#pragma warning disable 0169
			static Delegate GetWithDocumentIntent_Ljava_util_List_ZHandler ()
			{
				// Uses the same marshal shape as the string overload, _JniMarshal_PPLZ_L, because
				// a list also travels as an object reference.
				if (cb_withDocumentIntent_Ljava_util_List_Z == null)
					cb_withDocumentIntent_Ljava_util_List_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_WithDocumentIntent_Ljava_util_List_Z);
				return cb_withDocumentIntent_Ljava_util_List_Z;
			}

			static IntPtr n_WithDocumentIntent_Ljava_util_List_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_contentTypes, bool allowMultiple)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Turns the incoming Java list into an IList<string?> for the override without
				// taking ownership of the reference. The Java caller keeps ownership.
				var contentTypes = global::Android.Runtime.JavaList<string?>.FromJniHandle (native_contentTypes, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithDocumentIntent (contentTypes, allowMultiple));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withExtraItems' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
			[global::Android.Runtime.Register ("withExtraItems", "(Ljava/util/List;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithExtraItems_Ljava_util_List_Handler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithExtraItems (global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult?>? mediaResults)
			{
				// Follows the same pattern as the list overload of WithDocumentIntent, but has
				// MediaResult elements and no boolean, so the argument array holds one value.
				const string __id = "withExtraItems.(Ljava/util/List;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				// The list of MediaResult peers becomes a Java list local reference. It is
				// released in finally after the call, together with KeepAlive on mediaResults.
				IntPtr native_mediaResults = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult?>.ToLocalJniHandle (mediaResults);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_mediaResults);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_mediaResults);
					global::System.GC.KeepAlive (mediaResults);
				}
			}

			static Delegate? cb_withExtraItems_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetWithExtraItems_Ljava_util_List_Handler ()
			{
				// A single object argument uses the _JniMarshal_PPL_L shape: environment, this,
				// one reference, returning a reference.
				if (cb_withExtraItems_Ljava_util_List_ == null)
					cb_withExtraItems_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithExtraItems_Ljava_util_List_);
				return cb_withExtraItems_Ljava_util_List_;
			}

			static IntPtr n_WithExtraItems_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaResults)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Turns the Java list into an IList<MediaResult?> without taking ownership, then
				// passes it to WithExtraItems, which may be an override.
				var mediaResults = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult?>.FromJniHandle (native_mediaResults, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithExtraItems (mediaResults));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withFullScreenOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[global::Android.Runtime.Register ("withFullScreenOnly", "(Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithFullScreenOnly_ZHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithFullScreenOnly (bool enabled)
			{
				// A Java boolean needs no local reference, so nothing has to be released and this
				// method has no try/finally.
				const string __id = "withFullScreenOnly.(Z)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_withFullScreenOnly_Z;
#pragma warning disable 0169
			static Delegate GetWithFullScreenOnly_ZHandler ()
			{
				if (cb_withFullScreenOnly_Z == null)
					cb_withFullScreenOnly_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_WithFullScreenOnly_Z);
				return cb_withFullScreenOnly_Z;
			}

			/// <summary>
			/// The boolean arrives already converted, so only the this peer has to be looked up
			/// before calling WithFullScreenOnly.
			/// </summary>
			static IntPtr n_WithFullScreenOnly_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithFullScreenOnly (enabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withMaxFileSize' and count(parameter)=1 and parameter[1][@type='long']]"
			[global::Android.Runtime.Register ("withMaxFileSize", "(J)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithMaxFileSize_JHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithMaxFileSize (long maxFileSize)
			{
				// maxFileSize is passed unchanged as a 64-bit Java long (signature J). Nothing
				// here checks its range, so zero, negative or very large values reach the Java
				// method as they are.
				const string __id = "withMaxFileSize.(J)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (maxFileSize);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_withMaxFileSize_J;
#pragma warning disable 0169
			static Delegate GetWithMaxFileSize_JHandler ()
			{
				if (cb_withMaxFileSize_J == null)
					cb_withMaxFileSize_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_WithMaxFileSize_J);
				return cb_withMaxFileSize_J;
			}

			/// <summary>
			/// Receives the long directly from Java and forwards it to WithMaxFileSize without
			/// conversion.
			/// </summary>
			static IntPtr n_WithMaxFileSize_J (IntPtr jnienv, IntPtr native__this, long maxFileSize)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithMaxFileSize (maxFileSize));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withSelectedItems' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
			[global::Android.Runtime.Register ("withSelectedItems", "(Ljava/util/List;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithSelectedItems_Ljava_util_List_Handler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithSelectedItems (global::System.Collections.Generic.IList<global::Syravo.Belvedere.MediaResult?>? mediaResults)
			{
				// Has the same Java signature and argument handling as WithExtraItems; only the
				// Java method name in the id differs. Keep the two ids distinct when editing
				// either one.
				const string __id = "withSelectedItems.(Ljava/util/List;)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				IntPtr native_mediaResults = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult?>.ToLocalJniHandle (mediaResults);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_mediaResults);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_mediaResults);
					global::System.GC.KeepAlive (mediaResults);
				}
			}

			static Delegate? cb_withSelectedItems_Ljava_util_List_;
#pragma warning disable 0169
			static Delegate GetWithSelectedItems_Ljava_util_List_Handler ()
			{
				if (cb_withSelectedItems_Ljava_util_List_ == null)
					cb_withSelectedItems_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithSelectedItems_Ljava_util_List_);
				return cb_withSelectedItems_Ljava_util_List_;
			}

			static IntPtr n_WithSelectedItems_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaResults)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Wraps the Java list for WithSelectedItems in the same way as the WithExtraItems
				// callback.
				var mediaResults = global::Android.Runtime.JavaList<global::Syravo.Belvedere.MediaResult?>.FromJniHandle (native_mediaResults, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.WithSelectedItems (mediaResults));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.ImageStreamBuilder']/method[@name='withTouchableItems' and count(parameter)=1 and parameter[1][@type='int[]']]"
			[global::Android.Runtime.Register ("withTouchableItems", "([I)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;", "GetWithTouchableItems_arrayIHandler")]
			 public virtual unsafe global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder WithTouchableItems (params int[]? ids)
			{
				// Because of params, a call such as WithTouchableItems(1, 2, 3) builds ids = {1,
				// 2, 3}, which becomes a three-element Java int[] for the call.
				const string __id = "withTouchableItems.([I)Lsyravo/belvedere/BelvedereUi$ImageStreamBuilder;";
				IntPtr native_ids = JNIEnv.NewArray (ids);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_ids);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// After the call, the Java array's elements are copied back into ids, so any
					// change the Java method made shows up in the caller's array. Only then is the
					// local reference deleted. Both steps run only when ids is not null.
					if (ids != null) {
						JNIEnv.CopyArray (native_ids, ids);
						JNIEnv.DeleteLocalRef (native_ids);
					}
					// Keeps ids reachable through the copy-back above.
					global::System.GC.KeepAlive (ids);
				}
			}

			static Delegate? cb_withTouchableItems_arrayI;
#pragma warning disable 0169
			static Delegate GetWithTouchableItems_arrayIHandler ()
			{
				if (cb_withTouchableItems_arrayI == null)
					cb_withTouchableItems_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithTouchableItems_arrayI);
				return cb_withTouchableItems_arrayI;
			}

			static IntPtr n_WithTouchableItems_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_ids)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.ImageStreamBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reads the Java int[] into a managed int[] without taking ownership of the Java
				// array.
				var ids = (int[]?) JNIEnv.GetArray (native_ids, JniHandleOwnership.DoNotTransfer, typeof (int));
				var __ret = JNIEnv.ToLocalJniHandle (__this.WithTouchableItems (ids!));
				// Writes any changes the override made to ids back into the Java array, so the
				// Java caller sees them. This mirrors the copy-back in WithTouchableItems.
				if (ids != null)
					JNIEnv.CopyArray (ids, native_ids);
				return __ret;
			}
#pragma warning restore 0169
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.UiConfig']"
		[global::Android.Runtime.Register ("syravo/belvedere/BelvedereUi$UiConfig", DoNotGenerateAcw=true)]
		public class UiConfig : global::Java.Lang.Object, global::Android.OS.IParcelable
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.UiConfig']/field[@name='CREATOR']"
			[Register ("CREATOR")]
			public static global::Android.OS.IParcelableCreator? Creator {
				// Reads the Java class's static CREATOR field on each access, and Android uses
				// that creator to rebuild UiConfig objects from a Parcel. The local reference from
				// the field read is handed to the returned wrapper.
				get {
					const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";

					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI class handle of BelvedereUi$UiConfig. It hides the outer class_ref and reads
			/// UiConfig's own _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It's OK.")]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Peer table for UiConfig. The static Creator field read above also goes through it,
			/// so the JNI name must match the Java class that declares CREATOR.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/belvedere/BelvedereUi$UiConfig", typeof (global::Syravo.Belvedere.BelvedereUi.UiConfig));

			/// <summary>
			/// The only constructor wraps an existing handle. Outside subclasses, UiConfig objects
			/// come from Java rather than being constructed in C#.
			/// </summary>
			protected UiConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.UiConfig']/method[@name='describeContents' and count(parameter)=0]"
			[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
			public unsafe virtual int DescribeContents ()
			{
				// Returns the int that Java's describeContents gives, unchanged. It is part of the
				// Parcelable contract that this class implements through IParcelable.
				const string __id = "describeContents.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			/// <summary>
			/// Holds the delegate that GetDescribeContentsHandler builds on its first call and
			/// returns on later calls.
			/// </summary>
			static Delegate? cb_describeContents;
#pragma warning disable 0169
			static Delegate GetDescribeContentsHandler ()
			{
				if (cb_describeContents == null)
					cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
				return cb_describeContents;
			}

			/// <summary>
			/// Returns the override's int straight to Java; a primitive result needs no handle
			/// conversion.
			/// </summary>
			static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.UiConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.DescribeContents ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.belvedere']/class[@name='BelvedereUi.UiConfig']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
			public unsafe virtual void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
			{
				// dest is passed as its handle, or as IntPtr.Zero when it is null. flags are sent
				// as the enum's int value, so ParcelableWriteFlags.ReturnValue goes to Java as 1.
				// The method returns nothing, so it uses InvokeVirtualVoidMethod.
				const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) dest)?.Handle ?? IntPtr.Zero);
					__args [1] = new JniArgumentValue ((int) flags);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps dest reachable until the Java call has finished with its raw handle.
					global::System.GC.KeepAlive (dest);
				}
			}

			/// <summary>
			/// Holds the delegate for writeToParcel, which is built on first request and reused
			/// after that.
			/// </summary>
			static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
			static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
			{
				if (cb_writeToParcel_Landroid_os_Parcel_I == null)
					cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
				return cb_writeToParcel_Landroid_os_Parcel_I;
			}

			/// <summary>
			/// Called by Java with a Parcel reference and an int flag. It wraps the Parcel without
			/// taking ownership and passes both values to WriteToParcel, which may be an override.
			/// </summary>
			static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Syravo.Belvedere.BelvedereUi.UiConfig> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer)!;
				// The int is cast straight to ParcelableWriteFlags, so bit values with no named
				// member still pass through unchanged.
				var flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
				__this.WriteToParcel (dest, flags);
			}
#pragma warning restore 0169
		}
	}
}
