/*
 * Turns a string-to-string dictionary into T by serializing it to JSON and deserializing that
 * JSON. Json.NET matches the keys to members and converts the string values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dralevik.Mobile.Extensions
{
    public static class DictionaryExtensions
    {
        public static T ToObject<T>(this IDictionary<string, string> dictionary)
        {
            var json = JsonConvert.SerializeObject(dictionary);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
