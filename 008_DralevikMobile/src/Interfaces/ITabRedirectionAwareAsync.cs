/*
 * Synchronous hook that receives data when a tab redirects to it.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface ITabRedirectionAwareAsync
    {
        void OnRedirectingTo(object data);
    }
}
