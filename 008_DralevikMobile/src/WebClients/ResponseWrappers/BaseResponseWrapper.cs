/*
 * Outcome of a web request: success flag, nullable HTTP status, error type, two error messages and
 * the request URL.
 */
using System.Net;

namespace Dralevik.Mobile.WebClients.ResponseWrappers
{
    public abstract class BaseResponseWrapper
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public HttpStatusCode? StatusCode { get; set; }
        public ResponseErrorType ErrorType { get; set; }
        public string UserErrorMessage { get; set; }
        public string RequestUrl { get; set; }
    }
}
