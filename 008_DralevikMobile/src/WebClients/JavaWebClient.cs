/*
 * Sends the app's JSON and plain-text requests to the backend under a fixed /ws/ base path and
 * turns each reply into a DataResponseWrapper. Each public verb method hands a delegate to an
 * execution strategy chosen on every call. Inside that delegate the retry policy resends the HTTP
 * call, and the reply goes through WrapResponse and, when its body is parsed, HandleAnswer.
 * HandleAnswer maps backend error codes to ResponseErrorType values and reports failures to
 * AnalyticsService. The default headers set in the constructor and the bearer token from
 * SetAuthToken are shared by every request the single HttpClient sends.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Polly;
using Polly.Retry;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Device = Xamarin.Forms.Device;

namespace Dralevik.Mobile.WebClients
{
	public class JavaWebClient
	{
		private readonly IExecutionStrategy _executionStrategy;
		private readonly ISharedPreferences _sharedPreferences;
		private readonly HttpClient _httpClient;
		private readonly AsyncRetryPolicy _retryPolicy;

		private const string AUTHORIZATION_HEADER_KEY = "Authorization";
		private const string X_MOBILE_AGENT_HEADER_KEY = "X-Mobile-Agent";
		private const string X_DEVICE_ID_HEADER_KEY = "X-Device-Id";
		private const string X_PLATFORM_HEADER_KEY = "X-Platform";
		private const string X_PLATFORM_HEADER_VALUE = "mobile";
		private const string DEFAULT_PUT_BODY = "{\"value\":\"\"}";
		private const int TIMEOUT = 30;
		/// <summary>
		/// Backend error codes that HandleAnswer all maps to ResponseErrorType.InvalidPhoneNumber.
		/// </summary>
		private static string[] INVALID_PHONE_NUMBER_CODES;

		static JavaWebClient()
		{
			INVALID_PHONE_NUMBER_CODES = new[]
			{
				"invalid_phone_country_code",
				"invalid_phone_too_short",
				"invalid_phone_length",
				"invalid_phone_too_long",
				"invalid_phone_other",
				"invalid_phone_invalid_country_code",
				"invalid_phone_not_a_number",
				"invalid_phone_too_short_after_idd",
				"invalid_phone_too_short_nsn"
			};

			// This replaces the process-wide JsonConvert defaults, so every JsonConvert call that
			// relies on them uses snake_case names, for example a property UserId is written and
			// read as "user_id". Because it runs in the static constructor, it is in place before
			// any instance serializes a body.
			JsonConvert.DefaultSettings = () => new JsonSerializerSettings
			{
				ContractResolver = new DefaultContractResolver
				{
					NamingStrategy = new SnakeCaseNamingStrategy()
				}
			};
		}

		public JavaWebClient(IExecutionStrategy executionStrategy, ISharedPreferences sharedPreferences, IDeviceInfoService deviceInfoService)
		{
			_executionStrategy = executionStrategy;
			_sharedPreferences = sharedPreferences;
			// TIMEOUT is handed to TimeoutHandler, which becomes the HttpClient's message handler,
			// so every request this client sends passes through it.
			TimeoutHandler timeoutHandler = new TimeoutHandler(TIMEOUT);
			_httpClient = new HttpClient(timeoutHandler);

			//There is no potential to change this during live application run
			// DRALEVIK_BACKEND_URL, when set, points the client at a replacement backend.
			var backendUrl = Environment.GetEnvironmentVariable("DRALEVIK_BACKEND_URL");
			_httpClient.BaseAddress = new Uri(string.IsNullOrEmpty(backendUrl) ? "https://www.shop-api.example/ws/" : $"{backendUrl.TrimEnd('/')}/ws/");

			// Any exception but a timeout is retried, not only network errors: a request that timed
			// out may have reached the server, so it is not sent again. Two retries after 1 s and
			// then 2 s give at most three attempts and about 3 s of added waiting.
			_retryPolicy = Policy
				.Handle<HttpRequestException>()
				.Or<Exception>(exception => !(exception is TimeoutException))
				.OrInner<HttpRequestException>()
				.WaitAndRetryAsync(new[]
				{
					TimeSpan.FromSeconds(1),
					TimeSpan.FromSeconds(2),
				});

			// An empty stored token adds no Authorization header; requests go without one until
			// SetAuthToken is called with a token.
			SetAuthToken(sharedPreferences.AuthToken);

			var mobileAgentString = MobileAgentHelper.GetMobileAgentString(deviceInfoService);
			SetRequestHeader(X_MOBILE_AGENT_HEADER_KEY, mobileAgentString);
			SetRequestHeader(X_PLATFORM_HEADER_KEY, X_PLATFORM_HEADER_VALUE);
			SetRequestHeader(X_DEVICE_ID_HEADER_KEY, deviceInfoService.GetDeviceId());
		}

		public void SetAuthToken(string token)
		{
			// A null or empty token leaves any existing Authorization header as it was rather than
			// clearing it.
			if (!string.IsNullOrEmpty(token))
			{
				SetRequestHeader(AUTHORIZATION_HEADER_KEY, $"Bearer {token}");
			}
		}

		public async Task<DataResponseWrapper<TResponse>> GetAsync<TResponse>(string requestUri, bool checkSuccessStatus = true, bool useSlowConnectionPopup = false)
			where TResponse : BaseJavaResponseModel
		{
			// GetAsync is the only method here that passes useSlowConnectionPopup to the execution
			// strategy.
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				// The using block disposes the response only after WrapResponse has read its body.
				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () => await _httpClient.GetAsync(requestUri).ConfigureAwait(false)))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, checkSuccessStatus, requestUri, useSlowConnectionPopup);
			return result;
		}

		public async Task<DataResponseWrapper<TResponse>> PostAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
			where TResponse : BaseJavaResponseModel
			where TRequest : class
		{
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				// The body is serialized once, outside the retry loop; a null body is sent as an
				// empty string while still labelled application/json.
				string bodyContent = body != null ? JsonConvert.SerializeObject(body) : string.Empty;

				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () =>
				{
					// A new StringContent is built on each attempt, so a retry never reuses the
					// content object of an earlier send.
					var content = new StringContent(bodyContent, System.Text.Encoding.UTF8, "application/json");
					return await _httpClient.PostAsync(requestUri, content).ConfigureAwait(false);
				}))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, checkSuccessStatus, requestUri);
			return result;
		}

		public async Task<DataResponseWrapper<TResponse>> PostPlainTextAsync<TResponse>(string requestUri, string body, bool checkSuccessStatus = true)
			where TResponse : BaseJavaResponseModel
		{
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () =>
				{
					var content = new StringContent(body, System.Text.Encoding.UTF8, "text/plain");
					return await _httpClient.PostAsync(requestUri, content).ConfigureAwait(false);
				}))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, checkSuccessStatus, requestUri);
			return result;
		}
		
		public async Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse>(string requestUri)
			where TResponse : BaseJavaResponseModel
		{
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () => await _httpClient.DeleteAsync(requestUri).ConfigureAwait(false)))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, true, requestUri);
			return result;
		}
		
		public async Task<DataResponseWrapper<TResponse>> DeleteAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
			where TResponse : BaseJavaResponseModel
			where TRequest : class
		{
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				string bodyContent = body != null ? JsonConvert.SerializeObject(body) : string.Empty;

				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () =>
				{
					var content = new StringContent(bodyContent, System.Text.Encoding.UTF8, "application/json");
					// HttpClient.DeleteAsync takes no content, so a DELETE with a body needs a
					// hand-built HttpRequestMessage sent through SendAsync.
					var requestMessage = new HttpRequestMessage(HttpMethod.Delete, requestUri) { Content = content };
					return await _httpClient.SendAsync(requestMessage).ConfigureAwait(false);
				}))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, checkSuccessStatus, requestUri);
			return result;
		}

		public async Task<DataResponseWrapper<TResponse>> PutAsync<TResponse, TRequest>(string requestUri, TRequest body = null, bool checkSuccessStatus = true)
			where TResponse : BaseJavaResponseModel
			where TRequest : class
		{
			var result = await GetExecutionStrategy().ExecuteAsync<TResponse>(async () =>
			{
				// Unlike POST, a null body is not sent empty: PUT falls back to DEFAULT_PUT_BODY.
				string bodyContent = body != null ? JsonConvert.SerializeObject(body) : DEFAULT_PUT_BODY;

				using (HttpResponseMessage response = await _retryPolicy.ExecuteAsync(async () =>
				{
					var content = new StringContent(bodyContent, System.Text.Encoding.UTF8, "application/json");
					return await _httpClient.PutAsync(requestUri, content).ConfigureAwait(false);
				}))
				{
					return await WrapResponse<TResponse>(requestUri, response);
				}
			}, checkSuccessStatus, requestUri);
			return result;
		}

		private void SetRequestHeader(string key, string value)
		{
			// HttpHeaders.Add would append a second value to an existing header, so the old one is
			// removed first to make this a replace.
			if (_httpClient.DefaultRequestHeaders.Contains(key))
			{
				_httpClient.DefaultRequestHeaders.Remove(key);
			}

			_httpClient.DefaultRequestHeaders.Add(key, value);
		}

		private async Task<DataResponseWrapper<TResponse>> WrapResponse<TResponse>(string requestUri, HttpResponseMessage response)
			where TResponse : BaseJavaResponseModel
		{
			// The method is used only in the analytics messages below.
			HttpMethod method = response.RequestMessage.Method;

			string body = await response.Content.ReadAsStringAsync();
			//Different names in error but we need the same name for logic of response for backend.
			body = body.Replace("errorCode", "code");

			DataResponseWrapper<TResponse> answer;
			// On a success status a JsonReaderException from deserializing is not caught here and
			// propagates to the caller.
			if (response.IsSuccessStatusCode)
			{
				TResponse tResponse = JsonConvert.DeserializeObject<TResponse>(body);
				answer = HandleAnswer(tResponse, response, requestUri);
			}
			else
			{
				//we dont want crashes to happen when we dont know localized message
				if ((int)response.StatusCode >= (int)HttpStatusCode.BadRequest
				    && (int)response.StatusCode < (int)HttpStatusCode.InternalServerError
				    && response.StatusCode != HttpStatusCode.Unauthorized
				    && response.StatusCode != HttpStatusCode.NotFound)
				{
					// Reached only for statuses 400 to 499 other than 401 and 404, for example
					// 422, where the body is expected to carry a code and message.
					try
					{
						TResponse tResponse = JsonConvert.DeserializeObject<TResponse>(body);
						answer = HandleAnswer(tResponse, response, requestUri, body);
					}
					catch (JsonReaderException)
					{
						// A body that is not valid JSON is tracked with its status and then
						// rethrown unchanged.
						var responseDetails = response.GetResponseDetails();
						AnalyticsService.TrackWebException($"DeserializeError - {(int)response.StatusCode}: {method} - {requestUri}", body, responseDetails);
						throw;
					}
				}
				else
				{
					// This branch takes 401, 404, every status from 500 up and any other
					// non-success status such as a redirect; the raw body becomes the error
					// message.
					var responseDetails = response.GetResponseDetails();

					if (response.StatusCode == HttpStatusCode.Unauthorized)
					{
						// For 401 the details gain the stored user id, email and uid, plus only
						// whether a token is set ("set" or "none"), never the token itself.
						responseDetails.Add("id", _sharedPreferences?.UserId.ToString());
						responseDetails.Add("email", _sharedPreferences?.UserEmail);
						responseDetails.Add("token", string.IsNullOrEmpty(_sharedPreferences?.AuthToken) ? "none" : "set");
						responseDetails.Add("uid", _sharedPreferences?.UidToken);
					}

					AnalyticsService.TrackWebException($"{method} - {requestUri} - {response.StatusCode}", body, responseDetails);
					// Every case in this branch is typed General, with no attempt to parse the
					// body.
					answer = DataResponseWrapper<TResponse>.Error(body, ResponseErrorType.General, response.StatusCode, requestUri);
				}
			}

			return answer;
		}

		/// <summary>
		/// Turns a parsed reply into Ok or a typed Error. responseString is null on the success
		/// path, so the "Body" detail added below is null there.
		/// </summary>
		private DataResponseWrapper<TResponse> HandleAnswer<TResponse>(TResponse tResponse, HttpResponseMessage response, string requestUri, string responseString = null)
			where TResponse : BaseJavaResponseModel
		{
			DataResponseWrapper<TResponse> answer;
			// A null result comes from JSON such as an empty body or the literal null, which
			// Json.NET deserializes to null.
			if (tResponse != null)
			{
				//we found no errors
				if (tResponse.IsValid)
				{
					answer = DataResponseWrapper<TResponse>.Ok(tResponse, response.StatusCode);
				}
				else
				{
					// Without a code the error is treated as unexpected: it is typed
					// HttpClientError, tracked as a BackendException, and given a user message
					// built from the backend message.
					if (string.IsNullOrEmpty(tResponse.Code))
					{
						answer = DataResponseWrapper<TResponse>.Error(tResponse.Message, ResponseErrorType.HttpClientError, response.StatusCode, requestUri);

						var reponseDetails = response.GetResponseDetails();
						reponseDetails.Add("Body", responseString);
						var exception = new BackendException(tResponse.Message);
						AnalyticsService.TrackException(exception, nameof(HandleAnswer), reponseDetails);

						answer.UserErrorMessage = GeneralHelper.GetFormattedMessageString(AppResources.GeneralCardErrorTitle + Environment.NewLine + AppResources.GeneralCardErrorDescription, tResponse.Message);
					}
					else
					{
						// CardException is the default. The checks run in order and a later match
						// would override an earlier one, but the listed codes are distinct, so at
						// most one applies; e.g. "scraper_error" gives TormeTorStoreError.
						ResponseErrorType errorType = ResponseErrorType.CardException;

						if (tResponse.Code == "stripe_technical_error")
						{
							errorType = ResponseErrorType.StripeTechnicalError;
						}

						if (tResponse.Code == "url_not_supported" || tResponse.Code == "scraper_error" ||
						    tResponse.Code == "timeout")
						{
							errorType = ResponseErrorType.TormeTorStoreError;
						}
                        
						if (INVALID_PHONE_NUMBER_CODES.Contains(tResponse.Code))
						{
							errorType = ResponseErrorType.InvalidPhoneNumber;
						}

                        answer = DataResponseWrapper<TResponse>.Error(tResponse.Message, errorType, response.StatusCode, requestUri);
					}
				}
			}
			else
			{
				// The "Body" detail keeps whatever text was passed in, so the tracked event shows
				// what the server actually sent.
				answer = DataResponseWrapper<TResponse>.Error("Empty body was received from server", ResponseErrorType.HttpClientError, response.StatusCode, requestUri);
				var emptyResponseMessage = "Empty response";
				var reponseDetails = response.GetResponseDetails();
				reponseDetails.Add("Body", responseString);
				var exception = new BackendException(emptyResponseMessage);
				AnalyticsService.TrackException(exception, nameof(HandleAnswer), reponseDetails);

				answer.UserErrorMessage = GeneralHelper.GetFormattedMessageString(AppResources.GeneralErrorOccurredTitle + Environment.NewLine + AppResources.SomethingWentWrong, emptyResponseMessage);
			}

			return answer;
		}

		private void LogInfo(string info)
		{
			if (!string.IsNullOrEmpty(info))
			{
				Logger.LogInfo(info);
			}
		}

		private IExecutionStrategy GetExecutionStrategy()
		{
			// Resolved on every call, not cached: on Android, when the device info service reports
			// an extension, the strategy registered under the name "extension" replaces the
			// injected one.
			if (Device.RuntimePlatform == Device.Android && DependencyService.Container.Resolve<IDeviceInfoService>().IsExtension())
			{
				var executionStrategy = DependencyService.Container.Resolve<ExtensionExecutionStrategy>("extension");
				return executionStrategy;
			}
			return _executionStrategy;
		}
	}
}
