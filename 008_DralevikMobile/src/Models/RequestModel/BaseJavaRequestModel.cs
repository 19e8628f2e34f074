/*
 * Base request envelope serialized with Newtonsoft.Json under the keys "action" and "method";
 * subclasses add the payload.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModel
{
    public class BaseJavaRequestModel
    {
        [JsonProperty("action")]
        public string Action { get; set; }

        [JsonProperty("method")]
        public string HttpMethod { get; set; }
    }
}
