/*
 * A tracked item as returned by the server, with its identity, image, price and stake data, the
 * lists it belongs to, its timestamps and its source URL. Marker arrives as text, and MarkerValue
 * converts it into the TagMarker enum for code that branches on item state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.ResponseModels.Lists;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class TagResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Brand { get; set; }

        [JsonProperty("main_img_url")]
        public string ImageUrl { get; set; }
        
        public string Marker { get; set; }
        
        public PriceModel Price { get; set; }
        
        public double? Stake { get; set; }
        
        public double? PlusStake { get; set; }
        
        public List<ListModel> Lists { get; set; }
        
        public DateTime? CreatedAt { get; set; }

        [JsonProperty("retailer_name")]
        public string RetailerName { get; set; }

        /// <summary>
        /// The prevent_notifications key is read into ShouldPreventNotifications, and a missing key
        /// leaves it false.
        /// </summary>
        [JsonProperty("prevent_notifications")]
        public bool ShouldPreventNotifications { get; set; }

        /// <summary>
        /// Nullable, so an absent or null key leaves this null.
        /// </summary>
        [JsonProperty("last_checked_at")]
        public DateTime? LastCheckedAt { get; set; }
        
        [JsonProperty("original_url")]
        public string OriginUrl { get; set; }
        
        /// <summary>
        /// Computed on every read and never serialized.
        /// </summary>
        [JsonIgnore]
        public TagMarker MarkerValue
        {
            get
            {
                // Matches exact, case-sensitive strings. "Sold Out" gives SoldOut, while "sold
                // out", null or any unknown label falls through to Default.
                switch (Marker)
                {
                    case "On Sale":
                        return TagMarker.OnSale;
                    case "Low In Stock":
                        return TagMarker.LowInStock;
                    case "Sold Out":
                        return TagMarker.SoldOut;
                    case "Out Of Stock":
                        return TagMarker.OutOfStock;
                    case "Back In Stock":
                        return TagMarker.BackInStock;
                    default:
                        return TagMarker.Default;
                }
            }
        }
    }
}
