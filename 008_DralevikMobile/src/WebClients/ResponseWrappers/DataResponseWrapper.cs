/*
 * Wraps the outcome of a web request: a typed payload, a success flag, a status code and error
 * details. Both Ok factories keep the Success value of true set by the constructor and also write
 * the status code into payloads that implement IBaseResponseModel. Error sets Success to false and
 * leaves Data null. The second Ok overload lets a successful response still carry an error type
 * and message.
 */
using System.Net;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.WebClients.ResponseWrappers
{
    public class DataResponseWrapper<T> : BaseResponseWrapper
        where T : class
    {
        public T Data { get; private set; }

        /// <summary>
        /// Protected, so instances come from the factories or from subclasses, and all of them
        /// start out as successful.
        /// </summary>
        protected DataResponseWrapper()
        {
            Success = true;
        }

        public static DataResponseWrapper<T> Ok(T data, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            // A null payload fails the type check, so nothing is set and the wrapper still holds
            // the status.
            SetStatusCode(data, statusCode);

            return new DataResponseWrapper<T>
            {
                Data = data,
                StatusCode = statusCode
            };
        }

        public static DataResponseWrapper<T> Ok(
            T data,
            ResponseErrorType errorType,
            HttpStatusCode statusCode = HttpStatusCode.OK,
            string errorMessage = null,
            string requestUrl = null)
        {
            SetStatusCode(data, statusCode);

            return new DataResponseWrapper<T>
            {
                Data = data,
                ErrorType = errorType,
                ErrorMessage = errorMessage,
                StatusCode = statusCode,
                RequestUrl = requestUrl
            };
        }

        /// <summary>
        /// The status code is nullable, so a failure can be reported when no HTTP status is known.
        /// </summary>
        public static DataResponseWrapper<T> Error(
            string serverErrorMessage,
            ResponseErrorType errorType,
            HttpStatusCode? statusCode = null,
            string requestUrl = null)
        {
            // Data is not assigned, so it stays null for every error wrapper.
            return new DataResponseWrapper<T>
            {
                Success = false,
                ErrorMessage = serverErrorMessage,
                ErrorType = errorType,
                StatusCode = statusCode,
                RequestUrl = requestUrl
            };
        }

        /// <summary>
        /// For example, Ok(model, HttpStatusCode.Created) sets model.StatusCode to Created, which
        /// matches the wrapper's own StatusCode; other payload types are left untouched.
        /// </summary>
        private static void SetStatusCode(T data, HttpStatusCode statusCode)
        {
            if (data is IBaseResponseModel model)
            {
                model.StatusCode = statusCode;
            }
        }
    }
}
