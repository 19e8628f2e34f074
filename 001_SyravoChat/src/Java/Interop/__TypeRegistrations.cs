using System;
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {

		static string[] package_syravo_chat_mappings;

		public static void RegisterPackages ()
		{
			// Maps the syravo/chat package prefix to the lookup below, which resolves Java types
			// in that package to managed types.
			TypeManager.RegisterPackages (new[]{
				"syravo/chat",
			}, new Converter<string, global::System.Type>[]{
				// syravo.chat
				lookup_syravo_chat_package,
			});
		}

		static Type Lookup (string[] mappings, string javaType) {
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			// Returns null when no entry matches or when the named managed type cannot be loaded.
			return t == null ? null : global::System.Type.GetType (t);
		}

		// syravo.chat
		//   syravo.chat.AuthenticationStorageInMemory
		//   syravo.chat.MachineIdStorageInMemory
		static global::System.Type lookup_syravo_chat_package (string klass)
		{
			if (package_syravo_chat_mappings == null) {
				// Built on first lookup. Each entry has the form "java/Type:Managed.Type", with $
				// marking a nested Java class.
				package_syravo_chat_mappings = new string [] {
					"syravo/chat/AuthenticationStorage$InMemory:Syravo.Chat.AuthenticationStorageInMemory",
					"syravo/chat/MachineIdStorage$InMemory:Syravo.Chat.MachineIdStorageInMemory",
				};
			}
			return Lookup (package_syravo_chat_mappings, klass);
		}
	}
}
