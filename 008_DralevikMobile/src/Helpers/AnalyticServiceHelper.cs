/*
 * Builds string dictionaries for analytics. LogWebBrowserEvent adds optional rule, retailer and
 * tag ids to the caller's arguments and hands them to AnalyticsService.Instance, while the other
 * methods assemble payloads for a saved-item event and for failed web requests.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Helpers
{
    public static class AnalyticServiceHelper
    {
        public static void LogWebBrowserEvent(
            string eventName,
            bool inApp,
            int? ruleId = null,
            int? tagId = null,
            IDictionary<string, string> arguments = null,
            int? retailerId = null,
            string sourceUrl = null)
        {
            // A supplied dictionary is filled in place, so the caller sees the added id keys
            // afterwards; only a null one is replaced by a new empty dictionary.
            if (arguments == null)
            {
                arguments = new Dictionary<string, string>();
            }

            if (ruleId.HasValue)
            {
                // IDictionary.Add rejects an existing key, so the arguments passed in must not
                // already hold rule_id, retailer_id or tag_id.
                arguments.Add("rule_id", ruleId.Value.ToString());
            }

            if (retailerId.HasValue)
            {
                arguments.Add("retailer_id", retailerId.Value.ToString());
            }

            if (tagId.HasValue)
            {
                arguments.Add("tag_id", tagId.Value.ToString());
            }

            AnalyticsService.Instance.LogAloomaEvent(eventName, sourceUrl, inApp, arguments);
        }

        public static IDictionary<string, string> ConstructArgumentsForItemSavedSuccessEvent(int tagId, string errorMessage)
        {
            var arguments = new Dictionary<string, string>
            {
                {"tag_saved_id", tagId.ToString()},
                {"tag_saved_type", "tag"}
            };

            // The error key is included only for a non-empty message, so a save without an error
            // yields just the two tag keys.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                arguments.Add("inapp_tag_saved_error_message", errorMessage);
            }

            return arguments;
        }

        /// <summary>
        /// StatusCode is written as the numeric value, " - ", then the value's own text; a missing
        /// code becomes a fixed placeholder sentence.
        /// </summary>
        public static Dictionary<string, string> GetWebErrorPayload(BaseResponseWrapper response)
        {
            var payload = new Dictionary<string, string>
            {
                {"RequestUrl", response.RequestUrl},
                {"ErrorMessage", response.ErrorMessage},
                {
                    "StatusCode",
                    response.StatusCode.HasValue
                        ? $"{(int) response.StatusCode}" + " - " + response.StatusCode
                        : "Status code is null"
                },
                {"ErrorType", response.ErrorType.ToString()},
            };
            return payload;
        }
        /// <summary>
        /// Same payload as the overload above, except that RequestUrl comes from the argument
        /// rather than from the response.
        /// </summary>
        public static Dictionary<string, string> GetWebErrorPayload(string requestUrl, BaseResponseWrapper response)
        {
            var payload = new Dictionary<string, string>
            {
                {"RequestUrl", requestUrl},
                {"ErrorMessage", response.ErrorMessage},
                {
                    "StatusCode",
                    response.StatusCode.HasValue
                        ? $"{(int)response.StatusCode}" + " - " + response.StatusCode
                        : "Status code is null"
                },
                {"ErrorType", response.ErrorType.ToString()},
            };
            return payload;
        }
        /// <summary>
        /// Payload holding only the request URL, with no error message, status code or error type.
        /// </summary>
        public static Dictionary<string, string> GetWebErrorPayload(string requestUrl)
        {
            var payload = new Dictionary<string, string>
            {
                {"RequestUrl", requestUrl},
            };

            return payload;
        }
    }
}
