using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;
using System.Runtime.Serialization;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Notification kinds read from JSON. The JsonConverter attribute makes Newtonsoft use
    /// StringToEnumConverter for this type, and EnumMember gives each known kind its snake_case
    /// string.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<NotificationType>))]
    public enum NotificationType
    {
        /// <summary>
        /// Unknown is pinned to 0, the enum's default value, and has no EnumMember string. The
        /// members after it follow on as 1 to 5.
        /// </summary>
        Unknown = 0,

        [EnumMember(Value = "low_in_stock_alert")]
        LowInStockAlert,

        [EnumMember(Value = "back_in_stock_alert")]
        BackInStockAlert,

        [EnumMember(Value = "sale_alert")]
        SaleAlert,

        [EnumMember(Value = "tag_saved")]
        TagSaved,

        [EnumMember(Value = "heartbeat")]
        Heartbeat,
    }
}
