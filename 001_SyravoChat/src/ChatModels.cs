// Binding of the chat SDK's chat model classes (Java package syravo.chat), written in the generator's style for the members the other
// binding files use.
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat
{
	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='Account']"
	[global::Android.Runtime.Register ("syravo/chat/Account", DoNotGenerateAcw=true)]
	public class Account : global::Java.Lang.Object {
		/// <summary>
		/// Each bound class owns one static XAPeerMembers keyed by its JNI class name, with
		/// packages separated by slashes. It looks up the Java class and caches the method and
		/// field IDs that members resolve through it. Because it is static readonly, it is built
		/// once, on first use of the type, and shared by every instance. The string must name the
		/// Java class exactly, or the class cannot be found when it is first needed.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/Account", typeof (Account));

		/// <summary>
		/// JNI handle of the Java class itself. The new modifier hides Java.Lang.Object's
		/// class_ref, so code reading Account.class_ref gets syravo/chat/Account and not
		/// java/lang/Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the runtime this class's own peer members. Every binding class overrides this, so
		/// lookups made on an instance use the most derived bound Java class rather than the
		/// base's.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class and managed type this wrapper was
		/// bound for. The base Java.Lang.Object uses them to tell an instance of exactly this bound
		/// type from a managed subclass of it.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ManagedPeerType is the typeof(Account) given to the peer members above, so a managed
		/// subclass of Account still reports Account here.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists: javaReference is its JNI handle, and transfer
		/// says whether this wrapper takes over that reference and must release it, or leaves it
		/// with the caller. Because it is protected, only subclasses and the runtime can create an
		/// Account; no constructor here makes a new Java object.
		/// </summary>
		protected Account (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='Agent']"
	[global::Android.Runtime.Register ("syravo/chat/Agent", DoNotGenerateAcw=true)]
	public class Agent : global::Java.Lang.Object {
		/// <summary>
		/// Agent follows Account's pattern member for member. The JNI name and the typeof must be
		/// changed together if the class is bound to another Java type, since every member reads
		/// them through this field.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/Agent", typeof (Agent));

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
		/// As with Account, instances only ever wrap a Java object handed over by the runtime.
		/// </summary>
		protected Agent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='NetworkConnectivity']"
	[global::Android.Runtime.Register ("syravo/chat/NetworkConnectivity", DoNotGenerateAcw=true)]
	public class NetworkConnectivity : global::Java.Lang.Object {
		/// <summary>
		/// NetworkConnectivity repeats the pattern and exposes none of its Java methods, so it acts
		/// only as a typed handle for Java objects of that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/NetworkConnectivity", typeof (NetworkConnectivity));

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

		protected NetworkConnectivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='OfflineForm']"
	[global::Android.Runtime.Register ("syravo/chat/OfflineForm", DoNotGenerateAcw=true)]
	public class OfflineForm : global::Java.Lang.Object {
		/// <summary>
		/// OfflineForm is bound the same way under syravo/chat/OfflineForm; its class_ref and
		/// threshold members all read this one field.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/OfflineForm", typeof (OfflineForm));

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
		/// Chained like Account's constructor; the reference passes straight to Java.Lang.Object.
		/// </summary>
		protected OfflineForm (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatLog']"
	[global::Android.Runtime.Register ("syravo/chat/ChatLog", DoNotGenerateAcw=true)]
	public abstract class ChatLog : global::Java.Lang.Object {
		/// <summary>
		/// ChatLog is declared abstract, so the runtime cannot create it directly around a Java
		/// ChatLog. ChatLogInvoker below is registered under the same Java name as a concrete type
		/// for that purpose.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatLog", typeof (ChatLog));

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
		/// Message and AttachmentMessage chain to this constructor, passing the handle and
		/// ownership straight through to Java.Lang.Object.
		/// </summary>
		protected ChatLog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatLog.Message']"
		[global::Android.Runtime.Register ("syravo/chat/ChatLog$Message", DoNotGenerateAcw=true)]
		public class Message : global::Syravo.Chat.ChatLog {
			/// <summary>
			/// ChatLog$Message is the JNI form of the Java class Message nested inside ChatLog.
			/// This static field hides the outer ChatLog._members, which the nested class could
			/// otherwise reach, so every member of Message resolves against the nested Java class
			/// rather than its parent.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatLog$Message", typeof (Message));

			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Overrides ChatLog's override in turn. Without it, a Message would report ChatLog's
			/// peer members, and method lookups would start from the parent Java class.
			/// </summary>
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

			protected Message (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatLog.AttachmentMessage']"
		[global::Android.Runtime.Register ("syravo/chat/ChatLog$AttachmentMessage", DoNotGenerateAcw=true)]
		public class AttachmentMessage : global::Syravo.Chat.ChatLog {
			/// <summary>
			/// AttachmentMessage is a sibling of Message, not a subclass of it. Both derive
			/// directly from ChatLog, and each keeps its own peer members under its own $-qualified
			/// Java name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatLog$AttachmentMessage", typeof (AttachmentMessage));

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

			protected AttachmentMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ChatLog']"
	[global::Android.Runtime.Register ("syravo/chat/ChatLog", DoNotGenerateAcw=true)]
	internal class ChatLogInvoker : ChatLog {
		/// <summary>
		/// Names the same Java class as ChatLog but passes typeof(ChatLogInvoker), so
		/// ManagedPeerType here is the invoker. An instance created around a Java ChatLog reports
		/// this concrete type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ChatLog", typeof (ChatLogInvoker));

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
		/// Public and on a concrete type, unlike ChatLog's protected constructor, so an instance
		/// can be created around any Java ChatLog reference.
		/// </summary>
		public ChatLogInvoker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='syravo.chat']/class[@name='ObservationScope']"
	[global::Android.Runtime.Register ("syravo/chat/ObservationScope", DoNotGenerateAcw=true)]
	public class ObservationScope : global::Java.Lang.Object {
		/// <summary>
		/// ObservationScope follows the same pattern as Account, bound to
		/// syravo/chat/ObservationScope.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("syravo/chat/ObservationScope", typeof (ObservationScope));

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

		protected ObservationScope (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

	}
}
