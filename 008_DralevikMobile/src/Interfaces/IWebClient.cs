/*
 * HTTP contract for GET, POST, PUT and DELETE returning response wrappers, with the auth token set
 * separately through SetAuthToken.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Interfaces
{
    public interface IWebClient
    {
        void SetAuthToken(string token);

        /// <summary>
        /// Only GET takes useSlowConnectionPopup; checkSuccessStatus defaults to true here and on
        /// POST, PUT and the DELETE overload with a body.
        /// </summary>
        Task<DataResponseWrapper<T>> GetAsync<T>(string requestUri, bool checkSuccessStatus = true, bool useSlowConnectionPopup = false) where T : class;

        /// <summary>
        /// TRequest is constrained to class so that body can default to null.
        /// </summary>
        Task<DataResponseWrapper<TResponse>> PostAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class;

        /// <summary>
        /// The non-generic DELETE returns a BaseResponseWrapper rather than a DataResponseWrapper.
        /// </summary>
        Task<BaseResponseWrapper> DeleteAsync(string requestUri);

        Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse>(string requestUri) where TResponse : class;

        Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class;

        Task<DataResponseWrapper<TResponse>> PutAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class;
    }
}
