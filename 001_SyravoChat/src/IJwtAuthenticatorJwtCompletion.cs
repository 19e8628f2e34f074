using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator.JwtCompletion']"
	[global::Android.Runtime.Register ("syravo/chat/JwtAuthenticator$JwtCompletion", "", "Syravo.Chat.IJwtAuthenticatorJwtCompletionInvoker")]
	public partial interface IJwtAuthenticatorJwtCompletion : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator.JwtCompletion']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator.JwtCompletion']/method[@name='onError' and count(parameter)=0]"
		[Register ("onError", "()V", "GetOnErrorHandler:Syravo.Chat.IJwtAuthenticatorJwtCompletionInvoker, ChatProvider")]
		void OnError ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator.JwtCompletion']/method[@name='onTokenLoaded' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onTokenLoaded", "(Ljava/lang/String;)V", "GetOnTokenLoaded_Ljava_lang_String_Handler:Syravo.Chat.IJwtAuthenticatorJwtCompletionInvoker, ChatProvider")]
		void OnTokenLoaded (string p0);

	}
}
