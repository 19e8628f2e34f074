/*
 * Registers the syravo/messaging package with TypeManager, so Java class names in it resolve to
 * managed types through a name table that is built on first lookup.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	internal class __TypeRegistrations {
		static string[] package_syravo_messaging_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new [] {
					"syravo/messaging",
				},
				new Converter<string, Type> []{
					lookup_syravo_messaging_package,
				});
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			return Type.GetType (t);
		}

		static Type lookup_syravo_messaging_package (string klass)
		{
			// Each entry joins a JNI class name and a managed type name with a colon; the $ marks
			// a nested Java class.
			if (package_syravo_messaging_mappings == null) {
				package_syravo_messaging_mappings = new string[]{
					"syravo/messaging/Engine$TransferOptionDescription:Syravo.Messaging.EngineTransferOptionDescription",
				};
			}
			return Lookup (package_syravo_messaging_mappings, klass);
		}
	}
}
