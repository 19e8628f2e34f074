/*
 * Maps the version key to LatestVersion and update_required to ForceUpdateVersion. Both stay
 * strings rather than parsed version numbers.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModels.Configuration
{
    public class AppVersionResponseModel
    {
        [JsonProperty("version")]
        public string LatestVersion { get; set; }

        [JsonProperty("update_required")]
        public string ForceUpdateVersion { get; set; }
    }
}
