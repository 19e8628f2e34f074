namespace Dralevik.Mobile.Interfaces.SocialAuthenticators
{
    /// <summary>
    /// Facebook sign-in; the platform project provides it.
    /// </summary>
    public interface IFacebookAuthenticator : ISocialAuthenticator
    {
    }
}
