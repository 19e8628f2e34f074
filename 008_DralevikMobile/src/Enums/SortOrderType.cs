using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// None and CashbackPicksNone stay apart: "" is None, while the text "none" maps to
    /// CashbackPicksNone.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<SortOrderType>))]
    public enum SortOrderType
    {
        /// <summary>
        /// None is 0 with empty names, so an unset order writes an empty string.
        /// </summary>
        [Description("")]
        [EnumMember(Value = "")]
        None,

        [Description("asc")]
        [EnumMember(Value = "asc")]
        Asc,

        [Description("desc")]
        [EnumMember(Value = "desc")]
        Desc,

        [Description("none")]
        [EnumMember(Value = "none")]
        CashbackPicksNone,

        /// <summary>
        /// The same unset value as None, under the name the request builders compare with.
        /// </summary>
        [Description("")]
        Nothing = None,
    }
}
