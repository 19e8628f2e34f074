using System.ComponentModel;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// Retailer groups, converted through StringToEnumConverter. Each group has a Description
    /// string, and most also have an EnumMember string for JSON.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<RetailerGroup>))]
    public enum RetailerGroup
    {
        /// <summary>
        /// Unknown is the default value 0 and has a Description but no EnumMember string.
        /// </summary>
        [Description("unknown")]
        Unknown,

        [Description("featured")]
        [EnumMember(Value = "featured")]
        Featured,

        [Description("cashback")]
        [EnumMember(Value = "cashback")]
        Cashback,

        [Description("trending")]
        [EnumMember(Value = "trending")]
        Trending,

        /// <summary>
        /// The two strings differ here: Description uses underscores ("we_re_loving") while
        /// EnumMember uses hyphens ("we-re-loving").
        /// </summary>
        [Description("we_re_loving")]
        [EnumMember(Value = "we-re-loving")]
        WeAreLoving,

        /// <summary>
        /// Here too the Description "new" does not match the EnumMember "new-retailers".
        /// </summary>
        [Description("new")]
        [EnumMember(Value = "new-retailers")]
        NewRetailers,
        
        /// <summary>
        /// RecentlyVisited, NewSales and LastSaved carry only Description strings, with no
        /// EnumMember value.
        /// </summary>
        [Description("recently_visited")]
        RecentlyVisited,
        
        [Description("new_sales")]
        NewSales,
        
        [Description("last_saved")]
        LastSaved,

        /// <summary>
        /// TormeTor is numbered 9, counting from Unknown at 0.
        /// </summary>
        [Description("tormetor")]
        [EnumMember(Value = "tormetor")]
        TormeTor,

        /// <summary>
        /// No group: the unset value, for which no group filter is sent.
        /// </summary>
        [Description("unknown")]
        All = Unknown,
    }
}
