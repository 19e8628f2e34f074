/*
 * Declares the managed view of the Java interface syravo/chat/ChatStringProvider, whose methods
 * each return one display string. Every member carries a Register attribute that ties it to a Java
 * method name, its JNI signature and a connector. The connector names a handler on
 * Syravo.Chat.IChatStringProviderInvoker in the Chat assembly, which links the Java method to its
 * managed counterpart. Renaming a member or changing a signature here without the same change on
 * the Java side breaks that link at runtime.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Syravo.Chat {
	/// <summary>
	/// The third argument names the invoker type the runtime uses to wrap a Java object that
	/// implements this interface but has no managed class of its own.
	/// </summary>
	[global::Android.Runtime.Register ("syravo/chat/ChatStringProvider", "", "Syravo.Chat.IChatStringProviderInvoker")]
	public interface IChatStringProvider : IJavaObject, IDisposable, IJavaPeerable {

		/// <summary>
		/// The descriptor "()Ljava/lang/String;" means no parameters and a java.lang.String result;
		/// the handler name is Get plus the managed name plus Handler, and ", Chat" names the
		/// assembly holding that invoker.
		/// </summary>
		[global::Android.Runtime.Register ("departmentFieldPrompt", "()Ljava/lang/String;", "GetDepartmentFieldPromptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string DepartmentFieldPrompt ();

		[global::Android.Runtime.Register ("emailFieldHint", "()Ljava/lang/String;", "GetEmailFieldHintHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string EmailFieldHint ();

		[global::Android.Runtime.Register ("emailFieldPrompt", "()Ljava/lang/String;", "GetEmailFieldPromptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string EmailFieldPrompt ();

		[global::Android.Runtime.Register ("expectCommentComposerHint", "()Ljava/lang/String;", "GetExpectCommentComposerHintHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string ExpectCommentComposerHint ();

		[global::Android.Runtime.Register ("handoverWelcomeMessage", "()Ljava/lang/String;", "GetHandoverWelcomeMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string HandoverWelcomeMessage ();

		[global::Android.Runtime.Register ("invalidEmailMessage", "()Ljava/lang/String;", "GetInvalidEmailMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string InvalidEmailMessage ();

		[global::Android.Runtime.Register ("nameFieldHint", "()Ljava/lang/String;", "GetNameFieldHintHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string NameFieldHint ();

		[global::Android.Runtime.Register ("nameFieldPrompt", "()Ljava/lang/String;", "GetNameFieldPromptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string NameFieldPrompt ();

		/// <summary>
		/// The Java name keeps the capital L in offLineFormIntroduction, unlike the offline*
		/// methods below; Register names must match the Java method exactly.
		/// </summary>
		[global::Android.Runtime.Register ("offLineFormIntroduction", "()Ljava/lang/String;", "GetOffLineFormIntroductionHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string OffLineFormIntroduction ();

		[global::Android.Runtime.Register ("offlineFormCompletionAcknowledgement", "()Ljava/lang/String;", "GetOfflineFormCompletionAcknowledgementHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string OfflineFormCompletionAcknowledgement ();

		[global::Android.Runtime.Register ("offlineFormMessagePrompt", "()Ljava/lang/String;", "GetOfflineFormMessagePromptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string OfflineFormMessagePrompt ();

		[global::Android.Runtime.Register ("offlineFormWelcomeMessage", "()Ljava/lang/String;", "GetOfflineFormWelcomeMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string OfflineFormWelcomeMessage ();

		[global::Android.Runtime.Register ("offlineMessage", "()Ljava/lang/String;", "GetOfflineMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string OfflineMessage ();

		[global::Android.Runtime.Register ("phoneFieldHint", "()Ljava/lang/String;", "GetPhoneFieldHintHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string PhoneFieldHint ();

		[global::Android.Runtime.Register ("phoneFieldPrompt", "()Ljava/lang/String;", "GetPhoneFieldPromptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string PhoneFieldPrompt ();

		[global::Android.Runtime.Register ("preChatFormIntroduction", "()Ljava/lang/String;", "GetPreChatFormIntroductionHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string PreChatFormIntroduction ();

		[global::Android.Runtime.Register ("preChatFormWelcomeMessage", "()Ljava/lang/String;", "GetPreChatFormWelcomeMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string PreChatFormWelcomeMessage ();

		[global::Android.Runtime.Register ("preChatResponseAcceptedMessage", "()Ljava/lang/String;", "GetPreChatResponseAcceptedMessageHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string PreChatResponseAcceptedMessage ();

		[global::Android.Runtime.Register ("requestTranscript", "()Ljava/lang/String;", "GetRequestTranscriptHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string RequestTranscript ();

		[global::Android.Runtime.Register ("requestTranscriptEmailText", "()Ljava/lang/String;", "GetRequestTranscriptEmailTextHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string RequestTranscriptEmailText ();

		[global::Android.Runtime.Register ("requestTranscriptText", "()Ljava/lang/String;", "GetRequestTranscriptTextHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string RequestTranscriptText ();

		[global::Android.Runtime.Register ("skip", "()Ljava/lang/String;", "GetSkipHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string Skip ();

		/// <summary>
		/// This is the only member that takes an argument: the descriptor "(Ljava/lang/String;)"
		/// declares one String, and the handler name encodes that parameter type as
		/// _Ljava_lang_String_.
		/// </summary>
		[global::Android.Runtime.Register ("transcriptConfirmation", "(Ljava/lang/String;)Ljava/lang/String;", "GetTranscriptConfirmation_Ljava_lang_String_Handler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string TranscriptConfirmation (string p0);

		/// <summary>
		/// The managed name is the Java name with its first letter capitalized, so transferString
		/// becomes TransferString and its handler GetTransferStringHandler.
		/// </summary>
		[global::Android.Runtime.Register ("transferString", "()Ljava/lang/String;", "GetTransferStringHandler:Syravo.Chat.IChatStringProviderInvoker, Chat")]
		string TransferString ();
	}
}
