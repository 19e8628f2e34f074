using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Only the members with EnumMember have a JSON name; None has none.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<CouponSortType>))]
    public enum CouponSortType
    {
        [Description("")]
        None,

        /// <summary>
        /// Description and EnumMember differ here: "popularity" is one text form, "popular" is the
        /// JSON value.
        /// </summary>
        [Description("popularity")]
        [EnumMember(Value = "popular")]
        Popular,

        [Description("newest")]
        [EnumMember(Value = "newest")]
        Newest,

        /// <summary>
        /// The same unset value as None, under the name the request builders compare with.
        /// </summary>
        [Description("")]
        Nothing = None,
    }
}
