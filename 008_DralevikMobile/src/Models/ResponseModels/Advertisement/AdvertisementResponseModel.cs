/*
 * Dashboard ad package: id from "ad_package_id", list and grid placement images, redirect links
 * for the placement and the popup, a rule name and a nullable stake. Stake has no JSON attribute
 * and binds by property name.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Advertisement
{
    public class AdvertisementResponseModel
    {
        [JsonProperty("ad_package_id")]
        public int Id { get; set; }

        [JsonProperty("mobile_dashboard_placement_image")]
        public string ListDashboardImageUrl { get; set; }
        /// <summary>
        /// The vertical image is the one exposed as GridDashboardImageUrl; the other goes to
        /// ListDashboardImageUrl.
        /// </summary>
        [JsonProperty("mobile_dashboard_placement_vertical_image")]
        public string GridDashboardImageUrl { get; set; }
        [JsonProperty("mobile_dashboard_placement_image_link")]
        public string DashboardRedirectUrl { get; set; }

        [JsonProperty("mobile_dashboard_popup_image")]
        public string PopupImageUrl { get; set; }
        [JsonProperty("mobile_dashboard_popup_image_link")]
        public string PopupRedirectUrl { get; set; }

        [JsonProperty("rule_name")]
        public string RuleName { get; set; }

        public double? Stake { get; set; }
    }
}
