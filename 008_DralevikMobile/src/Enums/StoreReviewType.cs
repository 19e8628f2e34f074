/*
 * Two review outcomes, good and sad, read and written as their EnumMember strings through the
 * attached converter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    [JsonConverter(typeof(StringToEnumConverter<StoreReviewType>))]
    public enum StoreReviewType
    {
        [EnumMember(Value = "good")]
        Good,
        
        [EnumMember(Value = "sad")]
        Sad
    }
}
