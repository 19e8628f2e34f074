/*
 * Registers empty package and converter arrays with TypeManager; Lookup maps a Java type name
 * through the given mappings to a managed Type, or returns null.
 */
using System;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Java.Interop
{
	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[]{ }, new System.Converter<string, Type>[]{ });
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var type = TypeManager.LookupTypeMapping (mappings, javaType);
			return type == null ? null : Type.GetType (type);
		}
	}
}
