using System;
using Android.Runtime;

namespace Syravo.Chat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']"
	[global::Android.Runtime.Register ("syravo/chat/MachineIdStorage", "", "Syravo.Chat.IMachineIdStorageInvoker")]
	public partial interface IMachineIdStorage : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
			/* Metadata.xml XPath interface reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']" */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']/method[@name='clearMachineId' and count(parameter)=0]"
		[Register ("clearMachineId", "()V", "GetClearMachineIdHandler:Syravo.Chat.IMachineIdStorageInvoker, ChatProvider")]
		void ClearMachineId ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']/method[@name='loadMachineId' and count(parameter)=0]"
		[Register ("loadMachineId", "()Ljava/lang/String;", "GetLoadMachineIdHandler:Syravo.Chat.IMachineIdStorageInvoker, ChatProvider")]
		string LoadMachineId ();

		// Metadata.xml XPath method reference: path="/api/package[@name='syravo.chat']/interface[@name='MachineIdStorage']/method[@name='saveMachineId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("saveMachineId", "(Ljava/lang/String;)V", "GetSaveMachineId_Ljava_lang_String_Handler:Syravo.Chat.IMachineIdStorageInvoker, ChatProvider")]
		void SaveMachineId (string p0);

	}
}
