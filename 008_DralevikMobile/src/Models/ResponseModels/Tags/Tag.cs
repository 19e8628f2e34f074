using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Lists;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class Tag : IPushModel
    {
        /// <summary>
        ///     Items primary key, used for identification
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     Items name for identification
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Items brand name
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        ///     Items rule properties as they are being described in item page
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }

        /// <summary>
        ///     Items properties from last tag rule cheack
        /// </summary>
        public Dictionary<string, string> PropertiesL { get; set; }

        /// <summary>
        ///     <see cref="TagCondition" /> for item
        /// </summary>
        public string NotifyWhen { get; set; }

        public bool Fulfilled { get; set; }

        public bool? Favorites { get; set; }

        /// <summary>
        ///     Unique ID for item rules , <see cref="SimilarTag" />
        /// </summary>
        public int RuleId { get; set; }

        public string RuleName { get; set; }

        /// <summary>
        ///     Desctription image Url
        /// </summary>
        [JsonProperty("main_img_url")]
        public string ListImageUrl { get; set; }
        
        /// <summary>
        /// JsonIgnore fields are filled on the client and never read from or written to JSON.
        /// </summary>
        [JsonIgnore]
        public string GridImageUrl { get; set; }
        
        [JsonIgnore]
        public string DashboardRedirectUrl { get; set; }
        
        [JsonIgnore]
        public string PopupImageUrl { get; set; }
        
        [JsonIgnore]
        public string PopupRedirectUrl { get; set; }
        
        /// <summary>
        ///     Item state name
        /// </summary>
        public string Marker { get; set; }

        /// <summary>
        ///     List of all alerts user have, <see cref="ListModel" />
        /// </summary>
        public List<ListModel> NewLists { get; set; }

        public PriceModel Price { get; set; }

        public bool PreventNotifications { get; set; }
        
        public string SeoLink { get; set; }
        
        public string CouponText { get; set; }
        
        public double? Stake { get; set; }
        
        /// <summary>
        /// Set on the client only and never serialized.
        /// </summary>
        [JsonIgnore]
        public bool IsAdvertisement { get; set; }
    }
}
