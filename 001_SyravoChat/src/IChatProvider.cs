using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']"
	[global::Android.Runtime.Register ("syravo/chat/ChatProvider", "", "Syravo.Chat.IChatProviderInvoker")]
	public partial interface IChatProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']" */
	{

		ChatState ChatState {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='getChatState' and count(parameter)=0]"
			[Register ("getChatState", "()Lsyravo/chat/ChatState;", "GetGetChatStateHandler:Syravo.Chat.IChatProviderInvoker, ChatProvider")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='clearDepartment' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback']]"
		[Register ("clearDepartment", "(Lcom/syravo/service/SyravoCallback;)V", "GetClearDepartment_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void ClearDepartment (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='deleteFailedMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("deleteFailedMessage", "(Ljava/lang/String;)Z", "GetDeleteFailedMessage_Ljava_lang_String_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		bool DeleteFailedMessage (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='endChat' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback']]"
		[Register ("endChat", "(Lcom/syravo/service/SyravoCallback;)V", "GetEndChat_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void EndChat (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='getChatInfo' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback']]"
		[Register ("getChatInfo", "(Lcom/syravo/service/SyravoCallback;)V", "GetGetChatInfo_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void GetChatInfo (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='observeChatState' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeChatState", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void ObserveChatState (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='requestChat' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("requestChat", "()V", "GetRequestChatHandler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void RequestChat ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='resendFailedFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='syravo.chat.FileUploadListener']]"
		[Register ("resendFailedFile", "(Ljava/lang/String;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;", "GetResendFailedFile_Ljava_lang_String_Lsyravo_chat_FileUploadListener_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.AttachmentMessage ResendFailedFile (string p0, global::Syravo.Chat.IFileUploadListener p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='resendFailedMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("resendFailedMessage", "(Ljava/lang/String;)Lsyravo/chat/ChatLog$Message;", "GetResendFailedMessage_Ljava_lang_String_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.Message ResendFailedMessage (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendChatComment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendChatComment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SendChatComment (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendChatRating' and count(parameter)=2 and parameter[1][@type='syravo.chat.ChatRating'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendChatRating", "(Lsyravo/chat/ChatRating;Lcom/syravo/service/SyravoCallback;)V", "GetSendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SendChatRating (global::Syravo.Chat.ChatRating p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendEmailTranscript' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendEmailTranscript", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SendEmailTranscript (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendFile' and count(parameter)=2 and parameter[1][@type='java.io.File'] and parameter[2][@type='syravo.chat.FileUploadListener']]"
		[Register ("sendFile", "(Ljava/io/File;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;", "GetSendFile_Ljava_io_File_Lsyravo_chat_FileUploadListener_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.AttachmentMessage SendFile (global::Java.IO.File p0, global::Syravo.Chat.IFileUploadListener p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("sendMessage", "(Ljava/lang/String;)Lsyravo/chat/ChatLog$Message;", "GetSendMessage_Ljava_lang_String_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.Message SendMessage (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='sendOfflineForm' and count(parameter)=2 and parameter[1][@type='syravo.chat.OfflineForm'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendOfflineForm", "(Lsyravo/chat/OfflineForm;Lcom/syravo/service/SyravoCallback;)V", "GetSendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SendOfflineForm (global::Syravo.Chat.OfflineForm p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='setDepartment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setDepartment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SetDepartment (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='setDepartment' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setDepartment", "(JLcom/syravo/service/SyravoCallback;)V", "GetSetDepartment_JLcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SetDepartment (long p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatProvider']/method[@name='setTyping' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTyping", "(Z)V", "GetSetTyping_ZHandler:Syravo.Chat.IChatProviderInvoker, ChatProvider")]
		void SetTyping (bool p0);

	}
}
