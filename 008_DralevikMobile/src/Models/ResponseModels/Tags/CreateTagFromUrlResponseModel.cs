/*
 * Result of creating a tag from a URL: the inherited Success flag, a message, the new tag's id and
 * a rule summary whose karma_gives key fills HasKarmaGives.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Tags
{
    public class CreateTagFromUrlResponseModel : BaseResponseModel
    {
        public string Message { get; set; }
        public IdModel Tag { get; set; }
        public RuleShortModel Rule { get; set; }
    }

    public class IdModel
    {
        public int Id { get; set; }
    }

    public class RuleShortModel
    {
        [JsonProperty("karma_gives")]
        public bool HasKarmaGives { get; set; }
    }
}
