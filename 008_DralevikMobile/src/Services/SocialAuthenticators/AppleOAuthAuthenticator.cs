/*
 * Signs the user in with Apple and hands back the result as a task. LoginAsync shows a SIWAOAuth
 * login through an OAuthLoginPresenter and returns the task of a fresh TaskCompletionSource. When
 * the authenticator raises Completed, OnAuthCompleted sends the returned "code" to
 * AuthorizationAPIService. It completes that task with a SocialUserModel, or with null on any
 * failure. Cancel completes the task with null, but only while no server exchange is running,
 * which _isAuthInProgress tracks.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.WebClients.OAuth;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Dralevik.Mobile.Services.API;
using Xamarin.Auth;
using Xamarin.Auth.Presenters;
using Xamarin.Forms;


namespace Dralevik.Mobile.Services.SocialAuthenticators
{
    public class AppleOAuthAuthenticator : IAppleAuthenticator
    {
        /// <summary>
        /// Replaced on each LoginAsync call, so Cancel and OnAuthCompleted act on the latest login.
        /// TrySetResult keeps only the first completion and ignores later ones.
        /// </summary>
        private TaskCompletionSource<SocialUserModel> _taskCompletionSource;
        /// <summary>
        /// True only from reading the code until the finally block, so a Cancel during the server
        /// exchange cannot resolve the task with null before the real result arrives.
        /// </summary>
        private bool _isAuthInProgress;

        public Task<bool> CheckIsUserAuthorizedAsync()
        {
            return Task.FromResult(true);
        }

        public SocialAuthType Type => SocialAuthType.Apple;

        public Task<SocialUserModel> LoginAsync()
        {
            _taskCompletionSource = new TaskCompletionSource<SocialUserModel>();
            var authenticator = new SIWAOAuth();
            authenticator.Completed += OnAuthCompleted;
            var presenter = new OAuthLoginPresenter();
            presenter.Login(authenticator);

            return _taskCompletionSource.Task;
        }

        public void Logout()
        {
        }

        public void Cancel()
        {
            if (!_isAuthInProgress)
            {
                _taskCompletionSource.TrySetResult(null);
            }
        }


        private async void OnAuthCompleted(object sender, AuthenticatorCompletedEventArgs e)
        {            
            try
            {
                if (e.IsAuthenticated)
                {
                    _isAuthInProgress = true;
                    // The indexer throws if the account has no "code" property. The catch block
                    // then completes the task with null.
                    var appleAuthCode = e.Account.Properties["code"];
                    
                    var finishAppleOAuthResponse = await DependencyService.Container.Resolve<AuthorizationAPIService>().FinishAppleOAuthAsync(appleAuthCode);
                    // Both the transport success and a non-null payload are needed. Otherwise
                    // control falls through and the task completes with null.
                    if (finishAppleOAuthResponse.Success && finishAppleOAuthResponse.Data is not null)
                    {
                        var userInfo = finishAppleOAuthResponse.Data;
                        // The last constructor argument is passed as null. SocialDataResponse
                        // keeps the authentication flag and the serialized account.
                        var socialModel = new SocialUserModel(userInfo.Uid, userInfo.UserToken, userInfo.FirstName, userInfo.LastName, userInfo.Email, null)
                        {
                            SocialDataResponse = $"IsAuthenticated {e.IsAuthenticated}; {e.Account.Serialize()}"
                        };
                        _taskCompletionSource.TrySetResult(socialModel);
                        return;
                    }
                }

                _taskCompletionSource.TrySetResult(null);
            }
            catch (Exception)
            {
                _taskCompletionSource.TrySetResult(null);
            }
            finally
            {
                // Runs on success, failure and exception, so a later Cancel works again.
                _isAuthInProgress = false;
            }


        }
    }
}
