using System.Collections.Generic;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Services.ConfigurationFeatures
{
    /// <summary>
    /// Read from cashback-faq; the general cashback questions shown with a retailer's own.
    /// </summary>
    public class CashbackFAQFeatureModel
    {
        [JsonProperty("questions")]
        public List<QuestionModel> Questions { get; set; } = new List<QuestionModel>();
    }
}
