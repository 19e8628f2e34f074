/*
 * Authentication contract covering email, social, token and guest sign-in, sign-up, guest-to-email
 * conversion and password reset, with CurrentUser exposing the signed-in user. Most of the async
 * calls return DataResponseWrapper results.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Interfaces
{
    public interface IAuthorizationService
    {
        UserInfoModel CurrentUser { get; }
        
        Task<bool> CheckIsUserLoggedInAsync();
        
        Task<DataResponseWrapper<UserInfoModel>> LoginSocialAsync(SocialUserModel socialUserModel);
        
        /// <summary>
        /// guestMergeId is optional and defaults to null.
        /// </summary>
        Task<DataResponseWrapper<UserInfoModel>> LoginEmailAsync(string email, string password, int? guestMergeId = null);

        Task<DataResponseWrapper<SignUpResponseModel>> SignUpAsync(string email, string password, string confirmPassword, string fullName, string genderDescription);

        Task<DataResponseWrapper<UserInfoModel>> LoginTokenAsync(string token, string uidToken);
        
        void ClearCurrentUserData();
        
        Task<DataResponseWrapper<UserInfoModel>> SignUpAsGuestAsync();
     
        /// <summary>
        /// This method takes gender as a string named gender, while SignUpAsync names the same
        /// value genderDescription.
        /// </summary>
        Task<DataResponseWrapper<SignUpResponseModel>> ConvertFromGuestEmailAsync(string email, string password, string confirmPassword, string fullName, string gender);

        /// <summary>
        /// Returns whether the reset succeeded, together with a message.
        /// </summary>
        Task<(bool isPasswordReseted, string message)> ResetPasswordAsync(string password, string confirmPassword, string token);
    }
}
