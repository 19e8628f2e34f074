// Binding of the chat SDK's callback classes (Java package com.syravo.service), written in the generator's style for the members the other
// binding files use.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Syravo.Service
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']"
	[global::Android.Runtime.Register ("com/syravo/service/SyravoCallback", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public abstract class SyravoCallback : global::Java.Lang.Object {
		// Java's type parameter T is erased, so the methods below take and pass Java.Lang.Object;
		// the JavaTypeParameters attribute only records the Java name T.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/service/SyravoCallback", typeof (SyravoCallback));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Subclasses must implement OnError and OnSuccess. Their Register attributes tie them to
		// Java onError(ErrorResponse) and onSuccess(Object), and the second signature shows T
		// erased to Object.
		protected SyravoCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.syravo.service.ErrorResponse']]"
		[Register ("onError", "(Lcom/syravo/service/ErrorResponse;)V", "GetOnError_Lcom_syravo_service_ErrorResponse_Handler")]
		public abstract void OnError (global::Com.Syravo.Service.IErrorResponse errorResponse);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public abstract void OnSuccess (global::Java.Lang.Object t);
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']"
	[global::Android.Runtime.Register ("com/syravo/service/SyravoCallback", DoNotGenerateAcw=true)]
	internal class SyravoCallbackInvoker : SyravoCallback {
		/// <summary>
		/// Concrete wrapper registered under the same Java name as the abstract SyravoCallback,
		/// with its own peer members so its calls resolve from that Java class. The runtime can
		/// create it around any Java SyravoCallback, and each of its methods forwards to Java.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/service/SyravoCallback", typeof (SyravoCallbackInvoker));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public SyravoCallbackInvoker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.syravo.service.ErrorResponse']]"
		[Register ("onError", "(Lcom/syravo/service/ErrorResponse;)V", "GetOnError_Lcom_syravo_service_ErrorResponse_Handler")]
		public override unsafe void OnError (global::Com.Syravo.Service.IErrorResponse errorResponse)
		{
			// __id is the method name and JNI signature joined by a dot. The peer members look up
			// and cache the method ID under this text, so it must match the Java method exactly.
			const string __id = "onError.(Lcom/syravo/service/ErrorResponse;)V";
			try {
				// stackalloc puts the one-element argument array on the stack. It lives only until
				// this method returns, which is enough because the JNI call completes before then.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null errorResponse goes to Java as null. Otherwise the cast requires the
				// implementation to be a Java.Lang.Object; any other IErrorResponse implementation
				// makes it throw InvalidCastException before Java is called.
				__args [0] = new JniArgumentValue ((errorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorResponse).Handle);
				// InvokeAbstractVoidMethod always dispatches virtually. The Java method is
				// abstract and has no body a non-virtual call could reach, so the object's own
				// Java onError runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// KeepAlive keeps the managed wrapper reachable until the Java call returns, so
				// the garbage collector cannot finalize it and release the Java reference whose
				// handle is in __args.
				global::System.GC.KeepAlive (errorResponse);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SyravoCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public override unsafe void OnSuccess (global::Java.Lang.Object t)
		{
			const string __id = "onSuccess.(Ljava/lang/Object;)V";
			// ToLocalJniHandle makes a new JNI local reference to t, or IntPtr.Zero for null. It
			// is taken before the try, so a failure here skips the call entirely.
			IntPtr native_t = JNIEnv.ToLocalJniHandle (t);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_t);
				// Same abstract dispatch as OnError, with T passed as a plain Java object.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (t);
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.syravo.service']/class[@name='SafeSyravoCallback']"
	[global::Android.Runtime.Register ("com/syravo/service/SafeSyravoCallback", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public class SafeSyravoCallback : global::Com.Syravo.Service.SyravoCallback {
		// This class is not abstract, so unlike the invoker its methods use the virtual helpers,
		// which can also reach the Java bodies non-virtually.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/service/SafeSyravoCallback", typeof (SafeSyravoCallback));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Protected: a SafeSyravoCallback is only created around an existing Java object or by a
		// managed subclass.
		protected SafeSyravoCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SafeSyravoCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.syravo.service.ErrorResponse']]"
		[Register ("onError", "(Lcom/syravo/service/ErrorResponse;)V", "GetOnError_Lcom_syravo_service_ErrorResponse_Handler")]
		public override unsafe void OnError (global::Com.Syravo.Service.IErrorResponse errorResponse)
		{
			const string __id = "onError.(Lcom/syravo/service/ErrorResponse;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((errorResponse == null) ? IntPtr.Zero : ((global::Java.Lang.Object) errorResponse).Handle);
				// InvokeVirtualVoidMethod checks whether this object's managed type is exactly
				// SafeSyravoCallback. If it is, the call dispatches virtually. If it is a managed
				// subclass, the call goes non-virtually to SafeSyravoCallback's Java onError, so
				// an override that calls base.OnError reaches the Java body instead of looping
				// back into itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (errorResponse);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.syravo.service']/class[@name='SafeSyravoCallback']/method[@name='onSuccess' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onSuccess", "(Ljava/lang/Object;)V", "GetOnSuccess_Ljava_lang_Object_Handler")]
		public override unsafe void OnSuccess (global::Java.Lang.Object t)
		{
			const string __id = "onSuccess.(Ljava/lang/Object;)V";
			IntPtr native_t = JNIEnv.ToLocalJniHandle (t);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_t);
				// Same dispatch rule as OnError above, for onSuccess.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (t);
			}
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.syravo.service']/interface[@name='ErrorResponse']"
	[Register ("com/syravo/service/ErrorResponse", "", "Com.Syravo.Service.IErrorResponseInvoker")]
	public partial interface IErrorResponse : IJavaObject, IJavaPeerable {
	}

	[global::Android.Runtime.Register ("com/syravo/service/ErrorResponse", DoNotGenerateAcw=true)]
	internal partial class IErrorResponseInvoker : global::Java.Lang.Object, IErrorResponse {
		/// <summary>
		/// IErrorResponse's Register attribute names this type as its invoker, so the runtime
		/// creates it when a Java ErrorResponse needs a managed IErrorResponse. The interface
		/// declares no methods, so there is nothing to forward.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/syravo/service/ErrorResponse", typeof (IErrorResponseInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps the given handle under the ownership rule in transfer, like the class constructors
		/// above.
		/// </summary>
		public IErrorResponseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
