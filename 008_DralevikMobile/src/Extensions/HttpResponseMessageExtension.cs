/*
 * Collects three diagnostic response headers into a dictionary: the request ID, the CloudFront
 * X-Amz-Cf-Id and Server. Only the first value of each is kept, and absent or empty headers are
 * left out, so the result may be empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace Dralevik.Mobile.Extensions
{
    public static class HttpResponseMessageExtension
    {
        public static Dictionary<string, string> GetResponseDetails(this HttpResponseMessage response)
        {
            var result = new Dictionary<string, string>();

            // Only response.Headers is searched, so a header that arrives among the content
            // headers would not be found.
            if (response.Headers.TryGetValues("X-Request-ID", out var headerContent1))
            {
                if (headerContent1 != null && headerContent1.Any())
                {
                    result.Add("X-Request-ID", headerContent1.First());
                }
            }

            if (response.Headers.TryGetValues("X-Amz-Cf-Id", out var headerContent2))
            {
                if (headerContent2 != null && headerContent2.Any())
                {
                    result.Add("X-Amz-Cf-Id", headerContent2.First());
                }
            }

            if (response.Headers.TryGetValues("Server", out var headerContent3))
            {
                if (headerContent3 != null && headerContent3.Any())
                {
                    result.Add("Server", headerContent3.First());
                }
            }

            return result;
        }
    }
}
