using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='CompletionCallback']"
	[global::Android.Runtime.Register ("syravo/chat/CompletionCallback", "", "Syravo.Chat.ICompletionCallbackInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface ICompletionCallback : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='CompletionCallback']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='CompletionCallback']/method[@name='onCompleted' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("onCompleted", "(Ljava/lang/Object;)V", "GetOnCompleted_Ljava_lang_Object_Handler:Syravo.Chat.ICompletionCallbackInvoker, ChatProvider")]
		void OnCompleted (global::Java.Lang.Object p0);

	}
}
