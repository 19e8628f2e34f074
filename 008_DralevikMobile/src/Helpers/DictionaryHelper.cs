/*
 * String helpers that join dictionary values, dictionary keys or distinct tag property names with
 * a separator, each removing the trailing separator, plus an in-place key removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Tags;

namespace Dralevik.Mobile.Helpers
{

    public static class DictionaryHelper
    {
        /// <summary>
        /// Skips null or empty values and removes only the final separator. Example: {a:"x", b:"",
        /// c:"y"} with ", " gives "x, y". A dictionary with no non-empty values gives "".
        /// </summary>
        public static string GetValuesAsString(this Dictionary<string, string> dictionary, string separator = " ")
        {
            var stringBuilder = new StringBuilder();

            foreach (var item in dictionary)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    stringBuilder.Append(item.Value);
                    stringBuilder.Append(separator);
                }
            }

            return stringBuilder.Length == 0 || dictionary.Count == 0
                ? ""
                : stringBuilder.Remove(stringBuilder.Length - separator.Length, separator.Length).ToString();
        }

        /// <summary>
        /// Each key is written as firstWord, a space, the key, then the separator, and a non-empty
        /// firstWord also lower-cases the key. Example: keys Color and Size with separator "," and
        /// firstWord "with" give "with color,with size". With no firstWord the result starts with a
        /// space.
        /// </summary>
        public static string GetKeysAsString(Dictionary<string, string> dictionary, string separator = " ", string firstWord = "")
        {
            var stringBuilder = new StringBuilder();

            foreach (var item in dictionary)
            {
                if (!string.IsNullOrEmpty(item.Key))
                {
                    stringBuilder.Append(firstWord);
                    stringBuilder.Append(" ");
                    stringBuilder.Append(string.IsNullOrEmpty(firstWord) ? item.Key : item.Key.ToLower());
                    stringBuilder.Append(separator);
                }
            }

            return stringBuilder.Length == 0 || dictionary.Count == 0
                ? ""
                : stringBuilder.Remove(stringBuilder.Length - separator.Length, separator.Length).ToString();
        }
        public static string GetKeysAsString(this IEnumerable<TagPropertyModel> list, string separator = " ", string firstWord = "")
        {

            // Null names are dropped, and GroupBy leaves one entry per name, so a repeated
            // property appears once. Empty names are filtered out in the loop.
            var dictionary = list.Where(item => item.PropertyName != null).GroupBy(item => item.PropertyName).ToDictionary(group => group.Key, val => "");
            var stringBuilder = new StringBuilder();

            foreach (var item in dictionary.Where(item => !string.IsNullOrEmpty(item.Key)))
            {
                stringBuilder.Append(firstWord);
                stringBuilder.Append(" ");
                stringBuilder.Append(string.IsNullOrEmpty(firstWord) ? item.Key : item.Key.ToLower());
                stringBuilder.Append(separator);
            }

            return stringBuilder.Length == 0 || dictionary.Count == 0
                ? ""
                : stringBuilder.Remove(stringBuilder.Length - separator.Length, separator.Length).ToString();
        }

        /// <summary>
        /// Mutates and returns the same dictionary instance. A missing key leaves it unchanged.
        /// </summary>
        public static Dictionary<string, string> RemoveByKey(Dictionary<string, string> dictionary, string key)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary.Remove(key);
            }

            return dictionary;
        }
    }
}
