/*
 * Tag with its selected properties under "properties" and the full property set under
 * "properties_l", plus a notify condition, fulfilled and favorite flags, rule, user, SEO and image
 * data. It implements IPushModel, so it can be passed where that interface is expected.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.Models.ResponseModel.Tags
{
    public class ExtendedTagResponseModel : TagResponseModel, IPushModel
    {
        [JsonProperty("properties")]
        public Dictionary<string, string> SelectedProperties { get; set; }

        [JsonProperty("properties_l")]
        public Dictionary<string, string> AllProperties { get; set; }

        public string NotifyWhen { get; set; }

        [JsonProperty("fulfilled")]
        public bool IsFulfilled { get; set; }

        /// <summary>
        /// Nullable, so a missing "favorites" key stays null rather than false.
        /// </summary>
        [JsonProperty("favorites")]
        public bool? IsFavorite { get; set; }

        public string CouponText { get; set; }

        public string RuleName { get; set; }

        public int RuleId { get; set; }

        public int UserId { get; set; }

        public string SeoLink { get; set; }

        public string RetailerLogo { get; set; }

        public List<string> ItemImages { get; set; }
    }
}
