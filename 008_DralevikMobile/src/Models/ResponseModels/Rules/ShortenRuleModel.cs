/*
 * Base rule data: an id, the original URL and domain, and coupon-related strings, flags, timeouts
 * and a limit that RuleModel extends.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Rules
{
    public class ShortenRuleModel
    {
        public int Id { get; set; }

        public string OriginalUrl { get; set; }

        public string Domain { get; set; }

        public string CouponTextGetter { get; set; }

        /// <summary>
        /// Nullable flags, so a missing value stays null and can be told apart from an explicit
        /// false.
        /// </summary>
        public bool? CheckoutOnItemPage { get; set; }

        public bool? EliminateJqueryForScraping { get; set; }

        public string CouponRegexType { get; set; }

        public string CouponCartCodeSubmit { get; set; }

        public string CouponCartTotalPrice { get; set; }

        public string CouponCartForm { get; set; }

        public string CouponPreapplyActions { get; set; }

        public string CouponCartCodeBox { get; set; }

        public string RemoveCouponAction { get; set; }

        /// <summary>
        /// Nullable ints, so null means no value was given, which is not the same as 0.
        /// </summary>
        public int? CouponRemovalTimeout { get; set; }

        public int? CouponSubmitTimeout { get; set; }

        public int? CouponPreApplyTimeout { get; set; }

        public int? CouponsLimit { get; set; }
    }
}
