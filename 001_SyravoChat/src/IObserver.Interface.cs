using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Observer']"
	[global::Android.Runtime.Register ("syravo/chat/Observer", "", "Syravo.Chat.IObserverInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface IObserver : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='Observer']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='Observer']/method[@name='update' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("update", "(Ljava/lang/Object;)V", "GetUpdate_Ljava_lang_Object_Handler:Syravo.Chat.IObserverInvoker, ChatProvider")]
		void Update (global::Java.Lang.Object p0);

	}
}
