using System.Runtime.Serialization;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Tag sort keys with EnumMember strings. The type has no JsonConverter attribute.
    /// </summary>
    public enum SortByTagsType
    {
        [EnumMember(Value = "created_at")]
        CreatedAt,

        [EnumMember(Value = "price")]
        Price,
    }
}
