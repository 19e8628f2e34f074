/*
 * Exposes a static Java test of whether a java.lang.Boolean holds true to managed code. IsTrue
 * passes the argument's JNI handle to the Java method isTrue through the peer members cached in
 * _members. The class has no public constructor; the protected one only wraps an existing Java
 * object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Syravo.Util {
	[global::Android.Runtime.RegisterAttribute ("com/syravo/util/BooleanUtils", DoNotGenerateAcw=true)]
	public class BooleanUtils : global::Java.Lang.Object {
		/// <summary>
		///   <para>Returns whether a given Boolean value is true.</para>
		/// </summary>
		/// <returns>
		/// <para>Evaluate the value false: if <c><see cref="T:System.Null" /></c> or <c>False</c> <para>Return <c>True</c> if the Boolean value is <c>True</c></para></para>
		/// </returns>
		/// <param name="bool">
		///   <para><c>Boolean</c> </para>
		/// </param>
		/// <java-name>isTrue</java-name>
		[Register ("isTrue", "(Ljava/lang/Boolean;)Z", "")]
		public static unsafe bool IsTrue (global::Java.Lang.Boolean @bool)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is sent as a zero handle, which Java receives as null. Otherwise
				// the wrapper's existing handle is passed, and no new reference is created.
				__args [0] = new JniArgumentValue ((object) @bool == null ? IntPtr.Zero : ((global::Java.Lang.Object) @bool).Handle);
				// The lookup key joins the Java method name to its JNI signature, which here means
				// one java.lang.Boolean argument and a primitive boolean result.
				return _members.StaticMethods.InvokeBooleanMethod ("isTrue.(Ljava/lang/Boolean;)Z", __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call returns, so collection
				// cannot release its handle while Java is still reading it.
				GC.KeepAlive (@bool);
			}
		}

		/// <summary>
		/// Ties this type to the Java class by its JNI name; method IDs are resolved through it by
		/// name and signature.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/util/BooleanUtils", typeof (global::Com.Syravo.Util.BooleanUtils));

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

		protected BooleanUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
