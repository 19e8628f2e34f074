/*
 * Thin profile layer over the profile and authorization API services. Profile reads and updates
 * unwrap the response to its Data, while password reset returns the whole wrapper so callers can
 * check Success.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services
{
    public class UserProfileService : IUserProfileService
    {
        private readonly ProfileAPIService _profileAPIService;

        public UserProfileService(ProfileAPIService profileAPIService)
        {
            _profileAPIService = profileAPIService;
        }

        public async Task<UserProfileModel> GetUserProfileAsync()
        {
            var response = await _profileAPIService.GetUserProfileAsync();

            // Only the payload is returned, and the status details in the wrapper are dropped.
            return response.Data;
        }

        public async Task<UserProfileModel> UpdateUserProfileAsync(UserProfileModel model)
        {
            var response = await _profileAPIService.UpdateUserProfileAsync(model);

            return response.Data;
        }

        public async Task<BaseResponseWrapper> ResetPasswordAsync(string email)
        {
            // Resolved from the container on each call, unlike the injected profile service.
            var response = await DependencyService.Container.Resolve<AuthorizationAPIService>()
                                                  .ResetPasswordAsync(email);

            // A 400 reply is forced to count as a failure whatever Success held, and a null
            // response is passed back as null.
            if (response != null && response.StatusCode == System.Net.HttpStatusCode.BadRequest)
            {
                response.Success = false;
            }

            return response;
        }
    }
}
