using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from experience-feedback; each threshold is the count that triggers the store review
    /// prompt, and 0 turns that trigger off.
    /// </summary>
    public class ExperienceFeedbackFeatureModel
    {
        [JsonProperty("number_of_tags_needed_to_ask_review")]
        public int NumberOfTagsNeededToAskReview { get; set; }

        [JsonProperty("number_of_tags_in_list_needed_to_ask_review")]
        public int NumberOfTagsInListNeededToAskReview { get; set; }

        [JsonProperty("number_of_notifications_needed_to_ask_review")]
        public int NumberOfNotificationsNeededToAskReview { get; set; }
    }
}
