/*
 * Declares the managed view of the Java interface syravo/messaging/ConversationLog, whose one
 * read-only Log property is bound to getLog, a no-argument Java method returning a String.
 */
using System;
using Java.Interop;

namespace Syravo.Messaging {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.messaging']/interface[@name='ConversationLog']"
	[global::Android.Runtime.Register ("syravo/messaging/ConversationLog", "", "Syravo.Messaging.IConversationLogInvoker")]
	public interface IConversationLog : global::Android.Runtime.IJavaObject {

		string Log {
			[global::Android.Runtime.Register ("getLog", "()Ljava/lang/String;", "GetGetLogHandler:Syravo.Messaging.IConversationLogInvoker, MessagingApi")] get;
		}
	}
}
