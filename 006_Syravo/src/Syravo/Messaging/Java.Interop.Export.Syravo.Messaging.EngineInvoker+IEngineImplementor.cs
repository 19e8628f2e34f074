/*
 * Declares managed bindings for the Java interface syravo/messaging/Engine and its two nested
 * callback interfaces, ConversationOnGoingCallback and UpdateObserver. Each member's Register
 * attribute gives the Java method name, its JNI signature, and a connector naming a handler method
 * on an invoker type in the MessagingApi assembly, which links the Java and managed sides. Start
 * takes an IMessagingApi. NotifyObservers and the observer's Update method both take an Update.
 * Observers are added and removed with RegisterObserver and UnregisterObserver, each returning a
 * Java boolean. The callback receives the engine itself and a boolean. Java getters appear as
 * read-only properties and all other methods as methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']"
	[global::Android.Runtime.Register ("syravo/messaging/Engine", "", "Syravo.Messaging.IEngineInvoker")]
	public interface IEngine : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// Bound to getId, whose ()Ljava/lang/String; signature means no arguments and a Java
		/// String result, exposed here as a get-only property.
		/// </summary>
		string Id {
			// The connector names GetGetIdHandler on IEngineInvoker in the MessagingApi assembly,
			// the handler used when Java calls this getter on a managed implementation.
			[global::Android.Runtime.Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler:Syravo.Messaging.IEngineInvoker, MessagingApi")] get;
		}

		/// <summary>
		/// Bound to the no-argument overload of isConversationOngoing, whose ()Z signature returns
		/// a Java boolean. The Java interface also has a one-argument overload that takes a
		/// ConversationOnGoingCallback and returns void. A C# property and method cannot share a
		/// name, so that overload is the method InvokeIsConversationOngoing, which carries the same
		/// Java name in its Register attribute.
		/// </summary>
		bool IsConversationOngoing {
			// Every connector here is built from Get, the managed member name, the mangled JNI
			// parameter types if any, and Handler, as in
			// GetOnEvent_Lsyravo_messaging_Event_Handler or GetStopHandler.
			[global::Android.Runtime.Register ("isConversationOngoing", "()Z", "GetIsConversationOngoingHandler:Syravo.Messaging.IEngineInvoker, MessagingApi")] get;
		}

		/// <summary>
		/// The return type Lsyravo/messaging/Engine$TransferOptionDescription; uses $ for the
		/// nested Java class, and the mapping in __TypeRegistrations pairs that same name with
		/// EngineTransferOptionDescription.
		/// </summary>
		global::Syravo.Messaging.EngineTransferOptionDescription TransferOptionDescription {
			[global::Android.Runtime.Register ("getTransferOptionDescription", "()Lsyravo/messaging/Engine$TransferOptionDescription;", "GetGetTransferOptionDescriptionHandler:Syravo.Messaging.IEngineInvoker, MessagingApi")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='isConversationOngoing' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.ConversationOnGoingCallback']]"
		[Register ("isConversationOngoing", "(Lsyravo/messaging/Engine$ConversationOnGoingCallback;)V", "GetInvokeIsConversationOngoing_Lsyravo_messaging_Engine_ConversationOnGoingCallback_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		void InvokeIsConversationOngoing (global::Syravo.Messaging.IEngineConversationOnGoingCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='notifyObservers' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Update']]"
		[Register ("notifyObservers", "(Lsyravo/messaging/Update;)V", "GetNotifyObservers_Lsyravo_messaging_Update_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		void NotifyObservers (global::Syravo.Messaging.Update p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='onEvent' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Event']]"
		[Register ("onEvent", "(Lsyravo/messaging/Event;)V", "GetOnEvent_Lsyravo_messaging_Event_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		void OnEvent (global::Syravo.Messaging.Event p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='registerObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("registerObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetRegisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		bool RegisterObserver (global::Syravo.Messaging.IEngineUpdateObserver p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='start' and count(parameter)=1 and parameter[1][@type='syravo.messaging.MessagingApi']]"
		[Register ("start", "(Lsyravo/messaging/MessagingApi;)V", "GetStart_Lsyravo_messaging_MessagingApi_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		void Start (global::Syravo.Messaging.IMessagingApi p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='stop' and count(parameter)=0]"
		[Register ("stop", "()V", "GetStopHandler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		void Stop ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine']/method[@name='unregisterObserver' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Engine.UpdateObserver']]"
		[Register ("unregisterObserver", "(Lsyravo/messaging/Engine$UpdateObserver;)Z", "GetUnregisterObserver_Lsyravo_messaging_Engine_UpdateObserver_Handler:Syravo.Messaging.IEngineInvoker, MessagingApi")]
		bool UnregisterObserver (global::Syravo.Messaging.IEngineUpdateObserver p0);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine.ConversationOnGoingCallback']"
	[global::Android.Runtime.Register ("syravo/messaging/Engine$ConversationOnGoingCallback", "", "Syravo.Messaging.IEngineConversationOnGoingCallbackInvoker")]
	public interface IEngineConversationOnGoingCallback : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine.ConversationOnGoingCallback']/method[@name='onConversationOngoing' and count(parameter)=2 and parameter[1][@type='syravo.messaging.Engine'] and parameter[2][@type='boolean']]"
		[Register ("onConversationOngoing", "(Lsyravo/messaging/Engine;Z)V", "GetOnConversationOngoing_Lsyravo_messaging_Engine_ZHandler:Syravo.Messaging.IEngineConversationOnGoingCallbackInvoker, MessagingApi")]
		void OnConversationOngoing (global::Syravo.Messaging.IEngine p0, bool p1);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine.UpdateObserver']"
	[global::Android.Runtime.Register ("syravo/messaging/Engine$UpdateObserver", "", "Syravo.Messaging.IEngineUpdateObserverInvoker")]
	public interface IEngineUpdateObserver : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.messaging']/interface[@name='Engine.UpdateObserver']/method[@name='update' and count(parameter)=1 and parameter[1][@type='syravo.messaging.Update']]"
		[Register ("update", "(Lsyravo/messaging/Update;)V", "GetUpdate_Lsyravo_messaging_Update_Handler:Syravo.Messaging.IEngineUpdateObserverInvoker, MessagingApi")]
		void Update (global::Syravo.Messaging.Update p0);
	}
}
