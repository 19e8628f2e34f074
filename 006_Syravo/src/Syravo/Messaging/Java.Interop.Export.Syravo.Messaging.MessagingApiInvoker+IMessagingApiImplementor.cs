/*
 * Declares the managed binding for the Java interface syravo/messaging/MessagingApi. It exposes
 * four read-only values through Java getters: bot agent details, configurations, the conversation
 * log and transfer option descriptions. IEngine.Start receives an object of this type.
 */
using System.Collections.Generic;
using Java.Interop;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='MessagingApi']"
	[global::Android.Runtime.Register ("syravo/messaging/MessagingApi", "", "Syravo.Messaging.IMessagingApiInvoker")]
	public interface IMessagingApi : global::Android.Runtime.IJavaObject {

		global::Syravo.Messaging.AgentDetails BotAgentDetails {
			[global::Android.Runtime.Register ("getBotAgentDetails", "()Lsyravo/messaging/AgentDetails;", "GetGetBotAgentDetailsHandler:Syravo.Messaging.IMessagingApiInvoker, MessagingApi")] get;
		}

		/// <summary>
		/// The JNI signature says only java/util/List because Java generics are erased, so the
		/// IConfiguration element type comes from this C# declaration alone.
		/// </summary>
		global::System.Collections.Generic.IList<global::Syravo.Configurations.IConfiguration> Configurations {
			[global::Android.Runtime.Register ("getConfigurations", "()Ljava/util/List;", "GetGetConfigurationsHandler:Syravo.Messaging.IMessagingApiInvoker, MessagingApi")] get;
		}

		global::Syravo.Messaging.IConversationLog ConversationLog {
			[global::Android.Runtime.Register ("getConversationLog", "()Lsyravo/messaging/ConversationLog;", "GetGetConversationLogHandler:Syravo.Messaging.IMessagingApiInvoker, MessagingApi")] get;
		}

		global::System.Collections.Generic.IList<global::Syravo.Messaging.EngineTransferOptionDescription> TransferOptionDescriptions {
			[global::Android.Runtime.Register ("getTransferOptionDescriptions", "()Ljava/util/List;", "GetGetTransferOptionDescriptionsHandler:Syravo.Messaging.IMessagingApiInvoker, MessagingApi")] get;
		}
	}
}
