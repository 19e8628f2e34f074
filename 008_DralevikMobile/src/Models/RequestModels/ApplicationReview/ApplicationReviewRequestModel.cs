/*
 * Groups a StoreReviewType rating, a StoreReviewTrigger and free-text feedback; Feedback may stay
 * null.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Models.RequestModels.ApplicationReview
{
    public class ApplicationReviewRequestModel
    {
        public StoreReviewType RateType { get; set; }
        public StoreReviewTrigger TriggerType { get; set; }
        public string Feedback { get; set; }
    }
}
