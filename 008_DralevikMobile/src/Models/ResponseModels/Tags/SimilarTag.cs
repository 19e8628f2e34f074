/*
 * A compact product entry for lists of similar items, holding its identity, image, marker, rule,
 * brand, normalized name forms, a PriceModel and a link.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class SimilarTag
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string MainImgUrl { get; set; }

        public string Marker { get; set; }

        public int RuleId { get; set; }

        public string RuleName { get; set; }

        public string Brand { get; set; }

        /// <summary>
        /// These normalized forms sit beside the raw Brand, Name and RuleName values.
        /// </summary>
        public string NormalizedBrandName { get; set; }

        public string NormalizedName { get; set; }

        public string NormalizedRuleName { get; set; }

        public PriceModel Price { get; set; }

        public string TagUrl { get; set; }
    }
}
