using Newtonsoft.Json;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// One FAQ entry, from a retailer's "faq" list or the cashback-faq feature. MobileLink is an
    /// optional link shown under the answer.
    /// </summary>
    public class QuestionModel
    {
        [JsonProperty("question")]
        public string Question { get; set; }

        [JsonProperty("answer")]
        public string Answer { get; set; }

        [JsonProperty("mobile_link")]
        public string MobileLink { get; set; }
    }
}
