/*
 * Runs a web call supplied as a function, taking the request URI plus the same success-check and
 * slow-connection flags as IWebClient.GetAsync.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Interfaces
{
    public interface IExecutionStrategy
    {
        Task<DataResponseWrapper<T>> ExecuteAsync<T>(System.Func<Task<DataResponseWrapper<T>>> function, bool checkSuccessStatus, string requestUri, bool useSlowConnectionPopup = false)
            where T : class;
    }
}
