namespace Dralevik.Mobile.Interfaces.SocialAuthenticators
{
    /// <summary>
    /// Google sign-in; the platform project provides it.
    /// </summary>
    public interface IGoogleAuthenticator : ISocialAuthenticator
    {
    }
}
