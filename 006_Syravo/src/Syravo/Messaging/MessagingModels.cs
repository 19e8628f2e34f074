// Binding of the chat SDK's messaging model classes (Java package syravo.messaging), written in the generator's style for the members the other
// binding files use.
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Update']"
	[global::Android.Runtime.Register ("syravo/messaging/Update", DoNotGenerateAcw=true)]
	public abstract class Update : global::Java.Lang.Object {
		/// <summary>
		/// Member table for the Java class named in the string; the runtime resolves the class
		/// through it, and every property below reads from it. The string must match the Java
		/// class's JNI name exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Update", typeof (Update));

		/// <summary>
		/// Hides Java.Lang.Object's class_ref so that code using Update reaches the JNI handle of
		/// the Java Update class rather than the one for java/lang/Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The runtime asks for this table when it looks up Java members for an instance of this
		/// type.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and the managed type at which this
		/// binding sits; the runtime compares them with an instance's actual type when it chooses
		/// how to call into Java.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether the
		/// wrapper takes over, copies or leaves alone the given JNI reference. The constructor is
		/// protected and Update is abstract, so managed code only gets instances that the runtime
		/// creates.
		/// </summary>
		protected Update (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']"
	[global::Android.Runtime.Register ("syravo/messaging/Event", DoNotGenerateAcw=true)]
	public abstract class Event : global::Java.Lang.Object {
		/// <summary>
		/// Same JNI name as in the Register attribute; EventInvoker below builds its own table for
		/// the same Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event", typeof (Event));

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

		/// <summary>
		/// Event is abstract, so this constructor only runs through a subclass such as
		/// EventInvoker.
		/// </summary>
		protected Event (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Event']"
	[global::Android.Runtime.Register ("syravo/messaging/Event", DoNotGenerateAcw=true)]
	internal class EventInvoker : Event {
		/// <summary>
		/// EventInvoker is the concrete type the runtime can create when it must wrap a Java Event
		/// object, since Event cannot be instantiated; its table is keyed to typeof(EventInvoker),
		/// so ManagedPeerType and ThresholdType report EventInvoker, not Event.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Event", typeof (EventInvoker));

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

		/// <summary>
		/// Public, unlike the abstract base's constructor, so the runtime can call it when it wraps
		/// a Java Event.
		/// </summary>
		public EventInvoker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='AgentDetails']"
	[global::Android.Runtime.Register ("syravo/messaging/AgentDetails", DoNotGenerateAcw=true)]
	public class AgentDetails : global::Java.Lang.Object {
		/// <summary>
		/// AgentDetails is not abstract, but with only a protected wrapping constructor, managed
		/// code gets its instances from Java rather than creating them.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/AgentDetails", typeof (AgentDetails));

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

		protected AgentDetails (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.messaging']/class[@name='Engine.TransferOptionDescription']"
	[global::Android.Runtime.Register ("syravo/messaging/Engine$TransferOptionDescription", DoNotGenerateAcw=true)]
	public class EngineTransferOptionDescription : global::Java.Lang.Object {
		/// <summary>
		/// The '$' in the JNI name marks TransferOptionDescription as a class nested inside the
		/// Java class Engine; the managed name joins the two as EngineTransferOptionDescription.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/messaging/Engine$TransferOptionDescription", typeof (EngineTransferOptionDescription));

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

		protected EngineTransferOptionDescription (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Syravo.Configurations
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.configurations']/interface[@name='Configuration']"
	[Register ("syravo/configurations/Configuration", "", "Syravo.Configurations.IConfigurationInvoker")]
	public partial interface IConfiguration : IJavaObject, IJavaPeerable {
	}

	[global::Android.Runtime.Register ("syravo/configurations/Configuration", DoNotGenerateAcw=true)]
	internal partial class IConfigurationInvoker : global::Java.Lang.Object, IConfiguration {
		/// <summary>
		/// The Register attribute on IConfiguration names this class, so the runtime creates an
		/// IConfigurationInvoker whenever it must hand a Java Configuration object to managed code
		/// typed as IConfiguration.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/configurations/Configuration", typeof (IConfigurationInvoker));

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
		/// The wrapping constructor the runtime calls with the Java object's handle and the
		/// ownership of that reference.
		/// </summary>
		public IConfigurationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
