/*
 * Notification entry that may reference a tag, a retailer or a coupon, any of which can be null.
 * The coupon is read from the JSON key "shop_offer", while the other properties bind by name.
 */
using System;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.ResponseModel.Retailers;
using Dralevik.Mobile.Models.ResponseModel.Tags;

namespace Dralevik.Mobile.Models.ResponseModel.Notifications
{
    public class NotificationModel
    {
        public int Id { get; set; }

        public string Uuid { get; set; }

        public string NotificationType { get; set; }

        public bool InReminderQueue { get; set; }

        public DateTime? CreatedAt { get; set; }

        public ExtendedTagResponseModel Tag { get; set; }

        public BaseRetailerModel Retailer { get; set; }

        [JsonProperty("shop_offer")]
        public CouponResponseModel Coupon { get; set; }
    }
}
