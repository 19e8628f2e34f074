using System.ComponentModel;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    /// <summary>
    /// No EnumMember values are set, so JSON names differ from these Description strings.
    /// </summary>
    [JsonConverter(typeof(StringToEnumConverter<RetailerSortType>))]
    public enum RetailerSortType
    {
        [Description("name")]
        Name,
        
        [Description("priority")]
        Priority,
        
        [Description("cashback_stake")]
        CashbackStake,
        
        [Description("tags_count")]
        TagsCount,

        [Description("total_popularity")]
        TotalPopularity,

        /// <summary>
        /// The commission is the cashback stake, so this is the same value under its other name.
        /// </summary>
        [Description("cashback_stake")]
        Commission = CashbackStake,
    }
}
