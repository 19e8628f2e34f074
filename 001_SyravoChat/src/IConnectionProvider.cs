using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']"
	[global::Android.Runtime.Register ("syravo/chat/ConnectionProvider", "", "Syravo.Chat.IConnectionProviderInvoker")]
	public partial interface IConnectionProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']" */
	{

		/// <summary>
		/// ConnectionStatus, Connect, Disconnect and ObserveConnectionStatus repeat the Java names
		/// and JNI signatures used by their IChatSession counterparts, so an edit to one set is
		/// worth checking against the other. ConnectionStatus is get-only because only the getter
		/// getConnectionStatus is bound. The observer receives Java.Lang.Object, since the Java
		/// type parameter T is erased.
		/// </summary>
		ConnectionStatus ConnectionStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='getConnectionStatus' and count(parameter)=0]"
			[Register ("getConnectionStatus", "()Lsyravo/chat/ConnectionStatus;", "GetGetConnectionStatusHandler:Syravo.Chat.IConnectionProviderInvoker, ChatProvider")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='connect' and count(parameter)=0]"
		[Register ("connect", "()V", "GetConnectHandler:Syravo.Chat.IConnectionProviderInvoker, ChatProvider")]
		void Connect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='disconnect' and count(parameter)=0]"
		[Register ("disconnect", "()V", "GetDisconnectHandler:Syravo.Chat.IConnectionProviderInvoker, ChatProvider")]
		void Disconnect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='ConnectionProvider']/method[@name='observeConnectionStatus' and count(parameter)=2 and parameter[1][@type='syravo.chat.ObservationScope'] and parameter[2][@type='syravo.chat.Observer']]"
		[Register ("observeConnectionStatus", "(Lsyravo/chat/ObservationScope;Lsyravo/chat/Observer;)V", "GetObserveConnectionStatus_Lsyravo_chat_ObservationScope_Lsyravo_chat_Observer_Handler:Syravo.Chat.IConnectionProviderInvoker, ChatProvider")]
		void ObserveConnectionStatus (global::Syravo.Chat.ObservationScope p0, global::Syravo.Chat.IObserver p1);

	}
}
