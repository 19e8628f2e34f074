/*
 * Sends JSON requests to the backend over one HttpClient and turns each reply into a
 * DataResponseWrapper. Each request method takes the same path. The call goes to the execution
 * strategy, the retry policy inside it resends the HTTP request when it throws, and WrapResponse
 * reads the body and picks the outcome from the status code. Headers set in the constructor or
 * through SetAuthToken are kept in the client's default headers, so they go with every later
 * request. The static constructor switches Json.NET's global defaults to snake_case names, which
 * all bodies and replies here use.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Polly;
using Polly.Retry;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.WebClients
{
    public class WebClient : IWebClient
    {
        private readonly IExecutionStrategy _executionStrategy;
        private readonly ISharedPreferences _sharedPreferences;
        /// <summary>
        /// One HttpClient serves every request for the lifetime of this object, so its base
        /// address, handler and default headers are shared by all calls; only SetRequestHeader
        /// changes them afterwards.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly AsyncRetryPolicy _retryPolicy;

        private const string AUTHORIZATION_HEADER_KEY = "Authorization";
        private const string X_MOBILE_AGENT_HEADER_KEY = "X-Mobile-Agent";
        private const string X_DEVICE_ID_HEADER_KEY = "X-Device-Id";
        private const string X_PLATFORM_HEADER_KEY = "X-Platform";
        private const string X_PLATFORM_HEADER_VALUE = "mobile";

        /// <summary>
        /// Sent by PutAsync when no body is given, where POST and DELETE send an empty string
        /// instead.
        /// </summary>
        private const string DEFAULT_PUT_BODY = "{\"value\":\"\"}";

        private const int TIMEOUT = 30;

        static WebClient()
        {
            // DefaultSettings is process-wide: every JsonConvert call without explicit settings,
            // here or elsewhere, now maps member names to snake_case, so UserId is written and
            // read as user_id. Running it in the static constructor puts it in place before any
            // instance method serializes anything.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new SnakeCaseNamingStrategy()
                }
            };
        }

        public WebClient(IExecutionStrategy executionStrategy, ISharedPreferences sharedPreferences, IDeviceInfoService deviceInfoService)
        {
            _executionStrategy = executionStrategy;
            _sharedPreferences = sharedPreferences;

            // The trailing slash on the base address matters. A relative requestUri such as
            // "orders/5" resolves to .../api/orders/5, while a leading "/" in requestUri would
            // drop the "api/" segment.
            // DRALEVIK_BACKEND_URL, when set, points the client at a replacement backend.
            var backendUrl = Environment.GetEnvironmentVariable("DRALEVIK_BACKEND_URL");
            // A backend value ending in slashes has them trimmed before /api/ is appended, so
            // either branch yields a base address with exactly one slash before and after api.
            _httpClient = new HttpClient(new TimeoutHandler(TIMEOUT))
            {
                BaseAddress = new Uri(string.IsNullOrEmpty(backendUrl) ? "https://www.storefront.example/api/" : $"{backendUrl.TrimEnd('/')}/api/")
            };

            // Or<Exception> makes every exception but a timeout retryable, with up to three
            // attempts in all, waiting 1 s and then 2 s. A request that timed out may have reached
            // the server, so it is not sent again. Only thrown exceptions are retried; a reply with
            // an error status is returned as is.
            _retryPolicy = Policy
                .Handle<HttpRequestException>()
                .Or<Exception>(exception => !(exception is TimeoutException))
                .OrInner<HttpRequestException>()
                .WaitAndRetryAsync(new[]
                {
                    TimeSpan.FromSeconds(1),
                    TimeSpan.FromSeconds(2)
                });

            // A null or empty stored token adds no Authorization header, while the other three
            // headers are set on every construction.
            SetAuthToken(sharedPreferences.AuthToken);
            var mobileAgent = MobileAgentHelper.GetMobileAgentString(deviceInfoService);
            SetRequestHeader(X_MOBILE_AGENT_HEADER_KEY, mobileAgent);
            SetRequestHeader(X_PLATFORM_HEADER_KEY, X_PLATFORM_HEADER_VALUE);
            SetRequestHeader(X_DEVICE_ID_HEADER_KEY, deviceInfoService.GetDeviceId());
        }

        /// <summary>
        /// Replaces the Authorization header with a Bearer value. A null or empty token is ignored,
        /// so an earlier header stays in place and this method can't remove it.
        /// </summary>
        public void SetAuthToken(string token)
        {
            if (!string.IsNullOrEmpty(token))
            {
                SetRequestHeader(AUTHORIZATION_HEADER_KEY, $"Bearer {token}");
            }
        }

        public async Task<DataResponseWrapper<TResponse>> GetAsync<TResponse>(
            string requestUri,
            bool checkSuccessStatus = true,
            bool useSlowConnectionPopup = false)
            where TResponse : class
        {
            // The retry policy runs inside the execution strategy, so the strategy sees one call
            // covering all attempts and gets an exception only after the last retry fails.
            // checkSuccessStatus, requestUri and useSlowConnectionPopup go to the strategy
            // unchanged.
            var result = await _executionStrategy.ExecuteAsync<TResponse>(async () =>
            {
                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await _httpClient.GetAsync(requestUri).ConfigureAwait(false);
                }))
                {
                    // WrapResponse reads the body before the using block disposes the response. A
                    // deserialization error thrown there is outside the retry lambda and is not
                    // retried.
                    return await WrapResponse<TResponse>(requestUri, response);
                }
            }, checkSuccessStatus, requestUri, useSlowConnectionPopup);
            return result;
        }

        public async Task<DataResponseWrapper<TResponse>> PostAsync<TResponse, TRequest>(
            string requestUri,
            TRequest body = null,
            bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class
        {
            // Unlike GetAsync, POST always passes false for useSlowConnectionPopup. The body is
            // serialized with the snake_case defaults once per strategy call, not once per
            // attempt.
            var result = await _executionStrategy.ExecuteAsync<TResponse>(async () =>
            {
                // A null body is sent as an empty string, still labelled application/json. Each
                // retry attempt gets new content, as sent content can't be sent again.
                var postForBody = body != null ? JsonConvert.SerializeObject(body) : string.Empty;

                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    var content = new StringContent(postForBody, Encoding.UTF8, "application/json");
                    return await _httpClient.PostAsync(requestUri, content).ConfigureAwait(false);
                }))
                {
                    return await WrapResponse<TResponse>(requestUri, response);
                }
            }, checkSuccessStatus, requestUri, false);
            return result;
        }

        /// <summary>
        /// Deletes without a body and always asks the strategy to check the success status. The
        /// reply is deserialized as object and returned as BaseResponseWrapper, so callers get the
        /// outcome fields only.
        /// </summary>
        public async Task<BaseResponseWrapper> DeleteAsync(string requestUri)
        {
            var result = await _executionStrategy.ExecuteAsync<object>(async () =>
            {
                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await _httpClient.DeleteAsync(requestUri).ConfigureAwait(false);
                }))
                {
                    return await WrapResponse<object>(requestUri, response);
                }
            }, true, requestUri, false);
            return result;
        }

        public async Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse>(string requestUri)
            where TResponse : class
        {
            var result = await _executionStrategy.ExecuteAsync<TResponse>(async () =>
            {
                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    return await _httpClient.DeleteAsync(requestUri).ConfigureAwait(false);
                }))
                {
                    return await WrapResponse<TResponse>(requestUri, response);
                }
            }, true, requestUri, false);
            return result;
        }

        public async Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse, TRequest>(
            string requestUri,
            TRequest body = null,
            bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class
        {
            var result = await _executionStrategy.ExecuteAsync<TResponse>(async () =>
            {
                var postForBody = body != null ? JsonConvert.SerializeObject(body) : string.Empty;
                
                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    var content = new StringContent(postForBody, Encoding.UTF8, "application/json");
                    // HttpClient.DeleteAsync takes no content, so a DELETE with a body needs its own
                    // HttpRequestMessage, new for each attempt.
                    var requestMessage = new HttpRequestMessage(HttpMethod.Delete, requestUri) {Content = content};
                    return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
                }))
                {
                    return await WrapResponse<TResponse>(requestUri, response);
                }
            }, checkSuccessStatus, requestUri, false);
            return result;
        }

        public async Task<DataResponseWrapper<TResponse>> PutAsync<TResponse, TRequest>(
            string requestUri,
            TRequest body = null,
            bool checkSuccessStatus = true)
            where TResponse : class
            where TRequest : class
        {
            var result = await _executionStrategy.ExecuteAsync<TResponse>(async () =>
            {
                // A null body sends DEFAULT_PUT_BODY rather than an empty string, so a PUT always
                // carries a JSON object.
                var postForBody = body != null ? JsonConvert.SerializeObject(body) : DEFAULT_PUT_BODY;
                using (var response = await _retryPolicy.ExecuteAsync(async () =>
                {
                    var content = new StringContent(postForBody, Encoding.UTF8, "application/json");
                    return await _httpClient.PutAsync(requestUri, content).ConfigureAwait(false);
                }))
                {
                    return await WrapResponse<TResponse>(requestUri, response);
                }
            }, checkSuccessStatus, requestUri, false);
            return result;
        }

        /// <summary>
        /// Removing first turns this into a replace. HttpHeaders.Add on a name already present
        /// appends another value, so a second SetAuthToken would otherwise send two Authorization
        /// values.
        /// </summary>
        private void SetRequestHeader(string key, string value)
        {
            if (_httpClient.DefaultRequestHeaders.Contains(key))
            {
                _httpClient.DefaultRequestHeaders.Remove(key);
            }

            _httpClient.DefaultRequestHeaders.Add(key, value);
        }

        /// <summary>
        /// Picks one of three outcomes from the status code. For example, 422 takes the first
        /// branch, 200 the second, and 401, 404, 302 and 500 the third. Only the first two
        /// deserialize the body.
        /// </summary>
        private async Task<DataResponseWrapper<TResponse>> WrapResponse<TResponse>(string requestUri, HttpResponseMessage response) where TResponse : class
        {
            var method = response.RequestMessage.Method;
            DataResponseWrapper<TResponse> result;
            var responseContent = await response.Content.ReadAsStringAsync();

            // Client errors other than 401 and 404 still come back through Ok, marked
            // HttpClientError with the raw body kept. This way the server's error body reaches the
            // caller parsed as TResponse.
            if ((int) response.StatusCode >= 400 &&
                (int) response.StatusCode <= 499 &&
                response.StatusCode != HttpStatusCode.Unauthorized &&
                response.StatusCode != HttpStatusCode.NotFound)
            {
                try
                {
                    result = DataResponseWrapper<TResponse>.Ok(
                        JsonConvert.DeserializeObject<TResponse>(responseContent),
                        ResponseErrorType.HttpClientError,
                        response.StatusCode,
                        responseContent,
                        requestUri);
                }
                catch (JsonReaderException)
                {
                    // Only JsonReaderException is caught here. It is reported with the status,
                    // verb and URI, then rethrown unchanged to the execution strategy.
                    var details = response.GetResponseDetails();
                    AnalyticsService.TrackWebException(
                        $"DeserializeError - {(int) response.StatusCode}: {method} - {requestUri}",
                        responseContent,
                        details);
                    throw;
                }
            }
            else if (response.IsSuccessStatusCode)
            {
                try
                {
                    // Json.NET returns null for an empty body, so a 2xx reply with no content
                    // yields Ok with null data.
                    var data = JsonConvert.DeserializeObject<TResponse>(responseContent);
                    result = DataResponseWrapper<TResponse>.Ok(data, response.StatusCode);
                }
                catch (JsonReaderException)
                {
                    var details = response.GetResponseDetails();
                    AnalyticsService.TrackWebException(
                        $"DeserializeError - {(int) response.StatusCode}: {method} - {requestUri}",
                        responseContent,
                        details);
                    throw;
                }
            }
            else
            {
                // Every remaining status is reported to analytics and returned as an Error with
                // ResponseErrorType.General and the raw body.
                var details = response.GetResponseDetails();
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // For 401 the stored user id and email are attached to the report. When
                    // _sharedPreferences is null, both values are null.
                    details.Add("id", _sharedPreferences?.UserId.ToString());
                    details.Add("email", _sharedPreferences?.UserEmail);
                }
                AnalyticsService.TrackWebException(
                    $"{method} - {requestUri} - {response.StatusCode}",
                    responseContent,
                    details);

                result = DataResponseWrapper<TResponse>.Error(
                    responseContent,
                    ResponseErrorType.General,
                    response.StatusCode,
                    requestUri);
            }

            return result;
        }

        private void LogInfo(string info)
        {
            // Null or empty text is dropped rather than passed to Logger.LogInfo.
            if (!string.IsNullOrEmpty(info))
            {
                Logger.LogInfo(info);
            }
        }
    }
}
