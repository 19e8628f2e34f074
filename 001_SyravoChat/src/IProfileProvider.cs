using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Syravo.Chat {

	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']"
	[global::Android.Runtime.Register ("syravo/chat/ProfileProvider", "", "Syravo.Chat.IProfileProviderInvoker")]
	public partial interface IProfileProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']" */
	{

		VisitorInfo VisitorInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='getVisitorInfo' and count(parameter)=0]"
			[Register ("getVisitorInfo", "()Lsyravo/chat/VisitorInfo;", "GetGetVisitorInfoHandler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='addVisitorTags' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("addVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V", "GetAddVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void AddVisitorTags (System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='appendVisitorNote' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("appendVisitorNote", "(Ljava/lang/String;)V", "GetAppendVisitorNote_Ljava_lang_String_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void AppendVisitorNote (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='appendVisitorNote' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Obsolete ("deprecated")]
		[Register ("appendVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetAppendVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void AppendVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='clearVisitorNotes' and count(parameter)=1 and parameter[1][@type='com.syravo.service.SyravoCallback']]"
		[Register ("clearVisitorNotes", "(Lcom/syravo/service/SyravoCallback;)V", "GetClearVisitorNotes_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void ClearVisitorNotes (global::Com.Syravo.Service.SyravoCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='observeVisitorInfo' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeVisitorInfo", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveVisitorInfo_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void ObserveVisitorInfo (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='removeVisitorTags' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("removeVisitorTags", "(Ljava/util/List;Lcom/syravo/service/SyravoCallback;)V", "GetRemoveVisitorTags_Ljava_util_List_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void RemoveVisitorTags (System.Collections.Generic.IList<string> p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='setVisitorInfo' and count(parameter)=2 and parameter[1][@type='syravo.chat.VisitorInfo'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("setVisitorInfo", "(Lsyravo/chat/VisitorInfo;Lcom/syravo/service/SyravoCallback;)V", "GetSetVisitorInfo_Lsyravo_chat_VisitorInfo_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void SetVisitorInfo (global::Syravo.Chat.VisitorInfo p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='setVisitorNote' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setVisitorNote", "(Ljava/lang/String;)V", "GetSetVisitorNote_Ljava_lang_String_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void SetVisitorNote (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='setVisitorNote' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Obsolete ("deprecated")]
		[Register ("setVisitorNote", "(Ljava/lang/String;Lcom/syravo/service/SyravoCallback;)V", "GetSetVisitorNote_Ljava_lang_String_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void SetVisitorNote (string p0, global::Com.Syravo.Service.SyravoCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ProfileProvider']/method[@name='trackVisitorPath' and count(parameter)=2 and parameter[1][@type='syravo.chat.VisitorPath'] and parameter[2][@type='com.syravo.service.SyravoCallback']]"
		[Register ("trackVisitorPath", "(Lsyravo/chat/VisitorPath;Lcom/syravo/service/SyravoCallback;)V", "GetTrackVisitorPath_Lsyravo_chat_VisitorPath_Lcom_syravo_service_SyravoCallback_Handler:Syravo.Chat.IProfileProviderInvoker, ChatProvider")]
		void TrackVisitorPath (global::Syravo.Chat.VisitorPath p0, global::Com.Syravo.Service.SyravoCallback p1);

	}
}
