using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;
using System.Runtime.Serialization;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Prelaunch plan kinds, converted from JSON through StringToEnumConverter using lowercase
    /// EnumMember strings. Yearly is 0, so it is the default value.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<PrelaunchPlan>))]
    public enum PrelaunchPlan
    {
        [EnumMember(Value = "yearly")]
        Yearly,

        [EnumMember(Value = "monthly")]
        Monthly,

        [EnumMember(Value = "lifetime")]
        Lifetime
    }
}
