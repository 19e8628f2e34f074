/*
 * Runs a caller-supplied request and turns every failure into a DataResponseWrapper error, so
 * callers get a response object instead of an exception. ExecuteAsync checks the returned wrapper
 * first by backend error type and then by HTTP status. It also catches exceptions by type.
 * Failures the code knows about get a mapped error type and, through HandleError, an optional
 * native alert. Unknown failures are also tracked in analytics. Both Stripe overloads end in
 * HandleError, and that method shows the alert only when checkSuccessStatus is true and a dialog
 * presenter was supplied.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Exceptions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Stripe;

namespace Dralevik.Mobile.Helpers
{
    public class ExtensionExecutionStrategy : IExecutionStrategy
    {
        private const string UNABLE_TO_RESOLVE_HOST_EXCEPTION_TEXT = "Unable to resolve host";
        private const string NO_SUCH_HOST_IS_KNOWN_EXCEPTION_TEXT = "No such host is known";
        private const string NO_ROUTE_TO_HOST_EXCEPTION_TEXT = "No route to host";

        /// <summary>
        /// May be null; HandleError then shows no alerts at all.
        /// </summary>
        private readonly INativeDialogPresenter _nativeDialogPresenter;

        public ExtensionExecutionStrategy(INativeDialogPresenter nativeDialogPresenter)
        {
            _nativeDialogPresenter = nativeDialogPresenter;
        }

        /// <summary>
        /// Only checkSuccessStatus decides whether failures are shown to the user; the returned
        /// wrapper is the same either way.
        /// </summary>
        public async Task<DataResponseWrapper<T>> ExecuteAsync<T>(Func<Task<DataResponseWrapper<T>>> function, bool checkSuccessStatus, string requestUri, bool useSlowConnectionPopup = false) where T : class
        {
            DataResponseWrapper<T> response;

            try
            {
                response = await function.Invoke().ConfigureAwait(false);

                // Throwing here sends a 401 to the UnauthorizedException catch below, which shows
                // the not-logged-in alert and returns an UnAuthorizedException-typed error.
                if (response.Success == false && response.StatusCode != null && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new UnauthorizedException();
                }

                if (!response.Success)
                {
                    var errorHandled = false;

                    // Known backend error types are marked handled so they skip the "unhandled
                    // error" analytics and alert below. InvalidPhoneNumber only copies the message
                    // for the caller to show, and TormeTorStoreError is silently accepted.
                    switch (response.ErrorType)
                    {
                        case ResponseErrorType.CardException:
                            // This replaces the backend response with a new error wrapper, so the
                            // status check below reads the replaced object.
                            response = await HandleStripeResponseError<T>(StripeErrorType.BeCardError, response.ErrorMessage, checkSuccessStatus);
                            errorHandled = true;
                            break;

                        case ResponseErrorType.StripeTechnicalError:
                            response = await HandleStripeResponseError<T>(StripeErrorType.BeStripeError, response.ErrorMessage, checkSuccessStatus, new StripeException(response.ErrorMessage));
                            errorHandled = true;
                            break;

                        case ResponseErrorType.InvalidPhoneNumber:
                            response.UserErrorMessage = response.ErrorMessage;
                            errorHandled = true;
                            break;

                        case ResponseErrorType.TormeTorStoreError:
                            errorHandled = true;
                            break;
                    }

                    // This runs even when the error type above was already handled, so a 5xx
                    // response can show a second alert and be replaced again.
                    if (response.StatusCode != null)
                    {
                        switch (response.StatusCode.Value)
                        {
                            case HttpStatusCode.InternalServerError:
                            case HttpStatusCode.NotImplemented:
                            case HttpStatusCode.BadGateway:
                            case HttpStatusCode.ServiceUnavailable:
                            case HttpStatusCode.GatewayTimeout:
                                await HandleError(checkSuccessStatus,
                                    GeneralHelper.GetFormattedMessageString(
                                        $"{AppResources.GeneralMaintenanceText} ({1000 + (int)response.StatusCode.Value})",
                                        response.ErrorMessage),
                                    AppResources.GeneralMaintenanceTitle);
                                // Return new response object to notify the service that the request failed but it shouldn't log an exception in AppCenter analytics.
                                response = DataResponseWrapper<T>.Error(response.ErrorMessage, ResponseErrorType.MaintenanceException, response.StatusCode, null);
                                errorHandled = true;
                                break;
                        }
                    }

                    // Only errors matched by neither switch reach analytics and the generic
                    // "(1000)" alert.
                    if (!errorHandled)
                    {
                        var properties = AnalyticServiceHelper.GetWebErrorPayload(requestUri, response);
                        AnalyticsService.TrackException(new LogException("Unhandled error, code: 1000"), nameof(ExecuteAsync), properties);
                        await HandleError(checkSuccessStatus, response.ErrorMessage + " (1000)", AppResources.GeneralErrorOccurredTitle);
                    }
                }
            }
            catch (UnauthorizedException unauthorizedException)
            {
                await HandleError(checkSuccessStatus, AppResources.ExtensionNotLoggedInError, null, AppResources.ExtensionOpenAppText);
                response = DataResponseWrapper<T>.Error(unauthorizedException.Message, ResponseErrorType.UnAuthorizedException, null, null);
            }
            catch (WebException webException) when (webException.Status == WebExceptionStatus.ConnectFailure)
            {
                await HandleError(checkSuccessStatus, AppResources.GeneralConnectionLostMessage, AppResources.GeneralConnectionLostTitle);
                response = DataResponseWrapper<T>.Error(webException.Message, ResponseErrorType.WebException, null, null);
            }
            catch (WebException wex) when (wex.Status == WebExceptionStatus.Timeout)
            {
                await HandleError(checkSuccessStatus, AppResources.GeneralConnectionLostMessage, AppResources.GeneralConnectionLostTitle);
                response = DataResponseWrapper<T>.Error(wex.Message, ResponseErrorType.HttpClientTimeout, null, null);
            }
            catch (TimeoutException timeoutException)
            {
                //User takes too long to complete a request
                //This happens when user lost internet connection in the middle of some actions (login, select tags etc.)
                await HandleError(checkSuccessStatus, AppResources.GeneralTimeoutResponseMessage, AppResources.GeneralConnectionLostTitle);
                response = DataResponseWrapper<T>.Error(timeoutException.Message, ResponseErrorType.HttpClientTimeout, null, null);
            }
            catch (StripeException e)
            {
                // Stripe exceptions thrown by the call get the same alert and result as Stripe
                // errors reported in a response.
                response = await HandleStripeResponseError<T>(e, checkSuccessStatus);
            }
            catch (Exception ex)
            {
                // Host-lookup and routing failures are matched by message text and treated as lost
                // connection, without analytics tracking; every other exception is tracked and
                // shown as a generic error.
                if (ex.Message.Contains(UNABLE_TO_RESOLVE_HOST_EXCEPTION_TEXT) || ex.Message.Contains(NO_SUCH_HOST_IS_KNOWN_EXCEPTION_TEXT) || ex.Message.Contains(NO_ROUTE_TO_HOST_EXCEPTION_TEXT))
                {
                    await HandleError(checkSuccessStatus, AppResources.GeneralConnectionLostMessage, AppResources.GeneralConnectionLostTitle);
                }
                else
                {
                    var properties = AnalyticServiceHelper.GetWebErrorPayload(requestUri);
                    AnalyticsService.TrackException(ex, nameof(ExecuteAsync), properties);
                    string message = GeneralHelper.GetFormattedMessageString(AppResources.SomethingWentWrong, ex.Message);
                    await HandleError(checkSuccessStatus, message);
                }

                // Both branches end in the same General error type, so callers cannot tell a
                // lookup failure from any other exception.
                response = DataResponseWrapper<T>.Error(ex.Message, ResponseErrorType.General);
                Logger.LogError("ExtensionExecutionStrategy.ExecuteAsync: " + ex.Message);
            }

            return response;
        }

        private Task<DataResponseWrapper<T>> HandleStripeResponseError<T>(StripeException exception, bool checkSuccessStatus) where T : class
        {
            // When the exception has no StripeError, Convert receives null.
            var errorType = StripeErrorTypeHelper.Convert(exception.StripeError?.Type);
            return HandleStripeResponseError<T>(errorType, exception.Message, checkSuccessStatus, exception);
        }

        private async Task<DataResponseWrapper<T>> HandleStripeResponseError<T>(StripeErrorType errorType, string message, bool checkSuccessStatus,
                                                                                StripeException exception = null) where T : class
        {
            // Card errors are user-facing and go without analytics; every other Stripe type is
            // tracked before the generic card-error alert.
            if (errorType == StripeErrorType.CardError || errorType == StripeErrorType.BeCardError)
            {
                // The suffix is 2100 plus the enum's numeric value; an error type with value 3
                // would show "(2103)".
                await HandleError(checkSuccessStatus, $"{message} ({2100 + (int)errorType})", AppResources.CardErrorTitle);
            }
            else
            {
                AnalyticsService.TrackException(exception, nameof(HandleStripeResponseError), null);
                var qaSpecificMessage = GeneralHelper.GetFormattedMessageString($"{AppResources.GeneralCardErrorDescription} ({2100 + (int)errorType})", message);
                await HandleError(checkSuccessStatus, qaSpecificMessage, AppResources.GeneralCardErrorTitle);
            }

            // Both branches return HttpClientError, so the caller sees one error type for every
            // Stripe failure.
            return DataResponseWrapper<T>.Error(message, ResponseErrorType.HttpClientError);
        }

        /// <summary>
        /// Awaits the alert when one is shown, so the caller's next step waits until the alert call
        /// completes.
        /// </summary>
        private async Task HandleError(bool checkSuccessStatus, string message, string title = null, string buttonText = null)
        {
            if (checkSuccessStatus && _nativeDialogPresenter != null)
            {
                await _nativeDialogPresenter.ShowAlertAsync(message, title, buttonText);
            }
        }
    }
}
