/*
 * Declares lookup of an ISocialAuthenticator by a SocialAuthType value.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Interfaces.SocialAuthenticators
{
    public interface ISocialAuthenticatorProvider
    {
        ISocialAuthenticator GetAuthenticator(SocialAuthType socialAuthType);
    }
}
