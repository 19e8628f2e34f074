/*
 * String enum converter that returns default(T), the enum's zero value, when a JSON value cannot
 * be mapped to a member, instead of throwing a JsonSerializationException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Dralevik.Mobile.Models.JsonConverters
{
    public class StringToEnumConverter<T> : StringEnumConverter
                where T : Enum
    {
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException)
            {
                return default(T);
            }
        }
    }
}
