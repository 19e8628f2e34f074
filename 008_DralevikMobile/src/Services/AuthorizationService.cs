using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Signs the user in and out. Every call that returns a session keeps its token, user token,
    /// user id and email in the shared preferences, where the web clients and the next start-up
    /// read them.
    /// </summary>
    public class AuthorizationService : IAuthorizationService
    {
        private const int NO_USER_ID = -1;

        private readonly AuthorizationAPIService _authorizationAPIService;
        private readonly ISharedPreferences _sharedPreferences;
        private readonly IAppleAuthenticator _appleAuthenticator;

        public AuthorizationService(
            AuthorizationAPIService authorizationAPIService,
            ISharedPreferences sharedPreferences,
            IAppleAuthenticator appleAuthenticator)
        {
            _authorizationAPIService = authorizationAPIService;
            _sharedPreferences = sharedPreferences;
            _appleAuthenticator = appleAuthenticator;
        }

        /// <summary>
        /// The user of the last successful login in this run; null after start-up until the token
        /// login has run, and after ClearCurrentUserData.
        /// </summary>
        public UserInfoModel CurrentUser { get; private set; }

        /// <summary>
        /// A stored auth token means a session. An Apple session also has to be still authorized
        /// with Apple; one that is not is cleared.
        /// </summary>
        public async Task<bool> CheckIsUserLoggedInAsync()
        {
            if (string.IsNullOrEmpty(_sharedPreferences.AuthToken))
            {
                return false;
            }

            if (_sharedPreferences.SocialAuthType == SocialAuthType.Apple && _appleAuthenticator != null)
            {
                var isAuthorized = await _appleAuthenticator.CheckIsUserAuthorizedAsync();
                if (!isAuthorized)
                {
                    ClearCurrentUserData();
                    return false;
                }
            }

            return true;
        }

        public async Task<DataResponseWrapper<UserInfoModel>> LoginSocialAsync(SocialUserModel socialUserModel)
        {
            var response = await _authorizationAPIService.LoginSocialAsync(socialUserModel);
            if (IsSessionResponse(response))
            {
                var user = response.Data;
                if (string.IsNullOrEmpty(user.Email) && socialUserModel.Options != null &&
                    socialUserModel.Options.TryGetValue("email", out var email))
                {
                    user.Email = email;
                }

                KeepSession(user);
                _sharedPreferences.SocialAuthType = socialUserModel.SocialAuthType;
                _sharedPreferences.SocialAuthUserId = socialUserModel.Uid;
            }

            return response;
        }

        public async Task<DataResponseWrapper<UserInfoModel>> LoginEmailAsync(string email, string password, int? guestMergeId = null)
        {
            var response = await _authorizationAPIService.LoginEmailAsync(email, password, guestMergeId);
            if (IsSessionResponse(response))
            {
                if (string.IsNullOrEmpty(response.Data.Email))
                {
                    response.Data.Email = email;
                }

                KeepSession(response.Data);
                ResetSocialAuth();
            }

            return response;
        }

        public async Task<DataResponseWrapper<SignUpResponseModel>> SignUpAsync(string email, string password, string confirmPassword, string fullName, string genderDescription)
        {
            var response = await _authorizationAPIService.SignUpAsync(email, password, confirmPassword, fullName, genderDescription);
            if (IsSessionResponse(response))
            {
                KeepSession(ToUserInfo(response.Data, email));
                ResetSocialAuth();
            }

            return response;
        }

        /// <summary>
        /// The token login answers with a fresh session, which replaces the stored one.
        /// </summary>
        public async Task<DataResponseWrapper<UserInfoModel>> LoginTokenAsync(string token, string uidToken)
        {
            var response = await _authorizationAPIService.LoginTokenAsync(token, uidToken);
            if (IsSessionResponse(response))
            {
                KeepSession(response.Data);
            }

            return response;
        }

        /// <summary>
        /// Forgets the signed-in user: the in-memory user and every stored session key.
        /// </summary>
        public void ClearCurrentUserData()
        {
            if (_sharedPreferences.SocialAuthType == SocialAuthType.Apple)
            {
                _appleAuthenticator?.Logout();
            }

            CurrentUser = null;
            _sharedPreferences.AuthToken = null;
            _sharedPreferences.UidToken = null;
            _sharedPreferences.UserId = NO_USER_ID;
            _sharedPreferences.UserEmail = null;
            ResetSocialAuth();
        }

        public async Task<DataResponseWrapper<UserInfoModel>> SignUpAsGuestAsync()
        {
            var response = await _authorizationAPIService.SignUpAsGuestAsync();
            if (IsSessionResponse(response))
            {
                KeepSession(response.Data);
                ResetSocialAuth();
            }

            return response;
        }

        public async Task<DataResponseWrapper<SignUpResponseModel>> ConvertFromGuestEmailAsync(string email, string password, string confirmPassword, string fullName, string gender)
        {
            var response = await _authorizationAPIService.ConvertUserFromGuestAsync(email, password, confirmPassword, fullName, gender);
            if (IsSessionResponse(response))
            {
                KeepSession(ToUserInfo(response.Data, email));
                ResetSocialAuth();
            }

            return response;
        }

        /// <summary>
        /// A completed reset that answers with a session keeps it, so the caller can sign in with
        /// the stored tokens. On failure the message is the server's error text, or null.
        /// </summary>
        public async Task<(bool isPasswordReseted, string message)> ResetPasswordAsync(string password, string confirmPassword, string token)
        {
            var response = await _authorizationAPIService.ResetPasswordAsync(password, confirmPassword, token);
            if (IsSessionResponse(response))
            {
                if (!string.IsNullOrEmpty(response.Data.Token))
                {
                    KeepSession(ToUserInfo(response.Data, response.Data.Email));
                }

                return (true, null);
            }

            var message = !string.IsNullOrEmpty(response?.UserErrorMessage) ? response.UserErrorMessage : null;
            return (false, message);
        }

        /// <summary>
        /// A 4xx reply comes back as Success with an HttpClientError, so the error type and status
        /// are checked as well.
        /// </summary>
        private static bool IsSessionResponse<T>(DataResponseWrapper<T> response) where T : class
        {
            return response != null &&
                   response.Success &&
                   response.Data != null &&
                   response.ErrorType == ResponseErrorType.None &&
                   (!response.StatusCode.HasValue || response.StatusCode.Value.IsSuccess());
        }

        private static UserInfoModel ToUserInfo(SignUpResponseModel signUpResponse, string email)
        {
            return new UserInfoModel
            {
                Token = signUpResponse.Token,
                UserToken = signUpResponse.UserToken,
                UserId = signUpResponse.UserId,
                Email = !string.IsNullOrEmpty(signUpResponse.Email) ? signUpResponse.Email : email,
                LoginType = LoginType.SignUp
            };
        }

        /// <summary>
        /// Values the reply leaves out keep what is stored, so a reply without a user token does
        /// not break the next token login.
        /// </summary>
        private void KeepSession(UserInfoModel user)
        {
            if (!string.IsNullOrEmpty(user.Token))
            {
                _sharedPreferences.AuthToken = user.Token;
            }

            if (!string.IsNullOrEmpty(user.UserToken))
            {
                _sharedPreferences.UidToken = user.UserToken;
            }

            if (user.UserId > 0)
            {
                _sharedPreferences.UserId = user.UserId;
            }

            if (!string.IsNullOrEmpty(user.Email))
            {
                _sharedPreferences.UserEmail = user.Email;
            }

            CurrentUser = user;
        }

        private void ResetSocialAuth()
        {
            _sharedPreferences.SocialAuthType = SocialAuthType.None;
            _sharedPreferences.SocialAuthUserId = null;
        }
    }
}
