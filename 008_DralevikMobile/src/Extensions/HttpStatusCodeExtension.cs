/*
 * Treats every status code from 200 through 299 inclusive as success.
 */
using System.Net;

namespace Dralevik.Mobile.Extensions
{
    public static class HttpStatusCodeExtension
    {
        public static bool IsSuccess(this HttpStatusCode statusCode)
        {
            return (int)statusCode >= 200 && (int)statusCode <= 299;
        }
    }
}
