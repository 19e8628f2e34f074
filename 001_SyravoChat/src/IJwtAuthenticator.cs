using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator']"
	[global::Android.Runtime.Register ("syravo/chat/JwtAuthenticator", "", "Syravo.Chat.IJwtAuthenticatorInvoker")]
	public partial interface IJwtAuthenticator : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='JwtAuthenticator']/method[@name='getToken' and count(parameter)=1 and parameter[1][@type='JwtAuthenticator.JwtCompletion']]"
		[Register ("getToken", "(Lsyravo/chat/JwtAuthenticator$JwtCompletion;)V", "GetGetToken_Lsyravo_chat_JwtAuthenticator_JwtCompletion_Handler:Syravo.Chat.IJwtAuthenticatorInvoker, ChatProvider")]
		void GetToken (global::Syravo.Chat.IJwtAuthenticatorJwtCompletion p0);

	}
}
