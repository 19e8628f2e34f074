/*
 * Gives the runtime a concrete managed class that wraps Java syravo/messaging/Update objects from
 * a JNI handle, taking all behavior from Update and supplying only its peer-member table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {

	/// <summary>
	/// DoNotGenerateAcw=true keeps a Java callable wrapper from being generated for this class.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/messaging/Update", DoNotGenerateAcw=true)]
	internal class UpdateInvoker : global::Syravo.Messaging.Update {

		public UpdateInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Update", typeof (UpdateInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports UpdateInvoker, the type passed to XAPeerMembers above, as the threshold
			// type.
			get { return _members.ManagedPeerType; }
		}
	}
}
