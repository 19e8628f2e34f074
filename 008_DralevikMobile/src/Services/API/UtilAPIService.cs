/*
 * Asks the backend through a JavaWebClient to answer with a chosen HTTP status, error code and
 * message. Both overloads fill the same generror template; one casts an HttpStatusCode to its
 * integer value.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using System.Net;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services.API
{
    public class UtilAPIService
    {
        /// <summary>
        /// c takes the numeric status, mc the error code and mt the message, e.g. (404, "x", "y")
        /// gives c=404&amp;mc=x&amp;mt=y.
        /// </summary>
        const string UTIL_PATH = "api/util/v1/generror?c={0}&mc={1}&mt={2}";

        readonly JavaWebClient _webClient;

        public UtilAPIService(JavaWebClient webClient)
        {
            _webClient = webClient;
        }

        public Task<DataResponseWrapper<BaseJavaResponseModel>> RaiseBackendErrorAsync(HttpStatusCode httpCode, string errorCode, string message)
        {
            return _webClient.GetAsync<BaseJavaResponseModel>(UTIL_PATH.FormatWith((int)httpCode, errorCode, message));
        }

        public Task<DataResponseWrapper<BaseJavaResponseModel>> RaiseBackendErrorAsync(int httpCode, string errorCode, string message)
        {
            return _webClient.GetAsync<BaseJavaResponseModel>(UTIL_PATH.FormatWith(httpCode, errorCode, message));
        }
    }
}
