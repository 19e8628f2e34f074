/*
 * Retailer category with id, name, slug, position and a has_retailers flag; only that flag has an
 * explicit JSON key.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel.Retailers
{
    public class RetailerCategoryResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Slug { get; set; }

        public int Position { get; set; }

        [JsonProperty("has_retailers")]
        public bool HasRetailers { get; set; }
    }
}
