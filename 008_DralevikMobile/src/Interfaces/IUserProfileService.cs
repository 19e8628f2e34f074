/*
 * Gets and updates the user profile; ResetPasswordAsync here takes only an email, unlike the
 * token-based reset in IAuthorizationService.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Interfaces
{
    public interface IUserProfileService
    {
        Task<UserProfileModel> GetUserProfileAsync();
        
        Task<UserProfileModel> UpdateUserProfileAsync(UserProfileModel model);
        
        Task<BaseResponseWrapper> ResetPasswordAsync(string email);
    }
}
