/*
 * Declares asynchronous profile operations. Update and fetch return a UserProfileModel, password
 * reset returns a BaseResponseWrapper, and the logout method takes a flag that defaults to true.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Interfaces.Managers
{
    public interface IUserProfileManager
    {
        Task<UserProfileModel> UpdateUserProfileAsync(UserProfileModel userProfileModel);

        Task<UserProfileModel> GetUserProfileAsync(bool forceReload = false, bool useCache = false);

        Task<BaseResponseWrapper> ResetPasswordAsync(string email);

        Task InvalidateLogoutLogic(bool isNeedToClearAuthorizationData = true);
    }
}
