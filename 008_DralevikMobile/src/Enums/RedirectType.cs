using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Redirect targets, converted through StringToEnumConverter. No member sets an EnumMember
    /// string.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<RedirectType>))]
    public enum RedirectType
    {
        None,
        Browser,
        InApp
    }
}
