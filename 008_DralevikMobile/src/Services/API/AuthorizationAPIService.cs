/*
 * Calls the backend's account endpoints: email, social, Apple and token login, sign-up as a user
 * or a guest, guest conversion, password reset and session tracking. Each login or sign-up method
 * builds a request model, sends it through _webClient and, when the reply qualifies, passes the
 * returned token to SetAuthToken, which installs it on both _webClient and _javaWebClient so the
 * two clients share one token. When a reply does not qualify, most of these methods set Success to
 * false on the wrapper they return. The password reset and session tracking calls return the
 * client's wrapper as is and never touch the token.
 */
using System.Threading.Tasks;

using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.Authorization;
using Dralevik.Mobile.Models.RequestModels.Sessions;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Models.ResponseModels.Sessions;
using Dralevik.Mobile.WebClients;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class AuthorizationAPIService
    {
        #region FIELDS

        /// <summary>
        /// Carries every request made by this class and also receives the token.
        /// </summary>
        private readonly IWebClient _webClient;
        /// <summary>
        /// Only receives the token in SetAuthToken; no request in this class goes through it.
        /// </summary>
        private readonly JavaWebClient _javaWebClient;

        private const string EMAIL_LOGIN_PATH = "v2/sessions/email_login";
        private const string SOCIAL_LOGIN_PATH = "v2/mobile_login";
        private const string APPLE_OAUTH_LOGIN_PATH = "v2/oauth/apple/user";
        private const string TOKEN_LOGIN_PATH = "v2/sessions/token_login";
        private const string SIGN_UP_PATH = "v2/sign_up";
        private const string SIGN_UP_GUEST_PATH = "v2/guest_sign_up";
        private const string CONVERT_GUEST_TO_USER_PATH = "v2/user/convert_from_guest";
        private const string RESET_PASSWORD_PATH = "v2/user/reset_password";
        private const string TRACK_SESSION_PATH = "v2/sessions/track";

        #endregion
        
        public AuthorizationAPIService(
            IWebClient webClient,
            JavaWebClient javaWebClient)
        {
            _webClient = webClient;
            _javaWebClient = javaWebClient;
        }

        /// <summary>
        /// guestMergeId is copied into MergeGuestUserId and stays null unless the caller supplies
        /// one.
        /// </summary>
        public async Task<DataResponseWrapper<UserInfoModel>> LoginEmailAsync(string email, string password, int? guestMergeId = null)
        {
            var loginRequest = new EmailLoginRequestModel()
            {
                Email = email,
                Password = password,
                MergeGuestUserId = guestMergeId
            };

            var data = await _webClient.PostAsync<UserInfoModel, EmailLoginRequestModel>(EMAIL_LOGIN_PATH, loginRequest);

            // A reply counts only if the client reported success, Data is present, a status code
            // exists and IsSuccess accepts it. A missing status code alone fails the check, and so
            // does Success true with Data null.
            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                // The token is installed before the method returns, so the caller gets the wrapper
                // back only after both clients hold the new token.
                SetAuthToken(data.Data.Token);
            }
            else
            {
                // Forcing Success to false lets callers test Success alone, even when the
                // transport succeeded but the data or status code failed the check.
                data.Success = false;
            }

            return data;
        }

        /// <summary>
        /// Copies the social account's uid, token, provider, guest merge id and options into the
        /// request. socialUserModel must not be null, because its members are read directly.
        /// </summary>
        public async Task<DataResponseWrapper<UserInfoModel>> LoginSocialAsync(SocialUserModel socialUserModel)
        {
            var request = new SocialLoginRequestModel
            {
                Uid = socialUserModel.Uid,
                Token = socialUserModel.Token,
                Provider = socialUserModel.SocialAuthType,
                MergeGuestUserId = socialUserModel.GuestMergeId,
                Options = socialUserModel.Options
            };

            var data = await _webClient.PostAsync<UserInfoModel, SocialLoginRequestModel>(SOCIAL_LOGIN_PATH, request);

            // Uses the same success check and token handling as LoginEmailAsync.
            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                SetAuthToken(data.Data.Token);
            }
            else
            {
                data.Success = false;
            }

            return data;
        }

        public async Task<DataResponseWrapper<UserInfoModel>> FinishAppleOAuthAsync(string code)
        {
            // Sends the Apple authorization code in an anonymous object whose single member is
            // code. The reply is handled like the other logins.
            var data = await _webClient.PostAsync<UserInfoModel, object>(APPLE_OAUTH_LOGIN_PATH, new { code });

            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                SetAuthToken(data.Data.Token);
            }
            else
            {
                data.Success = false;
            }

            return data;
        }

        public async Task<DataResponseWrapper<UserInfoModel>> LoginTokenAsync(string token, string uidToken)
        {
            // T and Ut hold token and uidToken exactly as given.
            var request = new UserTokenModel()
            {
                T = token,
                Ut = uidToken
            };

            var data = await _webClient.PostAsync<UserInfoModel, UserTokenModel>(TOKEN_LOGIN_PATH, request);

            // Unlike the other logins, this checks only Success and Data. The status code is not
            // consulted, and Success is left as the client set it.
            if (data.Success && data.Data != null)
            {
                SetAuthToken(data.Data.Token);
            }

            return data;
        }

        /// <summary>
        /// confirmPassword is passed through to the backend; nothing here compares it with
        /// password.
        /// </summary>
        public async Task<DataResponseWrapper<SignUpResponseModel>> SignUpAsync(string email, string password, string confirmPassword, string fullName, string gender)
        {
            var request = new SignUpRequestModel()
            {
                Email = email,
                Password = password,
                PasswordConfirmation = confirmPassword,
                Name = fullName,
                Gender = gender
            };

            var data = await _webClient.PostAsync<SignUpResponseModel, SignUpRequestModel>(SIGN_UP_PATH, request);

            // SignUpResponseModel also carries a Token, which is installed on success just as it
            // is for a login.
            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                SetAuthToken(data.Data.Token);
            }
            else
            {
                data.Success = false;
            }

            return data;
        }

        public async Task<DataResponseWrapper<UserInfoModel>> SignUpAsGuestAsync()
        {
            // The request model is empty; on success, the token of the newly created guest account
            // is installed.
            var request = new GuestSignUpRequestModel();

            var data = await _webClient.PostAsync<UserInfoModel, GuestSignUpRequestModel>(SIGN_UP_GUEST_PATH, request);

            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                SetAuthToken(data.Data.Token);
            }
            else
            {
                data.Success = false;
            }

            return data;
        }

        /// <summary>
        /// Builds the same SignUpRequestModel as SignUpAsync but sends it with PUT to the
        /// conversion path. On success, the returned token replaces whatever token the clients
        /// held.
        /// </summary>
        public async Task<DataResponseWrapper<SignUpResponseModel>> ConvertUserFromGuestAsync(string email, string password, string confirmPassword, string fullName, string gender)
        {
            var request = new SignUpRequestModel()
            {
                Email = email,
                Password = password,
                PasswordConfirmation = confirmPassword,
                Name = fullName,
                Gender = gender
            };

            var data = await _webClient.PutAsync<SignUpResponseModel, SignUpRequestModel>(CONVERT_GUEST_TO_USER_PATH, request);

            if (data.Success && data.Data != null && data.StatusCode.HasValue && data.StatusCode.Value.IsSuccess())
            {
                SetAuthToken(data.Data.Token);
            }
            else
            {
                data.Success = false;
            }

            return data;
        }

        /// <summary>
        /// First step of a reset: sends only the email.
        /// </summary>
        public async Task<BaseResponseWrapper> ResetPasswordAsync(string email)
        {
            var request = new ResetPasswordRequestModel()
            {
                Email = email
            };

            // The third argument, false, is handed to the client's PostAsync. The reply is
            // returned without any success check.
            return await _webClient.PostAsync<object, ResetPasswordRequestModel>(RESET_PASSWORD_PATH, request, false);
        }

        /// <summary>
        /// Second step of a reset: sends a PUT to the same path with the new password, its
        /// confirmation and the reset token. No auth token is set, even though the reply type
        /// carries one.
        /// </summary>
        public Task<DataResponseWrapper<SignUpResponseModel>> ResetPasswordAsync(string password, string confirmPassword, string token)
        {
            var request = new ResetPasswordRequestModel()
            {
                Password = password,
                PasswordConfirmation = confirmPassword,
                ResetPasswordToken = token
            };

            return _webClient.PutAsync<SignUpResponseModel, ResetPasswordRequestModel>(RESET_PASSWORD_PATH, request);
        }

        /// <summary>
        /// Reports an app launch; isMobileApplicationLaunched asks the backend to open a new session
        /// rather than continue the current one.
        /// </summary>
        public Task<DataResponseWrapper<SessionResponseModel>> TrackSessionAsync(LaunchAppType source, bool isMobileApplicationLaunched)
        {
            // The device info service is looked up from the container on each call rather than
            // injected. Its size becomes the resolution string; for example, Width 1080 and Height
            // 1920 give "1080x1920".
            var screenSize = DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();
            var request = new TrackSessionRequestModel()
            {
                ScreenResolution = $"{screenSize.Width}x{screenSize.Height}",
                Source = source,
                IsMobileApplicationLaunched = isMobileApplicationLaunched
            };

            return _webClient.PostAsync<SessionResponseModel, TrackSessionRequestModel>(TRACK_SESSION_PATH, request);
        }

        /// <summary>
        /// Sets the token on _webClient first and then on _javaWebClient. Callers reach this only
        /// after a reply passes their check.
        /// </summary>
        private void SetAuthToken(string token)
        {
            _webClient.SetAuthToken(token);
            _javaWebClient.SetAuthToken(token);
        }
    }
}
