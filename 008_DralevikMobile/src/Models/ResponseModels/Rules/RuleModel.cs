/*
 * Extends ShortenRuleModel with getter strings for product fields such as name, brand, price and
 * stock, a list of named properties, and timing and mode options. GetWaitFunction turns the Wait
 * string into a call expression. IsCashbackAvailable is derived from Stake.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Rules
{
    public class RuleModel : ShortenRuleModel
    {
        public string NameGetter { get; set; }

        public string BrandGetter { get; set; }

        public string GenderGetter { get; set; }

        public string CategoryGetter { get; set; }

        public string ItemDescGetter { get; set; }

        public string ImageGetter { get; set; }

        public string PriceGetter { get; set; }

        public string OriginalPriceGetter { get; set; }

        public string StockStatusGetter { get; set; }

        /// <summary>
        /// Named properties, each with its own getter and setter strings and a visibility flag.
        /// </summary>
        public List<Property> RulePropertiesAttributes { get; set; }

        public string Wait { get; set; }
        
        public string Name { get; set; }

        public string Description { get; set; }

        public string ItemDescSectionsGetter { get; set; }

        public string ItemImagesGetter { get; set; }

        public string PriceStatusGetter { get; set; }

        public string StockQuantityGetter { get; set; }

        public string ReviewsGetter { get; set; }

        public string CouponShopLabel { get; set; }
        
        public string LogoUrl { get; set; }
        
        public string ProxyMode { get; set; }
        
        public string UrlRegex { get; set; }
        
        public string Screenshot { get; set; }

        public int MinNumOfRetries { get; set; }
        
        public int? TopOffset { get; set; }

        public bool? SpecialMode { get; set; }
        
        public double? Stake { get; set; }
        
        /// <summary>
        /// True only for a positive Stake. Null, 0 or a negative value give false, and 0.05 gives
        /// true.
        /// </summary>
        public bool IsCashbackAvailable => Stake.HasValue && Stake.Value > 0;
        
        public string GetWaitFunction()
        {
            // Drops the first eight characters of Wait; a Wait of eight or fewer characters
            // yields null here.
            var base64Decoded = Wait?.Length > 8 ? Wait.Substring(8) : null;
            // Each $ becomes jQuery, newlines are removed and trailing semicolons are trimmed. For
            // a Wait of "12345678$.x;", the remainder "$.x;" becomes "jQuery.x".
            var decodedDelayFunc = base64Decoded
                ?.Replace("$", "jQuery")
                .Replace("\n", "")
                .TrimEnd(';');

            // A null or empty remainder returns an empty string instead of a bare "();". Otherwise
            // the call suffix is appended, so the example above gives "jQuery.x();".
            if (string.IsNullOrEmpty(decodedDelayFunc)) return string.Empty;
            return $"{decodedDelayFunc}();";
        }
    }
}
