/*
 * Lets managed code create Java VisitorPath objects, which notify of a visitor's new path, either
 * from a title alone or from a title and a URL. Each factory turns its strings into Java local
 * references, calls the static Java create overload that matches its arguments, and wraps the
 * returned object. The strings are freed in a finally block. The only constructor is protected and
 * takes a handle, so instances come from these factories or from wrapping existing Java objects.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	[global::Android.Runtime.RegisterAttribute ("syravo/chat/VisitorPath", DoNotGenerateAcw=true)]
	public class VisitorPath : global::Java.Lang.Object {
		/// <summary>
		///   <para>Creates VisitorPath instance that is used to notify of a new visitor's path. Path URL is null.</para>
		/// </summary>
		/// <returns>
		/// <para><c>VisitorPath</c> </para>
		/// </returns>
		/// <param name="title">
		///   <para><c>String</c> </para>
		/// </param>
		/// <java-name>create</java-name>
		[Register ("create", "(Ljava/lang/String;)Lsyravo/chat/VisitorPath;", "")]
		public static unsafe global::Syravo.Chat.VisitorPath Create (string title)
		{
			// The Java string is created before the try, so if creating it throws, there is no
			// reference to free.
			IntPtr native_title = Android.Runtime.JNIEnv.NewString (title);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_title);
				// The signature selects the one-string overload of create; the returned local
				// reference is taken over by the wrapper.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/String;)Lsyravo/chat/VisitorPath;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary title string whether create succeeds or throws.
				JNIEnv.DeleteLocalRef (native_title);
			}
		}

		/// <summary>
		///   <para>Creates VisitorPath instance that is used to notify of a new visitor's path.</para>
		/// </summary>
		/// <returns>
		/// <para><c>VisitorPath</c> </para>
		/// </returns>
		/// <param name="title">
		///   <para><c>String</c> </para>
		/// </param>
		/// <param name="url">
		///   <para><c>String</c> </para>
		/// </param>
		/// <java-name>create</java-name>
		[Register ("create", "(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/VisitorPath;", "")]
		public static unsafe global::Syravo.Chat.VisitorPath Create (string title, string url)
		{
			IntPtr native_title = Android.Runtime.JNIEnv.NewString (title);
			IntPtr native_url = Android.Runtime.JNIEnv.NewString (url);
			try {
				// The two slots hold the arguments in Java parameter order, with title first and
				// url second.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_title);
				__args [1] = new JniArgumentValue (native_url);
				// The two-string signature selects the overload that also records the URL.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/String;Ljava/lang/String;)Lsyravo/chat/VisitorPath;", __args);
				return global::Java.Lang.Object.GetObject<global::Syravo.Chat.VisitorPath> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both local references are released in the finally block, whether or not create
				// succeeds.
				JNIEnv.DeleteLocalRef (native_title);
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		/// <summary>
		/// Identifies the Java class whose static create overloads are looked up by name and
		/// signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/VisitorPath", typeof (global::Syravo.Chat.VisitorPath));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java VisitorPath, such as one returned from create.
		/// </summary>
		protected VisitorPath (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
