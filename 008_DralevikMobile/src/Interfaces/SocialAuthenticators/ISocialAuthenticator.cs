/*
 * Declares a social login contract: its SocialAuthType, an asynchronous login returning
 * SocialUserModel, and synchronous logout and cancel.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models;

namespace Dralevik.Mobile.Interfaces.SocialAuthenticators
{
    public interface ISocialAuthenticator
    {
        SocialAuthType Type { get; }

        Task<SocialUserModel> LoginAsync();

        void Logout();

        void Cancel();
    }
}
