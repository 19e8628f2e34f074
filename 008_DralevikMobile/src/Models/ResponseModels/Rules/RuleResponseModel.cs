/*
 * Wraps a RuleModel together with a success flag.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Models.ResponseModels.Rules
{
    public class RuleResponseModel
    {
        public bool Success { get; set; }

        public RuleModel Rule { get; set; }

        /// <summary>
        /// JsonIgnore means this flag and ErrorType are never filled from the payload, so they keep
        /// their defaults unless code sets them.
        /// </summary>
        [JsonIgnore]
        public bool IsUnauthorized { get; set; }

        [JsonIgnore]
        public ResponseErrorType ErrorType { get; set; }
    }
}
