/*
 * Reads and updates the user profile on one path, using GET and PUT with the same UserProfileModel
 * type, and posts an app rating.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels.ApplicationReview;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class ProfileAPIService
    {
        private const string USER_PROFILE_PATH = "v2/user/profile";
        private const string SEND_APPLICATION_REVIEW_PATH = "v2/rate";

        private readonly IWebClient _webClient;

        public ProfileAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<UserProfileModel>> GetUserProfileAsync()
        {
            return await _webClient.GetAsync<UserProfileModel>(USER_PROFILE_PATH, true, false);
        }

        public async Task<DataResponseWrapper<UserProfileModel>> UpdateUserProfileAsync(UserProfileModel model)
        {
            return await _webClient.PutAsync<UserProfileModel, UserProfileModel>(USER_PROFILE_PATH, model, true);
        }

        public async Task<bool> SendApplicationReviewAsync(ApplicationReviewRequestModel model)
        {
            // The response body is typed as object and dropped. Callers get only the wrapper's
            // Success flag, and nothing else in the wrapper is passed on.
            var response = await _webClient.PostAsync<object, ApplicationReviewRequestModel>(SEND_APPLICATION_REVIEW_PATH, model, true);

            return response.Success;
        }
    }
}
