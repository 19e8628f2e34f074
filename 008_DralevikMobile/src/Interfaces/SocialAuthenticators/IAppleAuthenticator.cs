/*
 * Extends ISocialAuthenticator with an asynchronous check that returns whether the user is
 * authorized.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Interfaces.SocialAuthenticators
{
    public interface IAppleAuthenticator : ISocialAuthenticator
    {
        Task<bool> CheckIsUserAuthorizedAsync();
    }
}
