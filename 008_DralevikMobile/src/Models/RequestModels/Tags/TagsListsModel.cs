/*
 * Pairs list ids and tag ids as integer arrays under the JSON keys "lists" and "tags".
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModels.Tags
{
    public class TagsListsModel
    {
        [JsonProperty("lists")]
        public int[] ListIds { get; set; }

        [JsonProperty("tags")]
        public int[] TagIds { get; set; }
    }
}
