/*
 * Common response status: a validity flag from "valid" plus code and message strings; a missing
 * "valid" key leaves IsValid false.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class BaseJavaResponseModel
    {
        [JsonProperty("valid")]
        public bool IsValid { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
