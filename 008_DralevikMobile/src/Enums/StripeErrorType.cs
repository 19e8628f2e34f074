/*
 * Classifies Stripe errors; seven members map to error type strings through EnumMember and the
 * attached converter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.JsonConverters;

namespace Dralevik.Mobile.Enums
{
    [JsonConverter(typeof(StringToEnumConverter<StripeErrorType>))]
    public enum StripeErrorType
    {
        /// <summary>
        /// Unknown is 0 and named values are spaced by 10, so a new member can be placed between
        /// two others without renumbering either.
        /// </summary>
        Unknown,
        
        [EnumMember(Value = "card_error")]
        CardError = 10,
        
        [EnumMember(Value = "api_connection_error")]
        ApiConnectionError = 20,
        
        [EnumMember(Value = "api_error")]
        ApiError = 30,
        
        [EnumMember(Value = "authentication_error")]
        AuthenticationError = 40,
        
        [EnumMember(Value = "idempotency_error")]
        IdempotencyError = 50,
        
        [EnumMember(Value = "invalid_request_error")]
        InvalidRequestError = 60,
        
        [EnumMember(Value = "rate_limit_error")]
        RateLimitError = 70,
        
        /// <summary>
        /// BeCardError and BeStripeError have no EnumMember string.
        /// </summary>
        BeCardError = 80,
        
        BeStripeError = 90
    }
}
