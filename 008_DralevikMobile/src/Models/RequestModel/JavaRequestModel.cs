/*
 * Adds a typed payload, serialized under "data", to the action and method envelope.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.RequestModel
{
    public class JavaRequestModel<T> : BaseJavaRequestModel
    {
        [JsonProperty("data")]
        public T Body { get; set; }
    }
}
