/*
 * Maps chat notification type strings to values; Unknown (0) carries no string, while Message and
 * ChatEnded each have one.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    [JsonConverter(typeof(StringToEnumConverter<SyravoNotificationType>))]
    public enum SyravoNotificationType
    {
        Unknown = 0,
        
        [EnumMember(Value = "zd.chat.msg")]
        Message = 1,
        
        [EnumMember(Value = "zd.chat.end")]
        ChatEnded = 2
    }
}
