/*
 * Maps Stripe API error type strings to the StripeErrorType enum.
 */
using Dralevik.Mobile.Enums;
using System;

namespace Dralevik.Mobile.Helpers
{
    public static class StripeErrorTypeHelper
    {
        /// <summary>
        /// Matching is exact and case-sensitive. A null string or any unlisted one, such as
        /// "Card_Error", returns StripeErrorType.Unknown.
        /// </summary>
        public static StripeErrorType Convert(string type)
        {
            switch (type)
            {
                case "card_error":
                    return StripeErrorType.CardError;
                case "api_connection_error":
                    return StripeErrorType.ApiConnectionError;
                case "api_error":
                    return StripeErrorType.ApiError;
                case "authentication_error":
                    return StripeErrorType.AuthenticationError;
                case "idempotency_error":
                    return StripeErrorType.IdempotencyError;
                case "invalid_request_error":
                    return StripeErrorType.InvalidRequestError;
                case "rate_limit_error":
                    return StripeErrorType.RateLimitError;
                default:
                    return StripeErrorType.Unknown;
            }
        }
    }
}
