using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='FileUploadListener']"
	[global::Android.Runtime.Register ("syravo/chat/FileUploadListener", "", "Syravo.Chat.IFileUploadListenerInvoker")]
	public partial interface IFileUploadListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='FileUploadListener']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='FileUploadListener']/method[@name='onProgress' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='long']]"
		[Register ("onProgress", "(Ljava/lang/String;JJ)V", "GetOnProgress_Ljava_lang_String_JJHandler:Syravo.Chat.IFileUploadListenerInvoker, ChatProvider")]
		void OnProgress (string p0, long p1, long p2);

	}
}
