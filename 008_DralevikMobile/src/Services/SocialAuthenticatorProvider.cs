/*
 * Maps a SocialAuthType to one of three authenticators supplied through the constructor, so
 * callers pick a sign-in provider by enum value.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;

namespace Dralevik.Mobile.Services
{
    internal class SocialAuthenticatorProvider : ISocialAuthenticatorProvider
    {
        private readonly IFacebookAuthenticator _facebookAuthenticator;
        private readonly IGoogleAuthenticator _googleAuthenticator;
        private readonly IAppleAuthenticator _appleAuthenticator;

        public SocialAuthenticatorProvider(IFacebookAuthenticator facebookAuthenticator,
            IGoogleAuthenticator googleAuthenticator,
            IAppleAuthenticator appleAuthenticator)
        {
            _facebookAuthenticator = facebookAuthenticator;
            _googleAuthenticator = googleAuthenticator;
            _appleAuthenticator = appleAuthenticator;
        }

        /// <summary>
        /// Any value other than Facebook, Google or Apple returns null, so callers need to check
        /// the result before using it.
        /// </summary>
        public ISocialAuthenticator GetAuthenticator(SocialAuthType socialAuthType)
        {
            return socialAuthType switch
            {
                SocialAuthType.Facebook => _facebookAuthenticator,
                SocialAuthType.Google => _googleAuthenticator,
                SocialAuthType.Apple => _appleAuthenticator,
                _ => null
            };
        }
    }
}
