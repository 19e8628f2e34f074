/*
 * Names the events that can trigger a store review, each tied through the attached converter to
 * the snake_case string in its EnumMember attribute.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    [JsonConverter(typeof(StringToEnumConverter<StoreReviewTrigger>))]
    public enum StoreReviewTrigger
    {
        /// <summary>
        /// None is 0 and has no EnumMember string.
        /// </summary>
        None,
        
        
        
        [EnumMember(Value = "after_purchase")]
        AfterPurchase,

        
        
        /// <summary>
        /// The wire string "after_tags" differs from the member name, so renaming the member leaves
        /// the JSON form unchanged.
        /// </summary>
        [EnumMember(Value = "after_tags")]
        AfterSavingTag,

        
        
        [EnumMember(Value = "used_coupon")]
        UseCoupon,
        
        
        
        [EnumMember(Value = "create_list_products")]
        CreateListProducts,
        
        
        
        [EnumMember(Value = "clicked_alerts")]
        ClickAlert,
        
        
        
        [EnumMember(Value = "marked_fulfilled")]
        MarkFulfilled,

        [EnumMember(Value = "future_used_coupon")]
        FutureUseCoupon,

        [EnumMember(Value = "future_shopping")]
        FutureShopping,
    }
}
