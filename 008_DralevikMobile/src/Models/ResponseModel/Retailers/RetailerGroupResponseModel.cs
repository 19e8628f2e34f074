/*
 * Retailer group as sent by the server, with a computed Group that maps the slug string to the
 * RetailerGroup enum.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.ResponseModel.Retailers
{
    public class RetailerGroupResponseModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Slug { get; set; }

        /// <summary>
        /// Exact, case-sensitive match: "featured" gives Featured, while "Featured", a null slug or
        /// any unlisted slug gives Unknown. It is computed on each read and never serialized.
        /// </summary>
        [JsonIgnore]
        public RetailerGroup Group
        {
            get
            {
                switch (Slug)
                {
                    case "featured":
                        return RetailerGroup.Featured;
                    case "cashback":
                        return RetailerGroup.Cashback;
                    case "trending":
                        return RetailerGroup.Trending;
                    case "we-re-loving":
                        return RetailerGroup.WeAreLoving;
                    case "new-retailers":
                        return RetailerGroup.NewRetailers;
                    default:
                        return RetailerGroup.Unknown;
                }
            }
        }
    }
}
