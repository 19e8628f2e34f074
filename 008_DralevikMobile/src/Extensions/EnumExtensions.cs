/*
 * Maps enum values to text through attributes on their members: EnumMemberAttribute values,
 * Description text, and a reverse lookup from description back to value. The forward lookups fall
 * back to the member name when the attribute is absent.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Dralevik.Mobile.Extensions
{
    public static class EnumExtensions
    {
        public static IEnumerable<TAttribute> GetCustomAttributesOfEnum<T, TAttribute>(this T enumerationValue)
                where T : struct
                where TAttribute : Attribute
        {
            // GetMember finds nothing for values that are not a single named member, such as
            // combined flags ("A, B") or an undefined number ("5"), and then the method returns
            // the default.
            var memberInfo = enumerationValue.GetType().GetMember(enumerationValue.ToString());

            if (memberInfo.Any())
            {
                var attributes = memberInfo.First().GetCustomAttributes(typeof(TAttribute), false);
                return attributes?.Cast<TAttribute>();
            }

            // Returns null rather than an empty sequence, which is why callers use ?. before
            // FirstOrDefault.
            return default;
        }

        public static string GetMemberValue<T>(
                                               this T enumerationValue)
                where T : struct
        {
            var attribute = enumerationValue.GetCustomAttributesOfEnum<T, EnumMemberAttribute>()?.FirstOrDefault();

            return attribute?.Value ?? enumerationValue.ToString();
        }

        public static string GetDescription<T>(
                                               this T enumerationValue)
                where T : struct
        {
            var attribute = enumerationValue.GetCustomAttributesOfEnum<T, DescriptionAttribute>()?.FirstOrDefault();

            return attribute?.Description ?? enumerationValue.ToString();
        }

        /// <summary>
        /// Scans every member and compares its description, or its name when it has none, with
        /// exact case-sensitive equality. The first match is returned; with no match, defaultValue
        /// is returned.
        /// </summary>
        public static T GetValue<T>(this string description, T defaultValue = default) where T : struct
        {
            foreach (var value in Enum.GetValues(typeof(T)).Cast<T>())
            {
                if (value.GetDescription() == description)
                {
                    return value;
                }
            }

            return defaultValue;
        }
    }
}
