/*
 * Holds a user's notification and mailing preferences as read from JSON. Clone lets a caller edit
 * a copy without changing the original's value-typed settings.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Authorization
{
    public class AccountOptionAttributes
    {
        public int Id { get; set; }
        public bool EmailAlerts { get; set; }
        /// <summary>
        /// Typed as object, so whatever JSON value arrives is stored without being converted to a
        /// bool.
        /// </summary>
        public object TextAlerts { get; set; }
        public bool EmailUpdates { get; set; }
        public bool EnableWebPushNotification { get; set; }
        public bool EnableMobileSaleNotifications { get; set; }
        public bool EnableMobileBackInStockNotifications { get; set; }
        public bool EnableMobileLowInStockNotifications { get; set; }
        public bool PartnersNews { get; set; }
        public bool SendPromotions { get; set; }
        public bool SendCoupons { get; set; }
        public bool EnableMobilePushNotifications { get; set; }
        /// <summary>
        /// Nullable, so an absent or null value stays null instead of becoming false.
        /// </summary>
        public bool? PersonalizedSalesAlerts { get; set; }
        public bool SendBackInStock { get; set; }
        public bool SendLowInStock { get; set; }
        public bool PersonalizedSalesAlertsMobile { get; set; }
        public bool SendBackInStockMobile { get; set; }
        public bool SendLowInStockMobile { get; set; }
        public bool SendPromotionsMobile { get; set; }
        public bool SendAccountInformation { get; set; }
        public bool SendAccountInformationMobile { get; set; }
        
        /// <summary>
        /// Bound to its snake_case key explicitly, and nullable so a missing key can be told apart
        /// from false.
        /// </summary>
        [JsonProperty("tormetor_available")]
        public bool? IsTormeTorAvailable { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: Id and every bool are copied, but TextAlerts is an
        /// object reference shared with the original.
        /// </summary>
        public AccountOptionAttributes Clone()
        {
            return (AccountOptionAttributes) MemberwiseClone();
        }
    }
}
