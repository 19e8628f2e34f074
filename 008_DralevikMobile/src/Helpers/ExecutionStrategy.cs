/*
 * Runs a web call that yields a DataResponseWrapper and turns its failures into an error wrapper
 * and an animated error popup. ExecuteAsync starts the call and first checks the response's status
 * code, then its ErrorType; thrown exceptions go to the catch blocks instead. Each of these hands
 * off to a Handle*Error method, which shows a popup through HandleErrorWithAnimationAsync and
 * returns a DataResponseWrapper.Error with a matching ResponseErrorType. The _isPopupShown field
 * is shared by every path and suppresses a new popup while one is open. A numeric code is appended
 * to each message to tell the branches apart.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Stripe;

namespace Dralevik.Mobile.Helpers
{
    public class ExecutionStrategy : IExecutionStrategy
    {
        /// <summary>
        /// Milliseconds (10 seconds) that the request may run before the slow-connection popup is
        /// raised.
        /// </summary>
        private const int SLOW_CONNECTION_TIMEOUT = 10000;
        private const string SLOW_CONNECTION_EXCEPTION_TEXT = "10 sec timeout";
        /// <summary>
        /// These three substrings are matched against exception messages in the general catch to
        /// pick out host and route failures.
        /// </summary>
        private const string UNABLE_TO_RESOLVE_HOST_EXCEPTION_TEXT = "Unable to resolve host";
        private const string NO_SUCH_HOST_IS_KNOWN_EXCEPTION_TEXT = "No such host is known";
        private const string NO_ROUTE_TO_HOST_EXCEPTION_TEXT = "No route to host";

        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set while a popup is being awaited and cleared afterwards, so any error raised meanwhile
        /// returns its wrapper without a popup of its own.
        /// </summary>
        private bool _isPopupShown;

        public ExecutionStrategy(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        /// <summary>
        /// checkSuccessStatus decides both whether a failed response is treated as an error and
        /// whether handlers may show popups. requestUri is used only in analytics payloads. The
        /// original response is returned when it succeeds, or when its error is handled without a
        /// replacement; otherwise a handler's error wrapper is returned.
        /// </summary>
        public async Task<DataResponseWrapper<T>> ExecuteAsync<T>(
            Func<Task<DataResponseWrapper<T>>> function,
            bool checkSuccessStatus,
            string requestUri,
            bool useSlowConnectionPopup = false
        ) where T : class
        {
            Task<DataResponseWrapper<T>> task;
            DataResponseWrapper<T> response;
            try
            {
                // Invoking here starts the request. A synchronous throw from the delegate and a
                // fault surfacing at the await below both land in the same catch blocks.
                task = function.Invoke();

                if (checkSuccessStatus && useSlowConnectionPopup)
                {
                    // Races a 10 s delay against the request. ContinueWith with an async lambda
                    // yields a Task<Task>, and awaiting the outer task returns once the lambda
                    // reaches its first pending await. So the slow popup can still be open while
                    // the request is awaited below, and while it is open, later error popups are
                    // suppressed.
                    await Task.WhenAny(Task.Delay(SLOW_CONNECTION_TIMEOUT), task).ContinueWith(
                        async t =>
                        {
                            // Checks the request task rather than t, so a request that finished
                            // first (even faulted) raises no slow popup.
                            if (!task.IsCompleted)
                            {
                                await HandleErrorWithAnimationAsync<T>(
                                    AppResources.GeneralConnectionSlowTitle,
                                    AppResources.GeneralConnectionSlowMessage,
                                    SLOW_CONNECTION_EXCEPTION_TEXT,
                                    AnimationSourceProvider.BadAnimationSource,
                                    pageName: "connection_lost"
                                );
                            }
                        }
                    ).ConfigureAwait(false);
                }

                // Rethrows any fault of the request into the typed catches below.
                response = await task;

                if (!response.Success && checkSuccessStatus)
                {
                    var handled = false;
                    var errorMessage = string.Empty;
                    var statusCodeHandled = false;

                    // Attempt to handle edge cases with response status codes
                    if (response.StatusCode != null)
                    {
                        // Assumed handled; the default case resets it so that the response's own
                        // error text is parsed below.
                        statusCodeHandled = true;
                        switch (response.StatusCode)
                        {
                            // Sets only the popup text. handled stays false, so the generic popup
                            // further down shows the wrong-credentials message.
                            case HttpStatusCode.Unauthorized:
                                errorMessage = AppResources.LoginWrongCredentialsError;
                                break;
                            // A 500 is reported as a lost connection with code 1500, and the
                            // response is replaced by a ConnectFailure wrapper.
                            case HttpStatusCode.InternalServerError when response.StatusCode == HttpStatusCode.InternalServerError:
                                response = await HandleConnectionLostError<T>(new WebException(HttpStatusCode.InternalServerError.ToString()), 1500, checkSuccessStatus);
                                handled = true;
                                break;
                            case HttpStatusCode.NotImplemented:
                            case HttpStatusCode.BadGateway:
                            case HttpStatusCode.ServiceUnavailable:
                            case HttpStatusCode.GatewayTimeout:
                                // Gateway and availability failures show the maintenance popup.
                                // For 503 the code is 1000 + 503 = 1503, and the replacement
                                // wrapper keeps the status code.
                                response = await HandleMaintenanceError<T>(response.StatusCode.Value, checkSuccessStatus);
                                handled = true;
                                break;
                            default:
                                statusCodeHandled = false;
                                break;
                        }
                    }

                    // As a backup, simply display error message from response
                    if (!statusCodeHandled && !string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        // Reached when there is no status code or it was not matched.
                        // CreateErrorString returns an empty string when the body has no error
                        // field, leaving the popup text empty.
                        errorMessage = response.UserErrorMessage = CreateErrorString(response);
                    }

                    // Looks at the ErrorType of whatever response is current, which may already be
                    // a handler's replacement.
                    switch (response.ErrorType)
                    {
                        case ResponseErrorType.CardException:
                            response = await HandleStripeResponseError<T>(
                                StripeErrorType.BeCardError,
                                response.ErrorMessage,
                                checkSuccessStatus
                            );
                            // BeCardError shows the server's message itself as the card-error
                            // popup text.
                            handled = true;
                            break;
                        case ResponseErrorType.StripeTechnicalError:
                            // Wrapping the message in a StripeException gives the non-card Stripe
                            // branch an exception to send to analytics.
                            response = await HandleStripeResponseError<T>(
                                StripeErrorType.BeStripeError,
                                response.ErrorMessage,
                                checkSuccessStatus,
                                new StripeException(response.ErrorMessage)
                            );
                            handled = true;
                            break;
                        case ResponseErrorType.InvalidPhoneNumber:
                            // The raw server message becomes the user message; no popup is shown
                            // and the response is returned as is.
                            response.UserErrorMessage = response.ErrorMessage;
                            handled = true;
                            break;
                        case ResponseErrorType.TormeTorStoreError:
                            // Counts as handled without any popup or message change, so the
                            // response goes back unchanged.
                            handled = true;
                            break;
                    }

                    if (!handled)
                    {
                        var properties = AnalyticServiceHelper.GetWebErrorPayload(
                            requestUri,
                            response
                        );

                        // Any failure not handled above is logged with code 1000 and shown in the
                        // generic error popup, and the original response is still returned.
                        AnalyticsService.TrackException(new LogException("Unhandled error, code: 1000"), nameof(ExecuteAsync), properties);
                        await HandleErrorWithAnimationAsync<T>(
                            AppResources.GeneralErrorOccurredTitle,
                            errorMessage,
                            response.ErrorMessage,
                            AnimationSourceProvider.BadAnimationSource,
                            1000,
                            pageName: "connection_lost"
                        );
                    }
                }
                else if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    // Also reached when checkSuccessStatus is false or the response succeeded, so
                    // any error text is still parsed into UserErrorMessage without a popup.
                    response.UserErrorMessage = CreateErrorString(response);
                }
            }
            catch (JsonReaderException exception) // Response has unexpected format, HTML and/or server errors
            {
                // The body could not be read as JSON, for example HTML returned by the server;
                // this gives code 2000 and ParsingServerException.
                response = await HandleParsingServerResponseError<T>(exception, 2000, checkSuccessStatus);
            }
            catch (WebException webException) when (webException.Status == WebExceptionStatus.ConnectFailure) // No internet connection at all
            {
                response = await HandleConnectionLostError<T>(webException, 2010, checkSuccessStatus);
            }
            catch (WebException webException) when (webException.Status == WebExceptionStatus.Timeout)
            {
                // A WebException timeout gives code 2020 and a TimeoutException-typed wrapper.
                response = await HandleTimeoutError<T>(webException, 2020, checkSuccessStatus);
            }
            catch (TimeoutException exception) // On iOS the webException above is not always thrown, so we try to catch it here
            {
                // Rewrapped with ConnectFailure status but routed to the timeout handler. The
                // popup detail therefore reads "ConnectFailure: …" while the result type is
                // TimeoutException, code 2021.
                var webException = new WebException(exception.Message, WebExceptionStatus.ConnectFailure);
                response = await HandleTimeoutError<T>(webException, 2021, checkSuccessStatus);
            }
            catch (StripeException exception)
            {
                // A StripeException thrown by the call itself has its Stripe error type converted
                // before handling.
                response = await HandleStripeResponseError<T>(exception, checkSuccessStatus);
            }
            catch (Exception exception)
            {
                if (exception.Message.Contains(UNABLE_TO_RESOLVE_HOST_EXCEPTION_TEXT) ||
                    exception.Message.Contains(NO_SUCH_HOST_IS_KNOWN_EXCEPTION_TEXT) ||
                    exception.Message.Contains(NO_ROUTE_TO_HOST_EXCEPTION_TEXT))
                {
                    // Later checks override earlier ones. A message with only "Unable to resolve
                    // host" gives 2011, and one containing both "No such host is known" and "No
                    // route to host" ends as 2013.
                    var code = 2011;
                    if (exception.Message.Contains(NO_SUCH_HOST_IS_KNOWN_EXCEPTION_TEXT))
                    {
                        code = 2012;
                    }

                    if (exception.Message.Contains(NO_ROUTE_TO_HOST_EXCEPTION_TEXT))
                    {
                        code = 2013;
                    }

                    response = await HandleConnectionLostError<T>(new WebException(exception.Message, exception, WebExceptionStatus.ConnectFailure, null), code, checkSuccessStatus);
                }
                else // Any other generic errors
                {
                    var properties = AnalyticServiceHelper.GetWebErrorPayload(
                        requestUri
                    );

                    // An unclassified exception is sent to analytics with the URI and then shown
                    // as a parsing failure with code 3000.
                    AnalyticsService.TrackException(exception, nameof(ExecuteAsync), properties);
                    response = await HandleParsingServerResponseError<T>(exception, 3000, checkSuccessStatus);
                }
            }

            return response;
        }

        /// <summary>
        /// Shows the connection-lost texts with the exception message as detail, whatever the real
        /// cause, and types the result as ParsingServerException.
        /// </summary>
        private async Task<DataResponseWrapper<T>> HandleParsingServerResponseError<T>(Exception exception, int code, bool checkSuccessStatus) where T : class
        {
            await HandleErrorWithAnimationAsync<T>(
                AppResources.GeneralConnectionLostTitle,
                AppResources.GeneralConnectionLostMessage,
                exception.Message,
                AnimationSourceProvider.BadAnimationSource,
                code,
                checkSuccessStatus,
                "connection_lost"
            );

            return DataResponseWrapper<T>.Error(exception.Message, ResponseErrorType.ParsingServerException);
        }

        private Task<DataResponseWrapper<T>> HandleStripeResponseError<T>(StripeException exception, bool checkSuccessStatus) where T : class
        {
            // StripeError may be null, in which case a null type is passed to Convert.
            var errorType = StripeErrorTypeHelper.Convert(exception.StripeError?.Type);

            return HandleStripeResponseError<T>(errorType, exception.Message, checkSuccessStatus, exception);
        }

        private async Task<DataResponseWrapper<T>> HandleStripeResponseError<T>(StripeErrorType errorType,
            string message,
            bool checkSuccessStatus,
            StripeException exception = null) where T : class
        {
            // Card errors show the Stripe message as the popup text. Any other type is sent to
            // analytics and shown with generic card texts. Both use code 2100 plus the enum value
            // and return an HttpClientError wrapper.
            if (errorType == StripeErrorType.CardError ||
                errorType == StripeErrorType.BeCardError)
            {
                await HandleErrorWithAnimationAsync<T>(
                    AppResources.CardErrorTitle,
                    message,
                    message,
                    AnimationSourceProvider.BadAnimationSource,
                    2100 + (int)errorType,
                    checkSuccessStatus,
                    errorType == StripeErrorType.CardError ? "stripe_card_error" : "stripe_be_card_error");
            }
            else
            {
                AnalyticsService.TrackException(exception, nameof(HandleStripeResponseError), null);
                await HandleErrorWithAnimationAsync<T>(
                    AppResources.GeneralCardErrorTitle,
                    AppResources.GeneralCardErrorDescription,
                    message,
                    AnimationSourceProvider.BadAnimationSource,
                    2100 + (int)errorType,
                    checkSuccessStatus,
                   "general_card_error");
            }

            return DataResponseWrapper<T>.Error(message, ResponseErrorType.HttpClientError);
        }

        private async Task<DataResponseWrapper<T>> HandleConnectionLostError<T>(WebException webException, int code, bool checkSuccessStatus) where T : class
        {
            // Uses the connection-lost animation, and the detail line combines the WebException
            // status and message.
            await HandleErrorWithAnimationAsync<T>(
                AppResources.GeneralConnectionLostTitle,
                AppResources.GeneralConnectionLostMessage,
                $"{webException.Status}: {webException.Message}",
                AnimationSourceProvider.ConnectionLostAnimation,
                code,
                checkSuccessStatus,
                "connection_lost"
            );

            return DataResponseWrapper<T>.Error(webException.Message, ResponseErrorType.ConnectFailure);
        }

        private async Task<DataResponseWrapper<T>> HandleTimeoutError<T>(WebException webException, int code, bool checkSuccessStatus) where T : class
        {
            // Same texts as the connection-lost case but with the bad animation; the result is
            // typed TimeoutException.
            await HandleErrorWithAnimationAsync<T>(
                AppResources.GeneralConnectionLostTitle,
                AppResources.GeneralConnectionLostMessage,
                $"{webException.Status}: {webException.Message}",
                AnimationSourceProvider.BadAnimationSource,
                code,
                checkSuccessStatus,
                "connection_lost"
            );

            return DataResponseWrapper<T>.Error(webException.Message, ResponseErrorType.TimeoutException);
        }

        private async Task<DataResponseWrapper<T>> HandleMaintenanceError<T>(HttpStatusCode httpStatusCode, bool checkSuccessStatus) where T : class
        {
            // For a 503 this gives "503 - ServiceUnavailable", which is used as both the popup
            // detail and the error message.
            var message = $"{(int)httpStatusCode} - {httpStatusCode}";

            await HandleErrorWithAnimationAsync<T>(
                AppResources.GeneralMaintenanceTitle,
                AppResources.GeneralMaintenanceText,
                message,
                AnimationSourceProvider.UnderMaintenanceAnimation,
                1000 + (int)httpStatusCode,
                checkSuccessStatus
            );

            return DataResponseWrapper<T>.Error(message, ResponseErrorType.MaintenanceException, httpStatusCode);
        }

        private async Task HandleErrorWithAnimationAsync<T>(string title, string message, string exception, string animationSource, int? code = default, bool checkSuccessStatus = true, string pageName = null) where T : class
        {
            // Nothing happens, logging included, when popups are disabled for this call, another
            // popup is open, or App.IsAppRun is false.
            if (checkSuccessStatus && !_isPopupShown && App.IsAppRun) // to prevent multiple popups
            {
                _isPopupShown = true;

                if (code.HasValue)
                {
                    // Appends the code, so "Connection lost" with code 2010 becomes "Connection
                    // lost (2010)".
                    message = $"{message} ({code})";
                }

                // Popup construction and display are marshalled to the main thread, and this
                // method waits for that work to finish.
                await DeviceExtensions.InvokeOnMainThreadAsync(
                    async () =>
                    {
                        var popup = new AnimationPopupViewModel
                        {
                            IsVisibleCloseButton = true,
                            AnimationSource = animationSource,
                            Title = title,
                            Text = GeneralHelper.GetFormattedMessageString(message, exception)
                        };

                        if (!string.IsNullOrEmpty(pageName))
                        {
                            popup.PageName = pageName;
                        }

                        await _dialogService.ShowPopup<PopupResult, AnimationPopupViewModel>(popup, true, true);
                    }
                ).ConfigureAwait(false);

                // Cleared only after the ShowPopup call returns, so other errors arriving before
                // then get no popup.
                _isPopupShown = false;
                Logger.LogError("ExecutionStrategy.ExecuteAsync: " + message);
            }
        }

        /// <summary>
        /// Expects ErrorMessage to be a JSON object, preferring its "error" key over "errors". The
        /// chosen value is passed to string.Join as a single object, so the result is that value's
        /// string form. Without either key, or when parsing throws, the failure goes to analytics
        /// and the result is an empty string.
        /// </summary>
        private string CreateErrorString(BaseResponseWrapper response)
        {
            var errorString = string.Empty;
            try
            {
                var error = JsonConvert.DeserializeObject<System.Collections.IDictionary>(response.ErrorMessage);

                if (error != null && (error.Contains("error") || error.Contains("errors")))
                {
                    errorString = string.Join(Environment.NewLine, error.Contains("error") ? error["error"] : error["errors"]);
                }
                else
                {
                    var logPayload = AnalyticServiceHelper.GetWebErrorPayload(response);
                    logPayload.Add("description", "Can not create error string - no error field in response");

                    AnalyticsService.TrackException(new LogException(response.ErrorMessage), nameof(CreateErrorString), logPayload);
                }
            }
            catch (Exception exception)
            {
                var logPayload = AnalyticServiceHelper.GetWebErrorPayload(response);
                AnalyticsService.TrackException(exception, nameof(CreateErrorString), logPayload);
            }

            return errorString;
        }
    }
}
