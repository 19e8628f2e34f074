/*
 * Provides string extension helpers. They change the case of the first character, build and read
 * query strings, and shorten text at a word boundary. They also split comma lists into strings or
 * ints, keep only digits, and format with the invariant culture. Each method is static and keeps
 * no state. ToListOfInts builds on ToListOfStrings, so the two share its splitting rules.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Extensions
{
    public static class StringExtensions
    {
        public static string FirstCharToUpper(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Uppercasing uses the current culture, so "abc" becomes "Abc".
            return input.First().ToString().ToUpper() + input.Substring(1);
        }

        public static string FirstCharToLower(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            return input.First().ToString().ToLower() + input.Substring(1);
        }

        public static string AddQueryParameterToURL(this string url, string parameter, string value)
        {
            // Uses "&" when the URL already has a query, so "a?x=1" with ("y","2") gives
            // "a?x=1&y=2". The value is appended exactly as given.
            url += url.Contains("?") ? "&" : "?";
            url += parameter + "=" + value;

            return url;
        }

        public static string GetQueryParameterFromURL(this string url, string parameter)
        {
            // With no '?' IndexOf returns -1, so the whole string is parsed as the query.
            string[] Parameters = url.Substring(url.IndexOf('?') + 1).Split(new string[] { "&" }, System.StringSplitOptions.RemoveEmptyEntries);

            // Keys match exactly and case-sensitively, and the first match wins.
            string param = Parameters.FirstOrDefault(p => p.Split('=')[0] == parameter);

            if (!string.IsNullOrEmpty(param))
            {
                // Everything after the first '=' is returned, so key b in "p?a=1&b=x=y" yields
                // "x=y".
                return param.Substring(param.IndexOf("=", System.StringComparison.InvariantCulture) + 1);
            }
            else
            {
                return string.Empty;
            }
        }
        public static bool CaseInsensitiveContains(this string text, string value,
        System.StringComparison stringComparison = System.StringComparison.CurrentCultureIgnoreCase)
        {
            // By default the comparison is current-culture and ignores case. A caller can pass a
            // different comparison.
            return text.IndexOf(value, stringComparison) >= 0;
        }

        public static string GetShortenStringByMaxLength(this string longText, params string[] texts)
        {
            // Null or empty texts count as length 0. Max throws on an empty sequence, so at least
            // one text is required.
            var maxLength = texts.Select(t => string.IsNullOrEmpty(t) ? 0 : t.Length).Max();

            if (maxLength != 0 && longText.Length > maxLength)
            {
                var shortened = longText.Substring(0, maxLength);
                // For "hello big world" with a longest text of 12, the cut gives "hello big wo"
                // and the last space is at 9, so the result is "hello big...".
                var lastSpaceIndex = shortened.LastIndexOf(' ');
                if (lastSpaceIndex != -1)
                {
                    shortened = shortened.Remove(lastSpaceIndex);
                    return shortened.Insert(shortened.Length, "...");
                }
            }
            else if (maxLength == 0)
            {
                // Keeps the first half rounded down, so 5 characters become 2.
                return longText.Substring(0, (int)(longText.Length / 2.0));
            }

            // This is also reached when the cut part holds no space, and then the text comes back
            // unchanged.
            return longText;
        }

        public static string ToLowerUnderscoreCase(this string text)
        {
            // Only spaces become underscores. Lowercasing follows the current culture.
            return text.ToLower().Replace(' ', '_');
        }

        public static List<string> ToListOfStrings(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Empty entries are dropped but nothing is trimmed, so "a,,b" gives ["a","b"] and
                // " a" keeps its space.
                return value.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            else
            {
                return new List<string>();
            }
        }

        public static List<int> ToListOfInts(this string value)
        {
            var list = new List<int>();
            var strValues = value.ToListOfStrings();
            foreach (var strValue in strValues)
            {
                // Entries that fail to parse are skipped. TryParse accepts surrounding whitespace,
                // so "1, 2" gives [1,2].
                if (int.TryParse(strValue, out int intVal))
                {
                    list.Add(intVal);
                }
            }
            return list;
        }

        public static string ToOnlyDigitsString(this string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // char.IsDigit also accepts Unicode decimal digits, not just ASCII, so "a1b2"
                // becomes "12".
                return new string(text.Where(char.IsDigit).ToArray());
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// string.Format with the invariant culture, for paths and queries such as
        /// "v2/tags/{0}".FormatWith(tagId).
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            // A placeholder index beyond the supplied args makes string.Format throw
            // FormatException.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args);
        }
    }
}
