/*
 * Marks whether the app was started directly or from a push notification, with wire strings for
 * each value.
 */
using System.Runtime.Serialization;

using Newtonsoft.Json;

using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Json.NET uses the generic StringToEnumConverter for this enum instead of its default
    /// handling.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<LaunchAppType>))]
    public enum LaunchAppType
    {
        [EnumMember(Value = "direct")]
        Direct,

        [EnumMember(Value = "notification")]
        PushNotification
    }
}
