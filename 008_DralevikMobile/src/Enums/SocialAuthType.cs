using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Social sign-in providers, converted through StringToEnumConverter using lowercase EnumMember
    /// strings. None is the default value 0 and maps to "none".
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<SocialAuthType>))]
    public enum SocialAuthType
    {
        [EnumMember(Value = "none")]
        None,
        [EnumMember(Value = "facebook")]
        Facebook,
        [EnumMember(Value = "google")]
        Google,
        [EnumMember(Value = "apple")]
        Apple
    }
}
