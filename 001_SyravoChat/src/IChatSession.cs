using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Syravo.Chat {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']"
	[global::Android.Runtime.Register ("syravo/chat/ChatSession", "", "Syravo.Chat.IChatSessionInvoker")]
	public partial interface IChatSession : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']" */
	{

		ConnectionStatus ConnectionStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='getConnectionStatus' and count(parameter)=0]"
			[Register ("getConnectionStatus", "()Lsyravo/chat/ConnectionStatus;", "GetGetConnectionStatusHandler:Syravo.Chat.IChatSessionInvoker, ChatProvider")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='addVisitorTags' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("addVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V", "GetAddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void AddVisitorTags (System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='appendVisitorNote' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("appendVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetAppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void AppendVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void Connect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='deleteFailedChatLog' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("deleteFailedChatLog", "(Ljava/lang/String;)Z", "GetDeleteFailedChatLog_Ljava_lang_String_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		bool DeleteFailedChatLog (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='disconnect' and count(parameter)=0]"
		[Register ("disconnect", "()V", "GetDisconnectHandler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void Disconnect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='endChat' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback']]"
		[Register ("endChat", "(Lcom/syravo/service/SyravoCallback;)V", "GetEndChat_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void EndChat (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='observeAccount' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeAccount", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveAccount_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void ObserveAccount (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='observeChatSettings' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeChatSettings", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveChatSettings_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void ObserveChatSettings (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='observeChatState' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeChatState", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveChatState_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void ObserveChatState (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='observeConnectionStatus' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeConnectionStatus", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void ObserveConnectionStatus (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='observeVisitorInfo' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeVisitorInfo", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void ObserveVisitorInfo (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='removeVisitorTags' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("removeVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V", "GetRemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void RemoveVisitorTags (System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='requestChat' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("requestChat", "()V", "GetRequestChatHandler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void RequestChat ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='resendFailedFile' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback'] and parameter[3][@type='syravo.chat.FileUploadListener']]"
		[Register ("resendFailedFile", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;", "GetResendFailedFile_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.AttachmentMessage ResendFailedFile (string p0, global::Com.Syravo.Service.SyravoCallback p1, global::Syravo.Chat.IFileUploadListener p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='resendFailedMessage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("resendFailedMessage", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)Lsyravo/chat/ChatLog$Message;", "GetResendFailedMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.Message ResendFailedMessage (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendChatComment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendChatComment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSendChatComment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendChatComment (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendChatRating' and count(parameter)=2 and parameter[1][@type='syravo.chat.ChatRating'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendChatRating", "(Lsyravo/chat/ChatRating;Lcom/syravo/service/SyravoCallback;)V", "GetSendChatRating_Lsyravo_chat_ChatRating_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendChatRating (global::Syravo.Chat.ChatRating p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendEmailTranscript' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendEmailTranscript", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSendEmailTranscript_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendEmailTranscript (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendFile' and count(parameter)=3 and parameter[1][@type='java.io.File'] and parameter[2][@type='com.syravo.service.SyravoCallback'] and parameter[3][@type='syravo.chat.FileUploadListener']]"
		[Register ("sendFile", "(Ljava/io/File;Lcom/syravo/service/SyravoCallback;Lsyravo/chat/FileUploadListener;)Lsyravo/chat/ChatLog$AttachmentMessage;", "GetSendFile_Ljava_io_File_Lcom_syravo_service_SyravoCallback_Lsyravo_chat_FileUploadListener_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.AttachmentMessage SendFile (global::Java.IO.File p0, global::Com.Syravo.Service.SyravoCallback p1, global::Syravo.Chat.IFileUploadListener p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendMessage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendMessage", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)Lsyravo/chat/ChatLog$Message;", "GetSendMessage_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		global::Syravo.Chat.ChatLog.Message SendMessage (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendOfflineForm' and count(parameter)=2 and parameter[1][@type='syravo.chat.OfflineForm'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendOfflineForm", "(Lsyravo/chat/OfflineForm;Lcom/syravo/service/SyravoCallback;)V", "GetSendOfflineForm_Lsyravo_chat_OfflineForm_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendOfflineForm (global::Syravo.Chat.OfflineForm p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendPushToken' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendPushToken", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSendPushToken_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendPushToken (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendTyping' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("sendTyping", "(Z)V", "GetSendTyping_ZHandler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendTyping (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='sendVisitorPath' and count(parameter)=2 and parameter[1][@type='syravo.chat.VisitorPath'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("sendVisitorPath", "(Lsyravo/chat/VisitorPath;Lcom/syravo/service/SyravoCallback;)V", "GetSendVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SendVisitorPath (global::Syravo.Chat.VisitorPath p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='setDepartment' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setDepartment", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSetDepartment_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SetDepartment (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='setDepartment' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setDepartment", "(JLcom/syravo/service/SyravoCallback;)V", "GetSetDepartment_JLcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SetDepartment (long p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='setVisitorInfo' and count(parameter)=2 and parameter[1][@type='syravo.chat.VisitorInfo'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setVisitorInfo", "(Lsyravo/chat/VisitorInfo;Lcom/syravo/service/SyravoCallback;)V", "GetSetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SetVisitorInfo (global::Syravo.Chat.VisitorInfo p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ChatSession']/method[@name='setVisitorNote' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IChatSessionInvoker, ChatProvider")]
		void SetVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1);

	}
}
